/*
 * Declares one discrete output, with a settable name and active state, and a section holding such
 * outputs in a TDeviceArray. Unlike inputs, outputs have no mode.
 */
using System;

namespace Mibedor.Devices
{
	public interface IDiscreteOut : IDeviceObject
	{
		#region ISystemDiscreteOut Members

		[ObjectID(1)]
		String Name
		{
			get; set;
		}

		[ObjectID(9)]
		edbDiscreteOutputActiveState State
		{
			get; set;
		}
		#endregion
	}

	public interface IDiscreteOuts : IDeviceSection, IDeviceObject
	{
		[ObjectID(219)]
		TDeviceArray<IDiscreteOut> DiscreteOutputs
		{
			get;
		}
	}
}
