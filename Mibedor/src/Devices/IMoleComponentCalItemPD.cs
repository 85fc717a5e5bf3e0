namespace Mibedor.Devices
{
    /// <summary>
    /// PD specific implementation for calibration item.
    /// </summary>
    public interface IMoleComponentCalItemPD : IMoleComponentCalItem
    {
        #region IMoleComponentCalItemPD

        /// <summary>
        /// The low concentration below which custom curvature is applied.
        /// </summary>
        [ObjectID(124)] float LowCutoff { get; set; }

        /// <summary>
        /// Curvature support.
        /// </summary>
        /// <remarks>
        /// References to first three indices: first: a1 second: a2 third:
        /// </remarks>
        float[] Coefficients { get; set; }

        /// <summary>
        /// Sensor used for analysis on this component.
        /// </summary>
        [ObjectID(374)] edbSensorSelection Sensor { get; set; }

        #endregion

    } //interface IMoleComponentCalItemPD

} //namespace Mibedor.Devices
