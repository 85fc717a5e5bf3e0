using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
	public sealed class IOPortAccess
	{
		// NOTE: These are the port IDs used by the hardware (0-based)
		public enum IOPortID : int
		{
			ThreadID_MibedorNet = 0,
			ThreadID_Ethernet = 1,
			ThreadID_CellMdm = 2,
			ThreadID_UserPort1 = 3,
			ThreadID_UserPort2 = 4,
			ThreadID_UserPort3 = 5,
			ThreadID_UserPort4 = 6,
            ThreadID_Modem = 7,
            ThreadID_WiFi = 8,
            ThreadID_BLE = 9
		}

		/// <summary>
		/// The length written excludes the 2-byte length and 2-byte read count, covering only
		/// routing code, command and info. The returned total adds those 4 bytes back. For example,
		/// 10 info bytes give a length of 13 and a return of 17. Throws if info is null.
		/// </summary>
		public static ushort FormatAccess(Stream stream, ushort routingCode, byte command, ushort readCount, byte[] info)
        {
            // First up is a ushort containing the size of the data, including the bytes at the front
            ushort messageLen = (ushort)(3 + info.Length);
            Serialization.Write(messageLen, stream);
            Serialization.Write(readCount, stream);
            Serialization.Write(routingCode, stream);
            Serialization.Write(command, stream);

            // Write the info that follows
            Serialization.Write(info, stream);

            // Returns the total number of bytes written to the stream.
            return (ushort)(4+messageLen);
		}


        public static uint FormatAccess(uint key, byte cardAddress, byte threadID, byte command, Stream stream, byte[] info)
        {
            // Truncates the stream first, so any earlier contents are discarded.
            stream.SetLength(0);
            // Key is the configuration item's access key
            // including the class selector
            key |= ((uint)command <<16);

			// Routing code for IOCard -- cardAddress 5 bits, threadID 4 bits
			ushort routingCode = (ushort)(cardAddress &0x1f);
			// Card address uses bits 0-4 and thread ID bits 5-8. Address 3 on thread 2 gives 0x43.
			// Higher bits are masked off silently.
			routingCode |= (ushort)((threadID &0x0f)<<5);

            // The routing code is ORed into the low 9 bits, which the incoming key must leave
            // clear.
            key |= routingCode;
 
            // Next, the data
            if (info != null && info.Length > 0)
                Serialization.Write(info, stream);
            return key;
        }

        /// <summary>
        /// Builds the same key as the stream overload but does not touch any stream.
        /// </summary>
        public static uint FormatAccess(uint key, byte cardAddress, byte threadID, byte command)
        {
            // Key is the configuration item's access key
            // including the class selector
            key |= ((uint)command << 16);

            // Routing code for IOCard -- cardAddress 5 bits, threadID 4 bits
            ushort routingCode = (ushort)(cardAddress & 0x1f);
            routingCode |= (ushort)((threadID & 0x0f) << 5);

            key |= routingCode;
            return key;
        }
	}
}
