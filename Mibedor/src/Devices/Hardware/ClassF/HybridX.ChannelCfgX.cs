using System;

namespace Mibedor.Devices.Hardware.ClassF
{
	internal partial class HybridX
	{
		private partial class ChannelCfg_ADFIO
		{
			#region Interface Implementations
			/// <summary>
			/// Input kinds scale raw counts from the integer zero: (value - inputIntZero) * factor
			/// + outputFltZero, with the factor _recalc derives from the integer span.
			/// </summary>
			public float ConvertRaw(int value)
			{
				return ((value - this.inputIntZero.Value) * this.factor.Value + this.outputFltZero.Value);
			}

			public float ConvertRaw(float value)
			{
				return ((value - this.inputIntZero.Value) * this.factor.Value + this.outputFltZero.Value);
			}

			/// <summary>
			/// Inverse of ConvertRaw; the cast to int truncates toward zero.
			/// </summary>
			public int RevertEU(float value)
			{
				return (int)(((value - this.outputFltZero.Value) / this.factor.Value) + this.inputIntZero.Value);
			}
			#endregion
		}

		private partial class ChannelCfg_DIX
		{
			#region Interface Implementations
			public bool Frequency
			{
				get { return this.isFrequency.Value != 0; }
				set { this.isFrequency.Value = (byte)(value ? 1 : 0); }
			}

			edbSensorClass IFrequencyIn.SensorClass
			{
				get { return base.SensorClass; }
				set { SetParam(value); }
			}
			#endregion
		}

		private partial class ChannelCfg_DOX
		{
			#region Interface Implementations
			public bool Frequency
			{
				get { return this.isFrequency.Value != 0; }
				set { this.isFrequency.Value = (byte)(value ? 1 : 0); }
			}

			/// <summary>
			/// The output state shares the sense-state byte: Open is DeEnergized, Closed is
			/// Energized.
			/// </summary>
			edbDiscreteOutputActiveState IDiscreteOut.State
			{
				get { return (edbDiscreteOutputActiveState)this.senseState.Value; }
				set { this.senseState.Value = (edbDiscreteActiveState)value; }
			}

			/// <summary>
			/// The record has no variable attribute; nothing drives this output.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			public IVariableAttribute Va
			{
				get { return null; }
				set { }
			}

			[System.ComponentModel.Browsable(false)]
			public float PWMFrequency
			{
				get { return 0; }
				set { }
			}

			/// <summary>
			/// Always reports zero prescalers and period and returns 0.
			/// </summary>
			public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
			{
				Period = 0;
				PRS1 = PRS0 = 0;
				return 0;
			}
			#endregion
		}
	}
}
