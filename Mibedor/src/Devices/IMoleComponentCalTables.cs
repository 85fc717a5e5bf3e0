namespace Mibedor.Devices
{
    /// <summary>
    /// Calibration tables common to all devices and splits.
    /// </summary>
    public interface IMoleComponentCalTables : IDeviceSection
    {
        #region IMoleComponentCalTables

        /// <summary>
        /// Child configurations: one child section for each stream.
        /// </summary>
        TDeviceArray<IMoleComponentCalTable> Tables { get; }

        #endregion

        /// <summary>
        /// Create a compatible object for this interface.
        /// </summary>
        /// <param name="iObj">Other implementation of this interface with possible different concrete class.</param>
        /// <returns>A new instance of interface.</returns>
        IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj);
    } //interface IMoleComponentCalTables

} //namespace Mibedor.Devices
