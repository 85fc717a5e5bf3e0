/*
 * Describes the device's user-archive setup section: an array of archive records, each with up to
 * 30 variable attributes, a name, a maximum record count and up to 4 trigger entries. The section
 * is always transferred at its full size of 2364 bytes, whatever the record count. Each record
 * works out its per-record byte size and the storage area it takes up from its item count and its
 * maximum record count. ArchiveRepeatReader takes SizeOfRecord and MaxRecordCount from a record
 * when it reads that archive.
 */
using System;
using System.ComponentModel;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        private partial class Archives : DeviceSection, IUserArchives
        {
            internal const int Sz = 2364;

            [ObjectID((int)Language.dictionary.RecordCount_Archives_User)]
            [DeviceArray(typeof(Record), MAX_USER_ARCHIVES, true, false, false)]
            DTArray<IUserArchive> items;

            public TDeviceArray<IUserArchive> Array { get { return items; } }

            public long AreaSize { get { return App.ArchiveSize; } }

            public Archives(IDeviceApplication pIApp) : base(pIApp, 227, SectionCode.Setup_Archives_User, 21, 0) { }

            /// <summary>
            /// Returns AccessSize as a function of record count (ClassD II 2012)
            /// </summary>
            /// <param name="recordCount"></param>
            /// <returns></returns>
            public override ushort AccessSize(int recordCount)
            {
                // The archive section is always accessed at full size regardless of record count.
                return Sz;
            }

            public partial class Record : DeviceObject, IUserArchive
            {
                const int _maxItems = 30;
                const int _nameLen = 20;
                const int _maxTriggers = 4;
        
                internal const int Sz = 236;

                [DeviceArray(typeof(DTVariableAttribute), _maxItems, true, true, false)]
                DTArray<IVariableAttribute> items;

                [FieldSize(2, _nameLen)]
                DTANSIString name;

                DTInt32 maxRecords;

                [DeviceArray(_maxTriggers)]
                DTArray<DeviceEvents.TrapAndInterval> triggers;

                public TDeviceArray<IVariableAttribute> Array { get { return items; } }
                public string Name { get { return name.Value; } set { name.Value = value; } }
                public int MaxRecordCount { get { return maxRecords.Value; } set { maxRecords.Value = value; } }

                public DeviceEvents.TrapAndInterval[] WaitFor { get { return triggers.ToArray(); } }

                [Browsable(false)]
                public long ConsumedArea
                {
                    get
                    {                        
                        // An archive with no items takes up no area, whatever its maximum record
                        // count.
                        if (items.Count > 0)
                        {
                            // Each stored record holds the items plus two extra 32-bit words; for
                            // example 8 items and 1000 records give 40000 bytes.
                            long szRecord = (items.Count + 2) * 4 * maxRecords.Value;
                            // Shifting right by 12 divides by 4096 and drops the remainder, so
                            // 40000 bytes gives 9 blocks before the round-up.
                            long adjSize = szRecord >> 12;
                            // Rounds up to whole 4096-byte blocks; 40000 bytes becomes 40960.
                            if (szRecord % 4096 != 0) adjSize++;

                            // Shifting back left by 12 turns the block count into bytes, so 10
                            // blocks give 40960.
                            return adjSize << 12;
                        }
                        else return 0;
                    }
                }

                /// <summary>
                /// One stored record is 4 bytes per item plus two 32-bit words, so 8 items give 40
                /// bytes; ConsumedArea uses the same item count.
                /// </summary>
                public int SizeOfRecord { get { return sizeof(UInt32) * (items.Count + 2); } }
            }
        }
    }
}
