/*
 * Builds a text report of a device application's configuration sections and prints it as paged
 * output, with a title header on each page. The constructor builds the report once. OnBeginPrint
 * resets the page cursor, OnQueryPageSettings lays the report out for the selected printer and
 * counts its pages, and OnPrintPage draws one page per call until that count is reached. Each
 * configuration section is either sent to a dedicated formatter, skipped, or reported element by
 * element.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Printing;
using Mibedor.ICE.MFC.Services;
using static Mibedor.ICE.MFC.Services.Reporting;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	class GCPrint : PrintDocument
	{
		private const String _pageTitle = "Analyzer Configuration";
		private const float hdrPadding = 10;

		IDeviceApplication iApp;
		ReportDocument rpt;
		GraphicDocument gRpt;
		int pageCount = 0;
		/// <summary>
		/// A value of -1 marks a job that has not drawn a page yet; OnPrintPage moves it to 0
		/// before drawing.
		/// </summary>
		int pageIndex = -1;

		public GCPrint(IDeviceApplication pIApp)
		{
			this.iApp = pIApp;
			this.rpt = _createReport(pIApp);
		}

		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);
			Graphics g = e.PageSettings.PrinterSettings.CreateMeasurementGraphics();
			// The layout is rebuilt each time page settings are queried, so pagination uses the
			// current printer's measurement graphics.
			this.gRpt = new GraphicDocument(this.rpt, g, DrawingTools.TextFont);
			// The 110 taken off the printable height is the same offset passed to Draw, so layout
			// and drawing reserve equal space.
			this.pageCount = this.gRpt.Paginate1(g, e.PageSettings.PrintableArea.Height - 110);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			Utilities.PrintHeader(e, _pageTitle);
			if (this.gRpt != null)
			{
				if (this.pageIndex < 0) this.pageIndex = 0;
				if (this.pageIndex < this.pageCount)
				{
					this.gRpt.LeftMargin = e.MarginBounds.Left;
					this.gRpt.RightMargin = e.MarginBounds.Right;
					this.gRpt.Draw(e.Graphics, this.pageIndex, 110);
					this.pageIndex++;
				}
				// With pageCount 3, successive calls draw pages 0, 1 and 2, after which pageIndex
				// is 3 and printing stops. With pageCount 0, only the header is printed.
				e.HasMorePages = (this.pageIndex < this.pageCount);
			}
			else e.HasMorePages = false;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// Without this reset, a second print of the same document would begin past the last
			// page and draw nothing.
			this.pageIndex = -1;
		}

		private static ReportDocument _createReport(IDeviceApplication pIApp)
		{
			ReportDocument rpt = new ReportDocument();
			IDeviceSection[] arSections = pIApp.ToArray();

			// Title
			rpt.Title = new String[4] { pIApp.CustomerData.Name, pIApp.CustomerData.SerialNumber, pIApp.DiscoveryInfo.ApplicationTitle, pIApp.DiscoveryInfo.ApplicationRevision };

			// Configuration Sections
			rpt.Info = new List<String>();
			foreach (IDeviceSection iSec in arSections)
			{
				if (iSec.Classification == SectionClass.Configuration)
				{
					if (iSec.SectionID == SectionCode.Setup_Communications)
					{
						Formatting.ReportModbusSlave(rpt, iSec as IModbusSlave, pIApp);
						continue;
					}

					if (iSec.SectionID == SectionCode.Archive_Calibration_Tables)
					{
						_addCalibrationTable(rpt, iSec as IHybridMoleComponentCalTables, pIApp);
						continue;
					}

					if (iSec.SectionID == SectionCode.Setup_Events_Analysis)
					{
						Formatting.ReportTimedEvents(rpt, iSec as ITimedEventTables, pIApp);
						continue;
					}

					if (iSec.SectionID == SectionCode.Setup_Serial_Port)
					{
						Formatting.ReportSerialPorts(rpt, iSec as ISerialPorts, pIApp);
						continue;
					}

					// These two sections are left out of the report entirely.
					if (iSec.SectionID == SectionCode.Setup_Monitored_Events || iSec.SectionID == SectionCode.Setup_Redistributions)
					{
						continue;
					}

					// Any other section is reported element by element. A section with no elements
					// adds nothing, not even a header.
					DTElement[] datDesc = DTElement.GetElements(pIApp, iSec);
					if (datDesc.Length > 0)
					{
						String sectionHeader = Formatting.ReportSectionHeader(rpt, iSec, pIApp);

                        foreach (DTElement dtElem in datDesc)
                        {
                            // Only elements in the gas chromatograph or hybrid context are
                            // reported.
                            if (dtElem.Context != DeviceContext.GasChromatograph && dtElem.Context != DeviceContext.Hybrid)
                            {
                                continue;
                            }
                            Object oValue = dtElem.Info.GetValue(iSec, null);
							Formatting.ReportObject(rpt, oValue, dtElem, sectionHeader);
						}
						// A blank line separates this section from the next.
						rpt.Info.Add(" ");

					}
				}
			}
			return rpt;
		}

		private static void _addCalibrationTable(ReportDocument rpt, IHybridMoleComponentCalTables iSec, IDeviceApplication pIApp)
		{
			Formatting.ReportSectionHeader(rpt, iSec, pIApp);

			String sHeader = "#	Component	Retention Time	Response Factor	Fixed	Cal. Gas	Analysis Method	RT Dev. %	RF Dev. %	RT Update";
			for (int i = 0; i < iSec.TablesCount; i++)
			{
				// Only TCD sensor tables are reported, and a table with no entries adds no lines.
				IHybridSensorMoleComponentCalTable iCalTable = iSec.GetTable(i, edbSensorClass.TCD);
				if (iCalTable.Array.Count > 0)
				{
					rpt.Info.Add(String.Format("Calibration Table #{0}", i + 1));
					rpt.AddGridHeader(sHeader);

					for (int c = 0; c < iCalTable.Array.Count; c++)
					{
						IMoleComponentCalItemTCD iCalItem = iCalTable.Array[c] as IMoleComponentCalItemTCD;
						// Columns follow the order of sHeader, joined by tabs. Rows are numbered
						// from 1, and fixed response factors are marked with an x.
						rpt.Info.Add(String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}", (c + 1).ToString(), pIApp.GetPivotDesc(iCalItem.PivotID), iCalItem.RetentionTime, iCalItem.Factor.ToString(), (iCalItem.ResponseFactorFixed ? " x" : " "), iCalItem.Span.ToString(), iCalItem.AnalysisMethod.Value.ToString().ToCaption(), iCalItem.RetentionTimeDeviation, iCalItem.FactorDeviation.ToString(), iCalItem.RetentionTimeUpdateMethod.Value.ToString().ToCaption()));
					}
					rpt.AddGridTerminator();
					rpt.Info.Add(" ");
				}
			}
			// This blank line is added even when every table was empty.
			rpt.Info.Add(" ");
		}

	}
}
