/*
 * Adds the calibration item, CalInfo, behind an analysis result item.
 */
namespace Mibedor.Devices
{
	public interface IHybridXAnalysisResultItem : IAnalysisResultItem, IDeviceObject
	{
		IMoleComponentCalItem CalInfo { get; }
	}

}
