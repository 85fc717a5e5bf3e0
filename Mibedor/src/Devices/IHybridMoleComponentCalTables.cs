/*
 * Declares the hybrid calibration table section: creating and deleting tables, looking up a
 * per-sensor table by table index and sensor class, table counts with a maximum, and fetching
 * items by ordinal or by pivot table ID. CreateNewCalTable takes a flag, doAppUpdate.
 */
using System;

namespace Mibedor.Devices
{
    public interface IHybridMoleComponentCalTables : IMoleComponentCalTables, IDeviceSection, IDeviceObject
    {
        IHybridMoleComponentCalTable CreateNewCalTable(bool doAppUpdate);
        void DeleteCalTable(int tableIndex);
        IHybridSensorMoleComponentCalTable GetTable(int calTableIndex, edbSensorClass sCls);
        int TablesCount { get; }
        int TablesCountMax { get; }
        IMoleComponentCalItem GetAbsItem(int ordinal);
        IMoleComponentCalItem[] GetItems(Byte pivotTableID); // top pivot items, all sensors
    }  
}
