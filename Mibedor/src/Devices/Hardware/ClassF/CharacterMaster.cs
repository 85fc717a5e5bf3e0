/*
 * Declares a static Process method that takes a device application and whose body performs no
 * work.
 */
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF {
    internal sealed class CharacterMaster {
        internal static void Process(IDeviceApplication iApp) {
        }
    }
}
