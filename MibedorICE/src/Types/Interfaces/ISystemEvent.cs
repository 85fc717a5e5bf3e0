/*
 * Declares a device object that is also an IDeviceMorph and carries a settable edbClassification
 * event.
 */
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface ISystemEvent : IDeviceObject, IDeviceMorph
	{
		edbClassification Event { get; set; }
	}
}
