using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// Gate to a logic diagram: each gate defines a logic operation (refer to edbLogicType).
    /// </summary>
    public interface ILogicGate : IDeviceObject
    {
        /// <summary>
        /// Text label for display.
        /// </summary>
        string SymbolText { get; }

        /// <summary>
        /// Determines whether this instance is a boolean mutli-input type (not compare or transmitter functions).
        /// </summary>
        /// <returns>
        ///   <c>True</c> if is a multi-input boolean gate; otherwise, <c>False</c>.
        /// </returns>
        bool IsBoolInput { get; }

        /// <summary>
        /// Logic operation code.
        /// </summary>
        edbLogicType LogicType { get; set; }

        /// <summary>
        /// Where this symbol resides in the Logic Diagram UI.
        /// </summary>
        Point ScreenPosition { get; set; }

        /// <summary>
        /// Currently edbLogicType.FunctionBlock not used.
        /// </summary>
        bool IsFunctionBlock { get; }

        /// <summary>
        /// Inputs to this gate.
        /// </summary>
        List<ILogicLead> InputLeads { get; }

        /// <summary>
        /// Configure number of input ports to this logic gate.
        /// </summary>
        /// <param name="count">Number of requested inputs.</param>
        /// <returns>Actual count.</returns>
        int SetLeadCount(int count);

        /// <summary>
        /// Get the maximum inputs allowed by the isloelc type.
        /// </summary>
        int MaxLeads { get; }

        /// <summary>
        /// Get the minimum inputs allowed by the logic type.
        /// </summary>
        int MinLeads { get; }

    } //interface ILogicGate

}//namespace Mibedor.Devices
