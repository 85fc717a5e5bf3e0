using System;
using System.IO;

namespace Mibedor.Devices.Communications
{
    #region PortManager Interface

    /// <summary>
    /// Delegate for when the Open method fails during a poll or instrument access
    /// </summary>
    public delegate void InvalidPortException();

    /// <summary>
    /// Interface for the port manager class
    /// The port manager controls and manages all communications
    /// </summary>
    public interface IPortManager : IDisposable
    {
        /// <summary>
        /// Sets or gets the break state of the port.
        /// </summary>
        bool BreakState { get;set; }

        /// <summary>
        /// Gets the port type. 
        /// </summary>
        PortManagerType DType { get; }

        /// <summary>
        /// The settings of the port type that is active.
        /// </summary>
        string Settings { get; set; }

        /// <summary>
        /// Opens the port with the current settings.
        /// </summary>
        void Open();

        /// <summary>
        /// Closes the port connection.
        /// </summary>
        void Close();

        /// <summary>
        /// Clears buffers.
        /// </summary>
        void FlushInput();

        /// <summary>
        /// True if port is open
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Used by the Port Thread to see if resources are being used.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Writes the stream to the port.
        /// </summary>
        int Write(Stream stream);

        /// <summary>
        /// Reads from the port into the stream
        /// </summary>
        int Read( Stream stream);

        /// <summary>
        /// Reads the specified number of bytes from the port.
        /// </summary>
        int Read( Stream stream, int count);

        /// <summary>
        /// Gets the number of characters in buffer
        /// </summary>
        int BytesToRead { get; }
    }

    #endregion
}
