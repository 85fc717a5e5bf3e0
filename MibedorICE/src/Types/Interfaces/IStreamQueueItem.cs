/*
 * Declares a read-only queue entry that pairs a value with an event byte and a stream byte.
 */
using Mibedor.ICE.Types.Classes.Collections;
using Mibedor.ICE.Types.Classes.MetaObjects;

namespace Mibedor.ICE.Types.Interfaces
{
	interface IStreamQueueItem : IDeviceObject
	{
		object Value { get; }
		byte Event { get; }
		byte StreamID { get; }
	}
}
