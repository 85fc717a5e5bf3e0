/*
 * A results section whose CreateReport builds a calibration result from two tables, baseItem and
 * cmpItem.
 */
namespace Mibedor.Devices
{
    public interface IHybridCalibrationResults : IAnalysisResults, IDeviceSection, IDeviceObject
    {
        ICalibrationResult CreateReport(IMoleComponentCalTable baseItem, IMoleComponentCalTable cmpItem);
    }
}
