using System;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTBytes

	/// <summary>
	/// A fixed block of raw bytes; its size is the FieldSize byte count of its field.
	/// </summary>
	public class DTBytes : DeviceObject
	{
		private byte[] value;

		public DTBytes(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			FieldSizeAttribute fsa = GetAttribute(typeof(FieldSizeAttribute)) as FieldSizeAttribute;
			value = new byte[fsa != null ? fsa.ElementByteCount : 0];
		}

		/// <summary>
		/// A copy of the bytes; setting copies as many as fit, the rest stay as they are.
		/// </summary>
		public byte[] Value
		{
			get { return ToArray(); }
			set
			{
				byte[] old = ToArray();
				Array.Copy(value, this.value, Math.Min(value.Length, this.value.Length));
				if (!_equals(old, this.value))
					SetDirty(old, ToArray());
			}
		}

		public byte this[int index]
		{
			get { return value[index]; }
			set
			{
				if (this.value[index] != value)
				{
					byte old = this.value[index];
					this.value[index] = value;
					SetDirty(old, value);
				}
			}
		}

		public int Length => value.Length;

		public byte[] ToArray()
		{
			return (byte[])value.Clone();
		}

		/// <summary>
		/// Sets every byte to the given value.
		/// </summary>
		public void Initialize(byte fill)
		{
			byte[] filled = new byte[value.Length];
			for (int i = 0; i < filled.Length; i++)
				filled[i] = fill;
			Value = filled;
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
		public override int BitSize => value.Length << 3;
		public override void Validate() { }

		public override void Read(Stream stream)
		{
			Serialization.ReadBytes(stream, value);
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			Serialization.Write(value, stream);
			isDirty = false;
		}

		public override IDeviceObject Clone(IDeviceObject parent, uint offset, int index)
		{
			DTBytes clone = base.Clone(parent, offset, index) as DTBytes;
			clone.value = ToArray();
			return clone;
		}

		public override void Translate(object obj)
		{
			if (obj == null) Value = new byte[value.Length];
			else if (obj is DTBytes) Value = ((DTBytes)obj).Value;
			else if (obj is byte[]) Value = (byte[])obj;
		}

		public override string Text => ToString();
		public override string ToString() => BitConverter.ToString(value);

		private static bool _equals(byte[] a, byte[] b)
		{
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}
	}

	#endregion

	#region DTSingles

	/// <summary>
	/// A fixed row of floats, [FieldSize(4, n)]; each element is a DTSingle child at its own offset.
	/// </summary>
	public class DTSingles : DeviceObject
	{
		public DTSingles(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			FieldSizeAttribute fsa = GetAttribute(typeof(FieldSizeAttribute)) as FieldSizeAttribute;
			children = new IDeviceObject[fsa != null ? fsa.ElementCount : 0];
			for (int i = 0; i < children.Length; i++)
				children[i] = new DTSingle(this, ObjectID, offset + (uint)(i * 4), i, null);
			totalBits = children.Length * 32;
		}

		public float this[int index]
		{
			get { return ((DTSingle)children[index]).Value; }
			set { ((DTSingle)children[index]).Value = value; }
		}

		public int Length => children.Length;

		public float[] ToArray()
		{
			float[] values = new float[children.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = this[i];
			return values;
		}

		public override void Translate(object obj)
		{
			if (obj == null)
				for (int i = 0; i < children.Length; i++) this[i] = 0;
			else if (obj is DTSingles)
			{
				DTSingles src = (DTSingles)obj;
				for (int i = 0; i < Math.Min(Length, src.Length); i++) this[i] = src[i];
			}
		}

		public override string Text => ToString();
		public override string ToString() => string.Join(", ", Array.ConvertAll(ToArray(), DTSingle.Format));
	}

	#endregion

	#region Strings

	/// <summary>
	/// Text of two bytes per character, [FieldSize(2, n)]: n characters, zero filled.
	/// </summary>
	public class DTANSIString : DeviceObject
	{
		private string value = string.Empty;
		private int byteSize;

		public DTANSIString(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			FieldSizeAttribute fsa = GetAttribute(typeof(FieldSizeAttribute)) as FieldSizeAttribute;
			byteSize = fsa != null ? fsa.ElementByteCount : 0;
		}

		/// <summary>
		/// Text longer than the field is cut to fit.
		/// </summary>
		public string Value
		{
			get { return value; }
			set
			{
				string v = value ?? string.Empty;
				if (v.Length > byteSize / 2)
					v = v.Substring(0, byteSize / 2);
				if (this.value != v)
				{
					string old = this.value;
					this.value = v;
					SetDirty(old, v);
				}
			}
		}

		public void Clear()
		{
			Value = string.Empty;
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.String;
		public override int BitSize => byteSize << 3;
		public override void Validate() { }

		public override void Read(Stream stream)
		{
			// The text ends at the first zero character, but the field always takes its full size.
			value = Serialization.ReadString(new MemoryStream(Serialization.ReadBytes(stream, byteSize)), byteSize);
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			Serialization.Write(value, stream, byteSize);
			isDirty = false;
		}

		public override void Translate(object obj)
		{
			Value = obj == null ? string.Empty : (obj is DTANSIString ? ((DTANSIString)obj).Value : obj.ToString());
		}

		public override string Text => value;
		public override string ToString() => value;
	}

	/// <summary>
	/// Text of one byte per character, [FieldSize(1, n)]: n characters, zero filled.
	/// </summary>
	public class DTByteString : DeviceObject
	{
		private string value = string.Empty;
		private int byteSize;

		public DTByteString(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			FieldSizeAttribute fsa = GetAttribute(typeof(FieldSizeAttribute)) as FieldSizeAttribute;
			byteSize = fsa != null ? fsa.ElementByteCount : 0;
		}

		/// <summary>
		/// Text longer than the field is cut to fit.
		/// </summary>
		public string Value
		{
			get { return value; }
			set
			{
				string v = value ?? string.Empty;
				if (v.Length > byteSize)
					v = v.Substring(0, byteSize);
				if (this.value != v)
				{
					string old = this.value;
					this.value = v;
					SetDirty(old, v);
				}
			}
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.String;
		public override int BitSize => byteSize << 3;
		public override void Validate() { }

		public override void Read(Stream stream)
		{
			// The text ends at the first zero byte; the whole field is consumed.
			byte[] bytes = Serialization.ReadBytes(stream, byteSize);
			int len = Array.IndexOf(bytes, (byte)0);
			char[] chars = new char[len < 0 ? byteSize : len];
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)bytes[i];
			value = new string(chars);
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			for (int i = 0; i < byteSize; i++)
				stream.WriteByte(i < value.Length ? (byte)value[i] : (byte)0);
			isDirty = false;
		}

		public override void Translate(object obj)
		{
			Value = obj == null ? string.Empty : (obj is DTByteString ? ((DTByteString)obj).Value : obj.ToString());
		}

		public override string Text => value;
		public override string ToString() => value;
	}

	#endregion
}
