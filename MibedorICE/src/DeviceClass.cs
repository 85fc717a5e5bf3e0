/*
 * Device classes A to E are numbered 1 to 5; the default value 0 is Unknown.
 */
namespace Mibedor.ICE
{
  public enum DeviceClass
  {
    Unknown,
    ClassA,
    ClassB,
    ClassC,
    ClassD,
    ClassE,
  }
}
