#region Using

using System.Collections.Generic;

#endregion

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        /// <summary>
        ///   Measurement System Calibration Information (section data)
        /// </summary>
        private partial class ComponentCalibrations1 : DeviceSection, IHybridMoleComponentCalTables, IMoleComponentCalTable
        {
            #region Fields

            /// <summary>
            ///   Record size on the device: the four leading enum/byte fields, nine floats, two
            ///   timestamps and 48 padding bytes, 4+36+8+48 = 96.
            /// </summary>
            internal const int RecordSz = 96;

            /// <summary>
            ///   Full image size: the 4-byte record count followed by 64 records, 4+96*64 = 6148.
            /// </summary>
            internal const int Sz = 4 + (RecordSz * 64);

            /// <summary>
            ///   Read keeps at most ten tables (table index 0..9).
            /// </summary>
            private const int maxTables = 10;

            private List<IHybridMoleComponentCalTable> tables;

            [NonDeviceInfo]
            [DeviceArray(maxTables, CountSerializationType.None, true)]
            private DTArray<IMoleComponentCalTable> list;

            [ObjectID(245)]
            [DeviceArray(typeof(ParamComponent), 64, true, true, true)]
            private DTArray<IMoleComponentCalItem> items;

            #endregion

            #region Constructor

            /// <summary>
            ///   Calibration tables section
            /// </summary>
            /// <param name="pIApp">Application</param>
            public ComponentCalibrations1(IDeviceApplication pIApp)
                : base(pIApp, Strings.Calibrations, SectionCode.Archive_Calibration_Tables, 65, 0)
            {
                tables = new List<IHybridMoleComponentCalTable>();
            }

            #endregion

            #region IMoleComponentCalTables

            /// <summary>
            ///   Tables as a device array (rebuilt from the table list on each access)
            /// </summary>
            public TDeviceArray<IMoleComponentCalTable> Tables
            {
                get
                {
                    App.BeginAppUpdate();
                    list.Wipe();
                    for (var i = 0; i < tables.Count; i++)
                        list.AddItem(tables[i]);
                    App.CancelAppUpdate();
                    return list;
                }
            }

            /// <summary>
            ///   Returns a new, empty calibration section bound to the same application.
            /// </summary>
            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                return new ComponentCalibrations1(App);
            }

            #endregion

            #region IMoleComponentCalTable

            /// <summary>
            ///   Normalize, AnalysisTicks and AnalysisTime are fixed values here, and their setters
            ///   discard writes.
            /// </summary>
            public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }
            public ushort AnalysisTicks { get { return 0; } set { } }
            public string AnalysisTime { get { return "0:00"; } set { } }
            public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }

            #endregion

            #region IHybridMoleComponentCalTables

            /// <summary>
            ///   Adds a table; null once maxTables tables exist.
            /// </summary>
            public IHybridMoleComponentCalTable CreateNewCalTable(bool doAppUpdate)
            {
                if (tables.Count >= maxTables)
                    return null;

                App.BeginAppUpdate();
                tables.Add(new Table(this, 180, 0, tables.Count, null));
                App.CancelAppUpdate();

                if (doAppUpdate)
                    App.Update(this);

                return tables[tables.Count - 1];
            }

            /// <summary>
            ///   Removes a table; the last table is always kept.
            /// </summary>
            public void DeleteCalTable(int tableIndex)
            {
                if (tableIndex < 0 || tableIndex >= tables.Count || tables.Count <= 1)
                    return;

                App.BeginUpdate();
                tables.RemoveAt(tableIndex);

                // Ordinals stay contiguous, since XRef writes them into each record as the table
                // index.
                for (var i = 0; i < tables.Count; i++)
                    tables[i].MoveTo(i, 0);
                App.EndUpdate();
            }

            /// <summary>
            ///   Sensor table of a calibration table; null for an out-of-range table index.
            /// </summary>
            public IHybridSensorMoleComponentCalTable GetTable(int calTableIndex, edbSensorClass sCls)
            {
                if (calTableIndex >= 0 && calTableIndex < tables.Count)
                    return tables[calTableIndex][sCls];

                return null;
            }

            public int TablesCount
            {
                get { return tables.Count; }
            }

            public int TablesCountMax
            {
                get { return maxTables; }
            }

            /// <summary>
            ///   Item by its absolute ordinal in the flat list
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
            ///   Every flat item whose pivot id matches; an empty array when nothing matches.
            /// </summary>
            public IMoleComponentCalItem[] GetItems(byte pivotTableID)
            {
                var list = new List<IMoleComponentCalItem>();
                for (var idx = 0; idx < items.Count; idx++)
                    if (items[idx].PivotID == pivotTableID)
                        list.Add(items[idx]);
                return list.ToArray();
            }

            #endregion

            #region Overrides

            /// <summary>
            ///   The tables are the children shown for this section.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                return tables.ToArray();
            }

            #endregion
        }
    }
}
