using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Control command via Modbus MSX.
    /// </summary>
    public interface IModbusControl : IDeviceObject
    {
        /// <summary>
        /// Connection unit name.
        /// </summary>
        [ObjectID(443)]
        string Name { get; set; }

        /// <summary>
        /// Mode: RTU or ASCII.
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
        ushort FirstRegister { get; set; }

        /// <summary>
        /// Output data type.
        /// </summary>
        /// <remarks>
        /// Always consistent with the variable type.
        /// </remarks>
        [ObjectID(451)]
        edbDataTypeCode TargetDataType { get; set; }

        /// <summary>
        /// Data addressable variable.
        /// </summary>
        [ObjectID(0)]
        IVariableAttribute Va { get; set; }

        /// <summary>
        /// Event ID to qualify Master Reads.
        /// </summary>
        [ObjectID(185)]
        DeviceEvents.TrapOnly[] WaitFor { get; set; }

    } //interface IModbusControl

} //namespace Mibedor.Devices
