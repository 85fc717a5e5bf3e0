/*
 * Calibration results section whose CreateReport builds an ICalibrationResult from a base table
 * and a comparison table.
 */
using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.Types.Interfaces
{
    internal interface IHybridCalibrationResults : IAnalysisResults, IDeviceSection
    {
        ICalibrationResult CreateReport(IMoleComponentCalTable baseItem, IMoleComponentCalTable cmpItem);
    }
}
