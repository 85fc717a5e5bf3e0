using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Configuration section for diagrammed logic and function block converters.
    /// </summary>
    public interface ILogicDiagrams : IDeviceSection
    {
        /// <summary>
        /// Logic and Function block diagrams.
        /// </summary>
        DTArray<ILogicDiagram> Array { get; }

        /// <summary>
        /// List of each gate within nested diagrams.
        /// </summary>
        DTArray<ILogicGate> Gates { get; }

        /// <summary>
        /// Gets the gate diagrams for UI elements.
        /// </summary>
        /// <value>
        /// The gate diagrams for UI elements.
        /// </value>
        List<ILogicDiagram> UIElementDiagrams { get; }

        /// <summary>
        /// Create a new logic diagram for this section.
        /// </summary>
        /// <returns>A new instance of ILogicdiagrams.</returns>
        ILogicDiagram CreateDiagram();

        /// <summary>
        /// Delete the specified diagram from this section.
        /// </summary>
        /// <param name="diagram"></param>
        void DeletDiagram(ILogicDiagram diagram);

        /// <summary>
        /// Create a new logic gate.
        /// </summary>
        /// <param name="lType">Logic type code.</param>
        /// <returns>A new instance of ILogicGate</returns>
        ILogicGate CreateGate(edbLogicType lType);

        /// <summary>
        /// Search for gate that provides specified logic type output.
        /// </summary>
        /// <param name="lTpye">Output type to search for.</param>
        /// <param name="dgm">Diagram where search item resides.</param>
        /// <returns>Logic gate or null pointer; nnull is returned when no matching gate exists.</returns>
        ILogicGate FindGate(edbLogicType lTpye, out ILogicDiagram dgm);

        /// <summary>
        /// Precommit and confirmation preprocessing.
        /// </summary>
        /// <remarks>
        /// Called by UI after execution of Confirm or Validate command.
        /// </remarks>
        void PreprocessOnCommit();

    } //interface ILogicDiagrams

} //namespace Mibedor.Devices
