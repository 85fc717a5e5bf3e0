/*
 * Seven section classes numbered 0 to 6; UserReport is 5 here but 9 in OSSectionClass.
 */
namespace Mibedor.ICE
{
  public enum SectionClass
  {
    Undefined,
    Executable,
    Control,
    Results,
    Configuration,
    UserReport,
    Support,
  }
}
