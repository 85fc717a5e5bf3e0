/*
 * Describes four setup sections of the Hybrid device as fixed-size binary layouts: analysis
 * records, timed event tables, periodic samples and user archives. The code here supplies section
 * and record sizes, display names, cross-references, and custom reading and writing for the timed
 * events. Each analysis record takes its calibration slot mapping from the product stream chosen
 * by TargetStream. Changing that stream, or a cross-reference from Setup_Streams, rebuilds the
 * mapping. On the device, timed events are held as one flat event list plus ten per-table counts.
 * They are regrouped into in-memory tables after each read or load and flattened back on write.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Containers;
using Mibedor.ICE.Types.Interfaces;
using System.Drawing.Design;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	internal partial class Hybrid
	{
		[InhibitEditorPage]
		private class Analyses : DeviceSection, IHybridAnalyses
		{
			/// <summary>
			/// Ten 138-byte records plus 4 bytes, giving 1384 bytes in total. AccessSize gives the
			/// same figure for a count of 10.
			/// </summary>
			internal const int Sz = Analyses.Record.Sz * 10 + 4;
			[ObjectID((int)ObjectId.Analysis_Array)]
			[DeviceArray(typeof(Record), 10, true, true, true)]
			[InheritLvlUp]
			DTArray<IHybridAnalysis> items;

			public TDeviceArray<IHybridAnalysis> Array {  get { return items;} }

			public Analyses(IDeviceApplication pIApp)
				: base(pIApp, (Int32)(ObjectId.Analysis_Array), SectionCode.Setup_Analyses, 24, 0)
			{
			}

			public override ushort AccessSize(int recordCount)
			{
				// A 4-byte header plus 138 bytes per record; e.g. 3 records give 4 + 414 = 418.
				// The ushort cast wraps totals above 65535.
				return (ushort)(4 + Record.Sz * recordCount);
			}

			public override void XRef(IDeviceObject pIObj)
			{
				// Records are re-crossed on a full refresh (null) or when the changed object is in
				// Setup_Streams, because each record's calibration slots come from its target
				// stream's component flags. Other changes only reach the base handler.
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
				{
					for (int i = 0; i < items.Count; ++i)
					{
						Record rec = items[i] as Record;
						rec.XRef();
					}
				}
				base.XRef(pIObj);
			}

			public new class Record : DeviceObject, IHybridAnalysis
			{
				internal const int Sz = 138;
				/// <summary>
				/// One calibration slot of an analysis. tableID indexes the
				/// Archive_Calibration_Tables array, splitMapID is the byte RowName compares with
				/// 12, and pivotIndex is a plain int link to a pivot, set by CrossRef.
				/// </summary>
				private class DTCalTableIndex : DeviceObject, IHybridCalTableIndex
				{
					DTByte tableID;
					DTByte splitMapID;
					int pivotIndex = -1;

					public DTCalTableIndex(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
						: base(pIObj, id, offset, index, fi) { }

					[DictionaryEntry(6)]
					public byte TableIndex { get { return tableID.Value; } set { tableID.Value = value; } }
					[DictionaryEntry(9)]
					public byte SplitMapIndex { get { return splitMapID.Value; } set { splitMapID.Value = value; } }

					[Browsable(false)]
					public int PivotIndex
					{
						get { return pivotIndex; }
						// A negative pivot marks the slot unused, so the table index is forced to
						// 0xFF. ObjectName then shows the Ignore label whenever the table array
						// holds 255 entries or fewer.
						set {
							pivotIndex = value;
							if (value < 0)
								tableID.Value = 0xFF;
						}
					}


					public override string ObjectName
					{
						get
						{
							IHybridMoleComponentCalTables calTables = App[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
							// Shows "table name = span" only when the calibration section exists
							// and the stored index is in range; e.g. with 4 tables, indexes 0 to 3
							// resolve and 0xFF does not.
							if (calTables != null && tableID.Value < calTables.Array.Count)
								return string.Format("{0} = {1}", calTables.Array[tableID.Value].ObjectName, calTables.Array[tableID.Value].Span);
							else
								return Language.Name(244); //Ignore
						}
					}
					public override string ToString() { return ObjectName; }
				}
				class DTArrayCalTableIndexes : DTArray<IHybridCalTableIndex>
				{
					/// <summary>
					/// Gives child i the pivot array[i], and gives -1 to each child past the end of
					/// the array, or to all children when it is null. E.g. 20 slots and pivots {0,
					/// 3, 4} leave slots 3 to 19 unused.
					/// </summary>
					public void CrossRef(int[] array)
					{
						for (int i = 0; i < children.Length; ++i)
						{
							int pivotID = (array != null && i < array.Length) ? array[i] : -1;
							(children[i] as DTCalTableIndex).PivotIndex = pivotID;
						}
					}
					public DTArrayCalTableIndexes(int length, IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
						: base(length, pIObj, id, offset, index, fi) { }
					public DTArrayCalTableIndexes(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
						: base(pIObj, id, offset, index, fi) { }
					public override string RowName(int index)
					{
						// The row label is the pivot's name, with "+" appended when SplitMapIndex
						// is below 12. An index outside the children, or a slot without a pivot,
						// gets the Ignore label.
						DTCalTableIndex cti = (index < 0 || index >= children.Length) ? null : (children[index] as DTCalTableIndex);
						MolecularPivots pivots = App[SectionCode.Setup_Pivot_Table] as MolecularPivots;
						if (cti != null && cti.PivotIndex >= 0)
						{
							if (cti.SplitMapIndex < 12)
								return pivots.Properties[cti.PivotIndex].Name + "+";
							else
								return pivots.Properties[cti.PivotIndex].Name;
						}
						else
							return Language.Name(244); //Ignore
					}
				}

				[StringLength(20)]
				public string Name { get { return name.Value; } set { name.Value = value; } }
				public IVariableAttribute LockValue { get { return lockVa; } set { lockVa.Translate(value); } }
				public IVariableAttribute LockSetpoint { get { return lockLimit; } set { lockLimit.Translate(value); } }
				public IVariableAttribute UnlockValue { get { return freeVa; } set { freeVa.Translate(value); } }
				public IVariableAttribute UnlockSetpoint { get { return freeLimit; } set { freeLimit.Translate(value); } }
				public edbSetpointEvaluation LockEval { get { return lockComparator.Value; } set { lockComparator.Value = value; } }
				public edbSetpointEvaluation UnlockEval { get { return freeComparator.Value; } set { freeComparator.Value = value; } }
				public TrapAndRuncount[] WaitFor { get { return triggers.ToArray(); } set { triggers.Translate(value); } }
				public TDeviceArray<IHybridCalTableIndex> CalibrationTableItems { get { return calTableIDs; } }
				public byte EventTableIndex { get { return timedEventTableID.Value; } set { timedEventTableID.Value = value; } }
				public bool ForceAbort { get { return flags[posFlagForceAbort]; } set { flags[posFlagForceAbort] = value; } }
				public bool Normalize { get { return flags[posFlagNormalize]; } set { flags[posFlagNormalize] = value; } }
				/// <summary>
				/// Any non-zero channel value sets bit 2, and a set bit always reads back as
				/// Auxiliary.
				/// </summary>
				public edbAnalysisChannel Channel { get { return flags[posFlagsChannel] ? edbAnalysisChannel.Auxiliary : edbAnalysisChannel.Main; } set { flags[posFlagsChannel] = (value == 0) ? false : true; } }
				/// <summary>
				/// The stream number lives in the upper nibble of the flags byte, above the
				/// ForceAbort, Normalize and Channel bits.
				/// </summary>
				public byte TargetStream
				{
					get { byte obs = flags.Value; return (byte)(obs >> posStreamID); }
					set
					{
						// Keeps the low four bits and replaces the upper four; e.g. flags 0x05
						// with stream 2 become 0x05 | 0x20 = 0x25, which reads back as 0x25 >> 4 =
						// 2. Values above 15 lose their high bits in the byte cast, so 17 reads
						// back as 1.
						byte obs = (byte)(flags.Value & 0xF);
						obs |= (byte)(value << posStreamID);
						flags.Value = obs;
						// A different stream enables a different set of components, so the
						// calibration slots are remapped at once.
						XRef();
					}
				}
				public UInt64 PurgeOutputs { get { return purgeCtrls.Value; } set { purgeCtrls.Value = value; } }
				public UInt64 TelemOutputs { get { return telemCtrls.Value; } set { telemCtrls.Value = value; } }
				public string AnalysisTime { get { return analysisTicks15Hz.Text; } set { analysisTicks15Hz.Translate(value); } }
				public UInt16 AnalysisTimeValue { get { return analysisTicks15Hz.Value; } }
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// 138 bytes times 8 bits, matching Sz.
				/// </summary>
				public override int BitSize { get { return 138 * 8; } }

				const byte flagForceAbort = 0x01;
				const byte flagNormalize = 0x02;
				const int posFlagForceAbort = 0;
				const int posFlagNormalize = 1;
				const int posFlagsChannel = 2;
				const int posStreamID = 4;



				public override string ObjectName
				{
					get
					{
						string name = this.name.Value;
						// An unnamed record shows the section label and its 1-based position; e.g.
						// ordinal 0 shows "#1".
						return string.IsNullOrEmpty(name) ? string.Format("{0} #{1}", Language.Name((Int32)(ObjectId.Analysis_Array)), Ordinal + 1) : name;
					}
				}

				[FieldSize(2, 20)]
				DTANSIString name;
				DTVariableAttribute lockVa;
				DTVariableAttribute lockLimit;
				DTVariableAttribute freeVa;
				DTVariableAttribute freeLimit;
				DTEnum<edbSetpointEvaluation> lockComparator;
				DTEnum<edbSetpointEvaluation> freeComparator;
				[DeviceArray(4, false, false, false)]
				DTArray<TrapAndRuncount> triggers;
				/// <summary>
				/// Twenty calibration slots. XRef gives slot k the k-th component enabled in the
				/// target stream.
				/// </summary>
				[DictionaryEntry(6), DeviceArray(typeof(DTCalTableIndex), 20, CountSerializationType.None, false, false)]
				DTArrayCalTableIndexes calTableIDs;
				DTByte timedEventTableID;
				DTBits<byte> flags;
				DTAnalysisTicks analysisTicks15Hz;
				DTUInt64 purgeCtrls;
				DTUInt64 telemCtrls;

				public override void Validate()
				{
					// A comparison needs both its value and its setpoint. If either is invalid,
					// the comparator is set to None before base validation runs.
					if (!lockVa.IsValid || !lockLimit.IsValid)
						lockComparator.Value = edbSetpointEvaluation.None;
					if (!freeVa.IsValid || !freeLimit.IsValid)
						freeComparator.Value = edbSetpointEvaluation.None;
					base.Validate();
				}

				public override void Read(Stream stream)
				{
					base.Read(stream);
				}
				public override void Write(Stream stream)
				{
					base.Write(stream);
				}

				public override void Translate(object obj)
				{
					// Only the null case, which applies defaults, does anything in this override;
					// any other object leaves the record unchanged.
					if (obj == null) // set defaults
					{
						IProductStreams prodStreams = App[SectionCode.Setup_Streams] as IProductStreams;
						// Setting TargetStream runs XRef, so the pivot indexes read in the loop
						// below come from stream 0. With no streams, the slots keep the pivots
						// they already had.
						if (prodStreams != null && prodStreams.Array.Count > 0)
							TargetStream = 0;
						MolecularCalibrations calTables = App[SectionCode.Archive_Calibration_Tables] as MolecularCalibrations;
						for (int i = 0; i < calTableIDs.Count; ++i)
						{
							// The split map is reset to 0xFF, which is not below 12, so RowName
							// shows no "+". The slot then takes the position of the first
							// calibration table whose PivotID matches its pivot. If none matches,
							// TableIndex is left as it was.
							calTableIDs[i].SplitMapIndex = 0xFF;
							if (calTableIDs[i].PivotIndex >= 0)
								for (int j = 0; j < calTables.Array.Count; ++j)
									if (calTables.Array[j].PivotID == calTableIDs[i].PivotIndex)
									{
										calTableIDs[i].TableIndex = (byte)j; //Index Table
										break;
									}
						}
					}
				}

				/// <summary>
				/// Rebuilds the calibration slot mapping from the component flags of the stream
				/// selected by TargetStream.
				/// </summary>
				public void XRef()
				{
					IProductStreams prodStreams = App[SectionCode.Setup_Streams] as IProductStreams;
					IHybridProductStream comps = prodStreams.Array[TargetStream] as IHybridProductStream;
					// If the selected stream is not a hybrid stream, the existing mapping is kept.
					if (comps != null)
					{
						int actual_index = 0;
						List<int> pivots = new List<int>();
						List<int> lst = new List<int>();
						// Each set bit i adds pivot i and the next dense index; e.g. bits 0, 3 and
						// 4 give pivots {0, 3, 4} and the list {0, 1, 2}. The pivots reach the
						// slots through CrossRef, and the dense list goes to SetFlexMap.
						for (int i = 0; i < MAX_CMP_PIVOTS; ++i) //Xref between map and pivots
						{
							if (Utilities.Misc.GetBitState(comps.ComponentFlags, i))
							{
								pivots.Add(i); //pivot index
								lst.Add(actual_index++);
							}
						}

						calTableIDs.CrossRef(pivots.ToArray());
						calTableIDs.SetFlexMap(lst);
					}
				}

				public override string ToString() { return ObjectName; }
			} // class Record
		} // class Analyses

		/*******************************************************************************
		*	SetupEvents
		*******************************************************************************/
		private class TimedEvents : DeviceSection, ITimedEventTables, ITimedEventTable
		{

			/// <summary>
			/// An in-memory group of up to 128 events, filled from a slice of the section's flat
			/// event array.
			/// </summary>
			private class Table : DeviceObject, ITimedEventTable
			{
				[DeviceArray(typeof(TimedEvent), 128, false, true, true)]
				DTArray<ITimedEvent> items;

				public void SortByTime() { items.Sort(new Utilities.LogicalLayout.TimedEventComparer()); }

				public TDeviceArray<ITimedEvent> Array { get { return items; } }

				public Table(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get { return string.Format("{0} #{1}", Language.Name(539), Ordinal + 1); }
				}
				public override string ToString()
				{ return string.Format("{0} [{1}]", ObjectName, items.Count); }

				/// <summary>
				/// Replaces the contents with count events starting at absIndex, sorts them by
				/// time, and returns the index just past the slice so callers can chain tables.
				/// E.g. counts 3 and 2 give slices 0-2 and 3-4, returning 3 and then 5.
				/// </summary>
				public int ConsumeItems(int count, int absIndex, DTArray<ITimedEvent> events)
				{
					items.Clear();
					for (int i = 0; i < count; ++i)
					{
						ITimedEvent te = events[absIndex];
						items.AddItem(te);
						++absIndex;
					}
					SortByTime();
					return absIndex;
				}
			} // private class Table


			/// <summary>
			/// Ten one-byte table counts, 128 events, and 4 bytes for the Int32 event count: the
			/// three parts that Write emits.
			/// </summary>
			internal const int Sz = 10 * 1 + 128 * TimedEvent.Sz + 4;
			DTInt32 eventCount;
			[FieldSize(1, 10)]
			DTBytes tableCounts;
			[ObjectID((int)ObjectId.TimedEvent_Array)]
			[DeviceArray(typeof(TimedEvent), 128, false, true, true)]
			DTArray<ITimedEvent> events;
			/// <summary>
			/// Derived from tableCounts and events after each read or load; Write flattens these
			/// tables back into the two fields.
			/// </summary>
			[NonDeviceInfo]
			[DeviceArray(typeof(Table), 10, false, true, true)]
			DTArray<ITimedEventTable> tables;

			public TDeviceArray<ITimedEventTable> Array { get { return tables; } }
			/// <summary>
			/// A fresh section for the same application, or with no application when iObj is null.
			/// </summary>
			public ITimedEventTable GenerateCompatible(IDeviceObject iObj) { return new TimedEvents(iObj != null ? iObj.App : null); }
			/// <summary>
			/// Left empty because sorting happens per table, in ConsumeItems.
			/// </summary>
			public void SortByTime() { }
			

			/// <summary>
			/// When used as a single table, the section exposes the flat event list rather than the
			/// grouped tables.
			/// </summary>
			TDeviceArray<ITimedEvent> ITimedEventTable.Array { get { return events; } }

			public TimedEvents(IDeviceApplication pIApp) : base(pIApp, (int)(ObjectId.TimedEvent_Array), SectionCode.Setup_Events_Analysis, 25, 0) { }

			/// <summary>
			/// Reads count events with no stored table counts, so all of them go into the first
			/// table. The byte cast wraps a count above 255 in that slot.
			/// </summary>
			public void Read(Stream stream, int count)
			{
				eventCount.Value = count;
				for (int i = 0; i < tableCounts.Length; ++i)
					tableCounts[i] = 0;
				tableCounts[0] = (byte)count; // all into first table
				events.Count = eventCount.Value;
				for (int i = 0; i < count; ++i)
					events[i].Read(stream);
				tables.Clear();
				int event_count = 0;
				for (int i = 0; i < tableCounts.Length; ++i) // consume counts into tables
				{
					if (tableCounts[i] > 0)
					{
						Table table = new Table(tables, -1, 0, i, null);
						event_count = table.ConsumeItems(tableCounts[i], event_count, events);
						tables.AddItem(table);
					}
				}
			}
			/// <summary>
			/// Reads in stream order: the Int32 count, the ten table counts, then the events sized
			/// by the count. Tables with a zero count are skipped, so the built tables have no
			/// gaps.
			/// </summary>
			public override void Read(Stream stream)
			{
				eventCount.Read(stream);
				tableCounts.Read(stream);
				events.Count = eventCount.Value;
				events.Read(stream);
				tables.Clear();
				int event_count = 0;
				for (int i = 0; i < tableCounts.Length; ++i) // consume counts into tables
				{
					if (tableCounts[i] > 0)
					{
						Table table = new Table(tables, -1, 0, i, null);
						event_count = table.ConsumeItems(tableCounts[i], event_count, events);
						tables.AddItem(table);
					}
				}
			}
			/// <summary>
			/// Rebuilds the flat layout from the tables before writing. Events of up to ten tables
			/// are appended in table order, and each table's count goes in its slot; e.g. tables of
			/// 4 and 6 events give counts {4, 6, 0, ...} and an event count of 10.
			/// </summary>
			public override void Write(Stream stream)
			{
				this.App.BeginUpdate();
				eventCount.Value = 0;
				for (int i = 0; i < tableCounts.Length; ++i)
					tableCounts[i] = 0;
				events.Clear();
				// There are only ten count slots, so tables past the tenth are not written.
				int cnt = System.Math.Min(10, tables.Count);
				for (int i = 0; i < cnt; ++i)
				{
					Table table = tables[i] as Table;
					for (int j = 0; j < table.Array.Count; ++j)
					{
						TimedEvent tev = table.Array[j] as TimedEvent;
						events.AddItem(tev);
					}
					tableCounts[i] = (byte)table.Array.Count;
				}
				eventCount.Value = events.Count;
				eventCount.Write(stream);
				tableCounts.Write(stream);
				events.Write(stream);
				this.App.CancelUpdates();
			}
			public override ushort AccessSize(int recordCount)
			{
				// A 4-byte count, 10 table count bytes, then the events; e.g. 5 events take 14 + 5
				// × TimedEvent.Sz bytes.
				return (ushort)(4 + 10 + recordCount * TimedEvent.Sz);
			}

			/// <summary>
			/// Regroups after loading with the same walk as Read, but parents each table to the
			/// section and numbers it by the count of tables built so far.
			/// </summary>
			public override void OnLoadComplete()
			{
				tables.Clear();
				int event_count = 0;
				for (int i = 0; i < tableCounts.Length; ++i) // consume counts into tables
				{
					if (tableCounts[i] > 0)
					{
						var table = new Table(this, -1, 0, tables.Count, null);
						event_count = table.ConsumeItems(tableCounts[i], event_count, events);
						tables.AddItem(table);
					}
				}
			}

			/// <summary>
			/// The override does nothing, so the base cross-reference handler is not run for this
			/// section.
			/// </summary>
			public override void XRef(IDeviceObject pIObj) { }
		} // class TimedEvents
		/*******************************************************************************
		*	SetupPeriodicSampling
		*******************************************************************************/
		private class PeriodicSamples : DeviceSection, IPeriodSamples
		{
			/// <summary>
			/// A ten-byte record that pairs a variable with its trigger and its clear condition.
			/// </summary>
			private class Record : DeviceObject, IPeriodSample
			{
				internal const int Sz = 10;
				DTVariableAttribute va;
				TrapAndInterval trigger;
				TrapOnly clear;
				DTByte spare;
				public IVariableAttribute Variable { get { return va; } set { va.Translate(value); } }
				public TrapAndInterval WaitFor { get { return trigger; } set { trigger.Translate(value); } }
				public TrapOnly ClearOn { get { return clear; } set { clear.Translate(value); } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get
					{
						// Named after its variable; the numbered label is used only when there is
						// no variable object.
						if (va != null) return va.ObjectName; else return string.Format("{0} #{1}", Language.Name((Int32)(ObjectId.SampleDevice_Tag), App), Ordinal + 1);
					}
				}
				public override string ObjectPath
				{
					get
					{
						// The path is the section name, the separator, then the variable's own
						// path, so a sample is located through its variable.
						if (va != null) return string.Format("{0}{1}{2}", Section.ObjectName, DeviceObject.PathSeparator, va.ObjectPath);
						else return base.ObjectPath;
					}
				}
				public override string ToString() { return ObjectName; }
			} // class Record


			/// <summary>
			/// 64 records of 10 bytes plus 4, giving 644 bytes.
			/// </summary>
			internal const int Sz = 64 * Record.Sz + 4;
			[ObjectID((int)ObjectId.SampleDevice_Array)]
			[DeviceArray(typeof(Record), 64, true, true, true),
			AddByKeyOnly]
			[InheritLvlUp]
			DTArray<IPeriodSample> items;
			public TDeviceArray<IPeriodSample> Array { get { return items; } }

			public PeriodicSamples(IDeviceApplication pIApp) : base(pIApp, (Int32)(ObjectId.SampleDevice_Array), SectionCode.Setup_Periodic_Sampling, 20, 0) { }
			public override ushort AccessSize(int recordCount)
			{
				return (ushort)(4 + recordCount * Record.Sz);
			}
		} // class PeriodicSamples
		/*******************************************************************************
		*	SetupArchiveUser
		*******************************************************************************/
		private partial class Archives : DeviceSection, IUserArchives
		{
			internal const int Sz = 2364;

			[ObjectID((int)(ObjectId.UserArchive_Array))]
			[DeviceArray(typeof(Record), 10, true, false, false)]
			DTArray<IUserArchive> items;
			public TDeviceArray<IUserArchive> UserArchives { get { return items; } }
			/// <summary>
			/// The archive area size comes from the application, not from this section.
			/// </summary>
			public long AreaSize { get { return App.ArchiveSize; } }
			public Archives(IDeviceApplication pIApp) : base(pIApp, (Int32)(ObjectId.UserArchive_Array), SectionCode.Setup_Archives_User, 21, 0) { }
			/// <summary>
			/// Always returns the fixed Sz, whatever record count is asked for.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return Sz; }
		} // class Archives
	} // class Hybrid
} // namespace Mibedor.ICE.Devices.ClassE.Hybrid
