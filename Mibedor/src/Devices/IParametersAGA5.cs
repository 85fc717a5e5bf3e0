using static Mibedor.Devices.Calculations.AGA5;

namespace Mibedor.Devices
{
    /// <summary>
    /// Implementation of AGA 5 base parameters.
    /// </summary>
    public interface IParametersAGA5 : IDeviceSection
    {
        /// <summary>
        /// Standard temperature.
        /// </summary>
        /// <remarks>
        /// Equal to base temperature by default.
        /// </remarks>
        [ObjectID(269)]
        float StandardTemperature { get; set; }

        /// <summary>
        /// Calulations &amp; standard temperature.
        /// </summary>
        [ObjectID(270)]
        float BaseTemperature { get; set; }

        /// <summary>
        /// Calulations &amp; standard pressure.
        /// </summary>
        [ObjectID(271)]
        float BasePressure { get; set; }

        /// <summary>
        /// Compressibility factor for air at base conditions (often P=14.696 psig, T=16.667°C (520°R) is used).
        /// </summary>
        float ZAirAtPbTb { get; set; }

        /// <summary>
        /// Ideal molar volume (m³/mol) or (ft³/mol) at base pressure and temperature (Pb, Tb).
        /// </summary>
        /// <remarks>
        /// Ideal molar volume at Base conditions is used instead of standard conditions.
        /// </remarks>
        float IdealMolarVolAtPbTb { get; set; }

        /// <summary>
        /// In units of kJ/kmol.
        /// </summary>
        float DeltaHforLiquidWater { get; set; }

        /// <summary>
        /// In units of kJ/kmol.
        /// </summary>
        float HeatOfVaporizationOfWater { get; set; }

        /// <summary>
        /// Calculation base conditions: temperature and pressure; meter or standards.
        /// </summary>
        [ObjectID(272)]
        edbCalcBase BaseCalc { get; set; }

        /// <summary>
        /// Molar % of components H2, CO2 and H2S or indexed 0 to 2.
        /// </summary>
        [ObjectID(274)]
        DTSingles ComponentSplits { get; }

    } //interface IParametersAGA5
} //namespace Mibedor.Devices
