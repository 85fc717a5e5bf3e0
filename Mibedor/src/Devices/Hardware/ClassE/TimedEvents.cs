/*
 * Keeps the device's timed events as one flat list on the wire, preceded by a 32-bit total and ten
 * one-byte per-table counts, and regroups them in memory into up to ten Table objects. Read loads
 * the header and flat list, then slices consecutive runs of events into tables in header order,
 * sorting each run by time. Write does the reverse: it flattens the tables in order back into the
 * list and recomputes the header before writing it. The tables array is rebuilt from the events
 * rather than read from the stream.
 */
using System;
using System.IO;
using System.Reflection;

using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        private class TimedEvents : DeviceSection, ITimedEventTables, ITimedEventTable
        {
            /// <summary>
            /// Equals AccessSize(128): 4 + 10 + 128 * 4 = 526.
            /// </summary>
            internal const int Sz = 526;

            DTInt32 eventCount;

            /// <summary>
            /// One byte per table holding that table's event count, indexed by table number.
            /// </summary>
            [FieldSize(1, 10)]
            DTBytes tableCounts;

            [ObjectID((int)Language.dictionary.Setup_E_Event_Events)]
            [DeviceArray(typeof(TimedEvent), 128, false, true, true)]
            DTArray<ITimedEvent> events;

            /// <summary>
            /// Not read from the stream directly; Read repopulates this array from events and
            /// tableCounts.
            /// </summary>
            [NonDeviceInfo]
            [ObjectID((int)Language.dictionary.Setup_E_Event_Events)]
            [DeviceArray(typeof(TimedEvents.Table), 10, false, true, true)]
            DTArray<ITimedEventTable> tables;

            public TDeviceArray<ITimedEvent> Events { get { return events; } }

            public TDeviceArray<ITimedEventTable> Tables { get { return tables; } }

            public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
            {
                // A null source object produces a section with a null application.
                return new TimedEvents(iObj == null ? null : iObj.App);
            }

            public ITimedEventTable GenerateCompatibleTable(IDeviceObject iObj)
            {
                return new Table(iObj, -1, 0, -1, null);
            }

            public void SortByTime()
            {
                // do nothing
                // done on a per table basis
            }

            public TimedEvents(IDeviceApplication pIApp)
                : base(pIApp, 232, SectionCode.Setup_Events_Analysis, 25, 0)
            {
            }

            public override void Read(Stream stream)
            {
                eventCount.Read(stream);
                tableCounts.Read(stream);
                // The count must be set before events.Read so the array reads exactly eventCount
                // entries.
                events.Count = eventCount.Value;
                events.Read(stream);
                tables.Wipe();
                int offset = 0;
                for (int n = 0; n < tableCounts.Length; n++)
                {
                    // Zero-count slots create no table, so counts [3,0,2] give two tables: events
                    // 0 to 2 go to the table with index 0, events 3 and 4 to the table with index
                    // 2.
                    if (tableCounts[n] > 0)
                    {
                        var pTable = new Table(tables, (int)Language.dictionary.Setup_E_Event_Events, 0, n, null);
                        // offset carries the running position in the flat list from one table to
                        // the next.
                        offset = pTable.ConsumeItems(tableCounts[n], offset, events);
                        tables.AddItem(pTable);
                    }
                }
            }

            public override void Write(Stream stream)
            {
                App.BeginUpdate();
                // everything is stored in one big list
                eventCount.Value = 0;
                for (int n = 0; n < tableCounts.Length; n++)
                    tableCounts[n] = 0;
                // The header and flat list are cleared first so they are rebuilt only from the
                // current tables.
                events.Clear();

                // Only the first ten tables fit the ten header bytes; any beyond that are not
                // written.
                int eventTableCount = Math.Min(10, tables.Count);
                for (int n = 0; n < eventTableCount; n++)
                {
                    var pTable = tables[n] as Table;
                    for (int m = 0; m < pTable.Events.Count; m++)
                    {
                        var pEvent = pTable.Events[m] as TimedEvent;
                        events.AddItem(pEvent);
                    }
                    tableCounts[n] = (byte)pTable.Events.Count;
                }

                // The total equals the sum of the per-table counts because every event was added
                // from a table.
                eventCount.Value = events.Count;

                eventCount.Write(stream);
                tableCounts.Write(stream);
                events.Write(stream);
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns AccessSize as a function of record count (ClassD II 2012)
            /// </summary>
            /// <param name="recordCount"></param>
            /// <returns></returns>
            public override ushort AccessSize(int recordCount)
            {
                // 4 bytes for the total, 10 for the table counts, then 4 per record.
                return (ushort)(4 + 10 + recordCount * 4);
            }

            // class Table
            public class Table : DeviceObject, ITimedEventTable
            {
                [DeviceArray(typeof(TimedEvent), 128, false, true, true)]
                [ObjectID((int)Language.dictionary.Setup_E_Event_Events)]
                DTArray<ITimedEvent> items;

                public void SortByTime()
                {
                    items.Sort(new TimedEventComparer());
                }

                public TDeviceArray<ITimedEvent> Events { get { return items; } }

                public Table(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                public void Read(Stream stream, int count)
                {
                    // Setting Count sizes the array before each element reads itself in order.
                    items.Count = count;
                    int n = 0;
                    for (; n < count; n++)
                        items[n].Read(stream);
                }

                /// <summary>
                /// Writes the same header layout as the section, but with all of this table's
                /// events counted in slot 0 and zeros in the other nine.
                /// </summary>
                public override void Write(Stream stream)
                {
                    Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
                    for (int n = 0; n < 10; n++)
                    {
                        if (n == 0)
                            Mibedor.Devices.Utilities.Serialization.Write((byte)items.Count, stream);
                        else
                            Mibedor.Devices.Utilities.Serialization.Write((byte)0, stream);
                    }

                    items.Write(stream);
                }

                public override string ObjectName
                {
                    get
                    {
                        // Uses the timed-events label and a one-based number, independent of any
                        // stored name.
                        return string.Format("{0} #{1}", Language.Name((int)Language.dictionary.User_Interface_Timed_Events), Ordinal + 1);
                    }
                }

                public override string ToString()
                {
                    // Appends the current event count, so a table with 5 events shows as "...
                    // [5]".
                    return string.Format("{0} [{1}]", ObjectName, items.Count);
                }

                /// <summary>
                /// Copies count events from the flat list starting at absIndex and returns the
                /// index just past them, so repeated calls walk the list table by table; clearing
                /// first keeps a reused table from accumulating old events.
                /// </summary>
                public int ConsumeItems(int count, int absIndex, DTArray<ITimedEvent> events)
                {
                    items.Clear();

                    for (int n = 0; n < count; n++)
                    {
                        ITimedEvent itm = events[absIndex];
                        items.AddItem(itm);
                        absIndex++;
                    }

                    // sort by time items
                    SortByTime();

                    return absIndex;
                }
            }
        }
    }
}
