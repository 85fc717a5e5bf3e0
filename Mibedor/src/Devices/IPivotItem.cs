using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Common implementation for components and properties.
    /// </summary>
    public interface IPivotItem : IDeviceObject
    {
        /// <summary>
        /// Suggested component name.
        /// </summary>
        [ObjectID(21)]
        string Name { get; set; }

        /// <summary>
        /// Suggested full length name displayed in local environment.
        /// </summary>
        [ObjectID(22)]
        string Description { get; set; }

        /// <summary>
        /// Global ID of component.
        /// </summary>
        [ObjectID(267)]
        edbGlobalComponentID CmpID { get; set; }

        /// <summary>
        /// Converter pivot calibration table for local storage.
        /// </summary>
        /// <remarks>
        /// Value between 0 and 16 inclusive.
        /// </remarks>
        [ObjectID(209)]
        edbPivotCalTableType CalibrationTable { get; set; }

    } //interface IPivotItem

} //namespace Mibedor.Devices
