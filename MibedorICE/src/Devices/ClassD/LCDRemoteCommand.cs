/*
 * Six remote LCD commands, numbered 0 to 5, internal to the assembly.
 */
namespace Mibedor.ICE.Devices.ClassD {
    enum LCDRemoteCommand {
        Initialize,
        Power,Cursor,
        SetPostion,
        ClearScreen,
        PutString
    }
}
