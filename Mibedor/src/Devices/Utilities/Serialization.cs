using System;
using System.IO;
using System.Collections.Generic;

namespace Mibedor.Devices.Utilities
{
	/// <summary>
	/// Aid serializing/deserializing to a stream.
	/// </summary>
	public sealed class Serialization
	{
		/// <summary>
		/// Oddly, 802.3's block is what is used to start the algorithm. 
		/// </summary>
		private const UInt32 poly32_802_3 = 0xEDB88320;

		/// <summary>
		/// Get the cast of the serializable value.
		/// </summary>
		/// <returns></returns>
		public static edbDataTypeCode	GetCast(object obj, int i)
		{
			// A null object has no type, so it is treated as a plain byte.
			if (obj != null)
				return GetCast(obj.GetType(), i);
			return edbDataTypeCode.Byte;			
		}

		/// <summary>
		/// Get CAST value of serializable object.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static edbDataTypeCode	GetCast(Type type, int i)
		{
			// Enums are tested before GetTypeCode, which would report the underlying integer type;
			// every enum maps to Byte whatever its width. char[] is tested first because arrays
			// report TypeCode.Object, which would give Complex.
			if (type.IsEnum)
				return edbDataTypeCode.Byte;
			else if (type.Equals(typeof(char[])))
				return edbDataTypeCode.String;

			switch(Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: 
					// A negative index means a standalone bool stored in a whole byte. Otherwise i
					// % 8 picks the bit, e.g. i = 10 gives Bit2.
					if (i < 0)
						return edbDataTypeCode.Byte;

					switch(i % 8)
					{
						case 0 : return edbDataTypeCode.Bit0;
						case 1 : return edbDataTypeCode.Bit1;
						case 2 : return edbDataTypeCode.Bit2;
						case 3 : return edbDataTypeCode.Bit3;
						case 4 : return edbDataTypeCode.Bit4;
						case 5 : return edbDataTypeCode.Bit5;
						case 6 : return edbDataTypeCode.Bit6;
						case 7 : return edbDataTypeCode.Bit7;
					}
					break;
				case TypeCode.Byte   : return edbDataTypeCode.Byte;
				case TypeCode.SByte  : return edbDataTypeCode.SByte;
				// A char is written as one byte, so it is typed as SByte.
				case TypeCode.Char   : return edbDataTypeCode.SByte;
				case TypeCode.UInt16 : return edbDataTypeCode.UInt16;
				case TypeCode.Int16  : return edbDataTypeCode.Int16;
				case TypeCode.UInt32 : return edbDataTypeCode.UInt32;
				case TypeCode.Int32  : return edbDataTypeCode.Int32;
				case TypeCode.Single : return edbDataTypeCode.Float;
				// Accum is 12 bytes, matching Write(decimal): a 4-byte fraction and an 8-byte
				// integer.
				case TypeCode.Decimal: return edbDataTypeCode.Accum;
				case TypeCode.UInt64 : return edbDataTypeCode.UInt64;
				case TypeCode.DateTime: return edbDataTypeCode.Timestamp;
				case TypeCode.Double : return edbDataTypeCode.Double;
				case TypeCode.String : return edbDataTypeCode.String;
				case TypeCode.DBNull : return edbDataTypeCode.Invalid;
				case TypeCode.Empty  : return edbDataTypeCode.Invalid;
				case TypeCode.Int64  : return edbDataTypeCode.Int64;
				case TypeCode.Object : return edbDataTypeCode.Complex;
			}

			return edbDataTypeCode.Invalid;
		}

		/// <summary>
		/// Return true if signed value type.
		/// </summary>
		/// <param name="tc"></param>
		/// <returns></returns>
		public static bool IsSigned(edbDataTypeCode tc)
		{
			// This relies on Bit0 through Bit7 being declared consecutively.
			if ((tc >= edbDataTypeCode.Bit0) && (tc <= edbDataTypeCode.Bit7))
				return false;

			switch(tc)
			{
				case edbDataTypeCode.AnalysisTicks	:
				case edbDataTypeCode.Byte			:
				case edbDataTypeCode.Complex		:
				case edbDataTypeCode.Date			:
				case edbDataTypeCode.DateUS			:
				case edbDataTypeCode.String			:
				case edbDataTypeCode.Time			:
				case edbDataTypeCode.TimerTicks		:
				case edbDataTypeCode.Timestamp		:
				case edbDataTypeCode.UInt16			:
				case edbDataTypeCode.UInt32			:
				case edbDataTypeCode.UInt64			:
					return false;
				// Any code not listed counts as signed, including Invalid, Float, Double and
				// Accum. A new unsigned code must be added above.
				default							:
					return true;
			}
		}

		/// <summary>
		/// Return offset of the BIT within byte. Only valid for types that are bits.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static int	GetBitIndex(edbDataTypeCode type)
		{
			switch(type)
			{
				case edbDataTypeCode.Bit0 : return 0;
				case edbDataTypeCode.Bit1 : return 1;
				case edbDataTypeCode.Bit2 : return 2;
				case edbDataTypeCode.Bit3 : return 3;
				case edbDataTypeCode.Bit4 : return 4;
				case edbDataTypeCode.Bit5 : return 5;
				case edbDataTypeCode.Bit6 : return 6;
				case edbDataTypeCode.Bit7 : return 7;
			}

			// -1 marks a code that is not a bit.
			return -1;
		}

		/// <summary>
		/// Return number of bytes occupied by value.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static int	GetSize(edbDataTypeCode type)
		{
			switch(type)
			{
				case edbDataTypeCode.Byte	: 
				case edbDataTypeCode.SByte	: return 1;
				case edbDataTypeCode.Int16	:
				case edbDataTypeCode.UInt16	: return 2;
				case edbDataTypeCode.Int32	:
				case edbDataTypeCode.UInt32	: return 4;
				case edbDataTypeCode.Int64	:
				case edbDataTypeCode.Double	:
				case edbDataTypeCode.UInt64	: return 8;
				case edbDataTypeCode.Float	: return 4;
				case edbDataTypeCode.Accum	: return 12;
				case edbDataTypeCode.Timestamp: return 4;
				case edbDataTypeCode.Average: return 0;
				case edbDataTypeCode.AnalysisTicks: return 2;
				case edbDataTypeCode.TimerTicks	: return 4;
			}

			// Bit codes, String, Complex and other unlisted codes report 0 bytes.
			return 0;
		}

		/// <summary>
		/// Write boolean value as single byte.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static void			Write(bool value, Stream stream)
		{
			stream.WriteByte(Convert.ToByte(value));
		}

		/// <summary>
		/// Read boolean value from single byte in stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static bool			ReadBoolean(Stream stream)
		{
			// Any nonzero byte reads as true.
			return Convert.ToBoolean(stream.ReadByte());
		}

		/// <summary>
		/// Write byte in stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(byte value, Stream stream)
		{
			stream.WriteByte(value);
		}

		/// <summary>
		/// Read byte from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static byte			ReadByte(Stream stream)
		{
			// At end of stream ReadByte returns -1, which reads as 0.
			int	b = stream.ReadByte();
			if (b < 0)
				return 0;
			else if (b > 255)
				return 255;

			return (byte)b;
		}

		/// <summary>
		/// Write raw bytes to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(byte[] value, Stream stream)
		{
			stream.Write(value, 0, value.Length);
		}

		public static byte[]		ReadBytes(Stream stream, int length)
		{
			// Passing null makes a new array of the given length.
			return ReadBytes(stream, length, (byte[])null);
		}

		/// <summary>
		/// Read raw bytes from stream into specified buffer. If buffer is null, one is created.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="length"></param>
		/// <param name="array"></param>
		/// <returns></returns>
		public static byte[]		ReadBytes(Stream stream, int length, byte[] array)
		{
			// A supplied array must hold at least length bytes.
			if (array == null)
				array = new byte[length];

			stream.Read(array, 0, length);
			return array;
		}

		/// <summary>
		/// Read and fill in specified buffer.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="array"></param>
		/// <returns></returns>
		public static byte[]		ReadBytes(Stream stream, byte[] array)
		{
			stream.Read(array, 0, array.Length);
			return array;
		}

		/// <summary>
		/// Write guid value to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(Guid value, Stream stream)
		{
			// Guid.ToByteArray gives 16 bytes, which new Guid(byte[]) reads back in the same
			// layout.
			Write(value.ToByteArray(), stream);
		}

		/// <summary>
		/// Read guid from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static Guid			ReadGuid(Stream stream)
		{
			return new Guid(Serialization.ReadBytes(stream, Miscellaneous.SzGUID));
		}

		/// <summary>
		/// Write signed byte in stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(sbyte value, Stream stream)
		{
			// This is the two's-complement byte, e.g. -1 is written as 0xFF.
			stream.WriteByte((byte)value);
		}

		/// <summary>
		/// Read signed byte from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static sbyte			ReadSByte(Stream stream)
		{
			return (sbyte)stream.ReadByte();
		}

		/// <summary>
		/// Write char in stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(char value, Stream stream)
		{
			stream.WriteByte((byte)value);
		}

		/// <summary>
		/// Read char from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static char			ReadChar(Stream stream)
		{
			return Convert.ToChar(stream.ReadByte());
		}

		/// <summary>
		/// Write character array to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(char[] value, Stream stream)
		{
			// The chars are written one byte each, with no length or terminator.
			for (int i = 0; i < value.Length; i++)
				stream.WriteByte((byte)value[i]);
		}

		/// <summary>
		/// Read character array from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static char[]		ReadChars(Stream stream, int length)
		{
			char[]	rc = new char[length];
			for (int i = 0; i < length; i++)
				rc[i] = (char)stream.ReadByte();
			return rc;
		}

		/// <summary>
		/// Read character array from stream, into string.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static char[]		ReadChars(Stream stream, char[] rc)
		{
			for (int i = 0; i < rc.Length; i++)
				rc[i] = (char)stream.ReadByte();
			return rc;
		}

		/// <summary>
		/// Write character array to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			WriteANSI(char[] value, Stream stream)
		{
			// Each char takes two bytes, low first, so n chars take 2n bytes.
			for (int i = 0; i < value.Length; i++)
			{
				stream.WriteByte((byte)(value[i] & 255));
				stream.WriteByte((byte)((value[i] >> 8) & 255));
			}
		}

		/// <summary>
		/// Read character array from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static char[]		ReadANSI(Stream stream, char[] rc)
		{
			for (int i = 0; i < rc.Length; i++)
				rc[i] = (char)(stream.ReadByte() | (stream.ReadByte() << 8));
			return rc;
		}

		/// <summary>
		/// Write double value to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(double value, Stream stream)
		{
			unsafe
			{
				// The bits are reinterpreted, not converted. For example, 1.0 is
				// 0x3FF0000000000000 and is written as 00 00 00 00 00 00 F0 3F.
				ulong val = (ulong)*((long*)&value);
				buffer[0] = (byte)val;
				buffer[1] = (byte)(val >> 8);
				buffer[2] = (byte)(val >> 16);
				buffer[3] = (byte)(val >> 24);
				buffer[4] = (byte)(val >> 32);
				buffer[5] = (byte)(val >> 40);
				buffer[6] = (byte)(val >> 48);
				buffer[7] = (byte)(val >> 56);
				stream.Write(buffer, 0, 8); 
			}
		}


		/// <summary>
		/// Deserialize double value from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static double		ReadDouble(Stream stream)
		{
			unsafe
			{
				// This needs a stream with Length. With fewer than 8 bytes left it returns 0.0
				// without moving the position.
				if (stream.Length - stream.Position >= 8)
				{
					stream.Read(buffer, 0, 8);
					uint loo = (buffer[0]);
					loo |= (uint)((buffer[1]) <<  8);
					loo |= (uint)((buffer[2]) << 16);
					loo |= (uint)((buffer[3]) << 24);

					uint hii = (buffer[4]);
					hii |= (uint)((buffer[5]) <<  8);
					hii |= (uint)((buffer[6]) << 16);
					hii |= (uint)((buffer[7]) << 24);

					ulong b = (ulong)loo;
					b |= (ulong)((ulong)hii << 32);
					return *((double*)&b);
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Write float value to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(float value, Stream stream)
		{
			unsafe
			{
				// The bits are reinterpreted. For example, 1.0f is 0x3F800000 and is written as 00
				// 00 80 3F.
				uint val = *((uint*)&value);
				buffer[0] = (byte)val;
				buffer[1] = (byte)(val >> 8);
				buffer[2] = (byte)(val >> 16);
				buffer[3] = (byte)(val >> 24);
				stream.Write(buffer, 0, 4); 
			}
		}


		/// <summary>
		/// Read float value from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static float			ReadSingle(Stream stream)
		{
			unsafe
			{
				// With fewer than 4 bytes left it returns 0 and leaves the position unchanged.
				if (stream.Length - stream.Position >= 4)
				{
					stream.Read(buffer, 0, 4);
					uint rc = (buffer[0]);
					rc |= (uint)((buffer[1]) << 8);
					rc |= (uint)((buffer[2]) << 16);
					rc |= (uint)((buffer[3]) << 24);

					return *((float*)&rc);
				}
			}
			return 0;
		}

		/// <summary>
		/// Write 16-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(short value, Stream stream)
		{
			// The low byte comes first, e.g. 0x1234 is written as 34 12.
			stream.WriteByte((byte)value);
			stream.WriteByte((byte)(value >> 8));
		}

		/// <summary>
		/// Read 16-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static short			ReadInt16(Stream stream)
		{
			// The cast reinterprets the bits, e.g. 0xFFFF becomes -1.
			return (short)ReadUInt16(stream);
		}

		/// <summary>
		/// Write unsigned 16-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(ushort value, Stream stream)
		{
			stream.WriteByte((byte)value);
			stream.WriteByte((byte)(value >> 8));
		}

		/// <summary>
		/// Read unsigned 16-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static ushort		ReadUInt16(Stream stream)
		{
			ushort	rc = 0;
			// With fewer than 2 bytes left it returns 0 and leaves the position unchanged.
			if (stream.Length - stream.Position >= 2)
			{
				stream.Read(buffer, 0, 2);
				rc = buffer[0];
				rc |= (ushort)(buffer[1] << 8);
			}

			return rc;
		}

		/// <summary>
		/// Read unsigned 16-bit integer from memory.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static ushort		ReadUInt16(byte[] stream, int offset)
		{
			ushort	rc = 0;
			// When the offset leaves fewer than 2 bytes, the result is 0.
			if (offset <= (stream.Length-2))
			{
				rc = stream[offset];
				rc |= (ushort)(((uint)(stream[offset+1])) << 8);
			}

			return rc;
		}

		/// <summary>
		/// Write 32-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(int value, Stream stream)
		{
			// This uses the shared scratch buffer, whose contents last only until the next call
			// that uses it.
			buffer[0] = (byte)value; 
			buffer[1] = (byte)(value >> 8);
			buffer[2] = (byte)(value >> 16);
			buffer[3] = (byte)(value >> 24);
			stream.Write(buffer, 0, 4); 
		}

		/// <summary>
		/// Read 32-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static int			ReadInt32(Stream stream)
		{
			return (int)ReadUInt32(stream);
		}

		/// <summary>
		/// Write unsigned 32-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(uint value, Stream stream)
		{
			buffer[0] = (byte)value; 
			buffer[1] = (byte)(value >> 8);
			buffer[2] = (byte)(value >> 16);
			buffer[3] = (byte)(value >> 24);
			stream.Write(buffer, 0, 4); 
		}

		/// <summary>
		/// Read unsigned 32-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static uint			ReadUInt32(Stream stream)
		{
			uint rc = 0;
			if (stream.Length - stream.Position >= 4)
			{
				stream.Read(buffer, 0, 4);
				rc = buffer[0];
				rc |= (uint)(buffer[1] << 8);
				rc |= (uint)(buffer[2] << 16);
				rc |= (uint)(buffer[3] << 24);
			}

			return rc;
		}

		/// <summary>
		/// Read unsigned 32-bit integer from memory.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static uint			ReadUInt32(byte[] stream, int offset)
		{
			uint rc = 0;
			if (offset <= (stream.Length-4))
			{
				rc = stream[offset];
				rc |= (uint)((stream[offset+1]) << 8);
				rc |= (uint)((stream[offset+2]) << 16);
				rc |= (uint)((stream[offset+3]) << 24);
			}

			return rc;
		}

		/// <summary>
		/// Write 64-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(long value, Stream stream)
		{
			buffer[0] = (byte)value; 
			buffer[1] = (byte)(value >> 8);
			buffer[2] = (byte)(value >> 16);
			buffer[3] = (byte)(value >> 24);

			buffer[4] = (byte)(value >> 32);
			buffer[5] = (byte)(value >> 40);
			buffer[6] = (byte)(value >> 48);
			buffer[7] = (byte)(value >> 56);

			stream.Write(buffer, 0, 8); 
		}

		/// <summary>
		/// Read 64-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static long			ReadInt64(Stream stream)
		{
			return (long)ReadUInt64(stream);
		}

		/// <summary>
		/// Write unsigned 64-bit integer to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(ulong value, Stream stream)
		{
			buffer[0] = (byte)value; 
			buffer[1] = (byte)((value >> 8));
			buffer[2] = (byte)((value >> 16));
			buffer[3] = (byte)((value >> 24));

			buffer[4] = (byte)(value >> 32);
			buffer[5] = (byte)(value >> 40);
			buffer[6] = (byte)(value >> 48);
			buffer[7] = (byte)(value >> 56);

			stream.Write(buffer, 0, 8); 
		}

		/// <summary>
		/// Read unsigned 64-bit integer from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static ulong			ReadUInt64(Stream stream)
		{
			ulong rc = 0;
			if (stream.Length - stream.Position >= 8)
			{
				stream.Read(buffer, 0, 8);
				// intermediate conversion to uint[2] assists in performance
				uint lowVal = (uint)buffer[0];
				// The bytes occupy separate bit ranges, so += gives the same result as |=.
				lowVal += (uint)(buffer[1] << 8);
				lowVal += (uint)(buffer[2] << 16);
				lowVal += (uint)(buffer[3] << 24);
				uint hiVal = (uint)buffer[4];
				hiVal += (uint)(buffer[5] << 8);
				hiVal += (uint)(buffer[6] << 16);
				hiVal += (uint)(buffer[7] << 24);
				// The high word is shifted into the top 32 bits before the low word is merged.
				rc = hiVal;
				rc = rc << 32;
				rc |= lowVal;
			}

			return rc;
		}

		/// <summary>
		/// Read unsigned 64-bit integer from memory.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static ulong				ReadUInt64(byte[] stream, int offset)
		{
			unsafe
			{
				ulong rc = 0;
				if (offset <= stream.Length-8)
				{
					// Bytes are copied into rc's own memory in order, so this gives little-endian
					// only on a little-endian host. The stream readers instead compose the value
					// by shifting.
					byte* p = (byte*)&rc;
					*p = stream[offset]; 
					p[1] = stream[offset+1];
					p[2] = stream[offset+2];
					p[3] = stream[offset+3];
					p[4] = stream[offset+4];
					p[5] = stream[offset+5];
					p[6] = stream[offset+6];
					p[7] = stream[offset+7];
				}
				return rc;
			}
		}

		/// <summary>
		/// Write decimal value to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(decimal value, Stream stream)
		{
			// Decimal.ToInt64 truncates toward zero, and only the fraction's magnitude is scaled
			// by 2^32, so the sign travels in the integer part. For example, 2.75 gives iv 2 and s
			// 0.75 * 4294967296 = 3221225472 (0xC0000000). -2.75 gives iv -2 with the same s.
			long iv = Decimal.ToInt64(value);
			Decimal d = Decimal.Subtract(value, iv);
			if (d < 0.0M)
				d = Decimal.Negate(d);
			d = Decimal.Multiply(d, 0x0000000100000000L);
			uint s = Decimal.ToUInt32(d);
			Write(s, stream);
			Write(iv, stream);
		}

		/// <summary>
		/// Read decimal value from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static Decimal		ReadDecimal(Stream stream)
		{
			// Fields come back in write order: four fraction bytes, then eight integer bytes. The
			// value is rebuilt on the magnitude and negated last, so iv -2 with s 0xC0000000 gives
			// 2 + 0.75 and then -2.75.
			uint s = ReadUInt32(stream);
			long iv = ReadInt64(stream);
			bool fNeg = iv < 0;
			if (fNeg)
				iv *= -1;

			Decimal d = new Decimal(s);
			d = Decimal.Divide(d, 0x0000000100000000L);
			Decimal rc = new Decimal(iv);
			rc = Decimal.Add(rc, d);
			if (fNeg)
				rc = Decimal.Negate(rc);

			return rc;
		}

		/// <summary>
		/// Write string to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(string value, Stream stream)
		{
			// Null and empty both write a lone zero byte, which reads back as String.Empty.
			if (String.IsNullOrEmpty(value))
				stream.WriteByte(0);
			else
			{
				// The extra element stays '\0' and becomes the terminator. Chars are written as
				// one byte each, so only their low 8 bits are kept.
				char[] arr = new char[value.Length + 1];
				value.CopyTo(0, arr, 0, value.Length);
				Write(arr, stream);
			}
		}

		/// <summary>
		/// Read string from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static string		ReadString(Stream stream)
		{
			// The first pass only measures up to the NUL, then the reader seeks back to read the
			// text. The stream must therefore support Position, Length and Seek.
			long stp = stream.Position;
			while (stream.Position < stream.Length)
			{
				char c = (char)stream.ReadByte();
				if (c == 0)
					break;
			}

			// The length excludes the terminator. For "hello\0" read from position 0, Position
			// ends at 6, so len is 5.
			int len = (int)(stream.Position - stp) - 1;
			if (len < 1)
				return String.Empty;
			stream.Seek(stp, SeekOrigin.Begin);
			char[] chars = ReadChars(stream, len);
			// This consumes the terminator so the next read starts after it.
			stream.ReadByte();
			return new String(chars, 0, len);
		}

		/// <summary>
		/// Write a fixed width ANSI string to stream.
		/// </summary>
		public static void			Write(string value, Stream stream, int byteSize)
		{
			// byteSize counts bytes at two per char, so longer text is cut to byteSize/2 chars and
			// the rest is zero-filled. For example, "AB" with byteSize 8 gives 41 00 42 00 00 00
			// 00 00.
			int mx = byteSize/2;
			int len = String.IsNullOrEmpty(value) ? 0 : value.Length;
			if (len > mx)
				len = mx;
			int j = 0;
			for (int i = 0; i < len; i++)
			{
				stream.WriteByte((byte)(value[i] & 255));
				j++;
				stream.WriteByte((byte)((value[i] >> 8) & 255));
				j++;
			}
			for (; j < byteSize; j++)
				stream.WriteByte(0);
		}

		/// <summary>
		/// Read ANSI a fixed width string from stream.
		/// </summary>
		public static string		ReadString(Stream stream, int byteSize)
		{
			int len = 0;
			int mx = byteSize/2;
			char[] chars = new char[mx];
			for (int i = 0; i < mx; i++)
			{
				byte b1 = (byte)stream.ReadByte();
				byte b2 = (byte)stream.ReadByte();
				char c = (char)(b2 << 8);
				c = (char)(c | b1);
				// A zero char ends the text, and the chars before it are returned.
				if (c == 0)
					break;
				chars[len++] = c;
			}

			return new String(chars, 0, len);
		}

		/// <summary>
		/// Write EventType to stream.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			Write(Enum value, Stream stream)
		{
			try
			{
				// Convert.ToByte throws if the enum's value is outside 0-255, and such values are
				// written as 0xFF.
				stream.WriteByte(Convert.ToByte(value));
			}
			catch
			{
				stream.WriteByte(0xFF);
			}
		}

		/// <summary>
		/// Read EventType from stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static object			ReadEnum(Stream stream, Type enumType)
		{
			try
			{
				// Enum.ToObject does not check that the byte is a declared member. If conversion
				// fails, the last value from GetValues is returned, which is the largest by
				// unsigned magnitude.
				return Enum.ToObject(enumType, stream.ReadByte());
			}
			catch
			{
				Array arr = Enum.GetValues(enumType);
				return arr.GetValue(arr.Length - 1);
			}
		}

		/// <summary>
		/// Convert a Fortran 32-bit IEEE precision value to typeof(float).
		/// </summary>
		public static float			ConvertToIEEE(UInt32 value)
		{
			unsafe
			{
				// This copies bytes, so the bit pattern is kept unchanged.
				byte* p1 = (byte*)&value;
				float rc;
				byte* p2 = (byte*)&rc;
				*p2 = *p1;
				p2[1] = p1[1];
				p2[2] = p1[2];
				p2[3] = p1[3];
				return rc;
			}
		}

		/// <summary>
		/// Convert typeof(float) to a Fortran 32-bit IEEE precision value.
		/// </summary>
		public static UInt32		ConvertToUInt(float value)
		{
			unsafe
			{
				byte* p1 = (byte*)&value;
				UInt32 rc;
				byte* p2 = (byte*)&rc;
				*p2 = *p1;
				p2[1] = p1[1];
				p2[2] = p1[2];
				p2[3] = p1[3];
				return rc;
			}
		}

		/// <summary>
		/// Convert a camel-case notated text phrase to a caption. THIS IS NOT A SERIIALIZATION METHOD.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string	ToCaption(string name)
		{
			// For example, "analysisTime2" becomes "analysis_Time_2" and then "Analysis Time 2".
			// Inserted '_' is neither lower case nor a letter, so it never triggers a second
			// split.
			if (name != null && name != String.Empty)
			{
				if (name.Contains("Percent") == true)
					name = name.Replace("Percent", "%");
				for (int i = 0; i < (name.Length - 1); i++)
				{
					if (Char.IsLower(name[i]) && Char.IsUpper(name[i + 1]) == true)
						name = name.Insert(i + 1, "_");
					else if (Char.IsLetter(name[i]) && Char.IsDigit(name[i + 1]) == true)
						name = name.Insert(i + 1, "_");
				}
				if (name.StartsWith("_") == true)
					name = name.TrimStart('_');
				name = name.Replace('_', ' ');

				char[] arr = name.ToCharArray();
				arr[0] = Char.ToUpper(arr[0]);
				// A char following "::" is upper-cased, e.g. "Setup::stream" becomes
				// "Setup::Stream".
				for (int i = 1; i < (arr.Length - 1); i++)
					if (arr[i] == ':' && arr[i - 1] == ':')
						arr[i + 1] = Char.ToUpper(arr[i + 1]);
				name = new string(arr);
			}
			return name;
		}

		/// <summary>
		/// Calculate a 32-bit CRC checksum. Skips OFFSET bytes in buffer when running algorithm, and only processes COUNT bytes.
		/// </summary>
		/// <param name="buffer"></param>
		/// <returns></returns>
		public static UInt32	CRC32OnBuffer(byte[] buffer, int offset, int count)
		{
			// The register starts at all ones, and the result is returned without a final
			// inversion. A null buffer or a count of 0 returns 0xFFFFFFFF.
			UInt32 rc = 0xFFFFFFFF;
			if (buffer != null)
			{
				for (int i = 0; i < count; i++)
				{
					// The polynomial is applied with right shifts, so each byte is processed least
					// significant bit first. offset is advanced only in this local copy.
					rc ^= buffer[offset++];
					for (int j = 0; j < 8; j++) // process eight bits
					{
						bool flag = (rc & 0x00000001) == 1; // check if rightmost bit is 1
						rc = rc >> 1;
						if (flag == true)
							rc = rc ^ poly32_802_3;
					}
				}
			}

			return rc;
		}


		/// <summary>
		/// Calculate a 32-bit CRC checksum. Mostly used for binary data sets that don't require memory, but require around random access (ie: if stream is a FileStream).
		/// </summary>
		/// <param name="buffer"></param>
		/// <returns></returns>
		public static UInt32	CRC32OnBuffer(Stream stream, int count)
		{
			UInt32 rc = 0xFFFFFFFF;
			if (stream != null)
			{
				// This reads count bytes from the stream's current position and leaves the stream
				// advanced past them.
				for (int i = 0; i < count; i++)
				{
					rc ^= (byte)stream.ReadByte();
					for (int j = 0; j < 8; j++) // process eight bits
					{
						bool flag = (rc & 0x00000001) == 1; // check if rightmost bit is 1
						rc = rc >> 1;
						if (flag == true)
							rc = rc ^ poly32_802_3;
					}
				}
			}
			return rc;
		}


		/// <summary>
		/// Read 16-bit unicode string.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static string		ReadUnicode(Stream stream)
		{
			// The format is a two-byte little-endian char count followed by UTF-16 chars, low byte
			// first. A zero count returns null, so null and empty strings written by WriteUnicode
			// both read back as null.
			int len = stream.ReadByte();
			len |= (stream.ReadByte() << 8);
			if (len > 0)
			{
				char[] chars = new char[len];
				for (int i = 0; i < len; i++)
					chars[i] = (char)(stream.ReadByte() | (stream.ReadByte() << 8));
				return new string(chars);
			}
			return null;
		}

		/// <summary>
		/// Write 16-bit unicode string.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="stream"></param>
		public static void			WriteUnicode(string value, Stream stream)
		{
			// For example, "Hi" is written as 02 00 48 00 69 00.
			int len = String.IsNullOrEmpty(value) ? 0 : value.Length;
			stream.WriteByte((byte)(len & 255));
			stream.WriteByte((byte)((len >> 8) & 255));
			for (int i = 0; i < len; i++)
			{
				stream.WriteByte((byte)(value[i] & 255));
				stream.WriteByte((byte)((value[i] >> 8) & 255));
			}
		}

		/// <summary>
		/// Scratch buffer.
		/// </summary>
		static private byte[]	buffer = new byte[16];
	}
}
