using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Modbus Master read poll.
    /// </summary>
    /// <remarks>
    /// Not supported in 2251.
    /// </remarks>
    public interface IModbusRead : IDeviceObject
    {
        #region IReadRegisters

        /// <summary>
        /// Connection unit name.
        /// </summary>
        [ObjectID(443)]
        string Name { get; set; }

        /// <summary>
        /// Mode, RTU or ASCII.
        /// </summary>
        [ObjectID(213)]
        edbProtocolType Protocol { get; set; }

        /// <summary>
        /// Unit address.
        /// </summary>
        [ObjectID(444)]
        byte Address { get; set; }

        /// <summary>
        /// Index of the first lead loaded into telemetry buffer.
        /// </summary>
        /// <remarks>
        /// Caution: Device odd-word alignment must be observed by application.
        /// </remarks>
        [ObjectID(445)]
        int FirstRegister { get; set; }

        /// <summary>
        /// Number of leads loaded from this poll into telementry buffer.
        /// </summary>
        [ObjectID(446)]
        int CountRegisters { get; set; }

        /// <summary>
        /// Reset value of Count field to current registry list size.
        /// </summary>
        void Renumber();

        /// <summary>
        /// Get or set first table index for help in telemetry compiling.
        /// </summary>
        /// <value>Range 0 to 64K-1.</value>
        int FirstTableIndex { get; set; }

        #endregion

        /// <summary>
        /// Disc events that trigger poll service.
        /// </summary>
        [ObjectID(185)]
        TDeviceArray<DeviceEvents.TrapAndRuncount> WaitFor { get; }

        /// <summary>
        /// Variables addressable in the last poll.
        /// </summary>
        [ObjectID(447)]
        List<IRegisterAlias> Array { get; }

    } //interface IModbusRead

} //namespace Mibedor.Devices
