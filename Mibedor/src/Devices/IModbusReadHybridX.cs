namespace Mibedor.Devices
{
    /// <summary>
    /// Client read poll for smart sensor (hybrid) device.
    /// </summary>
    public interface IModbusReadHybridX : IModbusReadHybrid, IModbusRead
    {

        /// <summary>
        /// Access port ID.
        /// </summary>
        [ObjectID(419)]
        int PortID { get; set; }

    } //interface IModbusReadHybridX
} //namespace Mibedor.Devices
