/*
 * Returns four lists of device objects: active components, active LV components, active Wt
 * components and active calculations.
 */
using System.Collections.Generic;

namespace Mibedor.Devices
{
	public interface IHybridStreamResults : IDeviceObject
    {
        List<IDeviceObject> GetActiveComponents();
        List<IDeviceObject> GetActiveLVComponents();
        List<IDeviceObject> GetActiveWtComponents();
        List<IDeviceObject> GetActiveCalculations();
    }
}
