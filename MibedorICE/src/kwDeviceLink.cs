/*
 * Declares the device link contract. It covers class, name, version and hardware identity, packet
 * ID and size limits, and framing of read and write requests in a MemoryStream for an address, key
 * and count. It also covers checking returned read data, comparing links, and compressing or
 * decompressing buffers. Two delegates carry received sample events and analysis report results.
 */
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;



namespace Mibedor.ICE {
    internal interface IDeviceLink {
        DeviceClass Class { get; }
        string TextFromSource { get; }
        string Name { get; }
        int Major { get; }
        int Minor { get; }
        int Debug { get; }
        byte PacketID { get; }
        string HardwareVersion { get; }
        ushort MaxPacketSize { get; }
        int OverheadSize { get; }

        void InitializeForRead(MemoryStream stream, byte address, uint key, ushort count);
        /// <summary>
        /// Takes the same address, key and count arguments as InitializeForRead.
        /// </summary>
        bool VerifyReadData(MemoryStream stream, byte address, uint key, ushort count);
        void InitializeForWrite(MemoryStream stream, byte address, uint key, ushort count, bool isCompressed);
        int Compare(IDeviceLink iLink);
        bool HasCompressedData(MemoryStream stream);
        ushort Compress(byte[] buffer, ushort incount, out ushort outcount);
        ushort Decompress(byte[] buffer, ushort incount);
    }


    internal delegate void OnRecieveSamples(SampleEventType eventType, object asyncObject);
    internal delegate void OnRecieveAnalysisReportInfo(Types.Interfaces.IAnalysisResults results);
}
