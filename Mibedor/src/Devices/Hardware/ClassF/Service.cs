using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF {
    /// <summary>
    /// Used to build the header data of packets created for communications 
    /// with a device.
    /// </summary>
    internal sealed class Service {
        #region Constants / Statics
            /// <summary>
            /// The decompression buffer is sized from these: 1024 + 9 * 2 = 1042 bytes.
            /// </summary>
            internal const ushort _maxPacketSize = 1024;
            /// <summary>
            /// Header size: address, access code, 4 key bytes, 2 count bytes and the packet ID.
            /// </summary>
            private const ushort _overHeadSize = 9;
            private const ushort _checkSumSize = 2;

            /// <summary>
            /// The text in memory stating the device kernel version.
            /// </summary>
            internal const string deviceKernelTextID = "Mibedor ARM OSXM7 Version ";

            /// <summary>
            /// Name of this device communications protocol.
            /// </summary>
            public const string Name = "ARM OS Based Device Applicaions (Class E)";

            /// <summary>
            /// GUID value written in source in case two communications plug-ins 
            /// where developed at the same time that share the same name.
            /// </summary>
            public const string UID = "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2";

            /// <summary>
            /// The application ID is read first and the serial number second; OnDiscoveryRead reads
            /// index 0 as the application ID.
            /// </summary>
            private static CommIOTask[] _devIdRead = new CommIOTask[] {
                new CommIOTask(
                    "Reading Application ID",
                    ApplicationX.CreateKey(OSAccessCode.Application_Identification, 0),
                    48, 0
                ),
                new CommIOTask(
                    "Reading Serial #",
                    ApplicationX.CreateKey(OSAccessCode.HW_On_Board_UID, 0),
                    10, 1
                )
            };

            /// <summary>
            /// Reads information to connect to a device.  Only information 
            /// that does not vary between devices should be using in this 
            /// query.
            /// </summary>
            public static CommIOTask[] DiscoveryQuery {
                get { return _devIdRead; }
            }
            
            /// <summary>
            /// Called when the CommTask[] returned by DiscoveryQuery has 
            /// completed.  The Discovery object created is used to help make 
            /// a link to a device.
            /// </summary>
            public static Discovery OnDiscoveryRead(CommStreamInfo[] list) {
                // Returns null when the class lookup finds no match for the application that was
                // read.
                Guid guidID = Serialization.ReadGuid(list[0].Stream);
                char[] title = Serialization.ReadChars(list[0].Stream, 32);
                Discovery d1 = new Discovery(list[0].Link, guidID, title);
                Discovery d0 = Mibedor.Devices.Hardware.Service.GetClassDiscovery(d1);
                return d0 != null ? new Discovery(
                    list[0].Link, d0.ApplicationTitle, guidID, 
                    d1.ApplicationRevisionCode, title
                ) : null;
            }
            
            /// <summary>
            /// Used to get the appropriate Stream object that when sent 
            /// returns a Stream object matching an IDeviceCommLink object 
            /// that can be used for communication along with the title string 
            /// of a running application.
            /// </summary>
            /// <param name="globalAddress">0xFF is a standard global address.
            /// </param>
            public static Stream GetOSQuery(byte globalAddress) {
                // Builds an 8-byte read header by hand, without a packet ID, because no link
                // exists yet. Key and count are written high byte first.
                uint key = ApplicationX.CreateKey(OSAccessCode.OS_Id, 0);
                ushort count = 64;

                MemoryStream mstream = new MemoryStream();
                mstream.WriteByte(globalAddress);
                mstream.WriteByte(10); // RDN
                mstream.WriteByte((byte)(key >> 24));
                mstream.WriteByte((byte)(key >> 16));
                mstream.WriteByte((byte)(key >> 8));
                mstream.WriteByte((byte)(key));
                mstream.WriteByte((byte)(count >> 8));
                mstream.WriteByte((byte)(count));
                return mstream;
            }
            /// <summary>
            /// Determines if the given stream contains an Mibedor Class KeS 
            /// kernel.
            /// </summary>
            /// <returns>Returns true if an Mibedor kernel ID was found in the 
            /// given stream.</returns>
            public static bool IsValidKernelID(Stream stream) {
                return IsValidKernelID(Miscellaneous.StreamToString(stream));
            }
            /// <summary>
            /// Determines if the given string contains an Mibedor Class KeS 
            /// kernel.
            /// </summary>
            /// <returns>Returns true if an Mibedor kernel ID was found in the 
            /// given string.</returns>
            public static bool IsValidKernelID(string str) {
                // The match is case-sensitive and may occur anywhere in the text.
                return str.IndexOf(deviceKernelTextID) >= 0;
            }

            /// <summary>
            /// Creates an IDeviceCommLink object that represents this 
            /// communication protocol.
            /// </summary>
            public static IDeviceCommLink GetDeviceLink() {
                return new link(deviceKernelTextID);
            }

            /// <summary>
            /// Attempts to create an IDeviceCommLink object based on the
            /// string that was read in response to performing the Stream from
            /// the return OSQuery.
            /// </summary>
            public static IDeviceCommLink TryGetDeviceLink(string str) {
                // Returns null when the kernel text is absent, so callers must check before use.
                return str.IndexOf(deviceKernelTextID) >= 0 ? new link(str) : 
                    null;
            }
            
            /// <summary>
            /// Retrieve the Time Table referenced by the AnalysesReport 
            /// object.
            /// </summary>
            public static ITimedEventTable GetTimedEvents(
                AnalysisReportGroup rpt
            ) {
                ITimedEventTables iTets = 
                    rpt.TimedEventTable as ITimedEventTables;
                IHybridAnalyses iAnayses = 
                    rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                // Returns null when the analyses section, the timed-event tables or the indexed
                // analysis is missing.
                if (iAnayses != null && iTets != null) {
                    IHybridAnalysis iAn = 
                        iAnayses.Array[rpt.Results.CalibrationTableID];
                    if (iAn != null) return 
                        iTets.Tables[iAn.TimedEventTableIndex];
                }
                return null;
            }
            
            /// <summary>
            /// Takes a list of changes and creates a smaller list of relevant 
            /// changes that have been limited to configuration that can be 
            /// upload to a device.
            /// </summary>
            public static ChangeLogUpload FilterForUploadToDevice(
                List<ChangeLog.Record> allRecords
            ) {
                // Null or empty input gives null rather than an empty upload.
                if (allRecords != null && allRecords.Count > 0) {
                    ChangeLogUpload upload = new ChangeLogUpload();
                    foreach (ChangeLog.Record record in allRecords) {
                        // Records from these sections are skipped.
                        switch (record.IObject.Section.SectionID) {
                            case SectionCode.Setup_Analog_Input: continue;
                            case SectionCode.Setup_Analog_Output: continue;
                            case SectionCode.Setup_Frequency_Input: continue;
                            case SectionCode.Setup_Frequency_Output: continue;
                            case SectionCode.Archive_Calibration_Tables: continue;
                            case SectionCode.Setup_Analyses: continue;
                            case SectionCode.Setup_Redistributions: continue;
                        }
                    }
                    return upload;
                }
                return null;
            }
        #endregion
        #region link
            public class link : IDeviceCommLink {
                #region Local Values
                    private string textFromSource;
                    private string name;
                    private int major;
                    private int minor;
                    private int debug;
                    private string hardwareVersion;
                    private byte packetID;

                    /// <summary>
                    /// Holds the compressed payload that is copied out of the caller's buffer
                    /// before it is expanded back into that buffer.
                    /// </summary>
                    private byte[] deCompBuffer = new byte[
                        Service._maxPacketSize + (Service._overHeadSize * 2)
                    ];
                #endregion
                #region Constructors
                    public link(string str) {
                        _parse(str, this);
                    }
                #endregion

                #region IDeviceCommLink Members
                    public DeviceClass Class { get { return DeviceClass.ClassF; } }
                    
                    public string TextFromSource { get { return textFromSource; } }
                    public string Name { get { return name; } }
                    public int Major { get { return major; } }
                    public int Minor { get { return minor; } }
                    public int Debug { get { return debug; } }
                    public string HardwareVersion { get { return hardwareVersion; } }
                    public ushort MaxPacketSize { get { return Service._maxPacketSize; } }
                    public int OverheadSize { get { return Service._overHeadSize; } }
                    public byte PacketID { get { return packetID; } }

                    public void InitializeForRead(
                        Stream stream, byte address, uint key, ushort count
                    ) {
                        _initAccess(stream, address, (byte)Access.Read, key, count);
                    }
                    public void InitializeForWrite(
                        Stream stream, byte address, uint key, ushort count, bool isCompressed
                    ) {
                        _initAccess(stream, address, (byte)Access.Write, key, count);
                    }
                    
                    /// <summary>
                    /// Compares the name and version of this link with 
                    /// another link.
                    /// </summary>
                    /// <param name="iLink"></param>
                    /// <returns>
                    /// 1 - Greater Than
                    /// -1 - Less Than, Equal or was different name
                    /// </returns>
                    public int Compare(IDeviceCommLink iLink) {
                        // Differently named links always compare as -1. Otherwise major, minor and
                        // debug are compared in that order, and only a strictly newer version
                        // gives 1.
                        if (Name != iLink.Name)
                            return -1;
                        if (major > iLink.Major) return 1;
                        if (major == iLink.Major) {
                            if (minor > iLink.Minor) return 1;
                            if (minor == iLink.Minor) {
                                if (debug > iLink.Debug) return 1;
                            }
                        }
                        return -1;
                    }

                    public bool HasCompressedData(Stream stream) {
                        // Byte 6 is the high byte of the count. Its top bit flags compressed data,
                        // which leaves 15 bits for the count itself.
                        stream.Seek(6, SeekOrigin.Begin);
                        return (stream.ReadByte() & 0x80) != 0;
                    }

                    #region Compress / Decompress
                        /// <summary>
                        /// Does not perform compression.
                        /// </summary>
                        public ushort Compress(byte[] buffer, ushort incount, out ushort outcount) {
                            // Returns 0 and leaves the buffer as it is, so data always goes out
                            // uncompressed.
                            outcount = incount;
                            return 0;
                        }
                        /// <summary>
                        /// Layout: a 14-byte lookup table, dataCount (2 bytes, low first), bufLen
                        /// (2 bytes, low first), then the payload. Returns the expanded length,
                        /// written over the start of the buffer.
                        /// </summary>
                        public ushort Decompress(byte[] buffer, ushort incount) {
                            byte[] lut = new byte[14];
                            ushort srcBuffer, dstBuffer;
                            // The packet must hold at least the 18 header bytes.
                            if (incount > buffer.Length || incount < lut.Length + 4)
                                throw new InvalidDataException("Malformed compressed packet.");
                            for (srcBuffer = 0; srcBuffer < lut.Length; srcBuffer++)
                                lut[srcBuffer] = buffer[srcBuffer];
                            
                            ushort dataCount = (ushort)(
                                buffer[srcBuffer++] | (buffer[srcBuffer++] << 8)
                            );
                            ushort bufLen = (ushort)(
                                buffer[srcBuffer++] | (buffer[srcBuffer++] << 8)
                            );
                            int payloadLen = incount - srcBuffer;
                            // The expanded result overwrites the caller's buffer, so dataCount may
                            // not exceed its length.
                            if (payloadLen > deCompBuffer.Length || dataCount > buffer.Length)
                                throw new InvalidDataException("Malformed compressed packet.");
                            int bufLenOffset = 0;
                            for(; srcBuffer < incount;)
                                deCompBuffer[bufLenOffset++] = buffer[srcBuffer++];
                            
                            bufLenOffset = 0;
                            // bufLen counts from the start of the packet, so subtracting the 18
                            // header bytes gives where the raw-byte area starts within the
                            // payload. Control nibbles are read from payload offset 0.
                            int ctrlBufferOffset = bufLen - 18;
                            if (ctrlBufferOffset < 0 || ctrlBufferOffset > payloadLen)
                                throw new InvalidDataException("Malformed compressed packet.");
                            int ctrlCount = 0, ctrlCount2 = 0;
                            byte iself = 0, self = 0;

                            while (ctrlCount2 < dataCount) {
                                // Each control byte carries two nibbles, low nibble first;
                                // ctrlCount's parity picks which one.
                                if ((ctrlCount & 1) == 0) {
                                    if (bufLenOffset >= payloadLen)
                                        throw new InvalidDataException("Malformed compressed packet.");
                                    iself = deCompBuffer[bufLenOffset++];
                                    self = (byte)(iself & 0x0F);
                                }
                                else self = (byte)((iself >> 4) & 0x0F);

                                ctrlCount++;
                                // Nibble 14 is a run. Its length follows in nibbles of 3 bits
                                // each, least significant first, with bit 8 meaning another nibble
                                // follows. For example, 0xB then 0x2 gives 3 | (2 << 3) = 19
                                // copies of the next raw byte.
                                if (self == 0x0E) {
                                    int recLen = 0;
                                    for (int i = 0; ; i += 3) {
                                        if ((ctrlCount & 1) == 0) {
                                            if (bufLenOffset >= payloadLen)
                                                throw new InvalidDataException("Malformed compressed packet.");
                                            iself = deCompBuffer[bufLenOffset++];
                                            self = (byte)(iself & 0x0F);
                                        }
                                        else self = (byte)((iself >> 4) & 0x0F);
                                        ctrlCount++;

                                        recLen |= (self & 7) << i;
                                        if ((self & 8) == 0) break;
                                    }
                                    // Rejects a run that would write past dataCount, or a raw byte
                                    // beyond the payload.
                                    if (recLen < 0 || recLen > dataCount - ctrlCount2 ||
                                        ctrlBufferOffset >= payloadLen)
                                        throw new InvalidDataException("Malformed compressed packet.");
                                    self = deCompBuffer[ctrlBufferOffset++];
                                    for (int i = 0; i < recLen; i++)
                                        buffer[ctrlCount2++] = self;
                                }
                                else if (self == 0x0F) {
                                    if (ctrlBufferOffset >= payloadLen)
                                        throw new InvalidDataException("Malformed compressed packet.");
                                    buffer[ctrlCount2++] = 
                                        deCompBuffer[ctrlBufferOffset++];
                                }
                                else buffer[ctrlCount2++] = lut[self];
                            }
                            return dataCount;
                        }
                    #endregion

                    /// <summary>
                    /// Checks the reply header against the request. The count's top bit is masked
                    /// because it is the compression flag.
                    /// </summary>
                    public bool VerifyReadData(Stream stream, byte address, uint key, ushort count) {
                        stream.Seek(0, SeekOrigin.Begin);
                        if (stream.ReadByte() != address) return false;
                        if (stream.ReadByte() != (byte)Access.Read) return false;
                        if (stream.ReadByte() != (byte)(key >> 24)) return false;
                        if (stream.ReadByte() != (byte)(key >> 16)) return false;
                        if (stream.ReadByte() != (byte)(key >> 8)) return false;
                        if (stream.ReadByte() != (byte)(key)) return false;
                        if ((stream.ReadByte() & 0x7F) != (byte)(count >> 8)) return false;
                        if (stream.ReadByte() != (byte)(count)) return false;
                        return true;
                    }
                #endregion
                #region Helpers
                    /// <summary>
                    /// Writes the packet header:
                    /// address, access code, key (4 bytes), count (2 bytes) 
                    /// and packet ID.
                    /// </summary>
                    protected void _initAccess(
                        Stream stream, byte address, byte code, uint key, 
                        ushort count
                    ) {
                        // Rewrites the header from an empty stream. Anything already in it is
                        // discarded.
                        stream.SetLength(0);
                        stream.WriteByte(address);
                        stream.WriteByte(code);
                        // key written in descending byte order
                        stream.WriteByte((byte)(key >> 24));
                        stream.WriteByte((byte)(key >> 16));
                        stream.WriteByte((byte)(key >> 8));
                        stream.WriteByte((byte)key);
                        stream.WriteByte((byte)(count >> 8));
                        stream.WriteByte((byte)(count));
                        // Increments before writing, so the first packet gets ID 1. After 255 it
                        // wraps to 0.
                        stream.WriteByte(++packetID);
                    }
                #endregion
                #region Parse
                    private static void _parse(string str, link l) {
                        // Keeps an independent copy of the full source text.
                        l.textFromSource = new string(str.ToCharArray());
                        try {
                            // Assumes the kernel text is present. If it is not, the index is -1,
                            // Substring throws, and the exception is posted rather than raised.
                            int nameIndex = str.IndexOf(deviceKernelTextID);
                            // 26 - 9 = 17 characters, which keeps "Mibedor ARM OSXM7" and drops "
                            // Version ".
                            l.name = str.Substring(
                                nameIndex, deviceKernelTextID.Length - 9
                            );

                            str = str.Substring(nameIndex + deviceKernelTextID.Length);
                            if (str.Length > 0) {
                                nameIndex = 0;
                                // Scans from index 1 for the first control character or '<'. The
                                // rest of the string from there becomes the hardware version.
                                while ((++nameIndex) < str.Length) {
                                    if (char.IsControl(str[nameIndex]) || str[nameIndex] == '<')
                                        break;
                                }
                                l.hardwareVersion = str.Substring(nameIndex);
                                // Splits the version text on '.' and NUL. Major, minor and debug
                                // are set only when at least three parts exist; otherwise they
                                // stay 0.
                                string[] values = str.Substring(0, nameIndex).Split(
                                    new char[] { '.', '\0' }
                                );
                                if (values.Length > 2) {
                                    l.major = int.Parse(values[0]);
                                    l.minor = int.Parse(values[1]);
                                    l.debug = int.Parse(values[2]);
                                }
                            }
                        }
                        catch (Exception ex) { XPlatformInterconnect.PostException(ex, true); }
                    }
                #endregion
            }
        #endregion
        #region ChangeLogUpload
            /// <summary>
            /// The timestamp is taken when the object is constructed.
            /// </summary>
            public class ChangeLogUpload {
                /// <summary>
                /// Time this list of records was last modified.
                /// </summary>
                public uint Timestamp;
                /// <summary>
                /// List of changes to applied to the device.
                /// </summary>
                public List<Record> ReleventChanges;

                public ChangeLogUpload() {
                    Timestamp = DTTimestamp.ConvertToTimestamp(DateTime.Now);
                    ReleventChanges = new List<Record>();
                }
                /// <summary>
                /// Information describing 1 change made to data filtered to 
                /// only contain data that can be put on a device.
                /// </summary>
                public struct Record {
                    /// <summary>
                    /// Variable this change corresponds to.
                    /// </summary>
                    public DTVariable Variable;
                    /// <summary>
                    /// Data before the change was made.
                    /// </summary>
                    public float OldValue;
                    /// <summary>
                    /// New value of data after the change was made.
                    /// </summary>
                    public float NewValue;
                }
            }
        #endregion
    }
}
