/*
 * Groups the timed events of one sensor, with the sensor index and event array tagged as ObjectIDs
 * 536 and 537.
 */
using System;

using Mibedor.ICE.Types.Classes.DeviceTables;
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ITimedEventsForSensor : IDeviceObject
	{
		/// <summary>
		/// ObjectID 536 is also the tag of ITimedEvent.SensorIndex, so both refer to the same
		/// sensor index.
		/// </summary>
		[ObjectID(536)]
		int SensorIndex { get; }
		[ObjectID(537)]
		TDeviceArray<ITimedEvent> Array { get; }

		void Sort();
	}
}
