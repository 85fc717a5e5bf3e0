/*
 * Handles discovery of, and links to, Class C devices identified by kernel text. OnDiscoveryRead
 * turns the first query stream into a Discovery by looking up its class entry. IsValidKernelID
 * accepts text containing either kernel prefix, and GetDeviceLink builds the private link, whose
 * constructor parses the name and version from that text. The link writes 8-byte request headers:
 * address, command, big-endian key and big-endian count. It does no compression or read
 * verification.
 */
using System;
using System.IO;


using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// a service object to permit access to user and configuration data from ARM Kernal based devices.
    /// </summary>
    sealed class Service
    {
        /// <summary>
        /// Matches the 8 header bytes written by _initAccess and GetOSQuery; reported as
        /// OverheadSize.
        /// </summary>
        internal const ushort _overHeadSize = 8;
        internal const ushort _checkSumSize = 2;
        internal const ushort _maxPacketSize = 246;
        /// <summary>
        /// 23 characters ending in a space, so _parse takes the first 14 as the name and starts the
        /// version right after it.
        /// </summary>
        internal const string deviceKernelTextID = "Mibedor ARM OS Version ";
        /// <summary>
        /// 25 characters ending in the digit 1; _parse1 takes the first 15 as the name and keeps
        /// the 1 as the start of the version.
        /// </summary>
        internal const string deviceKernelTextID1 = "Mibedor ARM OSX Version 1";


        public const string Name = "ARM OS Based Device Applicaions (Class C)";
        public const string UID = "DA564553-CAC9-4579-BCC4-5F39C1041A82";

        public static CommIOTask[] DiscoveryQuery {
            get { return _devIdRead; }
        }




		/// <summary>
		/// Process the Stream[s] returned from Discovery Query.
		/// </summary>
		/// <param name="list">returned query streams</param>
		/// <returns>device discovery object</returns>
        public static Discovery OnDiscoveryRead(CommStreamInfo[] list)
        {

            // Only list[0] is parsed, as a Guid followed by 32 characters; the serial stream in
            // list[1] is not read here.
            Guid guid = Serialization.ReadGuid(list[0].Stream);
            char[] name = Serialization.ReadChars(list[0].Stream, 32);
            Discovery di = new Discovery(list[0].Link, guid, name);

			// Returns null when GetClassDiscovery finds no class entry; otherwise the title comes
			// from that entry and the revision code from the parsed one.
			Discovery iDisc = Hardware.Service.GetClassDiscovery(di);
			if (iDisc != null)
				return new Discovery(list[0].Link, iDisc.ApplicationTitle, guid, di.ApplicationRevisionCode, name);
			else
				return null;
        }


        /// <summary>
        /// Same 8-byte layout as _initAccess, asking for 64 bytes at OS_Id; the stream is returned
        /// positioned at 8, after its last byte.
        /// </summary>
        public static Stream GetOSQuery(byte globalAddress)
        {
            uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            ushort count = 64;

            MemoryStream s = new MemoryStream();
            s.WriteByte(globalAddress);
            s.WriteByte((byte)CommunicationServiceCode.Command_Return_User_Information);
            s.WriteByte((byte)(key >> 24));
            s.WriteByte((byte)(key >> 16));
            s.WriteByte((byte)(key >> 8));
            s.WriteByte((byte)key);
            s.WriteByte((byte)(count >> 8));
            s.WriteByte((byte)count);
            return s;
        }

        private static CommIOTask[] _devIdRead = {
				new CommIOTask("Reading Application ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0), (ushort)48,  0u),
				new CommIOTask("Reading Serial #", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0), (ushort)10,  1u)
			};

        public static bool IsValidKernelID(Stream stream)
        {
            // Skips the first 8 bytes before the rest is turned into text and checked.
            stream.Seek(8, SeekOrigin.Begin);

            return IsValidKernelID(Miscellaneous.StreamToString(stream));
        }
        public static bool IsValidKernelID(string str)
        {
           // The plain prefix does not occur inside the OSX text, so the second check is needed
           // for those kernels.
           if (str.IndexOf(deviceKernelTextID) >= 0) return true;
           else if (str.IndexOf(deviceKernelTextID1) >= 0) return true;
            else return false;
           
        }

		public static IDeviceCommLink GetDeviceLink()
		{
			// Parses the bare prefix, so the name is set but no version follows, and major, minor
			// and debug stay 0.
			return new link(deviceKernelTextID);
		}
		
		public static IDeviceCommLink GetDeviceLink(string str)
		{
			if (IsValidKernelID(str))
				return new link(str);
			else return null;
		}

		private class link : IDeviceCommLink
        {
            private string textFromSource;
            private string name;
            private int major;
            private int minor;
            private int debug;
            private string hardwareVersion;

            public link(string str)
            {
                if (str.Contains(Service.deviceKernelTextID1)) _parse1(str,this);
                else _parse(str, this);

            }
            public DeviceClass Class { get { return DeviceClass.ClassC; } }
            public string TextFromSource { get { return textFromSource; } }
            public string Name { get { return name; } }
            public int Major { get { return major; } }
            public int Minor { get { return minor; } }
            public int Debug { get { return debug; } }
            public string HardwareVersion { get { return hardwareVersion; } }
            public ushort MaxPacketSize { get { return Service._maxPacketSize; } }
            public int OverheadSize { get { return Service._overHeadSize; } }
            public byte PacketID { get { return 0; } }


            public void InitializeForRead(Stream stream, byte address, uint key, ushort count)
            {
                _initAccess(stream, address, (byte)CommunicationServiceCode.Command_Read_With_Overhead, key, count);
            }
            /// <summary>
            /// isCompressed is ignored; the header differs from a read only in its command byte.
            /// </summary>
            public void InitializeForWrite(Stream stream, byte address, uint key, ushort count, bool isCompressed)
            {
                _initAccess(stream, address, (byte)CommunicationServiceCode.Command_Write_With_Overhead, key, count);
            }
            /// <summary>
            /// Returns 1 only when the names match and this version is higher by major, then minor,
            /// then debug; otherwise it returns -1 and never 0. For example, 1.2.0 against 1.1.9
            /// gives 1, and 1.2.0 against 1.2.0 gives -1.
            /// </summary>
            public int Compare(IDeviceCommLink iLink)
            {
                if (Name != iLink.Name) return -1;
                if (major > iLink.Major) return 1;
                if (major == iLink.Major)
                {
                    if (minor > iLink.Minor) return 1;
                    if (minor == iLink.Minor)
                    {
                        if (debug > iLink.Debug) return 1;
                    }
                }
                return -1;
            }
            public bool HasCompressedData(Stream stream)
            {
                return false;
            }
            /// <summary>
            /// Reports no compression: outcount equals incount and 0 is returned.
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

            public bool VerifyReadData(Stream stream, byte address, uint key, ushort count)
            {
                return true;
            }
            /// <summary>
            /// SetLength(0) drops earlier content; key and count go most significant byte first, so
            /// a count of 300 is written as 0x01, 0x2C.
            /// </summary>
            protected static void _initAccess(Stream stream, byte address, byte code, uint key, ushort count)
            {
                stream.SetLength(0);
                stream.WriteByte(address);
                stream.WriteByte(code);
                stream.WriteByte((byte)(key >> 24));
                stream.WriteByte((byte)(key >> 16));
                stream.WriteByte((byte)(key >> 8));
                stream.WriteByte((byte)(key >> 0));
                stream.WriteByte((byte)(count >> 8));
                stream.WriteByte((byte)(count >> 0));
            }


            private static void _parse(string str, link l)
            {
               
                l.textFromSource = new string(str.ToCharArray());
                try
                {
                    int n;

                    n = str.IndexOf(deviceKernelTextID);
                // If the prefix is absent, n is -1 and Substring throws into the catch, leaving
                // the name unset.
                l.name = str.Substring(n, deviceKernelTextID.Length - 9);
              str = (str.Substring(n + deviceKernelTextID.Length));
                    l.hardwareVersion = "<602002>";
                    // Splits on dots and NUL, so 2.3.15 followed by NUL gives 2, 3 and 15; fewer
                    // than three pieces leave the version at 0.
                    string[] list = str.Split(new char[] { '.', '\x0' });
                   if (list.Length > 2)
                    {
                        l.major = int.Parse(list[0]);
                        l.minor = int.Parse(list[1]);
                        l.debug = int.Parse(list[2]);
                    }
                }
                catch (Exception e)
                {
                    XPlatformInterconnect.PostException(e, true);
                }
            }
            private static void _parse1(string str, link l)
            {
                l.textFromSource = new string(str.ToCharArray());
                try
                {
                    int n;
                    // Mibedor ARM OSX Version 1.0.8.   
                    //Mibedor ARM OSX Version 1.0.1
                    n = str.IndexOf(deviceKernelTextID1);
                    // Here the OSX prefix is searched; when absent, n is -1 and
                    // Substring throws into the catch.
                    l.name = str.Substring(n, deviceKernelTextID1.Length - 10);
                    // Backs up one character so str starts at the prefix's final 1, giving
                    // 1.0.8<HW> from Mibedor ARM OSX Version 1.0.8<HW>.
                    str = str.Substring(n + deviceKernelTextID1.Length - 1 );
                    n = 0;
                    // The pre-increment means index 0 is never tested; the scan stops at the first
                    // control character or '<', or at the end of str.
                    while ((n = n + 1) < str.Length)
                    {
                        if (char.IsControl(str[n]) || str[n] == '<')
                        {
                            break;
                        }
                    }
                  
                    // For 1.0.8<HW>, n is 5, so the hardware version is <HW> and the rest gives
                    // major 1, minor 0, debug 8; with no terminator the hardware version is empty.
                    l.hardwareVersion =  (str.Substring(n)); //is the hardware version

                    string[] list = str.Substring(0, n).Split(new char[] { '.', '\x0' });
                    if (list.Length > 2)
                    {
                        l.major = int.Parse(list[0]);
                        l.minor = int.Parse(list[1]);
                        l.debug = int.Parse(list[2]);
                    }
                }
                catch (Exception e)
                {
                    XPlatformInterconnect.PostException(e, true);
                }
            }
        }
    }
}
