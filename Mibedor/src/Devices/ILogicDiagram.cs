using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// Logic diagram: common form to logic or function block converters.
    /// </summary>
    public interface ILogicDiagram : IDeviceObject
    {
        /// <summary>
        /// Name of configuration diagram.
        /// </summary>
        new string Name { get; set; }

        /// <summary>
        /// Logic execution condition.
        /// </summary>
        DeviceEvents.TrapAndInterval WaitFor { get; set; }

        /// <summary>
        /// Add gate to diagram.
        /// </summary>
        /// <param name="gate">Logic gate to be added to diagram.</param>
        void Add(ILogicGate gate);

        /// <summary>
        /// Remove gate to diagram.
        /// </summary>
        /// <param name="gate">Logic gate to be remove from diagram.</param>
        void Remove(ILogicGate gate);

        /// <summary>
        /// Maximum screen coordinates for diagram designer.
        /// </summary>
        ushort ScreenHeight { get; set; }

        /// <summary>
        /// Receiver control codes.
        /// </summary>
        ulong Controls { get; set; }

        /// <summary>
        /// Access to array of gates, efficient for gate search and processing.
        /// </summary>
        List<ILogicGate> Array { get; }

        /// <summary>
        /// Rearrange array of gates in order of precedence.
        /// </summary>
        void SortGates();

        /// <summary>
        /// Index of the first gate in diagram array.
        /// </summary>
        byte FirstGateIndex { get; }

    } //interface ILogicDiagram

} //namespace Mibedor.Devices
