/*
 * Serves class C devices by building request packets, recognising kernel ID text, turning that
 * text into a device link and starting device programming. Discovery runs two read tasks through
 * CommAPI.Execute, and the current class is passed in as the async object so that _onDiscoveryRead
 * can recover the caller's callback and report a Discovery or an error. GetDeviceLink checks the
 * text first, then the link constructor picks a parser by prefix to fill the name, the version
 * numbers and the hardware version. Every request starts with the same 8-byte header: address,
 * command code, a 4-byte key and a 2-byte count, both big-endian.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassC
{
    sealed class Service
    {
        /// <summary>
        /// Equals the header bytes written by GetOSQuery and _initAccess; link returns the literal
        /// 8 instead of this constant.
        /// </summary>
        internal const UInt16 _overHeadSize = 8;

        internal const UInt16 _checkSumSize = 2;

        internal const UInt16 _maxPacketSize = 246;

        /// <summary>
        /// Matched anywhere in the text, so leading bytes before the prefix are allowed.
        /// </summary>
        internal const string deviceKernelTextID = "Mibedor ARM OS Version ";

        /// <summary>
        /// Ends in "1", and _parse1 keeps that final character as the start of the version.
        /// </summary>
        internal const string deviceKernelTextID1 = "Mibedor ARM OSX Version 1";

        /// <summary>
        /// These two reads are run for discovery; _onDiscoveryRead reads both the application ID
        /// and the serial from list[0]'s stream.
        /// </summary>
        private static CommAPI.IOTask[] _devIdRead = new CommAPI.IOTask[]
        {
            new CommAPI.IOTask("Reading Application ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0), 48, 0),
            new CommAPI.IOTask("Reading Serial #", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0), 10, 1)
        };

        public const string Name = "ARM OS Based Device Applicaions (Class C)";

		public const string UID = "DA564553-CAC9-4579-BCC4-5F39C1041A82";

        public static void PostDiscoveryQuery(IDeviceLink iLink, Mibedor.ICE.Devices.Service.OnDiscoveryFound callback)
        {
            CommAPI.Execute(iLink, Service._devIdRead, callback, new CommAPI.OnCompleteJob(Service._onDiscoveryRead));
        }

        /// <summary>
        /// Builds the same header as a link read (code 10) with the OS_Id key and an expected count
        /// of 64. The returned stream is positioned at 8, so a caller must seek back to 0 before
        /// reading it.
        /// </summary>
        public static MemoryStream GetOSQuery(Byte globalAddress)
        {
            UInt32 key = DeviceCore.CreateKey(Mibedor.ICE.Devices.ClassC.OSAccessCode.OS_Id, 0);
            ushort expCount = 64;

            MemoryStream stream = new MemoryStream();
            stream.WriteByte(globalAddress);
            stream.WriteByte(10);
            // Most significant byte first: key 0x01020304 is written as 01 02 03 04.
            stream.WriteByte((Byte)(key >> 24));
            stream.WriteByte((Byte)(key >> 16));
            stream.WriteByte((Byte)(key >> 8));
            stream.WriteByte((Byte)key);
            stream.WriteByte((Byte)(expCount >> 8));
            stream.WriteByte((Byte)expCount);

            return stream;
        }

        public static bool IsValidKernelID(MemoryStream stream)
        {
            // Skips the 8 header bytes so that only the text after them is checked.
            stream.Seek(8, SeekOrigin.Begin);
            return Service.IsValidKernelID(Misc.StreamToString(stream));
        }

        /// <summary>
        /// A null str throws on IndexOf; otherwise the result is true when either prefix occurs at
        /// any position.
        /// </summary>
        public static bool IsValidKernelID(string str)
        {
            if (str.IndexOf(Service.deviceKernelTextID) >= 0)
                return true;

            if (str.IndexOf(Service.deviceKernelTextID1) >= 0)
                return true;

            return false;
        }

        public static IDeviceLink GetDeviceLink()
        {
            // Parsing the bare prefix leaves nothing after it to split, so Major, Minor and Debug
            // stay 0 and the hardware version is "<602002>".
            return new Service.link(Service.deviceKernelTextID);
        }
        public static IDeviceLink GetDeviceLink(string str)
        {
            // Returns null for unrecognised text, so callers must check the result.
            if (Service.IsValidKernelID(str))
                return new Service.link(str);
            else
                return null;
        }

        public static void ProgramDevice(IDeviceLink iLink, Mibedor.ICE.UserForms.Dialogs.DialogHexBurner dlg, Form parent)
        {
            // Constructing the HexWriter is the whole action; the object is not kept here.
            new HexWriter(iLink, dlg, parent);
        }

        private static void _onDiscoveryRead(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
        {
            // If the async object is not a discovery callback, there is nowhere to report to, so
            // the method returns silently.
            Mibedor.ICE.Devices.Service.OnDiscoveryFound callback = asyncObj as Mibedor.ICE.Devices.Service.OnDiscoveryFound;
            if (callback == null)
                return;

            if (code != CommAPI.ResponseCode.Success)
            {
                callback(null, "No response from device");
                return;
            }

            // Reads in sequence from one stream: the GUID first, then 32 characters of serial.
            Guid appId = Serialization.ReadGuid(list[0].Stream);
            char[] serial = Serialization.ReadChars((Stream)list[0].Stream, 32);
            Discovery discovery = new Discovery(list[0].Link, appId, serial);
            // On a class match the Discovery is rebuilt with that class's application title while
            // keeping the revision code; otherwise the caller gets the plain discovery together
            // with an error text.
            Discovery classDiscovery = Mibedor.ICE.Devices.Service.GetClassDiscovery(discovery);
            if (classDiscovery != null)
            {
                discovery = new Discovery(list[0].Link, classDiscovery.ApplicationTitle, appId, discovery.ApplicationRevisionCode, serial);
                callback(discovery, null);
                return;
            }
            callback(discovery, "Applicaiton type not supported");
        }

        // :::::::::::::::::::::::::::::::::::::::L O C A L:::::::::::::::::::::::::::::::::::::::::
        private class link : IDeviceLink
        {
            private string textFromSource;

			private string name;

			private int major;

			private int minor;

			private int debug;

			private string hardwareVersion;

            /// <summary>
            /// Parse failures are posted inside the parsers and not rethrown, so a link may be
            /// returned with default version fields.
            /// </summary>
            public link(string str)
            {
				if (str.Contains(Service.deviceKernelTextID1))
				{
					Service.link._parse1(str, this);
					return;
				}
				Service.link._parse(str, this);
            }

			public DeviceClass Class
			{
				get
				{
					return DeviceClass.ClassC;
				}
			}


			public string TextFromSource
			{
				get
				{
					return this.textFromSource;
				}
			}

			public string Name
			{
				get
				{
					return this.name;
				}
			}

			public int Major
			{
				get
				{
					return this.major;
				}
			}

			public int Minor
			{
				get
				{
					return this.minor;
				}
			}

			public int Debug
			{
				get
				{
					return this.debug;
				}
			}

			public string HardwareVersion
			{
				get
				{
					return this.hardwareVersion;
				}
			}

			/// <summary>
			/// Same values as _maxPacketSize and _overHeadSize.
			/// </summary>
			public ushort MaxPacketSize
			{
				get
				{
					return 246;
				}
			}

			public int OverheadSize
			{
				get
				{
					return 8;
				}
			}

			public byte PacketID
			{
				get
				{
					return 0;
				}
			}

			public void InitializeForRead(MemoryStream stream, byte address, uint key, ushort count)
			{
				Service.link._initAccess(stream, address, 10, key, count);
			}

			/// <summary>
			/// Uses command code 9 where reads use 10; isCompressed is not used, since this link
			/// never reports compressed data.
			/// </summary>
			public void InitializeForWrite(MemoryStream stream, byte address, uint key, ushort count, bool isCompressed)
			{
				Service.link._initAccess(stream, address, 9, key, count);
			}

			/// <summary>
			/// Returns 1 only when the names match and this version is strictly newer in major,
			/// then minor, then debug order. For example, 1.2.0 against 1.1.5 gives 1, while equal
			/// versions or different names give -1.
			/// </summary>
			public int Compare(IDeviceLink iLink)
			{
				if (this.Name != iLink.Name)
				{
					return -1;
				}
				if (this.major > iLink.Major)
				{
					return 1;
				}
				if (this.major == iLink.Major && this.minor > iLink.Minor)
				{
					return 1;
				}
				if (this.major == iLink.Major && this.minor == iLink.Minor && this.debug > iLink.Debug)
				{
					return 1;
				}
				return -1;
			}

			public bool HasCompressedData(MemoryStream stream)
			{
				return false;
			}

			/// <summary>
			/// Passes the data through uncompressed: the output count equals the input count.
			/// </summary>
			public ushort Compress(byte[] buffer, ushort incount, out ushort outcount)
			{
				outcount = incount;
				return 0;
			}

			public ushort Decompress(byte[] buffer, ushort incount)
			{
				throw new NotSupportedException();
			}

			public bool VerifyReadData(MemoryStream stream, byte address, uint key, ushort count)
			{
				return true;
			}

			/// <summary>
			/// Clears the stream first so that the header always starts at offset 0 and no earlier
			/// bytes remain.
			/// </summary>
			protected static void _initAccess(MemoryStream stream, byte address, byte code, uint key, ushort count)
			{
				stream.SetLength(0L);
				stream.WriteByte(address);
				stream.WriteByte(code);
				stream.WriteByte((byte)(key >> 24));
				stream.WriteByte((byte)(key >> 16));
				stream.WriteByte((byte)(key >> 8));
				stream.WriteByte((byte)key);
				stream.WriteByte((byte)(count >> 8));
				stream.WriteByte((byte)count);
			}

            private static void _parse(string str, Service.link l)
            {
                l.textFromSource = new string(str.ToCharArray());
                try
                {
                    // deviceKernelTextID = "Mibedor ARM OS Version ";
                    Int32 i = str.IndexOf(Service.deviceKernelTextID);
                    // The stored name keeps only the first 14 characters of the prefix, e.g.
                    // "Mibedor ARM OS".
                    l.name = str.Substring(i, Service.deviceKernelTextID.Length - 9);

                    // 9E55 A3C1 E5E0 6ECC Mibedor ARM OS Version 1.0.0A00...
                    // ver = 1.0.0A00...
                    str = str.Substring(i + Service.deviceKernelTextID.Length );
                    // This text format carries no hardware field, so a fixed value is stored.
                    l.hardwareVersion = "<602002>";

                    // 1.0.0A00...
                    // debug build is a letter build
                    // ver = 1, 0, 0A
                    string[] parser = str.Split(new char[] { '.', '\0' });
                    // For "1.0.0A00" the split gives "1", "0" and "0A00". Major and minor are set,
                    // then the third Parse throws, so debug stays 0 and the exception is posted.
                    // With fewer than three parts, all three values stay 0.
                    if (parser.Length > 2)
                    {
                        l.major = Int32.Parse(parser[0]);
                        l.minor = Int32.Parse(parser[1]);
                        l.debug = Int32.Parse(parser[2]);
                    }
                }
                catch (Exception excp)
                {
                    Mibedor.ICE.Program.PostException(excp, true);
                }
            }

            private static void _parse1(string str, Service.link l)
            {
                // 9E55 A3C1 E5E0 6ECC 
                // Mibedor ARM OSX Version 1. RAELCBT LX9 FPGA V0.2+#<602002>
                l.textFromSource = new string(str.ToCharArray());
                try
                {
                    // deviceKernelTextID1 = "Mibedor ARM OSX Version 1";
                    Int32 i = str.IndexOf(Service.deviceKernelTextID1);
                    // The name is the first 15 characters of the prefix, e.g. "Mibedor ARM OSX",
                    // which drops " Version 1".
                    l.name = str.Substring(i, Service.deviceKernelTextID1.Length - 10);

                    // Mibedor ARM OSX Version 1. RAELCBT LX9 FPGA V0.2+#<602002>...
                    // ver = 1. RAELCBT LX9 FPGA V0.2+#<602002>...
                    str = str.Substring(i + Service.deviceKernelTextID1.Length-1);
                   
                    // capture textual first
                    int j = 0;
                    // The pre-increment starts the test at index 1, so the first character is
                    // never examined. If no control character or '<' is found, j ends at
                    // str.Length and the hardware version is empty.
                    while (++j < str.Length)
                        if (Char.IsControl(str[j]) || str[j] =='<')
                            { break; }
                    l.hardwareVersion = str.Substring(j);

                    // For "1. RAELCBT LX9 FPGA V0.2+#<602002>", j stops at '<' and the hardware
                    // version becomes "<602002>". The split then gives three parts, so major is
                    // set to 1, but the second part is not numeric, so Parse throws and minor and
                    // debug stay 0.
                    string[] parser =
                        str.Substring(0, j).Split(new char[] { '.', '\0' });

                    if (parser.Length > 2)
                    {
                        l.major = Int32.Parse(parser[0]);
                        l.minor = Int32.Parse(parser[1]);
                        l.debug = Int32.Parse(parser[2]);
                    }
                }
                catch (Exception excp)
                {
                    Mibedor.ICE.Program.PostException(excp, true);
                }
            }
        }
    }
}
