/*
 * Names four application contexts, numbered 0 to 3; the default value 0 is H2SAnalyzer.
 */
namespace Mibedor.ICE.MFC
{
  public enum ApplicationContext
  {
    H2SAnalyzer,
    GasChromatograph,
    Moisture,
    CarbonDioxide,
  }
}
