/*
 * Describes part of the Hybrid class E device: its device-control section, its periodic-sampling
 * results section and some of the core results types. DeviceControl turns its pseudo-input,
 * system-flag and analysis-command bytes into a flat list of named bit children, with names and
 * counts taken from the discrete input, IO channel, analog input and analyses setup sections.
 * PeriodicSampleResults holds up to 64 records of 44 bytes each. Its XRef sizes the array from the
 * periodic sampling setup and gives each record an analog or discrete view, chosen by the
 * configured variable's data type; a record with no view is read as raw bytes. The CoreResults
 * types expose tape statistics, scaled IO results and Modbus master poll counters, and name
 * themselves from the matching setup sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	//Class E				 H  Y  B  R  I  D				Presentation Application Support
	internal partial class Hybrid : Base.Device.ClassE.DeviceE_Simple
	{
		#region Nested Classes
		/// <summary>
		/// Control block whose individual bits are reached only through the DTBit children that
		/// GetActiveChildren builds; the IBitArray indexer itself holds no state.
		/// </summary>
		class DeviceControl : DeviceSection, IBitArray
		{
			/// <summary>
			/// AccessSize returns this fixed byte count for any record count.
			/// </summary>
			public const int Sz = 46;

			DTUInt32    pseudoInputs;
			DTUInt32    systemFlags;
			[FieldSize(1, 10)]
			DTBytes      analysisCmds;
			[ObjectID(576)]
			[CrossReference(SectionCode.Setup_Periodic_Sampling)]
			DTBits<ulong> trendReset;
			[ObjectID(642)]
			[FieldSize(4, 4)]
			DTSingles	userControls;
			[ObjectID(647)]
			DTUInt32 userSignature;

			public DeviceControl(IDeviceApplication pIApp)
				: base(pIApp, 390, SectionCode.Device_Control, 33, 0)
			{ }

			/// <summary>
			/// Builds the children in a fixed order: pseudo-input bits, system-flag bits in the
			/// first flag byte, analog and misc bits in the second flag byte, then three command
			/// bits per analysis. The setup sections are read on every call, so the list follows
			/// the current configuration.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{
				List<IDeviceObject> childs = new List<IDeviceObject>();

				IApplicationIO     o      = App[SectionCode.Setup_IOChannels]     as IApplicationIO;
				IDiscreteIns       iDI    = App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				IAnalogIns         iAI;
				IHybridAnalyses    iAna;

				// Discrete inputs from index 4 onward map onto pseudoInputs bits starting at 0, so
				// input 4 is bit 0 and input 9 is bit 5; inputs 0 to 3 get no pseudo bit.
				for (int i = 4; i < iDI.DiscreteInputs.Length; i++)
					childs.Add(new DTBit(this, iDI.DiscreteInputs.GetAbsItem(i).ObjectName, pseudoInputs.ByteOffset, i - 4) );
				// Bits 0 to 3 of the first system-flag byte always appear, with fixed object IDs
				// and bit data types.
				childs.Add(new DTBit(this, 393, systemFlags.ByteOffset, 0, edbDataTypeCode.Bit0));
				childs.Add(new DTBit(this, 394, systemFlags.ByteOffset, 1, edbDataTypeCode.Bit1));
				childs.Add(new DTBit(this, 422, systemFlags.ByteOffset, 2, edbDataTypeCode.Bit2));
				childs.Add(new DTBit(this, 423, systemFlags.ByteOffset, 3, edbDataTypeCode.Bit3));
				// Bit 4 is listed only when the IO channel setup reports a stepper; without one
				// the bit position is simply not exposed.
				if (o.HasStepper)
					childs.Add(new DTBit(this, 395, systemFlags.ByteOffset, 4, edbDataTypeCode.Bit4));
				// Bits 5 and 6 of the first flag byte share one language name, told apart by the
				// "#1" and "#2" suffix.
				childs.Add(new DTBit(this, string.Format("{0} #1", Language.Name(648)), systemFlags.ByteOffset, 5));
				childs.Add(new DTBit(this, string.Format("{0} #2", Language.Name(648)), systemFlags.ByteOffset, 6));
				// The "+1" moves to the second system-flag byte; its bits 0 and 1 carry the two
				// numbered entries of language name 711.
				childs.Add(new DTBit(this, string.Format("{0} #1", Language.Name(711)), (uint)(systemFlags.ByteOffset+1), 0));
				childs.Add(new DTBit(this, string.Format("{0} #2", Language.Name(711)), (uint)(systemFlags.ByteOffset+1), 1));
				// Bit 7 of the first flag byte is added last, after the second-byte entries above.
				childs.Add(new DTBit(this, 693, systemFlags.ByteOffset, 7, edbDataTypeCode.Bit7));

				iAI = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
				// Each analog input whose sensor class is not Unused gets a bit in the second flag
				// byte at its own Ordinal, so an input with Ordinal 3 maps to bit 3 of that byte.
				for (int i = 0; i < iAI.AnalogInputs.Count; i++)
				{
					IAnalogIn cfg = iAI.AnalogInputs[i];
					if (cfg.SensorClass != edbSensorClass.Unused)
						childs.Add(new DTBit(this, string.Format("{0} {1}",
								Language.Name(649), cfg.Name), (uint)(systemFlags.ByteOffset+1), cfg.Ordinal));
				}
				// Bit 7 of the second flag byte is always listed, after the analog input bits.
				childs.Add(new DTBit(this, Language.Name(650), (uint)(systemFlags.ByteOffset+1), 7) );

				iAna = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
				// Each analysis owns one command byte, at analysisCmds offset plus its index. Only
				// bits 0, 2 and 3 of that byte are exposed; for example, analysis 2 uses byte
				// offset +2, bits 0, 2 and 3.
				for (int i = 0; i < iAna.Array.Count; i++)
				{
					// The offset is added as a long before the cast back to uint.
					uint offset = (uint)((long)analysisCmds.ByteOffset + i);
					childs.Add(new DTBit(this, string.Format("{0} {1}", iAna.Array[i].ObjectName, Language.Name(400)), offset, 0));
					childs.Add(new DTBit(this, string.Format("{0} {1}", iAna.Array[i].ObjectName, Language.Name(401)), offset, 2));
					childs.Add(new DTBit(this, string.Format("{0} {1}", iAna.Array[i].ObjectName, Language.Name(402)), offset, 3));
				}

				return childs.ToArray();
			}
			public override ushort AccessSize(int recordCount)
			{
				return DeviceControl.Sz;
			}
			public override void XRef(IDeviceObject pIObj)
			{ }
			#region IBitArray Members

			/// <summary>
			/// Always reads false and ignores writes; bit values are reached through the DTBit
			/// children instead.
			/// </summary>
			public bool this[int index]
			{
				get { return false; }
				set { }
			}

			#endregion
		}

		/// <summary>
		/// Results for each configured periodic sample, one 44-byte Record per configuration entry
		/// and at most 64 in all.
		/// </summary>
		class PeriodicSampleResults : DeviceSection
		{
			#region Nested Classes
			/// <summary>
			/// Fixed-size slot that forwards reading, writing and child listing to a morphed analog
			/// or discrete view. When it has no view it reads and writes its raw 44-byte buffer
			/// instead.
			/// </summary>
			class Record : DeviceObject, IDeviceMorph
			{
				#region Nested types
				/// <summary>
				/// Analog view of a record: current, minimum and maximum values, each with a
				/// timestamp, plus a running sum and a sample count used for Average.
				/// </summary>
				class RecordAnalog : DeviceObject, IPeriodAnalogR
				{
					[ObjectID(13)]
					DTSingle    currentValue;
					[ObjectID(305)]
					DTTimestamp currentTs;
					[ObjectID(14)]
					DTSingle    minimumValue;
					[ObjectID(15)]
					DTTimestamp minimumTs;
					[ObjectID(16)]
					DTSingle    maximumValue;
					[ObjectID(17)]
					DTTimestamp maximumTs;
					[ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
					DTDecimal   accum;
					[ObjectID(19)]
					DTUInt64    sampleCount;
					#region IPeriodAnalogR Members

					public float Current
					{
						get	{ return currentValue.Value; }
					}
					public string CurrentTS
					{
						get	{ return currentTs.ToString(); }
					}
					public float Minimum
					{
						get	{ return minimumValue.Value; }
					}
					public string MinimumTS
					{
						get	{ return minimumTs.ToString(); }
					}
					public float Maximum
					{
						get	{ return maximumValue.Value; }
					}
					public string MaximumTS
					{
						get	{ return maximumTs.ToString(); }
					}
					public decimal Accum
					{
						get	{ return accum.Value; }
					}
					public ulong SampleCount
					{
						get	{ return sampleCount.Value; }
					}
					public decimal Average
					{
						// Divides the accumulated sum by the sample count; with a count of zero,
						// before any sample has been taken, it is 0.
						get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); }
					}

					#endregion

					public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{ }
					/// <summary>
					/// The name is taken from the periodic sampling configuration entry at the same
					/// Ordinal, so it follows renames in setup.
					/// </summary>
					public override string ObjectName
					{
						get
						{
							IPeriodSamples iPS = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
							return iPS.Array[Ordinal].ObjectName;
						}
					}
					public override string ToString()
					{
						return ObjectName;
					}
				}
				/// <summary>
				/// Discrete view of a record: current state, timestamps, transition count, and
				/// elapsed, off and on durations counted by 10 Hz timers.
				/// </summary>
				class RecordDiscrete : DeviceObject, IPeriodDiscreteR
				{
					[ObjectID(13)]
					DTSingle    currentValue;
					[ObjectID(519)]
					DTTimestamp currentTs;
					[ObjectID(520)]
					DTTimestamp offTS;
					[ObjectID(521)]
					DTTimestamp onTS;
					[ObjectID(522)]
					DTUInt32    transitionCount;
					[ObjectID(523)]
					DT10HzTimer elapsedTicks;
					[ObjectID(524)]
					DT10HzTimer offTicks;
					[ObjectID(525)]
					DT10HzTimer onTicks;
					#region IPeriodDiscreteR Members

					public float Current
					{
						get { return currentValue.Value; }
					}
					public string CurrentTS
					{
						get	{ return currentTs.ToString(); }
					}
					public string OffTS
					{
						get	{ return offTS.ToString(); }
					}
					public string OnTS
					{
						get	{ return onTS.ToString(); }
					}
					public uint TransitionCount
					{
						get	{ return transitionCount.Value; }
					}
					public ulong ElapsedTicks
					{
						get	{ return elapsedTicks.Value; }
					}
					public ulong OffTicks
					{
						get	{ return offTicks.Value; }
					}
					public ulong OnTicks
					{
						get	{ return onTicks.Value; }
					}

					#endregion

					public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{ }
					public override string ObjectName
					{
						get
						{
							IPeriodSamples iPS = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
							return iPS.Array[Ordinal].ObjectName;
						}
					}
					public override string ToString()
					{
						return ObjectName;
					}
				}
				#endregion

				/// <summary>
				/// 11 four-byte words, 44 bytes, the same per-record size that
				/// PeriodicSampleResults.AccessSize multiplies by.
				/// </summary>
				internal const int Sz = 11*4;
				[FieldSize(1, Sz)]
				DTBytes buffer;

				/// <summary>
				/// Holds the single morphed view at index 0. It stays null until XRef runs, and
				/// Read, Write, GetActiveChildren and MorphedObject all index it, so XRef must be
				/// called before any of them.
				/// </summary>
				public IDeviceObject[] objs = null;

				#region IDeviceMorph Members

				public object MorphedObject
				{
					get { return objs[0]; }
				}

				#endregion

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						IPeriodSamples iPS = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
						return iPS.Array[Ordinal].ObjectName;
					}
				}
				public override string ObjectPath
				{
					get
					{
						IPeriodSamples iPS = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
						return iPS.Array[Ordinal].ObjectPath;
					}
				}
				/// <summary>
				/// With a morph present, the morph reads the slot's bytes; otherwise the raw buffer
				/// takes them.
				/// </summary>
				public override void Read(Stream stream)
				{
					if (objs[0] != null)
						objs[0].Read(stream);
					else buffer.Read(stream);
				}
				public override void Write(Stream stream)
				{
					if (objs[0] != null)
						objs[0].Write(stream);
					else buffer.Write(stream);
				}
				/// <summary>
				/// Returns null when no view is set, as for Complex or Invalid variables.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					return objs[0] != null ? objs[0].GetActiveChildren() : null;
				}
				/// <summary>
				/// Chooses the view from the data type of the configured variable. Bit types give a
				/// discrete view, Complex or Invalid give none, and every other type gives an
				/// analog view.
				/// </summary>
				public void XRef(IPeriodSample config)
				{
					if (objs == null)
						objs = new IDeviceObject[1];

					switch(config.App.GetDataType(config.Variable.Attribute))
					{
					case edbDataTypeCode.Bit0:
					case edbDataTypeCode.Bit1:
					case edbDataTypeCode.Bit2:
					case edbDataTypeCode.Bit3:
					case edbDataTypeCode.Bit4:
					case edbDataTypeCode.Bit5:
					case edbDataTypeCode.Bit6:
					case edbDataTypeCode.Bit7:
						// An existing view of the right kind is kept, so repeated
						// cross-referencing does not replace objects that are already held.
						if (objs[0] == null || !(objs[0] is RecordDiscrete))
						{
							// The view is built with this record's parent, object ID, byte offset
							// and ordinal, so it covers the same bytes as the record.
							objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
						}
						break;
					// Clearing the view makes the record fall back to its raw byte buffer for
					// reading and writing.
					case edbDataTypeCode.Complex:
					case edbDataTypeCode.Invalid:
						objs[0] = null;
						break;
					// Any type that is not a bit, Complex or Invalid is treated as analog.
					default:
						if (objs[0] == null || !(objs[0] is RecordAnalog))
						{
							objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
						}
						break;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			/// <summary>
			/// 44 bytes times 64 records is 2816 bytes.
			/// </summary>
			internal const int Sz = Record.Sz * 64;

			[ObjectID(237)]
			[DeviceArray(typeof(Record), 64, false, true, false)]
			[InheritLvlUp]
			[CrossReference(SectionCode.Setup_Periodic_Sampling)]
			DTArray<Record>     items;

			public PeriodicSampleResults(IDeviceApplication pIApp)
				: base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 66, 0)
			{ }
			/// <summary>
			/// Acts only on a full cross-reference (null) or a change in the periodic sampling
			/// setup; changes from other sections are ignored.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
				{
					IPeriodSamples configs = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

					// The array length follows the configuration count, or 0 when that setup
					// section is missing. Each record is then given the view that matches its
					// configuration entry at the same index.
					items.Count = (configs != null) ? (configs.Array.Count) : 0;
					for (int i = 0; i < items.Count; i++)
						items[i].XRef(configs.Array[i]);
				}
			}
			/// <summary>
			/// 44 bytes per requested record; for example, 10 records need 440 bytes, and the
			/// 64-record maximum of 2816 still fits in a ushort.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return (ushort)(recordCount * 44);
			}
			public override IDeviceObject[] GetActiveChildren()
			{
				return base.GetActiveChildren();
			}
		}

		partial class CoreResults : DeviceSection, ICoreResultsE
		{
			#region Nested Classes
			/// <summary>
			/// Per-channel tape analysis statistics. A TapeStats is visible only after ChName has
			/// been set, and until then it shows the fallback language name.
			/// </summary>
			class TapeStats : DeviceObject, ITapeStats
			{
				internal const int Sz = 40;

				[ObjectID(382)]
				DTSingle    mVZeroOnLongTapeRun;
				[ObjectID(376)]
				DTSingle    mvOnMotorStart;
				[ObjectID(332)]
				DTSingle    dvdt;
				[ObjectID(356)]
				DTSingle    zeroVl;
				[ObjectID(357)]
				DTAnalysisTicks zeroTm;
				[ObjectID(358)]
				DTSingle    startVl;
				[ObjectID(359)]
				DTAnalysisTicks startTm;
				[ObjectID(360)]
				DTSingle    endVl;
				[ObjectID(361)]
				DTAnalysisTicks endTm;
				DTByte      channelState;
				DTByte      tapeState;
				[ObjectID(383)]
				DTSingle    rra1;
				[ObjectID(384)]
				DTSingle    rra2;

				/// <summary>
				/// Null hides the object and makes ObjectName fall back to language name 244.
				/// </summary>
				internal string ChName = null;

				/// <summary>
				/// tapeState acts as the master state and channelState as the sub state for the
				/// text lookup.
				/// </summary>
				public  string  State { get { return _getStateText(tapeState.Value, channelState.Value); } }
				public  float   MVFromLongTapeRun { get { return mVZeroOnLongTapeRun.Value; } }
				public  float   DVDT { get { return dvdt.Value; } }
				public  float   MVZero { get { return zeroVl.Value; } }
				public  string  TmZero { get { return zeroTm.Text; } }
				public  float   MVStart { get { return startVl.Value; } }
				public  string  TmStart { get { return startTm.Text; } }
				public  float   MVEnd { get { return endVl.Value; } }
				public  string  TmEnd { get { return endTm.Text; } }
				public  float   RRA1 { get { return rra1.Value; } }
				public  float   RRA2 { get { return rra2.Value; } }

				public TapeStats(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override bool Visible { get { return ChName != null; } }
				public override string ObjectName { get { return (ChName != null) ? ChName : Language.Name(244); } }
				/// <summary>
				/// In master state 6 ("Hunting") the sub state is shown instead. Values past the
				/// end of either table show its last entry: master 6 with sub 3 gives "Sample",
				/// master 6 with sub 9 gives "Error", and master 12 gives "Error".
				/// </summary>
				private static string _getStateText(byte masterState, byte subState)
				{
					if (masterState == 6)
					{
						if (subState < subStateText.Length)
							return subStateText[subState];
						else return subStateText[subStateText.Length - 1];
					}
					if (masterState < masterStateText.Length)
						return masterStateText[masterState];
					else return masterStateText[masterStateText.Length - 1];
				}

				/// <summary>
				/// Indexed by master state 0 to 9; 1 and 2 share the same text.
				/// </summary>
				static string[] masterStateText = new string[]
				{	"Unused",	"Long Tape",	"Long Tape",	"Idle"
						,	"Motor Run", "Motor Halt", "Hunting", "Running", "Wait Min.", "Error"
				};
				static string[] subStateText = new string[]
				{	"Unused",	"RRA Init",	"RRA Only",	"Sample"
						,	"Wait Other",	"Error"
				};
			}
			/// <summary>
			/// Analog input result pairing the raw integer reading with its scaled value;
			/// InputValue gives the same raw reading as a float.
			/// </summary>
			class ResultAI : DeviceObject, IIOResult
			{
				internal const int Sz = 2 * 4;
				[ObjectID(7)]
				DTInt32 unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				#region IIOResult Members
				[ObjectID(7)]
				public int InputValueInt
				{
					get { return unscaledInput.Value; }
				}
				[ObjectID(7)]
				public float InputValue
				{
					get { return Convert.ToSingle(unscaledInput.Value); }
				}
				[ObjectID(8)]
				public float OutputValue
				{
					get { return scaledOutput.Value; }
				}
				#endregion

				public ResultAI(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						IAnalogIns iAI = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
						// When the analog input setup section is missing, a null list is passed
						// along with the "Analog In" label.
						return CoreResults._getIOName("Analog In", iAI != null ? iAI.AnalogInputs: null, this);
					}
				}

				public override string ToString()
				{
					// The raw integer is also formatted with two decimals, so raw 1234 with scaled
					// 12.5 shows "1234.00 -> 12.50".
					return string.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value); 
				}
			}
			/// <summary>
			/// Frequency input counterpart of ResultAI, named from the frequency input setup
			/// section.
			/// </summary>
			class ResultFI : DeviceObject, IIOResult
			{
				internal const int Sz = 2 * 4;
				[ObjectID(7)]
				DTInt32 unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				#region IIOResult Members
				[ObjectID(7)]
				public int InputValueInt
				{
					get { return unscaledInput.Value; }
				}
				[ObjectID(7)]
				public float InputValue
				{
					get { return Convert.ToSingle(unscaledInput.Value); }
				}
				[ObjectID(8)]
				public float OutputValue
				{
					get { return scaledOutput.Value; }
				}
				#endregion

				public ResultFI(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						IFrequencyIns iFI = App[SectionCode.Setup_Frequency_Input] as IFrequencyIns;
						return CoreResults._getIOName("Freq. In", iFI != null ? iFI.FrequencyInputs : null, this);
					}
				}

				public override string ToString()
				{
					return string.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
				}
			}
			/// <summary>
			/// Analog output result; unlike the input results, both the unscaled and the scaled
			/// value are floats.
			/// </summary>
			class ResultAO : DeviceObject, IIOResult
			{
				internal const int Sz = 8;
				[ObjectID(7)]
				DTSingle unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				#region IIOResult Members
				[ObjectID(7)]
				public float InputValue
				{
					get { return unscaledInput.Value; }
				}
				[ObjectID(8)]
				public float OutputValue
				{
					get { return scaledOutput.Value; }
				}

				#endregion

				public ResultAO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						IAnalogOuts iAO = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
						return CoreResults._getIOName("Analog Out", iAO != null ? iAO.AnalogOutputs : null, this);
					}
				}

				public override string ToString()
				{
					return string.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
				}
			}
			/// <summary>
			/// Frequency output counterpart of ResultAO, named from the frequency output setup
			/// section.
			/// </summary>
			class ResultFO : DeviceObject, IIOResult
			{
				internal const int Sz = 8;
				[ObjectID(7)]
				DTSingle unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				#region IIOResult Members
				[ObjectID(7)]
				public float InputValue
				{
					get { return unscaledInput.Value; }
				}
				[ObjectID(8)]
				public float OutputValue
				{
					get { return scaledOutput.Value; }
				}

				#endregion

				public ResultFO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						IFrequencyOuts iFO = App[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
						return CoreResults._getIOName("Freq. Out", iFO != null ? iFO.FrequencyOutputs : null, this);
					}
				}

				public override string ToString()
				{
					return string.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
				}
			}
			/// <summary>
			/// Modbus master counters. Ordinals 0 to 7 belong to master read polls, and ordinals 8
			/// and up belong to Modbus controls at Ordinal minus 8.
			/// </summary>
			class MasterPollStatus : DeviceObject, IMasterPollStats
			{
				internal const int Sz = 16;
				[ObjectID(470)]
				DTUInt32  total;
				[ObjectID(473)]
				DTUInt32  noResponse;
				[ObjectID(472)]
				DTUInt32  badData; 
				[ObjectID(474)]
				DTUInt32  consecutiveFailures;
				#region IMasterPollStats Members
				[ObjectID(470)]
				public uint Total
				{
					get	{ return total.Value; }
				}
				[ObjectID(473)]
				public uint NoResponse
				{
					get	{ return noResponse.Value; }
				}
				[ObjectID(472)]
				public uint BadData
				{
					get	{ return badData.Value; }
				}
				[ObjectID(474)]
				public uint ConsecutiveFails
				{
					get	{ return consecutiveFailures.Value; }
				}

				#endregion
				public MasterPollStatus(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				public override string ObjectName
				{
					get
					{
						// For example, Ordinal 10 looks up control 2. An ordinal past the
						// configured count of its list yields null.
						if (Ordinal < 8)
						{
							IModbusMasterRead masterRead = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
							if (Ordinal < masterRead.Polls.Count)
								return masterRead.Polls[Ordinal].Name;
						}
						else
						{
							int ordinal = Ordinal - 8;
							IModbusMasterWrite masterWrite = App[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
							if (ordinal < masterWrite.Controls.Count)
								return masterWrite.Controls[ordinal].Name;
						}
						
						return null;
					}
				}
			}
			/// <summary>
			/// Complex node that gathers only the configured poll slots: read polls from slot 0 and
			/// write controls from slot 8. With 3 polls and 2 controls the children are slots 0, 1,
			/// 2, 8 and 9.
			/// </summary>
			class DTMasterPoll : DeviceObject
			{
				public DTMasterPoll(DTArray<IMasterPollStats> pIObj, IModbusMasterRead iRd, IModbusMasterWrite iWr)
					: base(pIObj, 442, pIObj.ByteOffset, -1, null)
				{
					List<IDeviceObject>	items = new List<IDeviceObject>();
					for (int i = 0; i < iRd.Polls.Count; i++)
						items.Add(pIObj.GetAbsItem(i));
					for (int i = 0; i < iWr.Controls.Count; i++)
						items.Add(pIObj.GetAbsItem(i + 8));
					
					children = items.ToArray();
				}
				/// <summary>
				/// Shows the number of configured polls and controls, for example "5" in the case
				/// above.
				/// </summary>
				public override string Text
				{
					get	{ return children.Length.ToString(); }
				}
				public override edbDataTypeCode DataType
				{
					get	{ return edbDataTypeCode.Complex; }
				}
				public override int BitSize
				{
					get	{ return 1664; }
				}
				/// <summary>
				/// Validate, Read, Write and Translate are empty, so this node transfers no bytes
				/// itself.
				/// </summary>
				public override void Validate()
				{ }
				public override void Read(Stream stream)
				{ }
				public override void Write(Stream stream)
				{ }
				public override void Translate(object obj)
				{ }
			}
			#endregion
		}
		#endregion
	}
}
