/*
 * Gas-chromatograph parameters adding read-only standard and auxiliary analysis sequences as
 * DTBytes.
 */
using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.Types.Interfaces
{
    internal interface IParametersHybridGC : IParametersHybrid
    {
        [ObjectID(749, DeviceContext.GasChromatograph)]
        DTBytes StdAnalysisSequence { get; }
        [ObjectID(750, DeviceContext.GasChromatograph)]
        DTBytes AuxAnalysisSequence { get; }
        /// <summary>
        /// The only settable member here, a byte event ID for the auxiliary sequence; all three
        /// members use the GasChromatograph context.
        /// </summary>
        [ObjectID(751, DeviceContext.GasChromatograph)]
        byte AuxAnalysisSequenceEventID { get; set; }
    }
}
