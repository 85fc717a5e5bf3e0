using System.Linq;
using Mibedor.Devices;

namespace Mibedor.Devices
{
    /// <summary>
    /// Properties of the smart sensor (hybrid supervisory) common to all analyzer classes.
    /// </summary>
    /// <remarks>
    /// Supporting information for calculation managed in configuration, separate from calibration.
    /// </remarks>
    public interface IParametersHybrid : IParametersPD
    {
        /// <summary>
        /// Hour of day when daily totals for sensor resets.
        /// </summary>
        byte RolloverHour { get; set; }

        /// <summary>
        /// Day of week when weekly totals for sensor resets.
        /// </summary>
        byte RolloverDOW { get; set; }

        /// <summary>
        /// Day of date when monthly totals for sensor resets.
        /// </summary>
        byte RolloverDOM { get; set; }

        /// <summary>
        /// This method uses a peng-robinson or srk equation.
        /// </summary>
        Calculations.HCDP.edbMethod EOS_Method { get; set; }

        /// <summary>
        /// User assigned ID when multiple G2020 are linked via Ethernet.
        /// </summary>
        [ObjectID(744)]
        uint PlugID { get; set; }

        /// <summary>
        /// Network port (Unicast id).
        /// </summary>
        [ObjectID(747)]
        ushort NetPortAddress { get; set; }

        /// <summary>
        /// Network port (Unicast usage).
        /// </summary>
        [ObjectID(748)]
        ushort NetPortUsage { get; set; }

    } //interface IParametersHybrid

} //namespace Mibedor.Devices
