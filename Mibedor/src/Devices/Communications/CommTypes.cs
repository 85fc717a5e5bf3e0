/*
 * Defines the callback signatures, response and progress codes, and link description used by
 * asynchronous device communication. A read or write reports back through a delegate that carries
 * a CommResponseCode, the data stream or a CommStreamInfo list, and the caller's async object.
 * IDeviceCommLink describes a connected device and prepares and checks the streams for reads and
 * writes, including compressed data.
 */
using System.IO;

namespace Mibedor.Devices.Communications
{
    public enum CommIOTaskType { ClassDiscovery = 0, SampleRead, Read, Write }

    public delegate void CommOnCompleteJob(CommResponseCode code, CommStreamInfo[] list, object asyncObj);
    public delegate void CommOnDeviceFound(IDeviceCommLink iLink);
    public delegate void CommOnProgressUpdate(CommProgressType typ, int value, string message);
    public delegate void CommOnReceiveData(CommResponseCode code, Stream stream, object asyncObj);
    public delegate void CommOnReceiveSharedData(object asyncObject);
    public delegate void CommOnRecieveAnalysisReportInfo(IAnalysisResults results);
    public delegate void CommOnSampleQuery(object asyncObj);
    public delegate void CommOnSamplesReceived(CommResponseCode code, Stream stream, uint key, object asyncObj);

    public enum CommProgressType { Opened = 0, Closed, Initialize, Update, Clear, Idle, Transmit, Receive, Message }

    /// <summary>
    /// Unknown is 0 and Success is 1, so a default response code does not indicate success.
    /// </summary>
    public enum CommResponseCode
    {
        Unknown = 0, Success, NoResponse, ErrorFunction, InvalidObject, InvalidPort, CheckSumError, FramingError, ParityError
    }

    /// <summary>
    /// Because this is a struct, copying one copies its fields. The Stream and Link fields are
    /// references, so both copies share the same objects.
    /// </summary>
    public struct CommStreamInfo
    {
        public IDeviceCommLink Link;
        public uint Code;
        public Stream Stream;
        public int DataItem;
    }

    /// <summary>
    /// InitializeForRead prepares a request stream and VerifyReadData checks the returned stream
    /// against the same address, key and count. InitializeForWrite also takes a flag saying whether
    /// the data is compressed.
    /// </summary>
    public interface IDeviceCommLink
    {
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
        void InitializeForRead(Stream stream, byte address, uint key, ushort count);
        bool VerifyReadData(Stream stream, byte address, uint key, ushort count);
        void InitializeForWrite(Stream stream, byte address, uint key, ushort count, bool isCompressed);
        int Compare(IDeviceCommLink iLink);
        bool HasCompressedData(Stream stream);
        ushort Compress(byte[] buffer, ushort incount, out ushort outcount);
        ushort Decompress(byte[] buffer, ushort incount);
    }
}
