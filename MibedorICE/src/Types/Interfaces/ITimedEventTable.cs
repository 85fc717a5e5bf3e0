/*
 * Declares a table of timed events held in a typed device array that can be sorted by time.
 */
using System;

using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.DeviceTables;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ITimedEventTable : IDeviceObject
	{
		void SortByTime();

		TDeviceArray<ITimedEvent> Array { get; }
	}
}
