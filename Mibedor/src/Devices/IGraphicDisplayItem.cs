/*
 * Extends a display item with settable units text and a decimal count.
 */
namespace Mibedor.Devices
{
    public interface IGraphicDisplayItem : IDisplayItem, IDeviceObject
    {
        [ObjectID(345)]
        string Units { get; set; }

        [ObjectID(346)]
        int Decimals { get; set; }
    }
}
