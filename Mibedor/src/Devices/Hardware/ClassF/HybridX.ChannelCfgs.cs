/*
 * Maps I/O-card channel configuration records onto fixed-size device structures and keeps each
 * record's scaling factor in step with its zero and span values. Each channel class declares its
 * stored DT fields, recomputes the factor in every range setter, and several classes convert
 * values with (raw - inputZero) * factor + outputZero. In the analog and frequency classes,
 * Validate and Write recompute the factor and stamp bit fields 4 and 5 of the channel word before
 * data leaves the object. IOCARDInfo parses a card inventory from a stream, AcanthaLib builds a
 * variable-attribute table, and IOCardCfg gathers a card's channels and sub-cards, where
 * Initialize must run before MoveTo.
 */
namespace Mibedor.Devices.Hardware.ClassF
{
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	
	using Mibedor.Devices.Utilities;
	
	internal partial class HybridX
	{
		private partial class ChannelCfg_AI: ChannelCfg, IAnalogIn
		{
			#region Accessors
			/// <summary>
			/// Shifts the raw reading by inputZero, scales it by factor and adds outputZero; the
			/// result is only meaningful after CalcFactor has run, because the constructor leaves
			/// factor at float.MinValue.
			/// </summary>
			public   float   ConvertRaw(float value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			/// <summary>
			/// Inverts ConvertRaw by removing outputZero, dividing by factor and adding inputZero,
			/// then the int cast truncates toward zero. Example with factor 0.5 and both zeros 0:
			/// 7.9 gives 15.8, stored as 15, so a round trip can lose up to one count.
			/// </summary>
			public   int     RevertEU(float value)
			{
				return (int)(((value - this.outputZero.Value) / this.factor.Value) + this.inputZero.Value);
			}
			#endregion
			
			public ChannelCfg_AI(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
				init(edbChannelType.Analog, edbDataDirection.Input);
				// Factor stays at float.MinValue until Validate or Write calls CalcFactor on the
				// loaded zero and span values.
				this.factor.Value = float.MinValue;
			}

			// DTObject overrides
			public override void Validate()
			{
				base.Validate();
				// Recomputed after the base checks so the factor reflects whatever range values
				// the record now holds.
				CalcFactor(this);
				// Across these classes, bit field 4 holds 1 for analog and 2 for frequency, and
				// field 5 holds 0 for inputs and 1 for outputs; this record is an analog input.
				this.channel[4] = 1u;
				this.channel[5] = 0;
			}
			
			public override void Write(Stream stream)
			{
				// Repeats the Validate fix-ups before serializing, so the stream carries a current
				// factor and the type and direction bits even when Validate was not called first.
				CalcFactor(this);
				this.channel[4] = 1u;
				this.channel[5] = 0;
				base.Write(stream);
			}
			
			public override string ObjectName
			{
				get
				{
					return this.objName;
				}
			}

			/// <summary>
			/// Arguments go in zero, span, zero, span order, input pair first; swapping any of them
			/// changes every later conversion.
			/// </summary>
			private static void CalcFactor(ChannelCfg_AI rec)
			{
				float factor = Miscellaneous.CalculateFactor(rec.inputZero.Value,rec.inputSpan.Value,rec.outputZero.Value,rec.outputSpan.Value);
				
				rec.factor.Value = factor;
			}
		}
		
		/// <summary>
		/// Analog output record whose factor is the reciprocal of the input range alone; outputZero
		/// and outputSpan are stored but take no part in the factor.
		/// </summary>
		private class ChannelCfg_AO: ChannelCfg, IAnalogOut
		{
			internal const int Sz = 68;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString	    name;			
			
			/// <summary>
			/// The eight widths add up to 30 bits of the uint; indexes 4 and 5 are the three-bit
			/// and one-bit fields that Validate and Write set.
			/// </summary>
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint>   channel;
			
			[ObjectID(2)]
			private DTSingle            inputZero;
			
			[ObjectID(3)]
			private DTSingle            inputSpan;
			
			[ObjectID(4)]
			private DTSingle            outputZero;
			
			[ObjectID(5)]
			private DTSingle            outputSpan;
			
			/// <summary>
			/// Unlike the four range fields, factor carries no ObjectID attribute; it is derived by
			/// CalcFactor rather than edited directly.
			/// </summary>
			private DTSingle            factor;
			
			private DTVariableAttribute va;
			private DTUInt16            spare;
			
			#region Accessors
			protected override DTANSIString        vName          {get {  return this.name;    }}
			protected override DTBitFields<uint>   vChannel       {get {  return this.channel; }}
			
			// to be hidden
			[System.ComponentModel.Browsable(false)]
			public override edbChannelType  IOType       {get { return edbChannelType.Analog; }}
			[System.ComponentModel.Browsable(false)]
			public override edbDataDirection IODirection {get { return edbDataDirection.Output; }}
			public override edbSensorClass SensorClass   {get { return edbSensorClass.Unused; }}
			
			public float    InputZero
			{
				get { return inputZero.Value;  }
				// Each range setter recomputes factor at once, so later reads and writes never see
				// a factor from the old range.
				set { inputZero.Value = value; CalcFactor(this); }
			}

			public float    InputSpan
			{
				get { return inputSpan.Value;  }
				set { inputSpan.Value = value; CalcFactor(this); }
			}

			public float    OutputZero
			{
				get { return outputZero.Value;  }
				set { outputZero.Value = value; CalcFactor(this); }
			}

			public float    OutputSpan
			{
				get { return outputSpan.Value;  }
				set { outputSpan.Value = value; CalcFactor(this); }
			}
			
			public IVariableAttribute IVa
			{
				get { return va;  }
				// The new attribute is handed to va.Translate instead of being assigned, so the
				// field keeps referring to the same DTVariableAttribute instance.
				set { va.Translate(value);}
			}
			
            [System.ComponentModel.Browsable(true)]
			public override edbAOTrackMode Mode
			{
				get { return base.Mode; }
				set { base.Mode = value; }
			}
			#endregion
			
			public ChannelCfg_AO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
				init(edbChannelType.Analog, edbDataDirection.Output);
				// Defaults give an input range of 0 to 100 and an output range of 0 to 1;
				// CalcFactor then sets factor to 1/100 = 0.01.
				this.inputZero.Value  = 0f;  
				this.inputSpan.Value  = 100f;  
				this.outputZero.Value = 0f;  
				this.outputSpan.Value = 1f;
				CalcFactor(this);
			}

			// DTObject overrides
			public override void Validate()
			{
				base.Validate();
				CalcFactor(this);
				this.channel[4] = 1u;
				this.channel[5] = 1u;
			}
			
			public override void Read(Stream stream)
			{
				base.Read(stream);
				// Validating straight after loading recomputes factor and rewrites bit fields 4
				// and 5 from the freshly read values, so a record read from a stream is consistent
				// before any caller uses it.
				Validate();
			}

			public override void Write(Stream stream)
			{
				CalcFactor(this);
				this.channel[4] = 1u;
				this.channel[5] = 1u;
				base.Write(stream);
			}
			
			public override string ObjectName
			{
				get
				{
					return this.objName;
				}
			}

			private static void CalcFactor(ChannelCfg_AO rec)
			{
				// Example: inputZero 20 and inputSpan 120 give span 100 and factor 0.01; equal
				// zero and span give factor 0 instead of an infinite result from 1/0.
				float span = rec.inputSpan.Value - rec.inputZero.Value;
				rec.factor.Value = (span == 0) ? 0 : 1/span;
			}
		}
        
		/// <summary>
		/// Frequency input record; it converts with the same shift, scale and shift formula as the
		/// analog input and adds an int overload for counts.
		/// </summary>
		private class ChannelCfg_FI: ChannelCfg, IFrequencyIn
		{
			internal const int Sz = 60;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString name;			
			
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint> channel;

			[ObjectID(2)]
			private DTSingle inputZero;
			
			[ObjectID(3)]
			private DTSingle inputSpan;

			[ObjectID(4)]
			private DTSingle outputZero;
			
			[ObjectID(5)]
			private DTSingle outputSpan;
			
			private DTSingle factor;

			#region Accessors
			protected override DTANSIString        vName         {get {  return this.name;    }}
			protected override DTBitFields<uint>   vChannel      {get {  return this.channel; }}
			
			// to be hidden
			[System.ComponentModel.Browsable(false)]
			public override edbChannelType IOType {get { return edbChannelType.Frequency; }}
			[System.ComponentModel.Browsable(false)]
			public override edbDataDirection IODirection {get { return edbDataDirection.Input; }}

			/// <summary>
			/// Hides the base SensorClass with a property whose getter passes through and whose
			/// setter discards the value, so the sensor class cannot be changed through this
			/// record.
			/// </summary>
			public new edbSensorClass SensorClass
			{
				get { return base.SensorClass;  }
				set { }
			}
			
			public float InputZero
			{
				get { return inputZero.Value;  }
				// The input range setters go through Translate while the output ones assign Value
				// directly; in both cases the factor is recomputed immediately afterwards.
				set { inputZero.Translate(value); CalcFactor(this); }
			}
			
			public float InputSpan
			{
				get { return inputSpan.Value;  }
				set { inputSpan.Translate(value); CalcFactor(this); }
			}

			public float OutputZero
			{
				get { return outputZero.Value;  }
				set { outputZero.Value = value; CalcFactor(this); }
			}
			
			public float OutputSpan
			{
				get { return outputSpan.Value;  }
				set { outputSpan.Value = value; CalcFactor(this); }
			}
			#endregion
			
			/// <summary>
			/// The int is promoted to float before the subtraction, so counts above 2^24 lose
			/// precision just as they would through the float overload.
			/// </summary>
			public   float   ConvertRaw(int value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public   float   ConvertRaw(float value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public   int     RevertEU(float value)
			{
				return (int)(((value - this.outputZero.Value) / this.factor.Value) + this.inputZero.Value);
			}

			public ChannelCfg_FI(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
				init(edbChannelType.Frequency, edbDataDirection.Input);
				this.inputZero.Value  = 0f;  
				this.inputSpan.Value  = 100f;  
				this.outputZero.Value = 0f;  
				this.outputSpan.Value = 1f;
				// Seeds the factor from the default ranges of 0 to 100 in and 0 to 1 out through
				// Miscellaneous.CalculateFactor.
				CalcFactor(this);
			}

			// DTObject overrides
			public override void Validate()
			{
				base.Validate();
				CalcFactor(this);
				// Frequency channels put 2 in bit field 4 where analog channels put 1; field 5
				// stays 0 for an input.
				this.channel[4] = 2u;
				this.channel[5] = 0;
			}

			public override void Write(Stream stream)
			{
				CalcFactor(this);
				this.channel[4] = 2u;
				this.channel[5] = 0;
				base.Write(stream);
			}
			
			public override string ObjectName
			{
				get
				{
					return this.objName;
				}
			}

			private static void CalcFactor(ChannelCfg_FI rec)
			{
				rec.factor.Value = Miscellaneous.CalculateFactor(rec.inputZero.Value,rec.inputSpan.Value,rec.outputZero.Value,rec.outputSpan.Value);
			}
		}

		/// <summary>
		/// Frequency output record; like the analog output, its factor is the reciprocal of the
		/// input range only.
		/// </summary>
		private class ChannelCfg_FO: ChannelCfg, IFrequencyOut
		{
			internal const int Sz = 76;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString        name;			
			
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint>   channel;

			[ObjectID(2)]
			private DTSingle            inputZero;
			
			[ObjectID(3)]
			private DTSingle            inputSpan;

			[ObjectID(4)]
			private DTSingle            outputZero;
			
			[ObjectID(5)]
			private DTSingle            outputSpan;
			
			private DTSingle            factor;

			private DTVariableAttribute va;
			private DTUInt16            spare;
			private DTUInt32            param1;
			private DTUInt32            param2;

			#region Accessors
			protected override DTANSIString     vName   {get {  return this.name;    }}
			protected override DTBitFields<uint>vChannel{get {  return this.channel; }}
			
			// to be hidden
			[System.ComponentModel.Browsable(false)]
			public override edbChannelType    IOType       {get { return edbChannelType.Frequency; }}
			[System.ComponentModel.Browsable(false)]
			public override edbDataDirection  IODirection  {get { return edbDataDirection.Output; }}
			public override edbSensorClass    SensorClass  {get { return edbSensorClass.Unused; }}

			public float InputZero
			{
				get { return inputZero.Value;  }
				set { inputZero.Value = value; CalcFactor(this); }
			}
			
			public float InputSpan
			{
				get { return inputSpan.Value;  }
				set { inputSpan.Value = value; CalcFactor(this); }
			}

			public float OutputZero
			{
				get { return outputZero.Value;  }
				set { outputZero.Value = value; CalcFactor(this); }
			}
			
			public float OutputSpan
			{
				get { return outputSpan.Value;  }
				set { outputSpan.Value = value; CalcFactor(this); }
			}

			[System.ComponentModel.Browsable(false)]
			public float PWMFrequency
			{
				get { return 0; }
				set {}
			}
			
			public IVariableAttribute Va
			{
				get { return va;  }
				set { va.Translate(value);}
			}
			
			public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
			{
				Period = 0;
				PRS1 = PRS0 = 0;               
				return 0;
			}
			#endregion

			public ChannelCfg_FO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
				init(edbChannelType.Frequency, edbDataDirection.Output);
				this.inputZero.Value  = 0f;  
				this.inputSpan.Value  = 100f;  
				this.outputZero.Value = 0f;  
				this.outputSpan.Value = 1f;
				CalcFactor(this);
			}

			// DTObject overrides
			public override void Validate()
			{
				base.Validate();
				CalcFactor(this);
				// Field 4 = 2 and field 5 = 1 mark a frequency output, the same values Write
				// stamps before serializing.
				this.channel[4] = 2u;
				this.channel[5] = 1u;
			}
			
			public override void Write(Stream stream)
			{
				CalcFactor(this);
				this.channel[4] = 2u;
				this.channel[5] = 1u;
				base.Write(stream);
			}
			
			public override string ObjectName
			{
				get
				{
					return this.objName;
				}
			}

			private static void CalcFactor(ChannelCfg_FO rec)
			{
				// Same rule as ChannelCfg_AO: defaults of 0 and 100 give factor 0.01, and a
				// zero-width range gives 0.
				float span = rec.inputSpan.Value - rec.inputZero.Value;
				rec.factor.Value = (span == 0) ? 0 : 1/span;
			}
		}

		private partial class ChannelCfg_ADFIO: ChannelCfg, IAcanthaADFIOChannelCfg
		{
			/// <summary>
			/// One record serves discrete, analog and frequency roles: InternalType picks the
			/// ObjectID it reports and which input pair _recalc uses, and the constructor leaves
			/// type and direction unset until Setup passes them to init.
			/// </summary>
			internal const int Sz = 78;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString name;			
			
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint> channel;
			
			private DTEnum<edbDiscreteOutputActiveState>    dOActiveState;
			private DTEnum<edbDiscreteActiveState>          diActiveState;
			
			[FieldSize(1, 2)]
			private DTBytes             padding;
			/// <summary>
			/// The input range is stored twice, as integers used for analog and frequency inputs
			/// and as floats used for outputs; _recalc reads only the pair that matches
			/// InternalType.
			/// </summary>
			private DTInt32             inputIntZero;
			private DTSingle            inputFltZero;
			private DTInt32             inputIntSpan;
			private DTSingle            inputFltSpan;
			private DTSingle            outputFltZero;
			private DTSingle            outputFltSpan;
			private DTSingle            factor;
			private DTVariableAttribute var;
			
			#region Accessors
			protected override DTANSIString vName        {get { return this.name;    }}
			protected override DTBitFields<uint> vChannel{get { return this.channel; }}

			public edbDiscreteActiveState          DiscreteActiveState     {get { return this.diActiveState.Value; } set { this.diActiveState.Value = value; }}
			public edbDiscreteOutputActiveState    DiscreteOutputActiveState{get { return this.dOActiveState.Value;  } set { this.dOActiveState.Value  = value; }}
			
			// IDiscreteIn
			public     edbDiscreteActiveState      State {get { return this.diActiveState.Value; } set { this.diActiveState.Value = value; }}
			/// Discrete capture mode
			edbInputDiscreteAction IDiscreteIn.Mode {get { return edbInputDiscreteAction.Standard; } set { }}

			// IDiscreteOut
			edbDiscreteOutputActiveState IDiscreteOut.State {get { return this.dOActiveState.Value; } set { this.dOActiveState.Value = value; }}

			// Analog
			edbSensorClass IAnalogIn.SensorClass
			{
				get
				{
					return base.SensorClass;
				}
                // Setting the sensor class through the IAnalogIn or the IFrequencyIn view stores
                // it with SetParam, while reading returns base.SensorClass, so both views share
                // one value.
                set {  SetParam(value); }
			}
			
			public int InputZeroI
            {
				get { return inputIntZero.Value;  }
				// Changing any range value reruns _recalc, which updates factor only from the pair
				// of fields that InternalType selects.
				set { inputIntZero.Value = value; _recalc(this); }
            }
            public int InputSpanI
			{
				get { return inputIntSpan.Value;  }
				set { inputIntSpan.Value = value; _recalc(this); }
            }
            // Calculator accessors
			public float InputZero
			{
                get { return inputFltZero.Value;  }
				set { inputFltZero.Value = value; _recalc(this); }
			}
			public float InputSpan
			{
                get { return inputFltSpan.Value;  }
				set { inputFltSpan.Value = value; _recalc(this); }
			}
			public float OutputZero
			{
                get { return outputFltZero.Value;  }
				set { outputFltZero.Value = value; _recalc(this); }
			}
			public float OutputSpan
			{
                get { return outputFltSpan.Value;  }
				set { outputFltSpan.Value = value; _recalc(this); }
			}
			public IVariableAttribute IVa
			{
				get { return var;  }
				set { var.Translate(value);}
			}

			// IFrequencyIn
			edbSensorClass IFrequencyIn.SensorClass
			{
				get
				{
					return base.SensorClass;
				}
                set {  SetParam(value); }
			}
			public IVariableAttribute Va
			{
				get { return var;  }
				set { var.Translate(value);}
			}
			
			public float PWMFrequency
			{
				get { return 0; }
				set {}
			}
			#endregion
		
			/// <summary>
			/// True only for the Flow, CowFlow and Meter sensor classes; every other class returns
			/// false.
			/// </summary>
			public bool IsSensor
			{
				get
				{
                    switch (this.SensorClass)
                    {
                        case edbSensorClass.Flow:
                        case edbSensorClass.CowFlow:
						case edbSensorClass.Meter:
							return true;
                    }
					return false;
				}
			}
			
			public void AssignSensorClass(edbSensorClass sensorClass)
			{
				SetParam(sensorClass);
				
			}
			
			/// <summary>
			/// Each internal I/O type maps to a fixed object identifier, and any InternalType
			/// outside the six cases yields -1.
			/// </summary>
			public override int ObjectID
			{
				get
				{
					// Identifies the ObjectID for this channel based upon
					// the I/O Card type and the internal base type
					switch (InternalType)
					{
						case InternalIOType.DI: return 931;
						case InternalIOType.DO: return 932;
						case InternalIOType.AI: return  75;
						case InternalIOType.AO: return  76;
						case InternalIOType.FI: return  77;
						case InternalIOType.FO: return  78;
					}
					return -1;
				}
			}
			/// <summary>
			/// Because the constructor does not call init, callers set the channel type and
			/// direction here after construction.
			/// </summary>
			public void Setup(edbChannelType chTyp, edbDataDirection dir)
			{
				init(chTyp, dir);
			}
			
			public ChannelCfg_ADFIO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
			}
			
			/// <summary>
			/// Factor becomes output range over input range. For AI and FI the integer input pair
			/// is used: outputs 0 to 10 with inputs 0 to 4000 give 10/4000 = 0.0025. For AO and FO
			/// the float input pair is used. A zero input range, or any other InternalType, leaves
			/// factor unchanged.
			/// </summary>
			private static void _recalc(ChannelCfg_ADFIO obj)
			{
				float outputSpan = obj.outputFltSpan.Value - obj.outputFltZero.Value;
				switch(obj.InternalType)
				{
					case InternalIOType.AI:
					case InternalIOType.FI:
						int inSpan = obj.inputIntSpan.Value - obj.inputIntZero.Value;
						if (inSpan != 0) obj.factor.Value = (outputSpan / inSpan);
						break;
						
					case InternalIOType.AO:
					case InternalIOType.FO:
						float inputSpan = obj.inputFltSpan.Value - obj.inputFltZero.Value;
						if (inputSpan != 0) obj.factor.Value = (outputSpan / inputSpan);
						break;
				}
			}
			
			public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
			{
               Period = 0;
				PRS1 = PRS0 = 0;               
				return 0;
			}
		}

		private partial class ChannelCfg_DIX: ChannelCfg, IAcanthaADFIODiscreteIn
		{
			/// <summary>
			/// Discrete input record that also carries a scaling range, so it converts raw values
			/// with the same formula as the analog and frequency inputs.
			/// </summary>
			internal const int Sz = 64;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString name;			
			
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint> channel;
			
			[ObjectID(9)]
			private DTEnum<edbDiscreteActiveState>      senseState;
			/// <summary>
			/// This byte sits between the sense state and the pad bytes. Frequency reads it as a
			/// flag.
			/// </summary>
			private DTByte                              isFrequency;

			[FieldSize(1, 2)]
			private DTBytes padding;
			
			[ObjectID(2)]
			private DTSingle inputZero;
			
			[ObjectID(3)]
			private DTSingle inputSpan;
			
			[ObjectID(4)]
			private DTSingle outputZero;
			
			[ObjectID(5)]
			private DTSingle outputSpan;
			
			private DTSingle factor;

			#region Accessors
			protected override DTANSIString        vName         {get {  return this.name;    }}
			protected override DTBitFields<uint>   vChannel      {get {  return this.channel; }}
			
			/// <summary>
			/// Reads and writes the sense state stored under ObjectID 9.
			/// </summary>
			public     edbDiscreteActiveState State {get { return this.senseState.Value; } set { this.senseState.Value = value; }}
			
            [System.ComponentModel.Browsable(false)]
			public     edbInputDiscreteAction Mode 
			{
				// Always reports Standard and the setter ignores its value, so the capture mode
				// cannot be changed through this record.
				get { return edbInputDiscreteAction.Standard; }
				set {  }
			}

			public float InputZero
			{
				get { return inputZero.Value;  }
				set { inputZero.Translate(value); CalcFactor(this); }
			}
			
			public float InputSpan
			{
				get { return inputSpan.Value;  }
				set { inputSpan.Translate(value); CalcFactor(this); }
			}

			public float OutputZero
			{
				get { return outputZero.Value;  }
				set { outputZero.Value = value; CalcFactor(this); }
			}
			
			public float OutputSpan
			{
				get { return outputSpan.Value;  }
				set { outputSpan.Value = value; CalcFactor(this); }
			}
			
			#endregion

			#region Interface Implementations
			/// <summary>
			/// The constructor seeds neither the range nor the factor, so results depend on values
			/// loaded into the record or set through a range setter beforehand.
			/// </summary>
			public float ConvertRaw(int value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public float ConvertRaw(float value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public int RevertEU(float value)
			{
				return (int)(((value - this.outputZero.Value) / this.factor.Value) + this.inputZero.Value);
			}
			#endregion
		
			/// <summary>
			/// Unlike the analog and frequency records, this constructor neither calls init nor
			/// seeds the range or factor.
			/// </summary>
			public ChannelCfg_DIX(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
			}

			private static void CalcFactor(ChannelCfg_DIX rec)
			{
				// Same calculation as the frequency input, rerun by each of the four range
				// setters.
				rec.factor.Value = Miscellaneous.CalculateFactor(rec.inputZero.Value,rec.inputSpan.Value,rec.outputZero.Value,rec.outputSpan.Value);
			}
		}
		
		private partial class ChannelCfg_DOX: ChannelCfg, IAcanthaADFIODiscreteOut
		{
			/// <summary>
			/// Declares the same Sz of 64 and the same field sequence as ChannelCfg_DIX, including
			/// the sense state, flag byte, padding and range fields.
			/// </summary>
			internal const int Sz = 64;  // Struct size
			
			[FieldSize(2, 18)]
			private DTANSIString        name;			
			
			[BitField(new int[]{ 8, 5, 3, 4, 3, 1, 4, 2 })]
			private DTBitFields<uint>   channel;
			
			[ObjectID(9)]
			private DTEnum<edbDiscreteActiveState>      senseState;
			private DTByte                              isFrequency;
			
			[FieldSize(1, 2)]
			private DTBytes             padding;
			
			[ObjectID(2)]
			private DTSingle            inputZero;
			
			[ObjectID(3)]
			private DTSingle            inputSpan;
			
			[ObjectID(4)]
			private DTSingle            outputZero;
			
			[ObjectID(5)]
			private DTSingle            outputSpan;
			
			private DTSingle            factor;

			#region Accessors
			protected override DTANSIString        vName         {get {  return this.name;    }}
			protected override DTBitFields<uint>   vChannel      {get {  return this.channel; }}
			
			/// <summary>
			/// Maps to the ObjectID 9 sense-state field, just as the discrete input record does.
			/// </summary>
			public     edbDiscreteActiveState State {get { return this.senseState.Value; } set { this.senseState.Value = value; }}
            
            [System.ComponentModel.Browsable(false)]
			public     edbInputDiscreteAction Mode {get { return edbInputDiscreteAction.Standard; } set {}}
			
			public float InputZero
			{
				get { return inputZero.Value;  }
				set { inputZero.Translate(value); CalcFactor(this); }
			}
			
			public float InputSpan
			{
				get { return inputSpan.Value;  }
				set { inputSpan.Translate(value); CalcFactor(this); }
			}

			public float OutputZero
			{
				get { return outputZero.Value;  }
				set { outputZero.Value = value; CalcFactor(this); }
			}
			
			public float OutputSpan
			{
				get { return outputSpan.Value;  }
				set { outputSpan.Value = value; CalcFactor(this); }
			}
			#endregion

			#region Interface Implementations
			public float ConvertRaw(int value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public float ConvertRaw(float value)
			{
				return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
			}
			
			public int RevertEU(float value)
			{
				// The int cast truncates: with factor 2 and both zeros 0, an input of 5 gives 2.5
				// and reverts to 2.
				return (int)(((value - this.outputZero.Value) / this.factor.Value) + this.inputZero.Value);
			}
			#endregion

			public ChannelCfg_DOX(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
			}

			private static void CalcFactor(ChannelCfg_DOX rec)
			{
				rec.factor.Value = Miscellaneous.CalculateFactor(rec.inputZero.Value,rec.inputSpan.Value,rec.outputZero.Value,rec.outputSpan.Value);
			}
		}

        public class IOCARDInfo
		{
			public const int MAX_DEF_CARDS = 30;
			/// <summary>
			/// 1088 matches an 8-byte header of two uint32 words plus MAX_DEF_CARDS records of 36
			/// bytes each (30 * 36 = 1080).
			/// </summary>
			public const int Sz = 1088;
			
			public CARDInfo[] Items;
			private IOCARDInfo() { }
			public IOCARDInfo(Stream stream)
			{
				// The leading size word is read to move past it; the count that follows decides
				// how many records are parsed.
				uint sz = Serialization.ReadUInt32(stream);
				uint count = Serialization.ReadUInt32(stream);
				// A count above 30 raises InvalidDataException before any array is allocated, so a
				// corrupt header cannot produce an oversized Items array.
				if (count > MAX_DEF_CARDS)
					throw new InvalidDataException(string.Format("Card count {0} exceeds the maximum of {1}.", count, MAX_DEF_CARDS));
				Items = new CARDInfo[count];
				// Records are read back to back from the current stream position; a count of 0
				// leaves Items as an empty array rather than null.
				for (int i=0; i<(long)count; i++)
				  Items[i] = new CARDInfo(stream);
			}
			
			/// <summary>
			/// One 36-byte card record: a 12-byte serial id, four single bytes and five uint32
			/// values.
			/// </summary>
			public class CARDInfo
			{
				public const int IOCARD_SERIALNUM_SZ = 12;
				private string sn;
				
				public byte[] uid = new byte[IOCARD_SERIALNUM_SZ];
				public byte cardAddress;
				public edbCardType type;
				public byte ordinalFirstSensorIndex;
				/// <summary>
				/// This byte is read from the stream but not otherwise used.
				/// </summary>
				private byte reserved;
				public uint hConfig;
				public uint hData;
				public uint commFailConsec;
				public uint commFailTotal;
				public uint commTotal;
				
				/// <summary>
				/// Starts false and is set true by Read only when the uid holds at least one byte
				/// other than 0xFF.
				/// </summary>
				public bool isValid = false;
				
				public CARDInfo() { }
				public CARDInfo(Stream stream) { Read(stream); }
				
				public void Read(Stream stream)
				{
					// The read order must match the record layout exactly; reordering any read
					// shifts every field after it.
					Serialization.ReadBytes(stream, this.uid);
					this.cardAddress             = Serialization.ReadByte(stream);
					this.type                    = (edbCardType)Serialization.ReadByte(stream);
					this.ordinalFirstSensorIndex = Serialization.ReadByte(stream);
					this.reserved                = Serialization.ReadByte(stream);
					this.hConfig                 = Serialization.ReadUInt32(stream);
					this.hData                   = Serialization.ReadUInt32(stream);
					this.commFailConsec          = Serialization.ReadUInt32(stream);
					this.commFailTotal           = Serialization.ReadUInt32(stream);
					this.commTotal               = Serialization.ReadUInt32(stream);
					this.sn = _sn2String(this.uid);
					// An all-0xFF uid leaves isValid as it was, so a freshly constructed record
					// stays invalid.
					for(int i=0; i<uid.Length; i++)
					{
						if (uid[i] != 0xFF)
						{
						    this.isValid = true;
						    break;
						}
					}
				}
				
				public override string ToString()
				{
					// Formats as the card type name, then " SN:", then the serial string built by
					// _sn2String.
					return string.Format("{0} SN:{1}", this.type.ToString(),this.sn);
				}
				
				/// <summary>
				/// Builds "first:last" from the 12-byte uid: bytes 6 to 11 in order form the first
				/// part, and bytes 0 to 5 reversed form the second, with zero bytes shown as
				/// spaces. Example: bytes 0 to 5 of '1','2','3',0,0,0 give "   321". Zero bytes
				/// among 6 to 11 stay NUL characters.
				/// </summary>
				private static string _sn2String(byte[] data)
				{
					char[] first = {
					   (char)data[6],
					   (char)data[7],
					   (char)data[8],
					   (char)data[9],
					   (char)data[10],
					   (char)data[11]
					};
					
					char[] last = new char[6];
					for(int i=0; i< 6; i++)
					{
						last[5-i] = (data[i]==0) ? ' ' : (char)data[i];
					}
					return string.Format("{0}:{1}",new string(first), new string(last));
				}
			}
		}
		
		private sealed class AcanthaLib
		{
			/// <summary>
			/// Rebuilds pgm from scratch: after Wipe it appends one DTVariableAttribute per element
			/// of iArray, recording the element index, its section's native code as an OSAccessCode
			/// and its byte offset.
			/// </summary>
			public static void PrepareWrite(
                IDeviceObject               iOwner,
				DTArray<DTVariableAttribute>pgm,
				IDeviceArray                iArray)
			{
				pgm.Wipe();
				uint offset = 0;
				for(int i=0; i<iArray.Count;i++)
				{
					// Every element must be an IDeviceObject; a null from the as cast would throw
					// at obj.Section.
					IDeviceObject obj = iArray.GetAbsObject(i) as IDeviceObject;
					IDeviceSection section = obj.Section;
					pgm.AddItem(
						new DTVariableAttribute(iOwner, offset, i, (OSAccessCode)section.NativeCode, obj.ByteOffset, 0, true));
					// Entries are packed 6 bytes apart, so three elements get offsets 0, 6 and 12.
					offset += 6;
				}
			}
		}

		public partial class IOCardCfg: DeviceObject, IAcanthaIOCard
		{
			/// <summary>
			/// allChannels holds every channel found under this card but not under nested cards,
			/// and subCards holds the nested cards; Initialize fills both.
			/// </summary>
			protected ChannelCfg[]   allChannels;
			protected ChannelCfg[]   sensors;
			protected IOCardCfg[]    subCards;
			protected edbCardType    eCardType;
			private   string         defaultName;
			
			public virtual int CardAddress
			{
				// Defaults to Ordinal; derived cards may override it.
				get{ return this.Ordinal; }
			}
			
			public virtual edbCardType CardType
			{
				get{ return edbCardType.Unknown; } // derived class overrides
			}
			
			public virtual string Name
			{
				get { return null; }
				set {}
			}
			
			public string DefaultName
			{
				get{  return this.defaultName;    }
				set{ this.defaultName = value; }
			}

			public IDeviceArray GetChannels(edbChannelType typ, edbDataDirection dir)
			{
				// _getChannelsOfType picks the matching channels, which are wrapped in a DTArray
				// of the record class for that type and direction; a channel type outside the
				// three cases returns null.
				var list = _getChannelsOfType(this, typ, dir);
				switch(typ)
				{
					case edbChannelType.Discrete: return (dir==edbDataDirection.Input) ? new DTArray<  ChannelCfg_DI>(this, list) : new DTArray<  ChannelCfg_DO>(this, list);
					case edbChannelType.Analog:   return (dir==edbDataDirection.Input) ? new DTArray<  ChannelCfg_AI>(this, list) : new DTArray<  ChannelCfg_AO>(this, list);
   					case edbChannelType.Frequency:return (dir==edbDataDirection.Input) ? new DTArray<  ChannelCfg_FI>(this, list) : new DTArray<  ChannelCfg_FO>(this, list);
				}
				return null;
			}
			
			public ChannelCfg[] AllChannels{ get{ return this.allChannels; } }
			public ChannelCfg[] Sensors{ get{ return this.sensors; } }
			
			/// <summary>
			/// Zero until Initialize has filled subCards.
			/// </summary>
			public   int                SubCardCount{get{ return (this.subCards != null) ? this.subCards.Length : 0; }}
			public   IAcanthaIOCard     this[int index]
			{
				get
				{
					// Out-of-range indexes and a card without sub-cards return null rather than
					// throwing.
					if ((this.subCards != null) && (index >= 0) && (index < this.subCards.Length))
						return this.subCards[index];
					return null;
				}
			}
			
			public IOCardCfg(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi):
				base(pIObj, objId, ofs, idx, fi)
			{
			}             
			
			/// <summary>
			/// Needs Initialize to have run, since subCards is used without a null check. After
			/// moving itself the card realigns its channels to its new Ordinal and card type, then
			/// renumbers each sub-card by position while keeping that sub-card's current byte
			/// offset.
			/// </summary>
			public override void MoveTo(int index, uint byteOffset)
			{
				base.MoveTo(index, byteOffset);
				_alignChannels(this.Ordinal, this.CardType);
				for( int i=0; i< this.subCards.Length; i++)
					this.subCards[i].MoveTo(i,this.subCards[i].ByteOffset);
			}
			
			public virtual void Initialize()
			{
				// Channels are gathered first, then sub-cards, which are initialized recursively
				// before this card's type is stamped on its own channels; sub-card channels are
				// not in this list, so each card stamps only its own.
				this.allChannels = _getAllChannels(this);
				this.subCards    = _getAllIOCards(this);
				for(int i=0; i<this.subCards.Length; i++)
					this.subCards[i].Initialize();
			 	_assignCardType(CardType, allChannels);
			}
			public virtual void XRef(){}

			private static void _assignCardType(edbCardType cType, ChannelCfg[] list)
			{
				// A null or empty list is a no-op.
				if (list==null || list.Length==0) return;
				
				for( int i=0; i<list.Length; i++)
					list[i].SetParam(cType);

			}
			/// <summary>
			/// Stamps both the owning card's type and the given address on each channel through two
			/// SetParam overloads.
			/// </summary>
			private static void _assignCardAddress(IOCardCfg ioCard, int address, ChannelCfg[] list)
			{
				if (list==null || list.Length==0) return;
				
				for(int i=0; i<list.Length; i++)
				{
					list[i].SetParam(ioCard.CardType);
					list[i].SetParam(address);
				}
			}

			protected static ChannelCfg[] _getAllChannels(IOCardCfg ioCard)
			{
				List<ChannelCfg> list = new List<ChannelCfg>();
				_getChannels(ioCard, list);
				return list.ToArray();
			}
			
			/// <summary>
			/// Depth-first walk: a ChannelCfg is collected without descending further, arrays are
			/// walked through their mapped elements and other objects through Children, and any
			/// IOCardCfg met below the starting object is skipped, so a card never collects its
			/// sub-cards' channels.
			/// </summary>
			protected static void _getChannels(IDeviceObject iObj, List<ChannelCfg> list)
			{
				if (iObj == null ) return;
				
				if (iObj is ChannelCfg) 
					list.Add(iObj as ChannelCfg);
				else if (iObj.IsArray)
				{
					if (((IDeviceArray)iObj).Count > 0)
					{
						var ar = iObj as IDeviceArray;
						for (int i=0; i< ar.Count; i++)
						{
							var o = ar.GetMappedObject(i) as IDeviceObject;
							if (!(o is IOCardCfg)) 
							     _getChannels(o, list);
						}
					}
				}
				else if ((iObj.Children != null) && (iObj.Children.Length > 0))
					for(int i=0; i< iObj.Children.Length; i++)
						if (!(iObj.Children[i] is IOCardCfg)) // do not process cards beyond this one
							_getChannels(iObj.Children[i], list);
			}
			/// <summary>
			/// Only the direct children are visited here; each is passed to _getIOCards with a
			/// shared list, which is returned as an array.
			/// </summary>
			private static IOCardCfg[] _getAllIOCards(IOCardCfg ioCard)
			{
				List<IOCardCfg> list = new List<IOCardCfg>();
				for(int i = 0; i< ioCard.children.Length; i++)
					_getIOCards(ioCard.children[i], list);
				
				return list.ToArray();
			}
		}
	}
}
