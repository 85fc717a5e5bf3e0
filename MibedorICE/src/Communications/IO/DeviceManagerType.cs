/*
 * Names the connection kinds an IDeviceManager reports; the default value 0 is Serial, not
 * Unassigned.
 */
namespace Mibedor.ICE.Communications.IO {
    public enum DeviceManagerType {
        Serial,
        BlueTooth,
        Network,
        Unassigned
    }
}
