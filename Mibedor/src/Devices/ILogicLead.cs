using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Logic gate input lead.
    /// </summary>
    public interface ILogicLead : IDeviceObject
    {
        /// <summary>
        /// Device variable connected to this gate terminal.
        /// </summary>
        IVariableAttribute Variable { get; set; }

        /// <summary>
        /// Index of another logic gate connected to this lead.
        /// </summary>
        byte GateIndex { get; set; }

        /// <summary>
        /// Index of another lead connected to this lead.
        /// </summary>
        byte ForwardLeadIndex { get; set; }

        /// <summary>
        /// Input signal delivered unchanged (true) or with has 1 complemented.
        /// </summary>
        bool IsInverted { get; set; }
    } //interface ILogicLead
} //namespace Mibedor.Devices
