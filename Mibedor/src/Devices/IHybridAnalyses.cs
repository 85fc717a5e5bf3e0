/*
 * A section that holds hybrid analyses in one TDeviceArray tagged ObjectID 504.
 */
namespace Mibedor.Devices
{
    public interface IHybridAnalyses : IDeviceSection, IDeviceObject
    {
        [ObjectID(504)]
        TDeviceArray<IHybridAnalysis> Array { get; }
    }
}
