/*
 * Describes the 1-byte, 2-byte and 4-byte event records a device object reads and writes, and
 * gives them readable names. It classifies event kinds into momentary and persistent. The three
 * trap classes serialize an event index plus an optional secondary byte, and validate that byte
 * around each read and write. Generator keeps a classification, an index and two parameter bytes,
 * and builds its display name from lookups in the owning application. Its MorphedObject picks a
 * GeneratorWrapper subclass by classification and, for intervals, by schedule. Each wrapper
 * exposes only the fields that kind uses, and its setters write back into the Generator and call
 * Update.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.ICE;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.UITypeEditors;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.Types.Classes
{
	/// <summary>
	/// Static helpers, the trap records, the event generator and its editing wrappers, and the
	/// enums they share, all nested in one sealed class.
	/// </summary>
	sealed class DeviceEvents
	{
		/// <summary>
		/// Maps each classification to momentary or persistent. Invalid, and any byte value not
		/// named in the enum, falls to the default and counts as Persistent.
		/// </summary>
		public static edbGeneralType ConvertToGeneralType(edbClassification cs)
		{
			switch (cs)
			{
				case edbClassification.Continuous:		return edbGeneralType.Persistent;
				case edbClassification.Manual:			return edbGeneralType.Momentary;
				case edbClassification.DIMomentary:		return edbGeneralType.Momentary;
				case edbClassification.DIPersistent:	return edbGeneralType.Persistent;
				case edbClassification.Alarm:			return edbGeneralType.Persistent;
				case edbClassification.Interval:		return edbGeneralType.Momentary;
				case edbClassification.EndOfAnalysis:	return edbGeneralType.Momentary;
				case edbClassification.EndOfCalibration:return edbGeneralType.Momentary;
				case edbClassification.DOPersistent:	return edbGeneralType.Persistent;
				case edbClassification.EndOfSensorCycle:return edbGeneralType.Momentary;
				case edbClassification.Startup:			return edbGeneralType.Momentary;
				default: return edbGeneralType.Persistent;
			}
		}
		/// <summary>
		/// Clamps a raw byte to the classification range, so it relies on Invalid (11) being the
		/// highest value. For example, 5 gives Interval, while 11 and 200 both give Invalid.
		/// </summary>
		public static edbClassification ToClass (byte b)
		{
			return (edbClassification)((byte)(b <  (byte)edbClassification.Invalid ? b : (byte)edbClassification.Invalid));
		}
		//
		#region TrapCount
		public class TrapAndRuncount : DeviceObject,ITrap
		{
			/// <summary>
			/// Starts at the base class's invalid marker, so a record that has not been read yet
			/// holds no real event index.
			/// </summary>
			private byte eventIndex = invalidByte;
			//
			#region Event Index (as am ITrap)
			[ObjectID((int)edbResID.eventIndex)]
			public byte EventIndex { get { return eventIndex; } set { eventIndex = value; } }
			#endregion
			//
			#region Secondarey Field
			private byte secondayInfo;
			/// <summary>
			/// Holds a run count for this class. Read and Write move it as the second byte after
			/// EventIndex.
			/// </summary>
			public byte Secondary { get { return this.secondayInfo; } set { this.secondayInfo = value; } }
			#endregion
			//
			internal const int Sz=2; // Serialization Size
			public override void Validate ()
			{
				// Secondary is a run count, so every byte value is kept; the 0..26 limit of
				// edbSchedule belongs to TrapAndInterval.
			}
			/// <summary>
			/// All five arguments are passed to DeviceObject unchanged.
			/// </summary>
			public TrapAndRuncount (IDeviceObject pIObj, int objId, uint ofs, int     idx, FieldInfo fi):
				base (pIObj, objId, ofs, idx, fi)
				{}
			/// <summary>
			/// Byte order is fixed: event index first, then secondary. Write uses the same order,
			/// so the two must stay in step.
			/// </summary>
			public override void Read(Stream stream)
			{
				eventIndex = Serialization.ReadByte(stream);
				secondayInfo = Serialization.ReadByte(stream);
				Validate();
			}
			/// <summary>
			/// Validate runs before writing, so a value set through the property goes through the
			/// same check as one read from a stream.
			/// </summary>
			public override void Write(Stream stream)
			{
				Validate();
				Serialization.Write(eventIndex,stream);
				Serialization.Write(secondayInfo,stream);
			}
			/// <summary>
			/// Reported as Complex because the record packs two separate bytes into one value.
			/// </summary>
			public override edbDataTypeCode DataType {
				get {return edbDataTypeCode.Complex;}
			}
			public override int BitSize {
				get {return 16;}
			}
		}//class
		#endregion
		//
		#region TrapInterval
		public class TrapAndInterval:DeviceObject,ITrap
		{
			/// <summary>
			/// Starts at the base class's invalid marker, the same as in the other trap classes.
			/// </summary>
			private byte eventIndex = invalidByte;
			//
			#region Event Index (as am ITrap)
			[ObjectID((int)edbResID.eventIndex)]
			public byte EventIndex { get { return eventIndex; } set { eventIndex = value; } }
			#endregion
			//
			#region Secondarey Field
			private byte secondayInfo;
			/// <summary>
			/// Holds a schedule code (edbSchedule) that Validate clamps to at most Invalid.
			/// </summary>
			public byte Secondary { get { return this.secondayInfo; } set { this.secondayInfo = value; } }
			#endregion
			//
			public const int Sz=2; // Serialization Size
			/// <summary>
			/// Runs after Read and before Write. For example, a stored 30 becomes 26 on load and is
			/// written back as 26.
			/// </summary>
			public override void Validate ()
			{
				// Limits Secondary to 26 at most, the numeric value of edbSchedule.Invalid.
				if (secondayInfo > 26) secondayInfo = 26;
			}
			/// <summary>
			/// Same constructor pattern as the other trap classes.
			/// </summary>
			public TrapAndInterval (IDeviceObject pIObj, int objId, uint ofs, int     idx, FieldInfo fi):
				base (pIObj, objId, ofs, idx, fi)
				{}
			/// <summary>
			/// Reads two bytes in the same order as TrapAndRuncount, then clamps the second one.
			/// </summary>
			public override void Read(Stream stream)
			{
				eventIndex = Serialization.ReadByte(stream);
				secondayInfo = Serialization.ReadByte(stream);
				Validate();
			}
			/// <summary>
			/// Clamps first, so an out-of-range Secondary set in code never reaches the stream.
			/// </summary>
			public override void Write(Stream stream)
			{
				Validate();
				Serialization.Write(eventIndex,stream);
				Serialization.Write(secondayInfo,stream);
			}
			public override edbDataTypeCode DataType {
				get {return edbDataTypeCode.Complex;}
			}
			public override int BitSize
			{
				get { return 16; }
			}
		}//class
		#endregion
		//
		#region TrapOnly
		public class TrapOnly : DeviceObject,ITrap
		{
			/// <summary>
			/// The only stored field. This record is a single byte.
			/// </summary>
			private byte eventIndex = invalidByte;
			//
			#region Event Index (as am ITrap)
			[ObjectID((int)edbResID.eventIndex)]
			public byte EventIndex { get { return eventIndex; } set { eventIndex = value; } }
			#endregion
			//
			#region Secondarey Field
			public byte Secondary { get {return 0; } set { } }
			#endregion
			//
			public const int Sz=1; // Serialization Size
			/// <summary>
			/// Same constructor pattern as the other trap classes.
			/// </summary>
			public TrapOnly (IDeviceObject pIObj, int objId, uint ofs, int     idx, FieldInfo fi):
				base (pIObj, objId, ofs, idx, fi)
			{ }
			/// <summary>
			/// Reads exactly one byte and does no validation, because there is no secondary field
			/// to check.
			/// </summary>
			public override void Read(Stream stream)
			{ eventIndex = Serialization.ReadByte(stream); }
			/// <summary>
			/// Writes only the event index. Secondary always reads 0, and anything assigned to it
			/// is discarded.
			/// </summary>
			public override void Write(Stream stream)
			{ Serialization.Write(eventIndex,stream); }
			/// <summary>
			/// Reported as a plain Byte, in line with the 8-bit size below.
			/// </summary>
			public override edbDataTypeCode DataType {
				get {return edbDataTypeCode.Byte;}
			}
			public override int BitSize
			{
				get { return 8; }
			}
		}//class
		#endregion
		//
		#region Generator
		public class Generator:DeviceObject,ISystemEvent
		{

			/// <summary>
			/// The event kind. Validate keeps it at Invalid or below.
			/// </summary>
			private DTEnum<edbClassification>classification;
			/// <summary>
			/// The meaning depends on the kind. It is a stream, discrete input or output, alarm or
			/// sensor index, or, for Interval, an edbSchedule code.
			/// </summary>
			private DTByte indexOf;
			/// <summary>
			/// Low byte of the parameter word. Bit 0 selects the sense or set state in the
			/// displayed name.
			/// </summary>
			private DTByte param2;
			/// <summary>
			/// High byte of the parameter word. For alarms it holds the edbAlarmCheck mode.
			/// </summary>
			private DTByte param3;

			/// <summary>
			/// Four bytes: classification, index and two parameter bytes.
			/// </summary>
			internal const int Sz=4; // Serialization Size
			/// <summary>
			/// Builds a fresh localized text on every read, using lookups in the owning
			/// application.
			/// </summary>
			public override string ObjectName {
				get {return eventInfo(this); }
			}
			/// <summary>
			/// Clamps the classification to Invalid before running the base checks.
			/// </summary>
			public override void Validate()
			{
				if (classification.Value > edbClassification.Invalid)
					classification.Value = edbClassification.Invalid;
				base.Validate ();
			}
			/// <summary>
			/// Shown under the classification resource ID. Reads and writes go straight to the
			/// classification field.
			/// </summary>
			[ObjectID((int)edbResID.classification)]
			public edbClassification Event {
				get{ return classification.Value;}
				set{ classification.Value = value;}
			}
			/// <summary>
			/// Index into the list that the classification selects. It also carries the schedule
			/// code when Event is Interval.
			/// </summary>
			public Byte IndexOf {
				get{ return indexOf.Value;}
				set{ indexOf.Value=value;}
			}
			[Browsable(false)]
			public UInt16 Param2_16 {
				// Param3 is the high byte and Param2 the low byte. For example, Param2 0x34 and
				// Param3 0x12 give 0x1234. The setter splits the value the same way.
				get{ UInt16 u = (UInt16)(param3.Value<<8 | param2.Value); return u;}
				set{ param2.Value=(Byte)value; param3.Value=(Byte)(value>>8); } 
			}
			[Browsable(false)]
			public Byte Param2 {
				get{ return param2.Value;}
				set{ param2.Value=value;}
			}
			[Browsable(false)]
			public Byte Param3 {
				get{ return param3.Value;}
				set{ param3.Value=value;}
			}
			/// <summary>
			/// Validate runs at construction, so an out-of-range classification is clamped from the
			/// start.
			/// </summary>
			public Generator (IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi): base (pIObj, objId, ofs, idx, fi)
			{		Validate();		}
			public override string ToString()
			{ return ObjectName;}

			/// <summary>
			/// Compares display text, so any object whose ToString matches this name counts as
			/// equal. A null argument gives false.
			/// </summary>
			public override bool Equals(object obj)
			{
				return (null!=obj)?obj.ToString()==this.ToString():false;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode ();
			}


			#region ISystemEvent Members

			/// <summary>
			/// Returns an editing wrapper chosen by classification. Continuous, EndOfAnalysis,
			/// EndOfCalibration, Startup and Invalid fall through to null.
			/// </summary>
			public object MorphedObject
			{
				get 
				{

					switch(classification.Value)
					{
						// Picks the analyses wrapper if the application has a Setup_Analyses
						// section, and the stream wrapper otherwise.
						case edbClassification.Manual:
							if (App[SectionCode.Setup_Analyses] != null)
								return new WrapperManualAnalyses(this);
							else
								return new WrapperManualStream(this);

						case edbClassification.DIPersistent:
							return new WrapperDI(this);

						case edbClassification.DOPersistent:
							return new WrapperDO(this);

						case edbClassification.DIMomentary:
							return new WrapperDI(this);

						case edbClassification.Alarm:
							return new WrapperAlarm(this);

						case edbClassification.EndOfSensorCycle:
							return new WrapperSensorCycle(this);

						// For Interval, the index byte is the schedule code. Second and minute
						// intervals, EverySample, EverySystemTick and Invalid all get the plain
						// WrapperSchedule, which only edits the interval.
						case edbClassification.Interval:
							switch(indexOf.Value)
							{
								case (byte)edbSchedule.Monthly:
									return new WrapperScheduleDOM(this);
								case (byte)edbSchedule.Weekly:
									return new WrapperScheduleDOW(this);
								case (byte)edbSchedule.Daily:
									return new WrapperScheduleDay(this);
								case (byte)edbSchedule.Hourly:
									return new WrapperScheduleHour(this);
								case (byte)edbSchedule.Yearly:
									return new WrapperScheduleAnnual(this);
								default:
									return new WrapperSchedule(this);
							}
					}
					return null;

				}
			}

			#endregion

			/// <summary>
			/// Starts from the localized classification name and adds the detail each kind needs.
			/// The unknown name is returned only for values outside the enum.
			/// </summary>
			private static String eventInfo(Generator gen)
			{

				string j = Language.EnumGetValue(typeof(edbClassification),(object)gen.Event, gen.App);
				switch( gen.Event)
				{

					case edbClassification.Continuous:
						return j;
					case edbClassification.Manual:
						// Without an application, or with no stream at that index, the bare
						// classification name is returned.
						IProductStream  s = (gen.App != null)? gen.App.GetStream(gen.indexOf.Value):null;
						return (s != null)?String.Format ("{0}, {1}", j, s.ObjectName):j;
					case edbClassification.DIMomentary:
						IDiscreteIns dis = (gen.App != null)?gen.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns:null;
						// The index is used directly on the discrete input list. If there is no
						// section, the fallback below shows a 1-based number.
						IDiscreteIn idi = dis != null?dis.DiscreteInputs[gen.indexOf.Value]:null;
						// Example: index 2 with no input found gives "name#3". A found input gives
						// "name(inputName)".
						j = ( idi != null)? String.Format("{0}({1})", j, idi.ObjectName):String.Format("{0}#{1}",j, 1+gen.indexOf.Value);
						// Only bit 0 of Param2 picks the sense mode text, so 2 reads the same as
						// 0.
						return String.Format("{0} {1} {2}", j,Language.Name((int)edbResID.onTransition, gen.App),Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value&1), gen.App));
					case edbClassification.DIPersistent:
						IDiscreteIns dio = (gen.App != null)?gen.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns:null;
						IDiscreteIn dio_ = (dio != null)?dio.DiscreteInputs[gen.indexOf.Value]:null;
						j = (dio_ != null)? String.Format("{0}({1})", j, dio_.ObjectName):String.Format("{0}#{1}",j, 1+gen.indexOf.Value);				
						return String.Format("{0} = {1}", j,Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value&1), gen.App));
					case edbClassification.DOPersistent:
						IDiscreteOuts disp = (gen.App != null)?gen.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts:null;
						// Outputs are looked up with GetAbsItem, unlike the inputs, which use
						// direct indexing.
						IDiscreteOut dop = (disp != null)?disp.DiscreteOutputs.GetAbsItem(gen.indexOf.Value):null;
						j = (dop!=null)? String.Format("{0}({1})", j, dop.ObjectName):String.Format("{0}#{1}",j, 1+gen.indexOf.Value);
						return String.Format("{0} = {1}", j,Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value&1), gen.App));
					case edbClassification.Alarm:
						IAlarms alarms = (gen.App != null)?gen.App[SectionCode.Setup_Alarms] as IAlarms:null;
						IAlarm  alm = (alarms != null)?alarms.AlarmSetups[gen.indexOf.Value]:null;
						j = (alm != null)? String.Format("{0}({1})", j, alm.ToString()):String.Format("{0}#{1}",j, 1+gen.indexOf.Value);
						return String.Format("{0} = {1}", j,Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value&1), gen.App));
					case edbClassification.EndOfAnalysis:
						return j;
					case edbClassification.EndOfCalibration:
						return j;
					case edbClassification.EndOfSensorCycle:
						return j;
					case edbClassification.Interval:
						// Passes the index as the schedule code and the combined 16-bit parameter
						// word as the time code.
						return String.Format("{0} {1}",j, SchedulingInfo((edbSchedule)gen.indexOf.Value, gen.Param2_16, gen.App));
					case edbClassification.Startup:
						return j;
					default:
						return Language.Name((int)edbResID.unknown, gen.App);
				}


			}
			/// <summary>
			/// Unpacks a time code as bits 0–5 for the minute, bits 6–10 for the hour and bits
			/// 11–15 for the day. For example, code 6735 is day 3, hour 9, minute 15, and Daily
			/// shows "name @ 9:15".
			/// </summary>
			public static string SchedulingInfo(edbSchedule sch, UInt16 code, IDeviceApplication iApp)
			{
				string s =Language.EnumGetValue(typeof(edbSchedule), (object)sch, iApp);
				// Repeating schedules carry no time of day, so only their name is returned.
				if (sch == edbSchedule.EverySystemTick) return s; 
				if (sch == edbSchedule.EverySample) return s;
				// Covers every second and minute interval, At_1_Second through At_30_Minutes.
				if (sch<=edbSchedule.At_30_Minutes) return s;
				Byte min  = (Byte)(code&(63));
				Byte hour = (Byte)((code>>6)&(31));
				Byte day  = (Byte)((code>>11)&(31));
				switch(sch)
				{
					case edbSchedule.Hourly:
						return String.Format("{0} @ {1}:{2:D2}", s,Language.Name((int)edbResID.minutesAnd,iApp), min);
					case edbSchedule.Daily:
						return String.Format("{0} @ {1}:{2:D2}", s,hour, min);
					case edbSchedule.Weekly:
						return String.Format("{0}, {1} @ {2}:{3:D2}", s, _enumDow(day, iApp), hour, min);
					case edbSchedule.Monthly:
						return String.Format("{0}, {1} @ {2}:{3:D2}",s, _enumDom(day, iApp),hour, min);
					case edbSchedule.Yearly:
						// The month text is always enum value 0. The code does not store a month.
						return String.Format("{0}, {1} {2} @ {3}:{4:D2}",s, Language.EnumGetValue(typeof(edbDeviceMonth), (byte)0, iApp), _enumDom(day, iApp),hour, min);
				}
				// Reached for Invalid and any unnamed code. The lookup here passes no application.
				return Language.Name((int)edbResID.unknown);
			}

			private static string _enumDow (byte day, IDeviceApplication iApp)
			{
				return Language.EnumGetValue(typeof(edbDeviceDayOfWeek), (object)day, iApp);
			}

			private static string _enumDom(byte day, IDeviceApplication iApp)
			{
				return Language.EnumGetValue(typeof(edbDeviceDayOfMonth), (object)day, iApp);
			}

		}

		/// <summary>
		/// Base class for the editing views returned by MorphedObject. Every setter writes into the
		/// wrapped Generator and then calls its Update.
		/// </summary>
		public class GeneratorWrapper: LanguageTypeDescriptor
		{
			internal Generator evt;
			/// <summary>
			/// A working copy of the 16-bit time code. Only the schedule wrappers that edit day,
			/// hour or minute load it in their constructors. It stays 0 elsewhere.
			/// </summary>
			internal UInt16 param2;
			[Browsable(false)]
			[ObjectID((int)edbResID.classification)]
			public Generator Event {get{return evt;}}
			/// <summary>
			/// Takes the application from the record, so localized lookups use the same context.
			/// </summary>
			internal GeneratorWrapper(Generator rec):base(rec.App)
			{
				evt = rec;
			}
			internal byte index {
				get {return evt.IndexOf;}
				set {evt.IndexOf=value; evt.Update();}
			}
			internal edbDiscreteState diState {
				// Only the low byte is compared, and the setter writes only 0 or 1.
				get {return evt.Param2==0?edbDiscreteState.Off:edbDiscreteState.On;}
				// Going through Param2_16 also sets Param3 to 0.
				set {evt.Param2_16=(UInt16)(value==edbDiscreteState.Off?0:1);evt.Update();}
			}
			internal edbSchedule interval {
				// The wrapper class was chosen from this value when MorphedObject was read. After
				// a change here, the wrapper keeps its old fields until MorphedObject is read
				// again.
				get {return  (edbSchedule)evt.IndexOf;}
				set {evt.IndexOf=(byte)value;evt.Update();}
			}
			internal byte day {
				get {return (byte)((param2>>11)&0x1F);}
				// Keeps bits 0–10 (mask 2047) and puts the 5-bit day in bits 11–15. A day of 40 is
				// stored as 40 & 31 = 8.
				set {value=(byte)(value & 31);param2 &= 2047;param2=(UInt16)(param2|(value<<11));evt.Param2_16 = param2;evt.Update();}
			}
			internal byte hour
			{
				get {return	(byte)((param2>>6)&0x1F);}
				// Mask 63551 clears bits 6–10. For example, code 6735 with hour set to 14 becomes
				// 6159 | 896 = 7055, and day 3 and minute 15 stay as they were.
				set {value=(byte)(value & 31);param2 &= 63551;param2=(UInt16)(param2|(value<<6));evt.Param2_16 = param2;evt.Update();}
			}
			internal byte minute
			{
				get {return  (byte)(param2&0x3F);}
				// Mask 65472 clears bits 0–5. A minute of 70 is stored as 70 & 63 = 6.
				set {value = (byte) (value & 63);param2 &=  65472;param2 |= value;evt.Param2_16 = param2;evt.Update();}
			}

			public override string ToString()
			{
				return evt.ToString();
			}


		}
		/// <summary>
		/// Used for intervals that have no time fields, so param2 is never loaded.
		/// </summary>
		public class WrapperSchedule : GeneratorWrapper
		{

			public WrapperSchedule(Generator rec):base(rec)
			{			}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval {get{return interval;}set{interval=value;}}
		}//class

		/// <summary>
		/// Used for Manual events when the application has no analyses section. The index picks a
		/// process stream.
		/// </summary>
		public class WrapperManualStream:GeneratorWrapper
		{
			internal WrapperManualStream (Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.passive_source)]
			[TypeConverter(typeof(ProcessStreamConverter))]
			public byte Index{get{return index;}set{index=value;}}
		}

		/// <summary>
		/// Used for Manual events when the application has an analyses section. The same index byte
		/// picks an analysis.
		/// </summary>
		public class WrapperManualAnalyses : GeneratorWrapper
		{
			internal WrapperManualAnalyses (Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.analysis_event)]
			[TypeConverter(typeof(AnalysisNameConverter))]
			public byte Index{get{return index;}set{index=value;}}
		}

		/// <summary>
		/// Serves both DIMomentary and DIPersistent. The state is stored in bit 0 of Param2.
		/// </summary>
		public class WrapperDI : GeneratorWrapper
		{
			internal WrapperDI (Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.di_name)]
			[TypeConverter(typeof(DINameConverter))]
			public byte Index{get{return index;}set{index=value;}}
			[ObjectID((int)edbResID.sense_to)]
			[TypeConverter(typeof(DIOStateNameConverter))]
			public edbDiscreteState State{get{return diState;}set{diState=value;}}
		}//class

		/// <summary>
		/// Output number and the state it is set to. The state goes through the shared diState
		/// property, which also sets Param3 to 0.
		/// </summary>
		public class WrapperDO : GeneratorWrapper
		{
			public WrapperDO(Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.do_name)]
			[TypeConverter(typeof(DONameConverter))]
			public byte Index{get{return index;}set{index=value;}}
			[ObjectID((int)edbResID.set_to)]
			[TypeConverter(typeof(DIOStateNameConverter))]
			public edbDiscreteState State{get{return diState;}set{diState=value;}}
		}

		/// <summary>
		/// The index selects the sensor whose cycle end triggers the event.
		/// </summary>
		public class WrapperSensorCycle:GeneratorWrapper
		{
			public WrapperSensorCycle(Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.sensor_name)]
			[TypeConverter(typeof(SensorNameConverter))]
			public byte Index{get{return index;}set{index=value;}}
		}//class

		/// <summary>
		/// Private, and reached only as the object returned by MorphedObject.
		/// </summary>
		private class WrapperAlarm:GeneratorWrapper
		{
			public WrapperAlarm(Generator rec):base(rec)
			{
			}
			[ObjectID((int)edbResID.alarm_name)]
			[TypeConverter(typeof(AlarmNameConverter))]
			public byte Index{get{return index;}set{index=value;}}
			/// <summary>
			/// Writes only the Param2 byte, so Param3, which holds the alarm mode, is left as it
			/// is.
			/// </summary>
			[ObjectID(35)]
			[TypeConverter(typeof(DIOStateNameConverter))]
			public edbDiscreteState State{get{return evt.Param2==0?edbDiscreteState.Off:edbDiscreteState.On;}set{evt.Param2=(Byte)(value==edbDiscreteState.Off?0:1);}}
			[ObjectID((int)edbResID.alarm_mode)]
			[TypeConverter(typeof(AlarmEventTypeConverter))]
			public edbAlarmEventMode Mode
			{
				get 
				{
					// Param3 0 gives Current and 1 gives Latch. Every other value, including 2,
					// reads as Both.
					switch (evt.Param3)
					{
						case (byte)edbAlarmCheck.State: return edbAlarmEventMode.Current;
						case (byte)edbAlarmCheck.Latch: return edbAlarmEventMode.Latch;
					}
					return edbAlarmEventMode.Both;
				}
				set
				{
					// A value outside the three named modes leaves Param3 unchanged.
					switch (value)
					{
						case edbAlarmEventMode.Current: evt.Param3 = (byte)edbAlarmCheck.State; break;
						case edbAlarmEventMode.Latch: evt.Param3 = (byte)edbAlarmCheck.Latch; break;
						case edbAlarmEventMode.Both: evt.Param3 = (byte)edbAlarmCheck.Both; break;
					}
				}
			}
		}//class

		/// <summary>
		/// Loads the packed time code from both parameter bytes, so day, hour and minute edits keep
		/// the other fields.
		/// </summary>
		public class WrapperScheduleAnnual : GeneratorWrapper
		{
			public WrapperScheduleAnnual(Generator rec):base(rec)
			{param2= (UInt16)(rec.Param2|(rec.Param3<<8));}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval{get{return interval;}set{interval=value;}}
			[ObjectID((int)edbResID.month)]
			public string Month{get{return Language.EnumGetValue( typeof(edbDeviceMonth), (byte)0, evt.App);}}
			[ObjectID(39)]
			[TypeConverter(typeof(DeviceDOMConverter))]
			public byte 	Day{get{return day;}set{day=value;}}
			[ObjectID((int)edbResID.hour)]
			public byte 	Hour{get{return hour;}set{hour=value;}}
			[ObjectID((int)edbResID.minute)]
			public byte 	Minute{get{return minute;}set{minute=value;}}
		}//class WrapperScheduleAnnual

		/// <summary>
		/// Monthly schedule. Day is a day of the month in bits 11–15 of the time code.
		/// </summary>
		public class WrapperScheduleDOM : GeneratorWrapper
		{
			public WrapperScheduleDOM(Generator rec):base(rec)
			{param2= (UInt16)(rec.Param2|(rec.Param3<<8));}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval{get{return interval;}set{interval=value; }}
			[ObjectID((int)edbResID.day)]
			[TypeConverter(typeof(DeviceDOMConverter))]
			public byte 	Day{get{return day;}set{day=value;}}
			[ObjectID((int)edbResID.hour)]
			public byte 	Hour{get{return hour;}set{hour=value;}}
			[ObjectID((int)edbResID.minute)]
			public byte 	Minute{get{return minute;}set{minute=value;}}
		}//class WrapperScheduleDOM

		/// <summary>
		/// Weekly schedule. The same day bits are shown through a day-of-week converter.
		/// </summary>
		public class WrapperScheduleDOW : GeneratorWrapper
		{
			public WrapperScheduleDOW(Generator rec):base(rec)
			{param2= (UInt16)(rec.Param2|(rec.Param3<<8));}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval{get{return interval;}set{interval=value;}}
			[ObjectID((int)edbResID.day)]
			[TypeConverter(typeof(DeviceDOWConverter))]
			public byte 	Day{get{return day;}set{day=value;}}
			[ObjectID((int)edbResID.hour)]
			public byte 	Hour{get{return hour;}set{hour=value;}}
			[ObjectID((int)edbResID.minute)]
			public byte 	Minute{get{return minute;}set{minute=value;}}
		}//class WrapperScheduleDOW

		/// <summary>
		/// Daily schedule. Only hour and minute are edited, so the day bits stay as loaded.
		/// </summary>
		public class WrapperScheduleDay : GeneratorWrapper
		{
			public WrapperScheduleDay(Generator rec):base(rec){
			param2= (UInt16)(rec.Param2|(rec.Param3<<8));}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval{get{return interval;}set{interval=value;}}
			[ObjectID((int)edbResID.hour)]
			public byte 	Hour{get{return hour;}set{hour=value;}}
			[ObjectID((int)edbResID.minute)]
			public byte 	Minute{get{return minute;}set{minute=value;}}
		}//class WrapperScheduleDay

		/// <summary>
		/// Hourly schedule. Only the minute bits are edited.
		/// </summary>
		public class WrapperScheduleHour : GeneratorWrapper
		{
			public WrapperScheduleHour(Generator rec):base(rec)
			{param2= (UInt16)(rec.Param2|(rec.Param3<<8));}
			[ObjectID((int)edbResID.scheduling)]
			[TypeConverter(typeof(DeviceScheduleConverter))]
			public edbSchedule Interval{get{return interval;}set{interval=value;}}
			[ObjectID((int)edbResID.minute)]
			public byte 	Minute{get{return minute;}set{minute=value;}}
		}//class WrapperScheduleHour
		#endregion
		//
		#region Types
		public interface ITrap : IDeviceObject
		{
			/// <summary>
			/// The trap classes store this as their first serialized byte.
			/// </summary>
			byte EventIndex { get; set; }
			byte Secondary { get; set; }
		}

		/// <summary>
		/// Stored in Generator.Param3 for alarm events. WrapperAlarm converts it to and from
		/// edbAlarmEventMode.
		/// </summary>
		public enum edbAlarmCheck : byte
		{
			State = 0,
			Latch = 1,
			Both = 2,
		}

		/// <summary>
		/// Values up to 10 are real kinds. Invalid must stay the largest, because ToClass and
		/// Generator.Validate clamp to it.
		/// </summary>
		public enum edbClassification : byte
		{
			Continuous = 0,
			Manual = 1,
			DIMomentary = 2,
			DIPersistent = 3,
			Alarm = 4,
			Interval = 5,
			EndOfAnalysis = 6,
			EndOfCalibration = 7,
			Startup = 8,
			DOPersistent = 9,
			EndOfSensorCycle = 10,
			Invalid = 11,
		}

		/// <summary>
		/// Result of ConvertToGeneralType.
		/// </summary>
		public enum edbGeneralType : int
		{
			Momentary = 0,
			Persistent = 1,
		}

		/// <summary>
		/// Same names and values as the first 19 members of edbSchedule.
		/// </summary>
		public enum edbInterval : byte
		{
			At_1_Second = 0,
			At_2_Seconds = 1,
			At_3_Seconds = 2,
			At_4_Seconds = 3,
			At_5_Seconds = 4,
			At_10_Seconds = 5,
			At_15_Seconds = 6,
			At_20_Seconds = 7,
			At_30_Seconds = 8,
			At_1_Minute = 9,
			At_2_Minutes = 10,
			At_3_Minutes = 11,
			At_4_Minutes = 12,
			At_5_Minutes = 13,
			At_6_Minutes = 14,
			At_10_Minutes = 15,
			At_15_Minutes = 16,
			At_20_Minutes = 17,
			At_30_Minutes = 18,
		}

		/// <summary>
		/// Values 0–18 are fixed intervals with no time code. Hourly through Yearly use the packed
		/// day, hour and minute word.
		/// </summary>
		public enum edbSchedule : byte
		{
			At_1_Second = 0,
			At_2_Seconds = 1,
			At_3_Seconds = 2,
			At_4_Seconds = 3,
			At_5_Seconds = 4,
			At_10_Seconds = 5,
			At_15_Seconds = 6,
			At_20_Seconds = 7,
			At_30_Seconds = 8,
			At_1_Minute = 9,
			At_2_Minutes = 10,
			At_3_Minutes = 11,
			At_4_Minutes = 12,
			At_5_Minutes = 13,
			At_6_Minutes = 14,
			At_10_Minutes = 15,
			At_15_Minutes = 16,
			At_20_Minutes = 17,
			At_30_Minutes = 18,
			Hourly = 19,
			Daily = 20,
			Weekly = 21,
			Monthly = 22,
			Yearly = 23,
			EverySample = 24,
			EverySystemTick = 25,
			/// <summary>
			/// 26 is the ceiling that TrapAndInterval.Validate clamps to.
			/// </summary>
			Invalid = 26,
		}
		#endregion
	}
}
