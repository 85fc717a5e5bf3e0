/*
 * Adds an Initialize method, a sensor selection and a state, plus three pairs of sensor value and
 * tick count, at zero, start and end, tagged 356 to 361 in declaration order.
 */
using System;

namespace Mibedor.Devices
{
	public interface IHybridXAnalysisResultItemPD : IHybridXAnalysisResultItem, IAnalysisResultItem, IDeviceObject
	{
		void Initialize();
		edbSensorSelection SelectedSensor { get; set; }
		edbItemsStatePD State { get; set; }

		[ObjectID(356)]
		float SensorValueAtZero { get; set; }
		[ObjectID(357)]
		UInt32 TicksAtZero { get; set; }
		[ObjectID(358)]
		float SensorValueAtStart { get; set; }
		[ObjectID(359)]
		UInt32 TicksAtStart { get; set; }
		[ObjectID(360)]
		float SensorValueAtEnd { get; set; }
		[ObjectID(361)]
		UInt32 TicksAtEnd { get; set; }
	}
}
