/*
 * Holds the Hybrid device's archive, display and Modbus sections, each read from and written to a
 * stream as a fixed layout. An archive record turns a raw stream into timestamped float samples.
 * The Modbus slave keeps one flat list of variables split into contiguous runs, one per category,
 * by a table of per-category counts. The graphic display packs a decimals count and a comma flag
 * into one byte per item. The master read section stores polls and their registers as two separate
 * flat tables: reading hands each active poll its run of registers, and writing rebuilds the flat
 * register table from the polls in order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
	//==================================================================================
	internal partial class Hybrid
	{
		#region Process Variables
		//----------------------------------------------------------------------------------
		private partial class Archives : DeviceSection, IUserArchives
		{
			#region Archived Process Variable Record
			//..................................................................................
			public partial class Record : DeviceObject, IUserArchive
			{
				//..............................................................................
				public void Parse(Stream stream, List<IArchiveRecord> list)
				{
					// Each record is two 32-bit words followed by one 4-byte float per item: with
					// 3 items a record is 8 + 12 = 20 bytes, and a 100-byte stream gives 5
					// records. Any trailing partial record is lost to the integer division.
					int nurs = 4;
					int sz = 8 + nurs * items.Count;
					int count = (int)(stream.Length / sz);

					for (int i = 0; i < count; i++)
					{
						uint tt = Serialization.ReadUInt32(stream);
						uint span = Serialization.ReadUInt32(stream);

						object[] data = new object[items.Count];
						for (int j = 0; j < items.Count; j++)
							data[j] = Serialization.ReadSingle(stream);

						// Parsing ends at the first record whose timestamp fails the check, so
						// only the records before it are kept. Each record's index is list.Count,
						// so numbering carries on from whatever the list already holds.
						if (DTTimestamp.IsValidTimestamp(tt))
							list.Add(new ArchiveReader.Record(list.Count, tt, span, data));
						else
							return;
					}
				}
				//..............................................................................
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				//..............................................................................
				public override void Validate()
				{
					// A negative record limit is clamped to zero. When there are no records and no
					// items, every trigger's EventIndex is set to 255.
					if (maxRecords.Value < 0)
						maxRecords.Value = 0;
					if ((maxRecords.Value <= 0) && (items.Count <= 0))
					{
						for (int i = 0; i < triggers.Length; i++)
							triggers[i].EventIndex = 255;
					}
				}
				//..............................................................................
				public override void Read(Stream stream)
					{ base.Read(stream); }

				public override void Write(Stream stream)
					{ base.Write(stream); }
				//..............................................................................
				public override string ObjectName
				{
					get
					{ 
						string xName = Name;
						// An empty name falls back to the text Language.Name gives for 325,
						// followed by a 1-based ordinal, so ordinal 0 shows "#1".
						return (string.IsNullOrEmpty(xName)) ? string.Format("{0} #{1}", Language.Name(325, App), Ordinal + 1) : xName;
					}
				}
				//..............................................................................
				private static DeviceEvents.TrapAndInterval[] _getValues(DTArray<DeviceEvents.TrapAndInterval> items)
				{
					// Copies the triggers into a new plain array of the same length.
					DeviceEvents.TrapAndInterval[] array = new DeviceEvents.TrapAndInterval[items.Length];
					for (int i = 0; i < array.Length; i++)
						array[i] = items[i];
					return array;
				}
				//..............................................................................
				private static void _setValues(DTArray<DeviceEvents.TrapAndInterval> items, DeviceEvents.TrapAndInterval[] array)
				{
					// Only the overlapping entries are copied. Extra entries in a longer array are
					// ignored, and a shorter array leaves the remaining triggers as they were.
					int iMax = Math.Min(items.Length, array.Length);
					for (int i = 0; i < iMax; i++)
						items[i].Translate(array[i]);
				}
				//..............................................................................
				public override string ToString()
					{ return ObjectName; }
			}
			#endregion
		}
		#endregion

		#region Hybrid Slave
		//----------------------------------------------------------------------------------
		// Item templates are fixed.  There is no contiguous block that has to scale
		// We have a single cast template for the entire array



		//..................................................................................
		private class ModbusSlave : DeviceSection, IModbusSlave
		{
			public const int MaxCategories = 8;
			public const ushort Overhead = 18;
			internal const int MaxRecords   = 1500;
			/// <summary>
			/// Full section size at capacity is a fixed head of Overhead + 4 bytes plus 6 bytes per
			/// entry: 18 + 4 + 1500 * 6 = 9022.
			/// </summary>
			internal const int Sz = Overhead + 4 + MaxRecords * 6;

			#region Slave Data
			[ObjectID(212)]
			private DTByte address;
			[ObjectID(213)]
			private DTEnum<edbProtocolType> protocol;
			/// <summary>
			/// The per-category counts split items into contiguous runs. Category 0 holds the first
			/// registerCounts[0] entries, category 1 the next run, and so on, so the counts must
			/// always match the items' order.
			/// </summary>
			[DeviceArray(MaxCategories, false, false, false)]
			private DTArray<DTUInt16> registerCounts;
			[DeviceArray(typeof(DTVariableAttribute), MaxRecords, false, true, true)]
			private DTArray<IVariableAttribute> items;
			#endregion Slave Data

			//..............................................................................
			[ObjectID(212)]
			public byte Address
				{
				get { return address.Value; }
				set { address.Value = value; }
				}
			[ObjectID(213)]
			public edbProtocolType Protocol
				{
				get { return protocol.Value; }
				set { protocol.Value = value; }
				}
			//..............................................................................
			public int GetCount(int category)
				{
				// A category past the table gives a count of 0 instead of an index error.
				return (category >= registerCounts.Length) ? 0 :
					registerCounts[category].Value;
				}
			public int GetAlias(int absIndex)
				{
				// The alias depends on the protocol and on the current counts, so inserting or
				// removing items shifts the aliases of later items.
				return ProtocolCategories.GetItemAlias(protocol.Value, absIndex, registerCounts);
				}
			public int GetAlias(int categoryIndex, int itemIndex)
				{
				return ProtocolCategories.GetItemAlias(protocol.Value, categoryIndex, itemIndex, registerCounts);
				}
			//..............................................................................
			public IVariableAttribute this[int category, int index]
				{
				// Both accessors turn the (category, index) pair into a flat position with
				// _absIndex.
				get { return items[_absIndex(category, index)]; }
				set { items.Translate(_absIndex(category, index), value); }
				}
			public IVariableAttribute Insert(int category, int index, IVariableAttribute key)
				{
				// Only the flat slot is checked, against MaxRecords. Raising the category's count
				// keeps later categories aligned after their items move one place right.
				int nIndex = _absIndex(category, index);
				if ((nIndex >= 0) && (nIndex < MaxRecords))
					{
					App.BeginUpdate();
					items.Insert(nIndex, key);
					registerCounts[category].Value++;
					App.CancelUpdates();
					return items[nIndex];
					}
				return null;
				}
			//..............................................................................
			public IVariableAttribute RemoveAt(int category, int index)
				{
				int nIndex = _absIndex(category, index);
				if ((nIndex >= 0) && (nIndex < items.Count))
					{
					// The item is cloned before removal so the caller gets a copy that outlives
					// its slot. The count is lowered but never below zero.
					IVariableAttribute va = items[nIndex].Clone() as IVariableAttribute;
					items.RemoveAt(nIndex);
					if (registerCounts[category].Value > 0)
						registerCounts[category].Value--;
					return va;
					}
				return null;
				}
			//..............................................................................
			public bool Swap(int category, int index1, int index2)
				{
				// Both positions are resolved within the same category. A category past the table
				// gives -1 and is refused, as is swapping a slot with itself.
				int nIndex1 = _absIndex(category, index1);
				int nIndex2 = _absIndex(category, index2);
				if ((nIndex1 != nIndex2) && (nIndex1 >= 0) && (nIndex2 >= 0))
					{
					items.Swap(nIndex1, nIndex2);
					return true;
					}
				return false;
				}
			public TDeviceArray<IVariableAttribute> Array
				{
				get { return items; }
				}
			//..............................................................................
			public ModbusSlave(IDeviceApplication pIApp)
				: base(pIApp, 223, SectionCode.Setup_Communications, 17, 4)
				{
				// A new slave starts at address 0 with the Enron protocol.
				address.Value = 0;
				protocol.Value = edbProtocolType.Enron;
				}
			//..............................................................................
			public override void Read(Stream stream)
				{
				// The element count comes before the base section data in the stream, so it is set
				// before base.Read. Write keeps the same order.
				items.Count = Serialization.ReadInt32(stream);
				base.Read(stream);
				// The stored counts are reconciled with the element count. With counts [3, 2] and
				// 4 items the sum is 5, so one count is taken off the last nonzero category,
				// giving [3, 1].
				int nCount = 0;
				for (int i = 0; i < registerCounts.Length; i++)
					nCount += registerCounts[i].Value;
				if (nCount > items.Count)
					{
					int iToDelete = nCount - items.Count;
					// Counts are trimmed from the last category backward, so earlier categories
					// keep their items.
					for (int i = registerCounts.Length-1; i >= 0; i--)
						{
						while ((registerCounts[i].Value > 0) && (iToDelete > 0))
							{
							registerCounts[i].Value--;
							iToDelete--;
							}
						if (iToDelete == 0)
							break;
						}
					}
				else if (nCount < items.Count)
					{
					// When the counts add up to fewer items than were read, the surplus items at
					// the end are dropped.
					items.Count = nCount;
					}
				}
			//..............................................................................
			public override void Write(Stream stream)
				{
				Serialization.Write(items.Count, stream);
				base.Write(stream);
				}
			//..............................................................................
			public override ushort AccessSize(int recordCount)
				{
				// Size grows 6 bytes per record after the head: 10 records give 18 + 4 + 60 = 82.
				return (ushort)(Overhead + 4 + recordCount * 6);
				}
			private static uint _offset(int index)
				{
				// Byte offset of an entry within the section: index 0 sits at 22 and index 2 at
				// 34.
				return (uint)(Overhead + 4 + index * 6);
				}
			private int _absIndex(int category, int index)
				{
				// The flat index is the item index plus the counts of all earlier categories. With
				// counts [3, 2], category 2 index 1 gives 1 + 3 + 2 = 6.
				if (category < registerCounts.Length)
					{
					int nIndex = index;
					for (int i = 0; i < category; i++)
						nIndex += registerCounts[i].Value;
					return nIndex;
					}
				return -1;
				}
			}
		#endregion

		#region Graphic Display
		//..................................................................................
		private class Display : DeviceSection, IGraphicDisplay
		{
			internal const int HeaderSz = 53;
			internal const int MaxRecords = 24;
			/// <summary>
			/// At capacity the section is the header plus 24 item records: 53 + 24 * 33 = 845
			/// bytes.
			/// </summary>
			internal const int Sz = HeaderSz + MaxRecords * Record.Sz;

			#region Aspects of Display

			[ObjectID(347)]
			private DTUInt16 backliteTimeout;
			[ObjectID(351)]
			private DTUInt16 menuTimeout;
			#endregion

			[ObjectID(348)]
			private DTEnum<GraphicsScreenLayout> normalModeLayout;
			[ObjectID(352)]
			private DTBoolean enableRemote;
			[ObjectID(434)]
			private DTEnum<edbButtonFunction> topButtonFunction;
			/// <summary>
			/// This byte has no ObjectID and is exposed as SecurityCode.
			/// </summary>
			private DTByte spare;
			[ObjectID(349)]
			[FieldSize(1, 8)]
			private DTBytes ledTimers;
			[ObjectID(350)]
			private Record diagnotic;

			[DeviceArray(typeof(Record), MaxRecords, false, true, true)]
			[AddByKeyOnly]
			[ObjectID(224)]
			private DTArray<IGraphicDisplayItem> items;
			//..............................................................................
			public ushort BackliteTimeout
				{
				get { return backliteTimeout.Value; }
				set { backliteTimeout.Value = value; }
				}
			public ushort MenuTimeout
				{
				get { return menuTimeout.Value; }
				set { menuTimeout.Value = value; }
				}
			public GraphicsScreenLayout Layout
				{
				get { return normalModeLayout.Value; }
				set { normalModeLayout.Value = value; }
				}
			public bool UseRemoteConnection
				{
				get { return enableRemote.Value; }
				set { enableRemote.Value = value; }
				}
			public edbButtonFunction TopButton
				{
				get { return topButtonFunction.Value; }
				set { topButtonFunction.Value = value; }
				}
			public DTBytes LEDTimers
				{
				get { return ledTimers; }
				set { ledTimers = value; }
				}
			public IDisplayItem Diagnostic
				{
				get { return diagnotic; }
				set { diagnotic.Translate(value); }
				}
			public TDeviceArray<IGraphicDisplayItem> Array
				{
				get { return items; }
				}
			public byte SecurityCode
				{
				get { return spare.Value; }
				set { spare.Value = value; }
				}
			//..............................................................................
			public Display(IDeviceApplication pIApp)
				: base(pIApp, 224, SectionCode.Setup_Display, (ushort)18, 4)
				{}
			//..............................................................................
			public override void Read(Stream stream)
				{
				items.Count = Serialization.ReadInt32(stream);
				base.Read(stream);
				}
			//..............................................................................
			public override void Write(Stream stream)
				{
				// The remote flag is cleared on every write, so both the stream and this object
				// hold false afterwards, whatever was set before.
				enableRemote.Value = false;
				Serialization.Write(items.Count, stream);
				base.Write(stream);
				}
			//..............................................................................
			public override ushort AccessSize(int recordCount)
				{
				// The header plus 33 bytes per item: 3 items give 53 + 99 = 152.
				return (ushort)(HeaderSz + recordCount * Record.Sz);
				}

			#region Display Item Data
			private class Record : DeviceObject, IHybridGraphicDisplayItem
				{
				internal const int Sz = 33;

				#region Item Data
				[ObjectID(43)]
				[FieldSize(2, 8)]
				private DTANSIString desc;
				[ObjectID(345)]
				[FieldSize(2, 5)]
				private DTANSIString unit;
				[ObjectID(346)]
				private DTByte commaFlagdecimalCount;
				[ObjectID(44)]
				private DTVariableAttribute va;
				#endregion Item Data
				//..............................................................................
				[StringLength(8)]
				public string Caption
					{
					get { return desc.Value; }
					set { desc.Value = value; }
					}
				public IVariableAttribute Key
					{
					get { return va; }
					set { va.Translate(value); }
					}
				[StringLength(5)]
				public string Units
					{
					get { return unit.Value; }
					set { unit.Value = value; }
					}
				public int Decimals
					{
					// Only the low three bits are returned, so the comma flag never leaks into the
					// count.
					get { return commaFlagdecimalCount.Value & 0x07; }
					set
						{
						// Only 0 to 6 are accepted, and other values are ignored without error.
						// Just the low three bits are replaced, so setting 4 on 0x82 gives 0x84.
						if ((value >= 0) && (value < 7))
							{
							byte v = commaFlagdecimalCount.Value;
							v &= 0xf8;
							v |= (byte)value;
							commaFlagdecimalCount.Value = v;
							}
						}
					}
				public bool UseCommas
					{
					get { return ((commaFlagdecimalCount.Value & 0x80) != 0); }
					set
						{
						// Clears bit 7 and sets it again only when asked, leaving the decimal bits
						// untouched.
						byte v = commaFlagdecimalCount.Value;
						v &= 0x7f;
						if (value) v |= 0x80;
						commaFlagdecimalCount.Value = v;
						}
					}
				//..............................................................................
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
					{
					// New items start with a one-space caption.
					desc.Value = " ";
					}
				//..............................................................................
				public override void Validate()
					{
					// When the low seven bits exceed 7, the decimal count is reset to 2 and the
					// comma flag kept. For example, 0x8A becomes 0x02 and then 0x82.
					bool useCommas = UseCommas;
					if ((commaFlagdecimalCount.Value & 0x7f) > 0x07)
						{
						commaFlagdecimalCount.Value = (byte)2;
						UseCommas = useCommas;
						}
					base.Validate();
					}
				//..............................................................................
				public override string ToString()
					{
					// An item with no array position is named after its variable instead of its
					// caption.
					if (Ordinal < 0)
						{
						return va.ObjectName;
						}
					string xName = Caption;
					// An empty caption falls back to the text Language.Name gives for 326 plus a
					// 1-based ordinal.
					return (string.IsNullOrEmpty(xName)) ? string.Format("{0} #{1}", Language.Name(326, App), Ordinal + 1) : xName;
					}
				}
				#endregion
			}
		#endregion

		#region Masterbus
		//--------------------------------------------------------------------------
		// edbDataTypeCode --> IVariableAttribute


		//..................................................................................
		[OptionalEditorPage]
		private class ModbusMasterRead : DeviceSection, IModbusMasterRead
			{
			internal const int SzHdr1 = 8;
			internal const int SzHdr2 = 520;
			/// <summary>
			/// Full size is a fixed header plus one 24-byte register entry per slot. AccessSize
			/// always returns this value, whatever the record count.
			/// </summary>
			internal const int Sz     = SzHdr2 + MAX_MASTER_POLL_REGISTERS * Register.Sz;

			#region read section data
			/// <summary>
			/// Both timing values are stored in tenths and scaled by the float properties below.
			/// </summary>
			private DTUInt16 pollTimout;
			private DTUInt16 minPollInterval;
			[DeviceArray(typeof(Poll), MAX_MASTER_POLLS, false, true, true)]
			[InheritLvlUp]
			private DTArray<IModbusRead> items;

			[DeviceArray(typeof(Register), MAX_MASTER_POLL_REGISTERS, false, true, true)]
			[InheritLvlUp]
			private DTArray<IRegisterAlias> regs;
			#endregion read section data

			//..............................................................................
			[ObjectID(498)]
			public float PollTmout
				{
				// Tenths are converted both ways: 2.5 is stored as 25, and 2.55 also stores 25
				// because the cast truncates. Reading 25 gives back 2.5.
				get { return pollTimout.Value / 10f; }
				set { pollTimout.Value = (ushort)(value * 10f); }
				}
			[ObjectID(499)]
			public float PollInterval
				{
				get { return minPollInterval.Value / 10f; }
				set { minPollInterval.Value = (ushort)(value * 10f); }
				}
			[ObjectID(442)]
			public TDeviceArray<IModbusRead> Polls
				{
				get { return items; }
				}
			//..............................................................................
			public ModbusMasterRead(IDeviceApplication pIApp)
				:base(pIApp, 442, SectionCode.Setup_Master_Polls, 29, (ushort)4)
				{
				}
			//..............................................................................
			public override void Read(Stream stream)
				{
				// The stream holds the active poll count, the two timings, every poll slot, and
				// then every register slot, in that order.
				items.Count = Serialization.ReadInt32(stream);
				pollTimout.Read(stream);
				minPollInterval.Read(stream);

				int absRegisterCount = 0;

				// units
				for (int i = 0; i < items.Length; i++)
					{
					items.GetAbsItem(i).Read(stream);
					if (i < items.Count)
						absRegisterCount += items.GetAbsItem(i).CountRegisters;
					}
				// registers
				for (int i = 0; i < regs.Length; i++)
					regs.GetAbsItem(i).Read(stream);
				// The register table is cut to the total the active polls claim, so any leftover
				// slots are dropped.
				regs.Count = absRegisterCount;

				// set register references
				int first = 0;
				for (int i = 0; i < items.Count; i++)
					{
					Poll poll = items[i] as Poll;
					first = poll.ConsumeItems(regs, first);
					}

				// NULL items
				for (int i = items.Count; i < MAX_MASTER_POLLS; i++)
					{
					Poll poll = items.GetAbsItem(i) as Poll;
					poll.FirstRegister = 0;
					poll.FirstTableIndex = 0;
					poll.CountRegisters = 0;
					}
				}
			//..............................................................................
			public override void Write(Stream stream)
				{
				// The flat register table is rebuilt from the polls in order, so each poll's
				// registers are contiguous and match what Read hands back out.
				App.BeginUpdate();
				regs.Clear();
				for (int i = 0; i < items.Count; i++)
					{
					for (int j = 0; j < items[i].Array.Count; j++)
						regs.AddItem(items[i].Array[j]);
					}
				App.CancelUpdates();

				Serialization.Write(items.Count, stream);
				pollTimout.Write(stream);
				minPollInterval.Write(stream);

				// All slots are written, active or not, to keep the fixed layout that Read
				// expects.
				for (int i = 0; i < items.Length; i++)
					items.GetAbsItem(i).Write(stream);
				for (int i = 0; i < regs.Length; i++)
					regs.GetAbsItem(i).Write(stream);
				}

			//..............................................................................
			public override ushort AccessSize(int recordCount)
				{
				return Sz;
				}
			#region Register Alias Template
			private class Register : DeviceObject
				, IRegisterAlias
				{
				internal const int Sz = 24;
				/// <summary>
				/// Owner, alias and cached value are plain fields. They are set from the owning
				/// poll rather than held as device data.
				/// </summary>
				private object myOwner;
				private ushort myAlias;
				private object myValue;
				//..............................................................................
				#region  Register Definition Model
				[FieldSize(2, 10)]
				private DTANSIString name;
				private DTUInt16 blobOffset;
				private DTEnum<edbDataTypeCode> dType;
				private DTByte spare;
				//..............................................................................
				[StringLength(10)]
				public string Name
					{
					get => name.Value;
					// A null name is ignored, keeping the old one.
					set { if (value != null) name.Value = value; }
					}
				[Browsable(false)]
				public ushort BlobOffset
					{
					get { return blobOffset.Value; }
					set { blobOffset.Value = value; }
					}
				public edbDataTypeCode RegisterDataType
					{
					get { return dType.Value; }
					set
						{
						// Changing the type renumbers the owning poll, because each later alias
						// depends on the types of the registers before it.
						if (dType.Value != value)
							{
							dType.Value = value;
							if (myOwner != null)
								(myOwner as IModbusRead).Renumber();
							}
						}
					}
				#endregion

				#region ICastAlias
				public ushort Alias
					{
					get { return myAlias; }
					}
				[Browsable(false)]
				public edbProtocolType Protocol
					{
					// With no owning poll, Enron is assumed.
					get { return (myOwner != null) ? (myOwner as IModbusRead).Protocol : edbProtocolType.Enron; }
					}
				public string[] DataOptions
					{
					get { return _getDataTypeOptions(this); }
					}

				#endregion ICastAlias

				//..............................................................................
				public Register(IDeviceObject pIObj, int objId, uint ofs, int idx)
					: base(pIObj, 447, ofs, idx, null)
					{
					// Each constructor looks up the owning poll at once, so Protocol and
					// RegisterDataType can reach it.
					myOwner = _getOwner(this);
					}
				public Register(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, 447, ofs, idx, fi)
					{
					myOwner = _getOwner(this);
					}
				public Register(IDeviceObject pIObj, int objId, uint ofs, int idx, IRegisterAlias reg)
					: base(pIObj, 447, ofs, idx, null)
					{
					myOwner = _getOwner(this);
					Translate(reg);
					}
				public Register(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
					: base(pIObj, 447, ofs, idx, null)
					{
					myOwner = _getOwner(this);
					Read(stream);
					}
				//..............................................................................
				public Register(Register reg)
					: base(reg.Parent, 447, reg.ByteOffset, -1, null)
					{
					myOwner = reg.myOwner;
					myAlias = reg.myAlias;
					myValue = reg.myValue;
					name.Value = reg.name.Value;
					blobOffset.Value = reg.blobOffset.Value;
					dType.Value = reg.dType.Value;
					}
				//..............................................................................
				public override string ObjectName
					{
					get 
						{
						string xName = name.Value;
						// With no name, only the alias is shown; otherwise it is "name (alias)".
						if (string.IsNullOrEmpty(xName))
							return myAlias.ToString();
						return string.Format("{0} ({1})", xName, myAlias.ToString());
						}
					}
				//..............................................................................
				internal void SetAlias(IModbusRead poll, int alias)
					{
					// Called by Renumber to record the owner and this register's alias.
					myOwner = poll;
					myAlias = (ushort)alias;
					}
				internal void SetRegisterDataType(edbDataTypeCode typ)
					{
					// Sets the type without the renumbering the property setter does, so Renumber
					// can use it without calling itself again.
					dType.Value = typ;
					}
				//..............................................................................
				private static object _getOwner(Register reg)
					{
					// Walks up the parent chain and returns the first ancestor whose type
					// implements IModbusRead, matched by interface name. It returns null when none
					// is found.
					IDeviceObject item = reg;
					for (; item.Parent != null; item = item.Parent)
						{
						if (item.Parent.GetType().GetInterface(typeof(IModbusRead).Name) != null)
							return item.Parent;
						}
					return null;
					}
				private static string[] _getDataTypeOptions(Register item)
				{
					// The options depend on the owner's protocol and this register's own alias,
					// and each one is turned into its display text.
					edbDataTypeCode[] typs = ProtocolCategories.GetDataTypeOptions(item.Protocol, item.myAlias);
					string[] array = new string[typs.Length];
					for (int i = 0; i < array.Length; i++)
						array[i] = Language.EnumGetValue(typeof(edbDataTypeCode), typs[i], item.App);
					return array;
				}
				//..............................................................................
				public object Parse(DTBytes blob)
					{
					// The parsed value is cached, and Value returns it until the next Parse.
					myValue = ProtocolCategories.Parse(this, blob);
					return myValue;
					}
				public object Value
					{
					get { return myValue; }
					}
				//..............................................................................
				public override string ToString()
					{ return ObjectName; }
				}
			#endregion
			//..............................................................................
			#region PollRecord Template
			private class Poll : DeviceObject, IModbusReadHybrid
			{
				/// <summary>
				/// Each poll slot takes 64 bytes, and WriteEmpty fills exactly that many.
				/// </summary>
				internal const int Sz = 64;

				#region PollRecord Data
				[ObjectID(178)]
				[FieldSize(2, 20)]
				private DTANSIString name;
				[ObjectID(183)]
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				private DTUInt64 ctrlRun;
				[ObjectID(213)]
				private DTEnum<edbProtocolType> pType;
				[ObjectID(444)]
				private DTByte targetAddress;
				[ObjectID(445)]
				private DTUInt16 first;
				/// <summary>
				/// Position of this poll's first register in the flat register table. It is set
				/// while reading and has no ObjectID.
				/// </summary>
				private DTUInt16 firstTableIndex;
				[ObjectID(446)]
				private DTUInt16 numRegisters;
				[ObjectID(185)]
				[DeviceArray(4, false, false, false)]
				private DTArray<DeviceEvents.TrapAndRuncount> triggers;
				#endregion PollRecord Data
				/// <summary>
				/// While true, Add and RemoveAt skip Renumber and Update. The constructors use this
				/// while adding the first register.
				/// </summary>
				private bool inhibitUpdate = false;
				/// <summary>
				/// Set when the stored protocol byte marks Modicon32 with reversed registers. It is
				/// kept so Write can put the same byte back.
				/// </summary>
				private bool reverseEndian = false;
				//..............................................................................
				[StringLength(20)]
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				[ObjectID(213)]
				public edbProtocolType Protocol
				{
					get { return pType.Value; }
					set { pType.Value = value; }
				}
				public byte Address
				{
					get { return targetAddress.Value; }
					set { targetAddress.Value = value; }
				}
				public int FirstRegister
				{
					get { return first.Value; }
					set
					{
						// Negative values and unchanged values are ignored. Any real change
						// renumbers every register.
						if ((value >= 0) && (value != first.Value))
						{
							first.Value = (ushort)value;
							Renumber();
						}
					}
				}
				public int CountRegisters
				{
					get { return numRegisters.Value; }
					set
					{
						// A count of zero or less is ignored. Otherwise registers are trimmed from
						// the end or appended until the count matches, so going from 3 to 5 adds
						// two.
						if ((value > 0) && (value != items.Count))
						{
							while (value < items.Count)
								items.RemoveAt(items.Count - 1);
							while (value > items.Count)
								items.Add(new Register(Parent, -1, 0, items.Count));
							numRegisters.Value = (ushort)items.Count;
							Renumber();
							Update();
						}
					}
				}
				public IRegisterAlias Add()
				{
					// The count field follows the list length. The new register is returned.
					items.Add(new Register(Parent, -1, 0, -1));
					numRegisters.Value = (ushort)items.Count;
					if (!inhibitUpdate)
					{
						Renumber();
						Update();
					}
					return items[items.Count - 1];
				}
				public IRegisterAlias RemoveAt(int index)
				{
					if ((index >= 0) && (index < items.Count))
					{
						// A poll always keeps at least one register, so removing the last one
						// returns null.
						if (items.Count > 1)
						{
							Register reg = items[index] as Register;
							items.RemoveAt(index);
							numRegisters.Value = (ushort)items.Count;
							if (!inhibitUpdate)
							{
								Renumber();
								Update();
							}
							return reg;
						}
					}
					return null;
				}
				public IRegisterAlias this[int index]
				{
					get { return items[index]; }
					set { items[index].Translate(value); }
				}
				public int RecordSize
				{
					get { return MAX_DISPLAY_ITEMS; }
				}
				public int Capacity
				{
					get { return MAX_MASTER_POLL_REGISTERS; }
				}
				public int Count
				{
					get { return items.Count; }
				}
				public void Renumber()
				{
					int alias = first.Value;
					// The data type options are taken once, for FirstRegister, and every register
					// is checked against that same set.
					edbDataTypeCode[] typs = ProtocolCategories.GetDataTypeOptions(pType.Value, first.Value);
					for (int i = 0; i < items.Count; i++)
					{
						Register item = items[i] as Register;
						bool isvalid = false;
						foreach (edbDataTypeCode typ in typs)
						{
							if (item.RegisterDataType == typ)
							{
								isvalid = true;
								break;
							}
						}
						// A register whose type is not among the options gets the first option.
						if (!isvalid)
							item.SetRegisterDataType(typs[0]);
						// When the first option is at or below Bit7, each register's type is forced
						// to a cast chosen by its position.
						if (typs[0] <= edbDataTypeCode.Bit7)
							item.SetRegisterDataType(Serialization.GetCast(typeof(bool), i));
						// Aliases run on from FirstRegister, and each step comes from GetNextAlias
						// for the current register's type, so a register's type changes where the
						// next one starts.
						item.SetAlias(this, alias);
						alias = ProtocolCategories.GetNextAlias(pType.Value, alias, item.RegisterDataType);
					}
				}
				public int FirstTableIndex
				{
					get { return firstTableIndex.Value; }
					set { firstTableIndex.Value = (ushort)value; }  // internal only
				}
				//..............................................................................
				public TDeviceArray<DeviceEvents.TrapAndRuncount> WaitFor
				{
					get { return triggers; }
				}
				//..............................................................................
				[Browsable(false)]
				public List<IRegisterAlias> Array
				{
					get { return items; }
				}
				public bool ReverseRegisters
				{
					get { return reverseEndian; }
					set { reverseEndian = value; }
				}
				#region items
				private List<IRegisterAlias> items = new List<IRegisterAlias>();
				#endregion items
				//..............................................................................
				public Poll(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					// The new poll gets one register without renumbering, which runs only once the
					// poll is fully built.
					inhibitUpdate = true;
					Add();
					inhibitUpdate = false;
				}
				public Poll(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pISec, objId, ofs, idx, fi)
				{
					inhibitUpdate = true;
					Add();
					inhibitUpdate = false;
				}
				//..............................................................................

				public override void Read(Stream stream)
				{
					foreach (DeviceObject item in children)
					{
						if (item is DTEnum<edbProtocolType>)
						{
							// A protocol byte above 2 is read as Modicon32 with reversed
							// registers. The values 0 to 2 translate straight to the enum with the
							// reverse flag cleared.
							byte val = Serialization.ReadByte(stream);
							if (val > 2)
							{
								pType.Value = edbProtocolType.Modicon32;
								reverseEndian = true;
							}
							else
							{
								pType.Translate(val);
								reverseEndian = false;
							}
						}
						else
							item.Read(stream);
					}
				}
				public override void Write(Stream stream)
				{
					foreach (DeviceObject item in children)
					{
						if (item is DTEnum<edbProtocolType>)
						{
							// Modicon32 with reversed registers is written as the byte 3, matching
							// the mapping in Read.
							if ((pType.Value == edbProtocolType.Modicon32) && reverseEndian)
								Serialization.Write((byte)3, stream);
							else
								item.Write(stream);
						}
						else
							item.Write(stream);
					}
				}
				//..............................................................................
				public static void WriteEmpty(Stream stream)
				{
					// Fills a whole poll slot with 0xff bytes: Sz, so 64 of them.
					for (int i = 0; i < Sz; i++)
						stream.WriteByte(0xff);
				}
				//..............................................................................
				public override void Translate(object obj)
				{
					if (obj != null)
					{
						// Copying from itself is skipped. The run-control value is copied only
						// when the source is also a Poll.
						if ((obj is IModbusRead) && (this != obj))
						{
							IModbusRead reg = obj as IModbusRead;
							name.Translate(reg.Name);
							if (reg is Poll)
								ctrlRun.Translate((reg as Poll).ctrlRun.Value);
							pType.Value = reg.Protocol;
							targetAddress.Translate(reg.Address);
							first.Translate(reg.FirstRegister);
							numRegisters.Translate(reg.CountRegisters);
							// The overlapping registers are updated in place, and any extra source
							// registers are appended as new copies.
							int iMax = Math.Min(items.Count, reg.Array.Count);
							for (int i = 0; i < iMax; i++)
								items[i].Translate(reg.Array[i]);
							while (items.Count < reg.Array.Count)
								items.Add(new Register(this, -1, 0, -1, reg.Array[items.Count]));
							// The list is then trimmed to the copied register count before
							// renumbering.
							while (items.Count > numRegisters.Value)
								items.RemoveAt(items.Count - 1);
							Renumber();
						}
					}
				}
				//..............................................................................
				public override IDeviceObject Clone(IDeviceObject parent, uint offset, int index)
				{
					// The clone gets its own list of register copies parented to it, so editing
					// the clone leaves this poll's registers alone.
					Poll reg = base.Clone(parent, offset, index) as Poll;
					reg.items = new List<IRegisterAlias>();
					for (int i = 0; i < items.Count; i++)
						reg.items.Add(new Register(reg, -1, 0, -1, items[i]));
					reg.Renumber();
					return reg;
				}
				internal int ConsumeItems(DTArray<IRegisterAlias> regs, int startAt)
				{
					// The poll records where its run starts and copies its registers from the flat
					// table. If poll A has 3 registers and B has 2, A takes 0 to 2 and returns 3,
					// and B then takes 3 and 4.
					firstTableIndex.Value = (ushort)startAt;
					items.Clear();
					for (int i = 0; i < numRegisters.Value; i++)
					{
						// Copying stops at the table's capacity, so a poll near the end can end up
						// with fewer registers than its count says.
						if (startAt < MAX_MASTER_POLL_REGISTERS)
							items.Add(new Register(regs[startAt++] as Register));
					}
					Renumber();
					return startAt;
				}
				//..............................................................................
				public override string ToString()
					{ return Name; }
			}
		}
		#endregion
		#endregion

		#region Wrtebus
		//m232----------------------------------------------------------------------------
		//..................................................................................
		[InhibitEditorPage]
		private class ModbusMasterWrite : DeviceSection, IModbusMasterWrite
		{
			/// <summary>
			/// Four control records of 56 bytes after a 4-byte head: 4 + 4 * 56 = 228.
			/// </summary>
			internal const int Sz = 228;

			#region iItem[] data
			[DeviceArray(typeof(Record), 4, true, true, true)]
			[AddByKeyOnly]
			[InheritLvlUp]
			private DTArray<IModbusControl> items;
			#endregion

			//..............................................................................
			public TDeviceArray<IModbusControl> Controls
				{
				get { return items; }
				}
			//..............................................................................
			public ModbusMasterWrite(IDeviceApplication pIApp)
				:base(pIApp, 752, SectionCode.Setup_Modbus_Controls, 31, 0)
				{
				}
			//..............................................................................
			public override ushort AccessSize(int recordCount)
				{
				// The 4-byte head plus 56 bytes per control: 2 controls give 116.
				return (ushort)(4 + recordCount * Record.Sz);
				}
			#region controlItem Template
			private class Record : DeviceObject, IModbusControl
				{
				internal const int Sz = 56;
				#region Item data
				[FieldSize(2, 20)]
				private DTANSIString    name;
				private DTEnum<edbProtocolType> protocolType;
				private DTByte          targetAddress;
				private DTUInt16        alias;
				private DTEnum<edbDataTypeCode> dataType;
				private DTByte          spare;
				//..............................................................................
				private DTVariableAttribute va;
				[DeviceArray(4, false, false, false)]
				private DTArray<DeviceEvents.TrapOnly> triggers;
				//..............................................................................
				public string Name
					{
					get { return name.Value; }
					set { name.Value = value; }
					}
				public edbProtocolType Protocol
					{
					get { return protocolType.Value; }
					set { protocolType.Value = value; }
					}
				public byte Address
					{
					get { return targetAddress.Value; }
					set { targetAddress.Value = value; }
					}
				public ushort FirstRegister
					{
					get { return alias.Value; }
					// The alias is set through Translate instead of direct assignment.
					set { alias.Translate(value); }
					}
				[DictionaryEntryAttribute(4)]
				public edbDataTypeCode TargetDataType
					{
					get { return dataType.Value; }
					set { dataType.Value = value; }
					}
				public IVariableAttribute Va
					{
					get { return va; }
					set { va.Translate(value); }
					}
				[DictionaryEntryAttribute(3)]
				public DeviceEvents.TrapOnly[] WaitFor
					{
					get { return triggers.ToArray(); }
					set { _setEvents(triggers, value); }
					}
				//..............................................................................
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
					{
					// Every trigger of a new control starts with EventIndex 255.
					App.BeginUpdate();
					for (int i = 0; i < triggers.Length; i++)
						triggers[i].EventIndex = 255;
					App.CancelUpdates();
					}
				//..............................................................................
				public override void Read(Stream stream)
					{
					base.Read(stream);
					}
				//..............................................................................
				public override string ObjectName
					{
					get 
						{
						// With no name, only the alias field's text is shown; otherwise it is
						// "name (alias)".
						string xName = name.Value;
						if (string.IsNullOrEmpty(xName))
							return alias.ToString();
						return string.Format("{0} ({1})", xName, alias.ToString());
						}
					}
				public override string ToString()
					{ return ObjectName; }
				//..............................................................................
				private static string[] _getDataTypeOptions(Record item)
				{
					// The options come from this control's own protocol and alias, each turned
					// into its display text.
					edbDataTypeCode[] typs = ProtocolCategories.GetDataTypeOptions(item.protocolType.Value, item.alias.Value);
					string[] array = new string[typs.Length];
					for (int i = 0; i < array.Length; i++)
						array[i] = Language.EnumGetValue(typeof(edbDataTypeCode), typs[i], item.App);
					return array;
				}
				//..............................................................................
				private static void _setEvents(DTArray<DeviceEvents.TrapOnly> array, DeviceEvents.TrapOnly[] value)
					{
					// Only the overlapping triggers are copied. Extra incoming entries are
					// ignored, and the remaining triggers are left as they were.
					int nCount = Math.Min(array.Length, value.Length);
					for (int i = 0; i < nCount; i++)
						array[i].Translate(value[i]);
					}
					#endregion
				}

			#endregion
			}
		//..............................................................................
		#endregion
		//..............................................................................
		}
	}
