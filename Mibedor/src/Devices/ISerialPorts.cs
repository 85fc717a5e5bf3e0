using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Array of serial character ports.
    /// </summary>
    public interface ISerialPorts : IDeviceSection
    {
        /// <summary>
        /// Integer indexed list of port descriptors.
        /// </summary>
        /// <remarks>
        /// Port 0 real time telemetry.
        /// Port 1 user modbus slave access.
        /// Port 2 PanaView display link.
        /// Port (n+1)/2 Hybrid module (smart sensor) communication to remote instrument: master node number = (n+1)/2
        /// </remarks>
        [ObjectID(435)]
        TDeviceArray<ISerialPort> Array { get; }

    } //interface ISerialPorts

} //namespace Mibedor.Devices
