/*
 * Declares the graphic display section: timeouts, screen layout, remote connection and top button
 * settings, LED timers, a diagnostic display item and an array of graphic items. SecurityCode is
 * the only member without an ObjectID tag. The array carries the same tag, 224, as
 * IDisplayItems.Array.
 */
namespace Mibedor.Devices
{
    public interface IGraphicDisplay : IDeviceSection, IDeviceObject
    {
        byte SecurityCode { get; set; }

        [ObjectID(347)]
        ushort BackliteTimeout { get; set; }

        [ObjectID(351)]
        ushort MenuTimeout { get; set; }

        [ObjectID(348)]
        GraphicsScreenLayout Layout { get; set; }

        [ObjectID(352)]
        bool UseRemoteConnection { get; set; }

        [ObjectID(434)]
        edbButtonFunction TopButton { get; set; }

        [ObjectID(349)]
        DTBytes LEDTimers { get; set; }

        [ObjectID(350)]
        IDisplayItem Diagnostic { get; set; }

        [ObjectID(224)]
        TDeviceArray<IGraphicDisplayItem> Array {	get;	}
    }
}
