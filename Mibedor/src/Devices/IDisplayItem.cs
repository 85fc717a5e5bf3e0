/*
 * Declares a display entry that pairs a caption with an IVariableAttribute key, and a section
 * holding such entries in one array.
 */
namespace Mibedor.Devices
{
    public interface IDisplayItem : IDeviceObject
    {
        [ObjectID(43)]
        string Caption { get; set; }

        [ObjectID(44)]
        IVariableAttribute Key { get; set; }
    }

    public interface IDisplayItems : IDeviceSection, IDeviceObject
    {
        [ObjectID(224)]
        TDeviceArray<IDisplayItem> Array { get; }
    }
}
