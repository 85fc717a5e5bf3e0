/*
 * Five port kinds numbered 0 to 4; the default value 0 is Hardware.
 */
namespace Mibedor.ICE.Communications
{
  public enum PortType
  {
    Hardware,
    BlueTooth,
    USB,
    Ethernet,
    Other,
  }
}
