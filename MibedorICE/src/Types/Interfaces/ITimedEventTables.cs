/*
 * Declares a section holding timed event tables, plus a call that builds a table compatible with a
 * given device object.
 */
using System;

using Mibedor.ICE.Types.Classes.DeviceTables;
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ITimedEventTables : IDeviceSection
	{
		TDeviceArray<ITimedEventTable> Array { get; }

		ITimedEventTable GenerateCompatible(IDeviceObject iObj);
	}
}
