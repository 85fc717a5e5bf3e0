/*
 * Declares the interfaces for user archives, timed event tables and variable attributes in the
 * device configuration. ObjectID attributes tag members with numeric ids, while untagged members
 * such as AreaSize, SizeOfRecord and Sort carry none.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.Devices
{
    #region UserArchives

    public interface IUserArchives : IDeviceSection
    {
        long AreaSize { get; }
        /// <summary>
        /// 0xf0 is 240, the same id used for the Array member of other sections.
        /// </summary>
        [ObjectID(0xf0)]
        TDeviceArray<IUserArchive> Array { get; }
    }

    public interface IUserArchive : IDeviceObject
    {
        [ObjectID(0x17)]
        string Name { get; set; }
        [ObjectID(0x18)]
        int MaxRecordCount { get; set; }
        [ObjectID(0x19)]
        long ConsumedArea { get; }
        [ObjectID(0x1A)]
        DeviceEvents.TrapAndInterval[] WaitFor { get; }
        [ObjectID(0x1B)]
        TDeviceArray<IVariableAttribute> Array { get; }

        int SizeOfRecord { get; }
        /// <summary>
        /// Parse reads records from the stream into a list that the caller supplies.
        /// </summary>
        void Parse(Stream stream, List<IArchiveRecord> list);
    }

    #endregion

    #region Time Event Tables

    public interface ITimedEventTables : IDeviceSection
    {
        [ObjectID(0x173)]
        TDeviceArray<ITimedEventTable> Tables { get; }
        ITimedEventTable GenerateCompatible(IDeviceObject iObj);
    }

    public interface ITimedEventsForSensor : IDeviceObject
    {
        [ObjectID(0x218)]
        int SensorIndex { get; }
        [ObjectID(0x219)]
        TDeviceArray<ITimedEvent> Array { get; }

        void Sort();
    }

    #endregion

    #region Variable Attribute

    public interface IVariableAttribute : IDeviceObject, ICloneable
    {
        VaFetchType FType { get; }
        uint Locator { get; set; }
        uint AreaCode { get; }
        uint AreaOffset { get;}
        ushort Attribute { get; set; }
        bool IsValid { get; }
        IDeviceObject ReferenceObject { get; }
        bool IsBit { get; }
    }

    #endregion

}
