namespace Mibedor.Devices
{
    /// <summary>
    /// Client read poll for smart sensor (hybrid) device.
    /// </summary>
    public interface IModbusReadHybrid : IModbusRead
    {
        #region IReadRegistersX

        /// <summary>
        /// Order of polled 16-bit words within buffer.
        /// </summary>
        /// <remarks>
        /// Unused in 2251.
        /// </remarks>
        [ObjectID(709)]
        bool ReverseRegisters { get; set; }

        #endregion
    }
} //namespace Mibedor.Devices
