/*
 * Declares a timed event with ObjectID-tagged code, tick text and sensor index, plus raw ticks and
 * a validity flag.
 */
using Mibedor.ICE.Types.Classes.MetaObjects;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ITimedEvent : IDeviceObject
	{
		[ObjectID(248)]
		byte Code { get; set; }
		[ObjectID(249)]
		string TicksText { get; set; }
		[ObjectID(536)]
		int SensorIndex { get; set; }

		ushort Ticks { get; set; }
		bool IsValid { get; }
	}
}
