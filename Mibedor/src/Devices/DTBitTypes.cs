using System;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTBit

	/// <summary>
	/// A view of one bit of its parent: through the parent's IBitArray indexer when it has one
	/// (DTBits, control sections), else of the parent's own value (ExtendedField bits of a DTByte).
	/// It takes no space in the layout.
	/// </summary>
	public class DTBit : DeviceObject
	{
		private int bitIndex;
		private edbDataTypeCode bitType;
		private string bitName;

		/// <summary>
		/// ExtendedField form: bit bitIndex of the parent's value.
		/// </summary>
		public DTBit(IDeviceObject parent, int id, int bitIndex, edbDataTypeCode dataType)
			: base(parent, id, parent.ByteOffset, -1, (FieldInfo)null)
		{
			this.bitIndex = bitIndex;
			bitType = dataType;
		}

		/// <summary>
		/// Bit ordinal of the parent, lying in the byte at byteOffset.
		/// </summary>
		public DTBit(IDeviceObject parent, int id, uint byteOffset, int ordinal, edbDataTypeCode dataType)
			: base(parent, id, byteOffset, ordinal, (FieldInfo)null)
		{
			bitIndex = ordinal;
			bitType = dataType;
		}

		public DTBit(IDeviceObject parent, int id, uint byteOffset, int ordinal)
			: this(parent, id, byteOffset, ordinal, (edbDataTypeCode)(ordinal % 8))
		{
		}

		public DTBit(IDeviceObject parent, string name, uint byteOffset, int ordinal)
			: this(parent, -1, byteOffset, ordinal)
		{
			bitName = name;
		}

		public bool Value
		{
			get
			{
				IBitArray bits = Parent as IBitArray;
				return bits != null ? bits[bitIndex] : ((Convert.ToUInt64(Parent) >> bitIndex) & 1) != 0;
			}
			set
			{
				bool old = Value;
				if (old != value)
				{
					IBitArray bits = Parent as IBitArray;
					if (bits != null)
					{
						bits[bitIndex] = value;
						SetDirty(old, value);
					}
					else
					{
						ulong mask = 1UL << bitIndex;
						ulong v = Convert.ToUInt64(Parent);
						// The parent marks itself dirty when its value changes.
						Parent.Translate(value ? v | mask : v & ~mask);
					}
				}
			}
		}

		/// <summary>
		/// A name given in place of the object id's name.
		/// </summary>
		public string BitName
		{
			get { return bitName; }
			set { bitName = value; }
		}

		public override string ObjectName
		{
			get { return bitName ?? base.ObjectName; }
		}

		public override edbDataTypeCode DataType => bitType;
		public override int BitSize => 0;
		public override void Validate() { }

		public override void Translate(object obj)
		{
			try
			{
				if (obj == null) Value = false;
				else if (obj is DTBit) Value = ((DTBit)obj).Value;
				else Value = Convert.ToBoolean(obj);
			}
			catch { }
		}

		public override string Text => Value.ToString();
		public override string ToString() => Value.ToString();
	}

	#endregion

	#region DTBitFields

	/// <summary>
	/// A byte/UInt16/UInt32 packed with bit groups; [BitField(sizes)] gives the group widths from
	/// bit 0 up, and the indexer reads and writes one group.
	/// </summary>
	public class DTBitFields<T> : DTValue<T> where T : IConvertible
	{
		private BitFieldAttribute.Group[] groups;

		public DTBitFields(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			BitFieldAttribute bfa = GetAttribute(typeof(BitFieldAttribute)) as BitFieldAttribute;
			groups = bfa != null ? bfa.Groups : null;
		}

		public uint this[int group]
		{
			get
			{
				BitFieldAttribute.Group g = groups[group];
				return (uint)((Value.ToUInt64(null) >> g.Offset) & _mask(g.Size));
			}
			set
			{
				BitFieldAttribute.Group g = groups[group];
				ulong mask = _mask(g.Size) << g.Offset;
				// Bits of the new value beyond the group's width are dropped.
				ulong v = (Value.ToUInt64(null) & ~mask) | (((ulong)value << g.Offset) & mask);
				Value = (T)Convert.ChangeType(v, typeof(T));
			}
		}

		public override edbDataTypeCode DataType
		{
			get
			{
				switch (Type.GetTypeCode(typeof(T)))
				{
					case TypeCode.Byte: return edbDataTypeCode.Byte;
					case TypeCode.UInt16: return edbDataTypeCode.UInt16;
					case TypeCode.UInt64: return edbDataTypeCode.UInt64;
				}
				return edbDataTypeCode.UInt32;
			}
		}

		public override int BitSize => Serialization.GetSize(DataType) << 3;

		protected override T ReadValue(Stream stream)
		{
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Byte: return (T)(object)Serialization.ReadByte(stream);
				case TypeCode.UInt16: return (T)(object)Serialization.ReadUInt16(stream);
				case TypeCode.UInt64: return (T)(object)Serialization.ReadUInt64(stream);
			}
			return (T)(object)Serialization.ReadUInt32(stream);
		}

		protected override void WriteValue(Stream stream, T v)
		{
			switch (Type.GetTypeCode(typeof(T)))
			{
				case TypeCode.Byte: Serialization.Write(v.ToByte(null), stream); break;
				case TypeCode.UInt16: Serialization.Write(v.ToUInt16(null), stream); break;
				case TypeCode.UInt64: Serialization.Write(v.ToUInt64(null), stream); break;
				default: Serialization.Write(v.ToUInt32(null), stream); break;
			}
		}

		private static ulong _mask(int size)
		{
			return size >= 64 ? ulong.MaxValue : (1UL << size) - 1;
		}
	}

	#endregion

	#region Result views

	/// <summary>
	/// The accumulator of a DTDecimal shown under another id as Accum or Average.
	/// </summary>
	public class DTResultType : DeviceObject
	{
		private edbDataTypeCode resultType;

		public DTResultType(DeviceObject parent, int id, edbDataTypeCode dataType)
			: base(parent, id, parent.ByteOffset, -1, (FieldInfo)null)
		{
			resultType = dataType;
		}

		public decimal Value => Convert.ToDecimal(Parent);

		public override edbDataTypeCode DataType => resultType;
		public override int BitSize => 0;
		public override void Validate() { }
		public override string Text => Parent.Text;
		public override string ToString() => Parent.Text;
	}

	/// <summary>
	/// The board temperature (a DTInt16) shown in degrees F or C. The section's own BoardTemp
	/// scaling is used when it has one.
	/// </summary>
	public class DTBoardTemp : DeviceObject
	{
		private edbDataTypeCode tempType;

		public DTBoardTemp(DeviceObject parent, int id, edbDataTypeCode dataType)
			: base(parent, id, parent.ByteOffset, -1, (FieldInfo)null)
		{
			tempType = dataType;
		}

		public float Value
		{
			get
			{
				ICoreResults core = Section as ICoreResults;
				float celsius = core != null ? core.BoardTemp : Convert.ToSingle(Parent);
				return tempType == edbDataTypeCode.BoardTempF ? celsius * 9f / 5f + 32f : celsius;
			}
		}

		public override edbDataTypeCode DataType => tempType;
		public override int BitSize => 0;
		public override void Validate() { }
		public override string Text => DTSingle.Format(Value);
		public override string ToString() => Text;
	}

	#endregion
}
