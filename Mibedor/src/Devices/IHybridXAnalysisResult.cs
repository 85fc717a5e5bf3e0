/*
 * Extends a hybrid result with a unique ID, first and last blackbox indexes, a sensor count and a
 * method that generates an AnalysisReportGroup.
 */
using System;

namespace Mibedor.Devices
{
	public interface IHybridXAnalysisResult : IHybridAnalysisResult, IAnalysisResult, IDeviceObject
	{
		UInt32 UniqueID { get; }
		UInt32 FirstBlackboxIndex { get; }
		UInt32 LastBlackboxIndex { get; }
		UInt32 SensorCount { get; }

		AnalysisReportGroup GenerateReport();
	}

}
