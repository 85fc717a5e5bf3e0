/*
 * Refers to a global calibration table entry by a byte index and a split map index, and exposes a
 * read-only PivotID and GlobalCalibrationTableItem.
 */
namespace Mibedor.Devices
{
    public interface IHybridCalTableIndex : IDeviceObject
    {
        [ObjectID(550)]
        byte GlobalCalibrationTableIndex { get; set; }

        [ObjectID(127)]
        byte SplitMapIndex { get; set; }

        int PivotID { get; }
        IMoleComponentCalItem GlobalCalibrationTableItem { get; }
    }
}
