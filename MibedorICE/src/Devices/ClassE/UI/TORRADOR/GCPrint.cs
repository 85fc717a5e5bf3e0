/*
 * Prints the analyzer's configuration as a paginated text report. The constructor builds a
 * ReportDocument once from the configuration sections of the device application. Each time page
 * settings are queried, a GraphicsReport wraps that report with measurement graphics and splits it
 * into pages that fit below a reserved header band. OnBeginPrint resets the page cursor. Each
 * OnPrintPage call draws the common header, draws the page at the cursor, advances the cursor and
 * reports whether pages remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services.Reporting;
using Mibedor.ICE.Printing;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
	internal class GCPrint : PrintDocument
   {
      private const string _pageTitle = "Analyzer Configuration";
      private const float hdrPadding = 10f;
      /// <summary>
      /// Vertical space reserved at the top of each page for the header; pagination subtracts it
      /// from the printable height, and drawing starts at this offset.
      /// </summary>
      private const int topDown = 110;
      private IDeviceApplication iApp;
      private ReportDocument rpt;
      private GraphicsReport gRpt;
      /// <summary>
      /// Page count from the latest pagination and the index of the next page to draw; both persist
      /// across the PrintPage calls of one print job.
      /// </summary>
      private int pageCount = 0;
      private int pageIndex = 0;
      private static Font titleFont = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
      private static Font stdFont = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);

      public GCPrint(IDeviceApplication pIApp)
      {
         iApp = pIApp;
         // The report content is built only here, so printing again with this instance reuses the
         // same lines.
         rpt = _createReport(pIApp);
      }

      /// <summary>
      /// PrintDocument raises this before each page, so the GraphicsReport and page count are
      /// rebuilt for every page from the current page settings.
      /// </summary>
      protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
      {
         base.OnQueryPageSettings(e);
         SolidBrush tb = new SolidBrush(Color.Black);
         Pen p = new Pen(Color.Black);
         Graphics g = e.PageSettings.PrinterSettings.CreateMeasurementGraphics();
         gRpt = new GraphicsReport(rpt, g, stdFont, tb, p);
         // PrintableArea is in hundredths of an inch; for example, a printable height of 1050
         // leaves 940 for report lines on each page.
         pageCount = gRpt.Paginate1(g, e.PageSettings.PrintableArea.Height - topDown);
      }

      protected override void OnPrintPage(PrintPageEventArgs e)
      {
         Printing.Utilities.PrintHeader(e, _pageTitle);

         if (gRpt != null)
         {
            // OnBeginPrint sets the index to -1, and it is clamped to the first page here.
            if (pageIndex < 0) pageIndex = 0;
            if (pageIndex < pageCount)
            {
               gRpt.LeftMargin = e.MarginBounds.Left;
               gRpt.RightMargin = e.MarginBounds.Right;

               gRpt.Draw(e.Graphics, pageIndex, topDown);
               pageIndex++;
            }
            // Printing stops once every paginated page has been drawn; if the page count is zero,
            // only the header prints.
            e.HasMorePages = (pageIndex < pageCount);
         }
         else e.HasMorePages = false;
      }

      protected override void OnBeginPrint(PrintEventArgs e)
      {
         base.OnBeginPrint(e);
         pageIndex = -1;
      }
      
      #region private methods
      /// <summary>
      /// Fills Title with four entries (customer info, serial number, application title, revision)
      /// and Info with report lines, walking only configuration sections. Communications,
      /// calibration, analysis-event and serial-port sections use dedicated formatters.
      /// System-event and redistribution sections produce nothing. Every other section is reported
      /// element by element.
      /// </summary>
      private static ReportDocument _createReport(IDeviceApplication pIApp)
      {
         ReportDocument rpt = new ReportDocument();
         IDeviceSection[] sections = pIApp.ToArray();
         rpt.Title = new string[4];
         rpt.Title[0] = pIApp.CustomerData.CustomerInfo;
         rpt.Title[1] = pIApp.CustomerData.SerialNumber;
         rpt.Title[2] = pIApp.DiscoveryInfo.ApplicationTitle;
         rpt.Title[3] = pIApp.DiscoveryInfo.ApplicationRevision;
         rpt.Info = new List<string>();
         foreach (IDeviceSection iSec in sections)
         {
            if (iSec.Classification == SectionClass.Configuration)
            {
               if (iSec.SectionID == SectionCode.Setup_Communications) Formatting.ReportModbusSlave(rpt, iSec as IModbusSlave, pIApp);
               else if (iSec.SectionID == SectionCode.Archive_Calibration_Tables) _addCalibrationTable(rpt, iSec as IHybridMoleComponentCalTables, pIApp);
               else if (iSec.SectionID == SectionCode.Setup_Events_Analysis) Formatting.ReportTimedEvents(rpt, iSec as ITimedEventTables, pIApp);
               else if (iSec.SectionID == SectionCode.Setup_Serial_Port) Formatting.ReportSerialPorts(rpt, iSec as ISerialPorts, pIApp);
               else if (iSec.SectionID == SectionCode.Setup_Events_System || iSec.SectionID == SectionCode.Setup_Redistributions)
               {                  
               }
               else
               {
                  // A section header is written only when the section has elements. Elements whose
                  // context is neither gas chromatograph nor generic are skipped, and a blank line
                  // follows each reported section.
                  DTElement[] elmts = DTElement.GetElements(pIApp, iSec);
                  if (elmts.Length > 0)
                  {
                     string hdr = Formatting.ReportSectionHeader(rpt, iSec, pIApp);
                     foreach (DTElement dtElmt in elmts)
                     {
                        if (dtElmt.Context == DeviceContext.GasChromatograph || dtElmt.Context == DeviceContext.Generic)
                        {
                           object elmt = dtElmt.Info.GetValue(iSec, null);
                           Formatting.ReportObject(rpt, elmt, dtElmt, hdr);
                        }
                     }
                     rpt.Info.Add(" ");
                  }
               }
            }
         }
         return rpt;
      }

      /// <summary>
      /// Writes one tab-separated grid for each non-empty ADC calibration table, captioned with its
      /// number counted from 1. Each grid has one row per component, numbered from 1, with an X
      /// marking a fixed response factor. Empty tables add nothing, not even a caption. Rows are
      /// cast to IMoleComponentCalItemTCD, so every item must implement it.
      /// </summary>
      private static void _addCalibrationTable(ReportDocument rpt, IHybridMoleComponentCalTables iSec, IDeviceApplication pIApp)
      {
         Formatting.ReportSectionHeader(rpt, iSec, pIApp);
         string hdr = "#\tComponent\tRetention Time\tResponse Factor\tFixed\tCal. Gas\tAnalysis Method\tRT Dev. %\tRF Dev. %\tRT Update";
         for (int i = 0; i < iSec.TablesCount; i++)
         {
            IMoleComponentCalTable ict = iSec.GetTable(edbSensorClass.ADC, i);            
            if (ict.Array.Count > 0)
            {
               rpt.Info.Add(string.Format("Calibration Table #{0}", i + 1));
               rpt.AddGridHeader(hdr);
               for (int j = 0; j < ict.Array.Count; j++)
               {
                  IMoleComponentCalItemTCD item = ict.Array[j] as IMoleComponentCalItemTCD;
                  rpt.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                     string.Format("{0}", j + 1),
                     Populate.ComponentNames[item.PivotID],
                     item.RetentionTime,
                     item.Factor.ToString(),
                     item.ResponseFactorFixed.Value ? "X" : " ",
                     item.Span.ToString(), Utilities.Serialization.ToCaption(item.AnalysisMethod.Value.ToString()),
                     item.RetentionTimeDeviation,
                     item.FactorDeviation.ToString(),
                     Utilities.Serialization.ToCaption(item.RetentionTimeUpdateMethod.Value.ToString())
                     ));
               }
               rpt.AddGridTerminator();
               rpt.Info.Add(" ");
            }
         }
         rpt.Info.Add(" ");
      }
      #endregion
   }
}
