namespace Mibedor.Devices
{
    /// <summary>
    /// Configuration of section to compute hydrocarbon dew point.
    /// </summary>
    public interface IParametersHCDP : IDeviceSection
    {
        /// <summary>
        /// This method uses a peng-robinson or srk equation.
        /// </summary>
        [ObjectID(285)]
        Calculations.HCDP.edbMethod HCDPMethod { get; set; }

        /// <summary>
        /// For finding a component based on an equation of state.
        /// </summary>
        [ObjectID(284)]
        float HCDPPress { get; set; }

        /// <summary>
        /// Equation of state components for both gases in mix and components within a specfic gas.
        /// </summary>
        TDeviceArray<IEquationOfState> EOSConsts { get; }
    } //interface IParametersHCDP

} //namespace Mibedor.Devices
