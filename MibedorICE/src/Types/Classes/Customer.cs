/*
 * Holds a device's customer record: up to 256 characters of free-form text and a 10-byte serial
 * block. The first two bytes of that block pack the factory calibration date, and the other eight
 * bytes form the displayed serial number. The record is loaded whole through Stream(BinaryReader),
 * or in pieces through ReadSN, ReadCalCode and the ReadCustomer overloads. It is written back
 * through Stream(BinaryWriter) or WriteCustomer. The read-only properties decode the two arrays on
 * every access, and CreateCalibrationDateInfo builds the two date bytes that CalibrationDate
 * decodes.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Types.Classes
{
    public class Customer
    {
        #region Fields (9) 

        /// <summary>
        /// Serialized size is the 10 serial bytes plus 512 for the customer info, 522 in all.
        /// </summary>
        internal const int Sz = SzSerialNumber + SzCustomerInfo;

        public const int SzCustomerInfo = 512;
        public const int SzSerialNumber = 10;

        /// <summary>
        /// Fixed at 256 characters: ReadCustomer(string) cuts longer text to this length, and
        /// CIToString reads only up to the first terminator.
        /// </summary>
        private char[] custInfo = new char[256];
        /// <summary>
        /// Bytes 0 and 1 hold the packed calibration date; bytes 2 to 9 hold the serial number
        /// shown by SerialNumber.
        /// </summary>
        private byte[] serialNumber = new byte[SzSerialNumber];

        #endregion Fields 

        #region Properties (4) 

        [DisplayName("Customer Info."), Description("256 free-form characters used for customer specific details")]
        public string CustomerInfo
        {
            get { return CIToString(this.custInfo); }
        }

        [DisplayName("Serial #"), Description("Laser Etched Serial # from mother board")]
        public string SerialNumber
        {
            get { return SNToString(this.serialNumber); }
        }

        [DisplayName("Cal. Date"), Description("Factory Calibration Date")]
        public string CalibrationDate
        {
            get
            {
                // Reverses CreateCalibrationDateInfo. Month is the high nibble of byte 1. Day is
                // the low nibble of byte 1 shifted left, with the top bit of byte 0 as its lowest
                // bit. The year offset is the low seven bits of byte 0. Bytes 0x88 and 0x3A give m
                // = 3, d = (0x0A << 1) | 1 = 21 and y = 8.
                byte m = (byte)(this.serialNumber[1]>>4);
                byte d = (byte)((((this.serialNumber[1]&0x0F) << 1)) | (this.serialNumber[0]>>7));
                byte y = (byte)(this.serialNumber[0] & 0x7F);
                // A zero or out-of-range month or day, as an all-zero block gives, makes the
                // DateTime constructor throw; the exception is posted and "Unknown" is returned.
                try
                {
                    DateTime t = new DateTime(y + 2000, m, d);
                    return t.ToLongDateString();
                }
                catch (Exception e)
                {
                    Program.PostException(e, true);
                    return "Unknown";
                }
            }
        }

        public bool IsSerialNumberValid
        {
            get
            {
                // Any non-zero byte counts as valid, even if it is only in the two date bytes; an
                // all-zero block does not.
                for (int n = 0; n < this.serialNumber.Length; ++n)
                    if (this.serialNumber[n] != 0) return true;
                return false;
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        public Customer()
        {
        }

        #endregion Constructors 

        //---------------------------------------------------------------------
        #region Methods (18) 

        // Public Methods (9) 

        public void SetDeviceSN(string str)
        {
        }

        public void Stream(BinaryReader stream)
        {
            // Customer text is read before the serial bytes, and the writer below uses the same
            // order; a saved record reads back only while both keep that order.
            Serialization.ReadANSI(stream.BaseStream, this.custInfo);
            Serialization.ReadBytes(stream.BaseStream, this.serialNumber);
        }

        public void Stream(BinaryWriter stream)
        {
            Serialization.WriteANSI(this.custInfo, stream.BaseStream);
            Serialization.Write(this.serialNumber, stream.BaseStream);
        }

        public void ReadCalCode(System.IO.MemoryStream stream)
        {
            // Overwrites only the two date bytes, byte 0 first, and leaves the serial digits in
            // bytes 2 to 9 as they were.
            this.serialNumber[0] = (byte)stream.ReadByte();
            this.serialNumber[1] = (byte)stream.ReadByte();
        }

        public void ReadSN(System.IO.Stream stream)
        {
            Serialization.ReadBytes(stream,this.serialNumber);
        }

        public void ReadCustomer(System.IO.Stream stream)
        {
           Serialization.ReadANSI(stream,this.custInfo);
        }

        public void ReadCustomer(string str)
        {
            // A null or empty string leaves the current text unchanged rather than clearing it.
            if (!string.IsNullOrEmpty(str))
            {
                char[] cs = str.ToCharArray();
                // Clearing first zero-fills the tail, so a shorter string ends at a 0 that
                // CIToString stops at.
                Array.Clear(this.custInfo, 0, this.custInfo.Length);
                int l = cs.Length < this.custInfo.Length ? cs.Length : this.custInfo.Length;
                for (int n = 0; n < l; ++n) this.custInfo[n] = cs[n];
            }
        }

        public void Merge(Customer src)
        {
            for (int n = 0; n < this.serialNumber.Length; ++n) 
                this.serialNumber[n] = src.serialNumber[n];
            // Copies the text through CustomerInfo, so only the part before the source's first
            // terminator is carried over. If the source text is empty, this object keeps its own
            // text.
            this.ReadCustomer(src.CustomerInfo);
        }

        public void WriteCustomer(System.IO.Stream stream)
        {
            Serialization.WriteANSI(this.custInfo,stream);
        }

        // Public Static Methods () 

        public static byte[] CreateCalibrationDateInfo(DateTime dt)
        {
            // Example for 21 March 2008: m = 3, d = 21, y = 8. info[1] = 0x30 | 10 = 0x3A and
            // info[0] = 0x80 | 8 = 0x88.
            byte[] info = new byte[2];
            byte d = (byte)dt.Day;         // 1..31
            byte m = (byte)dt.Month;       // 1..12
            byte y = (byte)(dt.Year - 2000); // 2008-2000 = 8
            info[1] = (byte)((m << 4) | (d >> 1));  // mmmmdddd
            info[0] = (byte)(((d & 0x01) << 7) | (y & 0x7F)); // dyyyyyyy
            return info;
        }

        // Private Methods (3) 
        private static string SNToString(byte[] codes)
        {
            StringBuilder sb = new StringBuilder();
            const int c = SzSerialNumber;
            // Starts at index 2 to skip the date bytes; each of the 8 remaining bytes becomes two
            // characters, high nibble first, for 16 characters.
            for (int n = 2; n < c; ++n)
            {
                byte rtn = (byte)(codes[n] & 0x0F);    // rightmost nibble
                byte ltn = (byte)(codes[n] >> 4);      // leftmost nibble
                sb.AppendFormat("{0}{1}", Misc.ByteToAscii(ltn), Misc.ByteToAscii(rtn));
            }
            return sb.ToString();
        }

        private static string CIToString(char[] info)
        {
            int l = 0;
            for (; l < info.Length; ++l)
            {
                // Text ends at the first 0 or 0xFFFF character, or at the array end if neither
                // appears.
                if (info[l] == 0 || info[l] == 0xFFFF)
                {
                    break;
                }
            }
            if (l < 1) return string.Empty;
            return new string(info, 0, l);
        }
        #endregion Methods 
        }
    }
