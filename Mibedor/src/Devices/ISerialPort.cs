namespace Mibedor.Devices
{
    /// <summary>
    /// Serial port configuration.
    /// </summary>
    public interface ISerialPort : IDeviceObject
    {
        /// <summary>
        /// Descriptive name for the port.
        /// </summary>
        [ObjectID(436)] string Name { get; set; }

        /// <summary>
        /// Port speed in bits per second.
        /// </summary>
        [ObjectID(437)] uint BaudRate { get; set; }

        /// <summary>
        /// Enable for identification communications.
        /// </summary>
        [ObjectID(438)] bool IsEnabled { get; set; }

        /// <summary>
        /// Port is a mutually exclusive ASCII port selection.
        /// </summary>
        [ObjectID(439)]  bool IsAscii { get; set; }

        /// <summary>
        /// Port is a mutually exclusive Modbus®-RTU port selection.
        /// </summary>
        [ObjectID(440)] bool IsRTU { get; set; }

        /// <summary>
        /// Enable master transmitter when this port is analyzer User Access Port.
        /// </summary>
        [ObjectID(458)] bool IsAppMasterTx { get; set; }

        /// <summary>
        /// Configure master receiver when this port is analyzer User Access Port.
        /// </summary>
        [ObjectID(459)] bool IsAppMasterRx { get; set; }

        /// <summary>
        /// Run the remote display protocol on this port.
        /// </summary>
        bool IsRemoteDisplay { get; set; }

        /// <summary>
        /// Character parity and stop bit configuration.
        /// </summary>
        [ObjectID(895)] edbParityType Parity { get; set; }

        /// <summary>
        /// Create two stop bits.
        /// </summary>
        [ObjectID(760)] bool StopBits2 { get; set; }

        /// <summary>
        /// Enable galvanic iso for 2251 only.
        /// </summary>
        bool IsSim2251 { get; set; }

        /// <summary>
        /// Modbus slave address.
        /// </summary>
        [ObjectID(212)] ushort SlaveAddress { get; set; }
    } //interface ISerialPort

} //namespace Mibedor.Devices
