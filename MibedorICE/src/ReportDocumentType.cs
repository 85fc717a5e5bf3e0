/*
 * Six report kinds numbered 0 to 5, then Invalid at 6; the default is Analysis.
 */
namespace Mibedor.ICE
{
  public enum ReportDocumentType
  {
    Analysis,
    RawAnalysis,
    Calibration,
    TimedEvents,
    ChangeLog,
    MaintenanceLog,
    Invalid,
  }
}
