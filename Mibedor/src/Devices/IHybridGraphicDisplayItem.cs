/*
 * Adds a settable UseCommas flag, tagged ObjectID 567, to a graphic display item.
 */
namespace Mibedor.Devices
{
    public interface IHybridGraphicDisplayItem : IGraphicDisplayItem, IDisplayItem, IDeviceObject
    {
        [ObjectID(567)]
        bool UseCommas { get; set; }
    }
}
