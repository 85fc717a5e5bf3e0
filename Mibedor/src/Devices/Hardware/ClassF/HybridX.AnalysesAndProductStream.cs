/*
 * Maps four configuration sections of a HybridX device onto its binary image: timed-event tables,
 * fractional redistribution groups, analyses and product streams. Each section reads and writes
 * fixed-size records through Stream, relying on base DeviceSection and DeviceObject serialization
 * and adding only padding, packing and derived fields. Redistribution records are stored as one
 * flat array on the device and split into per-group lists by a table of counts on Read, then
 * repacked in group order on Write. Analyses rebuild their per-component calibration-table
 * references from the target product stream's pivot flags in XRef. Sections reach one another
 * through App indexed by SectionCode.
 */
#define NEWSTUFF
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Diagnostics;

using Mibedor.Virtual;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX : VirtualDevice
	{
		#region private class TimedEvents : DeviceSection, ITimedEventTables
		private partial class TimedEvents : DeviceSection, ITimedEventTables
		{
			#region public class Table : DeviceObject, ITimedEventTableX
			public partial class Table : DeviceObject, ITimedEventTableX
			{
				#region + Table..ctors(...)
				/// <summary>
				/// Builds an empty table; items are filled later by Read or ConsumeItems.
				/// </summary>
				public Table(IDeviceObject pIObj, int objId, uint ofs, int idx,
					System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

				/// <summary>
				/// Builds a table holding the first eventCount entries of timedEvents, each copied
				/// into a newly added item through Translate rather than shared by reference.
				/// </summary>
				public Table(IDeviceObject pIObj, int objId, uint ofs, int idx,
					System.Reflection.FieldInfo fi, DTArray<ITimedEvent> timedEvents,
					byte eventCount)
					: base(pIObj, objId, ofs, idx, fi)
				{
					// Clears any items the base constructor may have created, so the table ends up
					// with exactly eventCount items.
					items.Clear();
					for (int ix = 0; ix < eventCount; ix++)
					{
						// The result of items.Add() is cast with as, so an item that does not
						// implement ITimedEvent gives null and the next line throws.
						ITimedEvent nu = items.Add() as ITimedEvent;
						// timedEvents must hold at least eventCount entries; indexing past its end
						// is not guarded here.
						nu.Translate(timedEvents[ix]);
					}
				}
				#endregion
				#region + public void Read(Stream stream, int count)
				/// <summary>
				/// Sizes the item list to count first, then has each item read its own bytes in
				/// order, so the stream must hold exactly count serialized items at this position.
				/// </summary>
				public void Read(Stream stream, int count)
				{
					items.Count = count;
					int ix = 0;
					for (; ix < count; ix++)
						items[ix].Read(stream);
				}
				#endregion
				#region + override void Read(Stream stream)
				/// <summary>
				/// Reads the layout Write gives: the item count, 20 bytes, then the items.
				/// </summary>
				public override void Read(Stream stream)
				{
					// The leading Int32 is the only count used on read; the 20-byte block that
					// follows is skipped without being checked.
					int count = Serialization.ReadInt32(stream);
					Serialization.ReadBytes(stream, 20);
					Read(stream, count);
				}
				#endregion
				#region + virtual void Write(Stream stream)
				public override void Write(Stream stream)
				{
					// The full item count is written as the leading Int32 that Read takes back.
					Serialization.Write(items.Count, stream);
					// Writes the 20-byte block Read skips: byte 0 is the count cut to a byte,
					// bytes 1 to 19 are zero. Example: 5 items give 05 then nineteen zeros.
					for (int ix = 0; ix < 20; ix++)
					{
						if (ix == 0)
							Serialization.Write((byte)items.Count, stream);
						else
							Serialization.Write((byte)0, stream);
					}
					// Items follow the header directly, so their order here is the order Read
					// fills them back.
					items.Write(stream);
				}
				#endregion
				#region + public override string ObjectName {get;}
				public override string ObjectName
				{
					// Ordinal is zero-based, so the first table is shown as #1.
					get { return string.Format("{0} #{1}", Language.Name(539), Ordinal + 1); }
				}
				#endregion
				#region + public override string ToString()
				public override string ToString()
				{
					// Shows the name with the current item count, such as "name #2 [7]".
					return string.Format("{0} [{1}]", ObjectName, items.Count);
				}
				#endregion
				#region + int ConsumeItems(UInt32 count, int absIndex, DTArray<ITimedEvent> events)
				/// <summary>
				/// Takes count consecutive events out of a shared list starting at absIndex and
				/// returns the index just past them, so callers can chain tables over one list.
				/// Example: absIndex 3 and count 4 take events 3 to 6 and return 7.
				/// </summary>
				public int ConsumeItems(UInt32 count, int absIndex, DTArray<ITimedEvent> events)
				{
					items.Clear();
					// ix is an int compared with the UInt32 count, so the comparison is made as
					// long and large counts do not wrap.
					for (int ix = 0; ix < count; ix++)
					{
						ITimedEvent ev = events[absIndex];
						// The event objects from events are added as they are, not copied as in
						// the constructor.
						items.AddItem(ev);
						absIndex++;
					}
					// SortByTime is called only once all items are in, so the stored order can
					// differ from the order in events.
					SortByTime();
					return absIndex;
				}
				#endregion
				#region + public void XRef()
				/// <summary>
				/// Passes cross-referencing down to each item; every item must be a Record, or the
				/// cast throws InvalidCastException.
				/// </summary>
				public void XRef()
				{
					for (int ix = 0; ix < items.Count; ix++)
					{
						Record cXX = (Record)items[ix];
						cXX.XRef();
					}
				}
				#endregion
				#region - private TableData getTableData()
				private TableData getTableData()
				{
					// Looks up the owning timed-events section through App and uses this table's
					// Ordinal as an index into its tableCounts, so the Ordinal must lie within
					// that array.
					TimedEvents sectionTimeEvents = (TimedEvents)App[SectionCode.Setup_Events_Analysis];
					return sectionTimeEvents.tableCounts[Ordinal];
				}
				#endregion
			}
			#endregion
		}
		#endregion
		#region private class FractionalRedistributions : DeviceSection, IFractionalDistributions
		/// <summary>
		/// Serialized section holding up to MAX_FRAC_GROUPS groups that share a flat pool of
		/// MAX_FRAC_RECORDS records.
		/// </summary>
		[InhibitEditorPage]
		private class FractionalRedistributions : DeviceSection, IFractionalDistributions
		{
			/// <summary>
			/// Size of the flat record pool shared by all groups; group slices must fit inside it.
			/// </summary>
			internal const int MAX_FRAC_RECORDS = 24;
			internal const int MAX_FRAC_GROUPS = 12;
			#region internal class Record : DeviceObject, IFractionalDistributionRecord --- Module.DB 8438
			/// <summary>
			/// One 8-byte redistribution entry: a variable attribute, the pivot it refers to, and a
			/// spare byte.
			/// </summary>
			internal class Record : DeviceObject, IFractionalDistributionRecord
			{
				#region + internal const int Sz = 8;
				/// <summary>
				/// Bytes per record in the flat pool.
				/// </summary>
				internal const int Sz = 8;
				#endregion
				#region + private DTVariableAttribute va;
				DTVariableAttribute va;
				#endregion
				#region + private DTByte pivotID;
				/// <summary>
				/// Pivot-table entry this record refers to; CrossReference ties it to the
				/// Setup_Pivot_Table section.
				/// </summary>
				[ObjectID(170)]
				[CrossReference(SectionCode.Setup_Pivot_Table)]
				DTByte pivotID;
				#endregion
				#region + private DTByte spare;   
				/// <summary>
				/// Padding field that keeps the record at its fixed size.
				/// </summary>
				DTByte spare;
				#endregion
				#region + public IVariableAttribute Va {get; set;}
				/// <summary>
				/// The setter copies the incoming value into the existing va field through
				/// Translate; it never replaces the field itself, so the serialized field object
				/// stays the same.
				/// </summary>
				public IVariableAttribute Va	
				{
					get { return va; }
					set	{ va.Translate(value); }
				}
				[DictionaryEntry(1)]
				public byte PivotID
				{
					get {return pivotID.Value;}
					set {pivotID.Translate(value);}
				}
				#endregion
				#region + public Record(...)
				public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
					System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				#endregion
				#region + public override void Translate(object obj) ==== use your own Translate
				/// <summary>
				/// Copies the attribute and pivot ID from any IFractionalDistributionRecord,
				/// including a Record of another group; objects of any other type are ignored with
				/// no error.
				/// </summary>
				public override void Translate(object obj)
				{
					if (obj is IFractionalDistributionRecord)
					{
						IFractionalDistributionRecord fdr = (IFractionalDistributionRecord)obj;
						va.Translate(fdr.Va);
						pivotID.Value = fdr.PivotID;
					}
				}
				#endregion
				#region + public override string ToString()
				public override string ToString()
				{
					// Object-type attributes are shown by the path of the object they reference,
					// or by a single space when that reference is null; other types use the
					// attribute's own text.
					if (va.FType == VaFetchType.Object)
					{
						IDeviceObject io = va.ReferenceObject;
						return string.Format("{0}: {1}", pivotID.Text, io != null ? io.ObjectPath : " ");
					}
					else
						return string.Format("{0}: {1}", pivotID.Text, va.Text);
				}
				#endregion
			}
			#endregion
			#region private class Group : DeviceObject, IFractionalDistributionGroup  --- part of Module.DB 8438,9118
			/// <summary>
			/// A group is an in-memory view of one slice of the flat record pool: first marks where
			/// its slice starts and count how many records it held when last published.
			/// </summary>
			private class Group : DeviceObject, IFractionalDistributionGroup
			{
				#region private DTUInt16 first;
				/// <summary>
				/// Start index of this group's slice in the pool; UInt16.MaxValue marks an unused
				/// group after Invalidate.
				/// </summary>
				DTUInt16 first;
				#endregion
				#region private DTUInt16 count;
				DTUInt16 count;
				#endregion
				#region + internal const int Sz = 4;
				internal const int Sz = 4;
				#endregion
				#region + [NonDeviceInfo] [DeviceArray(typeof(Record), 24, false, true, true)] private DTArray<IFractionalDistributionRecord> array;
				/// <summary>
				/// NonDeviceInfo keeps this list out of the device image; the records reach the
				/// device only through Publish into the section's flat array.
				/// </summary>
				[NonDeviceInfo]
				[DeviceArray(typeof(Record), MAX_FRAC_RECORDS, false, true, true)]
				[AddByKeyOnly]
				[ObjectID(604)]
				private DTArray<IFractionalDistributionRecord> array;
				#endregion
				#region + public DTArray<IFractionalDistributionRecord> Array
				public DTArray<IFractionalDistributionRecord> Array { get { return array; } }
				#endregion
				#region + public Group(...)
				public Group(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
					System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				#endregion
				#region + public override string ObjectName {get;}
				public override string ObjectName
				{
					get { return string.Format("{0} #{1}", Language.Name(605), Ordinal + 1); }
				}
				#endregion
				#region + public override void Invalidate()
				/// <summary>
				/// Empties the group and marks it unused: first becomes UInt16.MaxValue and count
				/// 0.
				/// </summary>
				public override void Invalidate()
				{
					array.Wipe();
					first.Value = UInt16.MaxValue;
					count.Value = 0;
				}
				#endregion
				#region + public UInt16 ConsumeRecords(DTArray<Record> recs, UInt16 first, int count)
				/// <summary>
				/// Loads this group from the pool slice starting at first and returns the index
				/// after the slice, which the next group uses as its own start.
				/// </summary>
				public UInt16 ConsumeRecords(DTArray<Record> recs, UInt16 first, int count)
				{
					array.Wipe();
					this.first.Value = first;
					array.Count = count;
					// Room left in the pool after this group's start. Example: first 20 leaves 4
					// of the 24 slots.
					int seekStop = MAX_FRAC_RECORDS - this.first.Value;
					// The guard compares the stored count field, not the count argument, with that
					// room; when it fails, no records are copied and first comes back unchanged.
					if (!(this.count.Value > seekStop))
					{
						// Appends the pool records themselves, advancing first past each one.
						// Example: first 5 and count 3 take pool entries 5, 6 and 7 and return 8.
						for (int ix = 0; ix < count; ix++)
							array.AddItem(recs[first++]);
					}
					return first;
				}
				#endregion
				#region + public UInt16 Publish(DTArray<Record> recs, UInt16 first)
				/// <summary>
				/// Writes this group's records into the flat pool from index first and returns the
				/// next free index, so groups publish one after another with no gaps. Example:
				/// first 8 with 3 records fills 8, 9 and 10 and returns 11.
				/// </summary>
				public UInt16 Publish(DTArray<Record> recs, UInt16 first)
				{
					this.first.Value = first;
					// Stores the published start and length so the fields describe the slice now
					// held in the pool.
					count.Value = (UInt16)array.Count;
					for (int ix = 0; ix < array.Count; ix++)
						recs[first + ix].Translate(array[ix]);
					return (UInt16)(first + array.Count);
				}
				#endregion
				#region + public override string ToString()
				public override string ToString()
				{
					return ObjectName;
				}
				#endregion
			}
			#endregion

			#region
			#region constructor 
			/// <summary>
			/// Passes this section's name ID, section code and two further numeric settings to
			/// DeviceSection.
			/// </summary>
			public FractionalRedistributions(IDeviceApplication pIApp)
				: base(pIApp, 605, SectionCode.Setup_Redistributions, 32, 0) {}
			#endregion
			#region private DTInt32 itemCount;  
			/// <summary>
			/// Total number of pool records in use, serialized on the device; Write sets it to the
			/// sum of all group lengths and Read uses it to size the pool.
			/// </summary>
			DTInt32 itemCount;
			#endregion
			#region [FieldSize(1, MAX_FRAC_GROUPS)] private DTBytes tableCounts;   
			/// <summary>
			/// One record count per group, in group order; Read uses these to slice the pool and
			/// Write rebuilds them from the groups.
			/// </summary>
			[FieldSize(1, MAX_FRAC_GROUPS)]
			private DTBytes tableCounts;
			#endregion
			#region [DeviceArray(MAX_FRAC_RECORDS, CountSerializationType.None, false, false)] private DTArray<Record> records;
			/// <summary>
			/// The flat pool as stored on the device, with no count of its own; its used length
			/// comes from itemCount.
			/// </summary>
			[DeviceArray(MAX_FRAC_RECORDS, CountSerializationType.None, false, false)]
			private DTArray<Record> records;
			#endregion
			#region [NonDeviceInfo] [ObjectID(604)] [DeviceArray(typeof(Group), MAX_FRAC_GROUPS, CountSerializationType.CountAll, true, true)] private DTArray<IFractionalDistributionGroup> groups;
			/// <summary>
			/// In-memory groups built from the pool; NonDeviceInfo keeps them out of the serialized
			/// image.
			/// </summary>
			[NonDeviceInfo]
			[ObjectID(604)]
			[DeviceArray(typeof(Group), MAX_FRAC_GROUPS, CountSerializationType.CountAll, true, true)]
			private DTArray<IFractionalDistributionGroup> groups;
			#endregion
			#region public DTArray<IFractionalDistributionGroup> Array   
			public DTArray<IFractionalDistributionGroup> Array { get { return groups; } }
			#endregion

			#region + public override ushort AccessSize(int recordCount)
			/// <summary>
			/// Fixed section size whatever the record count; 208 equals 4 + MAX_FRAC_GROUPS +
			/// MAX_FRAC_RECORDS × Record.Sz, that is 4 + 12 + 192.
			/// </summary>
			internal const int Sz = 208;
			/// <summary>
			/// recordCount is not used; the whole section is always transferred.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			#endregion
			#region + public override void Read(Stream stream)
			public override void Read(Stream stream)
			{
				// The base read fills itemCount, tableCounts and the pool, which the slicing below
				// needs, so it must run first.
				base.Read(stream);
				records.Count = itemCount.Value;
				UInt16 firstIndex = 0;
				int ix = 0;
				// Walks the groups in order and hands each the next tableCounts[ix] records.
				// Example: counts 3, 2, 0 give group 0 entries 0 to 2, group 1 entries 3 and 4,
				// and group 2 an empty slice starting at 5.
				for (; ix < groups.Length; ix++)
				{
					int count = tableCounts[ix];
					// GetAbsItem addresses the group slot directly, whatever the array's current
					// count.
					Group grp = (Group)groups.GetAbsItem(ix);
					firstIndex = grp.ConsumeRecords(records, firstIndex, count);
				}
				// Invalidate the rest of the groups
				for (; ix < groups.Length; ix++)
					groups.GetAbsItem(ix).Invalidate();
			}
			#endregion
			#region + public override void Write(Stream stream)
			/// <summary>
			/// Rebuilds the serialized fields from the groups before the base write, so the device
			/// image always matches the groups' current contents.
			/// </summary>
			public override void Write(Stream stream)
			{
				int nbr = 0;
				UInt16 firstIndex = 0;
				// Zeroes every count first so slots with no group in use are written as empty.
				for (int ix = 0; ix < tableCounts.Length; ix++)
					tableCounts[ix] = 0;
				// Groups publish in index order, so each group's slice begins where the previous
				// one ended.
				for (int ix = 0; ix < groups.Count; ix++)
				{
					Group grp = (Group)groups.GetAbsItem(ix);
					// A group count is cut to a byte, which holds because a group holds at most
					// MAX_FRAC_RECORDS entries.
					tableCounts[ix] = (byte)grp.Array.Count;
					nbr += grp.Array.Count;
					firstIndex = grp.Publish(records, firstIndex);
				}
				// itemCount must be set before base.Write so the serialized total matches the
				// packed pool.
				itemCount.Value = nbr;
				base.Write(stream);		
			}
			#endregion 
			#endregion
		}
		#endregion
		#region private class Analyses : DeviceSection, IHybridAnalyses -- part of Module.DB 8117
		/// <summary>
		/// Serialized section of up to 20 analysis records of Record.Sz bytes each.
		/// </summary>
		[InhibitEditorPage]
		private class Analyses : DeviceSection, IHybridAnalyses
		{
			#region public class Record : DeviceObject, IHybridAnalysis
			/// <summary>
			/// One 198-byte analysis: name, lock and unlock conditions, wait triggers,
			/// per-component calibration references and packed flags.
			/// </summary>
			public class Record : DeviceObject, IHybridAnalysis
			{
				#region + internal const int Sz = 198;
				/// <summary>
				/// Fixed size of a record on the device; Read and Write pad or skip to this length.
				/// </summary>
				internal const int Sz = 198;
				#endregion
				#region + internal const int MAX_ANALYSIS_TRIGGERS = 4;
				internal const int MAX_ANALYSIS_TRIGGERS = 4;
				#endregion
				#region + private DTANSIString name;
				/// <summary>
				/// Name stored in a fixed-length ANSI field with the FieldSize settings 2 and 20;
				/// the Name property limits input to 20 characters.
				/// </summary>
				[FieldSize(2, 20)]
				DTANSIString name;
				#endregion
				#region + private DTVariableAttribute lockVa;
				/// <summary>
				/// Value compared against lockLimit by lockComparator; Validate clears the
				/// comparator when either side is invalid.
				/// </summary>
				DTVariableAttribute lockVa;
				#endregion
				#region + private DTVariableAttribute lockLimit;
				DTVariableAttribute lockLimit;
				#endregion
				#region + private DTVariableAttribute freeVa;
				/// <summary>
				/// Value compared against freeLimit by freeComparator, with the same rule in
				/// Validate.
				/// </summary>
				DTVariableAttribute freeVa;
				#endregion
				#region + private DTVariableAttribute freeLimit;
				DTVariableAttribute freeLimit;
				#endregion
				#region + private DTEnum<edbSetpointEvaluation> lockComparator;
				DTEnum<edbSetpointEvaluation> lockComparator;
				#endregion
				#region + private DTEnum<edbSetpointEvaluation> freeComparator;
				DTEnum<edbSetpointEvaluation> freeComparator;
				#endregion
				#region + private DTUInt16 reserved;
				DTUInt16 reserved;
				#endregion
				#region + 
				/// <summary>
				/// Four fixed trigger slots stored without a count.
				/// </summary>
				[DeviceArray(MAX_ANALYSIS_TRIGGERS, CountSerializationType.None, false, false)]
				DTArray<DeviceEvents.TrapAndRuncount> triggers;
				#endregion
				#region private class DTCalTableIndexes : DTArray<IHybridCalTableIndex>
				/// <summary>
				/// Calibration-reference array whose visible rows are chosen by a flex map and
				/// named after the pivot each entry resolves to.
				/// </summary>
				private class DTCalTableIndexes : DTArray<IHybridCalTableIndex>, IRowNaming
				{
					#region + public DTCalTableIndexes(int length, IDeviceObject pIObj, int id, UInt32 offset, int index, System.Reflection.FieldInfo fi)
					public DTCalTableIndexes(int length, IDeviceObject pIObj, int id, UInt32 offset, int index, System.Reflection.FieldInfo fi)
						: base(length, pIObj, id, offset, index, fi)
					{
						// Starts with an empty flex map, so no rows are mapped until XRef builds
						// one.
						SetFlexMap(new List<int>());
					}
					#endregion
					#region + public DTCalTableIndexes(IDeviceObject pIObj, int id, UInt32 offset, int index, System.Reflection.FieldInfo fi)
					public DTCalTableIndexes(IDeviceObject pIObj, int id, UInt32 offset, int index, System.Reflection.FieldInfo fi)
						: base(pIObj, id, offset, index, fi)
					{
						SetFlexMap(new List<int>());
					}
					#endregion

					public string GetRowName(int index)
					{
						return RowName(index);
					}

					#region + public override string RowName(int index)
					/// <summary>
					/// Resolves the mapped entry and names it after its pivot property; a trailing
					/// "+" marks entries whose split-map index is below 12. Entries that cannot be
					/// resolved get the fallback name Language.Name(244).
					/// </summary>
					public override string RowName(int index)
					{
						DTCalTableIndex cti = GetMappedObject(index) as DTCalTableIndex;
						IPivotTable piv = (IPivotTable)App[SectionCode.Setup_Pivot_Table];
						if (cti != null && cti.PivotID >= 0 && cti.PivotID < piv.Properties.Count)
						{
							// An invalidated entry has SplitMapIndex 255 and therefore never gets
							// the "+" mark.
							if (cti.SplitMapIndex < 12)
								return piv.Properties[cti.PivotID].Name + "+";
							return piv.Properties[cti.PivotID].Name;
						}
						return Language.Name(244);
					}
					#endregion
				}
				#endregion
				#region + [ObjectID(550)] [DictionaryEntry(7)] [DeviceArray(typeof(DTCalTableIndex), 50, CountSerializationType.None, false, false)] private DTCalTableIndexes calTableIDs;
				/// <summary>
				/// Up to 50 calibration references, one per component slot, stored without a count.
				/// </summary>
				[ObjectID(550)]
				[DictionaryEntry(7)]
				[DeviceArray(typeof(DTCalTableIndex), 50, CountSerializationType.None, false, false)]
				private DTCalTableIndexes calTableIDs;
				#endregion
				#region BITFIELD + private const byte flagForceAbort = 0x01;
				/// <summary>
				/// Bit masks for the two single-bit flags; the properties below go through the
				/// field positions instead.
				/// </summary>
				private const byte flagForceAbort = 0x01;
				#endregion
				#region BITFIELD + private const byte flagNormalize = 0x02;
				private const byte flagNormalize = 0x02;
				#endregion
				#region BITFIELD + private const int posFlagForceAbort = 0;
				private const int posFlagForceAbort = 0;
				#endregion
				#region BITFIELD + private const int posFlagNormalize = 1;
				private const int posFlagNormalize = 1;
				#endregion
				#region BITFIELD + private const int posFlagsChannel = 2;  2 bits counting up 
				private const int posFlagsChannel = 2;  //2 bits
				#endregion
				#region BITFIELD + private const int posStreamID = 4; 4 bits
				private const int posStreamID = 4; //4 bits
				#endregion

				#region + [BitField(1, 1, 2, 4, 4, 4)] private DTBitFields<UInt32> flags;
				/// <summary>
				/// Six packed fields with widths 1, 1, 2, 4, 4 and 4 bits; flags is indexed with
				/// the pos constants above and with 3 for TargetStream.
				/// </summary>
				[BitField(1, 1, 2, 4, 4, 4)]
				private DTBitFields<UInt32> flags;
				#endregion
				#region + private DTUInt64 purgeCtrls;
				private DTUInt64 purgeCtrls;
				#endregion
				#region + private DTUInt64 telemCtrls;
				private DTUInt64 telemCtrls;
				#endregion

				#region + [StringLength(20)] public string Name { get; set;}
				[StringLength(20)]
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				#endregion
				#region + public IVariableAttribute LockValue {get; set;}
				/// <summary>
				/// The four condition setters copy into the existing attribute fields through
				/// Translate rather than replace them.
				/// </summary>
				public IVariableAttribute LockValue { get { return lockVa; } set { lockVa.Translate(value); } }
				#endregion
				#region + public IVariableAttribute LockSetpoint {get; set;}
				public IVariableAttribute LockSetpoint { get { return lockLimit; } set { lockLimit.Translate(value); } }
				#endregion
				#region + public IVariableAttribute UnlockValue {get; set;}
				public IVariableAttribute UnlockValue { get { return freeVa; } set { freeVa.Translate(value); } }
				#endregion
				#region + public IVariableAttribute UnlockSetpoint {get; set;}
				public IVariableAttribute UnlockSetpoint { get { return freeLimit; } set { freeLimit.Translate(value); } }
				#endregion
				#region + public edbSetpointEvaluation LockEval {get; set;}
				public edbSetpointEvaluation LockEval { get { return lockComparator.Value; } set { lockComparator.Value = value; } }
				#endregion
				#region + public edbSetpointEvaluation UnlockEval {get; set;}
				public edbSetpointEvaluation UnlockEval { get { return freeComparator.Value; } set { freeComparator.Value = value; } }
				#endregion
				#region + public DeviceEvents.TrapAndRuncount[] WaitFor {get; set;}
				public DeviceEvents.TrapAndRuncount[] WaitFor
				{
					// Returns a new array from the trigger slots; changing its elements does not
					// write back until the array is assigned to WaitFor.
					get { return triggers.ToArray(); }
					set	{ triggers.Translate(value); }
				}
				#endregion
				#region + public TDeviceArray<IHybridCalTableIndex> CalibrationTableItems {get;}
				public TDeviceArray<IHybridCalTableIndex> CalibrationTableItems { get { return calTableIDs; } }
				#endregion
				#region + public int VirtualCalibrationTableIndex {get; set;}
				/// <summary>
				/// Reads and writes the same 2-bit field as Channel, so its range is 0 to 3 and
				/// setting one changes the other.
				/// </summary>
				public int VirtualCalibrationTableIndex
				{
					get { return Convert.ToInt32(flags[posFlagsChannel]); }
					// Convert.ToUInt32 throws OverflowException for a negative value.
					set { flags[posFlagsChannel] = Convert.ToUInt32(value); }
				}
				#endregion
				#region + public byte TimedEventTableIndex {get; set;}
				/// <summary>
				/// Index into the timed-events section's TableInfo, held in the field at
				/// posStreamID; getTimedEventsTable range-checks it.
				/// </summary>
				public byte TimedEventTableIndex
				{
					// Convert.ToByte would throw OverflowException if the field ever held more
					// than 255, which a 4-bit field cannot.
					get { return Convert.ToByte(flags[posStreamID]); }
					set {flags[posStreamID] = value; }
				}
				#endregion
				#region + public bool ForceAbort {get; set; }
				public bool ForceAbort
				{
					// Any nonzero value in the one-bit field reads as true.
					get { return (flags[posFlagForceAbort] == 0) ? false : true; }
					set { flags[posFlagForceAbort]=(value ? (uint)1 : 0u); }
				}
				#endregion 
				#region + public bool Normalize {get; set; }
				public bool Normalize
				{
					get { return (flags[posFlagNormalize] == 0) ? false : true; }
					set { flags[posFlagNormalize] = (value ? (uint)1 : 0u); }
				}
				#endregion
				#region + public edbAnalysisChannel Channel {get; set;}
				/// <summary>
				/// Maps field values 1, 2 and 3 to Virtual2 to Virtual4; 0 and anything else read
				/// as Virtual1.
				/// </summary>
				public edbAnalysisChannel Channel
				{
					get {
						switch (flags[posFlagsChannel])
						{
							case 1: return edbAnalysisChannel.Virtual2;
							case 2: return edbAnalysisChannel.Virtual3;
							case 3: return edbAnalysisChannel.Virtual4;
							default: return edbAnalysisChannel.Virtual1;
						}
					}
					set
					{
						// Values outside the four channels leave the field as it was.
						switch (value)
						{
							case edbAnalysisChannel.Virtual1: flags[posFlagsChannel] = 0u; break;
							case edbAnalysisChannel.Virtual2: flags[posFlagsChannel] = 1u; break;
							case edbAnalysisChannel.Virtual3: flags[posFlagsChannel] = 2u; break;
							case edbAnalysisChannel.Virtual4: flags[posFlagsChannel] = 3u; break;
						}
					}
				}
				#endregion
				#region + public byte TargetStream {get; set; }
				/// <summary>
				/// Product stream this analysis runs on, held in field 3.
				/// </summary>
				public byte TargetStream
				{
					get { return Convert.ToByte(flags[3]);  }
					set
					{
						flags[3] = value;
						// Changing the stream changes which components are enabled, so XRef(null)
						// rebuilds the calibration references and the flex map straight away.
						XRef(null);
					}
				}
				#endregion
				#region + public UInt64 PurgeOutputs {get; set;}
				public UInt64 PurgeOutputs
				{
					get { return purgeCtrls.Value; }
					set { purgeCtrls.Value = value; }
				}
				#endregion
				#region + public UInt64 TelemOutputs {get; set;}
				public UInt64 TelemOutputs
				{
					get { return telemCtrls.Value; }
					set { telemCtrls.Value = value; }
				}
				#endregion
				#region + public string CycleTime { get; set; }
				public string CycleTime
				{
					get
					{
						// Cycle time belongs to the linked timed-event table; with no table in
						// range the getter reports "0".
						TimedEvents.TableData td = getTimedEventsTable();
						if (td != null)
							return td.CycleTime;
						return "0";
					}
					set
					{
						// With no table in range the new value is dropped without an error.
						TimedEvents.TableData td = getTimedEventsTable();
						if (td != null)
							td.CycleTime = value;
					}
				}
				#endregion
				#region + public UInt16 CycleTicks { get; }
				public UInt16 CycleTicks
				{
					get
					{
						TimedEvents.TableData td = getTimedEventsTable();
						return 0;
					}
				}
				#endregion

				#region + public Record(...)
				public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
					System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				#endregion
				#region + public override int BitSize { get; }
				/// <summary>
				/// 198 bytes × 8 = 1584 bits, matching Sz.
				/// </summary>
				public override int BitSize { get { return 198 * 8; } }
				#endregion
				#region + public override string ObjectName {get;}
				public override string ObjectName
				{
					get
					{
						string nms = name.Value;
						// An unnamed analysis falls back to a one-based numbered default name.
						if (string.IsNullOrEmpty(nms))
							return string.Format("{0} #{1}", Language.Name(504), Ordinal + 1);
						return nms;
					}
				}
				#endregion
				#region + public override void Validate()
				/// <summary>
				/// A comparator is reset to None unless both its value and its setpoint are valid,
				/// so a half-configured condition is never kept.
				/// </summary>
				public override void Validate()
				{
					if (!lockVa.IsValid || !lockLimit.IsValid)
						lockComparator.Value = edbSetpointEvaluation.None;
					if (!freeVa.IsValid || !freeLimit.IsValid)
						freeComparator.Value = edbSetpointEvaluation.None;
					base.Validate();
				}
				#endregion

				#region + public override void Read(Stream stream)
				public override void Read(Stream stream)
				{
					// The fields take 196 of the record's Sz bytes: the rest is skipped.
					long end = stream.Position + Sz;
					// Stream must be seekable: after the base read, the position is moved to
					// exactly Sz bytes past the start, whatever the fields consumed.
					base.Read(stream);
					stream.Seek(end, SeekOrigin.Begin);
				}
				#endregion
				#region + public override void Write(Stream stream)
				public override void Write(Stream stream)
				{
					// Padding keeps every record at exactly Sz bytes so the next record starts at
					// its fixed offset; if the fields already fill Sz bytes, nothing is added.
					long end = stream.Position + Sz;
					base.Write(stream);
					// Unused bytes are filled with 0xFF.
					while (stream.Position < end)
						stream.WriteByte(0xff);
				}
				#endregion
				#region + public override void Invalidate()
				public override void Invalidate()
				{
					// The trigger slots are invalidated one by one after the base reset.
					base.Invalidate();
					for (int ix = 0; ix < triggers.Length; ix++)
						triggers[ix].Invalidate();
				}
				#endregion

				#region + public void XRef(IDeviceObject pIObj)
				/// <summary>
				/// Rebuilds the calibration references and visible rows from the target stream. It
				/// runs on a direct call with null, or when the change came from the
				/// calibration-table or stream section; changes from any other section are ignored.
				/// </summary>
				public void XRef(IDeviceObject pIObj)
				{
					if (pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables
							|| pIObj.Section.SectionID == SectionCode.Setup_Streams)
					{
						IHybridMoleComponentCalTables calTables = (IHybridMoleComponentCalTables)
							App[SectionCode.Archive_Calibration_Tables];
						// piProd is null when the stream is missing or not an
						// IHybridProductStreamX; the rebuild below is then skipped and the flex
						// map kept.
						IHybridProductStreamX piProd = App.GetStream(TargetStream) as IHybridProductStreamX;
						int tableid = VirtualCalibrationTableIndex;
						// An out-of-range calibration table index is reset to 0 and written back
						// to the flags.
						if (tableid >= calTables.TablesCount)
							VirtualCalibrationTableIndex = tableid = 0;
						// Reassignment happens only when none of the first MAX_DEF_MOLE_COMPONENTS
						// entries has a PivotID below 255; with at least one, existing references
						// of enabled components are kept.
						bool invalidate = true;
						for (int ix=0; ix < MAX_DEF_MOLE_COMPONENTS; ix++)
						{
							DTCalTableIndex ctit = (DTCalTableIndex)calTableIDs.GetAbsItem(ix);
							if (ctit.PivotID < byte.MaxValue)
							{
								invalidate = false;
								break;
							}
						}
						// Needs both a valid table and a stream; tableid was clamped above, so
						// this fails mostly when calTables has no tables at all.
						if (tableid < calTables.TablesCount  && piProd != null)
						{
							List<int> flexMap = new List<int>();
							int calCount = App.PivotCount;
							// Bit n of the stream's pivot flags enables component slot n; the mask
							// is shifted once per slot.
							UInt64 mask = piProd.PivotTableFlags;
							for (int eltix = 0; eltix < MAX_DEF_MOLE_COMPONENTS; eltix++)
							{
								DTCalTableIndex ctit = (DTCalTableIndex)calTableIDs.GetAbsItem(eltix);
								if ((mask & 1) != 0)
								{
									// Every enabled slot becomes a visible row, even when its
									// reference is invalidated below.
									flexMap.Add(eltix);
									IMoleComponentCalItem[] cals = calTables.GetItems((byte)eltix);
									if (cals != null && cals.Length > 0)
									{
										// In reassignment mode, a reference already pointing at an
										// item of the chosen table is left alone.
										if (invalidate)
										{ // force the refs to the analysis calibration table
											bool found = false;
											for (int calIdx = 0; calIdx < cals.Length; calIdx++)
											{
												if (cals[calIdx].CalibrationTableIndex == tableid)
												{
													if (ctit.GlobalCalibrationTableIndex == cals[calIdx].Ordinal)
													{
														found = true;
														break;
													}
												}
											}
											// Otherwise the first item of the chosen table is
											// taken, or the entry is invalidated when the
											// component has none in that table.
											if (!found)
											{
												IMoleComponentCalItem candidate = null;
												for (int calIdx = 0; calIdx < cals.Length; calIdx++)
												{
													if (cals[calIdx].CalibrationTableIndex == tableid)
													{
														candidate = cals[calIdx];
														break;
													}
												}
												if (candidate != null)
													ctit.GlobalCalibrationTableIndex = (byte)candidate.Ordinal;
												else
													ctit.Invalidate();
											}
										}
									}
									else
										ctit.Invalidate();
								}
								else
									ctit.Invalidate();
								// Example: flags 0b101 map rows 0 and 2 and invalidate entry 1.
								mask >>= 1;
							}
							// The rebuilt map replaces the old one, so only enabled components
							// show as rows.
							calTableIDs.SetFlexMap(flexMap);
						}
					}
				}
				#region private class DTCalTableIndex : DeviceObject, IHybridCalTableIndex
				/// <summary>
				/// One component's calibration reference: the global calibration item and a
				/// split-map index, both 255 when unset.
				/// </summary>
				private class DTCalTableIndex : DeviceObject, IHybridCalTableIndex
				{
					#region + private DTByte tableID;
					private DTByte tableID;
					#endregion
					#region + private DTByte splitMapID;
					private DTByte splitMapID;
					#endregion

					#region + public byte GlobalCalibrationTableIndex {get; set;}
					[DictionaryEntry(7)]
					public byte GlobalCalibrationTableIndex	
					{
						get { return tableID.Value; }
						set { tableID.Value = value; }
					}
					#endregion
					#region + public byte SplitMapIndex
					[DictionaryEntry(9)]
					public byte SplitMapIndex
					{
						get { return splitMapID.Value; }
						set { splitMapID.Value = value; }
					}
					#endregion
					#region + public DTCalTableIndex(...)
					public DTCalTableIndex(IDeviceObject pIObj, int id, uint offset, int index, System.Reflection.FieldInfo fi)
						: base(pIObj, id, offset, index, fi)
					{
						// A new entry starts unset with both bytes at 255.
						Invalidate();
					}
					#endregion
					#region + public IMoleComponentCalItem GlobalCalibrationTableItem { get; }
					public IMoleComponentCalItem GlobalCalibrationTableItem
					{
						get
						{
							IHybridMoleComponentCalTables imc = (IHybridMoleComponentCalTables)App[SectionCode.Archive_Calibration_Tables];
							// Returns null when the calibration section is not found.
							return imc != null ? imc.GetAbsItem(tableID.Value) : null;
						}
					}
					#endregion
					#region + [Browsable(false)] public int PivotID {get;}
					[Browsable(false)]
					public int PivotID
					{
						get
						{
							IHybridMoleComponentCalTables imc = (IHybridMoleComponentCalTables)App[SectionCode.Archive_Calibration_Tables];
							// Resolves the referenced calibration item; -1 means no item was found
							// for tableID.
							IMoleComponentCalItem itm = imc.GetAbsItem(tableID.Value);
							return (itm == null ? -1 : itm.PivotID);
						}
					}
					#endregion
					#region + public void SetDefault(IHybridMoleComponentCalTables iSecCal) 
					/// <summary>
					/// Points the entry at the first calibration item of the component with this
					/// entry's Ordinal; with no items the entry is left unchanged.
					/// </summary>
					public void SetDefault(IHybridMoleComponentCalTables iSecCal)
					{
						IMoleComponentCalItem[] itms = iSecCal.GetItems((byte)Ordinal);
						if (itms != null && itms.Length > 0)
							tableID.Value = (byte)itms[0].Ordinal;
					}
					#endregion
					#region + public override string ObjectName {get;}
					public override string ObjectName
					{
						get
						{
							// Rows are named after the component at this entry's Ordinal.
							return App.GetPivotName(Ordinal);
						}
					}
					#endregion
					#region + public override void Invalidate()
					public override void Invalidate()
					{
						// 255 in both bytes marks an unset entry; RowName and the XRef checks rely
						// on it.
						tableID.Value = splitMapID.Value = byte.MaxValue;
					}
					#endregion
					#region + public override string ToString()
					public override string ToString()
					{
						return ObjectName;
					}
					#endregion
				}
				#endregion

				/// <summary>
				/// Returns the timed-event table this analysis uses, or null when
				/// TimedEventTableIndex is past the end of TableInfo.
				/// </summary>
				private TimedEvents.TableData getTimedEventsTable()
				{
					TimedEvents timedTables = (TimedEvents)App[SectionCode.Setup_Events_Analysis];
					if (TimedEventTableIndex < timedTables.TableInfo.Count)
						return timedTables.TableInfo[TimedEventTableIndex];
					return null;
				}
				#endregion
				#region + public override string ToString()
				public override string ToString()
				{
					return ObjectName;
				}
				#endregion
			}
			#endregion

			#region
			#region constructor
			/// <summary>
			/// Passes this section's name ID, section code and two further numeric settings to
			/// DeviceSection.
			/// </summary>
			public Analyses(IDeviceApplication pIApp)
				: base(pIApp, 504, SectionCode.Setup_Analyses, 24, 0)
			{
			}
			#endregion

			#region + internal const int Sz = 4 + Record.Sz * 20;  --- Module.DB 8471
			internal const int Sz = 4 + Record.Sz * 20;  //3964
			#endregion
			#region + [ObjectID(504)] [DeviceArray(typeof(Record), 20, true, true, true)] [InheritLvlUp] private DTArray<IHybridAnalysis> items; -- Module.DB 9145
			/// <summary>
			/// Up to 20 analysis records.
			/// </summary>
			[ObjectID(504)]
			[DeviceArray(typeof(Record), 20, true, true, true)]
			[InheritLvlUp]
			private DTArray<IHybridAnalysis> items;
			#endregion
			#region + public TDeviceArray<IHybridAnalysis> Array {get;}
			public TDeviceArray<IHybridAnalysis> Array { get { return items; } }
			#endregion
			#region + public override ushort AccessSize(int recordCount)
			/// <summary>
			/// Transfer size for a given record count: 4 header bytes plus Record.Sz per record.
			/// Example: 3 records give 4 + 594 = 598.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return (UInt16)(4 + (Record.Sz * recordCount));
			}
			#endregion
			#region + public override void XRef(IDeviceObject pIObj)
			public override void XRef(IDeviceObject pIObj)
			{
				// A change to the analyses array itself is turned into null, which makes each
				// record run its full rebuild.
				if (pIObj == items)
					pIObj = null;
				for (int ix = 0; ix < items.Count; ix++)
				{
					Record i = (Record)items[ix];
					// Each record is cast to Record, so the array must contain only this class.
					i.XRef(pIObj);
				}
				// The base call gets the possibly nulled object.
				base.XRef(pIObj);
			}
			#endregion 
			#endregion
		}
		#endregion
		#region private class ProductStream : DeviceSection, IProductStreams --- Module.DB 8499
		private partial class ProductStream : DeviceSection, IProductStreams
		{
			#region public class Record : DeviceObject, IHybridProductStreamX
			public partial class Record : DeviceObject, IHybridProductStreamX
			{
				#region + internal const int Sz = 104;
				/// <summary>
				/// Fixed size of a product stream record on the device.
				/// </summary>
				internal const int Sz = 104;
				#endregion
				#region + private DTANSIString name;
				[FieldSize(2, 20)]
				DTANSIString name;
				#endregion

				#region + private DTUInt64 componentFlags;
				/// <summary>
				/// Bit n set enables pivot component n; read by CreateComponentPivots and by the
				/// analyses' XRef through PivotTableFlags.
				/// </summary>
				private DTUInt64 componentFlags;
				#endregion

				#region + private DTUInt32 calculationFlagsGPA;
				private DTUInt32 calculationFlagsGPA;
				#endregion

				#region + private DTUInt64 calculationFlagsISO;
				private DTUInt64 calculationFlagsISO;
				#endregion
				#region + [ObjectID(179)] private DTUInt16TimerSeconds purgeSeconds;
				[ObjectID(179)]
				private DTUInt16TimerSeconds purgeSeconds;
				#endregion
				#region + [BitField(2, 4, 1)] private DTBitFields<UInt16> flags;
				/// <summary>
				/// Three packed fields: 2 bits of stream type, 4 bits of valid run count and 1 bit
				/// of unit system.
				/// </summary>
				[BitField(2, 4, 1)]
				private DTBitFields<UInt16> flags;
				#endregion

				#region + [ObjectID(269)] private DTSingle tempStandardDegC;
				[ObjectID(269)]
				private DTSingle tempStandardDegC;
				#endregion
				#region + [ObjectID(270)] private DTSingle tempBaseDegC;
				[ObjectID(270)]
				private DTSingle tempBaseDegC;
				#endregion
				#region + [ObjectID(206)] private DTSingle presBaseKPa
				[ObjectID(206)]
				private DTSingle presBaseKPa;
				#endregion
				#region + [ObjectID(284)] private DTSingle presHCDPKPa;
				[ObjectID(284)]
				private DTSingle presHCDPKPa;
				#endregion

				#region + private DTSingle Xw;
				private DTSingle Xw;
				#endregion

				#region + private DTSingle primaryCombustionKpa;
				[ObjectID(792)]
				private DTSingle primaryCombustionKpa;
				#endregion
				#region + private DTSingle primaryMeteringKpa;
				[ObjectID(793)]
				private DTSingle primaryMeteringKpa;
				#endregion
				#region + private DTSingle secondaryCombustionKpa;
				[ObjectID(796)]
				private DTSingle secondaryCombustionKpa;
				#endregion
				#region + private DTSingle secondaryMeteringKpa;
				[ObjectID(797)]
				private DTSingle secondaryMeteringKpa;
				#endregion

				#region + private DTByte primaryTCodes;
				/// <summary>
				/// Packs two 3-bit temperature codes: bits 0 to 2 for combustion and bits 4 to 6
				/// for metering.
				/// </summary>
				DTByte primaryTCodes;
				#endregion
				#region + private DTByte secondaryTCodes;
				DTByte secondaryTCodes;
				#endregion
				#region + private DTByte spare1, spare2;
				DTByte spare1, spare2;
				#endregion

				#region + [StringLength(20)] public string Name { get; set;}
				[StringLength(20)]
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				#endregion
				#region + public string PurgeTime {get; set;}
				public string PurgeTime
				{
					// Shown and set as text, converted by the timer-seconds field.
					get { return purgeSeconds.Text; }
					set { purgeSeconds.Translate(value); }
				}
				#endregion
				#region + public edbProductStreamType StrType {get; set;}
				public edbProductStreamType StrType
				{
					get
					{
						// The 2-bit field covers exactly the four stream types; 0 reads as
						// Process.
						byte pst = Convert.ToByte(flags[0]);
						switch (pst)
						{
							case 1: return edbProductStreamType.Reference;
							case 2: return edbProductStreamType.Calibration;
							case 3: return edbProductStreamType.Baseline;
							default: return edbProductStreamType.Process;
						}
					}
					set
					{
						switch (value)
						{
							case edbProductStreamType.Reference: flags[0] = 1; break;
							case edbProductStreamType.Calibration: flags[0] = 2; break;
							case edbProductStreamType.Baseline: flags[0] = 3; break;
							// Any type not named above, including Process, is stored as 0.
							default: flags[0] = 0; break;
						}
					}
				}
				#endregion
				#region + [Browsable(false)] public UInt64 CtrlSweep {get; set;}
				[Browsable(false)]
				public UInt64 CtrlSweep
				{
					get { return 0UL; }
					set {  }
				}
				#endregion
				#region + [Browsable(false)] public UInt64 CtrlTelem {get; set;}
				[Browsable(false)]
				public UInt64 CtrlTelem
				{
					get { return 0UL; }
					set {  }
				}
				#endregion
				#region + [Browsable(false)] public DeviceEvents.TrapAndRuncount[] WaitFor {get; set;}
				[Browsable(false)]
				public DeviceEvents.TrapAndRuncount[] WaitFor
				{
					get { return null; }
					set {  }
				}
				#endregion
				#region + [Browsable(false)] public bool Normalize {get; set;} Normalization is requested by a timed event
				[Browsable(false)]
				public Boolean Normalize
				{
					get { return false; }
					set {  }
				}

				#endregion
				#region + public byte ValidRunCount {get; set;
				public byte ValidRunCount
				{
					// A 4-bit field, so only 0 to 15 is kept.
					get { return Convert.ToByte(flags[1]); }
					set { flags[1] = value; }
				}
				#endregion

				#region + [Browsable(false)] public float TemperatureStd {get; set;}
				[Browsable(false)]
				public float TemperatureStd
				{
					get { return tempStandardDegC.Value;}
					set {tempStandardDegC.Value = value;}
				}
				#endregion
				#region + public float TemperatureBase {get; set;}
				public float TemperatureBase
				{
					get { return tempBaseDegC.Value; }
					set { tempBaseDegC.Value = value; }
				}
				#endregion
				#region + public float PressureBase {get; set;}
				public float PressureBase
				{
					get { return presBaseKPa.Value; }
					set { presBaseKPa.Value = value; }
				}
				#endregion
				#region + [DictionaryEntry(1)] public UInt64 PivotTableFlags {get; set;}
				[DictionaryEntry(1)]
				public UInt64 PivotTableFlags
				{
					get { return componentFlags.Value; }
					set {componentFlags.Value = value;}
				}
				#endregion

				#region + [DictionaryEntry(5)] public UInt32 CalculationFlagsGPA {get; set;}
				[DictionaryEntry(5)]
				public UInt32 CalculationFlagsGPA
				{
					get { return calculationFlagsGPA.Value; }
					set { calculationFlagsGPA.Value = value; }
				}
				#endregion
				#region + [DictionaryEntry(6)] public UInt64 CalculationFlagsISO {get; set;}
				[DictionaryEntry(6)]
				public UInt64 CalculationFlagsISO
				{
					get { return calculationFlagsISO.Value; }
					set { calculationFlagsISO.Value = value; }
				}
				#endregion

				#region + [ObjectID(284, Units.Category.Pressure, (byte)Units.Pressure.kPa)] public float HCDPPressure {get; set;}
				[ObjectID(284, Units.Category.Pressure, (byte)Units.Pressure.kPa)]
				public float HCDPPressure
				{
					get { return presHCDPKPa.Value; }
					set {  presHCDPKPa.Value = value; }
				}
				#endregion

				#region + public GPA2145_16.UnitSystem UnitSystem {get; set;}
				[Browsable(false)]
				public Calculations.GPA2145_16.UnitSystem UnitSystem
				{
					// Any nonzero bit reads as unit-system value 1, zero as value 0.
					get {return (Calculations.GPA2145_16.UnitSystem)(flags[2] == 0 ? 0 : 1); }
					// USC is stored as 0 and every other unit system as 1.
					set { flags[2] = (uint)(value == Calculations.GPA2145_16.UnitSystem.USC ? 0 : 1); }
				}
				#endregion
				#region + [ObjectID(792)] public float PrimaryCombustionKpa {get; set;}
				[ObjectID(792)]
				public float PrimaryCombustionKpa
				{
					get { return primaryCombustionKpa.Value; }
					set { primaryCombustionKpa.Value = value; }
				}
				#endregion
				#region + [ObjectID(793)] public float PrimaryMeteringKpa {get; set;}
				[ObjectID(793)]
				public float PrimaryMeteringKpa
				{
					get { return primaryMeteringKpa.Value; }
					set { primaryMeteringKpa.Value = value; }
				}
				#endregion
				#region + [ObjectID(794)] public edbISOTemperatureOptions PrimaryCombustionTCode {get; set;}
				[ObjectID(794)]
				public edbISOTemperatureOptions PrimaryCombustionTCode
				{
					get
					{
						// Low three bits only; bit 3 is ignored. Example: byte 0x52 reads
						// combustion code 2.
						byte code = (byte)(primaryTCodes.Value & 0x07);
						return (edbISOTemperatureOptions)code;
					}
					set
					{
						// Keeps the metering nibble and replaces the low one. Example: 0x52 set to
						// code 3 becomes 0x53.
						byte tval = (byte)(primaryTCodes.Value & 0xF0);
						tval |= (byte)((byte)value & 0x07);
						primaryTCodes.Value = tval;
					}
				}
				#endregion
				#region + [ObjectID(795)] public edbISOTemperatureOptions PrimaryMeteringTCode {get; set;}

				[ObjectID(795)]
				public edbISOTemperatureOptions PrimaryMeteringTCode
				{
					get
					{
						// Bits 4 to 6; 0x52 reads metering code 5.
						byte code = (byte)((primaryTCodes.Value >> 4) & 0x07);
						return (edbISOTemperatureOptions)code;
					}
					set
					{
						// Keeps the combustion nibble and replaces bits 4 to 6, so setting one
						// code never changes the other.
						byte tval = (byte)(primaryTCodes.Value & 0x0F);
						tval |= (byte)(((byte)value & 0x07) << 4);
						primaryTCodes.Value = tval;
					}
				}
				#endregion

				[ObjectID(796)]
				public float SecondaryCombustionKpa
				{
					get { return secondaryCombustionKpa.Value; }
					set { secondaryCombustionKpa.Value = value; }
				}

				[ObjectID(797)]
				public float SecondaryMeteringKpa
				{
					get { return secondaryMeteringKpa.Value; }
					set { secondaryMeteringKpa.Value = value; }
				}

				[ObjectID(798)]
				public edbISOTemperatureOptions SecondaryCombustionTCode
				{
					get
					{
						// Same packing as the primary codes, in secondaryTCodes.
						byte code = (byte)(secondaryTCodes.Value & 0x07);
						return (edbISOTemperatureOptions)code;
					}
					set
					{
						byte tval = (byte)(secondaryTCodes.Value & 0xF0);
						tval |= (byte)((byte)value & 0x07);
						secondaryTCodes.Value = tval;
					}
				}
				#region + [ObjectID(799)] public edbISOTemperatureOptions SecondaryMeteringTCode {get; set;}

				[ObjectID(799)]
				public edbISOTemperatureOptions SecondaryMeteringTCode
				{
					get
					{
						// Bits 4 to 6 of secondaryTCodes.
						byte code = (byte)((secondaryTCodes.Value >> 4) & 0x07);
						return (edbISOTemperatureOptions)code;
					}
					set
					{
						byte tval = (byte)(secondaryTCodes.Value & 0x0F);
						tval |= (byte)(((byte)value & 0x07) << 4);
						secondaryTCodes.Value = tval;
					}
				}

				#endregion
				#region + public byte[] CreateComponentPivots()
				/// <summary>
				/// Lists the indexes of the set bits in the component flags, lowest first. Example:
				/// 0x0D gives 0, 2 and 3; no flags give an empty array.
				/// </summary>
				public byte[] CreateComponentPivots()
				{
					UInt64 mask = componentFlags.Value;
					List<byte> list = new List<byte>();
					for (int ix = 0; ix < 64; ix++)
					{
						if ((mask & 1) != 0)
							list.Add((byte)ix);
						mask >>= 1;
					}
					return list.ToArray();
				}
				#endregion
				#region + public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi)
				public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx,
				System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
				{
					// The defaults below are set between App.BeginUpdate and App.CancelUpdates.
					App.BeginUpdate();
					// Defaults: 101.325 kPa base pressure, 15 °C base and 25 °C standard
					// temperature.
					presBaseKPa.Value = 101.325f;
					tempBaseDegC.Value = 15.0f;
					tempStandardDegC.Value = 25.0f;
					primaryCombustionKpa.Value = 
					primaryMeteringKpa.Value = 
					secondaryCombustionKpa.Value =
					secondaryMeteringKpa.Value = 101.325f;
					// Codes are set through the properties, which keep the other nibble, so both
					// codes of a byte survive. Secondary metering differs from the other three.
					PrimaryCombustionTCode = edbISOTemperatureOptions.TCode_15C;
					PrimaryMeteringTCode = edbISOTemperatureOptions.TCode_15C;
					SecondaryCombustionTCode = edbISOTemperatureOptions.TCode_15C;
					SecondaryMeteringTCode = edbISOTemperatureOptions.TCode_20C;
					// All calculation flags start set.
					calculationFlagsGPA.Value = UInt32.MaxValue;
					calculationFlagsISO.Value = UInt64.MaxValue;
					App.CancelUpdates();
				}
				#endregion

				#region + public override string ObjectName {get;}
				public override string ObjectName
				{
					get
					{
						string nms = name.Value;
						// An unnamed stream falls back to a one-based numbered default name.
						if (string.IsNullOrEmpty(nms))
							return string.Format("{0} #{1}", Language.Name(547), Ordinal + 1);
						return nms;
					}
				}
				#endregion
				#region + public override PropertyState GetPropertyState(System.Reflection.PropertyInfo property)
				public override PropertyState GetPropertyState(System.Reflection.PropertyInfo property)
				{
					// Any property whose name contains "ValidRunCount" is shown only for
					// calibration streams and hidden for all other types.
					if (property.Name.Contains("ValidRunCount"))
						return (StrType == edbProductStreamType.Calibration) ?
							PropertyState.Included : PropertyState.Excluded;
					return PropertyState.Ok;
				}
				#endregion
				#region + public override void Write(Stream stream)
				public override void Write(Stream stream)
				{
					// A zero HCDP pressure is replaced with 101.325 kPa before writing, and the
					// new value stays in the object afterwards.
					if (presHCDPKPa.Value == 0.0f)
						presHCDPKPa.Value = 101.325f;
					base.Write(stream);
				}
				#endregion
			}
			#endregion

			#region
			#region + internal const int Sz = 4 + Record.Sz * 10;  --module.db 8550
			/// <summary>
			/// 10 records of 104 bytes after a 4-byte header.
			/// </summary>
			internal const int Sz = 4 + Record.Sz * 10;  //1044
			#endregion
			#region + [ObjectID(234)] [DeviceArray(typeof(Record), 10, true, true, true)] [InheritLvlUp] private DTArray<IProductStream> items; -- module.db 9171
			/// <summary>
			/// Up to 10 product stream records.
			/// </summary>
			[ObjectID(234)]
			[DeviceArray(typeof(Record), 10, true, true, true)]
			[InheritLvlUp]
			private DTArray<IProductStream> items;
			#endregion
			#region + public TDeviceArray<IProductStream> Array {get;}
			public TDeviceArray<IProductStream> Array { get { return items; } }
			#endregion
			#region + public ProductStream(IDeviceApplication pIApp)
			public ProductStream(IDeviceApplication pIApp)
				: base(pIApp, 234, SectionCode.Setup_Streams, 27, 0)
			{
			}
			#endregion
			#region + public override ushort AccessSize(int recordCount)
			/// <summary>
			/// Example: 2 records give 4 + 208 = 212 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return (UInt16)(4 + (recordCount * Record.Sz));
			}
			#endregion

			#region + public override void XRef(IDeviceObject pIObj)
			/// <summary>
			/// pIObj is not consulted: every call recomputes derived values for all records from
			/// the pivot table.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				// The cast throws if the pivot-table section is not a MoleComponentProperties.
				MoleComponentProperties pivots = (MoleComponentProperties)App[SectionCode.Setup_Pivot_Table];
				for (int ix = 0; ix < items.Count; ix++)
				{
					Record iHyPStrm = (Record)items[ix];
					iHyPStrm.CalculateStatics(pivots);
				}
			}
			#endregion 
			#endregion
		}
		#endregion
	}
}
