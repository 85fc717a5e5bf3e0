using System;
using System.IO;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mibedor.Devices.Communications
{
    /// <summary>
    /// Holds the discovered and user-entered device records, tracks which one is selected and
    /// whether the list has changed since the last save.
    /// </summary>
    public class DiscoveryTelegrams
    {
        /// <summary>
        /// The first 16 bytes of a record's custom area must match this value for IsValidGuid to be
        /// true; both empty constructors copy it in.
        /// </summary>
        public static byte[] DiscoveryGuid = {
       0xF9, 0xAA, 0xD0, 0x36, 0x8A, 0x4B, 0x4B, 0xA9,
       0xB6, 0x8D, 0x7E, 0x6C, 0x9F, 0x53, 0x32, 0x54,
      };

        public enum MessageType { Request, Announce, Apply };

        /// <summary>
        /// One fixed 128-byte discovery record: 4+1+1+6+4+4+4+4+8+92 bytes, laid out in the order
        /// Write and Read use.
        /// </summary>
        public class Record : ICloneable
        {
            public enum Origin { Unknown, Device, User };

            /// <summary>
            /// Custom area size; together with the other fields it makes Size add up to 128, so
            /// changing it breaks reading saved files.
            /// </summary>
            private const int customSz = 92;
            public const int Size = 128;
            /// <summary>
            /// Local list id only; it is not part of the serialized 128 bytes.
            /// </summary>
            public int id = -1;
            private uint dist_xid;
            private byte dist_type;
            private byte dist_ver;
            private byte[] dist_mac = new byte[6];
            private uint dist_ip_addr;
            private uint dist_ip_mask;
            private uint dist_gateway;
            private byte[] dist_hostname = new byte[8];
            private uint dist_cip_addr;
            private byte[] dist_custom = new byte[customSz];
            private Origin origin = Origin.Unknown;

            // user operational data
            public int ID { get { return this.id; } set { this.id = value; } }
            public Origin CreatedBy { get { return origin; } }

            // read and update only members
            public byte Version { get { return this.dist_ver; } }

            // extended data
            public bool IsValidGuid
            {
                get
                {
                    // Compares only the GUID's length of bytes, so the custom area must be at
                    // least as long as DiscoveryGuid.
                    for (int i = 0; i < (DiscoveryGuid.Length); i++)
                    {
                        if (this.dist_custom[i] != DiscoveryGuid[i])
                        { return false; }
                    }
                    return true;
                }
            }

            public bool IsNewCard
            {
                // The xid value selects the record layout; MAC byte order and the device name
                // format both depend on it.
                get { return (this.dist_xid == 0xCA592464); }
            }

            public bool IsHybridX
            {
                get { return (this.dist_xid == 0x6A6BBEE3); }
            }

            // read and write local only members
            public MessageType MsgType { get { return (MessageType)this.dist_type; } set { this.dist_type = (byte)value; } }

            // read and write members
            public string MACAddress
            {
                get 
                {
                    string mac = string.Empty;
                    // HybridX records keep the MAC high byte first, other records keep it low byte
                    // first, so the stored bytes print reversed.
                    if(IsHybridX)
                        mac = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", this.dist_mac[0], this.dist_mac[1], this.dist_mac[2], this.dist_mac[3], this.dist_mac[4], this.dist_mac[5]);
                    else
                        mac = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", this.dist_mac[5], this.dist_mac[4], this.dist_mac[3], this.dist_mac[2], this.dist_mac[1], this.dist_mac[0]);
                    return mac; 
                }
            }

            /// <summary>
            /// Addresses are kept as a uint with the first dotted octet in the lowest byte,
            /// matching how IPAddress(long) reads its value.
            /// </summary>
            public string AssignedIPAddress { get { return IPAddressToString(this.dist_ip_addr); } set { this.dist_ip_addr = IPAddressFromString(value); } }
            public string IPMask { get { return IPAddressToString(this.dist_ip_mask); } set { this.dist_ip_mask = IPAddressFromString(value); } }
            public string Gateway { get { return IPAddressToString(this.dist_gateway); } set { this.dist_gateway = IPAddressFromString(value); } }

            public string HostName { get { return ArrayToString(this.dist_hostname, 0); } set { StringToArray(value, this.dist_hostname, 0); } }

            // extended member only
            public string FixedIPAddress { get { return IPAddressToString(this.dist_cip_addr); } set { this.dist_cip_addr = IPAddressFromString(value); } }

            public string DeviceName
            {
                get
                {
                    // HybridX support: parse out device name
                    if (IsHybridX)
                    {
                        // HybridX keeps the name as 38 two-byte little-endian characters right
                        // after the 16-byte GUID, which fills 16+76 = 92 bytes.
                        char[] str = new char[38];
                        int idx = 16;
                        // Each step reads two bytes, low byte first, so idx moves forward by 2.
                        for (int i = 0; i < str.Length; i++) { str[i] = (char)(this.dist_custom[idx++] | (this.dist_custom[idx++] << 8)); }
                        string[] tmp = Customer.ParseCustomerData(new string(str));
                        // Both parts must be non-null; if either is null, or both are empty, the
                        // plain string decode below is used.
                        if(tmp[0] != null && tmp[1] != null)
                        {
                            if(tmp[0].Length > 0 && tmp[1].Length > 0)
                                return string.Format("{0} [{1}]", tmp[0], tmp[1]);
                            else if(tmp[0].Length > 0)
                                return tmp[0];
                            else if(tmp[1].Length > 0)
                                return tmp[1];
                        }
                    }

                    // Skips the 16 GUID bytes; ArrayToString works out by itself whether the rest
                    // is one or two bytes per character.
                    return ArrayToString(this.dist_custom, 16);               
                }

                // Assignment is ignored for HybridX records so their UTF-16 name layout is never
                // overwritten with single-byte text.
                set { if (!IsHybridX)StringToArray(value, this.dist_custom, 16); }
            }
            #region Constructors

            /// <summary>Constructs and initializes the structure with the standardized paylod identifier (GUID)</summary>
            public Record()
            { this.origin = Origin.Unknown;  Array.Copy(DiscoveryGuid, this.dist_custom, 16); dist_ver = 16;}
            /// <summary>Constructs and initializes the structure with the standardized paylod identifier (GUID)</summary>
            /// <param name="pOrigin">Indicates if this object originated from the network or user</param>
            public Record(Origin pOrigin)
            { this.origin = pOrigin;  Array.Copy(DiscoveryGuid, this.dist_custom, 16); dist_ver = 16;}
            /// <summary>Constructs and initializes the object with a buffer.</summary>
            /// <param name="pOrigin">Indicates if this object originated from the network or user</param>
            /// <param name="buffer">128-byte discovery buffer</param>
            /// <exception cref="ObjectDisposedException"/>
            public Record(Origin pOrigin, byte[] buffer)
            {
                this.origin = pOrigin;
                MemoryStream stream = new MemoryStream(buffer);
                // Reads exactly Size bytes; a shorter buffer makes Read fail partway through.
                Read(this, stream); stream.Close();
            }
            /// <summary>Constructs and initializes the object with a buffer.</summary>
            /// <param name="pOrigin">Indicates if this object originated from the network or user</param>
            /// <param name="stream">128-byte discovery buffer stream</param>
            /// <exception cref="ObjectDisposedException"/>
            public Record(Origin pOrigin, Stream stream)
            {
                this.origin = pOrigin;
                Read(this, stream);
            }
            #endregion
            #region Public Methods
            /// <summary>Copies this object into a byte array.</summary>
            /// <remarks>The byte array contains a copy of the binary representation of this object. It can be saved for later use and reconstituted.</remarks>
            /// <returns>Byte array with object data.</returns>
            public byte[] ToArray()
            {
                MemoryStream memoryStream = new MemoryStream();
                Write(this, memoryStream);
                // The record is always Size bytes, so this array is the 128-byte wire format.
                byte[] retval = memoryStream.ToArray();
                memoryStream.Close();

                return retval;
            }

            /// <summary>Copies network discovery information from a record</summary>
            /// <param name="item">Record to update from (source)</param>
            /// <returns>true if successful: current record equals item</returns>
            public bool Update(Record item) { return Update(this, item); }
            #endregion
            #region Object Overrides
            /// <summary>Formats board information into human readable string (device://ip)</summary>
            /// <returns>Formatted string with name and IP address</returns>
            public override string ToString() { if(DeviceName != string.Empty)return string.Format("{0}://{1}", DeviceName, AssignedIPAddress); else return string.Format("://{0}", AssignedIPAddress);  }
            /// <summary>Determines whether the specified Object is equal to the current Object. It is equal if an IP address is in range or MAC address is the same.</summary>
            /// <param name="obj">The System.Object to compare with the current Object.</param>
            /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
            /// <seealso cref="System.Object.Equals(System.Object)"/>
            public override bool Equals(object obj)
            {
                if (obj is Record)
                { 
                    Record item = (Record)obj;
                    // User records have no MAC that means anything, so if either side is
                    // user-entered the two match on fixed IP; otherwise they match on MAC.
                    if(origin == Origin.User || item.CreatedBy == Origin.User)
                        return (item.FixedIPAddress == FixedIPAddress);
                    else
                        return (item.MACAddress == MACAddress);
                }
                return false;
            }
            /// <summary>Gets hash code for the object.</summary>
            /// <returns>Hash code value.</returns>
            /// <seealso cref="System.Object.GetHashCode"/>
            public override int GetHashCode()
            {
                // Hashes the last four stored MAC bytes; user records compared by fixed IP can be
                // equal yet give different hashes.
                return ((this.dist_mac[2] << 24) + (this.dist_mac[3] << 16) + (this.dist_mac[4] << 8) + this.dist_mac[5] );
            }
            /// <summary>Creates a copy of this record.</summary>
            /// <returns>New record with the same data and origin.</returns>
            public object Clone()
            {
                MemoryStream stream = new MemoryStream(ToArray());
                return new Record(origin, stream);
            }
            #endregion
            #region Object Statics
            /// <summary>Copies network discovery information from a record</summary>
            /// <param name="src">Record to update from (source)</param>
            /// <param name="dst">Record to be updated (destination)</param>
            /// <returns>true if successful: current record equals item</returns>
            protected static bool Update(Record dst, Record src)
            {
                // Copies only when Equals matches, so MAC and origin keep their values. Hostname
                // and custom arrays are shared by reference rather than copied.
                if (dst.Equals(src))
                { 
                    // update only these members
                    dst.dist_xid = src.dist_xid;
                    dst.dist_type = src.dist_type;
                    dst.dist_ver = src.dist_ver;
                    dst.dist_ip_addr = src.dist_ip_addr;
                    dst.dist_ip_mask = src.dist_ip_mask;
                    dst.dist_gateway = src.dist_gateway;
                    dst.dist_cip_addr = src.dist_cip_addr;
                    dst.dist_hostname = src.dist_hostname;
                    dst.dist_custom = src.dist_custom;
                    return true;
                }
                return false;
            }
            #endregion
            #region MarshalStream
            /// <summary>Helper method to construct the object from a serialized sequential bytestream</summary>
            /// <param name="stream">Binary serialized bytestream</param>
            /// <param name="obj">Object to be constructed</param>
            /// <exception cref="ObjectDisposedException"><paramref name="stream"/> is disposed</exception>
            internal static void Write(Record obj, Stream stream)
            {
                // The field order here is the wire format and must stay the same as in Read.
                Serialization.Write(obj.dist_xid, stream);
                Serialization.Write(obj.dist_type, stream);
                Serialization.Write(obj.dist_ver, stream);
                Serialization.Write(obj.dist_mac, stream);
                Serialization.Write(obj.dist_ip_addr, stream);
                Serialization.Write(obj.dist_ip_mask, stream);
                Serialization.Write(obj.dist_gateway, stream);
                Serialization.Write(obj.dist_cip_addr, stream);
                Serialization.Write(obj.dist_hostname, stream);
                Serialization.Write(obj.dist_custom, stream);
            }
            /// <summary>Helper method to deconstruct the object into a byte stream</summary>
            /// <param name="stream">Binary serialized bytestream</param>
            /// <param name="obj">Object to be serialized</param>
            /// <exception cref="ObjectDisposedException"><paramref name="stream"/> is disposed</exception>
            internal static void Read(Record obj, Stream stream)
            {
                // Must mirror Write field for field; the array reads fill the existing buffers, so
                // their lengths set how much is consumed.
                obj.dist_xid = Serialization.ReadUInt32(stream);
                obj.dist_type = Serialization.ReadByte(stream);
                obj.dist_ver = Serialization.ReadByte(stream);
                Serialization.ReadBytes(stream, obj.dist_mac);
                obj.dist_ip_addr = Serialization.ReadUInt32(stream);
                obj.dist_ip_mask = Serialization.ReadUInt32(stream);
                obj.dist_gateway = Serialization.ReadUInt32(stream);
                obj.dist_cip_addr = Serialization.ReadUInt32(stream);
                Serialization.ReadBytes(stream, obj.dist_hostname);
                Serialization.ReadBytes(stream, obj.dist_custom);
            }
            #endregion
            #region Helpers
            /// <summary>
            /// Builds a value from count hex digits, most significant first; ':' through '@' and
            /// any other character add a zero nibble. Example: "1A" gives 0x1A.
            /// </summary>
            protected static uint CharsToHex(char[] value, int offset, int count)
            {
                uint retval = 0;

                // process hex sequence left to right
                for (int i = 0; i < count; i++)
                {
                    retval <<= 4; // shift up 1 hex digit (4-bits)
                    switch (value[offset + i])
                    {
                        case '0': retval |= 0x00; break;
                        case '1': retval |= 0x01; break;
                        case '2': retval |= 0x02; break;
                        case '3': retval |= 0x03; break;
                        case '4': retval |= 0x04; break;
                        case '5': retval |= 0x05; break;
                        case '6': retval |= 0x06; break;
                        case '7': retval |= 0x07; break;
                        case '8': retval |= 0x08; break;
                        case '9': retval |= 0x09; break;
                        case 'A':
                        case 'a': retval |= 0x0A; break;
                        case 'B':
                        case 'b': retval |= 0x0B; break;
                        case 'C':
                        case 'c': retval |= 0x0C; break;
                        case 'D':
                        case 'd': retval |= 0x0D; break;
                        case 'E':
                        case 'e': retval |= 0x0E; break;
                        case 'F':
                        case 'f': retval |= 0x0F; break;

                        case ':':
                        case ';':
                        case '<':
                        case '=':
                        case '>':
                        case '?':
                        case '@': break;
                    }
                }

                return retval;
            }

            protected static uint IPAddressFromString(string value)
            {
                // strip off port as IPAddress.Parse does not accept it and uint does not accept decimal points
                int p = value.IndexOf(':');
                if (p >= 0)
                { value = value.Substring(0, p); }

                string[] cpts = value.Split('.');
                // Only the first four parts are used; missing parts stay 0 and parts that fail to
                // parse become 0.
                int noc = cpts.Length < 4 ? cpts.Length : 4;
                uint retval = 0;
                UInt32 cpt;

                for (int i = 0; i < noc; i++)
                {
                    // Leading zeros are stripped, so "08" is read as 8; "0" becomes an empty
                    // string, fails to parse and is set to 0, which gives the same result.
                    if (!UInt32.TryParse(cpts[i].TrimStart('0'), out cpt))
                    {
                        cpt = 0;
                    }

                    cpt = (cpt & 0xff) << (i * 8);
                    retval |= cpt;
                }

                return retval;
            }

            protected static string IPAddressToString(uint value)
            {
                System.Net.IPAddress addr = new System.Net.IPAddress(value);
                return addr.ToString();
            }
            /// <summary>
            /// Decodes a zero-padded text field that holds either single-byte characters or
            /// UTF-16LE, guessing the encoding from where the zero bytes fall.
            /// </summary>
            protected static string ArrayToString(byte[] stream, int offset)
            {
                // determine if null or invalid array
                bool asc = true;
                int len = 0;
                for (int i = offset; i < stream.Length; i++)
                {
                    if (stream[i] != 0)
                    {
                        len++;
                        // Two non-zero bytes in a row mean single-byte text; UTF-16 ASCII shows
                        // the pattern char, 0, char, 0.
                        if (i > offset)
                            if (stream[i - 1] != 0)
                                asc = false;
                    }
                    else
                    {
                        // A zero at the start, or two zeros in a row, ends the text.
                        if (i == offset)
                        {
                            break;
                        }
                        if (stream[i - 1] == 0)
                        {
                            break;
                        }
                    }
                }

                // strip off null padding and see if any characters left
                if (len > 0)
                {
                    char[] buff = new char[len];
                    int ptr = 0;

                    // unicode
                    if (asc)
                    {
                        // In UTF-16 mode len counts characters, so len*2 bytes are read as
                        // low/high pairs.
                        for (int i = offset; i < (offset + (len * 2)); i += 2)
                        {
                            char ch = (char)stream[i + 1];
                            ch <<= 8;
                            ch = (char)(ch | stream[i]);
                            // CR and LF are dropped, so the result can be shorter than len.
                            if (ch != '\r' && ch != '\n') buff[ptr++] = ch;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < len; i++)
                        {
                            char ch = (char)stream[i + offset];
                            if (ch != '\r' && ch != '\n') buff[ptr++] = ch;
                        }
                    }

                    return new string(buff, 0, ptr);
                }

                return string.Empty;
            }
            /// <summary>
            /// Fills the field from offset to the end: zeros first, then the low byte of each
            /// character, cut off at the field length.
            /// </summary>
            protected static void StringToArray(string value, byte[] stream, int offset)
            {
                // array length (pad buffer with nulls)
                int len = stream.Length - (offset);
                Array.Clear(stream, offset, len);

                // write as many bytes of ascii as available
                char[] cha = value.ToCharArray();
                int cnt = cha.Length < len ? cha.Length : len;
                for (int i = 0; i < cnt; i++)
                { stream[i + (offset)] = (byte)cha[i]; }
            }
            #endregion
        }

        public bool IsDirty { get { return isDirty; } }

        /// <summary>Indicates which element is selected</summary>
        public Record Selected
        {
            // Returns null when nothing is selected.
            get { return (selIndex >= 0) ? this[selIndex] : null; }
            set
            {
                // The selection is stored as the position of the record that Equals value;
                // removing items keeps it on the same record.
                selIndex = (value != null) ? list.IndexOf(value) : -1;
                isDirty = true;
            }
        }

        private int selIndex = -1;
        private bool isDirty = false;
        private List<Record> list = new List<Record>();

        /// <summary>Initializes the object from save files.</summary>
        /// <param name="streamScan">Stream of unobstructed discoveries.</param>
        /// <param name="streamUser">Stream of user station specified IP addresses.</param>
        public DiscoveryTelegrams(Stream streamScan, Stream streamUser)
        {
            if (streamScan != null)
            {
                // The scan file starts with the selected MAC, written by Save; the selection index
                // is restored from it after the records are loaded.
                string mac = Serialization.ReadString(streamScan);
                // Reads whole records only; a trailing partial record is ignored.
                while (streamScan.Position <= (streamScan.Length - (Record.Size)))
                {
                    list.Add(new Record(Record.Origin.Device, streamScan));
                }
                streamScan.Close();

                selIndex = GetListIndex(mac);
            }
            if (streamUser != null)
            {
                while (streamUser.Position <= (streamUser.Length - (Record.Size)))
                {
                    list.Add(new Record(Record.Origin.User, streamUser));
                }
                streamUser.Close();
            }
        }

        public Record this[int index] { get { return list[index]; } }
        public int Length { get { return list.Count; } }

        public void Clear()
        {
            // Keeps user-entered entries and removes the rest; i is stepped back so the item that
            // moves into the gap is still checked.
            Record sel = Selected;
            for (int i = 0; i < list.Count; i++)
            { if (list[i].CreatedBy != Record.Origin.User) { list.RemoveAt(i); i--; } }
            selIndex = list.IndexOf(sel);
        }

        public void RemoveAt(int itemIndex)
        {
            isDirty = true;
            Record sel = Selected;
            list.RemoveAt(itemIndex);
            selIndex = list.IndexOf(sel);
        }
        public void Remove(Record rec)
        {
            isDirty = true; 
            Record sel = Selected;
            list.Remove(rec);
            selIndex = list.IndexOf(sel);
        }

        /// <summary>Saves both items on file.</summary>
        /// <param name="streamScan">Stream of unobstructed discoveries.</param>
        /// <param name="streamUser">Stream of user station specified IP addresses.</param>
        public void Save(Stream streamScan, Stream streamUser)
        {
            // Truncates before writing so a shorter list leaves no old records behind. Both
            // streams are closed afterwards.
            streamScan.SetLength(0);
            Serialization.Write(selIndex >= 0 ? this[selIndex].MACAddress : string.Empty, streamScan);
            for (int i = 0; i < list.Count; i++)
            { if (list[i].CreatedBy == Record.Origin.Device) { Record.Write(this[i], streamScan); } }
            streamScan.Close();
            streamUser.SetLength(0);
            for (int i = 0; i < list.Count; i++)
            { if (list[i].CreatedBy == Record.Origin.User) { Record.Write(this[i], streamUser); } }
            streamUser.Close();
            isDirty = false;
        }

        public void AddDiscovery(Record rec)
        {
            this.isDirty = true;
            // An entry that Equals the new record is updated in place instead of being added
            // twice; the list is marked dirty either way.
            for(int i=0; i<list.Count; i++)
                if(this[i].Equals(rec))
                {
                    this[i].Update(rec);
                    return;
                }
            list.Add(rec);
        }

        private int GetListIndex(string macAddress)
        {
            if (!string.IsNullOrEmpty(macAddress))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (this[i].MACAddress == macAddress)
                    { return i; }
                }
            }
            return -1;
        }
    }
}
