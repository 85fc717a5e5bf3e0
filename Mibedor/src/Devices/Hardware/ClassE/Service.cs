/*
 * Supports one device class on the host side: it supplies discovery read tasks and turns their
 * replies into a Discovery, builds a raw OS identification request, recognizes the kernel
 * identification text and creates link objects from it. Each link parses a name, a
 * major.minor.debug version and a hardware string from that text, and frames read and write
 * requests as a 9-byte header whose first eight bytes VerifyReadData compares against a reply. The
 * link also carries two pairs of in-place byte compressors, each decompressor reading the layout
 * its paired compressor writes. ChangeLogUpload holds a creation timestamp and a list of variable
 * changes.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
namespace Mibedor.Devices.Hardware.ClassE
{
    /// <summary>
    /// A device based on ARM Cortex Processor.
    /// </summary>
    internal sealed class Service
    {
        // Header overhead: address, code, key (dword), count (word), packet ID.
        private const ushort _overHeadSize = 9, _checkSumSize = 2;
        /// <summary>
        /// Upper bound on a packet reported through link.MaxPacketSize; the compressors' 256-byte
        /// work buffers have the same size.
        /// </summary>
        internal const ushort _maxPacketSize = 256;
        //
        // Device display names.
        internal const string deviceKernelTextID = "Mibedor ARM OSX1 Version ";
        public const string Name = "ARM OS Based Device Applicaions (Class E)";
        public const string UID = "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2";

        //
        public static CommIOTask[] DiscoveryQuery
        {
            // Returns the shared static task array itself, so every caller sees the same two
            // CommIOTask objects, one reading 48 bytes for the application ID and one reading 10
            // bytes for the serial number.
            get { return _devIdRead; }
        }
        //
        //
        public static Discovery OnDiscoveryRead(CommStreamInfo[] list)
        {
            // Only the first reply stream is parsed here: a GUID followed by 32 characters of
            // hardware text, read in that order from the stream's current position.
            Guid id = Serialization.ReadGuid(list[0].Stream);
            char[] hw = Serialization.ReadChars(list[0].Stream, 32);

            //
            Discovery dt = new Discovery(list[0].Link, id, hw);

            // Additional Passes at validating the app:
            Discovery dt2 = Hardware.Service.GetClassDiscovery(dt);
            // The preliminary Discovery goes to the hardware service for validation; a null answer
            // rejects the device and this method returns null. On success the result combines the
            // validated application title with the ID, revision code and hardware text from the
            // first pass.
            if (dt2 != null) return new Discovery(list[0].Link, dt2.ApplicationTitle, id, dt.ApplicationRevisionCode, hw);
            return null;
        }
        //
        //
        public static Stream GetOSQuery(byte globalAddress)
        {
            // Builds the same 8-byte layout _initAccess writes, minus the packet ID: address,
            // access code 10, the OS ID key most significant byte first, then count 64 as two
            // bytes high first. The stream is returned positioned at its end (8), so a reader must
            // seek to 0 first.
            uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            ushort count = 64;
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(globalAddress); ms.WriteByte(10); // Write is passed by overriding the link.
            ms.WriteByte((byte)(key >> 24)); ms.WriteByte((byte)(key >> 16)); ms.WriteByte((byte)(key >> 8)); ms.WriteByte((byte)key);
            ms.WriteByte((byte)(count >> 8)); ms.WriteByte((byte)count);
            return ms;
        }
        //
        //
        public static bool IsValidKernelID(Stream stream)
        {
            // The stream's contents are converted to text and searched like the string overload.
            return IsValidKernelID(Miscellaneous.StreamToString(stream));
        }
        public static bool IsValidKernelID(string str)
        {
            // The ID may appear anywhere in the text, so bytes before it don't prevent a match; a
            // null string throws rather than returning false. IndexOf(string) here is
            // culture-sensitive.
            return (str.IndexOf(Service.deviceKernelTextID) >= 0);
        }
        public static IDeviceCommLink GetDeviceLink()
        {
            // Tracing _parse on the bare ID text: the name becomes the ID without its final nine
            // characters, "Mibedor ARM OSX1"; nothing follows the ID, so the version parts stay 0
            // and HardwareVersion stays null.
            return new link(Service.deviceKernelTextID);
        }
        public static IDeviceCommLink TryGetDeviceLink(string str)
        {
            // Same test as IsValidKernelID, but the full text goes to the link so _parse can read
            // the version and hardware parts after the ID.
            if (str.IndexOf(Service.deviceKernelTextID) >= 0)
            {
                return new link(str);
            }
            return null;
        }
        //
        //
        public static ITimedEventTable GetTimedEvents(AnalysisReportGroup rpt)
        {
            // Both casts use as, so a report lacking either interface yields null. The analysis is
            // chosen by the report's calibration table ID and then names which timed-event table
            // to return; a null analysis slot also yields null.
            ITimedEventTables tables = rpt.TimedEventTable as ITimedEventTables;
            IHybridAnalyses analyses = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            if (analyses != null && tables != null)
            {
                IHybridAnalysis analysis = analyses.Array[rpt.Results.CalibrationTableID];
                if (analysis != null) return tables.Tables[analysis.TimedEventTableIndex];
            }
            return null;
        }
        //
        //
        public static ChangeLogUpload FilterForUploadToDevice(List<ChangeLog.Record> allRecords)
        {
            // A null or empty list returns null; any other list returns a new upload stamped with
            // the current time.
            if (allRecords != null && allRecords.Count > 0)
            {
                ChangeLogUpload upload = new ChangeLogUpload();
                foreach (ChangeLog.Record record in allRecords)
                {
                    switch (record.IObject.Section.SectionID)
                    {
                        case SectionCode.Setup_Analog_Input:
                        case SectionCode.Setup_Analog_Output:
                            break;
                        case SectionCode.Setup_Frequency_Input:
                        case SectionCode.Setup_Frequency_Output:
                            break;
                        case SectionCode.Archive_Calibration_Tables:
                            break;
                        case SectionCode.Setup_Analyses:
                            break;
                        case SectionCode.Setup_Redistributions:
                            break;
                    }
                }
                return upload;
            }
            return null;
        }
        //
        // Device Communication Service:
        //
        private static CommIOTask[] _devIdRead = new CommIOTask[]
        {
            new CommIOTask("Reading Application ID", 
                DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0),
                48, 
                0),
            new CommIOTask("Reading Serial #", 
                DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0),
                10,
                1) 
        };
        //
        //
        public class link : IDeviceCommLink
        {
            /// <summary>
            /// Independent copy of the whole text given to the constructor, kept even when parsing
            /// fails later.
            /// </summary>
            private string textFromSource;
            private string name;
            /// <summary>
            /// Stay 0 unless _parse finds at least three version parts after the ID.
            /// </summary>
            private int major, minor, debug;
            private string hardwareVersion;

            /// <summary>
            /// Incremented before each header is written, so the first header carries 1; as a byte
            /// it wraps from 255 to 0.
            /// </summary>
            private byte packetID;
            //
            private const uint cmprsCodeLiteral = 16;
            /// <summary>
            /// Instruction codes for _compress2 alongside cmprsCodeLiteral; frequent-byte
            /// instructions use codes 0-6, and the packet stores each code in its head table, where
            /// _decompress2 takes the high nibble as the kind: 0 frequent byte, 1 literal, 2 run, 3
            /// byte pair.
            /// </summary>
            private const uint cmprsCodeConsec = 32;
            private const uint cmprsCodeDualByte = 48;
            public link(string str)
            {
                // Errors inside _parse's try block are posted rather than rethrown, leaving fields
                // set before the error in place and defaults for the rest.
                _parse(str, this);
            }
            //
            // Device Info
            //
            public DeviceClass Class
            {
                get { return DeviceClass.ClassE; }
            }
            public string TextFromSource
            {
                get { return textFromSource; }
            }
            public string Name
            {
                get { return name; }
            }
            public int Major
            {
                get { return major; }
            }
            public int Minor
            {
                get { return minor; }
            }
            public int Debug
            {
                get { return debug; }
            }
            public string HardwareVersion
            {
                get { return hardwareVersion; }
            }
            //
            //
            public ushort MaxPacketSize
            {
                get { return _maxPacketSize; }
            }
            public int OverheadSize
            {
                // Nine bytes match the header _initAccess writes: address, code, four key bytes,
                // two count bytes and the packet ID.
                get { return 9; }
            }
            public byte PacketID
            {
                get { return packetID; }
            }
            //
            //
            public void InitializeForRead(Stream stream, byte address, uint key, ushort count)
            {
                // Read requests carry access code 10, the value VerifyReadData expects in the
                // reply.
                _initAccess(stream, address, 10, key, count);
            }
            public void InitializeForWrite(Stream stream, byte address, uint key, ushort count, bool isCompressed)
            {
                // Writes the same header as a read, with access code 9 instead of 10.
                _initAccess(stream, address, 9, key, count);
            }
            //
            //
            public int Compare(IDeviceCommLink iLink)
            {
                // Returns 1 only when both names are equal and this version is strictly newer,
                // compared major, then minor, then debug; every other case, including equal
                // versions or a different name, returns -1. For example, 2.1.0 against 2.0.7
                // returns 1, and 2.1.0 against 2.1.0 returns -1.
                if (this.Name != iLink.Name) return -1;
                //
                if (this.major > iLink.Major) return 1;
                if (this.major == iLink.Major)
                {
                    if (this.minor > iLink.Minor) return 1;
                    if (this.minor == iLink.Minor)
                    {
                        if (this.debug > iLink.Debug) return 1;
                    }
                }
                return -1;
            }
            //
            //
            public bool HasCompressedData(Stream stream)
            {
                return false;
            }
            public ushort Compress(byte[] buffer, ushort incount, out ushort outcount)
            {
                // Leaves the buffer untouched, reports all incount bytes through outcount and
                // returns 0.
                outcount = incount;
                return 0;
            }
            public ushort Decompress(byte[] buffer, ushort incount)
            {
                // Any call throws NotSupportedException.
                throw new NotSupportedException();
            }
            //
            //
            public bool VerifyReadData(Stream stream, byte address, uint key, ushort count)
            {
                // Rewinds and compares the first eight bytes with the header InitializeForRead
                // writes for the same address, key and count; the packet ID byte and anything
                // after it are not checked. ReadByte returns -1 at end of stream, which never
                // equals a byte value, so a stream shorter than eight bytes fails.
                stream.Seek(0, SeekOrigin.Begin);
                if (stream.ReadByte() != address) return false;
                if (stream.ReadByte() != 10) return false; // verify access code. default: 10 = read request.
                // key.
                if (stream.ReadByte() != (byte)(key >> 24)) return false;
                if (stream.ReadByte() != (byte)(key >> 16)) return false;
                if (stream.ReadByte() != (byte)(key >> 8)) return false;
                if (stream.ReadByte() != (byte)(key)) return false;
                //
                if (stream.ReadByte() != (byte)(count >> 8)) return false;
                if (stream.ReadByte() != (byte)(count)) return false;
                return true;
            }
            //
            //
            protected void _initAccess(Stream stream, byte address, byte code, uint key, ushort count)
            {
                // point 2: header format: address, code, key (32 bits), count.
                stream.SetLength(0);
                // SetLength(0) just above drops any earlier request so the header starts the
                // stream. Key and count go most significant byte first: key 0x12345678 with count
                // 300 gives 12 34 56 78 01 2C, and the packet ID follows as the ninth byte.
                stream.WriteByte(address);
                stream.WriteByte(code);
                stream.WriteByte((byte)(key >> 24)); stream.WriteByte((byte)(key >> 16)); stream.WriteByte((byte)(key >> 8)); stream.WriteByte((byte)key);
                stream.WriteByte((byte)(count >> 8)); stream.WriteByte((byte)count);

                //
                // Point 3. PacketIndex. for timestamp validations. If packet index matches, reject, assuming two instances of packets.
                //
                stream.WriteByte(++packetID);
            }
            //
            //
            private static void _parse(string str, link l)
            {
                // The copy is taken before the try block, so a null string throws out of the
                // constructor instead of being posted.
                l.textFromSource = new string(str.ToCharArray());
                // need to parse string for a few things:
                try
                {
                    // If the ID is absent, startIndex is -1 and the Substring call throws
                    // ArgumentOutOfRangeException, which the catch posts; textFromSource is then
                    // the only field set.
                    int startIndex = str.IndexOf(deviceKernelTextID);
                    // Keeps the ID as found minus its last nine characters, which drops " Version
                    // " with both its spaces.
                    l.name = str.Substring(startIndex, deviceKernelTextID.Length - 9);
                    str = str.Substring(startIndex + deviceKernelTextID.Length);
                    if (str.Length > 0)
                    {
                        // The scan starts testing at index 1 and stops at the first control
                        // character or '<', or at the end. With "1.2.3\0RevB" left after the ID it
                        // stops at 5, so HardwareVersion becomes "\0RevB", keeping the terminator,
                        // and "1.2.3" splits into 1, 2 and 3. With no terminator HardwareVersion
                        // is empty and all of str is treated as version text.
                        startIndex = 0;
                        while (++startIndex < str.Length)
                            if (char.IsControl(str[startIndex]) || str[startIndex] == '<')
                            {
                                break;
                            }
                        l.hardwareVersion = str.Substring(startIndex);
                        string[] versions = str.Substring(0, startIndex).Split(new char[] { '.', '\0' });
                        // Fewer than three parts leave every version field at 0; a part that isn't
                        // an integer makes int.Parse throw FormatException, leaving any version
                        // fields assigned before it.
                        if (versions.Length > 2)
                        {
                            l.major = int.Parse(versions[0]);
                            l.minor = int.Parse(versions[1]);
                            l.debug = int.Parse(versions[2]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported and not rethrown, so the link keeps whatever fields were
                    // assigned before the failure.
                    XPlatformInterconnect.PostException(ex, true);
                }
            }
            //
            //
            public static ushort _compress2(byte[] inbuf, ushort incount, out ushort outcount)
            {
                // a, b through h, i and j each pack a weight in bits 16 and up over a code in the
                // low bits, a byte value for b through h and a two-byte sequence for i, so
                // shifting right by 16 compares weights.
                uint a, b, c, d, e, f, g, h, i, j;
                //
                ushort[] counts = new ushort[256];
                //
                List<uint> consec = new List<uint>();
                // Holds instructions as pairs, code then packed weight and value, so instruction n
                // sits at positions 2n and 2n + 1; n is also the number of 0 bits written before
                // the 1 that selects it.
                List<uint> instructions = new List<uint>();
                //
                byte[] instructionMap = new byte[256];
                // The compressed packet is assembled here; the main loop stops once the write
                // index reaches 250.
                byte[] output = new byte[256];
                //
                outcount = incount;
                byte val;
                //
                //
                //  Step 1: Scan over all data.
                //
                //
                for (int i0 = 0; i0 < counts.Length; i0++) counts[i0] = 0;
                ushort iConsecStart = 0, iConsecLength = 0;
                // nVal is the value of the run in progress; starting it at one more than the first
                // byte (255 wraps to 0) makes the first byte open a new run of length 1 instead of
                // extending one.
                byte pVal = inbuf[0];
                byte nVal = (byte)(pVal + 1);
                for (ushort i1 = 0; i1 < incount; i1++)
                {
                    val = inbuf[i1];
                    counts[val]++;
                    if (val == nVal)
                    {
                        ++iConsecLength;
                    }
                    else
                    {
                        // A finished run of four or more equal bytes is recorded as two entries,
                        // its start index and then length << 16 | value, and its bytes leave the
                        // histogram because the run instruction covers them. For 7,7,7,7,7,3 the 3
                        // closes a run at 0 of length 5, adding 0 and 0x50007, and counts[7] drops
                        // from 5 to 0.
                        if (iConsecLength >= 4)
                        {
                            consec.Add(iConsecStart);
                            consec.Add(((uint)iConsecLength << 16) | nVal);
                            //
                            counts[nVal] -= iConsecLength; //consecutive values do not need individual intructions.
                        }
                        nVal = val;
                        iConsecLength = 1;
                        iConsecStart = i1;
                    }
                }
                // The run still open at the end of the input is closed the same way.
                if (iConsecLength >= 4)
                {
                    consec.Add(iConsecStart);
                    consec.Add(((uint)iConsecLength << 16) | nVal);
                    //
                    counts[nVal] -= iConsecLength; //consecutive values do not need individual intructions.
                }
                //
                //  Step 2: Assign instruction indicies to the most common values.
                //
                a = b = c = d = e = f = g = h = 0;
                // Keeps the seven most frequent byte values in b (largest) down to h, inserting
                // each nonzero count where it first exceeds a held count and shifting the rest
                // down; on equal counts the lower byte value stays ahead because each test is
                // strict.
                for (i = 0; i < 256; i++)
                {
                    uint k = counts[i];
                    if (k != 0)
                    {
                        if (k > (b >> 16))
                        {
                            h = g;
                            g = f;
                            f = e;
                            e = d;
                            d = c;
                            c = b;
                            b = (k << 16) | i;
                        }
                        else if (k > (c >> 16))
                        {
                            h = g;
                            g = f;
                            f = e;
                            e = d;
                            d = c;
                            c = (k << 16) | i;
                        }
                        else if (k > (d >> 16))
                        {
                            h = g;
                            g = f;
                            f = e;
                            e = d;
                            d = (k << 16) | i;
                        }
                        else if (k > (e >> 16))
                        {
                            h = g;
                            g = f;
                            f = e;
                            e = (k << 16) | i;
                        }
                        else if (k > (f >> 16))
                        {
                            h = g;
                            g = f;
                            f = (k << 16) | i;
                        }
                        else if (k > (g >> 16))
                        {
                            h = g;
                            g = (k << 16) | i;
                        }
                        else if (k > (h >> 16)) h = (k << 16) | i;
                    }
                }
                //
                //
                i = 0;
                // Only when the top two values each occur more than 20 times are both orders of
                // that pair counted with a sliding two-byte window; the ushort casts keep just the
                // two value bytes, so code1 is c's value then b's, and code2 is b's then c's.
                if (((b >> 16) > 20) && (c >> 16) > 20)
                {
                    ushort code1 = (ushort)((c << 8) | (b));
                    uint ucount1 = 0;
                    ushort code2 = (ushort)((b << 8) | (c));
                    uint ucount2 = 0;
                    //
                    ushort fc = inbuf[0];
                    for (uint i1 = 1; i1 < incount; i1++)
                    {
                        fc = (ushort)((fc << 8) | inbuf[i1]);
                        if (fc == code1) ucount1++;
                        if (fc == code2) ucount2++;
                    }
                    // The more frequent order wins, with ties going to code1.
                    if (ucount2 > ucount1)
                    {
                        code1 = code2;
                        ucount1 = ucount2;
                    }
                    //
                    if (ucount1 != 0)
                    {
                        // i packs the pair's count over its two bytes, and b and c lose the bytes
                        // the pair will cover, never dropping below 1. For example, b = 0x41 seen
                        // 30 times, c = 0x42 seen 25 times and 41 42 occurring 10 times (more than
                        // 42 41) gives i = 10 << 16 | 0x4142, b's count falling to 20 and c's to
                        // 15.
                        i = (ucount1 << 16) | code1;
                        //
                        // Just in case, checking for near consecutives: causes pipeline problems with extensions - done:
                        uint rb = (b >> 16);
                        uint rc = (c >> 16);
                        if (ucount1 < rb) rb -= ucount1; else rb = 1;
                        if (ucount1 < rc) rc -= ucount1; else rc = 1;
                        b = (b & 0xffff) | (rb << 16);
                        c = (c & 0xffff) | (rc << 16);
                    }
                }
                // a estimates how many bytes need literals: incount minus the seven frequent
                // counts, minus the pair's count twice for its two bytes, minus each run length
                // that still fits, floored at 1 so the literal instruction is always kept.
                a = b >> 16;
                a += (c >> 16);
                a += (d >> 16);
                a += (e >> 16);
                a += (f >> 16);
                a += (g >> 16);
                a += (h >> 16);
                a += (i >> 16);
                a += (i >> 16);
                a = (uint)incount - a;
                for (int i0 = 0; i0 < consec.Count; i0 += 2)
                {
                    ushort m = (ushort)(consec[i0 + 1] >> 16);
                    if (a >= m) a -= m;
                }
                if (a < 1) a = 1;
                a = a << 16;
                // j weights the run instruction by consec.Count, which is two per recorded run.
                j = (uint)(consec.Count << 16);
                //
                // Nest: pack instructions.
                List<uint> candidates = new List<uint>();
                candidates.Add(a); candidates.Add(cmprsCodeLiteral);
                candidates.Add(b); candidates.Add(0);
                candidates.Add(c); candidates.Add(1);
                candidates.Add(d); candidates.Add(2);
                candidates.Add(e); candidates.Add(3);
                candidates.Add(f); candidates.Add(4);
                candidates.Add(g); candidates.Add(5);
                candidates.Add(h); candidates.Add(6);
                candidates.Add(i); candidates.Add(cmprsCodeDualByte);
                candidates.Add(j); candidates.Add(cmprsCodeConsec);
                ushort instructionCountHead = 0;
                instructions.Clear();
                // Repeatedly removes the heaviest remaining candidate and, if its weight is
                // nonzero, appends it to instructions, so instructions end up in falling weight
                // order and the most used ones get the shortest unary prefixes. Ties go to the
                // later candidate because the test is >=; zero-weight candidates are dropped.
                while (candidates.Count > 0)
                {
                    uint g0 = 0;
                    int indexOfMax = -1;
                    for (int i0 = 0; i0 < candidates.Count; i0 += 2)
                    {
                        uint t = (candidates[i0] >> 16);
                        if (t >= g0)
                        {
                            g0 = t;
                            indexOfMax = i0;
                        }
                    }
                    if (g0 != 0)
                    {
                        // define order, output order, reorganize for optimal decoding.
                        instructions.Add(candidates[indexOfMax + 1]);
                        instructions.Add(candidates[indexOfMax]);
                        ++instructionCountHead;
                    }
                    candidates.RemoveAt(indexOfMax);
                    candidates.RemoveAt(indexOfMax);
                }
                //
                //
                //  Step 3: Construct instructions, and instruction map for lookup.
                //
                //
                // assign everything to literal
                val = _findInstructionIndex(cmprsCodeLiteral, instructions);
                // Every byte value first maps to the literal instruction, falling back to index 0
                // if that lookup fails.
                if (val >= instructions.Count) val = 0;
                for (int i0 = 0; i0 < instructionMap.Length; i0++) instructionMap[i0] = val;
                ushort instructionCountBody = 0;
                // Each frequent-byte instruction then claims its own value in the map, and every
                // one found adds one byte to the body table.
                for (uint i1 = 0; i1 < 7; i1++)
                {
                    val = _findInstructionIndex(i1, instructions);
                    if (val < (byte)instructions.Count)
                    {
                        ushort index = (ushort)(instructions[(val << 1) + 1] & 0xffff);
                        instructionMap[index] = val;
                        ++instructionCountBody;
                    }
                }
                // The pair's first byte gets old index << 4 | pair index in the map: the low
                // nibble is tried first and the high nibble is the fallback when the next byte
                // doesn't complete the pair. The body grows by the pair's two bytes.
                val = _findInstructionIndex(cmprsCodeDualByte, instructions);
                if (val < (byte)instructions.Count)
                {
                    pVal = (byte)((instructions[(val << 1) + 1] >> 8) & 0xff);
                    byte cacheVal = instructionMap[pVal];
                    instructionMap[pVal] = (byte)((cacheVal << 4) | val);
                    instructionCountBody += 2;
                }
                val = _findInstructionIndex(cmprsCodeConsec, instructions);
                // Writes the run instruction's index into bits 8-15 of each run word, so Step 4
                // reads value, instruction index and length from one entry.
                for (int i1 = 0; i1 < consec.Count; i1 += 2) consec[i1 + 1] |= (uint)val << 8;
                //
                // step 3b: test dual-byte instruction. maybe add back to general packer. the dual bytes complicated the packing, and it may not be necessary,but its being left here for performance gain.
                val = _findInstructionIndex(cmprsCodeDualByte, instructions);
                // step 3c: build packet for headers and body instructions.
                output[0] = (byte)(instructionCountHead | (instructionCountBody << 4));
                // Packet layout: byte 0 holds the head count in its low nibble and the body count
                // in its high nibble, then one code byte per instruction in instruction order,
                // then the body table of frequent byte values indexed by code with the pair's two
                // bytes in the last two slots, then the bit stream from ibIndex.
                uint packetCounter = 1;
                uint ihIndex = packetCounter + instructionCountHead;
                uint ibIndex = ihIndex + instructionCountBody;
                uint tupleValue = uint.MaxValue;
                for (int i0 = 0; i0 < instructions.Count; i0 += 2)
                {
                    pVal = (byte)(instructions[i0] & 0xff);
                    output[packetCounter++] = pVal;
                    // A frequent-byte code doubles as its slot in the body table. The pair's code
                    // byte gets the body count minus 2 in its low nibble, which is the slot of the
                    // pair's first byte.
                    if (pVal < 16) output[ihIndex + pVal] = (byte)(instructions[i0 + 1] & 0xff);
                    else if (pVal == cmprsCodeDualByte)
                    {
                        byte length = (byte)(instructionCountBody - 2);
                        pVal = (byte)(pVal | length);
                        output[packetCounter - 1] = pVal;
                        byte b1 = (byte)((instructions[(val << 1) + 1] >> 8) & 0xff);
                        byte b2 = (byte)((instructions[(val << 1) + 1]) & 0xff);
                        output[ibIndex - 2] = b1;
                        output[ibIndex - 1] = b2;
                        tupleValue = instructions[(val << 1) + 1] & 0xffff;
                    }
                }
                //
                //  Step 4: Process compression.
                //
                int index1 = 0;
                // iDualIndex is the input position where the next recorded run starts, or -1 when
                // none are left.
                int iDualIndex = (consec.Count > 0) ? (int)consec[0] : -1;
                uint cacheBits = 0, cacheCount = 0;
                // Stops at the end of input or once 250 output bytes are used, leaving room for
                // the final partial byte; input not reached is reported through outcount.
                for (; (index1 < incount) && (ibIndex < 250); index1++)
                {
                    if (index1 == iDualIndex)
                    {
                        // A run is emitted as instruction-index zero bits, a 1 marker and the
                        // 8-bit value, val + 9 bits in all, followed by length bytes.
                        consec.RemoveAt(0);
                        uint b0 = (consec[0] & 0xff);
                        val = (byte)((consec[0] >> 8) + 9);
                        ushort l = (ushort)(consec[0] >> 16);
                        consec.RemoveAt(0);
                        //
                        //  create data header: value followed by length.
                        b0 |= 0x100;
                        //
                        //  encode bits
                        cacheCount += val;
                        cacheBits <<= val;
                        cacheBits |= b0;
                        cacheCount = _storeBits(cacheBits, cacheCount, output, ibIndex, out ibIndex);
                        // Skips the rest of the run; the loop's own increment covers its first
                        // byte.
                        index1 += (l - 1);
                        //
                        //  declare length.
                        bool longRun = true;
                        //
                        do
                        {
                            // Lengths go out in bytes of at most 255, where 255 means another
                            // length byte follows: a run of 300 writes 255 then 45, and a run of
                            // exactly 255 writes 255 then 0.
                            byte b1 = (byte)((l >= 255) ? 255 : l);
                            cacheCount += 8;
                            cacheBits = ((b1) | cacheBits << 8);
                            cacheCount = _storeBits(cacheBits, cacheCount, output, ibIndex, out ibIndex);
                            l -= b1;
                            if (b1 < 255) longRun = false;
                        }
                        while (longRun);
                        iDualIndex = (consec.Count > 0) ? (int)consec[0] : -1;
                    }
                    else
                    {
                        // The low nibble of the map entry picks the instruction for this byte.
                        uint vu = inbuf[index1];
                        val = instructionMap[vu];
                        val = (byte)(val & 0xf);
                        byte code = (byte)(instructions[val << 1] & 0xff);
                        // A frequent byte needs only its prefix: val zeros then a 1.
                        if (code < cmprsCodeLiteral)
                        {
                            val = (byte)(val + 1);
                            cacheCount += val;
                            cacheBits <<= val;
                            cacheBits |= 1;
                        }
                        else if (code >= cmprsCodeDualByte)
                        {
                            // This reads one byte past the current one. If the current byte is the
                            // last valid one, no pair is matched.
                            uint v1 = (index1 + 1 < incount) ? inbuf[index1 + 1] : 0u;
                            uint v0 = (v1 | (vu << 8));
                            // When the next byte completes the pair, both bytes are covered by the
                            // pair's prefix; otherwise the high nibble's fallback instruction
                            // encodes this byte alone.
                            if ((index1 + 1 < incount) && v0 == tupleValue) index1++;
                            else val = (byte)(instructionMap[vu] >> 4);
                            val = (byte)(val + 1);
                            cacheCount += val;
                            cacheBits <<= val;
                            cacheBits |= 1;
                        }
                        else
                        {
                            // Literal: prefix zeros, a 1 marker and the raw byte, val + 9 bits in
                            // all.
                            val = (byte)(val + 9);
                            vu |= 0x100;
                            cacheCount += val;
                            cacheBits = ((vu) | cacheBits << val);
                        }
                    }
                    // Whole bytes are flushed after every step, keeping fewer than 8 bits pending.
                    cacheCount = _storeBits(cacheBits, cacheCount, output, ibIndex, out ibIndex);
                }
                if (cacheCount != 0)
                {
                    // Left-aligns the leftover bits in the last byte, padding with zeros.
                    int bitsLeft = 32 - (int)cacheCount;
                    uint vu = cacheBits << bitsLeft;
                    output[ibIndex++] = (byte)(vu >> 24);
                }
                // The result is kept only if it plus the 2-byte prefix is smaller than the input;
                // then inbuf is overwritten with the consumed input count as two bytes low first,
                // followed by the packet, outcount gets the number of input bytes left over and
                // the compressed length is returned. Otherwise 0 is returned, inbuf is left as it
                // was and outcount stays incount.
                if ((ibIndex + 2) < incount)
                {
                    uint ibIndexMax = ibIndex;
                    ibIndex = 0;
                    inbuf[ibIndex++] = (byte)(index1 & 0xff);
                    inbuf[ibIndex++] = (byte)((index1 >> 8) & 0xff);
                    for (uint i1 = 0; i1 < ibIndexMax; i1++)
                    {
                        inbuf[ibIndex++] = output[i1];
                    }
                    outcount = (ushort)(incount - index1);
                    return (ushort)ibIndex;
                }
                return 0;
            }
            //
            public static ushort _decompress2(byte[] inbuf, ushort incount)
            {
                // The input is copied into a 1024-byte buffer so that inbuf can be overwritten
                // with decoded bytes while the packet is still being read.
                byte[] output = new byte[1024];
                //
                //
                for (ushort i1 = 0; i1 < incount; i1++) output[i1] = inbuf[i1];
                //
                byte t1;
                uint i2, cacheBits, cacheCount;
                ushort outCount;
                int i3, instructionCountHeader, instructionCountBody, packetIndexyHead, packetIndexyBody, bodyEndIndex;
                //
                // unpack output.
                i2 = 0;
                // Reads the layout _compress2 writes: the decoded length as two bytes low first,
                // the nibble-packed head and body counts, the head code bytes and the body table,
                // then the bit stream from bodyEndIndex.
                outCount = output[i2++];
                outCount |= (ushort)(output[i2++] << 8);
                //
                t1 = output[i2++];
                instructionCountHeader = t1 & 0xf;
                instructionCountBody = t1 >> 4;
                //
                packetIndexyHead = (int)i2;
                packetIndexyBody = packetIndexyHead + instructionCountHeader;
                bodyEndIndex = packetIndexyBody + instructionCountBody;
                //
                // unpack packets:
                i3 = 0;
                i2 = (uint)bodyEndIndex;
                cacheBits = 0;
                cacheCount = 0;
                while (i3 < outCount)
                {
                    // Counts 0 bits until a 1, stopping once more zeros than head entries have
                    // been seen; the count indexes the head code byte.
                    bool mark = false;
                    int count = 0;
                    bool lb;
                    //
                    // load:
                    do
                    {
                        cacheBits = _loadBits(cacheBits, cacheCount, out cacheCount, output, i2, out i2);
                        if ((cacheBits & 0x80000000) != 0) mark = true;
                        else count++;
                        cacheBits = (cacheBits << 1);
                        cacheCount--;
                        lb = !(mark || count > instructionCountHeader);
                    }
                    while (lb);
                    if (count > instructionCountHeader) mark = true;
                    //
                    //
                    t1 = output[packetIndexyHead + count]; // expected to stay below 256.
                    // The code's high nibble selects how the following bits are decoded.
                    byte codeType = (byte)(t1 >> 4);
                    //
                    //
                    switch (codeType)
                    {
                        //
                        case 0x00: // headder code mapped to a single byte.
                            // The code itself is the slot in the body table.
                            t1 = output[packetIndexyBody + t1];
                            inbuf[i3++] = t1;
                            break;
                        case 0x01: // literal.
                            // The next 8 bits are the raw byte.
                            t1 = (byte)(cacheBits >> 24);
                            cacheBits = (cacheBits << 8);
                            cacheCount -= 8;
                            inbuf[i3++] = t1;
                            break;
                        case 0x02: // run-length coding of a single value,
                            // The next 8 bits are the value; length bytes are then read while they
                            // equal 255, each writing that many copies but never past outCount.
                            t1 = (byte)(cacheBits >> 24);
                            cacheBits = (cacheBits << 8);
                            cacheCount -= 8;
                            int run;
                            do
                            {
                                cacheBits = _loadBits(cacheBits, cacheCount, out cacheCount, output, i2, out i2);
                                run = (int)(cacheBits >> 24);
                                cacheBits = (cacheBits << 8);
                                cacheCount -= 8;
                                for (int i5 = 0; (i5 < run) && (i3 < outCount); i5++) inbuf[i3++] = t1;
                            }
                            while (run == 255);
                            break;
                        case 0x03: // dual-byte code distilled from header: iterate through hearder, find encoding sequence with least overall code length, write the complex code into the header, build a map and store it in the core for fast lookup.
                            // The low nibble is the slot of the pair's first byte; the second byte
                            // sits in the next slot.
                            byte tupleIndex = (byte)(t1 & 0xf);// values 0-7:
                            t1 = output[packetIndexyBody + tupleIndex];
                            inbuf[i3++] = t1;
                            ++tupleIndex;
                            t1 = output[packetIndexyBody + tupleIndex];
                            inbuf[i3++] = t1;
                            break;
                        default:
                            break;
                    }
                }
                //
                //
                return outCount;
            }
            //
            //
            private static uint _loadBits(uint bitCache, uint bitCount,
                                  out uint bitCountOut, byte[] testPacket,
                                  uint packetIndex, out uint packetIndexOut)
            {
                // Bits are held left-aligned: each byte is placed just below the valid bits while
                // at most 24 are held, so after the call at least 25 bits are ready unless the
                // packet ends. For example, 3 held bits take bytes at shifts 21, 13 and 5, ending
                // with 27.
                packetIndexOut = packetIndex;
                bitCountOut = bitCount;
                while ((bitCountOut <= 24) && (packetIndexOut < testPacket.Length))
                {
                    uint v0 = testPacket[packetIndexOut++];
                    int v1 = (int)(24 - bitCountOut);
                    bitCache = bitCache | (v0 << v1);
                    //
                    bitCountOut += 8;
                }
                return bitCache;
            }
            //
            //
            private static uint _storeBits(uint bitCache, uint bitCount,
                                   byte[] testPacket, uint packetIndex,
                                   out uint packetIndexOut)
            {
                // Pending bits are right-aligned; each pass shifts the oldest 8 to the top and
                // writes them, returning the 0-7 bits still pending. Bits above the pending count
                // are ignored.
                packetIndexOut = packetIndex;
                while (bitCount >= 8)
                {
                    int v0 = (int)(32 - bitCount);
                    uint v1 = bitCache << v0;
                    testPacket[packetIndexOut++] = (byte)(v1 >> 24);
                    bitCount -= 8;
                }
                return bitCount;
            }
            //
            //
            private static byte _findInstructionIndex(uint code, List<uint> instructions)
            {
                // Returns the pair number of the first entry whose code matches; when none does,
                // it returns the list length doubled, truncated to a byte.
                for (int i1 = 0; i1 < instructions.Count; i1 += 2)
                    if (instructions[i1] == code) return (byte)(i1 >> 1);
                return (byte)(instructions.Count << 1);
            }
            //
            // Performs lossless compression of the data stream.
            //
            private static ushort _compress1(byte[] inbuf, ushort incount)
            {
                // tinbuf holds an unmodified copy of the current input each pass, because the
                // encoded result is written into inbuf over the bytes being read.
                byte[] tinbuf = new byte[512];
                byte[] thcount = new byte[256];
                byte index;
                int passCount = 0;
                //
                if (incount < 16) return incount; // limitation will be applied, forcing less aggressive macro optimization.
                //
                // start by speculating which 3 letters are the most common.
                bool extractCondMetProcess = true;
                // Each pass picks the three most frequent values and, when that shrinks the data,
                // re-encodes the current bytes as 2-bit codes, then runs again on the result;
                // passCount counts the encodings applied.
                do
                {
                    // refresh the speculative measures.
                    ushort stm1stSpecCode, stm1stSpecVal, stm2ndSpecCode, stm2ndSpecVal, stm3rdSpecCode, stm3rdSpecVal, e, f, g, k, l, m;
                    stm1stSpecVal = stm2ndSpecVal = stm3rdSpecVal = 0;
                    stm1stSpecCode = stm2ndSpecCode = stm3rdSpecCode = 0;
                    //
                    // 0 counts
                    for (int i0 = 0; i0 < 256; i0++) thcount[i0] = 0;
                    // Step #1) create a copy and count the number of occurances of each character
                    for (int i3 = 0; i3 < incount; i3++)
                    {
                        byte vb = inbuf[i3];
                        tinbuf[i3] = vb;
                        ++thcount[vb];
                    }
                    //
                    // reach over all source data.
                    for (ushort i = 0; i < thcount.Length; i++)
                    {
                        //   Step #2) Compare against the new value, adjust accordingly.
                        index = thcount[i];
                        // The top three are kept in rank order, a value displacing lower ones only
                        // when its count is strictly greater, so ties favor lower byte values.
                        if (index > 0)
                            if (index > stm1stSpecVal)
                            {
                                stm3rdSpecCode = stm2ndSpecCode;
                                stm2ndSpecCode = stm1stSpecCode;
                                stm1stSpecCode = i;
                                stm3rdSpecVal = stm2ndSpecVal;
                                stm2ndSpecVal = stm1stSpecVal;
                                stm1stSpecVal = index;
                            }
                            else if (index > stm2ndSpecVal)
                            {
                                stm3rdSpecCode = stm2ndSpecCode;
                                stm2ndSpecCode = i;
                                stm3rdSpecVal = stm2ndSpecVal;
                                stm2ndSpecVal = index;
                            }
                            else if (index > stm3rdSpecVal)
                            {
                                stm3rdSpecCode = i;
                                stm3rdSpecVal = index;
                            }
                    }
                    //
                    // If no signal, default values, and likely to be a waste of space.
                    if (stm1stSpecVal == 0)
                    {
                        // When no value has a nonzero count, the first byte is taken as the
                        // dominant value with count 256.
                        stm1stSpecVal = 256;
                        stm1stSpecCode = tinbuf[0];
                    }
                    //
                    if (stm1stSpecVal == incount)
                    {
                        // If one value fills the whole input, the output is the 5-byte form
                        // passCount, count, value, value, value, which _decompress1 recognizes by
                        // its three equal values.
                        ++passCount;
                        index = tinbuf[0];
                        inbuf[0] = (byte)passCount;
                        inbuf[1] = (byte)stm1stSpecVal;
                        inbuf[2] = index;
                        inbuf[3] = index;
                        inbuf[4] = index;
                        return 5;
                    }
                    //
                    // if clean stream, add two bits for each pair of
                    k = (ushort)(4 + (incount / 4));
                    // k is the 4-byte header plus the 2-bit code bytes, rounded up: 50 bytes need
                    // 4 + 13 = 17.
                    if ((incount & 3) != 0) ++k;


                    l = (ushort)(stm1stSpecVal + stm2ndSpecVal + stm3rdSpecVal);
                    // l is the number of bytes outside the top three, each of which is stored
                    // again as an escape byte.
                    l = (ushort)(incount - l);

                    m = (ushort)(l + k + 8);
                    // Encoding goes ahead only if escapes plus k plus 8 bytes of margin is below
                    // the current size. For 64 bytes of which the top three cover 60, l = 4 and k
                    // = 20, so 32 < 64 and the pass yields 24 bytes.
                    if (m >= incount) extractCondMetProcess = false;
                    else
                    {
                        // Pass layout: length as one byte, the three values, packed codes from
                        // index 4, and escape bytes from index k onward.
                        m = k;
                        l = 0;
                        inbuf[l++] = (byte)(incount);
                        inbuf[l++] = (byte)(stm1stSpecCode);
                        inbuf[l++] = (byte)stm2ndSpecCode;
                        inbuf[l++] = (byte)stm3rdSpecCode;
                        //
                        int f1 = 0;
                        f = (ushort)f1;
                        g = (ushort)f1;
                        for (ushort i1 = 0; i1 < incount; i1++)
                        {
                            // f accumulates codes two bits at a time with g bits pending; once 8
                            // are pending the oldest byte is written, so codes read left to right
                            // from the high bits.
                            if (g >= 8)
                            {
                                g -= 8;
                                e = (ushort)(f >> g);
                                inbuf[l++] = (byte)(e);
                            }
                            g += 2;
                            f = (ushort)(f << 2);
                            e = tinbuf[i1];
                            // Codes 0, 1 and 2 name the top three values; 3 marks an escape whose
                            // raw byte is appended at m.
                            if (e == stm1stSpecCode) f = (ushort)(f | 0);
                            else if (e == stm2ndSpecCode) f = (ushort)(f | 1);
                            else if (e == stm3rdSpecCode) f = (ushort)(f | 2);
                            else
                            {
                                f = (ushort)(f | 3);
                                inbuf[m++] = (byte)(e);
                            }
                        }
                        if (g > 0)
                        {
                            // The last partial byte is shifted left so its codes sit in the high
                            // bits, with zero padding.
                            byte shift = (byte)(8 - g);
                            f = (ushort)(f << shift);
                            inbuf[l++] = (byte)(f);
                        }
                        //
                        //
                        incount = m;
                        ++passCount;
                        //
                    }
                } while (extractCondMetProcess);
                //
                // encode entire packet 'passCount' number of times.
                //
                //
                if (passCount > 0)
                {
                    //
                    for (ushort i1 = 0; i1 < incount; i1++) tinbuf[i1] = inbuf[i1];
                    // After the passes, one byte holding the pass count is put in front of the
                    // data, shifting it right by one; with no pass the input is returned as is.
                    inbuf[0] = (byte)passCount;
                    for (ushort i1 = 0; i1 < incount; i1++) inbuf[i1 + 1] = tinbuf[i1];
                    incount++;
                }
                return incount;
            }
            //
            //
            private static ushort _decompress1(byte[] inbuf, ushort incount)
            {
                // Decodes passes from the outermost in: for each, it reads the length (0 standing
                // for 256) and three values, copies the rest into decoder, then expands length
                // 2-bit codes back into inbuf.
                byte[] decoder = new byte[256];
                //
                int passCount, ptrIn, ptrOut;
                ptrIn = 0;
                //
                ptrOut = 0;
                for (passCount = inbuf[ptrIn++]; passCount > 0; passCount--)
                {
                    //
                    ushort length = inbuf[ptrIn++];
                    if (length == 0) length = 256;
                    //
                    byte v1 = inbuf[ptrIn++];
                    byte v2 = inbuf[ptrIn++];
                    byte v3 = inbuf[ptrIn++];
                    if ((v1 == v2) && (v1 == v3))
                    {
                        // Three equal values mark the single-value form; the output is filled with
                        // length copies and returned at once.
                        ptrIn = 0;
                        do inbuf[ptrIn++] = v1;
                        while (--length > 0);
                        incount = (ushort)ptrIn;
                        return incount;
                    }
                    //
                    //
                    ptrOut = 0;
                    while (ptrIn < incount) decoder[ptrOut++] = inbuf[ptrIn++];
                    //
                    int shift = 0;
                    byte probe = 0;
                    byte coe = 0;
                    // Escape bytes start after the code bytes, at ceil(length / 4): 50 codes put
                    // the first escape at decoder index 13.
                    int index = length >> 2;
                    if ((length & 3) != 0) ++index;
                    ptrIn = ptrOut = 0;
                    do
                    {
                        // Codes are read two bits at a time from the high end of each code byte,
                        // matching how _compress1 packed them.
                        if (shift == 0)
                        {
                            probe = decoder[ptrOut++];
                            shift = 8;
                        }
                        shift -= 2;
                        coe = (byte)((probe & 192));
                        probe = (byte)((probe << 2));
                        switch (coe)
                        {
                            case 0: inbuf[ptrIn++] = v1; break;
                            case 64: inbuf[ptrIn++] = v2; break;
                            case 128: inbuf[ptrIn++] = v3; break;
                            case 192: inbuf[ptrIn++] = decoder[index++]; break;
                        }
                    }
                    while (--length > 0);
                    // The decoded length becomes the input length for the next pass, which reads
                    // from the start of inbuf.
                    incount = (ushort)ptrIn;
                    ptrIn = 0;
                }

                return incount;
            }
        }
        /// <summary>
        /// The timestamp is taken from local time when the object is created, and the change list
        /// starts empty.
        /// </summary>
        public class ChangeLogUpload
        {
            public struct Record
            {
                public DTVariable Variable;
                public float OldValue;

                public float NewValue;
            }
            //
            public uint Timestamp;
            public List<Record> ReleventChanges;
            //
            public ChangeLogUpload()
            {
                Timestamp = DTTimestamp.ConvertToTimestamp(DateTime.Now);
                ReleventChanges = new List<Record>();
            }
        }
    }
}
