/*
 * Analysis result tied to a byte slot ID that reports whether it has a chromatogram and its actual
 * ticks.
 */
using System;
using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.Types.Interfaces
{
    internal interface IHybridAnalysisResult : IAnalysisResult, IDeviceObject
    {
        /// <summary>
        /// Builds an item for a sensor class and ID from a calibration item.
        /// </summary>
        IAnalysisResultItem CreateCompatible(edbSensorClass sCls, Int32 sensorID, IMoleComponentCalItem iCalItem);
        byte SlotID { get; }
        Boolean HasChromatogram { get; }
        DTAnalysisTicks ActualTicks { get; }
    }
}
