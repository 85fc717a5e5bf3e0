using System;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTTimestamp

	/// <summary>
	/// A device time stamp: a 32-bit count of seconds since 1970-01-01 (device local time).
	/// Value shows it as a DateTime, RawValue is the stored count.
	/// </summary>
	public class DTTimestamp : DeviceObject
	{
		private static readonly DateTime epoch = new DateTime(1970, 1, 1);
		private uint value;
		private bool isAlias;

		public DTTimestamp(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		/// <summary>
		/// A view of the parent's value (ExtendedField), taking no space of its own.
		/// </summary>
		public DTTimestamp(DeviceObject parent, int id) : base(parent, id, parent.ByteOffset, -1, (FieldInfo)null)
		{
			isAlias = true;
		}

		public uint RawValue
		{
			get { return isAlias ? Convert.ToUInt32(Parent) : value; }
			set
			{
				if (isAlias)
					Parent.Translate(value);
				else if (this.value != value)
				{
					uint old = this.value;
					this.value = value;
					SetDirty(old, value);
				}
			}
		}

		public DateTime Value
		{
			get { return ConvertToDateTime(RawValue); }
			set { RawValue = ConvertToTimestamp(value); }
		}

		public bool IsValid
		{
			get { return IsValidTimestamp(RawValue); }
		}

		/// <summary>
		/// The time the given number of seconds after this stamp.
		/// </summary>
		public DateTime DeltaTime(uint seconds)
		{
			return Value.AddSeconds(seconds);
		}

		/// <summary>
		/// The time the given analysis ticks (15 per second) after this stamp.
		/// </summary>
		public DateTime DeltaTime(DTAnalysisTicks15 ticks)
		{
			return Value.AddSeconds(DTAnalysisTicks15.ConvertToSeconds(ticks.Value));
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.Timestamp;
		public override int BitSize => 32;
		public override void Validate() { }

		public override void Read(Stream stream)
		{
			value = Serialization.ReadUInt32(stream);
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			Serialization.Write(value, stream);
			isDirty = false;
		}

		public override void Translate(object obj)
		{
			try
			{
				if (obj == null) RawValue = 0;
				else if (obj is DTTimestamp) RawValue = ((DTTimestamp)obj).RawValue;
				else if (obj is DateTime) Value = (DateTime)obj;
				else if (obj is string)
				{
					if (DateTime.TryParse(obj.ToString(), out var x)) Value = x;
				}
				else RawValue = Convert.ToUInt32(obj);
			}
			catch { }
		}

		public override string Text => ToString();
		public override string ToString() => Format(RawValue);

		/// <summary>
		/// 0 and 0xFFFFFFFF (erased memory) are not times.
		/// </summary>
		public static bool IsValidTimestamp(uint timestamp)
		{
			return timestamp != 0 && timestamp != uint.MaxValue;
		}

		public static uint ConvertToTimestamp(DateTime dateTime)
		{
			return (uint)(dateTime - epoch).TotalSeconds;
		}

		public static DateTime ConvertToDateTime(uint timestamp)
		{
			return epoch.AddSeconds(timestamp);
		}

		public static DateTime ConvertToDateTime(uint timestamp, DeviceClass devClass)
		{
			return ConvertToDateTime(timestamp);
		}

		public static string Format(uint timestamp)
		{
			return ConvertToDateTime(timestamp).ToString();
		}

		public static string Format(uint timestamp, DeviceClass devClass)
		{
			return ConvertToDateTime(timestamp, devClass).ToString();
		}
	}

	#endregion

	#region Analysis ticks

	/// <summary>
	/// Analysis time in ticks of the 15 Hz analysis clock, stored as UInt16.
	/// </summary>
	public class DTAnalysisTicks15 : DTValue<ushort>
	{
		public const int TicksPerSecond = 15;

		public DTAnalysisTicks15(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTAnalysisTicks15(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.AnalysisTicks;
		public override int BitSize => 16;
		protected override ushort ReadValue(Stream stream) => Serialization.ReadUInt16(stream);
		protected override void WriteValue(Stream stream, ushort v) => Serialization.Write(v, stream);

		/// <summary>
		/// Whole seconds, fractions dropped.
		/// </summary>
		public uint UInt16Seconds => (uint)(Value / TicksPerSecond);

		public override string ToString() => Format(Value);

		/// <summary>
		/// "m:ss", e.g. 1000 ticks give "1:06".
		/// </summary>
		public static string Format(int ticks)
		{
			return TicksToMinutesStringConverter.ToMinutes(ticks);
		}

		/// <summary>
		/// The named text followed by the time, e.g. "Cycle Time 1:06".
		/// </summary>
		public static string Format(DeviceContext ctx, int langId, int ticks)
		{
			return string.Format("{0} {1}", Language.Name(langId, ctx), Format(ticks));
		}

		/// <summary>
		/// "s.ss", e.g. 37 ticks give "2.46".
		/// </summary>
		public static string Format_ss_ss(int ticks)
		{
			return string.Format("{0}.{1:D2}", ticks / TicksPerSecond, (ticks % TicksPerSecond) * 100 / TicksPerSecond);
		}

		/// <summary>
		/// Whole seconds only, e.g. 37 ticks give "2".
		/// </summary>
		public static string FormatAsSecondsOnly(int ticks)
		{
			return (ticks / TicksPerSecond).ToString();
		}

		public static uint TicksToSeconds(uint ticks)
		{
			return ticks / TicksPerSecond;
		}

		public static float ConvertToSeconds(ushort ticks)
		{
			return ticks / (float)TicksPerSecond;
		}
	}

	/// <summary>
	/// Analysis time in milliseconds, stored as UInt32.
	/// </summary>
	public class DTAnalysisTicks1000 : DTValue<uint>
	{
		public DTAnalysisTicks1000(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.TimerTicks;
		public override int BitSize => 32;
		protected override uint ReadValue(Stream stream) => Serialization.ReadUInt32(stream);
		protected override void WriteValue(Stream stream, uint v) => Serialization.Write(v, stream);

		public uint UInt32Seconds => Value / 1000;

		public override string ToString() => Format(Value);

		/// <summary>
		/// "m:ss", e.g. 66500 ms give "1:06".
		/// </summary>
		public static string Format(uint ms)
		{
			uint sec = ms / 1000;
			return string.Format("{0}:{1:D2}", sec / 60, sec % 60);
		}

		/// <summary>
		/// "mm:ss.ss", e.g. 66500 ms give "01:06.50".
		/// </summary>
		public static string Format_mm_ss_ss(uint ms)
		{
			uint sec = ms / 1000;
			return string.Format("{0:D2}:{1:D2}.{2:D2}", sec / 60, sec % 60, (ms % 1000) / 10);
		}
	}

	#endregion

	#region Timers

	/// <summary>
	/// A running time in tenths of a second, stored as UInt64.
	/// </summary>
	public class DT10HzTimer : DTValue<ulong>
	{
		public DT10HzTimer(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt64;
		public override int BitSize => 64;
		protected override ulong ReadValue(Stream stream) => Serialization.ReadUInt64(stream);
		protected override void WriteValue(Stream stream, ulong v) => Serialization.Write(v, stream);

		public override string ToString() => TimeSpan.FromSeconds(Value / 10.0).ToString();
	}

	/// <summary>
	/// Seconds stored as one byte, shown and entered as "[h:]m:s".
	/// </summary>
	public class DTByteTimerSeconds : DTValue<byte>
	{
		public DTByteTimerSeconds(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
		public override int BitSize => 8;
		protected override byte ReadValue(Stream stream) => Serialization.ReadByte(stream);
		protected override void WriteValue(Stream stream, byte v) => Serialization.Write(v, stream);

		public override string ToString() => TimeSpan.FromSeconds(Value).ToString();
		public override void Translate(object obj) => base.Translate(obj is string ? (object)Miscellaneous.StringToSeconds((string)obj) : obj);
	}

	public class DTUInt16TimerSeconds : DTValue<ushort>
	{
		public DTUInt16TimerSeconds(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt16;
		public override int BitSize => 16;
		protected override ushort ReadValue(Stream stream) => Serialization.ReadUInt16(stream);
		protected override void WriteValue(Stream stream, ushort v) => Serialization.Write(v, stream);

		public override string ToString() => TimeSpan.FromSeconds(Value).ToString();
		public override void Translate(object obj) => base.Translate(obj is string ? (object)Miscellaneous.StringToSeconds((string)obj) : obj);
	}

	public class DTUInt32TimerSeconds : DTValue<uint>
	{
		public DTUInt32TimerSeconds(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt32;
		public override int BitSize => 32;
		protected override uint ReadValue(Stream stream) => Serialization.ReadUInt32(stream);
		protected override void WriteValue(Stream stream, uint v) => Serialization.Write(v, stream);

		public override string ToString() => TimeSpan.FromSeconds(Value).ToString();
		public override void Translate(object obj) => base.Translate(obj is string ? (object)Miscellaneous.StringToSeconds((string)obj) : obj);
	}

	#endregion
}
