/*
 * Declares one discrete input, with a settable name, active state and input action, and a section
 * that holds such inputs in a TDeviceArray. Name carries ObjectID 1, as it does on the other I/O
 * contracts.
 */
using System;

namespace Mibedor.Devices
{
	public interface IDiscreteIn : IDeviceObject
	{
		#region ISystemDiscreteIn Members

		[ObjectID(1)]
		String Name
		{
			get; set;
		}

		[ObjectID(9)]
		edbDiscreteActiveState State
		{
			get; set;
		}

		[ObjectID(10)]
		edbInputDiscreteAction Mode
		{
			get; set;
		}

		#endregion
	}

	public interface IDiscreteIns : IDeviceSection, IDeviceObject
	{
		#region ISystemDiscreteIns Members
		[ObjectID(218)]
		TDeviceArray<IDiscreteIn> DiscreteInputs
		{
			get;
		}

		#endregion

	}

}
