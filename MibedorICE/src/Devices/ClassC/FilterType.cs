/*
 * Filter kinds numbered 0 to 3; the default value 0 is None.
 */
namespace Mibedor.ICE.Devices.ClassC {
    public enum FilterType { None, Box, Pyramid, Invalid }
}
