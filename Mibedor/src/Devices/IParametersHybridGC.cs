using System;
using Mibedor.Devices;

namespace Mibedor.Devices
{
    /// <summary>
    /// Additional GC parameter specification for Hybrid class.
    /// </summary>
    public interface IParametersHybridGC : IParametersHybrid
    {
        /// <summary>
        /// Allowed sequences text of which simple word block is selected at runtime.
        /// </summary>
        [ObjectID(749, DeviceContext.GasChromatograph)]
        string StdAnalysisSequenceText { get; set; }

        /// <summary>
        /// Allowed sequences text of which simple word block is selected at runtime.
        /// </summary>
        [ObjectID(750, DeviceContext.GasChromatograph)]
        string AuxAnalysisSequenceText { get; set; }

        /// <summary>
        /// Auxiliary data input initiation event.
        /// </summary>
        [ObjectID(751, DeviceContext.GasChromatograph)]
        IEventTrap AuxAnalysisSequenceEventID { get; set; }

    } //interface IParametersHybridGC

} //namespace Mibedor.Devices
