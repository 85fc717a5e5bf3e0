/*
 * Hybrid parameters extending IParametersPD with an equation-of-state method, a plug ID and
 * network port address and usage.
 */
using System;
using Mibedor.ICE.Calculations.HCDP;

namespace Mibedor.ICE.Types.Interfaces
{
    internal interface IParametersHybrid : IParametersPD
    {
        edbMethod EOS_Method { get; set; }
        /// <summary>
        /// Numbered ObjectID attributes tag the stored members; EOS_Method carries none.
        /// </summary>
        [ObjectID(744)]
        UInt32 PlugID { get; set; }
        [ObjectID(747)]
        UInt16 NetPortAddress { get; set; }
        [ObjectID(748)]
        UInt16 NetPortUsage { get; set; }
    }
}
