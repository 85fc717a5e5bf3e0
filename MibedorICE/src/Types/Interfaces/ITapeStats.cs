/*
 * Declares read-only tape statistics: a state string, float readings, and zero, start and end
 * times held as strings beside their MV values.
 */
using Mibedor.ICE.Types.Classes.MetaObjects;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ITapeStats : IDeviceObject
	{
		string State { get; }
		float MVFromLongTapeRun { get; }
		float DVDT { get; }
		float MVZero { get; }
		string TmZero { get; }
		float MVStart { get; }
		string TmStart { get; }
		float MVEnd { get; }
		string TmEnd { get; }
		float RRA1 { get; }
		float RRA2 { get; }
	}
}
