using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    ///  Calibration item specific to TCD PGC devices.
    /// </summary>
    public interface IMoleComponentCalItemTCD : IMoleComponentCalItem
    {
        #region IMoleComponentCalItemTCD

        /// <summary>
        /// Get-only wrapper; change the method through the returned DTEnum rather than replacing
        /// it.
        /// </summary>
        [ObjectID(130)] DTEnum<edbAnalyticalMethod> AnalysisMethod { get; }

        [ObjectID(132)] DTEnum<edbBaselineMethod> BaselineRemovalMethod { get; }

        /// <summary>
        /// The low concentration below which custom curvature is applied.
        /// </summary>
        [ObjectID(124)] int Cutoff { get; set; }

        /// <summary>
        /// Text form of the retention time; RetentionTicks carries the numeric tick value.
        /// </summary>
        [ObjectID(125)] string RetentionTime { get; set; }

        [ObjectID(126)] string RetentionTimeDeviation { get; set; }

        [ObjectID(131)] DTEnum<edbRetentionTimeUpdate> RetentionTimeUpdateMethod { get; }

        /// <summary>
        /// Tick count matching RetentionTime; the two must be kept consistent.
        /// </summary>
        ushort RetentionTicks { get; set; }

        ushort RetentionTicksDeviation { get; set; }

        /// <summary>
        /// Byte index, so at most 256 pivot entries can be referenced.
        /// </summary>
        byte PseudoPivotIndex { get; set; }

        #endregion
    } //interface IMoleComponentCalItemTCD

} //namespace Mibedor.Devices
