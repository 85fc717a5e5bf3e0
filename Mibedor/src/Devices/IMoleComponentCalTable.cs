using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Calibration common table implementation. Shared by all devices and splits.
    /// </summary>
    public interface IMoleComponentCalTable : IDeviceObject
    {
        #region IMoleComponentCalTable

        /// <summary>
        /// Normalization option.
        /// </summary>
        /// <remarks>
        /// ON - Normalize, OFF - do not normalize.
        /// </remarks>
        [ObjectID(195)]
        edbStandardDiscreteState Normalize { get; set; }

        /// <summary>
        /// upper limit of take keep in storage.
        /// </summary>
        ushort AnalysisTicks { get; set; }

        /// <summary>
        /// upper limit of take keep in storage.
        /// </summary>
        [ObjectID(193)]
        string AnalysisTime { get; set; }

        /// <summary>
        /// Component spits indexed sequentially by split index.
        /// </summary>
        [ObjectID(231)]
        TDeviceArray<IMoleComponentCalItem> Array { get; }

        #endregion

    } //interface IMoleComponentCalTable
} //namespace Mibedor.Devices
