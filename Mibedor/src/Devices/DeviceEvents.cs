/*
 * Defines the byte-coded event classifications and schedule codes shared with the firmware. It
 * also holds the serialized event traps, which pair an event index with an optional second byte,
 * and the four-byte event Generator with its editing wrappers. Assigning a Generator's Event goes
 * through _setClassification, which resets its index and two parameter bytes to per-class
 * defaults. MorphedObject returns a new wrapper chosen by classification, and for Interval also by
 * schedule; the wrappers then edit the generator's bytes. For schedules the two parameter bytes
 * form one 16-bit code packing minute, hour and day, which SchedulingInfo decodes for display and
 * the wrapper properties rewrite when edited.
 */
using System;
using System.ComponentModel;
using Mibedor.Devices.Utilities;
namespace Mibedor.Devices
{
	/// <summary>
	/// Container grouping the event enums, traps, generator and wrappers; it holds no state of its
	/// own.
	/// </summary>
	public sealed class DeviceEvents
	{
	//--- API ------------------------------
		// This enum is directly correlated to
		// values handled by the firmware.
		// any change made to this enum will have
		// a direct effect on the behavior of device!
		public enum edbClassification : byte
		{
			/// <summary>
			/// Members count up from 0, so Invalid is 12; ToClass and Generator.Validate turn any
			/// byte above 12 into Invalid, and reordering members changes the byte each one stores.
			/// </summary>
			Continuous = 0,
			Manual,
			DIMomentary,
			DIPersistent,
			Alarm,
			Interval,
			EndOfAnalysis,
			EndOfCalibration,
			Startup,
			DOPersistent,
			SensorUpdate,
			DOMomentary,
			Invalid
		};

		public enum edbGeneralType
                {
                    Momentary,
                    Persistent
                };

		/// <summary>
		/// Maps each classification to momentary or persistent. Classifications without a case,
		/// DOMomentary and Invalid among them, fall to the default and come back Persistent.
		/// </summary>
		public static edbGeneralType ConvertToGeneralType(edbClassification cs)
		{
			switch (cs)
			{
				case edbClassification.Continuous:	
					return edbGeneralType.Persistent;

				case edbClassification.Manual:		
					return edbGeneralType.Momentary;

				case edbClassification.DIMomentary:	
					return edbGeneralType.Momentary;

				case edbClassification.DIPersistent:	
					return edbGeneralType.Persistent;

				case edbClassification.Alarm:		
					return edbGeneralType.Persistent;

				case edbClassification.Interval:	
					return edbGeneralType.Momentary;

				case edbClassification.EndOfAnalysis:	
					return edbGeneralType.Momentary;

				case edbClassification.EndOfCalibration:
					return edbGeneralType.Momentary;

				case edbClassification.DOPersistent:
					return edbGeneralType.Persistent;

				case edbClassification.SensorUpdate:
					return edbGeneralType.Momentary;

				case edbClassification.Startup:
					return edbGeneralType.Momentary;

				default:
					return edbGeneralType.Persistent;
			}
		}

		public enum edbAlarmCheck : byte
		{
			State = 0,
			Latch,
			Both
		}

		
		/// <summary>
		/// Its 19 members (0 to 18) are the same names and values as the first 19 members of
		/// edbSchedule, so a byte below 19 means the same period in both.
		/// </summary>
		public enum edbInterval : byte
		{
			At_1_Second = 0,
			At_2_Seconds,
			At_3_Seconds,
			At_4_Seconds,
			At_5_Seconds,
			At_10_Seconds,
			At_15_Seconds,
			At_20_Seconds,
			At_30_Seconds,
			At_1_Minute,
			At_2_Minutes,
			At_3_Minutes,
			At_4_Minutes,
			At_5_Minutes,
			At_6_Minutes,			
			At_10_Minutes,
			At_15_Minutes,
			At_20_Minutes,
			At_30_Minutes
		}

		/// <summary>
		/// Stored in Generator.IndexOf for Interval events. Values 0 to 18 are fixed periods, 19 to
		/// 23 (Hourly to Yearly) also use the packed time in Param2_16, and Invalid is 26, the cap
		/// that TrapAndInterval.Validate applies.
		/// </summary>
		public enum edbSchedule : byte
		{ 
			At_1_Second = 0,
			At_2_Seconds,
			At_3_Seconds,
			At_4_Seconds,
			At_5_Seconds,
			At_10_Seconds,
			At_15_Seconds,
			At_20_Seconds,
			At_30_Seconds,
			At_1_Minute,
			At_2_Minutes,
			At_3_Minutes,
			At_4_Minutes,
			At_5_Minutes,
			At_6_Minutes,			
			At_10_Minutes,
			At_15_Minutes,
			At_20_Minutes,
			At_30_Minutes,
			Hourly,
			Daily,
			Weekly,
			Monthly,
			Yearly,
			EverySample,
			EverySystemTick,
			Invalid
		}

		/// <summary>
		/// Converts a raw byte to a classification by clamping: 5 gives Interval, while 12 and 200
		/// both give Invalid, so the cast never yields an undefined member.
		/// </summary>
		public static edbClassification ToClass(byte b)
		{
			byte by = b < (byte)edbClassification.Invalid ? b :  (byte)edbClassification.Invalid;
			return (edbClassification)by; 
		}

	//--- TrapAndRuncount --------------------------------------
		public class baseTrap : DeviceObject
		{
			/// <summary>
			/// Event index byte exposed under the EventIndex object ID; 255 is both its starting
			/// value and the value Invalidate restores.
			/// </summary>
			[ObjectID( (int)edbDeviceObject.EventIndex)]
			public byte EventIndex
			{
				get
				{
					return eventIndex;
				}
				set
				{
					eventIndex = value;
				}
			}

			#region ** Fields
			/// <summary>
			/// Optional generator describing the event; when set, ToString shows its text instead
			/// of the raw index number.
			/// </summary>
			protected ISystemEvent target = null;
			protected byte eventIndex = 255;
            #endregion

			public baseTrap(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
			{
			}

			#region ** Properties
			public ISystemEvent EventFlagGenerator
			{
				get { return target; }
				// Null clears the generator; otherwise the result of value.Clone(value.Parent, 0,
				// -1) is stored, and the as-cast gives null if that result is not an ISystemEvent.
				set { target = (value == null) ? null : value.Clone(value.Parent, 0, -1) as ISystemEvent; }
			}

			public ISystemEvent CreateNewGenerator()
			{
				// Asks the application's monitored-events section for a compatible generator and
				// makes it the current target, replacing any earlier one.
				IMonitoredEvents mEvents = App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
				target = mEvents.CreateCompatible();
				return target;
			}

			public override string ToString()
			{
				return (target != null) ? target.ToString() : eventIndex.ToString();
			}

			/// <summary>
			/// Restores the unset state, index 255 and no generator, before the base object's own
			/// invalidation runs.
			/// </summary>
			public override void Invalidate()
			{
				eventIndex = 255;
				target = null;
				base.Invalidate();
			}

			public override void Validate()
			{
				base.Validate();
			}
			#endregion
		}

		/// <summary>
		/// Two-byte trap: the event index followed by one secondary byte.
		/// </summary>
		public class TrapAndRuncount : baseTrap, IEventTrap
		{
			/// <summary>
			/// Two bytes, matching what Read consumes, what Write emits and the 16 returned by
			/// BitSize.
			/// </summary>
			internal const int Sz = 2;

			#region ** Fields
			private byte secondayInfo;
			#endregion

			#region ** Properties
			public byte Secondary
			{
				get
				{
					return secondayInfo;
				}
				set
				{
					secondayInfo = value;
				}
			}

			/// <summary>
			/// Alias of Secondary: both properties read and write the same byte.
			/// </summary>
			public byte RunCount
			{
				get
				{
					return secondayInfo;
				}
				set
				{
					secondayInfo = value;
				}
			}
			#endregion

			public TrapAndRuncount(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
			{
			}

			public override void Validate()
			{
				// The secondary byte is a run count, so every byte value is kept; the 0..26 limit
				// belongs to the schedule of TrapAndInterval.
				base.Validate();
			}

			/// <summary>
			/// Stream order is event index first, then the secondary byte; Write uses the same
			/// order.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				eventIndex = Serialization.ReadByte(stream);
				secondayInfo = Serialization.ReadByte(stream);
				Validate();
			}

			public override void Write(System.IO.Stream stream)
			{
				// Validate runs before the bytes go out, so whatever the Validate chain enforces
				// also holds for the written data.
				Validate();
				Serialization.Write(eventIndex, stream);
				Serialization.Write(secondayInfo, stream);
			}

			/// <summary>
			/// Reported as Complex with 16 bits, while the one-byte TrapOnly reports Byte and 8
			/// bits.
			/// </summary>
			public override Mibedor.Devices.edbDataTypeCode DataType
			{
				get
				{
					return Mibedor.Devices.edbDataTypeCode.Complex;
				}
			}
			public override int BitSize
			{
				get
				{
					return 16;
				}
			}
		}
		
		/// <summary>
		/// Same two-byte layout as TrapAndRuncount, but Validate caps the secondary byte.
		/// </summary>
		public class TrapAndInterval : baseTrap, IEventTrap
		{
			public const int Sz = 2;
			#region ** Fields
			private byte secondayInfo;
			#endregion

			#region ** Properties
			public byte Secondary
			{
				get
				{
					return secondayInfo;
				}
				set
				{
					secondayInfo = value;
				}
			}
			#endregion

			public TrapAndInterval(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
			{
			}

			public override void Validate()
			{
				// 26 is the byte value of edbSchedule.Invalid, so a secondary byte such as 40
				// becomes 26; both Read and Write pass through this check.
				if (secondayInfo > 26) secondayInfo = 26;
				base.Validate();				
			}

			public override void Read(System.IO.Stream stream)
			{
				eventIndex = Serialization.ReadByte(stream);
				secondayInfo = Serialization.ReadByte(stream);
				Validate();
			}

			public override void Write(System.IO.Stream stream)
			{
				Validate();
                Serialization.Write(eventIndex, stream);
                Serialization.Write(secondayInfo, stream);
			}

			public override Mibedor.Devices.edbDataTypeCode DataType
			{
				get
				{
					return Mibedor.Devices.edbDataTypeCode.Complex;
				}
			}
			public override int BitSize
			{
				get
				{
					return 16;
				}
			}
		}

		/// <summary>
		/// One-byte trap that carries only the event index.
		/// </summary>
		public class TrapOnly : baseTrap, IEventTrap
		{
			public const int Sz = 1;
			/// <summary>
			/// There is no secondary byte here: reads always give 0 and assignments are ignored.
			/// </summary>
			public byte Secondary
			{
				get
				{
					return 0;
				}
				set
				{
				}
			}

			public TrapOnly(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
			{
			}

			/// <summary>
			/// Unlike the two-byte traps, Read and Write do not call Validate and move exactly one
			/// byte.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				eventIndex = Serialization.ReadByte(stream);
			}

			public override void Write(System.IO.Stream stream)
			{
				Serialization.Write(eventIndex, stream);
			}

			public override Mibedor.Devices.edbDataTypeCode DataType
			{
				get
				{
					return Mibedor.Devices.edbDataTypeCode.Byte;
				}
			}
			public override int BitSize
			{
				get
				{
					return 8;
				}
			}

		}

		public class Generator : DeviceObject, ISystemEvent, IDeviceMorph
	    {
			/// <summary>
			/// Four bytes: classification, index, and the two parameter bytes.
			/// </summary>
			internal const int Sz = 4;

			#region ** Fields
			private DTEnum<edbClassification> classification;
			private DTByte indexOf;
			private DTByte param2;
            private DTByte param3;
			#endregion

			/// <summary>
			/// Rebuilt by eventInfo on every read, so the text follows the current bytes and the
			/// application's current setup.
			/// </summary>
			public override string ObjectName
			{
				get
				{
					return eventInfo(this);
				}
			}

			public override void Validate()
			{
				// Only values above 12 are replaced; 12 is already Invalid.
				if ((byte)classification.Value > (byte)edbClassification.Invalid) classification.Value = edbClassification.Invalid;
				base.Validate();
			}

			/// <summary>
			/// Marks the generator unused, Invalid with 255 in the other three bytes, by writing
			/// the fields directly rather than through _setClassification.
			/// </summary>
			public override void Invalidate()
			{
				classification.Value = edbClassification.Invalid;
                indexOf.Value = 255;
                param2.Value = 255;
                param3.Value = 255;
			}

			#region ** Properties
			[ObjectID((int) edbDeviceObject.ClassEvent)]
			public edbClassification Event
			{
				get
				{
					return classification.Value;
				}
				set
				{
					// Goes through _setClassification, so assigning a different classification
					// resets IndexOf and both parameters to that class's defaults, while assigning
					// the current one leaves them untouched.
					_setClassification(this, value); 
				}
			}
			
			public byte IndexOf
			{
				get
				{
					return indexOf.Value;
				}
				set
				{
					indexOf.Value = value;
				}
			}

			/// <summary>
			/// Combines the two parameter bytes with param2 as the low byte. For example, writing
			/// 0x1234 stores param2 = 0x34 and param3 = 0x12, and reading returns 0x1234.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			public ushort Param2_16
			{
				get
				{
                    return (ushort)((param3.Value << 8) | param2.Value);
				}
				set
				{
					param2.Value = (byte)value;
					param3.Value = (byte)(value >> 8);
				}
			}
            [System.ComponentModel.Browsable(false)]
			public byte Param2
			{
				get
				{
					return param2.Value;
				}
				set
				{
					param2.Value = value;
				}
			}

            [System.ComponentModel.Browsable(false)]
			public byte Param3
			{
				get
				{
					return param3.Value;
				}
				set
				{
					param3.Value = value;
				}
			}

			#endregion

			public Generator(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
				: base(pIObj, objId, ofs, idx, fi)
			{
				// _setClassification does nothing when the value is unchanged. Setting Continuous
				// first makes the call with Invalid take its default branch, which puts 255 into
				// the index and both parameters.
				classification.Value = edbClassification.Continuous;
				_setClassification(this, edbClassification.Invalid);
			}

			#region ** Overides
			public override string ToString()
			{
				return ObjectName;
			}

			/// <summary>
			/// Equality follows _equals, which compares the classification and the bytes that class
			/// uses; a non-Generator argument becomes null there and gives false.
			/// </summary>
			public override bool Equals(object obj)
			{
				return _equals(this, obj as Generator);
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
			#endregion

			#region ** Object Morph
			// This property morphs the internal configuration to a more intelligible one that pertains "exclusively the currently defined classification"
			public object MorphedObject
			{
				get
				{
					// Each read builds a new wrapper around this generator. Continuous,
					// EndOfAnalysis, EndOfCalibration, Startup and Invalid have no wrapper and
					// yield null.
					switch (classification.Value)
					{
						case edbClassification.Manual:
							// Manual picks the analysis wrapper when the application has an
							// analyses section, otherwise the stream wrapper; both edit IndexOf.
							if(App[SectionCode.Setup_Analyses] != null)
								return new WrapperManualAnalyses(this);
							return new WrapperManualStream(this);
							
						case edbClassification.DIPersistent:	return new WrapperDI(this);
						case edbClassification.DOPersistent:	return new WrapperDO(this);
						case edbClassification.DIMomentary:		return new WrapperDI(this);
						case edbClassification.DOMomentary:   return new WrapperDO(this);
						case edbClassification.Alarm:			return new WrapperAlarm(this);
						case edbClassification.SensorUpdate:	return new WrapperSensorCycle(this);

						case edbClassification.Interval:
							// For Interval the index byte is read as an edbSchedule. The five
							// calendar schedules get wrappers exposing the time fields they use;
							// every other code, fixed periods included, gets the plain interval
							// wrapper.
							switch((edbSchedule)indexOf.Value)
							{
								case edbSchedule.Monthly: return new WrapperScheduleDOM(this);
								case edbSchedule.Weekly:  return new WrapperScheduleDOW(this);
								case edbSchedule.Daily:   return new WrapperScheduleDay(this);
								case edbSchedule.Hourly:  return new WrapperScheduleHour(this);
								case edbSchedule.Yearly: return new WrapperScheduleAnnual(this);
								default: return new WrapperSchedule(this);
							}
					}
					return null;
				}
			}

			// Sets the classification
			
			private static void _setClassification(Generator rec, edbClassification cls)
			{
				// Nothing happens when the class is unchanged, so re-assigning the same value
				// keeps the configured index and parameters.
				if (rec.classification.Value != cls)
				{
					rec.classification.Value = cls;
					switch (cls)
					{
						case edbClassification.Continuous:
						case edbClassification.Manual:		
						case edbClassification.EndOfAnalysis: 
						case edbClassification.EndOfCalibration:
						case edbClassification.Startup:
						case edbClassification.SensorUpdate:
							// These classes use no parameters: index 0 and both parameter bytes
							// 255.
							rec.indexOf.Value = 0;
                            rec.param2.Value = 255;
                            rec.param3.Value = 255;
							break;

						// Discrete, alarm and output classes start at index 0 with param2 = 0 and
						// param3 = 255.
						case edbClassification.DIMomentary:									
                            rec.indexOf.Value = 0;
							rec.param2.Value = 0;
							rec.param3.Value = 255;
							break;

						case edbClassification.DIPersistent:								
                            rec.indexOf.Value = 0;
							rec.param2.Value = 0;
							rec.param3.Value = 255;
							break;

						 case edbClassification.Alarm:			
							rec.indexOf.Value = 0;					
							rec.param2.Value = 0;
							rec.param3.Value = 255;
							break;

						// Interval starts at schedule code 0 (At_1_Second) with packed time code
						// 0.
						case edbClassification.Interval:
							rec.indexOf.Value = 0;
							rec.param2.Value = 0;
							rec.param3.Value = 0;
							break;

						case edbClassification.DOPersistent:
                            rec.indexOf.Value = 0;
							rec.param2.Value = 0;
							rec.param3.Value = 255;
							break;

						case edbClassification.DOMomentary:
							rec.indexOf.Value = 0;
							rec.param2.Value = 0;
							rec.param3.Value = 255;
							break;

						// Any unlisted value, Invalid included, is stored as Invalid with 255 in
						// every other byte.
						default:
                            rec.classification.Value = edbClassification.Invalid;
                            rec.indexOf.Value = 255;
                            rec.param2.Value = 255;
                            rec.param3.Value = 255;
							break;
					}
				}
			}

            /// <summary>
            /// Returns false when either side is null or the classifications differ. Manual
            /// compares only the index, and the five listed classes compare the index and both
            /// parameter bytes. Every other class, DOMomentary included, counts as equal on
            /// classification alone.
            /// </summary>
            private static bool _equals(Generator r1, Generator r2)
            {
                if (r1 != null && r2 != null && r1.classification.Value == r2.classification.Value)
                {
                    switch (r1.classification.Value)
                    {
                        case edbClassification.Manual:
                            return (r1.indexOf.Value == r2.indexOf.Value);
                        

                        case edbClassification.DIMomentary:
                        case edbClassification.DIPersistent:							
                        case edbClassification.Alarm:				
                        case edbClassification.Interval:
                        case edbClassification.DOPersistent:	
                            if (r1.indexOf.Value == r2.indexOf.Value)
                                if (r1.param2.Value == r2.param2.Value)
                                    if (r1.param3.Value == r2.param3.Value)
                                        return true;
                            break;
                        default: return true;
                    }
                }

                return false;
            }

			private static string eventInfo(Generator gen)
			{
				// Localized classification name, which is the fallback text and the prefix of most
				// results below.
				string str = Mibedor.Devices.Language.EnumGetValue(typeof(edbClassification), gen.Event, gen.App);

				try
				{
					switch (gen.Event)
					{
						case edbClassification.Continuous:
							return str;
       

						case edbClassification.Manual:
							// Manual resolves indexOf to a product stream; without an application
							// or a stream the bare name is returned.
							IProductStream s = (gen.App != null) ? gen.App.GetStream(gen.indexOf.Value) : null;
							return (s != null) ? String.Format("{0}, {1}", str, s.ObjectName) : str;
        

						case edbClassification.DIMomentary:
							IDiscreteIns discrIns = (gen.App != null) ? gen.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns : null;
							IDiscreteIn discrin = (discrIns != null) ? discrIns.DiscreteInputs[gen.indexOf.Value] : null;
							// A resolved input shows its name in parentheses; otherwise the index
							// is shown 1-based, so index 0 appears as "#1".
							str = (discrin != null) ? String.Format("{0}({1})", str, discrin.ObjectName) : String.Format("{0}#{1}", str, gen.indexOf.Value+1);
							// Only bit 0 of param2 selects the sense-mode text, so param2 = 3
							// reads the same as 1.
							return String.Format("{0} {1} {2}", str, Mibedor.Devices.Language.Name((int)edbDeviceObject.EnumAlarmStart, gen.App), Mibedor.Devices.Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value & 1), gen.App));
        

						case edbClassification.DIPersistent:						
							IDiscreteIns discrInss = (gen.App != null) ? gen.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns : null;
							IDiscreteIn discrins = (discrInss != null) ? discrInss.DiscreteInputs[gen.indexOf.Value] : null;
							str = (discrins != null) ? String.Format("{0}({1})", str, discrins.ObjectName) : String.Format("{0}#{1}", str, gen.indexOf.Value+1);
							return String.Format("{0} = {1}", str,  Mibedor.Devices.Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value & 1), gen.App));

						case edbClassification.DOPersistent:          
							IDiscreteOuts discrOuts = (gen.App != null) ? gen.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts : null;
							// Outputs are looked up through GetAbsItem rather than through an
							// indexer.
							IDiscreteOut discrout = (discrOuts != null) ? discrOuts.DiscreteOutputs.GetAbsItem(gen.indexOf.Value) : null;
							str = (discrout != null) ? String.Format("{0}({1})", str, discrout.ObjectName) : String.Format("{0}#{1}", str, gen.indexOf.Value+1);
						 	return String.Format("{0} = {1}", str,  Mibedor.Devices.Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value & 1), gen.App));					


						case edbClassification.Alarm:							
							IAlarms alarms = (gen.App != null) ? gen.App[SectionCode.Setup_Alarms] as IAlarms : null;
							// Alarms show their own ToString text in parentheses, not an object
							// name.
							IAlarm alarm = (alarms != null) ? alarms.AlarmSetups[gen.indexOf.Value] : null;
							str = (alarm != null) ? String.Format("{0}({1})", str, alarm.ToString()) : String.Format("{0}#{1}", str, gen.indexOf.Value+1);
							return String.Format("{0} = {1}", str,  Mibedor.Devices.Language.EnumGetValue(typeof(edbAlarmSenseMode), (byte)(gen.param2.Value & 1), gen.App));
       

						case edbClassification.EndOfAnalysis:				
							return str;
       

						case edbClassification.EndOfCalibration:
							return str;
        

						case edbClassification.SensorUpdate:
							IAcanthaIOCards cards = (gen.App != null) ? gen.App[SectionCode.Setup_IOChannels] as IAcanthaIOCards : null;
							IAcanthaIOChannelCfg card = (cards != null) ? cards.Sensors[gen.indexOf.Value] : null;
							str = (card != null) ? String.Format("{0}({1})", str, card.Name) : String.Format("{0}#{1}", str, gen.indexOf.Value+1);
							return str;							


						case edbClassification.Interval:
							// Interval appends SchedulingInfo, passing the index byte as the
							// schedule code and both parameter bytes as the packed time.
							return str + " " + SchedulingInfo((edbSchedule)gen.indexOf.Value, gen.Param2_16, gen.App);							
						       

						case edbClassification.Startup:
							return str;

						// A classification without its own case gets the generic invalid-generator
						// name instead of the classification text.
						default:
							return Language.Name((int)edbDeviceObject.InvalidEventGen, gen.App);
					}
				}
				catch 
				{
					// Any exception from the lookups above ends up here, combined with whatever
					// str held at that moment.
					return String.Format("{0} : Exception Error", str);
				}
			}
			#endregion

            /// <summary>
            /// Formats a schedule code together with a packed 16-bit time. Fixed periods,
            /// EverySample and EverySystemTick return only the schedule name.
            /// </summary>
            public static string SchedulingInfo(edbSchedule sch, ushort code, IDeviceApplication iApp)
            {
                string str = Language.EnumGetValue(typeof(edbSchedule), sch, iApp);

                if (sch == edbSchedule.EverySystemTick) return str;
                else if (sch == edbSchedule.EverySample) return str;
                else if (sch <= edbSchedule.At_30_Minutes) return str;
                else
                {
                    // Packed layout: bits 0-5 hold the minute, bits 6-10 the hour and bits 11-15
                    // the day. For example, code 7070 gives minute 30, hour 14 and day 3, so Daily
                    // reads "<name> @ 14:30".
                    byte min = (byte)(code & 0x3F);
                    byte hr = (byte)((code >> 6) & 0x1F);
                    byte day = (byte)((code >> 11) & 0x1F);

                    switch (sch)
                    {
                        case edbSchedule.Hourly: return String.Format("{0} @ {1}:{2:D2}", str, Mibedor.Devices.Language.Name((int)edbDeviceObject.timeAnyHour, iApp), min);
                        case edbSchedule.Daily: return String.Format("{0} @ {1}:{2:D2}", str, hr, min);
                        case edbSchedule.Weekly: return String.Format("{0}, {1} @ {2}:{3:D2}", str, _enumDow(day, iApp), hr, min);
                        case edbSchedule.Monthly: return String.Format("{0}, {1} @ {2}:{3:D2}", str, _enumDom(day, iApp), hr, min);
                        // Yearly always shows the first edbDeviceMonth entry as its month; only
                        // the day, hour and minute come from the code.
                        case edbSchedule.Yearly: return String.Format("{0}, {1} {2} @ {3}:{4:D2}", str, Language.EnumGetValue(typeof(edbDeviceMonth), (byte) 0, iApp), _enumDom(day, iApp), hr, min);
                    }

                    // Reached by codes above Yearly other than EverySample and EverySystemTick,
                    // such as Invalid.
                    return Language.Name((int)edbDeviceObject.InvalidEventGen);
                }
            }
			private static string _enumDow(byte day, IDeviceApplication iApp)
			{
				return Language.EnumGetValue(typeof(edbDeviceDayOfWeek), day, iApp);
			}
			private static string _enumDom(byte day, IDeviceApplication iApp)
			{
				// The stored day is 1-based, so 1 is subtracted to get the enum position; a stored
				// 0 also maps to position 0.
				return Language.EnumGetValue(typeof(edbDeviceDayOfMonth), (byte)(day > 0 ? day - 1 : 0), iApp);
			}
	    }

		/// <summary>
		/// Base of the editing wrappers: it holds the generator and a local copy of the packed time
		/// code, which the schedule wrappers load in their constructors.
		/// </summary>
		public class GeneratorWrapper
		{
			internal Generator evt;
            /// <summary>
            /// Stays 0 in wrappers whose constructor does not load it. The day, hour and minute
            /// setters rebuild the whole 16-bit code from this copy and write it to the generator.
            /// </summary>
            internal ushort param2;

			[System.ComponentModel.Browsable(false)]		
            [ObjectID((int)edbDeviceObject.ClassEvent)]
			public Generator Event { get { return evt; } }

			internal GeneratorWrapper(Generator rec)
			{
				evt = rec;
			}

			internal byte index
			{
				get { return evt.IndexOf; }
				set 
				{
					evt.IndexOf = value;
					// Each internal setter in this class calls Update after changing the
					// generator.
					evt.Update();
				}
			}

			internal edbDiscreteState diState
			{
				// Any nonzero param2 reads as On.
				get { return (evt.Param2 == 0) ? edbDiscreteState.Off : edbDiscreteState.On; }
				set 
				{
					// Writing through Param2_16 sets param2 to 0 or 1 and also clears param3.
					evt.Param2_16 = (value == edbDiscreteState.Off) ? (ushort) 0 : (ushort) 1;
					evt.Update();
				}
			}

			internal edbSchedule interval
			{
				get { return (edbSchedule)evt.IndexOf; }
				set 
				{
					evt.IndexOf = (byte)value;
					evt.Update();
				}
			}
			internal byte day
			{
				get 
				{ 
					// The day is stored one higher than shown: a stored 3 reads as 2, and a stored
					// 0 also reads as 0.
					byte val = (byte)((param2 >> 11) & 0x1F);
					if (val > 0) val--;
					return val;
				}
				set 
				{
					// For example, setting day 2 stores 3 in bits 11-15, and the mask 2047 keeps
					// the hour and minute in bits 0-10 unchanged.
					value &= 0x1F;
					value++;
					param2 &= 2047;
					param2 |= (ushort)(value << 11);
					evt.Param2_16 = param2;
					evt.Update();
				}
			}
			internal byte hour
			{
				get { return (byte)((param2 >> 6) & 0x1F); }
				set 
				{
					value &= 0x1F;
					// 63551 is 0xF83F, which clears bits 6-10 before the new hour goes there; the
					// 0x1F mask drops any bits of the hour above 31.
					param2 &= 63551;
					param2 |= (ushort)(value << 6);
					evt.Param2_16 = param2;
					evt.Update();
				}
			}
			internal byte minute
			{
				get { return (byte)(param2 & 0x3F); }
				set 
				{
					value &= 0x3F;
					// 65472 is 0xFFC0, which clears bits 0-5 for the minute; minute values are
					// masked to 0-63.
					param2 &= 65472;
					param2 |= (byte)value;
					evt.Param2_16 = param2;
					evt.Update();					
				}
			}
			public override string ToString()
			{
				return evt.ToString() ;
			}
		}

		/// <summary>
		/// Wrapper for schedules without a time of day; only the schedule code can be edited.
		/// </summary>
		public class WrapperSchedule : GeneratorWrapper
		{
			public WrapperSchedule(Generator rec)
				: base(rec)
			{
			}
			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }

		}

		public class WrapperManualStream : GeneratorWrapper
		{
			internal WrapperManualStream(Generator rec)
				: base(rec)
			{
			}
			[ObjectID((int) edbDeviceObject.EvGenManual)]
            [TypeConverter(typeof(TypeConverters.ProcessStreamConverter))]
			public byte IndexOfStream { get { return index; } set { index = value; } }			
		}

		public class WrapperManualAnalyses : GeneratorWrapper
		{
			internal WrapperManualAnalyses(Generator rec)
				: base(rec)
			{
			}
			[ObjectID((int)edbDeviceObject.EvGenManual2)]
            [TypeConverter(typeof(TypeConverters.AnalysisNameConverter))]
			public byte IndexOfAnalysis { get { return index; } set { index = value; } }			
		}

		public class WrapperDI : GeneratorWrapper
		{
			internal WrapperDI(Generator rec)
				: base(rec)
			{
			}
			[ObjectID((int) edbDeviceObject.EvGenDIReserved)]
			[TypeConverter(typeof(TypeConverters.DINameConverter))]
			public byte Index { get { return index; } set { index = value; } }

			[ObjectID((int) edbDeviceObject.EvGenDI)]
			[TypeConverter(typeof(TypeConverters.DIOStateNameConverter))]
			public edbDiscreteState State { get { return diState; } set { diState = value; } }
	    }

		public class WrapperDO : GeneratorWrapper
		{
			public WrapperDO(Generator rec)
				: base(rec)
			{
			}
			[ObjectID((int)edbDeviceObject.EvGenDOReserved)]
			[TypeConverter(typeof(TypeConverters.DONameConverter))]
			public byte Index { get { return index; } set { index = value; } }

			[ObjectID((int)edbDeviceObject.EvGenDO)]
			[TypeConverter(typeof(TypeConverters.DIOStateNameConverter))]
			public edbDiscreteState State { get { return diState; } set { diState = value; } }
		}

		public class WrapperSensorCycle : GeneratorWrapper
		{
			public WrapperSensorCycle(Generator rec) : base(rec)
			{
			}
			[ObjectID((int)edbDeviceObject.EvGenSensor)]
			[TypeConverter(typeof(TypeConverters.SensorNameConverter))]
			public byte Index { get { return index; } set { index = value; } }

			/// <summary>
			/// Replaces both parameter bytes with the given 16-bit value, bypassing the wrapper's
			/// local copy.
			/// </summary>
			public void SetRouting(ushort routing)
			{
				evt.Param2_16 = routing;
			}
		}

		public class WrapperAlarm : GeneratorWrapper
		{
			public WrapperAlarm(Generator rec)
				: base(rec)
			{
			}
			
			[ObjectID((int) edbDeviceObject.EvGenAlarmIndex)]
			[TypeConverter(typeof(TypeConverters.AlarmNameConverter))]
			public byte Index { get { return index; } set { index = value; } }

			[ObjectID((int) edbDeviceObject.EvGenAlarmState)]
			[TypeConverter(typeof(TypeConverters.DIOStateNameConverter))]
			public edbDiscreteState State 
			{ 
				get { return (evt.Param2 == 0) ? edbDiscreteState.Off : edbDiscreteState.On; }
				// Writes only the low parameter byte, so the mode held in Param3 survives a change
				// of state.
				set { evt.Param2 = (value == edbDiscreteState.Off) ? (byte)0 : (byte)1; }
			}

			[ObjectID((int) edbDeviceObject.EvGenAlarmMode)]
			[TypeConverter(typeof(TypeConverters.AlarmEventTypeConverter))]
			public edbAlarmEventMode Mode
			{
				get
				{
					// Param3 0 is Current and 1 is Latch. Any other byte, including the 255 that
					// _setClassification gives a new alarm, reads as Both.
					switch (evt.Param3)
					{
						case 0: return edbAlarmEventMode.Current;
						case 1: return edbAlarmEventMode.Latch;
						default: return edbAlarmEventMode.Both;
					}
				}
				set
				{
					switch (value)
					{
						case edbAlarmEventMode.Current: evt.Param3 = 0; break;
						case edbAlarmEventMode.Latch: evt.Param3 = 1; break; 
						case edbAlarmEventMode.Both: evt.Param3 = 2;   break;
					}
				}
			}
		}

		public class WrapperScheduleAnnual : GeneratorWrapper
		{
			public WrapperScheduleAnnual(Generator rec)
				: base(rec)
			{
				// Loads the packed time from the generator so that the day, hour and minute
				// setters start from its current bits.
				param2 = (ushort)(rec.Param2 | (rec.Param3<<8));
			}

			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }

			[ObjectID((int)edbDeviceObject.evGenMonthly_3)]
			public string Month { get { return Mibedor.Devices.Language.EnumGetValue(typeof(edbDeviceMonth), (byte)0, evt.App); } }

			[ObjectID((int)edbDeviceObject.evGenMonthly_2)]
			[TypeConverter(typeof(TypeConverters.DeviceDOMConverter))]
			public byte Day { get { return day; } set { day = value; } }

			[ObjectID((int)edbDeviceObject.timeHour)]
			public byte Hour { get { return hour; } set { hour = value; } }

			[ObjectID((int)edbDeviceObject.timeMinute)]
			public byte Minute { get { return minute; } set { minute = value; } }
		}
		
		public class WrapperScheduleDOM : GeneratorWrapper
		{
			public WrapperScheduleDOM(Generator rec) : base(rec)
			{
				// Loads the packed time the same way as the annual wrapper; Day is shown through
				// the day-of-month converter.
				param2 = (ushort)(rec.Param2 | (rec.Param3 << 8));
			}

			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }

			[ObjectID((int)edbDeviceObject.evGenWeekly_2)]
			[TypeConverter(typeof(TypeConverters.DeviceDOMConverter))]
			public byte Day { get { return day; } set { day = value; } }

			[ObjectID((int)edbDeviceObject.timeHour)]
			public byte Hour { get { return hour; } set { hour = value; } }

			[ObjectID((int)edbDeviceObject.timeMinute)]
			public byte Minute { get { return minute; } set { minute = value; } }
		}

		public class WrapperScheduleDOW : GeneratorWrapper
		{
			public WrapperScheduleDOW(Generator rec)
				: base(rec)
			{
				// Loads the packed time the same way; here Day is shown through the day-of-week
				// converter.
				param2 = (ushort)(rec.Param2 | (rec.Param3 << 8));
			}

			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }

			[ObjectID((int)edbDeviceObject.evGenWeekly_2)]
			[TypeConverter(typeof(TypeConverters.DeviceDOWConverter))]
			public byte Day { get { return day; } set { day = value; } }

			[ObjectID((int)edbDeviceObject.timeHour)]
			public byte Hour { get { return hour; } set { hour = value; } }

			[ObjectID((int)edbDeviceObject.timeMinute)]
			public byte Minute { get { return minute; } set { minute = value; } }
		}
		
		public class WrapperScheduleDay : GeneratorWrapper
		{
			public WrapperScheduleDay(Generator rec)
				: base(rec)
			{
				// Daily schedules edit only hour and minute; the day bits carry over unchanged
				// from the loaded code.
				param2 = (ushort)(rec.Param2 | (rec.Param3 << 8));
			}

			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }

			[ObjectID((int)edbDeviceObject.timeHour)]
			public byte Hour { get { return hour; } set { hour = value; } }

			[ObjectID((int)edbDeviceObject.timeMinute)]
			public byte Minute { get { return minute; } set { minute = value; } }
		}

		public class WrapperScheduleHour : GeneratorWrapper
		{
			public WrapperScheduleHour(Generator rec)
				: base(rec)
			{
				// Hourly schedules edit only the minute; the other bits of the loaded code are
				// kept.
				param2 = (ushort)(rec.Param2 | (rec.Param3 << 8));
			}

			[ObjectID((int)edbDeviceObject.eventInterval)]
			[TypeConverter(typeof(TypeConverters.DeviceScheduleConverter))]
			public edbSchedule Interval { get { return interval; } set { interval = value; } }
			
			[ObjectID((int)edbDeviceObject.timeMinute)]
			public byte Minute { get { return minute; } set { minute = value; } }
		}
	}
}
