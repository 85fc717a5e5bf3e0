/*
 * Defines the hybrid device's IO setup sections: analog inputs and outputs, discrete inputs and
 * outputs, frequency outputs and serial ports. Each is a DeviceSection holding a fixed-length
 * DTArray of nested Record objects whose typed fields are read from and written to a stream. Each
 * section constructor names its records inside an App.BeginUpdate/App.CancelUpdates pair.
 * AccessSize returns a constant byte size equal to the record count times the record size plus a
 * section header. Analog and frequency records keep a derived scaling factor, recomputed from
 * their zero and span fields. Frequency outputs encode a PWM rate as prescaler and period values,
 * and serial ports pack their options into bit flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	internal partial class Hybrid
	{
		#region Input classification / description section
		private partial class ApplicationIO : DeviceSection, IApplicationIO
		{
			#region Internal connection record binding one IO type with a device instance and owner device (I/F parent)
			private partial class Record : DeviceObject
			{
				/// <summary>
				/// Shows the ordinal 1-based, so the record at ordinal 0 prints as "Channel # 1 as
				/// " followed by its IO type.
				/// </summary>
				public override string ToString()
				{
					return string.Format("Channel # {0} as {1}", Ordinal + 1, IOType.ToString());
				}
			}
			#endregion

			/// <summary>
			/// Describes one physical channel by its absolute index into _ioInfo, together with the
			/// device object that handles it.
			/// </summary>
			public class IOChannel : IIOChannel
			{
				/// <summary>
				/// Snapshot of the _ioInfo entry taken at construction; only IOType reads it, while
				/// Direction and Source read _ioInfo again at myAbsIndex on each call.
				/// </summary>
				private PhyChannel myChannelData;
				private int myAbsIndex;
				public edbDataClassifier IOType
				{
					get
					{
						return myChannelData.Cls;
					}
				}
				public edbDataDirection Direction
				{
					get
					{
						return _ioInfo[myAbsIndex].Dir;
					}
				}
				public edbDataSource Source
				{
					get
					{
						return _ioInfo[myAbsIndex].Src;
					}
				}
				public IDeviceObject Handler
				{
					get
					{
						return myHandler;
					}
				}
				private IDeviceObject myHandler = null;
				/// <summary>
				/// idx must be a valid index into _ioInfo, because the constructor reads that entry
				/// immediately.
				/// </summary>
				public IOChannel(IDeviceObject handler, int idx)
				{
					myChannelData = _ioInfo[idx];
					myAbsIndex = idx;
					myHandler = handler;
				}
				/// <summary>
				/// Delegates to the handler, so ToString needs a non-null handler.
				/// </summary>
				public override string ToString()
				{
					return myHandler.ToString();
				}
			}
		}
		#endregion

		#region Analog Inputs
		[InhibitEditorPage]
		private class AnalogIns : DeviceSection, IAnalogIns
		{
			/// <summary>
			/// Section byte size is seven 60-byte records plus the section header; AccessSize
			/// returns it regardless of recordCount.
			/// </summary>
			internal const int Sz = 7 * Record.Sz + SectionHeader.ByteSize;
			[ObjectID((int)ClassEAO.AnalogInput)]
			[DeviceArray(typeof(AnalogIns.Record), 7, true, false, false)]
			[InheritLvlUp]
			private DTArray<IAnalogIn> items;
			public TDeviceArray<IAnalogIn> AnalogInputs
			{
				get
				{
					return items;
				}
			}
			/// <summary>
			/// Names every input and seeds its scaling defaults; each zero or span setter
			/// recalculates the record's factor as it goes.
			/// </summary>
			public AnalogIns(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.AnalogInput, SectionCode.Setup_Analog_Input, 10, 0) 
			{
				App.BeginUpdate();
				for (int i = 0; i < items.Length; ++i)
				{
					IAnalogIn obj = items.GetAbsItem(i);
					obj.Name = App.GetDefaultName(i, edbDataClassifier.Analog, edbDataDirection.Input);
					// defaults
					switch (i)
					{
						// Channels 0 and 1 share one raw span, channel 2 has its own, and every
						// remaining channel (3 to 6) takes the default branch.
						case 0:
						case 1:
							{ obj.InputZero = 0f; obj.InputSpan = (float)0x0fffffff; obj.OutputZero = 0f; obj.OutputSpan = 2500f; }
							break;
						case 2:
							{ obj.InputZero = 0f; obj.InputSpan = 65565f; obj.OutputZero = 0f; obj.OutputSpan = 2500f; }
							break;
						default:
							{ obj.InputZero = 0f; obj.InputSpan = (float)0x7fff; obj.OutputZero = 0f; obj.OutputSpan = 5000f; }
							break;
					}
				}
				App.CancelUpdates();
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			#region Object description
			/// <summary>
			/// One analog input record: a name, a sensor class, integer raw zero and span, float
			/// engineering zero and span, and the cached factor derived from them.
			/// </summary>
			private class Record : DeviceObject, IAnalogIn
			{
				internal const int Sz = 60;

				[FieldSize(2, 19)]
				private DTANSIString name;
				private DTEnum<edbSensorClass> sCls;
				private DTByte spare;
				/// <summary>
				/// The integer raw zero is exposed twice: as a float through InputZero and directly
				/// through InputZeroI, which shares the same ObjectID.
				/// </summary>
				[ObjectID((int)AIObjAttribute.InputZero)]
				private DTInt32 inputZero;
				[ObjectID((int)AIObjAttribute.InputSpan)]
				private DTInt32 inputSpan;
				[ObjectID((int)AIObjAttribute.OutputZero)]
				private DTSingle outputZero;
				[ObjectID((int)AIObjAttribute.OutputSpan)]
				private DTSingle outputSpan;

				/// <summary>
				/// Derived value with no setter of its own; it starts at float.MinValue and is
				/// overwritten by calcFactor.
				/// </summary>
				private DTSingle factor;

				public edbSensorClass SensorClass
				{
					get
					{
						return sCls.Value;
					}
					set { sCls.Value = value; }
				}
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}

				[Browsable(false)]
				public float InputZero
				{
					get { return inputZero.Value; }
					set
					{
						// The backing field is a DTInt32, so the float is passed through Translate
						// instead of being assigned to Value.
						inputZero.Translate(value);
						calcFactor(this);
					}
				}
				[ObjectID((int)AIObjAttribute.InputZero)]
				public int InputZeroI
				{
					get { return inputZero.Value; }
					set { inputZero.Value = value; }
				}
				[Browsable(false)]
				public float InputSpan
				{
					get { return inputSpan.Value; }
					set
					{
						inputSpan.Translate(value);
						calcFactor(this);
					}
				}
				[ObjectID((int)AIObjAttribute.InputSpan)]
				public int InputSpanI
				{
					get { return inputSpan.Value; }
					// Unlike InputZeroI, this integer setter also recalculates the factor.
					set { inputSpan.Value = value; calcFactor(this);}
				}
				public float OutputZero
				{
					get { return outputZero.Value; }
					set
					{
						outputZero.Value = value;
						calcFactor(this);
					}
				}
				public float OutputSpan
				{
					get { return outputSpan.Value; }
					set
					{
						outputSpan.Value = value;
						calcFactor(this);
					}
				}
				#region IAnalogIn Members

				/// <summary>
				/// Linear scaling: the raw offset from inputZero times factor, plus outputZero. The
				/// result depends on the factor being current.
				/// </summary>
				public float ConvertRaw(int value)
				{
					return (value - inputZero.Value) * factor.Value + outputZero.Value;
				}
				public float ConvertRaw(float value)
				{
					return (value - inputZero.Value) * factor.Value + outputZero.Value;
				}
				/// <summary>
				/// Inverse of ConvertRaw; the cast to int truncates toward zero, so a round trip
				/// can lose the fractional part of a count.
				/// </summary>
				public int RevertEU(float value)
				{
					return (int)((value - outputZero.Value) / factor.Value + inputZero.Value);
				}

				#endregion

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
					name.Value = ApplicationIO.GetDefaultName(idx, edbDataClassifier.Analog, edbDataDirection.Input);
					// Placeholder until a setter, Validate or Write runs calcFactor.
					factor.Value = float.MinValue;
				}
				/// <summary>
				/// Recomputes the factor after the base validation, so it reflects whatever values
				/// validation leaves behind.
				/// </summary>
				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				/// <summary>
				/// Refreshes the factor first, so the stream never receives a stale value.
				/// </summary>
				public override void Write(System.IO.Stream stream)
				{
					calcFactor(this);
					base.Write (stream);
				}
				public override string ObjectName
				{
					get
					{
						string name = Name;
						// Falls back to a localized label plus a 1-based ordinal when the name is
						// null or empty.
						return !string.IsNullOrEmpty(name) ? name : string.Format("{0} #{1}", Language.Name(75, App), Ordinal + 1);
					}
				}

				/// <summary>
				/// Static helper taking the record, shared by every setter; it stores the result of
				/// Misc.CalculateFactor for the current four scaling values.
				/// </summary>
				private static void calcFactor(Record rec)
				{
					float f = Misc.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
					rec.factor.Value = f;
				}
				public override string ToString()
				{
 					return ObjectName;
				}
			}
			#endregion
		}
		#endregion

		#region Analog Outputs
		[InhibitEditorPage]
		private class AnalogOuts : DeviceSection, IAnalogOuts
		{
			/// <summary>
			/// Two 68-byte records plus the section header.
			/// </summary>
			internal const int Sz = 2 * Record.Sz + SectionHeader.ByteSize;
			[ObjectID((int)ClassEAO.AnalogOutput)]
			[DeviceArray(typeof(AnalogOuts.Record), 2, true, false, false)]
			[InheritLvlUp]
			private DTArray<IAnalogOut> items;
			public TDeviceArray<IAnalogOut> AnalogOutputs
			{
				get
				{
					return items;
				}
			}
			public AnalogOuts(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.AnalogOutput, SectionCode.Setup_Analog_Output, 11, 0)
			{
				App.BeginUpdate();
				for (int i = 0; i < items.Length; ++i) items.GetAbsItem(i).Name = App.GetDefaultName(i, edbDataClassifier.Analog, edbDataDirection.Output);
				App.CancelUpdates();
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			#region Object description
			/// <summary>
			/// Analog output record: float scaling in both directions, a variable attribute, a
			/// tracking mode and a validity byte.
			/// </summary>
			private class Record : DeviceObject, IAnalogOut
			{
				/// <summary>
				/// Declared with new because it hides an Sz member inherited from the base type.
				/// </summary>
				internal new const int Sz = 68;


				[FieldSize(2, 20)]
				private DTANSIString name;
				[ObjectID((int)AIObjAttribute.InputZero)]
				private DTSingle inputZero;
				[ObjectID((int)AIObjAttribute.InputSpan)]
				private DTSingle inputSpan;
				[ObjectID((int)AIObjAttribute.OutputZero)]
				private DTSingle outputZero;
				[ObjectID((int)AIObjAttribute.OutputSpan)]
				private DTSingle outputSpan;

				private DTSingle factor;

				private DTVariableAttribute va;
				[ObjectID((int)ClassEObjAttribute.VarTrackMode)]
				private DTEnum<edbAOTrackMode> mode;
				private DTByte valid;

				public edbAOTrackMode Mode
				{
					get { return mode.Value; }
					set { mode.Value = value; }
				}
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				public float InputZero
				{
					get { return inputZero.Value;  }
					set
					{
						inputZero.Value = value;
						calcFactor(this);
					}
				}
				public float InputSpan
				{
					get { return inputSpan.Value;  }
					set
					{
						inputSpan.Value = value;
						calcFactor(this);
					}
				}
				public float OutputZero
				{
					get { return outputZero.Value;  }
					set
					{
						outputZero.Value = value;
						calcFactor(this);
					}
				}
				public float OutputSpan
				{
					get { return outputSpan.Value;  }
					set
					{
						outputSpan.Value = value;
						calcFactor(this);
					}
				}

				/// <summary>
				/// The setter copies the incoming attribute into the existing va field through
				/// Translate; the field object itself is not replaced.
				/// </summary>
				public IVariableAttribute Va
				{
					get { return va; }
					set { va.Translate(value); }
				}
				/// <summary>
				/// Defaults map 0 to 100 on the input side onto 0 to 1 on the output side, and the
				/// factor is computed at once so it is valid before any load.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					name.Value = ApplicationIO.GetDefaultName(idx, edbDataClassifier.Analog, edbDataDirection.Output);
					inputZero.Value = 0;
					inputSpan.Value = 100;
					outputZero.Value = 0;
					outputSpan.Value = 1;
					calcFactor(this);
				}
				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				/// <summary>
				/// Runs Validate after loading, so the factor matches the stored zeros and spans
				/// read from the stream.
				/// </summary>
				public override void Read(Stream stream)
				{
					base.Read(stream);
					this.Validate();
				}
				public override void Write(Stream stream)
				{
					calcFactor(this);
					base.Write(stream);
				}
				public override string ObjectName
				{
					get
					{
						string name = Name;
						return !string.IsNullOrEmpty(name) ? name : string.Format("{0} #{1}", Language.Name(76, App), Ordinal + 1);
					}
				}

				private static void calcFactor(Record item)
				{
					item.factor.Value = Misc.CalculateFactor(item.inputZero.Value, item.inputSpan.Value, item.outputZero.Value, item.outputSpan.Value);
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
		}
		#endregion

		#region Discrete Inputs
		[InhibitEditorPage]
		private class DiscreteIns : DeviceSection, IDiscreteIns
		{
			/// <summary>
			/// Sixteen 44-byte records plus the section header.
			/// </summary>
			internal const int Sz = 16 * Record.Sz + SectionHeader.ByteSize;
			[ObjectID((int)ClassEAO.Input)]
			[DeviceArray(typeof(DiscreteIns.Record), 16, true, false, false)]
			[InheritLvlUp]
			private DTArray<IDiscreteIn> items;
			public TDeviceArray<IDiscreteIn> DiscreteInputs
			{
				get
				{
					return items;
				}
			}
			public DiscreteIns(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.Input, SectionCode.Setup_Discrete_Input, 12, 0)
			{
				App.BeginUpdate();
				for (int i = 0; i < items.Length; ++i) items.GetAbsItem(i).Name = App.GetDefaultName(i, edbDataClassifier.Discrete, edbDataDirection.Input);
				App.CancelUpdates();
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			#region Object description
			/// <summary>
			/// Discrete input record: a name, the active state, and three padding bytes.
			/// </summary>
			private class Record : DeviceObject, IDiscreteIn
			{
				internal const int Sz = 44;

				[FieldSize(2, 20)]
				private DTANSIString name;
				[ObjectID((int)DIObjAttribute.ActiveState)]
				private DTEnum<edbDiscreteActiveState> senseState;
				[FieldSize(1, 3)]
				private DTBytes padding;
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				#region IDiscreteIn Members

				public edbDiscreteActiveState State
				{
					get
					{
						return senseState.Value;
					}
					set
					{
						senseState.Value = value;
            }
				}
				/// <summary>
				/// Hidden from property grids; it always reports Standard and ignores any value
				/// written to it.
				/// </summary>
				[Browsable(false)]
				public edbInputDiscreteAction Mode
				{
					get { return edbInputDiscreteAction.Standard; }
					set { }
}
				#endregion

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
{
					name.Value = ApplicationIO.GetDefaultName(idx, edbDataClassifier.Discrete, edbDataDirection.Input);
        }
				/// <summary>
				/// Any state value ordered above Open is reset to Closed, which keeps out-of-range
				/// values read from a stream within the enum.
				/// </summary>
				public override void Validate()
				{
					if (senseState.Value > edbDiscreteActiveState.Open)
						senseState.Value = edbDiscreteActiveState.Closed;
}
				public override string ObjectName
				{
					get
					{
						string name = Name;
						return !string.IsNullOrEmpty(name) ? name : string.Format("{0} {1}", Language.Name(refDigitalInput, App), Ordinal + 1);
}
}
				public override string ToString()
{
					return ObjectName;
}
			}
			#endregion
		}
		#endregion

		#region Discrete Outputs
		[InhibitEditorPage]
		private class DiscreteOuts : DeviceSection, IDiscreteOuts
{
			/// <summary>
			/// Thirty-seven 44-byte records plus the section header: 1628 bytes before the header.
			/// </summary>
			internal const int Sz = 37 * Record.Sz + SectionHeader.ByteSize;
			[ObjectID((int)ClassEAO.Output)]
			[DeviceArray(typeof(DiscreteOuts.Record), 37, true, false, false)]
			[InheritLvlUp]
			private DTArray<IDiscreteOut> items;
			public TDeviceArray<IDiscreteOut> DiscreteOutputs
			{
				get
				{
					return items;
}
}
			public DiscreteOuts(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.Output, SectionCode.Setup_Discrete_Output, 13, 0)
{
				App.BeginUpdate();
				for (int i = 0; i < items.Length; ++i) items.GetAbsItem(i).Name = App.GetDefaultName(i, edbDataClassifier.Discrete, edbDataDirection.Output);
				App.CancelUpdates();
}
			public override ushort AccessSize(int recordCount)
{
				return Sz;
}
			#region Object description
			/// <summary>
			/// Discrete output record: a name, the output active state, and three padding bytes.
			/// </summary>
			private class Record : DeviceObject, IDiscreteOut
{
				internal const int Sz = 44;
				[FieldSize(2, 20)]
				private DTANSIString name;
				[ObjectID((int)DOObjAttribute.ActiveState)]
				private DTEnum<edbDiscreteOutputActiveState> data;
				[FieldSize(1, 3)]
				private DTBytes padding;

				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
}
				public edbDiscreteOutputActiveState State
				{
					get { return data.Value; }
					set { data.Value = value; }
}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
{
					name.Value = ApplicationIO.GetDefaultName(idx, edbDataClassifier.Discrete, edbDataDirection.Output);
}
				/// <summary>
				/// Reads the backing field directly; if it is empty, it falls back to a localized
				/// label and a 1-based ordinal.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						string name = this.name.Value;
						return !string.IsNullOrEmpty(name) ? name : string.Format("{0} {1}", Language.Name(32, App), Ordinal + 1);
}
}
				public override string ToString()
{
					return ObjectName;
}
				}
			#endregion
			}
		#endregion

		#region Frequency Outputs
		[InhibitEditorPage]
		private class FrequencyOuts : DeviceSection, IFrequencyOuts
		{
			/// <summary>
			/// Five 72-byte records plus the section header.
			/// </summary>
			internal const int Sz = 5 * Record.Sz + SectionHeader.ByteSize;
			[ObjectID((int)ClassEAO.FrequencyOutput)]
			[DeviceArray(typeof(FrequencyOuts.Record), 5, true, false, false)]
			[InheritLvlUp]
			private DTArray<IFrequencyOut> items;
			public TDeviceArray<IFrequencyOut> FrequencyOutputs
{
				get
{
					return items;
}
}
			public FrequencyOuts(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.FrequencyOutput, SectionCode.Setup_Frequency_Output, 15, 0)
{
				App.BeginUpdate();
				for (int i = 0; i < items.Length; ++i) items.GetAbsItem(i).Name = App.GetDefaultName(i, edbDataClassifier.Frequency, edbDataDirection.Output);
				App.CancelUpdates();
}
			public override ushort AccessSize(int recordCount)
{
				return Sz;
}
			#region Object description
			/// <summary>
			/// Frequency output record: the same scaling fields as an analog output, plus the two
			/// prescalers and the period that set the PWM rate.
			/// </summary>
			private class Record : DeviceObject, IFrequencyOut
{
				internal new const int Sz = 72;

				/// <summary>
				/// Master clock in Hz, divided by the prescaler and period chain in _calcFreq.
				/// </summary>
				private const float MCLK = 36000000.0f;
				/// <summary>
				/// Equals the largest divisor the search can build, 2^7 × 32 × 65536 = 2^28.
				/// </summary>
				private const int MaxDivider = 0x10000000;

				[FieldSize(2, 20)]
				private DTANSIString name;
				[ObjectID((int)AIObjAttribute.InputZero)]
				private DTSingle inputZero;
				[ObjectID((int)AIObjAttribute.InputSpan)]
				private DTSingle inputSpan;
				[ObjectID((int)AIObjAttribute.OutputZero)]
				private DTSingle outputZero;
				[ObjectID((int)AIObjAttribute.OutputSpan)]
				private DTSingle outputSpan;

				private DTSingle factor;

				private DTVariableAttribute va;
				[ObjectID((int)ClassEObjAttribute.VarTrackMode)]
				private DTEnum<edbAOTrackMode> mode;
				private DTByte spare;

				/// <summary>
				/// The stored PWM setting; PWMFrequency is derived from these three values and is
				/// not stored itself.
				/// </summary>
				private DTByte prs0;
				private DTByte prs1;
				private DTUInt16 period;

				public edbAOTrackMode Mode
				{
					get { return mode.Value; }
					set { mode.Value = value; }
}
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
}
				public float InputZero
				{
					get { return inputZero.Value; }
					set
					{
						inputZero.Value = value;
						calcFactor(this);
}
		}
				public float InputSpan
				{
					get { return inputSpan.Value; }
					set
					{
						inputSpan.Value = value;
						calcFactor(this);
}
				}
				public float OutputZero
				{
					get { return outputZero.Value; }
					set
					{
						outputZero.Value = value;
						calcFactor(this);
}
		}
				public float OutputSpan
				{
					get { return outputSpan.Value; }
					set
					{
						outputSpan.Value = value;
						calcFactor(this);
}
				}
				/// <summary>
				/// Parameter NOT as percent but as frequency
				/// </summary>
				public float PWMFrequency
				{
					get
					{
						return _calcFreq(this);
			}
					set
					{
						_parseFreq(this, value);
			}
		}
				#region IFrequencyOut Members

				public IVariableAttribute Va
				{
					get { return va; }
					set
					{
						va.Translate(value);
}
		}
				/// <summary>
				/// Computes the register values for targetFrequency without storing them, and
				/// returns the frequency those values actually produce.
				/// </summary>
				public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
				{
					_parseFreq(out PRS0, out PRS1, out Period, targetFrequency);
					return _calcFreq(PRS0, PRS1, Period);
	}
				#endregion

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
{
					name.Value = ApplicationIO.GetDefaultName(idx, edbDataClassifier.Frequency, edbDataDirection.Output);
					inputZero.Value = 0;
					inputSpan.Value = 100;
					outputZero.Value = 0;
					outputSpan.Value = 1;
					calcFactor(this);
				}
				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				public override void Write(Stream stream)
				{
					calcFactor(this);
					base.Write(stream);
				}
				public override string ObjectName
				{
					get
					{
						string name = Name;
						return !string.IsNullOrEmpty(name) ? name : string.Format("{0} #{1}", Language.Name(78, App), Ordinal + 1);
					}
				}

				private static void calcFactor(Record item)
				{
					item.factor.Value = Misc.CalculateFactor(item.inputZero.Value, item.inputSpan.Value, item.outputZero.Value, item.outputSpan.Value);
}
				/// <summary>
				/// Evaluates the formula on the stored prescaler and period fields.
				/// </summary>
				private static float _calcFreq(Record rec)
{
					return Hybrid.FrequencyOuts.Record._calcFreq(rec.prs0.Value, rec.prs1.Value, rec.period.Value);
				}
				/// <summary>
				/// Searches for the best register triple and writes all three back into the record
				/// fields.
				/// </summary>
				private static void _parseFreq(Record rec, float frequency)
{
					byte prs0, prs1;
					ushort period;
					_parseFreq(out prs0, out prs1, out period, frequency);
					rec.prs0.Value = prs0;
					rec.prs1.Value = prs1;
					rec.period.Value = period;
				}

				/// <summary>
				/// Uses the PWM0 form of the formula. For example, (0, 0, 35999) gives 36,000,000 /
				/// 36,000 = 1000 Hz. The maximum (7, 31, 65535) gives about 0.134 Hz, which
				/// _limitFreq raises to 0.2.
				/// </summary>
				internal static float _calcFreq(byte PRS0, byte PRS1, ushort Period)
				{
					/* 
					PWM0 Frequency = MCLK / [2^(PRS0) * (PRS1 + 1) * (PERIOD + 1)]
					PWM1 Frequency = MCLK / [(PRS1 + 1) * (PERIOD + 1)]
					PWM2 Frequency = MCLK / (PERIOD + 1)
					*/
					float divPrs0 = (1u << PRS0);
					float divPrs1 = (1u + PRS1);
					float divPeriod = (1u + Period);
					float freq =  MCLK / (divPrs0 * divPrs1 * divPeriod);
					return _limitFreq(freq);
				}
				internal static void _parseFreq(out byte PRS0, out byte PRS1, out ushort Period, float frequency)
					{
					frequency = _limitFreq(frequency);
					// Adding 0.5 before truncating rounds to the nearest whole divider; for
					// example, 1000 Hz gives 36000.
					int divider = (int)(MCLK / frequency + 0.5f);
					if (divider == 0)
					{
						PRS0 = PRS1 = 0;
						Period = 0;
					}
					else if(divider >= MaxDivider)
					{
						PRS0 = 7;
						PRS1 = 31;
						Period = 65535;
					}
					else
					{
						byte prs0 = 0;
						byte prs1 = 0;
						ushort period = 0;
						int deltaMin = int.MaxValue;
						// Tries all 8 × 32 prescaler pairs. For each pair, the period is the
						// integer quotient minus one, clamped to 0..65535, and the combination
						// closest to divider is kept.
						for (int i0 = 0; i0 < 8; ++i0)
						{
							int t_1 = divider / (1 << i0);
							for (int i1 = 0; i1 < 32; ++i1)
							{
								// Floor division means the product can fall short of divider;
								// delta measures that shortfall or any overshoot.
								int i2 = Math.Max(Math.Min(t_1 / (i1 +1) - 1, 0xffff), 0);
								int div = (1 << i0) * (1 + i1) * (1 + i2);
								int delta = Math.Abs(divider - div);
								// The strict comparison keeps the first best match, so ties go to
								// the smallest prescalers. For 36000, the first pair (0, 0)
								// already gives period 35999 with delta 0.
								if (delta < deltaMin)
		{
									deltaMin = delta;
									prs0 = (byte)i0;
									prs1 = (byte)i1;
									period = (ushort)i2;
			}
		}
	}
						PRS0 = prs0;
						PRS1 = prs1;
						Period = period;
}
				}
				/// <summary>
				/// Clamps to the range 0.2 Hz to MCLK, used both before parsing a request and after
				/// computing a frequency.
				/// </summary>
				private static float _limitFreq(float frequency)
					{
					if(frequency < 0.2f) return 0.2f;
					else if(frequency > MCLK) return MCLK;
					else return frequency;
		}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
		}
		#endregion

		#region Serial ports used as MODBUS master / slave
		[InhibitEditorPage]
		private partial class SerialPorts : DeviceSection, ISerialPorts
		{
			/// <summary>
			/// Three 32-byte port records plus the section header.
			/// </summary>
			internal const int Sz = 3 * Record.Sz + SectionHeader.ByteSize;
			[DeviceArray(typeof(SerialPorts.Record), 3, true, false, false)]
			[InheritLvlUp]
			private DTArray<ISerialPort> items;
			public TDeviceArray<ISerialPort> Array
			{
				get
				{
					return items;
				}
}
			/// <summary>
			/// Names the three ports, then applies the fixed configuration of port index 1.
			/// </summary>
			public SerialPorts(IDeviceApplication pIApp) : base(pIApp, (int)ClassEAO.SerialPort, SectionCode.Setup_Serial_Port, 30, 0)
{
				App.BeginUpdate();
				items.GetAbsItem(0).Name = "P1 (RS485)";
				items.GetAbsItem(1).Name = "P2 (RS232)";
				items.GetAbsItem(2).Name = "P2 (RS485)";
				App.CancelUpdates();
				this._prefixConfigPort();
}
			/// <summary>
			/// Reapplied after loading, so stored settings for port index 1 are replaced by the
			/// fixed ones.
			/// </summary>
			public override void OnLoadComplete()
{
				this._prefixConfigPort();
			}
			/// <summary>
			/// Also reapplied after validation, so edits to port index 1 do not survive it.
			/// </summary>
			public override void Validate()
{
				base.Validate();
				this._prefixConfigPort();
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
}
			/// <summary>
			/// The flex map lists only absolute indices 0 and 2, leaving index 1 out of it. That
			/// port is then set to 115200 baud, enabled, RTU, no master roles and the new-protocol
			/// flag.
			/// </summary>
			private void _prefixConfigPort()
{
				items.SetFlexMap(new List<int>(new int[] { 0, 2 }));
				ISerialPort port = items.GetAbsItem(1);
				App.BeginUpdate();
				port.BaudRate = 115200;
				port.IsEnabled = true;
				port.IsRTU = true;
				port.IsAppMasterRx = false;
				port.IsAppMasterTx = false;
				((Record)port).NewProtocol = true;
				App.CancelUpdates();
			}
			#region Object description
			private partial class Record : DeviceObject, ISerialPort
			{
				internal const int Sz = 32;

				/// <summary>
				/// Bit positions inside flags.
				/// </summary>
				private const int flag_enable = 0;
				private const int flag_ascii = 1;
				private const int flag_rtu = 2;
				private const int flag_masterTx = 3;
				private const int flag_masterRx = 4;
				private const int flag_remoteDisplay = 5;
				private const int flag_parityodd = 6;
				private const int flag_parityeven = 7;
				private const int flag_stopbits2 = 8;
				private const int flag_newprotocol = 9;
				private const uint flag_mask = 0x1ff;

				[FieldSize(2, 12)]
				private DTANSIString name;
				private DTUInt32 baudRate;
				private DTBits<uint> flags;
				[StringLength(12)]
				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
}
				public uint BaudRate
				{
					get { return baudRate.Value; }
					set { baudRate.Value = value; }
}
				public bool IsEnabled
				{
					get { return flags[flag_enable]; }
					set { flags[flag_enable] = value; }
}
				/// <summary>
				/// ASCII and RTU are mutually exclusive: setting one true clears the other, while
				/// setting it false clears only itself, so both may end up off.
				/// </summary>
				public bool IsAscii
				{
					get { return flags[flag_ascii]; }
					set
					{
						if (value)
						{
							flags[flag_rtu] = false;
							flags[flag_ascii] = true;
			}
						else flags[flag_ascii] = false;
					}
				}
				public bool IsRTU
				{
					get { return flags[flag_rtu]; }
					set
					{
						if (value)
						{
							flags[flag_ascii] = false;
							flags[flag_rtu] = true;
			}
						else flags[flag_rtu] = false;
		}
				}
		/// <summary>
		/// Enabling either master role clears the remote-display flag, so a port cannot act as
		/// master and remote display at once.
		/// </summary>
		public bool IsAppMasterRx
				{
					get { return flags[flag_masterRx]; }
					set
					{
						flags[flag_masterRx] = value;
						if(value) flags[flag_remoteDisplay] = false;
					}
				}
				public bool IsAppMasterTx
				{
					get { return flags[flag_masterTx]; }
					set
					{
						flags[flag_masterTx] = value;
						if (value) flags[flag_remoteDisplay] = false;
					}
				}
				/// <summary>
				/// Turning remote display on forces RTU, 57600 baud and enabled, and clears both
				/// master roles. Turning it off changes only its own bit.
				/// </summary>
				public bool IsRemoteDisplay
				{
					get { return flags[flag_remoteDisplay]; }
					set
					{
						if (value)
						{
							IsRTU = true; // Remote Display --> RTU
							baudRate.Value = 57600;
							flags[flag_enable] = true;
							flags[flag_masterRx] = false;
							flags[flag_masterTx] = false;
							flags[flag_remoteDisplay] = true;
		}
						else flags[flag_remoteDisplay] = false;
}
		}
				/// <summary>
				/// Stored as two bits. If both are set, the getter reports Odd. A value other than
				/// the three handled cases leaves both bits unchanged.
				/// </summary>
				public edbParityType Parity
		{
					get
					{
				if (flags[flag_parityodd]) return edbParityType.Odd;
						else if(flags[flag_parityeven]) return edbParityType.Even;
						else return edbParityType.None;
	}
					set
	{
						switch (value)
						{
							case edbParityType.None:
								flags[flag_parityodd] = false;
								flags[flag_parityeven] = false;
								break;
							case edbParityType.Odd:
								flags[flag_parityodd] = true;
								flags[flag_parityeven] = false;
								break;
							case edbParityType.Even:
								flags[flag_parityodd] = false;
								flags[flag_parityeven] = true;
								break;
						}
					}
				}
				public bool StopBits2
				{
					get { return flags[flag_stopbits2]; }
					set { flags[flag_stopbits2] = value; }
				}
				internal bool NewProtocol
				{
					get { return flags[flag_newprotocol]; }
					set { flags[flag_newprotocol] = value; }
				}
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{ }
			}
			#endregion
		}
		#endregion
	}
}
