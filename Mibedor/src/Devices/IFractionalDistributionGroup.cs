/*
 * Nests arrays two levels deep. The section holds groups, each group holds records, and each
 * record pairs a variable attribute with a pivot ID. Both array levels carry ObjectID 604.
 */
namespace Mibedor.Devices
{
    public interface IFractionalDistributionGroup : IDeviceObject
    {
        [ObjectID(604)]
        DTArray<IFractionalDistributionRecord> Array { get; }
    }

    [ObjectID(595)]
    public interface IFractionalDistributionRecord : IDeviceObject
    {
        [ObjectID(596)]
        IVariableAttribute Va { get; set; }

        [ObjectID(386)]
        byte PivotID { get; set; }
    }

    public interface IFractionalDistributions : IDeviceSection, IDeviceObject
    {
        [ObjectID(604)]
        DTArray<IFractionalDistributionGroup> Array { get; }
    }
}
