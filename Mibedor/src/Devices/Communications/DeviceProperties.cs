namespace Mibedor.Devices.Communications
{
    #region Channel Interface
    /// <summary>
    /// Interconnect type
    /// </summary>
    public enum PortType { Hardware, BlueTooth, USB, Ethernet, Other }
    /// <summary>
    /// Enumeration for the possible error codes returned from the communications interface
    /// </summary>
    public enum CommPortError { None = 0, InvalidPort, InvalidParameter, PortError, InvalidObject }
    /// <summary>
    /// Unassigned comes last, for a port manager that has no type set.
    /// </summary>
    public enum PortManagerType { Serial, BlueTooth, Network, SerialUSB, Unassigned }

    #endregion
}

namespace Mibedor.Devices.Hardware.ClassC
{
    #region ADC Product

    /// <summary>
    /// The status codes used for the 32 bit ADC Filter class
    /// </summary>
    public enum FilterType { None, Box, Pyramid, Invalid }

    #endregion
}
