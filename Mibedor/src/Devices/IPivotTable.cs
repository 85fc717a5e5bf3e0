namespace Mibedor.Devices
{
    /// <summary>
    /// Master component list, properties for each analysis stream are subset of entries in this list.
    /// </summary>
    public interface IPivotTable : IDeviceSection
    {
        /// <summary>
        /// Collection of the device master component index list.
        /// </summary>
        [ObjectID(223)]
        TDeviceArray<IPivotItem> Properties { get; }

    } //interface IPivotTable

} //namespace Mibedor.Devices
