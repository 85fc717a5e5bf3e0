/*
 * Groups per-sensor calibration tables, reachable by sensor class through the indexer or all
 * together through Tables, and adds tables from a stream.
 */
using System.IO;

namespace Mibedor.Devices
{
    public interface IHybridMoleComponentCalTable : IMoleComponentCalTable, IDeviceObject
    {
        IHybridSensorMoleComponentCalTable this[edbSensorClass cls] { get; }
        IHybridSensorMoleComponentCalTable[] Tables { get; }
        void AddFromStream(Stream stream, edbSensorClass cls);
    }  
}
