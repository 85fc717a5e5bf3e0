/*
 * Maintains a list of network discovery records. Each record is a fixed 128-byte telegram holding
 * a transaction id, a type, a version, a MAC address, four IPv4 fields, a host name and a custom
 * block; the custom block starts with the DiscoveryGuid marker and then holds a device name.
 * Record converts between this packed layout and string properties, and its Read and Write methods
 * define one field order for telegrams and for the two database files alike. DiscoveryTelegrams
 * loads device records from netdiscovery.db and user records from usrdiscovery.db beside the
 * executable, and merges incoming records through AddDiscovery. It also tracks a selected index
 * and rewrites both files in Save when changes are pending. The selection is stored as the
 * selected record's MAC string at the head of the device file and is turned back into an index on
 * load.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Communications.Network
{
    public class DiscoveryTelegrams
    {
        /// <summary>
        /// This 16-byte marker is copied into the first 16 bytes of dist_custom by the
        /// Record(Origin) constructor and is compared against by IsValidGuid.
        /// </summary>
        public static byte[] DiscoveryGuid = new byte[] { 0xF9, 0xAA, 0xD0, 0x36, 0x8A, 0x4B, 0x4B, 0xA9, 0xB6, 0x8D, 0x7E, 0x6C, 0x9F, 0x53, 0x32, 0x54 };
        
        /// <summary>
        /// These values are stored in the single dist_type byte. MsgType casts that byte without a
        /// range check, so any other byte value comes back as an unnamed enum value.
        /// </summary>
        public enum MessageType
        {
            Request = 0,
            Announce = 1,
            Apply = 2,
        }

        public class Record : ICloneable
        {
            /// <summary>
            /// Origin is kept outside the packed layout. It decides which file Save writes a record
            /// to, and whether Equals matches records by fixed IP (User) or by MAC address.
            /// </summary>
            public enum Origin
            { Unknown = 0, Device = 1, User = 2};

            /// <summary>
            /// These fields are declared in the same order that Read and Write use. Their widths
            /// add up to Size: 4+1+1+6+4×4+8+92 = 128.
            /// </summary>
            private UInt32 dist_xid;
            private byte dist_type;
            private byte dist_ver;
            private byte[] dist_mac = new byte[6];
            private uint dist_ip_addr;
            private uint dist_ip_mask;
            private uint dist_gateway;
            private uint dist_cip_addr;
            private byte[] dist_hostname = new byte[8];
            /// <summary>
            /// Bytes 0-15 hold the DiscoveryGuid marker and bytes 16-91 hold DeviceName.
            /// </summary>
            private byte[] dist_custom = new byte[92];
            public const int Size = 128;
      
            public Origin CreatedBy
            {get {return origin;}}

            /// <summary>
            /// Compares the first 16 bytes of dist_custom with DiscoveryGuid and returns false at
            /// the first byte that differs.
            /// </summary>
            public bool IsValidGuid
            {
                get 
                {
                    for (int i = 0; i < 16; i++)
                        if (dist_custom[i] != DiscoveryTelegrams.DiscoveryGuid[i])
                            return false;
                    return true;
                }
            }
            /// <summary>
            /// Returns true only when dist_xid holds exactly this constant; no other field is
            /// checked.
            /// </summary>
            public bool IsNewCard
            { get { return dist_xid == 0xCA7CA7D4U; } }

            public MessageType MsgType
            { 
                get {return (MessageType)dist_type;}
                set{dist_type=(byte)value;}
            }
            public string MACAddress
            {
                get
                {
                    // Produces 12 uppercase hex digits with no separators; for example, the bytes
                    // 00 06 98 01 02 03 give "000698010203".
                    return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}",
                                            dist_mac[0], dist_mac[1], dist_mac[2], dist_mac[3], dist_mac[4], dist_mac[5]);
                }
                // The first three bytes are always forced to 00 06 98, and only the trailing hex
                // digits of value are parsed, two at a time from the right. For example, "1A2B3C"
                // sets bytes 5, 4 and 3 to 0x3C, 0x2B and 0x1A. For a 12-digit getter string such
                // as "000698ABCDEF", the leading six digits are ignored.
                set
                {
                    char[] c = value.ToCharArray();
                    dist_mac[0] = 0;
                    dist_mac[1] = 6;
                    dist_mac[2] = 0x98;
                    // i counts the characters not yet consumed from the right-hand end of value.
                    int i = c.Length;
                    if (i > 5)
                    {
                        dist_mac[5] = (byte)(CharsToHex(c, i - 2, 2));
                        i -= 2;
                    }
                    else dist_mac[5] = 0;
                    if (i > 3)
                    {
                        dist_mac[4] = (byte)(CharsToHex(c, i - 2, 2));
                        i -= 2;
                    }
                    else dist_mac[4] = 0;
                    if (i > 1)
                    {
                        dist_mac[3] = (byte)(CharsToHex(c, i - 2, 2));
                        i -= 2;
                    }
                }
            }

            public string AssignedIPAddress
            {
                get
                {
                    return IPAddressToString(dist_ip_addr);
                }
                set
                {
                    dist_ip_addr = IPAddressFromString(value);
                }
            }

            public string IPMask
            {
                get
                {
                    return IPAddressToString(dist_ip_mask);
                }
                set
                {
                    dist_ip_mask = IPAddressFromString(value);
                }
            }
            
            public string Gateway
            {
                get
                {
                    return IPAddressToString(dist_gateway);
                }
                set
                {
                    dist_gateway = IPAddressFromString(value);
                }
            }

            /// <summary>
            /// The host name lives in an 8-byte field, so StringToArray truncates longer names to 8
            /// characters and keeps only each character's low byte.
            /// </summary>
            public string HostName
            {
                get
                {
                    return ArrayToString(dist_hostname, 0);
                }
                set
                {
                    StringToArray(value, dist_hostname, 0);
                }
            }
            public string FixedIPAddress
            {
                get
                {
                    return IPAddressToString(dist_cip_addr);
                }
                set
                {
                    dist_cip_addr = IPAddressFromString(value);
                }
            }

            /// <summary>
            /// DeviceName starts at offset 16, so setting it leaves the marker bytes in dist_custom
            /// untouched.
            /// </summary>
            public string DeviceName
            {
                get
                {
                    return ArrayToString(dist_custom, 16);
                }
                set
                {
                    StringToArray(value, dist_custom, 16);
                }
            }

            private Origin origin = Origin.Unknown;
            /// <summary>
            /// Builds a record for an outgoing telegram with the marker in place and version 16.
            /// Every other field stays zero, so MsgType starts as Request.
            /// </summary>
            public Record(Origin pOrigin)
            {
                origin = pOrigin;
                Array.Copy(DiscoveryGuid, dist_custom, 16);
                dist_ver = 16;
            }
            /// <summary>
            /// Reads one record from the start of buffer; any bytes past Size are not read.
            /// </summary>
            public Record(Origin pOrigin, byte[] buffer)
            {
                origin = pOrigin;
                using (MemoryStream s = new MemoryStream(buffer))
                {
                    Read(this, s);
                    s.Close();
                }
            }
            /// <summary>
            /// Reads exactly one record from the stream's current position and leaves the stream
            /// positioned just after it. load relies on this to read records back to back.
            /// </summary>
            public Record(Origin pOrigin, Stream stream)
            {
                origin = pOrigin;
                Read(this, stream);
            }
            /// <summary>
            /// Returns the Size-byte packed form in the order Write produces.
            /// </summary>
            public byte[] ToArray()
            {
                MemoryStream s = new MemoryStream();
                Write(this, s);
                byte[] buffer =  s.ToArray();
                s.Close();
                return buffer;
            }

            public bool Update(Record item)
            {
                // Returns false and changes nothing when item does not Equal this record. When it
                // does, everything except the MAC address and origin is copied.
                bool result = Update(this, item);// dstRec == srcRec
                return result;
            }

            public override string ToString()
            {
                if (DeviceName != string.Empty)
                    return string.Format("{0}://{1}", DeviceName, AssignedIPAddress);
                else
                    return string.Format("://{0}", AssignedIPAddress);
            }

            public override bool Equals(object obj)
            {
                if (obj is Record)
                {
                    Record that = (Record)obj;
                    // If either record was entered by a user, the records match on FixedIPAddress,
                    // so a user entry equals any record with the same fixed IP; otherwise the
                    // records match on MAC address. List.IndexOf in Selected and Remove, as well
                    // as AddDiscovery, use this rule.
                    if (origin == Origin.User || that.CreatedBy==Origin.User)
                        return that.FixedIPAddress == FixedIPAddress;
                    else
                        return that.MACAddress == MACAddress;
                }
                else
                    return false;
            }

            public override int GetHashCode()
            {
                // Packs MAC bytes 2-5 into one int. The shift by 24 can set the sign bit; for
                // example, 00 06 98 01 02 03 gives 0x98010203, which is a negative int.
                return (dist_mac[2] << 24) + (dist_mac[3] << 16) + (dist_mac[4] << 8) + dist_mac[5];
            }
            public object Clone()
            {
                // A round trip through the packed bytes gives the clone its own arrays while
                // keeping the origin.
                MemoryStream s = new MemoryStream(ToArray());
                Record ad = new Record(origin, s);
                return ad;
            }
            protected static bool Update(Record dst, Record src)
            {
                if (dst.Equals(src))
                {
                    // The array fields are assigned by reference, so after this call dst uses the
                    // same hostname and custom arrays as src.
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
                else
                    return false;
            }

            /// <summary>
            /// This field order is the telegram and file layout; Read and Size must change in step
            /// with it.
            /// </summary>
            internal static void Write(Record obj, Stream stream)
            {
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
            internal static void Read(Record obj, Stream stream)
            {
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
            /// <summary>
            /// Builds the value four bits per character, most significant first; for example, "3C"
            /// gives 0x3 and then 0x3C. A character outside 0-9, A-F and a-f still shifts the value
            /// but adds 0.
            /// </summary>
            protected static uint CharsToHex(char[] value, int offset, int count)
            {
                uint result = 0;
                for (int i = 0; i < count; i++)
                {
                    result <<= 4;
                    switch (value[offset + i])
                    {
                        case '0':
                            result |= 0;
                            break;
                        case '1':
                            result |= 1;
                            break;
                        case '2':
                            result |= 2;
                            break;
                        case '3':
                            result |= 3;
                            break;
                        case '4':
                            result |= 4;
                            break;
                        case '5':
                            result |= 5;
                            break;
                        case '6':
                            result |= 6;
                            break;
                        case '7':
                            result |= 7;
                            break;
                        case '8':
                            result |= 8;
                            break;
                        case '9':
                            result |= 9;
                            break;
                        case 'A':
                        case 'a':
                            result |= 10;
                            break;
                        case 'B':
                        case 'b':
                            result |= 11;
                            break;
                        case 'C':
                        case 'c':
                            result |= 12;
                            break;
                        case 'D':
                        case 'd':
                            result |= 13;
                            break;
                        case 'E':
                        case 'e':
                            result |= 14;
                            break;
                        case 'F':
                        case 'f':
                            result |= 15;
                            break;
                    }
                }
                return result;
            }
            protected static uint IPAddressFromString(string value)
            {
                int pos = value.IndexOf(':');
                if (pos >= 0)
                    value = value.Substring(0, pos);
                IPAddress value2 = IPAddress.Parse(value);
                byte[] buffer = value2.GetAddressBytes();
                // Packs the first four address bytes with the first octet lowest, which is the
                // order IPAddressToString's IPAddress(long) constructor expects.
                UInt32 result = buffer[0];
                result |= (UInt32)(buffer[1] << 8);
                result |= (UInt32)(buffer[2] << 16);
                result |= (UInt32)(buffer[3] << 24);
                return result;
            }
            protected static string IPAddressToString(uint value)
            {
                IPAddress ip_c = new IPAddress(value);
                return ip_c.ToString();
            }
            /// <summary>
            /// Counts nonzero bytes from offset onward. The scan stops at a zero byte found at
            /// offset or at two zero bytes in a row. If no two adjacent bytes are both nonzero, the
            /// text is read as UTF-16 with the low byte first. For example, 41 00 42 00 00 counts
            /// two characters and gives "AB", while 41 42 00 00 is read as 8-bit characters.
            /// </summary>
            protected static string ArrayToString(byte []stream, int offset)
            {
                bool isunicode = true;
                int cnt = 0;
                for (int i = offset; i < stream.Length; i++ )
                {
                    if (stream[i] != 0)
                    {
                        cnt++;
                        if (i > offset)
                            if(stream[i-1]!=0)
                                isunicode = false;
                    }
                    else
                    if (i == offset)
                        break;
                    else
                    if (stream[i - 1] == 0)
                        break;
                }
                if (cnt > 0)
                {
                    char[] str = new char[cnt];
                    if (isunicode)
                    {
                        int ii = offset;
                        for (int ix = 0; ix < cnt; ix++)
                        {
                            // In UTF-16 mode, each character takes its high byte from the odd
                            // position and its low byte from the even position.
                            char c = (char)stream[ii + 1];
                            c <<= 8;
                            c |= (char)stream[ii];
                            str[ix] = c;
                            ii += 2;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cnt; i++)
                            str[i] = (char)stream[i+offset];
                    }
                    return new string(str);
                }
                else
                    return string.Empty;
            }
            /// <summary>
            /// Zeroes the whole area from offset to the end of the array and then writes the low
            /// byte of each character, truncating to the space available. A value that fills the
            /// area leaves no zero terminator.
            /// </summary>
            protected static void StringToArray(string value, byte[] stream, int offset)
            {
                int len = stream.Length - offset;
                Array.Clear(stream, offset, len);
                char[] str = value.ToCharArray();
                int cnt = (str.Length < len) ? str.Length : len;
                for (int i = 0; i < cnt; i++)
                    stream[i + offset] = (byte)str[i];
            }
        }
        
        /// <summary>
        /// The list is filled from both database files as soon as the object is constructed.
        /// </summary>
        public DiscoveryTelegrams()
        {
            load();
        }

        public Record Selected
        {
            set
            {
                // The selection is stored as the index of the record that Equals value. A record
                // not in the list clears the selection to -1.
                selIndex = (value != null) ? list.IndexOf(value) : -1;
                isDirty = true;
            }
            get
            {
                // Returns null when nothing is selected.
                return selIndex >= 0 ? this[selIndex] : null;
            }
        }
        public Record this[int index]
        {
            get
            {
                // An out-of-range index throws, as List<T> does.
                return list[index];
            }
        }
        public int Length
        {
            get
            {
                return list.Count;
            }
        }
        /// <summary>
        /// Only records not created by a user are removed; user entries survive.
        /// </summary>
        public void Clear()
        {
            // selIndex follows the removals and becomes -1 when the selected record is removed.
            for (int i = 0; i < list.Count; i++)
                if (list[i].CreatedBy != Record.Origin.User)
                {
                    if (i < selIndex) selIndex--;
                    else if (i == selIndex) selIndex = -1;
                    list.RemoveAt(i);
                    // Stepping back makes the loop examine the record that shifted into slot i.
                    i--;
                }
        }
        public void RemoveAt(int itemIndex)
        {
            // On an invalid index, List.RemoveAt throws before selIndex or isDirty change.
            list.RemoveAt(itemIndex);
            if (itemIndex < selIndex) selIndex--;
            else if (itemIndex == selIndex) selIndex = -1;
            isDirty = true;
        }
        public void Remove(Record rec)
        {
            int itemIndex = list.IndexOf(rec);
            if (itemIndex >= 0)
                RemoveAt(itemIndex);
        }

        /// <summary>
        /// The device file begins with the selected record's MAC string, or an empty string when
        /// nothing is selected, followed by every Device record. The user file holds every User
        /// record. Records of Unknown origin are written to neither file.
        /// </summary>
        public void Save()
        {
            if (isDirty)
            {
                using (FileStream stream = new FileStream(FileNameScan, FileMode.OpenOrCreate))
                {
                    // OpenOrCreate keeps the existing contents, so the file is truncated first;
                    // otherwise a longer old file would leave stale records at its end.
                    stream.SetLength(0);
                    Serialization.Write(selIndex >= 0 ? this[selIndex].MACAddress : string.Empty, stream);
                    for (int i = 0; i < list.Count; i++)
                        if (list[i].CreatedBy == Record.Origin.Device)
                            Record.Write(this[i], stream);
                    stream.Close();
                }
                using (FileStream stream = new FileStream(FileNameUser, FileMode.OpenOrCreate))
                {
                    stream.SetLength(0);
                    for (int i = 0; i < list.Count; i++)
                        if (list[i].CreatedBy == Record.Origin.User)
                            Record.Write(this[i], stream);
                }
            }
            isDirty = false;
        }
        /// <summary>
        /// The record is merged into the first record it Equals, or appended when none matches. The
        /// list is marked dirty even when the merge changes nothing.
        /// </summary>
        public void AddDiscovery(Record rec)
        {
            isDirty = true;
            for (int i = 0; i < list.Count; i++)
                if (this[i].Equals(rec))
                {
                    this[i].Update(rec);
                    return;
                }
            list.Add(rec);
        }
        private int GetListIndex(string macAddress)
        {
            // A null or empty MAC string yields -1. Matching compares the formatted 12-digit
            // strings.
            if (!string.IsNullOrEmpty(macAddress))
            {
                for (int i = 0; i < list.Count; i++)
                    if (this[i].MACAddress == macAddress)
                        return i;
            }
            return -1;
        }

        private static string FileNameScan
        { get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "netdiscovery.db"); } }
        private static string FileNameUser
        { get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "usrdiscovery.db"); } }

        private int selIndex = -1;
        private bool isDirty = false;
        private List<Record> list = new List<Record>();

        public void load()
        {
            list.Clear();
            string path = FileNameScan;
            if (System.IO.File.Exists(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    // The selected record's MAC string comes first in the file, in the same order
                    // that Save writes it.
                    string mac = Serialization.ReadString(stream);
                    // Records are read only while at least Size bytes remain, so a partial record
                    // at the end of the file is skipped.
                    while (stream.Position <= stream.Length - Record.Size)
                        list.Add(new Record(Record.Origin.Device, stream));
                    stream.Close();
                    // The selection is resolved against the device records alone, because the user
                    // records have not been added yet.
                    selIndex = GetListIndex(mac);
                }
            }
            path = FileNameUser;
            if (System.IO.File.Exists(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    while (stream.Position <= stream.Length - Record.Size)
                        list.Add(new Record(Record.Origin.User, stream));
                    stream.Close();
                }
            }
            // The freshly loaded contents match the files, so nothing is pending for Save.
            isDirty = false;
        }
    }
}
