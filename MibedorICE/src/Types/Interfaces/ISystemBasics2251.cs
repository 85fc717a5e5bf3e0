/*
 * Extends ISystemBasics with two read-only device arrays, CalTable1 and CalTable2, and two
 * settable 16-bit stream masks.
 */
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Streams;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ISystemBasics2251 : ISystemBasics
	{
		IDeviceArray CalTable1 { get; }
		IDeviceArray CalTable2 { get; }

		ushort StreamMask1 { get; set; }
		ushort StreamMask2 { get; set; }
	}
}
