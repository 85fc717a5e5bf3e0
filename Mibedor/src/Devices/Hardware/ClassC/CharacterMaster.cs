/*
 * Process takes a device application and returns without doing anything with it.
 */
using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware.ClassC
{
    sealed class CharacterMaster
    {
        internal static void Process(IDeviceApplication iApp)
        {
        
		}
	}
}
