/*
 * Declares a section that lists user archives in a device array and reports their area size.
 */
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface IUserArchives : IDeviceSection
	{
		long AreaSize { get; }
		TDeviceArray<IUserArchive> UserArchives { get; }
	}
}
