/*
 * Parses Intel HEX text from a file or a byte array into address-tagged data records, lays those
 * records into one flat memory image, and formats 16-byte rows as hex or printable text.
 * _streamToRecords reads each ':' line and checks its checksum. Extended segment and linear
 * address records raise the base address of the data records after them. CreateMemoryImage then
 * copies the data records into an 0xFF-filled array. FindString searches a byte image for an ASCII
 * marker and returns the text that follows it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mibedor.ICE.Utilities
{
    public sealed class IntelHexFile
    {
        public static List<Record> GetRecords(byte[] resource) { return _streamToRecords(new MemoryStream(resource)); }

        /// <summary>
        /// Returns null for a null or empty name or a missing file. The file is opened read-only
        /// with FileShare.ReadWrite, so another process may still write to it.
        /// </summary>
        public static List<Record> GetRecords(string fileName)
        {
            if (fileName != null && fileName != String.Empty)
                if (File.Exists(fileName)) return _streamToRecords(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));

            return null;
        }

        public static byte[] CreateMemoryImage(List<Record> records) { return _recordsToMemoryImage(records); }

        public static string BinaryToCodes(byte[] array, int index)
        {
            // A row is at most 16 bytes: with an array of 20 bytes and index 10, only the 10
            // remaining bytes are taken.
            int leng = ((array.Length - index) < (16)) ? (array.Length - index) : 16;
            char[] data = new char[leng];
            for (int i = 0; i < leng; i++) data[i] = _byteToCode(array[index + i]);
            return new string(data);
        }

        public static string BinaryToString(byte[] array, int index)
        {
            int leng = ((array.Length - index) < (16)) ? (array.Length - index) : (16);
            char[] data = new char[leng * 2];
            for (int i = 0; i < leng; i++)
            {
                // The high nibble comes first, so 0x3C gives "3C".
                data[(i * 2) + 0] = _byteToAscii((byte)((array[index + i] >> 4) & 0xF));
                data[(i * 2) + 1] = _byteToAscii((byte)((array[index + i]) & 0xF));
            }
            return new string(data);
        }

        /// <summary>
        /// Returns the marker plus the getLength bytes after it, each byte cast to a char, or null
        /// if the marker never occurs. For example, "AB" with getLength 2 in "xABcd" returns
        /// "ABcd".
        /// </summary>
        public static string FindString(byte[] programData, string str, int getLength)
        {
            char[] data = str.ToCharArray();
            int lookAheadCount = 0;
            for(int i = 0; i < programData.Length; i++)
            {
                if(programData[i] == (byte)data[lookAheadCount])
                {
                    lookAheadCount++;
                    if(lookAheadCount >= data.Length)
                    {
                        char[] nameChars = new char[data.Length + getLength];
                        // Moves i back to one before the match start, because the copy loop
                        // pre-increments i before each read.
                        i -= lookAheadCount;
                        lookAheadCount = 0;
                        for (; lookAheadCount < nameChars.Length; )
                        {
                            nameChars[lookAheadCount] = (char)programData[++i];
                            lookAheadCount++;
                        }

                        string ret = new string(nameChars);
                        return ret;
                    }
                }
                else { i -= lookAheadCount; lookAheadCount = 0; }
            }
            return null;
        }

        private static byte[] _recordsToMemoryImage(List<Record> collection)
        {
            // maxAddress moves only when a record starts at or past the current end, so it tracks
            // the end of the last such record. For example, 16 bytes at 0 and 16 bytes at 0x10
            // give 0x20.
            uint maxAddress = 0;
            byte[] ret;

            foreach (Record r in collection)
            {
                if (r.dataAddress >= maxAddress) maxAddress = r.dataAddress + (uint)r.data.Length;
            }

            ret = new byte[(int)maxAddress];
            // Bytes that no record covers stay 0xFF.
            for (int i = 0; i < ret.Length; i++) ret[i] = 0xFF;
            // Where records overlap, the later record in the list overwrites the earlier one.
            foreach (Record r in collection) Array.Copy(r.data, 0, ret, (int)r.dataAddress, r.data.Length);
            return ret;
        }

        private static char _byteToAscii(byte code)
        {
            // Only values 0 to 0x0E map exactly; anything larger becomes 'F'.
            switch (code)
            {
                case 0x00: return '0';
                case 0x01: return '1';
                case 0x02: return '2';
                case 0x03: return '3';
                case 0x04: return '4';
                case 0x05: return '5';
                case 0x06: return '6';
                case 0x07: return '7';
                case 0x08: return '8';
                case 0x09: return '9';
                case 0x0A: return 'A';
                case 0x0B: return 'B';
                case 0x0C: return 'C';
                case 0x0D: return 'D';
                case 0x0E: return 'E';
                default: return 'F';
            }
        }

        private static UInt32 _hexToUInt32(char[] hexCodes)
        {
            UInt32 ret = 0;
            for(int i = 0; i < hexCodes.Length ; i++)
            {
                // The loop takes the most significant digit first, so "1A" gives 26. A character
                // that is not a hex digit still shifts the result and adds 0.
                ret <<= 4;
                switch (hexCodes[i])
                {
                    case '0': ret += 0; break;
                    case '1': ret += 1; break;
                    case '2': ret += 2; break;
                    case '3': ret += 3; break;
                    case '4': ret += 4; break;
                    case '5': ret += 5; break;
                    case '6': ret += 6; break;
                    case '7': ret += 7; break;
                    case '8': ret += 8; break;
                    case '9': ret += 9; break;
                    case 'A': ret += 10; break;
                    case 'B': ret += 11; break;
                    case 'C': ret += 12; break;
                    case 'D': ret += 13; break;
                    case 'E': ret += 14; break;
                    case 'F': ret += 15; break;
                    case 'a': ret += 10; break;
                    case 'b': ret += 11; break;
                    case 'c': ret += 12; break;
                    case 'd': ret += 13; break;
                    case 'e': ret += 14; break;
                    case 'f': ret += 15; break;
                }
            }
            return ret;
        }

        private static char _byteToCode(byte code)
        {
            // Letters and digits are shown as they are; every other byte shows as '.'.
            if (char.IsLetterOrDigit((char)code)) return (char)code;
            return '.';
        }

        private static List<Record> _streamToRecords(Stream stream)
        {
            List<Record> collection = new List<Record>();
            BinaryReader file = new BinaryReader(stream);
            uint upperDataAddress = 0;
            int lineNumber = 0;

            char[] codes = new char[2];

            stream.Seek(0, SeekOrigin.Begin);
            // Characters outside records, such as line breaks, are read and skipped until the next
            // ':'.
            while (file.BaseStream.Position < file.BaseStream.Length)
            {
                if (file.ReadChar() == ':')
                {
                    byte memChecksum, byteCount;
                    Record record = new Record();
                    byte checkSum = 0;

                    byteCount = (byte)_hexToUInt32(file.ReadChars(2));
                    // The checksum is the low byte of the sum of all record bytes, negated. For
                    // example, count 01, address 0000, type 00 and data 55 sum to 0x56, which
                    // expects a checksum of 0xAA.
                    checkSum = byteCount;
                    record.dataAddress = _hexToUInt32(file.ReadChars(4));
                    checkSum += (byte)(record.dataAddress >> 8);
                    checkSum += (byte)(record.dataAddress);
                    // The 16-bit address field is offset by the base set by the last extended
                    // address record.
                    record.dataAddress += upperDataAddress;
                    byte recordType = (byte)_hexToUInt32(file.ReadChars(2));
                    checkSum += recordType;
                    char[] hexCodes = file.ReadChars(byteCount * 2);
                    record.data = new byte[byteCount];

                    for (int i = 0; i < (record.data.Length); i++)
                    {
                        codes[0] = hexCodes[i * 2];
                        codes[1] = hexCodes[(i * 2) + 1];
                        record.data[i] = (byte)_hexToUInt32(codes);
                        checkSum += record.data[i];
                    }

                    memChecksum = (byte)_hexToUInt32(file.ReadChars(2));
                    checkSum = (byte)(0 - checkSum);

                    // A line with a bad checksum shows a dialog and is dropped. lineNumber counts
                    // the records read, starting at 0.
                    if (memChecksum != checkSum)
                        MessageBox.Show(String.Format("Checksum error on line - {0}", lineNumber), "File Error", MessageBoxButtons.OK);
                    else
                    {
                        switch (recordType)
                        {
                            case 0x00: collection.Add(record); break;
                            // Type 02 shifts its value left 4, so 0x1000 gives a base of 0x10000.
                            // Type 04 shifts it left 16, so 0x0001 also gives 0x10000. Other
                            // types, including end-of-file, are ignored, and reading continues to
                            // the end of the stream.
                            case 0x02: upperDataAddress = (uint)record.data[0] << 8; upperDataAddress += (uint)record.data[1]; upperDataAddress <<= 4; break;
                            case 0x04: upperDataAddress = (uint)record.data[0] << 8; upperDataAddress += (uint)record.data[1]; upperDataAddress <<= 16; break;
                        }
                    }
                    lineNumber++;
                }
            }
            // The stream is disposed before the reader is closed, and any exception from the close
            // is swallowed.
            file.BaseStream.Dispose();
            try { file.Close(); }
            catch { }
            return collection;
        }

        public struct Record
	    {
		    public UInt32 dataAddress;   // Merged Extended Linear Address, Extended Segment Address or zero if no extended record exists
		    public byte[] data;          // data.Length should equal byteCount
	    }
    }
}
