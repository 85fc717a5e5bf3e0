/*
 * Holds five settable double values, CriticalT, CriticalP, A, B and K, none of them tagged with an
 * ObjectID.
 */
namespace Mibedor.Devices
{
    public interface IEquationOfState : IDeviceObject
    {
        double CriticalT { get; set; }
        double CriticalP { get; set; }
        double A { get; set; }
        double B { get; set; }
        double K { get; set; }
    }
}
