using System;
using System.Collections.Generic;
using System.Reflection;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
/// <summary>
/// Hybrid System Controller firmware support
/// </summary>
internal partial class Hybrid
{
	/// <summary>
	/// ICE Hybrid "System" Master Poll Read information section
	/// </summary>
	private partial class ModbusMasterRead : DeviceSection, IModbusMasterRead
	{
		/// <summary>
		/// Modbus Master Poll table object.
		/// </summary>
		private partial class Poll : DeviceObject, IModbusReadHybrid
		{
			/// <summary>
			/// Serialize the object to a socket or output stream.
			/// </summary>
			/// <param name="stream">The IO.Stream to write to.</param>
			public override void Write(System.IO.Stream stream)
			{
				// Only the protocol-type child is special-cased; every other child is serialized
				// as is, in field order.
				for(int i=0; i<children.Length; i++)
					if (children[i] is DTEnum<edbProtocolType>)
					{
						// A Modicon32 poll with reverseEndian set goes out as the raw byte 0x03 in
						// place of the enum's own value. The in-memory pType keeps its Modicon32
						// value.
						if (pType.Value==edbProtocolType.Modicon32 && reverseEndian)
							Serialization.Write((byte)0x03, stream);
						else
							children[i].Write(stream);
					}
					else
						children[i].Write(stream);
			}
			/// <summary/>
			public static void WriteEmpty(System.IO.Stream stream)
			{
				// An unused poll slot is written as 64 bytes of 0xFF, so the empty-record image is
				// always 64 bytes long.
				for(int i=0; i<64; i++)
					stream.WriteByte(0xFF);
			}
			/// <summary>
			/// Translate another IModbusRead instance.
			/// </summary>
			/// <param name="obj">May be null.</param>
			public override void Translate(object obj)
			{
				// A null source, a source that is not an IModbusRead, or this same object is
				// ignored. Translating from itself would edit items while they are being read.
				if (obj!=null && obj is IModbusRead && this!=obj)
				{
					IModbusRead mr=obj as IModbusRead;
					// Name, address, first register and count go through Translate, but Protocol
					// is assigned directly.
					name.Translate(mr.Name);
					// ctrlRun is only carried over from another Poll, because IModbusRead does not
					// expose it. Other sources leave it unchanged.
					if (mr is Poll)
						ctrlRun.Translate(((Poll)mr).ctrlRun.Value);
					pType.Value=mr.Protocol;
					targetAddress.Translate(mr.Address);
					first.Translate(mr.FirstRegister);
					numRegisters.Translate(mr.CountRegisters);
					// Items present on both sides are translated in place, which keeps their
					// existing register objects.
					int l=Math.Min(items.Count, mr.Array.Count);
					for(int i=0; i<l; i++)
						items[i].Translate(mr.Array[i]);
					// Source registers beyond our count are added as new Register objects built
					// from the source entries.
					while (items.Count<mr.Array.Count)
						items.Add(new Register(this, -1, 0, -1, mr.Array[items.Count]));
					// The list is then cut back to numRegisters, so items never ends up longer
					// than the register count. For example, 8 source registers with a count of 5
					// leave 5 items.
					while (items.Count>numRegisters.Value)
						items.RemoveAt(items.Count-1);
					// Renumber runs after every add or remove so item ordinals match their list
					// positions.
					Renumber();
				}
			}
			/// <summary>
			/// Bit-copy of a IModbusRead master poll object
			/// </summary>
			/// <param name="parent">Parent IDeviceObject of the clone.</param>
			/// <param name="offset">Serialized offset in image.</param>
			/// <param name="index">Array index where the clone will be located</param>
			/// <returns>As-of-now newly allocated but identically configured clone.</returns>
			public override IDeviceObject Clone(IDeviceObject parent, uint offset, int index)
			{
				// The base clone copies fields, and items is then given a fresh empty list so the
				// clone does not share register entries with its source.
				Poll obj=base.Clone(parent, offset, index) as Poll;
				obj.items=new List<IRegisterAlias>();
				return obj;
			}
			/// <summary>
			/// Set the items to mapped registers
			/// </summary>
			/// <param name="regs"></param>
			/// <param name="startAt"></param>
			/// <returns></returns>
			internal int ConsumeItems(DTArray<IRegisterAlias> regs, int startAt)
			{
				// Records the table index where this poll's registers start, before consuming any.
				firstTableIndex.Value=(ushort)startAt;
				items.Clear();
				// Takes up to numRegisters entries but stops at table index 100. The return value
				// is the next free index, so polls can be chained. For example, startAt 10 with 5
				// registers returns 15, and startAt 98 with 5 registers takes only 2 and returns
				// 100.
				for(int i=0; i<numRegisters.Value && startAt<100; i++)
					items.Add(regs[startAt++]);
				Renumber();
				return startAt;
			}
			/// <summary>
			/// Text to identify this object in decorator strings
			/// </summary>
			public override string ToString()
			{return Name;}
		}	// ICE Hybrid "System" Master Poll record class
	}	// ICE Hybrid "System" Master Poll Read information class
	
	/// <summary>
	/// ICE Hybrid "System" Master Poll data Write section class.
	/// </summary>
	/// <remarks>
	/// <para>This device object describes Modbus TCP and RTU data written out to external measurement
	/// devices.  The implementation is a minor refactoring of the the <see cref="ModbusMasterRead"/>
	/// class.</para>
	/// </remarks>
	[InhibitEditorPage]
	private class ModbusMasterWrite : DeviceSection, IModbusMasterWrite
	{
		/// <summary>
		/// Modbus Master Poll table object.
		/// </summary>
		/// <remarks>
		/// <para>This array lists structures that describe Modbus master writes.  These structures are
		/// similar to the <see cref="ModbusMasterRead.Poll"/> object structure.</para>
		/// </remarks>
		internal const int Sz=1*4+4*56;
		/// <summary>
		/// The table holds 4 records of 56 bytes after a 4-byte header. That gives Sz = 4 + 4*56 =
		/// 228, and AccessSize(4) returns the same value.
		/// </summary>
		[DeviceArray(typeof(Record), 4, true, true, true)]
		[InheritLvlUp]
		[AddByKeyOnly]
		DTArray<IModbusControl> items;
		/// <summary>
		/// Control list property (to External API)
		/// </summary>
		public TDeviceArray<IModbusControl> Controls
		{get{return items;}}

		/// <summary>
		/// Section Constructor
		/// </summary>
		/// <param name="pIApp"></param>
		public ModbusMasterWrite(IDeviceApplication pIApp)
		: base(pIApp, 442, SectionCode.Setup_Modbus_Controls, 31, 0)
		{}
		/// <summary>
		/// Allocate the entire maximal datablob
		/// </summary>
		/// <param name="recordCount"></param>
		/// <returns></returns>
		public override ushort AccessSize(int recordCount)
		{return (ushort)(4+recordCount*56);}
	
		/// <summary>
		/// Control record.
		/// </summary>
		private class Record : DeviceObject, IModbusControl
		{
			/// <summary>
			/// Size
			/// </summary>
			internal const int Sz=56;
			/// <summary>
			/// UTF-8 fixed-length C text property (to External API)
			/// </summary>
			[FieldSize(2, 20)]
			DTANSIString name;
			/// <summary>
			/// Modbus protocol variant property (to External API)
			/// </summary>
			DTEnum<edbProtocolType> protocolType;
			/// <summary>
			/// Modbus target address property (to External API)
			/// </summary>
			DTByte targetAddress;
			/// <summary>
			/// Modbus alias or first target register property (to External API)
			/// </summary>
			DTUInt16 alias;
			/// <summary>
			/// How the register value gets interpreted as a value
			/// </summary>
			DTEnum<edbDataTypeCode> dataType;
			/// <summary>
			/// Unused filler
			/// </summary>
			DTByte spare;
			/// <summary>
			/// Trigger Variable Attribute.
			/// </summary>
			DTVariableAttribute va;
			/// <summary>
			/// Timed and EOC triggers.
			/// </summary>
			[DeviceArray(4, false, false, false)]
			DTArray<DeviceEvents.TrapOnly> triggers;
			#region Properties
			/// <summary>
			/// Control name property (to External API)
			/// </summary>
			public string Name
			{ get{return name.Value;} set{name.Value=value;} }
	
			/// <summary>
			/// Protocol type property (to External API)
			/// </summary>
			public edbProtocolType Protocol { get{return protocolType.Value;} set{protocolType.Value=value;} }
	
			/// <summary>
			/// Protocol target address property (to External API)
			/// </summary>
			public byte Address { get{return targetAddress.Value;} set{targetAddress.Value=value;} }
	
			/// <summary>
			/// Protocol FirstRegister property (to External API)
			/// </summary>
			public ushort FirstRegister { get{return alias.Value;} set{alias.Translate(value);} }
			/// <summary>
			/// How the register contents is Written to the client.  Values are either Float, Int16, UInt16, Int32 or IULong.
			/// </summary>
			[DictionaryEntry(4)]
			public edbDataTypeCode TargetDataType
			{
				// Data-type options depend on protocol and register, as built by
				// _getDataTypeOptions.
				get{return dataType.Value;}
				set{dataType.Value=value;}
			}
			/// <summary>
			/// Normal and abnormal variable states.
			/// </summary>
			public IVariableAttribute Va
			{
				get{return va;}
				// Va is changed by translating into the existing attribute object; the reference
				// is never replaced.
				set{va.Translate(value);}
			}
			/// <summary>
			/// Timed and EOC triggers.
			/// </summary>
			[DictionaryEntry(3)]
			public DeviceEvents.TrapOnly[] WaitFor
			{
				get{return triggers.ToArray();}
				// Assigning WaitFor copies into the fixed 4 triggers; see _setEvents for length
				// handling.
				set{_setEvents(triggers, value);}
			}
			#endregion
	
			/// <summary>
			/// Construct a device object
			/// </summary>
			/// <param name="pIObj"></param>
			/// <param name="objId"></param>
			/// <param name="ofs"></param>
			/// <param name="idx"></param>
			/// <param name="fi"></param>
			public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
			: base(pIObj, objId, ofs, idx, fi)
			{
				// Every trigger starts with EventIndex 255. This is done inside an update bracket
				// that is cancelled rather than ended.
				this.App.BeginUpdate();
				for (int i=0; i<triggers.Length; i++)
					triggers[i].EventIndex=255;
				this.App.CancelUpdates();
			}
	
			/// <summary>
			/// Read the object from the client.
			/// </summary>
			/// <param name="stream">The IO.Stream to read from.</param>
			public override void Read(System.IO.Stream stream)
			{
				base.Read(stream);
			}
			/// <summary />
			public override string ObjectName
			{
				get
				{
					string nam=name.Value;
					// An unnamed control is shown by its register alias alone. A named one is
					// shown as "name (alias)".
					if (String.IsNullOrEmpty(nam))
						return alias.ToString();
					else
						return String.Format("{0} ({1})", nam, alias.ToString());
				}
			}
			/// <summary />
			public override string ToString()
			{return ObjectName;}
			/// <summary>
			/// Callback for dictionary generation.
			/// </summary>
			/// <param name="item"></param>
			/// <returns></returns>
			private static string[] _getDataTypeOptions(Record item)
			{
				// The offered data types depend on both the protocol and the register alias, so
				// they change when either one is edited.
				edbDataTypeCode[] opts=ProtocolCategories.GetDataTypeOptions(item.protocolType.Value, item.alias.Value);
				string[] tags=new string[opts.Length];
				for (int i=0; i<tags.Length; i++)
					tags[i]=Language.EnumGetValue(typeof(edbDataTypeCode), opts[i], item.App);
				return tags;
			}
			/// <summary>
			/// Utility method copying trigger events
			/// </summary>
			/// <param name="array"></param><param name="value"></param>
			private static void _setEvents(DTArray<DeviceEvents.TrapOnly> array, DeviceEvents.TrapOnly[] value)
			{
				// Only the overlapping length is copied. Extra values are ignored, and triggers
				// past the end of a shorter value keep their current settings.
				int l=Math.Min(array.Length, value.Length);
				for (int i=0; i<l; i++)
					array[i].Translate(value[i]);
			}
		}	// ICE Hybrid Master Write control record class
	}	// ICE Hybrid Master Write data class
	
	/// <summary>
	/// ICE Hybrid System Results "Core" section class
	/// </summary>
	/// <remarks>
	/// <para>This <see cref="IDeviceSection"/> type class holds info about the current states of the Hybrid core.</para>
	/// </remarks>
	private partial class CoreResults : DeviceSection, ICoreResultsE
	{
		/// <summary>
		/// Objects mapped from master poll registers into the datablob
		/// </summary>
		List<IDeviceObject> childrenOfTheBlob=new List<IDeviceObject>();
	
		/// <summary>
		/// Base object size.
		/// </summary>
		internal static int Sz=925;
		/// <summary>
		/// Gets a Stream Queue entry object.
		/// </summary>
		private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
		{
			private byte value;
			/// <summary>
			/// Type description
			/// </summary>
			public override string Text
			{
				get
				{
					// The queue byte packs the stream in its low 3 bits and the event index in the
					// upper 5 bits. For example, 0x1A decodes as stream 2, event 3.
					byte streamID=(byte)((value & 0x07));
					byte eventNdx=(byte)((value & 0xF8)>>3);
					IProductStream stream=App.GetStream(streamID);
					if (stream!=null)
					{
						// An event index equal to the stream's trigger count, or one past it, is
						// shown as Manual. Lower indexes name the matching WaitFor trigger.
						if (eventNdx==stream.WaitFor.Length+1)
							return String.Format("{0} [Ev:Manual]", stream.Name);
						else if (eventNdx==stream.WaitFor.Length)
							return String.Format("{0} [Ev:Manual]", stream.Name);
						else
							return String.Format("{0} [Ev:{1}]", stream.Name, App.GetEventType(stream.WaitFor[eventNdx].EventIndex));
					}
					else
						return String.Empty;
				}
			}
			/// <summary />
			public object Value
			{get{return value;}set{}}
			/// <summary>
			/// Stream eventindex under the hood.
			/// </summary>
			public byte Event
			{get{return (byte)(value>>4);}}
			/// <summary>
			/// Stream ID under the hood.
			/// </summary>
			public byte StreamID
			{get{return (byte)(value & 0x0F);}}
			/// <summary />
			public override edbDataTypeCode DataType
			{get{return edbDataTypeCode.Byte;}}
			/// <summary />
			public override int BitSize
			{get{return sizeof(byte)*8;}}
			/// <summary />
			public override void Validate()
			{}
			/// <summary />
			public override void Read(System.IO.Stream stream)
			{
				value=Serialization.ReadByte(stream);
			}
			/// <summary />
			public override void Write(System.IO.Stream stream)
			{
				Serialization.Write(value, stream);
			}
			/// <summary />
			public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, FieldInfo fi)
			: base(pIObj, objId, offset, index, fi)
			{}
		}
		/// <summary>
		/// Gets analysis ID at its time offset.
		/// </summary>
		[ObjectID(579)]
		AnalysisStats analysis1;
		/// <summary>
		/// Gets analysis ID at disjoint status offset.
		/// </summary>
		[ObjectID(580)]
		AnalysisStats analysis2;
		/// <summary>
		/// Gets the firmware's system timestamp in counts of AC cycles.
		/// </summary>
		[ObjectID(62)]
		DTTimestamp timestamp;
		/// <summary>
		/// Gets the firmware's RTC second counter.
		/// </summary>
		[ObjectID(710)]
		DTByte second;
		/// <summary>
		/// Gets the firmware's RTC minute counter.
		/// </summary>
		[ObjectID(706)]
		DTByte minute;
		/// <summary>
		/// Gets the firmware's RTC hour counter.
		/// </summary>
		[ObjectID(705)]
		DTByte hour;	
		/// <summary>
		/// Gets the firmware's RTC day of week counter.
		/// </summary>
		DTByte dayOfWeek;
		/// <summary>
		/// Gets the firmware's RTC day of month counter.
		/// </summary>
		[ObjectID(703)]
		DTByte dayOfMonth;
		/// <summary>
		/// Gets the firmware's RTC month counter.
		/// </summary>
		[ObjectID(702)]
		DTByte month;
		/// <summary>
		/// Gets the firmware's RTC year counter.
		/// </summary>
		[ObjectID(704)]
		DTByte year;
		/// <summary>
		/// Spare
		/// </summary>
		DTByte spare;
		/// <summary>
		/// Gets the firmware's DI board status .
		/// </summary>
		[ObjectID(66)]
		[CrossReference(SectionCode.Setup_Discrete_Input)]
		DTBits<uint> discreteInputs;
		/// <summary>
		/// Current DO states.
		/// </summary>
		[ObjectID(67)]
		[CrossReference(SectionCode.Setup_Discrete_Output)]
		DTBits<ulong> discreteOutputs;
		/// <summary>
		/// Current DO Latch states.
		/// </summary>
		[ObjectID(68)]
		[CrossReference(SectionCode.Setup_Alarms)]
		DTBits<uint> latchFlags;
		/// <summary>
		/// Current DO Alarm states.
		/// </summary>
		[ObjectID(69)]
		[CrossReference(SectionCode.Setup_Alarms)]
		DTBits<uint> alarmFlags;
		/// <summary>
		/// Gets the firmware's active event.
		/// </summary>
		DTUInt32 eventFlags;
		/// <summary>
		/// Gets the board temperature; Instrument (16.8) imperial = °F, metric = °C.
		/// </summary>
		[ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)]
		DTInt16 boardTemp;
		/// <summary>
		/// Stream queue entries .
		/// </summary>
		[DeviceArray(typeof(DTStreamQueueItem), 10, false, false, false)]
		DTArray<IStreamQueueItem> analysisQueue;
		/// <summary>
		/// Analysis Command Codes
		/// </summary>
		[FieldSize(1, 10)]
		DTBytes analysisCmds;
		/// <summary>
		/// Current AI results.
		/// </summary>
		[ObjectID(75)]
		[DeviceArray(typeof(ResultAI), 7, false, false, false)]
		[CrossReference(SectionCode.Setup_Analog_Input)]
		DTArray<IIOResult> analogInputs;
		/// <summary />
		static string _getIOName(string defName, IDeviceArray array, IDeviceObject me)
		{
			// If the configured I/O object is missing, a one-based default label is used. For
			// example, ordinal 0 with "AI" gives "AI #1".
			IDeviceObject obj=(array!=null?array.GetAbsObject(me.Ordinal):null) as IDeviceObject;
			if (obj!=null)
				return obj.ObjectName;
			return String.Format("{0} #{1}", defName, me.Ordinal+1);
		}
		/// <summary>
		/// Current AO results.
		/// </summary>
		[ObjectID(76)]
		[DeviceArray(typeof(ResultAO), 2, false, false, false)]
		[CrossReference(SectionCode.Setup_Analog_Output)]
		DTArray<IIOResult> analogOutputs;
		/// <summary>
		/// Current FI results.
		/// </summary>
		[ObjectID(77)]
		[DeviceArray(typeof(ResultFI), 1, false, false, false)]
		[CrossReference(SectionCode.Setup_Frequency_Input)]
		DTArray<IIOResult> frequencyInputs;
		/// <summary>
		/// Current FO results.
		/// </summary>
		[ObjectID(78)]
		[DeviceArray(typeof(ResultFO), 5, false, false, false)]
		[CrossReference(SectionCode.Setup_Frequency_Output)]
		DTArray<IIOResult> frequencyOutputs;
		/// <summary>
		/// Logic diagram results.
		/// </summary>
		[ObjectID(526)]
		[FieldSize(4, 20)]
		DTSingles logicDiagrams;
		/// <summary>
		/// Gets the exit halt tmimeout in 1 Hz ticks.
		/// </summary>
		[ObjectID(329)]
		DTUInt16 haltExitTmout1Hz;
		/// <summary>
		/// Gets the exit bypass tmimeout in 1 Hz ticks.
		/// </summary>
		[ObjectID(330)]
		DTUInt16 bypassExitTmout1Hz;
		/// <summary>
		/// Gets the alarm seconds counters.
		/// </summary>
		[ObjectID(344)]
		[DeviceArray(32, false, false, false)]
		[CrossReference(SectionCode.Setup_Alarms)]
		DTArray<DTUInt16TimerSeconds> alarmTicks;
		/// <summary>
		/// Gets the exit bypass flag register.
		/// </summary>
		[ObjectID(479)]
		DTByte bypassStatusFlags;
		/// <summary>
		/// Gets the exit halt flag register.
		/// </summary>
		[ObjectID(478)]
		DTByte haltStatusFlags;
		/// <summary>
		/// Single-answer to "Are any systems locked out?" while stream control enables are IN the lockout
		/// </summary>
		[ObjectID(426)]
		DTUInt16 lockoutFlags;
		/// <summary>
		/// Master Broadcast/Poll Queue entries .
		/// </summary>
		[FieldSize(1, 13)]
		DTBytes mmQueue;
		/// <summary />
		[ObjectID(442)]
		[DeviceArray(typeof(MasterPollStatus), 13, CountSerializationType.None, false, false)]
		DTArray<IMasterPollStats> pollStats;
		/// <summary>
		/// Raw results datablob
		/// </summary>
		[FieldSize(1, 256)]
		DTBytes datablob;
		#region Hybrid H₂S Tape Measurements
		/// <summary>
		/// Gets the tape used result calculated by "Hybrid".
		/// </summary>
		DTSingle tapeUsed;
		/// <summary>
		/// Gets the tape remaining result calculated by "Hybrid".
		/// </summary>
		DTSingle tapeRemaining;
		/// <summary>
		/// Gets the time remaining in the tape roll result calculated by "Hybrid".
		/// </summary>
		DTSingle estimatedTapeLifeDays;
		/// <summary>
		/// Gets the tape on-count.
		/// </summary>
		[ObjectID(646)]
		DTAnalysisTicks tapeTicks15Hz;
		/// <summary>
		/// Gets the channel 0 tape sample status.
		/// </summary>
		[ObjectID(355)]
		TapeStats tape1;
		/// <summary>
		/// Gets the channel 1 tape sample status.
		/// </summary>
		[ObjectID(355)]
		TapeStats tape2;
		#endregion
		#region ICoreResultsE properties
		/// <summary>
		/// Current or most recent Analysis state of primary stream
		/// </summary>
		public IAnalysisRuntime AnalysisRuntime1
		{ get{return analysis1;} }
		/// <summary>
		/// Current or most recent Analysis state of secondary stream
		/// </summary>
		public IAnalysisRuntime AnalysisRuntime2
		{ get{return analysis2;} }
		/// <summary>
		/// Gets the number of ticks the core has been on the analysis timeline.
		/// </summary>
		public DTAnalysisTicks Elapsed
		{ get{return analysis1.Elapsed;} }
		/// <summary>
		/// Gets the number of ticks elapsed in the analysis (current run) .
		/// </summary>
		public DTAnalysisTicks TotalTicks
		{ get{return analysis1.TotalTicks;} }
		/// <summary>
		/// Gets the analysis state code.
		/// </summary>
		public byte State
		{get{return analysis1.MachineState;}}
		/// <summary>
		/// Gets the current stream ID.
		/// </summary>
		public byte CurrentStream
		{get{return analysis1.StreamID;}}
		/// <summary>
		/// Gets the current stream's kind of event.
		/// </summary>
		public byte CurrentStreamEventType
		{
			get
			{
				byte id=analysis1.AnalysisID;
				// Only analysis IDs 0-9 index the 10 command bytes. Any other ID, or a command
				// byte without the MAX_TIMED_EVENTS bits, reports 0.
				if (id<10)
					if ((analysisCmds[id] & MAX_TIMED_EVENTS)!=0)
						return 1;
				return 0;
			}
		}
		/// <summary>
		/// Gets the required microprocessor run count.
		/// </summary>
		public byte CurrentStreamRunTotal
		{
			get{return analysis1.TargetRunCount;}
		}
		/// <summary>
		/// Gets the current microprocessor run count.
		/// </summary>
		public byte CurrentStreamRunCount
		{
			get{return analysis1.CurrentRunCount;}
		}
		/// <summary>
		/// Gets the current cal table.
		/// </summary>
		public byte CurrentCalTbl
		{
			// Always reports calibration table 0.
			get{return 0;}
		}
		/// <summary>
		/// Gets the current purging stream ID (stream handle).
		/// </summary>
		public byte PurgingStream
		{
			get{return analysis1.PurgingStream;}
		}
		/// <summary>
		/// Gets the stream purge seconds remaining this run.
		/// </summary>
		public ushort PurgeTimeRemaining
		{
			get{return analysis1.PurgeTicksRemaining;}
		}
		/// <summary>
		/// Indicates the command to halt has been seen.
		/// </summary>
		public bool HaltCommanded
		{
			get
			{
				byte v=haltStatusFlags.Value;
				// A halt counts as commanded only when the flags are non-zero with bit 0 clear.
				// For example, 0x02 gives true, while 0x03 and 0x00 give false.
				if (v==0 || (v & 0x01)!=0)
					return false;
				return true;
			}
		}
		/// <summary>
		/// Indicates the sampler is halted.
		/// </summary>
		public bool Halted
		{
			get {return false;}
		}
		/// <summary>
		/// Indicates a calibration is running.
		/// </summary>
		public bool IsCalActive
		{
			get{return false;}
		}
		/// <summary>
		/// Indicates the sampler is purging.
		/// </summary>
		public bool IsPurgingNext
		{
			get{return false;}
		}
		/// <summary>
		/// Gets the firmware's system timestamp in counts of AC cycles.
		/// </summary>
		public uint Timestamp
		{get{return timestamp.RawValue;}}

		/// <summary>
		/// Gets drybox data value
		/// </summary>
		public uint Dis
		{get{return discreteInputs.Value;}}
		/// <summary>
		/// Gets drybox data value
		/// </summary>
		public uint Dos
		{get{return (uint)(discreteOutputs.Value & 0x0FFFFFFFF);}}
		/// <summary>
		/// Gets drybox latch value
		/// </summary>
		public uint Latched
		{get{return latchFlags.Value;}}
		/// <summary>
		/// Gets drybox alarms data value
		/// </summary>
		public uint Alarms
		{get{return alarmFlags.Value;}}
		/// <summary>
		/// Gets drybox events data value
		/// </summary>
		public uint Events
		{get{return eventFlags.Value;}}
		/// <summary>
		/// Gets the board temperature; Instrument (16.8) imperial = °F, metric = °C.
		/// </summary>
		public float BoardTemp
		{get{return boardTemp.Value/(float)(256);}}
		/// <summary>
		/// The internally built pending stream queue for this time
		/// </summary>
		public TDeviceArray<IStreamQueueItem> StreamQueue
		{get{return analysisQueue;}}
		/// <summary>
		/// Gets the command codes the MP is doing right now
		/// </summary>
		public byte[] CommandCodes
		{get{return analysisCmds.ToArray();}}
		/// <summary>
		/// Current analog input values from the Firmware's Process Variables
		/// </summary>
		public IIOResult[] AIs
		{get{return analogInputs.ToArray();}}
		/// <summary>
		/// Current analog output values from the Firmware's Process Variables
		/// </summary>
		public IIOResult[] AOs
		{get{return analogOutputs.ToArray();}}
		/// <summary>
		/// Current frequency input values from the Firmware's Process Variables
		/// </summary>
		public IIOResult[] FIs
		{get{return frequencyInputs.ToArray();}}
		/// <summary>
		/// Current frequency output values from the Firmware's Process Variables
		/// </summary>
		public IIOResult[] FOs
		{get{return frequencyOutputs.ToArray();}}
		/// <summary>
		/// Alarm seconds counters
		/// </summary>
		public DTArray<DTUInt16TimerSeconds> AlarmTimers
		{get{return alarmTicks;}}
	
		/// <summary>
		/// Determines whether this object is queued for the future.
		/// </summary>
		/// <param name="streamID">Stream identifier.</param>
		/// <returns></returns>
		public bool IsQueued(int streamID)
		{
			// Looks through all 10 queue slots and reports a hit on the first matching StreamID.
			for (int i=0; i<analysisQueue.Length; i++)
				if (analysisQueue[i].StreamID==streamID)
					return true;
			return false;
		}
		/// <summary>
		/// Gets the firmware's state of the specified analysis.
		/// </summary>
		/// <param name="analysisID">Stream identifier.</param>
		/// <returns>Whether the stream is running, purging or queued.</returns>
		public edbProductStreamState GetStreamState(int analysisID)
		{
			// analysis1 is checked before analysis2, so if both report the same ID, analysis1's
			// state is used.
			if (analysisID==analysis1.AnalysisID)
			{
				// Purging is reported only while purge ticks remain and the machine state is 2 or
				// lower (Idle, Stream Switch or Purge). Later states report Running even if ticks
				// remain.
				if (analysis1.PurgeTicksRemaining>0 && analysis1.MachineState<=2)
					return edbProductStreamState.Purging;
				else
					return edbProductStreamState.Running;
			}
			else if (analysisID==analysis2.AnalysisID)
			{
				if (analysis2.PurgeTicksRemaining>0 && analysis2.MachineState<=2)
					return edbProductStreamState.Purging;
				else
					return edbProductStreamState.Running;
			}
			else
				return IsQueued(analysisID)?edbProductStreamState.Queued:edbProductStreamState.Idle;
		}
		/// <summary>
		/// Gets the bypass condition flags.
		/// </summary>
		public byte BypassFlags
		{
			get{return bypassStatusFlags.Value;}
		}
		/// <summary>
		/// Gets the exit bypass tmimeout in 1 Hz ticks.
		/// </summary>
		public string BypassTmout
		{
			get{return bypassExitTmout1Hz.Text;}
		}
		/// <summary>
		/// Gets the halt condition flags.
		/// </summary>
		public byte HaltFlags
		{
			get{return haltStatusFlags.Value;}
		}
		/// <summary>
		/// Gets the exit halt tmimeout in 1 Hz ticks.
		/// </summary>
		public string HaltTmout
		{
			get{return haltExitTmout1Hz.Text;}
		}
		/// <summary>
		/// Gets the halt lockout data
		/// </summary>
		public ushort Lockouts
		{
			get{return lockoutFlags.Value;}
		}
		/// <summary>
		/// Gets the raw results datablob.
		/// </summary>
		public DTBytes Datablob
		{
			get{return datablob;}
		}
		/// <summary>
		/// Gets the 64-bit firmware output results .
		/// </summary>
		public ulong DosExtented
		{get{return discreteOutputs.Value;}}
		#endregion
		#region ICoreResults methods and properties
		/// <summary>
		/// Gets the state code for the supplied analysis.
		/// </summary>
		public string AnalysisStateDesc(IAnalysisRuntime pAna)
		{
			AnalysisStats ana=pAna as AnalysisStats;
			string state="Idle";
			// State codes outside 1-5 keep the "Idle" label.
			switch (ana.MachineState)
			{
			case 1:
				state="Stream Switch";
				break;
			case 2:
				state="Purge";
				break;
			case 3:
				state="Buffering";
				break;
			case 4:
				state="Analysis";
				break;
			case 5:
				state="Finalize";
				break;
			}
			// While a halt is commanded, an idle analysis reads "Halted". An active one keeps its
			// state label with "(Halt Pending)" appended, for example "Purge (Halt Pending)".
			if (HaltCommanded)
			{
				if (ana.MachineState==0)
					state="Halted";
				else
					state=String.Format("{0} {1}", state, "(Halt Pending)");
			}
			return state;
		}
		/// <summary>
		/// Gets the stream info for the current active stream name
		/// </summary>
		public string AnalysisNameText(IAnalysisRuntime pAna)
		{
			AnalysisStats ana=pAna as AnalysisStats;
			// The analysis name is looked up by AnalysisID in the section at App[24u].
			IHybridAnalyses ans=pAna.App[24u] as IHybridAnalyses;
			IHybridAnalysis an=ans.Array[ana.AnalysisID];
			// Nothing is shown for an idle analysis (state 0) or when there is no analysis entry.
			if (an!=null && pAna.MachineState>0)
			{
				// While its own stream is purging, the purge countdown is shown with a leading
				// minus. Otherwise the run progress is shown, for example "name (2 of 3)".
				if (ana.PurgeTicksRemaining>0 && ana.StreamID==ana.PurgingStream)
					return String.Format("{0} (-{1})", an.Name, DTAnalysisTicks.Format(ana.PurgeTicksRemaining));
				else
					return String.Format("{0} ({1} of {2})", an.Name, ana.CurrentRunCount, ana.TargetRunCount);
			}
			else
				return String.Empty;
		}
		/// <summary>
		/// Is this moment a purge for the supplied analysis
		/// </summary>
		public bool IsPurging(IAnalysisRuntime pAna)
		{
			AnalysisStats ana=pAna as AnalysisStats;
			// Purging requires remaining purge ticks and the purge to belong to the stream
			// currently selected.
			return ana.PurgeTicksRemaining>0 && ana.StreamID==ana.PurgingStream;
		}
		#endregion
	
		#region IHybridCoreResults properties
		/// <summary>
		/// Master poll statistics
		/// </summary>
		public TDeviceArray<IMasterPollStats> PollStats
		{get{return pollStats;}}
		#region Hybrid data blob results - H₂S Tape
		/// <summary>
		/// Gets the tape used result calculated by "Hybrid".
		/// </summary>
		public float TapeUsed
		{
			get{return tapeUsed.Value;}
		}
		/// <summary>
		/// Gets the tape remaining result calculated by "Hybrid".
		/// </summary>
		public float TapeRemaining
		{
			get{return tapeRemaining.Value;}
		}
		/// <summary>
		/// Gets the time remaining in the tape roll result calculated by "Hybrid".
		/// </summary>
		public float DaysLeft
		{
			get{return estimatedTapeLifeDays.Value;}
		}
		/// <summary>
		/// Gets the tape on count.
		/// </summary>
		public DTAnalysisTicks TapeAnalysisTime
		{
			get{return tapeTicks15Hz;}
		}
		/// <summary />
		public ITapeStats TapeStats1
		{
			get{return tape1;}
		}
		/// <summary />
		public ITapeStats TapeStats2
		{
			get{return tape2;}
		}
		#endregion
		#endregion
	
		/// <summary>
		/// Construct the core results section of the non-volatile image
		/// </summary>
		/// <param name="pIApp"></param>
		public CoreResults(IDeviceApplication pIApp)
		: base(pIApp, 236, SectionCode.Results_Core_System, 34, 0)
		{}
		/// <summary>
		/// Exclusion selection for objects with non-zero matches
		/// </summary>
		public override IDeviceObject[] GetActiveChildren()
		{
			List<IDeviceObject> selChildren=new List<IDeviceObject>();
			for (int i=0; i<children.Length; i++)
				switch (children[i].ObjectID)
				{
				// Raw poll statistics are replaced by a DTMasterPoll view, but only when at least
				// one read poll or write control exists. Register objects mapped into the datablob
				// follow it.
				case 442:
					IModbusMasterRead mr=App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
					IModbusMasterWrite mw=App[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
					if (mr.Polls.Count+mw.Controls.Count>0)
						selChildren.Add(new DTMasterPoll(pollStats, mr, mw));
	
					if (childrenOfTheBlob.Count>0)
						selChildren.AddRange(childrenOfTheBlob);
					break;
				// Only as many logic-diagram results are shown as there are configured diagrams,
				// and each one is renamed after its diagram.
				case 526:
					LogicDiagrams diags=App[SectionCode.Setup_Logic_Diagrams] as LogicDiagrams;
					IDeviceObject[] lds=logicDiagrams.GetActiveChildren();
					for (int i2=0; i2<diags.UIElementDiagrams.Count; i2++)
					{
						((DTSingle)lds[i2]).SetName(diags.UIElementDiagrams[i2].Name);
						selChildren.Add(lds[i2]);
					}
					break;
				default:
					// All other children are listed only when present and visible.
					if (children[i]!=null && children[i].Visible)
						selChildren.Add(children[i]);
					break;
				}
			return selChildren.ToArray();
		}
		/// <summary>
		/// Bit-field accounting
		/// </summary>
		/// <param name="recordCount">Quantity of records</param>
		/// <returns>Serialized byte size of section with multiplicity</returns>
		public override ushort AccessSize(int recordCount)
		{
			// The section size is fixed at Sz whatever record count is passed.
			return (ushort)Sz;
		}
		/// <summary>
		/// Control-reference cross-linking
		/// </summary>
		/// <param name="pIObj">Nullable polymorphic reference to objects with contained cross-references.</param>
		public override void XRef(IDeviceObject pIObj)
		{
			// A null argument refreshes every cross-reference. Otherwise only the mapping tied to
			// the changed section is rebuilt.
			if (pIObj==null || pIObj.Section.SectionID==SectionCode.Setup_Master_Polls)
			{
				IModbusMasterRead mr=App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
				// Rebuilds the datablob objects from the current master polls, so poll edits
				// change what GetActiveChildren lists.
				ProtocolCategories.MapRegistersFromPolls(this, mr, childrenOfTheBlob, datablob);
			}
			if (pIObj==null || pIObj.Section.SectionID==SectionCode.Setup_Analog_Input)
			{
				IAnalogIns pIAIs=App[SectionCode.Setup_Analog_Input] as IAnalogIns;
				// Channel names are cleared first so a removed H2S input does not leave a stale
				// name behind.
				tape1.ChName=tape2.ChName=null;
				for (int i=0; i<pIAIs.AnalogInputs.Count; i++)
				{
					if (pIAIs.AnalogInputs[i].SensorClass==edbSensorClass.H2S)
					{
						// The first H2S input names tape1. Every later H2S input overwrites tape2,
						// so with three inputs the last one wins.
						if (tape1.ChName==null)
							tape1.ChName=pIAIs.AnalogInputs[i].Name;
						else
							tape2.ChName=pIAIs.AnalogInputs[i].Name;
					}
				}
			}
		}
		#region Subtypes
		/// <summary>
		/// Byte stream result polymorphy type block.
		/// </summary>
		internal class AnalysisStats : DeviceObject, IAnalysisRuntime
		{
			/// <summary>
			/// Serialized byte size
			/// </summary>
			internal const int Sz=2*2+1*6+2;
			/// <summary>
			/// Gets the number of seconds the analysis has been on the timeline.
			/// </summary>
			[ObjectID(249)]
			DTAnalysisTicks elapsedTicks;
			/// <summary>
			/// Gets the number of seconds elapsed in the current run.
			/// </summary>
			[ObjectID(49)]
			DTAnalysisTicks totalTicks;
			/// <summary>
			/// Gets the analysis state code .
			/// </summary>
			[ObjectID(50)]
			DTByte machineState;
			/// <summary>
			/// Analysis and Sample Delivery condition bits .
			/// </summary>
			DTByte stateFlags;
			/// <summary>
			/// Run total and count bitfields.
			/// </summary>
			DTByte runData;
			/// <summary>
			/// Analysis ID designator.
			/// </summary>
			DTByte analysisID;
			/// <summary>
			/// Gets the current stream ID (stream handle).
			/// </summary>
			[ObjectID(51)]
			DTByte streamID;
			/// <summary>
			/// Gets the current purging stream ID (stream handle).
			/// </summary>
			[ObjectID(56)]
			DTByte streamPurgeID;
			/// <summary>
			/// Gets the stream purge seconds remaining this run.
			/// </summary>
			[ObjectID(57)]
			DTAnalysisTicks streamPurgeTicks;
			/// <summary />
			[ObjectID(249)]
			public DTAnalysisTicks Elapsed
			{ get{return elapsedTicks;} }
			/// <summary />
			public DTAnalysisTicks TotalTicks
			{ get{return totalTicks;} }
			/// <summary />
			public byte PurgingStream
			{get{return streamPurgeID.Value;}}
			/// <summary />
			public ushort PurgeTicksRemaining
			{get{return streamPurgeTicks.Value;}}
			/// <summary />
			public byte MachineState
			{get{return machineState.Value;}}
			/// <summary />
			public byte AnalysisID
			{get{return analysisID.Value;}}
			/// <summary />
			public byte StreamID
			{get{return streamID.Value;}}
			/// <summary />
			public byte TargetRunCount
			{get{return (byte)(runData.Value >> 4);}}
			/// <summary />
			public byte CurrentRunCount
			{get{return (byte)(runData.Value & 0x0F);}}
			/// <summary />
			public AnalysisStats(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
			: base(pIObj, objId, ofs, idx, fi)
			{}
			/// <summary />
			public AnalysisStats(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
			: base(pISec, objId, ofs, idx, fi)
			{}
		}
		#endregion
	}	// ICE Hybrid Results Core section class
}
}	// Mibedor.ICE.Devices.ClassE.Hybrid
