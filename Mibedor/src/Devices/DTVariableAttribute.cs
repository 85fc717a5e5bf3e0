using System;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTVariableAttribute

	/// <summary>
	/// A pointer to another value, 6 bytes in the image: the 32-bit Locator (area code in bits 25
	/// to 31, offset in bits 0 to 24, or a fixed float's bits) and the 16-bit data type Attribute.
	/// </summary>
	public class DTVariableAttribute : DTVariable
	{
		private uint locator;
		private ushort attribute;

		public DTVariableAttribute(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
		}

		/// <summary>
		/// Points at areaOffset in the section of pIObj, with the given data type attribute.
		/// </summary>
		public DTVariableAttribute(IDeviceObject pIObj, int id, uint offset, int index, uint areaOffset, ushort attr)
			: base(pIObj, id, offset, index, null)
		{
			locator = App.CreateKey(pIObj.Section, areaOffset);
			attribute = attr;
		}

		/// <summary>
		/// Points at the given object.
		/// </summary>
		public DTVariableAttribute(IDeviceObject pIObj, int id, uint offset, int index, IDeviceObject obj)
			: base(pIObj, id, offset, index, null)
		{
			locator = App.CreateKey(obj.Section, obj.ByteOffset);
			attribute = App.GetAttributes(obj.DataType);
		}

		public DTVariableAttribute(IDeviceObject pIObj, uint locator, ushort attr)
			: base(pIObj, -1, 0, -1, null)
		{
			this.locator = locator;
			attribute = attr;
		}

		/// <summary>
		/// Points at areaOffset of the area with the given (device class) access code; the flag is
		/// taken for the callers' form and has no effect here.
		/// </summary>
		public DTVariableAttribute(IDeviceObject pIObj, uint offset, int index, Enum accessCode, uint areaOffset, ushort attr, bool flag, int id = -1)
			: base(pIObj, id, offset, index, null)
		{
			locator = (areaOffset & DTIntrinsic.mask25bits) | (Convert.ToUInt32(accessCode) << 25);
			attribute = attr;
		}

		/// <summary>
		/// Read from the stream at its current position.
		/// </summary>
		public DTVariableAttribute(IDeviceObject pIObj, Stream stream)
			: base(pIObj, -1, 0, -1, null)
		{
			Read(stream);
		}

		public override uint Locator
		{
			get { return locator; }
			set
			{
				if (locator != value)
				{
					uint old = locator;
					locator = value;
					ResetType();
					SetDirty(old, value);
				}
			}
		}

		public override ushort Attribute
		{
			get { return attribute; }
			set
			{
				if (attribute != value)
				{
					ushort old = attribute;
					attribute = value;
					ResetType();
					SetDirty(old, value);
				}
			}
		}

		public override uint AreaCode => locator >> 25;
		public override uint AreaOffset => locator & DTIntrinsic.mask25bits;

		/// <summary>
		/// Reads a value of this pointer's data type from the stream and gives its text; a bit
		/// type reads its byte and shows that bit.
		/// </summary>
		public string Format(Stream stream)
		{
			edbDataTypeCode dt = App.GetDataType(attribute);
			switch (dt)
			{
				case edbDataTypeCode.Byte: return Serialization.ReadByte(stream).ToString();
				case edbDataTypeCode.SByte: return Serialization.ReadSByte(stream).ToString();
				case edbDataTypeCode.UInt16: return Serialization.ReadUInt16(stream).ToString();
				case edbDataTypeCode.Int16: return Serialization.ReadInt16(stream).ToString();
				case edbDataTypeCode.UInt32: return Serialization.ReadUInt32(stream).ToString();
				case edbDataTypeCode.Int32: return Serialization.ReadInt32(stream).ToString();
				case edbDataTypeCode.UInt64: return Serialization.ReadUInt64(stream).ToString();
				case edbDataTypeCode.Int64: return Serialization.ReadInt64(stream).ToString();
				case edbDataTypeCode.Float: return DTSingle.Format(Serialization.ReadSingle(stream));
				case edbDataTypeCode.Double: return DTDouble.Format(Serialization.ReadDouble(stream));
				case edbDataTypeCode.Timestamp: return DTTimestamp.Format(Serialization.ReadUInt32(stream));
				case edbDataTypeCode.AnalysisTicks: return DTAnalysisTicks15.Format(Serialization.ReadUInt16(stream));
				case edbDataTypeCode.TimerTicks: return DTAnalysisTicks1000.Format(Serialization.ReadUInt32(stream));
			}
			if (dt >= edbDataTypeCode.Bit0 && dt <= edbDataTypeCode.Bit7)
				return (((Serialization.ReadByte(stream) >> (int)dt) & 1) != 0).ToString();
			return string.Empty;
		}

		/// <summary>
		/// True when the pointer resolves to a fixed value, an object or an archive item.
		/// </summary>
		public override bool IsValid => FType != VaFetchType.Unknown;

		public override edbDataTypeCode DataType => edbDataTypeCode.Complex;
		public override int BitSize => 48;
		public override void Validate() { }

		public override void Read(Stream stream)
		{
			locator = Serialization.ReadUInt32(stream);
			attribute = Serialization.ReadUInt16(stream);
			ResetType();
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			Serialization.Write(locator, stream);
			Serialization.Write(attribute, stream);
			isDirty = false;
		}

		public override void Translate(object obj)
		{
			IVariableAttribute va = obj as IVariableAttribute;
			Locator = va != null ? va.Locator : 0;
			Attribute = va != null ? va.Attribute : (ushort)0;
		}

		/// <summary>
		/// Two pointers are equal when they hold the same locator and attribute.
		/// </summary>
		public override bool Equals(object obj)
		{
			IVariableAttribute va = obj as IVariableAttribute;
			return va != null && va.Locator == locator && va.Attribute == attribute;
		}

		public override int GetHashCode()
		{
			return (int)(locator ^ ((uint)attribute << 16));
		}
	}

	/// <summary>
	/// A key column of an alarm archive record.
	/// </summary>
	public class DTVariableAttributeAlarm : DTVariableAttribute
	{
		public DTVariableAttributeAlarm(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
		}

		public DTVariableAttributeAlarm(IDeviceObject pIObj, int id, uint offset, int index)
			: base(pIObj, id, offset, index, (FieldInfo)null)
		{
		}

		public DTVariableAttributeAlarm(IDeviceObject pIObj, uint offset, int index)
			: base(pIObj, -1, offset, index, (FieldInfo)null)
		{
		}

		/// <summary>The column holds the event text the alarm archive gives for each record.</summary>
		public override ushort Attribute { get { return App.GetAttributes(edbDataTypeCode.String); } set { } }
	}

	/// <summary>
	/// Masks of access keys: the area offset is the low 25 bits, the area code the bits above.
	/// </summary>
	public static class DTIntrinsic
	{
		public const uint mask25bits = 0x01FFFFFF;
	}

	#endregion
}
