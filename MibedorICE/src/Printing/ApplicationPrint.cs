using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Printing;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services;
using Mibedor.ICE.Services.Reporting;

namespace Mibedor.ICE.Printing
{
	internal class ApplicationPrint : PrintDocument
	{
		private static Font stdFont = new Font( "Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
		/// <summary>
		/// Space reserved for the header; page height for the report body is reduced by it and
		/// drawing starts at this offset.
		/// </summary>
		private const int topDown = 190;

		private IDeviceApplication iApp;
		private ReportDocument rpt;
		private GraphicsReport gRpt;
		private int pageCount = 0;
		private int pageIndex = 0;

		public ApplicationPrint( IDeviceApplication pIApp )
		{
			this.iApp = pIApp;
			this.rpt = _createReport( pIApp );
		}

        /// <summary>
        /// Pagination is redone whenever page settings are queried, so the page count follows the
        /// current printer's measurement graphics.
        /// </summary>
        protected override void OnQueryPageSettings( QueryPageSettingsEventArgs e )
		{
			// call base class
			base.OnQueryPageSettings( e );

			// get template graphics object from print args
			SolidBrush brush = new SolidBrush( Color.Black );
			Pen pen = new Pen( Color.Black );
			Graphics templateGfx = e.PageSettings.PrinterSettings.CreateMeasurementGraphics();
			// create report object for calculation
			this.gRpt = new GraphicsReport( rpt, templateGfx, stdFont, brush, pen );
            this.pageCount = this.gRpt.Paginate1( templateGfx, e.PageSettings.PrintableArea.Height - topDown );
		}

		protected override void OnPrintPage( PrintPageEventArgs e )
		{
			// print the page header with report type
			Utilities.PrintHeader( e, "Configuration Report" );

			// print a report block
			if( this.gRpt != null )
			{
				// OnBeginPrint sets the index to -1 as a restart marker; it is clamped to 0 here
				// before the first page is drawn.
				if( this.pageIndex < 0 ) this.pageIndex = 0;

				if( this.pageIndex < this.pageCount )
				{
					// make sure report uses page bounds provided
					this.gRpt.LeftMargin = e.MarginBounds.Left;
					this.gRpt.RightMargin = e.MarginBounds.Right;
					// Margins are taken from each page's event args, so a change in margins
					// between pages is honored.
					this.gRpt.Draw( e.Graphics, this.pageIndex, topDown );
					this.pageIndex++;
				}
				// tell pageprint if there are more pages to print
				e.HasMorePages = ( this.pageIndex < this.pageCount );
			}
			else e.HasMorePages = false;
		}

		protected override void OnBeginPrint( PrintEventArgs e )
		{
			base.OnBeginPrint( e );
			// reset the pageIndex so OnPrintPage can restart accurately
			this.pageIndex = -1;
		}

		private static ReportDocument _createReport( IDeviceApplication pIApp )
		{
			// create the report structure
			ReportDocument rpt = new ReportDocument();

			// get the sections of the device application
			IDeviceSection[] secs = pIApp.ToArray();

			// Build report header info
			rpt.Title = new string[4];
			rpt.Title[0] = pIApp.CustomerData.CustomerInfo;
			rpt.Title[1] = pIApp.CustomerData.SerialNumber;
			rpt.Title[2] = pIApp.DiscoveryInfo.ApplicationTitle;
			rpt.Title[3] = pIApp.DiscoveryInfo.ApplicationRevision;

			// create a list for document lines
			rpt.Info = new List<string>();

			// pull configuration sections
			foreach( IDeviceSection iSec in secs )
			{
				// iterate on configuration sections only, skip archives
				if( iSec.Classification == SectionClass.Configuration )
				{
					// special case #1 : communications section to make report more readable
					if( iSec.SectionID == SectionCode.Setup_Communications )
					{
						Formatting.ReportModbusSlave( rpt, iSec as IModbusSlave, pIApp );
					}
					// special case #2 : calibration tables format w/ area #0
					else if( iSec.SectionID == SectionCode.Archive_Calibration_Tables )
					{
						// The hybrid interface is checked first; any other section goes through
						// the plain overload via "as".
						if( iSec is IHybridMoleComponentCalTables ) _addCalibrationTable( rpt, iSec as IHybridMoleComponentCalTables, pIApp );
						else _addCalibrationTable( rpt, iSec as IMoleComponentCalTables, pIApp );
					}
					// special case #3 : Timed Events to display all tables
					else if( iSec.SectionID == SectionCode.Setup_Events_Analysis )
					{
						// iSec is ITimedEventTables
						Formatting.ReportTimedEvents( rpt, iSec as ITimedEventTables, pIApp );
					}
					// special case #4 : Serial Port report available for each port
					else if( iSec.SectionID == SectionCode.Setup_Serial_Port )
					{
						Formatting.ReportSerialPorts( rpt, iSec as ISerialPorts, pIApp );
					}
					// special case #5 : Fractional Redistribution report each table
					else if( iSec.SectionID == SectionCode.Setup_Redistributions )
					{
						Formatting.ReportFractionalRedist( rpt, iSec as IFractionalDistributions, pIApp );
					}
					// special case #6 : Analysis report each fractional analysis
					else if( iSec.SectionID == SectionCode.Setup_Analyses )
					{
						Formatting.ReportAnalyses( rpt, iSec as IHybridAnalyses, pIApp );
					}
					// requires simple iteration 
					else
					{
						// collect the elements we'll need to print this section of report
						DTElement[] elements = DTElement.GetElements( pIApp, iSec );

						// special case to filter stream description element from report
						// where iSec :: IStreamTables
						if( iSec.SectionID == SectionCode.Setup_Streams )
						{
							// These database IDs are removed from the stream section, including
							// inside nested array columns.
							elements = DTElement.RemoveElements( elements, 548 );
							elements = DTElement.RemoveElements( elements, 210 );

							// VS order stream application conditional
							if( ( pIApp.DiscoveryInfo.ApplicationOptionCode == null ) ||
								( !pIApp.DiscoveryInfo.ApplicationOptionCode.Contains( "H" ) ) )
							{
								elements = DTElement.RemoveElements( elements, 284 );
							}

						}

						// only print for section that apply
						if( elements.Length > 0 )
						{
							string header = Formatting.ReportSectionHeader( rpt, iSec, pIApp );

							// print the section elements one object at a time
							foreach( DTElement element in elements )
							{
								object obj = element.Info.GetValue( iSec, null );
								Formatting.ReportObject( rpt, obj, element, header );
							}
							rpt.Info.Add( " " );
						}
					}
				}
			}
			return rpt;
		}

		private static void _addCalibrationTable( ReportDocument rpt, IMoleComponentCalTables iSec, IDeviceApplication pIApp )
		{
			Formatting.ReportSectionHeader( rpt, iSec, pIApp );

			for( int i = 0, iCnt = iSec.Tables.Count; i < iCnt; i++ )
			{
				IMoleComponentCalTable iTable = iSec.Tables[i];
				for( int j = 0, jCnt = iTable.Array.Count; j < jCnt; j++ )
				{
					IMoleComponentCalItem iElement = iTable.Array[j];
					// Items are walked but nothing is written; only the section header reaches the
					// report.
					if( iElement != null ) { }
				}
			}
		}

		private static void _addCalibrationTable( ReportDocument rpt, IHybridMoleComponentCalTables iSec, IDeviceApplication pIApp )
		{
			Formatting.ReportSectionHeader( rpt, iSec, pIApp );

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int iCnt = iSec.TablesCount;
			// get analog input enumerable collection
			IAnalogIns inAnalogs = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;

			// Each table index may return several tables, one per sensor class; the title numbers
			// them by index from 1, so tables sharing an index share a number.
			for( int i = 0; i < iCnt; i++ )
			{
				IHybridMoleComponentCalTable[] iTables = iSec.GetTables( i );
				for( int j = 0; j < iTables.Length; j++ )
				{
					IHybridMoleComponentCalTable iTable = iTables[j];
					// Empty tables are skipped because the columns come from the first item.
					if( iTable.Array.Count > 0 )
					{
						DTElement[] cols = DTElement.GetElements( pIApp, iTable.Array[0] );
						rpt.Info.Add( string.Format( "Calibration Table #{0} - {1}", i + 1, Language.EnumGetValue( typeof( edbSensorClass ), iTable.SensorClass, pIApp ) ) );
						Formatting.ReportArray( rpt, cols, iTable.Array, pIApp );
						rpt.Info.Add( string.Empty );
					}
				}
			}
		}

	}//end class
}//end namespace
