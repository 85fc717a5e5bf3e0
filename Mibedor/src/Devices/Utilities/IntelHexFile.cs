using System;
using System.IO;
using System.Collections.Generic;

namespace Mibedor.Devices.Utilities
{
    public sealed class IntelHexFile
    {
        // public methods
        // The purpose of this class is to provide a way of loading Intel Hex encoded
        // firmware files into memory for programming.
        // It parses the file according to Intel specifications for :00 Data, :02 Segment
        // and :04 linear offset for addresses > 0xFFFF, a
        // generic checksum routine is checked for every record, and the data is then propagated
        // into a list of records whose addresses and data can be returned.  
        // This class doesn't care if the records are interleaved or in any particular
        // order, although if the memory representation is over written due to overlaps
        // it is the responsibility of the user of this routine to check the file.
        public static List<Record> GetRecords(byte[] resource)
        {
            // Wraps the caller's array in a MemoryStream, so the parse reads the bytes in place; a
            // null array fails in the MemoryStream constructor instead of returning null.
            return _streamToRecords(new MemoryStream(resource));
        }

        /// <summary>
        /// Returns null for a null or empty name or a missing file, so callers must check for null
        /// as well as for an empty list.
        /// </summary>
        public static List<Record> GetRecords(String fileName)
        {
            if (fileName == null)
                return null;
            if (fileName == String.Empty)
                return null;
            if (File.Exists(fileName))
                return _streamToRecords(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            return null;
        }

        public static byte[] CreateMemoryImage(List<Record> records)
        {
            return _recordsToMemoryImage(records);
        }

        /// <summary>
        /// Renders at most 16 bytes starting at index, one character per byte, in the style of a
        /// hex dump's text column. For a 20-byte array and index 10 it renders 10 characters.
        /// </summary>
        public static String BinaryToCodes(byte[] array, int index)
        {
            // The length is clamped to the bytes left after index. An index past the end makes len
            // negative, and the char array allocation then throws.
            int len = array.Length - index < 16 ? array.Length - index : 16;
            char[] val = new char[len];

            for (int i = 0; i < len; i++)
            {
                val[i] = _byteToCode(array[index + i]);
            }
            return new String(val);
        }

        /// <summary>
        /// Renders at most 16 bytes as upper-case hex, two characters per byte with the high nibble
        /// first, so 0x3A becomes "3A".
        /// </summary>
        public static String BinaryToString(byte[] array, int index)
        {
            int len = array.Length - index < 16 ? array.Length - index : 16;
            char[] val = new char[len * 2];

            for (int i = 0; i < len; i++)
            {
                val[i * 2] = _byteToAscii((byte)(array[index + i] >> 4));
                val[(i * 2) + 1] = _byteToAscii((byte)(array[index + i] & 15));
            }
            return new String(val);
        }

        /// <summary>
        /// Scans for the bytes of str and returns the match plus the next getLength bytes as one
        /// string, or null when the match never completes. Each character of str is compared as a
        /// single byte, so only 8-bit text can match.
        /// </summary>
        public static String FindString(Byte[] programData, String str, int getLength)
        {
            char[] strChar = str.ToCharArray();
            int strIndex = 0;
            for (int i = 0; i < programData.Length; i++)
            {
                if (programData[i] == (Byte)strChar[strIndex])
                {
                    ++strIndex;
                    if (strIndex >= strChar.Length)
                    {

                        //serial number string found and system number follows
                        char[] systemNum = new char[strChar.Length + getLength];
                        // After this step i sits one before the match start, because the copy
                        // below pre-increments i before every read. For str "SN" found ending at
                        // index 5, i becomes 3, and the copy reads from index 4 onward.
                        i = i - strIndex;
                        strIndex = 0;
                        // Reads strChar.Length + getLength bytes, so it throws when the match lies
                        // closer than getLength bytes to the end of programData.
                        for (; strIndex < systemNum.Length; ++strIndex)
                            systemNum[strIndex] = (char)programData[i += 1];

                        return new String(systemNum);
                    }
                }
                else
                {
                    // The scan restarts one past the failed match's first byte.
                    i -= strIndex;
                    strIndex = 0;
                }
            }

            return null;
        }

        // Helper Methods
        private static byte[] _recordsToMemoryImage(List<Record> collection)
        {
            // The image size is the end of the record with the highest start address. When several
            // records share that highest address, the last one wins even if it is shorter.
            uint size = 0;
            byte[] image;
            //find the highest address 
            foreach (Record rcd in collection)
            {
                // Any record that ends beyond the chosen size makes the Array.Copy below throw,
                // and an empty collection yields an empty image.
                if(rcd.dataAddress >= size)
                    size = rcd.dataAddress + (uint)rcd.data.Length;    
            }
            //use this to make byte array
            image = new byte[size];
            //init to 0xFF
            for(int i = 0; i < image.Length; i++)
                image[i] = 0xFF;
            //cycle both
            foreach(Record rcd in collection)
                Array.Copy(rcd.data, 0, image, (int)rcd.dataAddress, rcd.data.Length);

            return image;
        }

        /// <summary>
        /// Maps a nibble to its upper-case hex digit. Any value above 14 returns 'F', so callers
        /// must pass 0 to 15.
        /// </summary>
        private static char _byteToAscii(byte code)
        {
            switch (code)
            {
                case 0:
                    return '0';
                case 1:
                    return '1';
                case 2:
                    return '2';
                case 3:
                    return '3';
                case 4:
                    return '4';
                case 5:
                    return '5';
                case 6:
                    return '6';
                case 7:
                    return '7';
                case 8:
                    return '8';
                case 9:
                    return '9';
                case 10:
                    return 'A';
                case 11:
                    return 'B';
                case 12:
                    return 'C';
                case 13:
                    return 'D';
                case 14:
                    return 'E';
                default:
                    return 'F';
            }
        }

        /// <summary>
        /// Folds hex digits most significant first, accepting either letter case. An unrecognised
        /// character counts as digit 0 while still shifting the result. More than eight digits drop
        /// the high bits.
        /// </summary>
        private static uint _hexToUInt32(char[] hexCodes)
        {
            uint result = 0;

            for (int i = 0; i < hexCodes.Length; i++)
            {
                result <<= 4; //shift a hex digit
                switch (hexCodes[i])
                {
                    case '0':
                        break;
                    case '1':
                        ++result;
                        break;
                    case '2':
                        result += 2;
                        break;
                    case '3':
                        result += 3;
                        break;
                    case '4':
                        result += 4;
                        break;
                    case '5':
                        result += 5;
                        break;
                    case '6':
                        result += 6;
                        break;
                    case '7':
                        result += 7;
                        break;
                    case '8':
                        result += 8;
                        break;
                    case '9':
                        result += 9;
                        break;
                    case 'A':
                    case 'a':
                        result += 10;
                        break;
                    case 'B':
                    case 'b':
                        result += 11;
                        break;
                    case 'C':
                    case 'c':
                        result += 12;
                        break;
                    case 'D':
                    case 'd':
                        result += 13;
                        break;
                    case 'E':
                    case 'e':
                        result += 14;
                        break;
                    case 'F':
                    case 'f':
                        result += 15;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        // checks if any of the bytes are printable, if so we assume that they 
        // are code targeted for the device.
        private static char _byteToCode(byte code)
        {
            if (Char.IsLetterOrDigit((char)code))
            {
                return (char)code;
            }
            else
                return '.';
        }
        
        /// <summary>
        /// Parses Intel hex text into data records whose addresses include the current segment or
        /// linear base.
        /// </summary>
        private static List<Record> _streamToRecords(Stream stream)
        {
            List<Record> collection = new List<Record>();
            Record currRec;
            char[] hexPair = new char[2];
            // BinaryReader defaults to UTF-8, so ReadChar consumes one byte per character for
            // plain ASCII hex text.
            BinaryReader reader = new BinaryReader(stream);
            uint offset = 0;
            int count = 0;

            stream.Seek(0, SeekOrigin.Begin);

            // Characters outside a record, such as line breaks, are skipped one at a time until
            // the next ':' starts a record.
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                if (reader.ReadChar() == ':') // we are starting a record
                {
                    byte aChecksum, checksum = 0;
                    currRec = new Record();

                    //get the length
                    byte len = (byte)_hexToUInt32(reader.ReadChars(2));
                    // The checksum is the byte-wise sum of the length, both address bytes, the
                    // type and every data byte, so the additions wrap modulo 256.
                    checksum = len;
                    //get the data address
                    currRec.dataAddress = _hexToUInt32(reader.ReadChars(4));
                    checksum += (byte)(currRec.dataAddress >> 8);
                    checksum += (byte)currRec.dataAddress;
                    // The base offset from the last type 02 or 04 record is added after
                    // checksumming, because the checksum covers only the raw 16-bit address.
                    currRec.dataAddress += offset;
                    //get the record type
                    byte type = (byte)_hexToUInt32(reader.ReadChars(2));
                    checksum += type;

                    //get the data
                    char[] data = reader.ReadChars(len * 2);
                    currRec.data = new byte[len];

                    for (int i = 0; i < currRec.data.Length; ++i)
                    {
                        hexPair[0] = data[i * 2];
                        hexPair[1] = data[(i * 2) + 1];
                        currRec.data[i] = (byte)_hexToUInt32(hexPair);
                        checksum += currRec.data[i];
                    }

                    //get the checksum
                    aChecksum = (byte)_hexToUInt32(reader.ReadChars(2));

                    // The expected checksum is the two's complement of the running sum. For a sum
                    // of 0x5A, the expected value is 0xA6.
                    checksum = (byte)(0 - checksum);

                    // A record with a bad checksum is reported and then dropped, and parsing
                    // continues with the next record. Count numbers records, not text lines.
                    if (aChecksum != checksum)
                        XPlatformInterconnect.MessageBox(String.Format("Checksum error on line - {0}", count),
                            "File Error", MessageButtons.OK, MessageIcon.Hand);
                    else
                        switch (type)
                        {
                            case 00:// all record types treat all records as data types
                                collection.Add(currRec);
                                break;
                            case 01:// some files still say this is allowed, ignore it for now.
                                break;
                            case 02: // we are over the 64k limit for addressing, so adjust
                                // A type 02 record sets a segment base of its 16-bit value times
                                // 16. For data 0x12 0x00 the base becomes 0x12000.
                                offset = (((uint)currRec.data[0]) << 8);
                                offset += (uint)currRec.data[1];
                                offset <<= 4; // need to be offset by that amount
                                break;
                            case 03:// another rarely supported record
                                break;
                            case 04:// even more offset needed to address the possibility of 4MB
                                // A type 04 record sets the upper 16 address bits. For data 0x00
                                // 0x01 the base becomes 0x10000. It replaces any earlier type 02
                                // base.
                                offset = (((uint)currRec.data[0]) << 8);
                                offset += (uint)currRec.data[1];
                                offset <<= 16; // need to be offset by that amount
                                break;
                            case 05:// not supported as it deals with the firmware needing
                                // to know the target address of a function
                                break;
                            default: // catch all in case there are other type codes not aware of
                                break;
                        }
                    ++count;
                }
            }
            // Disposing the base stream here also releases a FileStream opened by GetRecords. Any
            // exception thrown by the later Close is swallowed.
            reader.BaseStream.Dispose();
            try
            {
                reader.Close();
            }
            catch
            {
            }
            return collection;
        }               
  
        // internal constructs
        public struct Record
        {
            /// <summary>
            /// The absolute address, which already includes any segment or linear base.
            /// </summary>
            public uint dataAddress;
            public byte[] data;
        }
    }
}
