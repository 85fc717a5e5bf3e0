/*
 * Each value is the line count minus one, so _3_Line is 2.
 */
namespace Mibedor.ICE
{
  public enum GraphicsScreenLayout
  {
    _1_Line = 0,
    _2_Line = 1,
    _3_Line = 2,
    _4_Line = 3
  }
}
