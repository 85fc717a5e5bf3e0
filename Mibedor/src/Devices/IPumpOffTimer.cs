namespace Mibedor.Devices
{
    /// <summary>
    /// Pump off trigger for dry gas ultrafast analyzers.
    /// </summary>
    /// <remarks>
    /// MPC, D4, Pack only.
    /// </remarks>
    public interface IPumpOffTimer : IDeviceObject
    {
        /// <summary>
        /// Variable addressable that activates pump off timer.
        /// </summary>
        [ObjectID(0)]
        IVariableAttribute Va { get; set; }

        /// <summary>
        /// If Mode is greater than reference, then under the conditions of greater than or equal to or less than or equal to...
        /// but not within a configured tolerance when interlocked the device is disabled.
        /// </summary>
        [ObjectID(134)]
        edbAlarmSenseMode Mode { get; set; }

        /// <summary>
        /// Output channel affected by pump off timer.
        /// </summary>
        [ObjectID(138)]
        [CrossReference(SectionCode.Setup_Discrete_Output)]
        uint DiscreteOutput { get; set; }

        /// <summary>
        /// Reference value to the Mode setting.
        /// </summary>
        [ObjectID(135)]
        float Setpoint { get; set; }

        /// <summary>
        /// K = Constant of Timeout Estimator.
        /// </summary>
        [ObjectID(591)]
        float Constant_K { get; set; }

        /// <summary>
        /// a = Timeout Estimator a-coefficient.
        /// </summary>
        [ObjectID(592)]
        float Coeff_a { get; set; }

        /// <summary>
        /// b = Timeout Estimator b-coefficient.
        /// </summary>
        [ObjectID(593)]
        float Coeff_b { get; set; }

        /// <summary>
        /// c = Timeout Estimator c-coefficient.
        /// </summary>
        [ObjectID(594)]
        float Coeff_c { get; set; }
    } //interface IPumpOffTimer

} //namespace Mibedor.Devices
