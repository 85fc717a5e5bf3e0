/*
 * Class D device helpers and their communication link. DiscoveryQuery provides two identification
 * reads. OnDiscoveryRead parses the first result and asks Hardware.Service whether it matches a
 * known application. Text containing deviceKernelTextID marks a Class D kernel, and GetDeviceLink
 * parses that text into a link that reports name, version and packet framing. GetOSQuery and the
 * link's read and write setup share one 8-byte header: address, op code, four key bytes most
 * significant first, then two count bytes.
 */
using System;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassD
{
	internal sealed class Service
	{
		/// <summary>
		/// Matches the 8 header bytes written by _initAccess and GetOSQuery.
		/// </summary>
		private const ushort _overHeadSize = 8;
		private const ushort _checkSumSize = 2;
		internal const ushort _maxPacketSize = (ushort)256;
		internal const string deviceKernelTextID = "Mibedor ARM OSX Version ";

		internal const int MaxPivotItems = 16;
		internal const int MaxConstantColumns = 10;
		internal const int MaxStreams = 7;
		internal const int MaxStreamNameLength = 64;
		internal const int MaxStreamEvents = 8;
		internal const int MaxAlarmLogs = 1024;

		internal const int MaxScreenChars = 8;
		internal const uint calArchiveSz = 262144;
		internal const ushort calRecSz = 264;
		internal const int calAllMax = 992;

		public const string Name = "ARM OS Based Device Applicaions (Class D)";
		public const string UID = "38F1295D-5D51-46E3-8333-8B0B9CD2F69B";

		#region Static Class Interface ...

		private static CommIOTask[] _devIdRead = {
												new CommIOTask("Reading Application ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification,0), 0x30, 0),
												new CommIOTask("Reading Serial #", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0), 0x0A, 1)
											};

		public static CommIOTask[] DiscoveryQuery { get { return _devIdRead; } }

		public static Discovery OnDiscoveryRead(CommStreamInfo[] list)
		{
			Guid IID = Serialization.ReadGuid(list[0].Stream);
			char[] sn = Serialization.ReadChars(list[0].Stream, 32);
			Discovery d = new Discovery(list[0].Link, IID, sn);
			// A null match makes this method return null. Otherwise the title comes from the
			// match, and the revision and serial come from the device.
			Discovery final = Hardware.Service.GetClassDiscovery(d);
			if (final != null) return new Discovery(list[0].Link, final.ApplicationTitle, IID, d.ApplicationRevisionCode, sn);
			return null;
		}

		/// <summary>
		/// For globalAddress 5 the request is 05 0A, the four OS_Id key bytes, then 00 40 for 64
		/// bytes.
		/// </summary>
		public static Stream GetOSQuery(byte globalAddress)
		{
			uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
			ushort count = 64;

			MemoryStream stream = new MemoryStream();
			stream.WriteByte(globalAddress);
			stream.WriteByte((byte)10);
			stream.WriteByte((byte)(key >> 24));
			stream.WriteByte((byte)(key >> 16));
			stream.WriteByte((byte)(key >> 8));
			stream.WriteByte((byte)key);
			stream.WriteByte((byte)(count >> 8));
			stream.WriteByte((byte)count);

			return stream;
		}

		public static bool IsValidKernelID(Stream stream) { return IsValidKernelID(Miscellaneous.StreamToString(stream)); }
		/// <summary>
		/// Matches the marker anywhere in the text, not only at the start.
		/// </summary>
		public static bool IsValidKernelID(string str) { return str.IndexOf(deviceKernelTextID) >= 0; }

		/// <summary>
		/// Parsing the bare marker gives the name "Mibedor ARM OSX" and leaves all version numbers
		/// at 0.
		/// </summary>
		public static IDeviceCommLink GetDeviceLink() { return new link(deviceKernelTextID); }
		public static IDeviceCommLink GetDeviceLink(string str)
		{
			if (str.IndexOf(deviceKernelTextID) >= 0)
				return new link(str);
			// Text without the marker yields no link.
			return null;
		}

		#endregion

		private class link : IDeviceCommLink
		{
			private string textFromSource;
			private string name;
			private int major;
			private int minor;
			private int debug;
			private string hardwareVersion;

			public link(string str) { _parse(str, this); }

			public DeviceClass Class { get { return DeviceClass.ClassD; } }
			public string TextFromSource { get { return textFromSource; } }
			public string Name { get { return name; } }
			public int Major { get { return major; } }
			public int Minor { get { return minor; } }
			public int Debug { get { return debug; } }
			public string HardwareVersion { get { return hardwareVersion; } }
			public ushort MaxPacketSize { get { return Service._maxPacketSize; } }
			public int OverheadSize { get { return Service._overHeadSize; } }
			public byte PacketID { get { return 0x00; } }

			public void InitializeForRead(Stream stream, byte address, uint key, ushort count) { _initAccess(stream, address, 10, key, count); }
			/// <summary>
			/// Writes use op code 9 and reads use 10. isCompressed does not change the header.
			/// </summary>
			public void InitializeForWrite(Stream stream, byte address, uint key, ushort count, bool isCompressed) { _initAccess(stream, address, 9, key, count); }

			protected static void _initAccess(Stream stream, byte address, byte code, uint key, ushort count)
			{
				stream.SetLength(0);
				stream.WriteByte(address);
				stream.WriteByte(code);
				stream.WriteByte((byte)(key >> 24));
				stream.WriteByte((byte)(key >> 16));
				stream.WriteByte((byte)(key >> 8));
				stream.WriteByte((byte)key);
				stream.WriteByte((byte)(count >> 8));
				stream.WriteByte((byte)count);
			}

			/// <summary>
			/// Returns 1 only when the names match and this version is strictly newer. Equal, older
			/// or differently named links all give -1, so 0 is never returned. For example, 2.3.1
			/// against 2.3.0 gives 1, while 2.3.0 against 2.3.0 gives -1.
			/// </summary>
			public int Compare(IDeviceCommLink iLink)
			{
				if (Name != iLink.Name) return -1;
				if (major > iLink.Major) return 1;
				if (major == iLink.Major)
				{
					if (minor > iLink.Minor) return 1;
					if (minor == iLink.Minor) if (debug > iLink.Debug) return 1;
				}
				return -1;
			}

			public bool HasCompressedData(Stream stream) { return false; }
			/// <summary>
			/// Reports the data as left uncompressed: outcount equals incount and the return is 0.
			/// </summary>
			public ushort Compress(byte[] buffer, ushort incount, out ushort outcount) { outcount = incount; return 0; }
			public ushort Decompress(byte[] buffer, ushort incount) { throw new NotSupportedException(); }

			public bool VerifyReadData(System.IO.Stream stream, byte address, uint key, ushort count) { return true; }

			private static void _parse(string str, link l)
			{
				l.textFromSource = new string(str.ToCharArray());
				try
				{
					int pos = str.IndexOf(Service.deviceKernelTextID);
					// The marker's length minus 9 drops the trailing " Version ", so the name is
					// the text up to that word.
					l.name = str.Substring(pos, Service.deviceKernelTextID.Length - 9);
					str = str.Substring(pos + Service.deviceKernelTextID.Length);
					if (str.Length > 0)
					{
						pos = 0;
						while ((pos += 1) < str.Length) if (Char.IsControl(str[pos]) || str[pos] == '<') break;
						l.hardwareVersion = str.Substring(pos);

						// Fewer than three parts leaves the version at 0. A parse failure is
						// posted, and fields already set stay as they are.
						string[] ver = str.Substring(0, pos).Split(new char[] { '.', '\0' });
						if (ver.Length > 2)
						{
							l.major = int.Parse(ver[0]);
							l.minor = int.Parse(ver[1]);
							l.debug = int.Parse(ver[2]);
						}
					}
				}
				catch (Exception ex) { XPlatformInterconnect.PostException(ex, true); }
			}
		}
	}
}
