namespace Mibedor.Devices
{
    /// <summary>
    /// Addition Modbus control via SSM (smart sensors).
    /// </summary>
    /// <remarks>
    /// Data type has no meaning in some SendCommand forms (because data types of protocol and device are uncorrelated)
    /// </remarks>
    public interface IModbusControlX : IModbusControl
    {
        /// <summary>
        /// Access port ID.
        /// </summary>
        [ObjectID(419)]
        int PortID { get; set; }
    } //interface IModbusControlX

} //namespace Mibedor.Devices
