/*
 * Holds a customer record (a name, a description and a ten-byte serial block) and moves it to and
 * from streams. The name and description travel in a fixed char buffer in the form
 * "<<name>><<desc>>". Read and ReadCustomer fill that buffer and then parse it into the two
 * strings. Write and WriteCustomer rebuild the buffer from the strings before writing, so the
 * strings are the working copy and the buffer is only staging. The first two serial bytes pack a
 * calibration date, and the other eight are shown as two characters per byte.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace Mibedor.Devices.Hardware
{
	/*=============================================================================
		Customer
	=============================================================================*/

	/// <summary>
	/// Summary description for Customer.
	/// </summary>
	public class Customer
	{
		public const int SzCustomerInfo		= 512;
		public const int SzSerialNumber		= 10;

		internal const int Sz				= SzCustomerInfo + SzSerialNumber;

		private string			name;
		private string			desc;

		/// <summary>
		/// Staging buffer for the delimited text. createCustInfo and ReadCustomer(string) copy at
		/// most its 256 chars into it and leave the rest zero, which CIToString treats as the end
		/// of the text.
		/// </summary>
		private char[]			custInfo			= new char[256];
		/// <summary>
		/// Bytes 0 and 1 hold the packed calibration date read by CalibrationDate, and bytes 2 to 9
		/// feed SerialNumber.
		/// </summary>
		private byte[]			serialNumber		= new byte[SzSerialNumber];

		/// <summary>
		/// Markers around each text segment; parsing and building both step over them by their
		/// length of two characters.
		/// </summary>
		private const string	fDelim				= "<<";
		private const string	rDelim				= ">>";


		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Desc
		{
			get { return desc; }
			set { desc = value; }
		}

		[DisplayName("Serial #"), Description("Laser Etched Serial # from mother board")]
		public string SerialNumber
		{
			get
			{
				return SNToString(serialNumber);
			}
		}


		[DisplayName("Cal. Date"), Description("Factory Calibration Date")]
		public string CalibrationDate
		{
			get
			{
				// Unpacks the layout written by CreateCalibrationDateInfo. Month is the high
				// nibble of byte 1. Day takes the low nibble of byte 1 as its upper four bits and
				// the top bit of byte 0 as its lowest bit. Year is the low seven bits of byte 0
				// above 2000. Example: bytes 0x8F, 0x67 give month 6, day (7<<1)|1 = 15 and year
				// 15, so 2015-06-15.
				byte month = (byte) (this.serialNumber[1]>>4);
				byte day = (byte) (((this.serialNumber[1] & 0x0f)<<1) | (this.serialNumber[0]>>7));
				byte year = (byte) (this.serialNumber[0] & 0x7f);

				// A block of zeros gives month 0, which the DateTime constructor rejects; the
				// exception is posted and "Unknown" is returned instead of propagating.
				try
				{
					DateTime dt = new DateTime(year+2000, month, day);
					return dt.ToLongDateString();
				}
				catch (Exception ex)
				{
					XPlatformInterconnect.PostException(ex, true);
					return "Unknown";
				}
			}
		}


		public bool IsSerialNumberValid
		{
			get
			{
				// Any non-zero byte, date bytes included, counts as set; only an all-zero block is
				// reported invalid.
				for (int l=0; l<serialNumber.Length; l++)
					if (serialNumber[l] != 0) return true;

				return false;
			}
		}


		public Customer()
		{
		}

		public void Read(System.IO.Stream stream)
		{
			// The text buffer comes before the serial bytes, the same order Write emits. Parsing
			// must follow the read so that Name and Desc reflect the new buffer.
			Utilities.Serialization.ReadANSI(stream, this.custInfo);
			Utilities.Serialization.ReadBytes(stream, this.serialNumber);

			parseCustInfo();
		}

		public void Write(System.IO.Stream stream)
		{
			// Rebuilds the buffer from the current Name and Desc first, so changes made through
			// the properties or Merge reach the stream.
			createCustInfo();
			Utilities.Serialization.WriteANSI(this.custInfo, stream);
			Utilities.Serialization.Write(this.serialNumber, stream);
		}

		public void ReadCalCode(System.IO.Stream stream)
		{
			// Replaces only the two calibration-date bytes; the eight serial bytes keep whatever
			// they held.
			serialNumber[0] = (byte) stream.ReadByte();
			serialNumber[1] = (byte) stream.ReadByte();
		}

		public void ReadSN(System.IO.Stream stream)
		{
			Utilities.Serialization.ReadBytes(stream, serialNumber);
		}

		public void ReadCustomer(System.IO.Stream stream)
		{
			Utilities.Serialization.ReadANSI(stream, custInfo);
			parseCustInfo();
		}

		public void ReadCustomer(string str)
		{
			// A null or empty string leaves the buffer, Name and Desc unchanged.
			if (!string.IsNullOrEmpty(str))
			{
				// Direct assignment that truncates to 256 chars. Name and Desc are then updated
				// by parseCustInfo.
				Array.Clear(custInfo, 0, custInfo.Length);

                for (int l = (str.Length < custInfo.Length ? str.Length : custInfo.Length), c = 0; c < l; c++)
					custInfo[c] = str[c];

				parseCustInfo();
			}
		}

		public void Merge(Customer src)
		{
			// Copies the whole serial block and the parsed strings but not src's text buffer; this
			// object's buffer is regenerated from Name and Desc on the next write.
			for (int l=0; l<this.serialNumber.Length; l++)
				serialNumber[l] = src.serialNumber[l];

			this.name = src.Name;
			this.desc = src.Desc;

		}

		public void WriteCustomer(System.IO.Stream stream)
		{
			createCustInfo();
			Utilities.Serialization.WriteANSI(this.custInfo, stream);
		}

		private void createCustInfo()
		{
			string custStr;

			custStr = CreateCustomerInfo(this.name, this.desc);

			// Clearing first leaves zeros after the copied text, so a shorter string leaves no
			// stale characters for CIToString to read back.
			Array.Clear(this.custInfo, 0, this.custInfo.Length);

			if (!string.IsNullOrEmpty(custStr))
			{
                for (int l = (custStr.Length < custInfo.Length ? custStr.Length : custInfo.Length), c = 0; c < l; c++)
					custInfo[c] = custStr[c];
			}
		}

		private void parseCustInfo()
		{
			string[] parts;

			// When the buffer lacks a "<<...>>" pair, both parts come back null and Name and Desc
			// become null.
			parts = ParseCustomerData(CIToString(custInfo));
			this.name = parts[0];
			this.desc = parts[1];
		}


		// -----------------------------------------------------------
		// The calibration date is packed into two bytes.
		//
		// data[1] = (month<<4) | (day>>1)
		// data[0] = (year + ((day&0x01)<<7))
		static public byte[] CreateCalibrationDateInfo(System.DateTime dt)
		{
			byte[] result = new byte[2];
			byte day = (byte)dt.Day;
			byte mon = (byte)dt.Month;
			byte year = (byte)(dt.Year - 0x7d0);		// no way to get around the 2000 base

			// Example: 2015-06-15 gives result[1] = (6<<4)|7 = 0x67 and result[0] = 0x80|15 =
			// 0x8F, the order CalibrationDate reads, with the month nibble in serialNumber[1].
			result[1] = (byte)( (mon<<4) | (day>>1) );
			result[0] = (byte)( ((day&0x01)<<7) | (year & 0x7f) );

			return result;
		}

		static private string SNToString(byte[] codes)
		{
			StringBuilder result = new StringBuilder();

			// Starts at index 2 to skip the calibration-date bytes. Each of the remaining eight
			// bytes gives two characters, high nibble first, so the result is 16 characters long.
			for (int l=2; l<SzSerialNumber; l++)
			{
				byte low = (byte) (codes[l] & 0x0f);
				byte high = (byte) (codes[l] >> 4);

				result.AppendFormat("{0}{1}", Utilities.Miscellaneous.ByteToAscii(high), Utilities.Miscellaneous.ByteToAscii(low));
			}

			return result.ToString();
		}

		static private string CIToString(char[] info)
		{
			int l = 0;

			for (; l < info.Length; l++)
			{
                // Both a zero char and 0xFFFF end the text; a buffer that starts with either
                // yields an empty string.
                if (info[l] == (char)0x000 || info[l] == (char)0xffff)
					break;
			}

			if (l < 1)
				return string.Empty;

			return new string(info, 0, l);
		}


		static public string[] ParseCustomerData(string str)
		{
			string[] segments = new string[2];

			// Example: "<<Acme>><<Lab>>" gives "Acme", then the text after the first ">>" gives
			// "Lab". If the first pair is missing, the second is not searched and both entries
			// stay null.
			segments[0] = _parseEncapsulatedString(str);
			if (segments[0] != null)
			{
				// remove the previous segment from the source string...
				str = str.Substring(str.IndexOf(rDelim) + 2);

				segments[1] = _parseEncapsulatedString(str);
			}

			return segments;
		}

		static private string _parseEncapsulatedString(string str)
		{
			if (!string.IsNullOrEmpty(str))
			{
				int indxL;

				if ((indxL = str.IndexOf(fDelim)) >= 0)
				{
					int indxR;

					// The first ">>" must come after the first "<<"; otherwise, or when there is
					// no "<<", the result is null. "<<>>" yields an empty string, not null.
					if ((indxR = str.IndexOf(rDelim)) > indxL)
					{
						return str.Substring(indxL + 2, (indxR - indxL - 2));
					}
				}
			}

			return null;
		}

		static public string CreateCustomerInfo(string pName, string pDesc)
		{
			// Both segments are always emitted, even when empty. ("Acme", null) gives
			// "<<Acme>><<>>", which parses back to "Acme" and an empty description.
			string str = _appendEncapsulatedString(null, pName);
			str = _appendEncapsulatedString(str, pDesc);
			return str;
		}

        static private string _appendEncapsulatedString(string dst, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                if (!string.IsNullOrEmpty(dst))
                    return string.Format("{0}{1}{2}{3}", dst, fDelim, append, rDelim);
                return string.Format("{0}{1}{2}", fDelim, append, rDelim);
            }

            if (!string.IsNullOrEmpty(dst))
                return string.Format("{0}{1}{2}", dst, fDelim, rDelim);

            return string.Format("{0}{1}", fDelim, rDelim);
        }
	}
}
