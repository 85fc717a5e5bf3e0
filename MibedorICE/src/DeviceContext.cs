/*
 * Seven device contexts numbered 0 to 6; the default value 0 is Generic.
 */
namespace Mibedor.ICE
{
  public enum DeviceContext
  {
    Generic,
    GasChromatograph,
    H2S,
    AnalogExpander,
    Moisture,
    CO2,
    Sparger,
  }
}
