using System;
using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Additional GC settings for Pulsed Discharge converters.
    /// </summary>
    public interface IParametersPD : IDeviceSection
    {
        /// <summary>
        /// Shortest tapetime without a re-initialization error in telemetry data.
        /// </summary>
        [ObjectID(197, DeviceContext.H2S)] string LongTapeRunTime { get; set; }

        /// <summary>
        /// Shortest valid measured tempe.
        /// </summary>
        [ObjectID(198, DeviceContext.H2S)] string MinAnalysisTime { get; set; }

        /// <summary>
        /// Limit point to detect an inosoft.
        /// </summary>
        [ObjectID(203, DeviceContext.H2S)] string MaxAnalysisTime { get; set; }

        /// <summary>
        /// Standard duration of baseline segment.
        /// </summary>
        [ObjectID(200, DeviceContext.H2S)] int StdTapeLength { get; set; }

        /// <summary>
        /// Delta mV over 1 second time for a valid tape start.
        /// </summary>
        [ObjectID(201, DeviceContext.H2S)] float DeltaStart { get; set; }

        /// <summary>
        /// Minimum mV for a tape run.
        /// </summary>
        [ObjectID(365, DeviceContext.H2S)] float MinMvForTape { get; set; }

        /// <summary>
        /// Flushing before re-initialization.
        /// </summary>
        [ObjectID(494, DeviceContext.H2S)] bool InhibitStreamReset { get; set; }

        /// <summary>
        /// Preloading of calibration gain from previous table
        /// </summary>
        [ObjectID(502, DeviceContext.H2S)] bool SyncCalTableGain { get; set; }

    } //interface IParametersPD

} //namespace Mibedor.Devices
