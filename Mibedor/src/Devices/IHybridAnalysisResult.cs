/*
 * Extends an analysis result with a slot ID, a chromatogram flag, an ActualSeconds count and a
 * factory for compatible result items.
 */
using System;

namespace Mibedor.Devices
{
    public interface IHybridAnalysisResult : IAnalysisResult, IDeviceObject
    {
        IAnalysisResultItem CreateCompatible(edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem);
        
        byte SlotID { get; }
        bool HasChromatogram { get; }
        UInt32 ActualSeconds { get; }
    }
 }
