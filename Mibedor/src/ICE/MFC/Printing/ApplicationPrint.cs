/*
 * Builds the text report of a device application's configuration and hands it to the printing base
 * class, which paginates and draws it. _createReport fills four title lines from customer and
 * discovery data, then walks the application's sections and keeps only those classed as
 * configuration. Known section IDs go to dedicated Formatting routines, and calibration tables
 * pick an overload by their runtime type. Every other section is reported element by element. All
 * output is appended to the report's Info list in section order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Printing
{
  internal class ApplicationPrint : PrintedReportDocument
  {
    private const string _docName   = "Mibedor Analyzer Configuration Report";
    private const string _pageTitle = "Configuration Report";

    /// <summary>
    /// The report is built by a static call because it must exist before the base constructor runs;
    /// the base paginates it when page settings are first queried.
    /// </summary>
    public ApplicationPrint (IDeviceApplication pIApp) : base (_docName, _pageTitle, _createReport (pIApp))
    {
    }
    private static ReportDocument _createReport (IDeviceApplication pIApp)
    {
      var                           rpt = new ReportDocument ();
      IDeviceSection[]              sA  = pIApp.ToArray ();

      /* Initialize Title */
      rpt.Title   = new string[4];
      rpt.Title[0]= pIApp.CustomerData.Name;
      rpt.Title[1]= pIApp.CustomerData.SerialNumber;
      rpt.Title[2]= pIApp.DiscoveryInfo.ApplicationTitle;
      rpt.Title[3]= pIApp.DiscoveryInfo.ApplicationRevision;

      /* Clear Device Report Info Vars */
      rpt.Info  = new List<string> ();

      foreach (IDeviceSection iSec in sA)
      {
        if (iSec.Classification == SectionClass.Configuration)
        {
          // Each branch casts with as, so a section whose ID matches but whose type does not
          // reaches the formatter as null.
          if (iSec.SectionID == SectionCode.Setup_Communications)
            Formatting.ReportModbusSlave   (rpt, iSec as IModbusSlave, pIApp);
          else if (iSec.SectionID == SectionCode.Archive_Calibration_Tables)
          {
            /* Is it a Hybrid report?  Rather have confidence in the IApp configuration.  In other words, is standard IApp or Hybrid ... */
            if (iSec is IHybridMoleComponentCalTables)
              _addCalibrationTable (rpt, iSec as IHybridMoleComponentCalTables, pIApp);
            else
              _addCalibrationTable (rpt, iSec as IMoleComponentCalTables, pIApp);
          }
          else if (iSec.SectionID == SectionCode.Setup_Events_Analysis)
            Formatting.ReportTimedEvents (rpt, iSec as ITimedEventTables, pIApp);
          else if (iSec.SectionID == SectionCode.Setup_Serial_Port)
            Formatting.ReportSerialPorts (rpt, iSec as ISerialPorts, pIApp);
          else if (iSec.SectionID == SectionCode.Setup_Redistributions)
            Formatting.ReportFractionalRedist (rpt, iSec as IFractionalDistributions, pIApp);
          else if (iSec.SectionID == SectionCode.Setup_Analyses)
            Formatting.ReportAnalyses (rpt, iSec as IHybridAnalyses, pIApp);
          else
          {
            // Remaining sections are reported through their elements, and each element reads its
            // own value from the section object below.
            DTElement[]   eA  = DTElement.GetElements (pIApp, iSec);

            /* These elements are not part of the standard DTE Configuration */
            if (iSec.SectionID == SectionCode.Setup_Streams)
            {
              // Each removal result is reassigned, so the removals build on one another.
              eA = DTElement.RemoveElements (eA, 548);
              eA = DTElement.RemoveElements (eA, 210);

              /* Remove Stream Options if not Hybrid */
              if (pIApp.DiscoveryInfo.ApplicationOptionCode == null || !pIApp.DiscoveryInfo.ApplicationOptionCode.Contains ("H"))
                eA = DTElement.RemoveElements (eA, 284);
            }

            /* This section has elements that are configuration */
            if (eA.Length > 0)
            {
              // The header is written only when elements remain, so a Streams section emptied by
              // the removals prints nothing. The returned name labels each element line.
              string    secName = Formatting.ReportSectionHeader (rpt, iSec, pIApp);

              foreach (DTElement element in eA)
              {
                object    value = element.Info.GetValue (iSec, null);

                Formatting.ReportObject (rpt, value, element, secName);
              }
              /* Add a blank line at the end of configurations */
              rpt.Info.Add (" ");
            }
          }
        }
      }
      return rpt;
    }
    /// <summary>
    /// The non-hybrid overload emits only the section header and no table contents.
    /// </summary>
    private static void _addCalibrationTable (ReportDocument rpt, IMoleComponentCalTables iSec, IDeviceApplication pIApp)
    {
      Formatting.ReportSectionHeader (rpt, iSec, pIApp);
    }
    /// <summary>
    /// Tables are walked by index so that the printed table number is one-based. Each sub-table
    /// with at least one entry prints a titled block, then its array with elements taken from the
    /// first entry, then a blank line. Empty sub-tables print nothing.
    /// </summary>
    private static void _addCalibrationTable (ReportDocument rpt, IHybridMoleComponentCalTables iSec, IDeviceApplication pIApp)
    {
      Formatting.ReportSectionHeader (rpt, iSec, pIApp);
      var                     sbText  = new StringBuilder ();
      var									    aIns    = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
      var                     tbls    = iSec.Tables;

      for (int i = 0; i < tbls.Count; i++)
      {
        var   tbl     = tbls[i] as IHybridMoleComponentCalTable;
        var   hCalTbl = tbl.Tables;

        foreach (var hCDT in tbl.Tables)
        {
          if (hCDT.Array.Count > 0)
          {
            /* Create elements from the first array item */
            var   element = DTElement.GetElements (pIApp, hCDT.Array[0]);

            // For example, a sub-table of the second table prints as "Calibration Table #2 - "
            // followed by the text EnumGetValue gives for its sensor class.
            rpt.Info.Add (string.Format ("Calibration Table #{0} - {1}", i + 1, Language.EnumGetValue (typeof (edbSensorClass), hCDT.SensorClass, pIApp)));

            Formatting.ReportArray (rpt, element, hCDT.Array, pIApp);

            rpt.Info.Add (string.Empty);
          }
        }
      }
    }
  }
}
