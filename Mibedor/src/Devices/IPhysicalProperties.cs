using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Collection of addressable constants.
    /// </summary>
    /// <remarks>
    /// Simulation of engineering constant section to floating data.
    /// </remarks>
    public interface IPhysicalProperties : IDeviceSection
    {
        /// <summary>
        /// Array of solution to curve fits.
        /// </summary>
        /// <remarks>
        /// PROPS section and calibration table fits are simulated as 4-8 element floating register arrays.
        /// </remarks>
        TDeviceArray<IPhysicalProperty> Properties { get; }

    } //interface IPhysicalProperties

} //namespace Mibedor.Devices
