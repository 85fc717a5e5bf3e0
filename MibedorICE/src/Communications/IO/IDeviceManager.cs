/*
 * Declares the device connection contract: Settings configure it, Open and Close control it, and
 * Write and Read move data between the device and a caller's Stream, each returning an int.
 * IDisposable means callers dispose it.
 */
using System;
using System.IO;

namespace Mibedor.ICE.Communications.IO {
    public interface IDeviceManager : IDisposable {
        DeviceManagerType DType { get; }
        int BytesToRead { get; }
        bool IsOpen { get; }
        bool IsActive { get; }
        string Settings { get; set; }
        void Open();
        void Close();
        void FlushInput();
        int Write(Stream stream);
        int Read(Stream stream);
        int Read(Stream stream, int count);
    }
}
