/*
 * Four remote command areas numbered 0 to 3, visible only inside this assembly.
 */
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Native;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassD {
    enum CRCRemoteCommand { OSCodeArea, AppVarArea, AppVarShadowArea, AppTxtArea }
}
