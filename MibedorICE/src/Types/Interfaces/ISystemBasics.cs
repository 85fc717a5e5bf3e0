/*
 * Declares a device section that exposes its settings as a device array.
 */
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ISystemBasics : IDeviceSection
	{
		IDeviceArray Settings { get; }
	}
}
