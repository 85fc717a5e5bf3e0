/*
 * Holds one fixed-size field of a device section image as a typed value, and provides a concrete
 * class for each integer, flag and real type the layouts use. DTValue<T> does the shared work.
 * Read and Write go through the abstract ReadValue/WriteValue pair, which each subclass maps to
 * one Serialization call. The Value setter records edits through SetDirty, and Translate turns
 * text, numbers or other device values into T. Because each value also implements IConvertible by
 * forwarding to Value, a DTValue can itself be the source of another one's Translate or of a
 * view's conversion.
 */
using System;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTValue

	/// <summary>
	/// One value of type T held at its byte offset in the section image, read and written little
	/// endian through Serialization. The reflective constructor places it in the layout; the
	/// (parent, id) form is a view of the parent's value (ExtendedField children, child 0 of
	/// DTBits) that takes no space of its own.
	/// </summary>
	public abstract class DTValue<T> : DeviceObject, IConvertible where T : IConvertible
	{
		/// <summary>
		/// The stored value of a field that owns its bytes. Read and Write move it to and from the
		/// image; a view never consults it.
		/// </summary>
		protected T value;
		/// <summary>
		/// Set only by the (parent, id) constructor, and never cleared afterwards.
		/// </summary>
		private bool isAlias;

		protected DTValue(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
		}

		/// <summary>
		/// A view takes the parent's ByteOffset, index -1 and no FieldInfo, so it adds nothing to
		/// the layout and only reinterprets the parent.
		/// </summary>
		protected DTValue(DeviceObject parent, int id)
			: base(parent, id, parent.ByteOffset, -1, (FieldInfo)null)
		{
			isAlias = true;
		}

		public T Value
		{
			// For a view, the parent's value is converted on every read with Convert.ChangeType,
			// which uses checked conversions: a DTByte view over a DTUInt32 parent holding 300
			// throws OverflowException here rather than wrapping.
			get { return isAlias ? (T)Convert.ChangeType(_getParentValue(Parent), typeof(T)) : value; }
			set
			{
				// A view passes the change on to the value it shows.
				if (isAlias)
					Parent.Translate(value);
				else if (!this.value.Equals(value))
				{
					// The old value is captured before assignment so that SetDirty receives both
					// the previous and the new value; an assignment equal to the current value
					// skips this block and leaves the dirty state alone.
					T old = this.value;
					this.value = value;
					SetDirty(old, value);
				}
			}
		}

		/// <summary>
		/// Reads exactly BitSize/8 bytes at the stream's current position; the caller positions the
		/// stream at ByteOffset.
		/// </summary>
		protected abstract T ReadValue(Stream stream);
		protected abstract void WriteValue(Stream stream, T v);

		public override void Validate() { }

		public override void Read(Stream stream)
		{
			// Loading assigns the field directly, bypassing the Value setter, so no SetDirty call
			// is made for a value that came from the image.
			value = ReadValue(stream);
			// Clearing the flag after a read makes the freshly loaded state the clean baseline.
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			WriteValue(stream, value);
			// After a write, the image and the object agree, so the pending edit is cleared.
			isDirty = false;
		}

		/// <summary>
		/// null gives the default value, the same type copies, anything else (text, numbers, other
		/// device values) is converted; a value that does not convert leaves this one unchanged.
		/// </summary>
		public override void Translate(object obj)
		{
			// The catch swallows conversion failures. For a DTByte, "abc" (FormatException) and
			// "300" (OverflowException) both leave the current value in place, and null sets 0
			// (false for a DTBoolean).
			try
			{
				if (obj == null)
					Value = default(T);
				else if (obj is DTValue<T>)
					Value = ((DTValue<T>)obj).Value;
				else
					Value = (T)Convert.ChangeType(obj, typeof(T));
			}
			catch { }
		}

		public override string Text
		{
			// Text goes through ToString, so subclasses that override ToString (DTSingle with G6,
			// DTDouble with G10) also control Text.
			get { return ToString(); }
		}

		public override string ToString()
		{
			// Uses Value rather than the field, so a view prints the parent's converted value.
			return Value.ToString();
		}

		/// <summary>
		/// The value a view shows: the parent itself when it converts, else its Value property.
		/// </summary>
		private static object _getParentValue(IDeviceObject parent)
		{
			// Another DTValue is IConvertible, so it is returned as is and the caller's ChangeType
			// uses its forwarding conversions. Any other parent must expose a public Value
			// property, which is read through reflection.
			if (parent is IConvertible)
				return parent;
			return parent.GetType().GetProperty("Value").GetValue(parent, null);
		}

		#region IConvertible
		/// <summary>
		/// Each conversion forwards to Value with the same provider, so a DTValue&lt;int&gt;
		/// holding 5 converts to double as 5.0. The same overflow rules apply as for the underlying
		/// primitive.
		/// </summary>
		public TypeCode GetTypeCode() { return Value.GetTypeCode(); }
		public bool ToBoolean(IFormatProvider provider) { return Value.ToBoolean(provider); }
		public char ToChar(IFormatProvider provider) { return Value.ToChar(provider); }
		public sbyte ToSByte(IFormatProvider provider) { return Value.ToSByte(provider); }
		public byte ToByte(IFormatProvider provider) { return Value.ToByte(provider); }
		public short ToInt16(IFormatProvider provider) { return Value.ToInt16(provider); }
		public ushort ToUInt16(IFormatProvider provider) { return Value.ToUInt16(provider); }
		public int ToInt32(IFormatProvider provider) { return Value.ToInt32(provider); }
		public uint ToUInt32(IFormatProvider provider) { return Value.ToUInt32(provider); }
		public long ToInt64(IFormatProvider provider) { return Value.ToInt64(provider); }
		public ulong ToUInt64(IFormatProvider provider) { return Value.ToUInt64(provider); }
		public float ToSingle(IFormatProvider provider) { return Value.ToSingle(provider); }
		public double ToDouble(IFormatProvider provider) { return Value.ToDouble(provider); }
		public decimal ToDecimal(IFormatProvider provider) { return Value.ToDecimal(provider); }
		public DateTime ToDateTime(IFormatProvider provider) { return Value.ToDateTime(provider); }
		public string ToString(IFormatProvider provider) { return Value.ToString(provider); }
		public object ToType(Type conversionType, IFormatProvider provider) { return Value.ToType(conversionType, provider); }
		#endregion
	}

	#endregion

	#region Integers

	/// <summary>
	/// Each integer class pairs a DataType code and BitSize with the matching Serialization reader
	/// and writer. Both constructor forms are passed straight through: the layout form and the view
	/// form.
	/// </summary>
	public class DTByte : DTValue<byte>
	{
		public DTByte(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTByte(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
		public override int BitSize => 8;
		protected override byte ReadValue(Stream stream) => Serialization.ReadByte(stream);
		protected override void WriteValue(Stream stream, byte v) => Serialization.Write(v, stream);
	}

	public class DTSByte : DTValue<sbyte>
	{
		public DTSByte(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTSByte(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.SByte;
		public override int BitSize => 8;
		protected override sbyte ReadValue(Stream stream) => Serialization.ReadSByte(stream);
		protected override void WriteValue(Stream stream, sbyte v) => Serialization.Write(v, stream);
	}

	public class DTUInt16 : DTValue<ushort>
	{
		public DTUInt16(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTUInt16(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt16;
		public override int BitSize => 16;
		protected override ushort ReadValue(Stream stream) => Serialization.ReadUInt16(stream);
		protected override void WriteValue(Stream stream, ushort v) => Serialization.Write(v, stream);
	}

	public class DTInt16 : DTValue<short>
	{
		public DTInt16(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTInt16(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Int16;
		public override int BitSize => 16;
		protected override short ReadValue(Stream stream) => Serialization.ReadInt16(stream);
		protected override void WriteValue(Stream stream, short v) => Serialization.Write(v, stream);
	}

	public class DTUInt32 : DTValue<uint>
	{
		public DTUInt32(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTUInt32(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt32;
		public override int BitSize => 32;
		protected override uint ReadValue(Stream stream) => Serialization.ReadUInt32(stream);
		protected override void WriteValue(Stream stream, uint v) => Serialization.Write(v, stream);
	}

	public class DTInt32 : DTValue<int>
	{
		public DTInt32(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTInt32(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Int32;
		public override int BitSize => 32;
		protected override int ReadValue(Stream stream) => Serialization.ReadInt32(stream);
		protected override void WriteValue(Stream stream, int v) => Serialization.Write(v, stream);
	}

	public class DTUInt64 : DTValue<ulong>
	{
		public DTUInt64(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTUInt64(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.UInt64;
		public override int BitSize => 64;
		protected override ulong ReadValue(Stream stream) => Serialization.ReadUInt64(stream);
		protected override void WriteValue(Stream stream, ulong v) => Serialization.Write(v, stream);
	}

	public class DTInt64 : DTValue<long>
	{
		public DTInt64(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTInt64(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Int64;
		public override int BitSize => 64;
		protected override long ReadValue(Stream stream) => Serialization.ReadInt64(stream);
		protected override void WriteValue(Stream stream, long v) => Serialization.Write(v, stream);
	}

	/// <summary>
	/// A flag stored in a whole byte.
	/// </summary>
	public class DTBoolean : DTValue<bool>
	{
		public DTBoolean(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		/// <summary>
		/// A flag reports the Byte data type and 8 bits, so to code that switches on DataType it
		/// looks like a plain byte.
		/// </summary>
		public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
		public override int BitSize => 8;
		protected override bool ReadValue(Stream stream) => Serialization.ReadBoolean(stream);
		protected override void WriteValue(Stream stream, bool v) => Serialization.Write(v, stream);
	}

	#endregion

	#region Reals

	public class DTSingle : DTValue<float>
	{
		/// <summary>
		/// Null unless one of the name-taking members sets it. While it is null, ObjectName falls
		/// back to the base name.
		/// </summary>
		private string name;

		public DTSingle(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTSingle(DeviceObject parent, int id) : base(parent, id) { }

		/// <summary>
		/// A value named by its creator rather than by an object id.
		/// </summary>
		public DTSingle(IDeviceObject pIObj, string name, uint offset, int index, FieldInfo fi)
			: base(pIObj, -1, offset, index, fi)
		{
			// The id is fixed at -1 for this form, so ObjectName depends on the name given here or
			// through SetName.
			this.name = name;
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.Float;
		public override int BitSize => 32;
		protected override float ReadValue(Stream stream) => Serialization.ReadSingle(stream);
		protected override void WriteValue(Stream stream, float v) => Serialization.Write(v, stream);

		public override string ObjectName
		{
			get { return name ?? base.ObjectName; }
		}

		public void SetName(string name)
		{
			this.name = name;
		}

		public override void Validate()
		{
			// A value that is not a number (or is infinite) is kept as 0.
			value = Miscellaneous.ValidateSingle(value);
		}

		public override string ToString()
		{
			return Format(Value);
		}

		public static string Format(float value)
		{
			// G6 keeps six significant digits: 3.14159265f gives "3.14159", and 1234567f gives
			// "1.23457E+06" because the exponent reaches the precision.
			return value.ToString("G6");
		}
	}

	public class DTDouble : DTValue<double>
	{
		public DTDouble(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
		public DTDouble(DeviceObject parent, int id) : base(parent, id) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Double;
		public override int BitSize => 64;
		protected override double ReadValue(Stream stream) => Serialization.ReadDouble(stream);
		protected override void WriteValue(Stream stream, double v) => Serialization.Write(v, stream);

		public override string ToString()
		{
			return Format(Value);
		}

		public static string Format(double value)
		{
			// G10 keeps ten significant digits, so 1.0/3 gives "0.3333333333". The string
			// DTVariableAttribute.Format produces for a Double pointer is made here as well.
			return value.ToString("G10");
		}
	}

	/// <summary>
	/// A 12-byte accumulator (4-byte fraction and 8-byte integer, as Serialization writes it).
	/// </summary>
	public class DTDecimal : DTValue<decimal>
	{
		public DTDecimal(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

		public override edbDataTypeCode DataType => edbDataTypeCode.Accum;
		/// <summary>
		/// 96 bits is the 12 bytes of the accumulator image; the conversion to and from decimal is
		/// left entirely to Serialization.
		/// </summary>
		public override int BitSize => 96;
		protected override decimal ReadValue(Stream stream) => Serialization.ReadDecimal(stream);
		protected override void WriteValue(Stream stream, decimal v) => Serialization.Write(v, stream);
	}

	#endregion
}
