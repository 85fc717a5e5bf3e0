/*
 * Six remote LCD commands, from Initialize (0) to PutString (5).
 */
namespace Mibedor.ICE.Devices.ClassE {
    public enum LCDRemoteCommand {
        Initialize,
        Power,
        Cursor,
        SetPostion,
        ClearScreen,
        PutString
    }
}
