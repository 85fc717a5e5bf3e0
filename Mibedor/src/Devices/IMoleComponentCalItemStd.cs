namespace Mibedor.Devices
{
    /// <summary>
    /// Standard converter specific implementation for calibration item (2251 and PgC).
    /// </summary>
    public interface IMoleComponentCalItemStd : IMoleComponentCalItem
    {
        /// <summary>
        /// Low concentration cut-off... corresponds to IMolePercentBias in firmware interface.
        /// </summary>
        [ObjectID(124)] float Cutoff { get; set; }

    } //interface IMoleComponentCalItemStd

} //namespace Mibedor.Devices
