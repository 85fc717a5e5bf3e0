/*
 * One sensor class's calibration table, which can be added to from a stream for a given
 * calibration table index.
 */
using System.IO;

namespace Mibedor.Devices
{
    public interface IHybridSensorMoleComponentCalTable : IMoleComponentCalTable, IDeviceObject
    {
        edbSensorClass SensorClass { get; }
        void AddFromStream(Stream stream, int calTableIndex);
    }
}
