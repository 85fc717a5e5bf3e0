/*
 * Four remote command areas numbered 0 to 3, from OSCodeArea to AppTxtArea.
 */
namespace Mibedor.ICE.Devices.ClassC {
    public enum CRCRemoteCommand { OSCodeArea, AppVarArea, AppVarShadowArea, AppTxtArea }
}
