/*
 * Describes an H2S analyzer to the rest of the program: state and stream labels, which reports and
 * trace simulators exist, reading the analysis archive, and formatting analysis reports. Archive
 * reading is an asynchronous chain. RetrieveAllAnalysis reads a 4-byte index. anaAllRxIndex turns
 * it into a starting slot. anaAllGetNext and anaAllRxData then alternate, one record per read,
 * until the collection is full or a read fails. The chain shares anaCollection, anaCallback and
 * anaIndex, and it clears anaCallback after invoking it so the callback fires at most once per
 * retrieval. Report formatting writes each result's own table through _formatSingleton, then
 * per-stream statistics for each calibration item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
	///<summary>
	///</summary>
	internal class Application : DeviceCore
	{
		#region Variable Declarations
		
		/// <summary>
		/// Records gathered by the retrieval in progress; replaced on each RetrieveAllAnalysis call
		/// that has a callback.
		/// </summary>
		private IAnalysisResults	anaCollection					= null;
		/// <summary>
		/// Non-null only while a retrieval is running; each completion path calls it and then sets
		/// it to null.
		/// </summary>
		private CommOnRecieveAnalysisReportInfo
									anaCallback						= null;
		/// <summary>
		/// Archive slot to request next; the chain decrements it after each request and wraps it
		/// when it reaches zero.
		/// </summary>
		private uint				anaIndex						= 0;

		/// <summary>
		/// Parsed into AppId when the type initializes, so this string must stay a valid GUID
		/// format.
		/// </summary>
		protected const string		AppIdS							= "38680CA4-A17A-4EA6-96D0-651B7CB6C16F";
		protected const string		AppTitle						= "Model 330/331 H2S Analyzer";
		protected const string		AppTitleUF						= "Model 330/331 H2S UltraFab";
		protected static System.Guid	
									AppId							= new System.Guid( AppIdS );
		/// <summary>
		/// Indexed by ICoreResults.State for firmware 9.0 to 9.7; 12 entries (0 to 11).
		/// </summary>
		private	static string[]		_analysisStates					= new string[] { 
			"Long Tape Run", "Long Tape Run", "Idle", "Stream Switch", "Purge", "Analysis Setup", "Tape Run", "Tape Run", 
			"Analysis", "Analysis", "Analysis", "Min. Time" 
		};
		/// <summary>
		/// Used for every other revision; 13 entries, with "Hunting" inserted at 10, so State 10
		/// and above mean different things than in the table above.
		/// </summary>
		private	static string[]		_analysisStates1				= new string[] { 
			"Long Tape Run", "Long Tape Run", "Idle", "Stream Switch", "Purge", "Analysis Setup", "Tape Run", "Tape Run", 
			"Analysis", "Analysis", "Hunting", "Analysis", "Min. Time" 
		};
		/// <summary>
		/// Labels for sub-state codes 0 to 4, looked up by SubState.
		/// </summary>
		private	static string[]		_subStates						= new string[] { 
			"Initialized", "Capture Zero", "RRA Only", "RRA Sample", "Complete" 
		};
		/// <summary>
		/// Chart References
		/// </summary>
		private	const string		wordForChart					= "Analysis";
		/// <summary>
		/// Device File
		/// </summary>
		private	const string		wordForDevice					= "H2S Analyzer";
		/// <summary>
		/// Last revision before observed behaviour differences
		/// </summary>
		private const uint			oldRev							= 591369;
		#endregion

		#region Construction
		
		///<summary>
		/// Standard Constructor
		///</summary>
		public Application( ) : base( )
		{
		}
		
		#endregion
		
		#region Device Initialization

		/// <summary>
		/// _setApp must run first, because the indexer lookup of the analog input section depends
		/// on the sections it installs; then analog input 0 is tagged as an H2S sensor.
		/// </summary>
		protected void _setAppAndIO( Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[ ] sections )
		{
			_setApp( dInfo, pIApp, sections ); 
			IAnalogIns a = this[ SectionCode.Setup_Analog_Input ] as IAnalogIns; 
			a.AnalogInputs[ 0 ].SensorClass = edbSensorClass.H2S;
		}
		#endregion 

		#region Required Member Implements

		public DeviceContext Context
		{
			get
			{
				return DeviceContext.H2S;
			}
		}
		/// <summary>
		/// A halted result always reads "Idle". Otherwise the firmware version picks the table:
		/// State 10 gives "Analysis" on 9.7 but "Hunting" on 9.8 or on any non-9 major. A State
		/// beyond the chosen table gives null.
		/// </summary>
		public string AnalysisStateDesc( ICoreResults res )
		{
			if ( res.Halted )
			 return "Idle";
			if ( discInfo.Major == 9 && discInfo.Minor < 8 )
				return res.State < _analysisStates.Length ? _analysisStates[ res.State ] : null;
			return res.State < _analysisStates1.Length ? _analysisStates1[ res.State ] : null;
		}
		/// <summary>
		/// Maps a stream's type to a chart label, or returns null when the stream slot is empty or
		/// the type is not handled. For example, a manual event on a calibration stream with
		/// runTotal 2 and ValidRunCount 3 gives "Analysis"; with runTotal 3 it gives "Calibration".
		/// </summary>
		public string AnalysisStateDesc( byte streamID, byte evTyp, byte runCount, byte runTotal )
		{
			IProductStreams	pObj = (IProductStreams) this [ SectionCode.Setup_Streams ];
			IProductStream	sObj;

			sObj = pObj.Array[streamID];
			if ( sObj != null )
			{

				#region Process Analysis
				if ( sObj.StrType == edbProductStreamType.Process )
					return wordForChart;
				#endregion

				#region Cal or Zero or Reference

				else if ( sObj.StrType == edbProductStreamType.Calibration || sObj.StrType == edbProductStreamType.Baseline )
				{
					if ( DeviceEvents.ToClass( evTyp ) == DeviceEvents.edbClassification.Manual )
						if ( runTotal < sObj.ValidRunCount )
							return wordForChart; // manuals to be used for charting only, never to adjust coefficients
					return "Calibration";
				}
				else if ( sObj.StrType == edbProductStreamType.Reference )
				{
					return "Reference";
				}
				#endregion

			}
			return null;
		}
		/// <summary>
		/// Codes 0 to 4 return the matching _subStates label; any other byte returns null.
		/// </summary>
		public static string SubState( byte code )
		{
			switch ( code )
			{
				case 0: return _subStates[ 0 ];
				case 1: return _subStates[ 1 ];
				case 2: return _subStates[ 2 ];
				case 3: return _subStates[ 3 ];
				case 4: return _subStates[ 4 ];
				default: return null;
			}
		}
		/// <summary>
		/// Only ReportDocumentType.Analysis has a format; this matches the cases FormatReport
		/// handles.
		/// </summary>
		public bool HasReportFormat( ReportDocumentType rType )
		{
			switch ( rType ) 
			{
				case ReportDocumentType.Analysis:
					return true;
			}
			return false;
		}
		/// <summary>
		/// Fixed at two traces; CreateSimulator supplies a simulator for trace 0 only.
		/// </summary>
		public int AnalysisTraceCount
		{
			get
			{
				return 2;
			}
		}
		/// <summary>
		/// Returns a simulator only for trace 0 and only when the revision code is at or below
		/// oldRev; every other combination returns null.
		/// </summary>
		public ATraceSimulator CreateSimulator( int traceIndex )
		{
			if ( traceIndex == 0 )
				if ( discInfo.ApplicationRevisionCode <= oldRev )
					return new SimulationH2S( );
			return null;
		}
		/// <summary>
		/// What words to replace the title "Analysis" with.
		/// </summary>
		public string WordReplaceChart
		{
			get
			{
				return wordForChart;
			}
		}
		/// <summary>
		/// What words to replace the label "H2S Analyzer" with.
		/// </summary>
		public string WordReplaceDevice
		{
			get
			{
				return wordForDevice;
			}
		}
		/// <summary>
		/// Starts the retrieval chain. With a null callback, or when no collection can be created,
		/// nothing is read and no callback ever fires. count becomes the collection size that
		/// anaAllGetNext stops at.
		/// </summary>
		public void RetrieveAllAnalysis( CommOnRecieveAnalysisReportInfo callback, int count )
		{
			// get the index
			//
			if ( callback != null )
			{
				anaCollection = iApp.CreateResultsCollection( SectionCode.Result_Analysis, count ); 
				if ( anaCollection != null )
				{
					anaCallback = callback;
					anaCollection.Array.Clear( );
					// Offset 0 of the archive with bit 24 (16777216 = 1 << 24) set; the 4-byte
					// read returns the archive's current index.
					uint key = CreateKey( OSAccessCode.Device_Analysis_Archive, (uint)0 ) | 16777216u;
					XPlatformInterconnect.Read( iLink, null, key, 4, anaAllRxIndex );
				}
			}
		}
		/// <summary>
		/// On success, stores the index and begins the record reads. On failure, reports the
		/// still-empty collection.
		/// </summary>
		void anaAllRxIndex( CommResponseCode code, Stream stream, object asyncObj )
		{
			//
			// got the index
			//
			if ( code == CommResponseCode.Success && anaCallback != null)
			{
				// Rewinds so the uint is parsed from byte 0 whatever position the stream was left
				// at.
				stream.Seek( 0, SeekOrigin.Begin );
				anaIndex = Serialization.ReadUInt32( stream );	
				if ( anaIndex == UInt32.MaxValue )
					anaIndex = 0; // empty archive
				anaAllGetNext( );
			}
			else if ( anaCallback != null )
			{
				anaCallback( anaCollection );
				anaCallback = null;
			}
		}
		void anaAllGetNext( )
		{
			// Reading stops once the collection holds as many records as were requested, even if
			// the device has more. The loop only moves forward when a read succeeds, so a failed
			// read ends the retrieval and the callback gets the records read so far.
			if ( anaCollection.Array.Count < anaCollection.Array.Length )
			{
				// Converts the element size from bits to bytes, for example 384 bits to 48 bytes;
				// it is used both as the read length and as the slot stride.
				ushort size = (ushort)( anaCollection.Array.ElementBitSize >> 3 );
				// Progress text such as "<name> # 3::10" for the third of ten records.
				string sMess = string.Format( "{0} # {1}::{2}", Language.Name( 241, iApp ), anaCollection.Array.Count + 1, anaCollection.Array.Length );
				// Byte offset of the slot: slot 5 with 48-byte records gives 240.
				uint itemIndex = ( anaIndex * size );
				uint key = CreateKey( OSAccessCode.Device_Analysis_Archive, itemIndex );

				XPlatformInterconnect.Read( iLink, sMess, key, size, anaAllRxData );
				// Walks backward through the slots. From slot 0 it wraps to 15552 / size - 1,
				// which is 323 for 48-byte records.
				if ( anaIndex != 0 )
					anaIndex -= 1;	// scroll pointer
				else 
					anaIndex = (uint)15552 / size - 1; // reset scroll pointer
			}
			else
			{
				if ( anaCallback != null )
				{
					anaCallback( anaCollection );
					anaCallback = null;
				}
			}
		}
		/// <summary>
		/// Each successful read adds one record and requests the next. A failed read ends the chain
		/// and hands over the records read so far.
		/// </summary>
		void anaAllRxData( CommResponseCode code, Stream stream, object asyncObj )
		{
			if ( code == CommResponseCode.Success && anaCallback != null )
			{
				stream.Seek( 0, SeekOrigin.Begin );
				// Add appends a new element, so Array.Count grows by one; that growth is what
				// eventually stops anaAllGetNext.
				IAnalysisResult	pObj = anaCollection.Array.Add( ) as IAnalysisResult;
				pObj.Read( stream );
				anaAllGetNext( );
			}
			else if ( anaCallback != null )
			{
				anaCallback( anaCollection );
				anaCallback = null;
			}
		}
		/// <summary>
		/// Delegates to the shared DeviceCore helper with no device-specific handling.
		/// </summary>
		public IVariableAttribute ArchiveKeyCreate( IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt )
		{
			return DeviceCore._archiveKeyCreate( iSec, aObj, recordIndex, fieldIndex, dt );
		}
		public string ArchiveKeyResolve( IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath )
		{
			return DeviceCore._archiveKeyResolve( iApp, key, out recordIndex, out fieldIndex, out dt,getPath);
		}
		/// <summary>
		/// Multi-result report: every group is written, followed by per-stream statistics; any type
		/// other than Analysis gives null.
		/// </summary>
		public ReportDocument FormatReport( ReportDocumentType typ, string title, List<AnalysisReportGroup> list )
		{
			switch ( typ )
			{
				case ReportDocumentType.Analysis:
					return _getAnalysisReports( title, list );
			}
			return null;
		}
		/// <summary>
		/// Single-result report titled with language entry 250 for this device's context.
		/// </summary>
		public ReportDocument FormatReport( ReportDocumentType typ, string title, AnalysisReportGroup rpt )
		{
			switch ( typ )
			{
				case ReportDocumentType.Analysis:
					return _formatSingleton( rpt, _initReport ( title, 250, Context ) );
			}
			return null;
		}
		#endregion

		#region Private Static Methods

		/// <summary>
		/// Common Entry Code.  We initialized the report document.
		/// </summary>
		static ReportDocument _initReport( string pTitle, int languageID, DeviceContext ctx )
		{
			// The title is one line, "pTitle : <language name>". Info starts empty so later steps
			// can append to it.
			ReportDocument	rptDoc;
			
			rptDoc = new ReportDocument( );
			rptDoc.Title = new string[] { string.Format( "{0} : {1}", pTitle, Language.Name( languageID, null, ctx ) ) };
			rptDoc.Info = new List<string>( );
			return rptDoc;
		}
		/// <summary>
		/// Returns the first index of the smallest value, so ties keep the earliest; [3, 1, 1]
		/// gives 1. The list must not be empty, because values[0] is read unguarded.
		/// </summary>
		static int _minIndex( List<float> values )
		{
			float	bf = values[ 0 ];
			int		bi = 0;
			for ( int i = 1; i < values.Count; i++ )
			{
				if ( values[ i ] < bf ) { bf = values[ i ]; bi = i; }
			}
			return bi;
		}
		/// <summary>
		/// Mirror of _minIndex: the first index of the largest value; [2, 5, 5] gives 1.
		/// </summary>
		static int _maxIndex( List<float> values )
		{
			float	bf = values[ 0 ];
			int		bi = 0;
			for ( int i = 1; i < values.Count; i++ )
			{
				if ( values[ i ] > bf ) { bf = values[ i ]; bi = i; }
			}
			return bi;
		}
		/// <summary>
		/// One named column of samples, collected across a stream's results for a single
		/// calibration item.
		/// </summary>
		struct Stats
		{
			public	string			Name;
			public	List<float>		Values;
			public	Stats( string name )
			{
				Name = name; Values = new List<float>( );
			}
		}
		/// <summary>
		/// First writes each group in input order through _formatSingleton. It then groups results
		/// by StreamID and, for each calibration item of a stream, reports gain, component value,
		/// sensor readings and tick counts across that stream's results.
		/// </summary>
		protected static ReportDocument _getAnalysisReports( string pTitle, List<AnalysisReportGroup> list )
		{
			ReportDocument	rptDoc = _initReport( pTitle, 250, DeviceContext.H2S );
            AnalysisReportGroup[] apAn = UICoreDevice._getList( list );
			List<List<AnalysisReportGroup>>
						byStream = new List<List<AnalysisReportGroup>>( );
			if ( apAn != null && apAn.Length != 0 )
			{
				// create lists by stream
				//
				for ( int t = 0; t < apAn.Length; t++ )
				{
					AnalysisReportGroup	rSet = apAn[ t ];
					// Grows the list until StreamID is a valid index. StreamID 3 on an empty list
					// adds four lists; lists 0 to 2 stay empty and are skipped later.
					while ( byStream.Count <= rSet.Results.StreamID )
						byStream.Add ( new List<AnalysisReportGroup> ( ) );
					byStream[ rSet.Results.StreamID ].Add( rSet );
					_formatSingleton( rSet, rptDoc );
				}
				// report the stats
				//
				IDeviceApplication		iApp = apAn[ 0 ].IApp;
				IMoleComponentCalTables	cObj = iApp[ SectionCode.Archive_Calibration_Tables ] as IMoleComponentCalTables;
				foreach ( List<AnalysisReportGroup> rLst in byStream )
				{
					if ( rLst != null && rLst.Count > 0 )
					{
						string			streamName = UICoreDevice._fmtStreamName( iApp, rLst[ 0 ].Results.StreamID );
						rptDoc.Info.Add( " " );
						rptDoc.Info.Add( "<lineof:->" );
						rptDoc.Info.Add( string.Format( "{0} : {1}", streamName, Language.Name( 546 ) ) ); // "Stats"
						// The first result's calibration table decides which items are reported
						// for the whole stream.
						IMoleComponentCalTable calTab1 = cObj.Tables[ rLst[ 0 ].Results.CalibrationTableID ];
						for ( int t = 0; t < calTab1.Array.Count; t++ )
						{
							IMoleComponentCalItemPD cItem = calTab1.Array[ t ] as IMoleComponentCalItemPD;
							string			sname = iApp.GetPivotName( cItem.PivotID );
							float			fsVal = cItem.ReportRange;
							float			spVal = cItem.Span;
							List<Stats>		stts = new List<Stats>( );
							
							stts.Add( new Stats( "Gain" ) );
							stts.Add( new Stats( sname ) );
							stts.Add( new Stats( Language.Name( 356 ) ) ); // at zero
							stts.Add( new Stats( Language.Name( 357 ) ) ); // at zero time
							stts.Add( new Stats( Language.Name( 358 ) ) ); // at start
							stts.Add( new Stats( Language.Name( 359 ) ) ); // at start time
							stts.Add( new Stats( Language.Name( 360 ) ) ); // at end
							stts.Add( new Stats( Language.Name( 361 ) ) ); // at end time

							foreach ( AnalysisReportGroup pSet in rLst )
							{
								// Each result is matched by item position t in its own calibration
								// table; the result item is then found by that item's PivotID.
								IMoleComponentCalItemPD cItem1 = pSet.CalibrationTable.Array[ t ] as IMoleComponentCalItemPD;
								if ( cItem1 != null )
								{
									IAnalysisResultItemPD	rItem = null;
									// Takes the first result item with a matching PivotID.
									for ( int i = 0; i < pSet.Results.Array.Count; i++ ) if ( pSet.Results.Array[ i ].PivotID == cItem1.PivotID )
									{
										rItem = pSet.Results.Array[ i ] as IAnalysisResultItemPD;
										break;
									}
									if ( rItem != null )
									{
										// All eight lists are filled together, so a given index
										// refers to the same result in each list.
										stts[ 0 ].Values.Add( SimulationH2S.CalculateGain( cItem1.Span, (float)cItem1.B, rItem ) );
										stts[ 1 ].Values.Add( rItem.GetComponentValue( cItem1 ) );
										stts[ 2 ].Values.Add( rItem.SensorValueAtZero );
										// Tick counts are divided by 15 for display; 450 ticks
										// shows as 30.
										stts[ 3 ].Values.Add( rItem.TicksAtZero / 15f );
										stts[ 4 ].Values.Add( rItem.SensorValueAtStart );
										stts[ 5 ].Values.Add( rItem.TicksAtStart / 15f );
										stts[ 6 ].Values.Add( rItem.SensorValueAtEnd );
										stts[ 7 ].Values.Add( rItem.TicksAtEnd / 15f );
									}
								}
							}
							// If no result in this stream has an item for this pivot, the values
							// list is empty and the entry is skipped.
							if ( stts[ 1 ].Values.Count == 0 )
								continue;
							// iLo and iHi come from the component values and are reused to trim
							// the gain list, which lines up because of the parallel filling.
							int		iLo = _minIndex ( stts[ 1 ].Values );
							int		iHi = _maxIndex ( stts[ 1 ].Values );
							double	dev0 = Miscellaneous.StandardDev( stts[ 1 ].Values );
							// The second deviation leaves out the lowest and highest samples.
							double	dev1 = Miscellaneous.StandardDevElim( stts[ 1 ].Values, iLo, iHi );

							// Expressed as a percentage of the report range: dev1 0.05 with range
							// 10 gives 0.5. A zero range shows the raw deviation instead.
							double	devP = ( fsVal != 0 )? ( dev1 / fsVal * 100 ): dev1;

							double	avgGn = 0, avgGnC = 0;
							// Averages the gains without the min and max positions. When iLo
							// equals iHi, only one sample is dropped; with a single sample avgGnC
							// stays 0 and the average shows 0.
							for ( int q = 0; q < stts[ 0 ].Values.Count; q++)
							{
								if ( q != iLo && q != iHi) // eliminate lo & hi
								{
									avgGn += stts[ 0 ].Values[ q ];
									avgGnC++;
								}
							}
							if ( avgGnC > 0 )
								avgGn /= (double)avgGnC;

							rptDoc.Info.Add( sname );
							rptDoc.Info.Add( string.Format( "Cal. Gas\t{0:F2}", spVal ) );
							rptDoc.Info.Add( string.Format( "Calc. Gain\t{0:F3}", avgGn ) );
							rptDoc.Info.Add( string.Format( "%FS\t\t{0:F3}", devP ) );
							// The summary grid has one component row followed by average,
							// deviation, min and max rows for the remaining six lists.
							rptDoc.AddGridHeader( "Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1" );
							rptDoc.Info.Add( string.Format( "{0}\t{1:F4}\t{2:F2}\t{3:F2}\t{4:F4}", 
								stts[ 1 ].Name, dev0, stts[ 1 ].Values[ iLo ], stts[ 1 ].Values[ iHi ], dev1 ) );
							for ( int q = 2; q < stts.Count; q++ )
							{
								// calculate the avg, stddev, min, max
								rptDoc.Info.Add( UICoreDevice._formatStats( stts[ q ].Name, stts[ q ].Values ) );
							}
							rptDoc.AddGridTerminator ( );
						}

					}
				}
			}
			return rptDoc;
		}
		#endregion

		#region Private Static Methods

		/// <summary>
		/// Writes one result: the common header, three motor sensor values in mV, the name of the
		/// analog input used as motor monitor, then a grid with one row per result item.
		/// </summary>
		static ReportDocument _formatSingleton( AnalysisReportGroup rpt, ReportDocument doc )
		{
			IAnalysisResultPD	res = rpt.Results as IAnalysisResultPD;
			
			// header section
			UICoreDevice._getHeader( rpt, doc );

			// expand that content
			doc.Info.Add( " " );
			float	sv1 = res.SensorValueAtStartMotor;
			float	sv2 = res.SensorValueAtTermMotor;
			float	sv3 = res.SensorValueDeltaMotor;

			doc.Info.Add( string.Format( "{0}@\t{1:F3} mV", Language.Name( 376 ), sv1 ) );
			doc.Info.Add( string.Format( "{0}@\t{1:F3} mV", Language.Name( 377 ), sv2 ) );
			doc.Info.Add( string.Format( "{0}:\t{1:F3} mV", Language.Name( 378 ), sv3 ) );
			// SensorIndexOfMotorMonitor indexes the application's analog inputs directly.
			doc.Info.Add( string.Format( "{0}:\t{1}", Language.Name( 387 ), ( (IAnalogIns)rpt.IApp[ SectionCode.Setup_Analog_Input ] ).AnalogInputs[ res.SensorIndexOfMotorMonitor ].Name ) );
			doc.Info.Add( " " );

			//
			// H2S atz---
			//
			StringBuilder	sbd = new StringBuilder( );
			sbd.Append( Language.Name( 386 ) );
			sbd.AppendFormat( "\t{0}", Language.Name( 177 ) ); // concentration
			sbd.AppendFormat( "\t{0}", Language.Name( 356 ) ); // GainSig
			sbd.AppendFormat( "\t{0}", Language.Name( 357 ) ); // GainTime
			sbd.AppendFormat( "\t{0}", Language.Name( 358 ) ); // ConcSig
			sbd.AppendFormat( "\t{0}", Language.Name( 359 ) ); // ConcTime
			sbd.AppendFormat( "\t{0}", Language.Name( 360 ) ); // PermSig
			sbd.AppendFormat( "\t{0}", Language.Name( 361 ) ); // PermTime
			sbd.AppendFormat( "\t{0}", Language.Name( 379 ) ); // Temp
			sbd.AppendFormat( "\t{0}", Language.Name( 383 ) ); // Pressure
			sbd.AppendFormat( "\t{0}", Language.Name( 384 ) ); // Gain
			doc.AddGridHeader( sbd.ToString( ) );
			for ( int t = 0; t < res.Array.Count; t++ )
			{
				IAnalysisResultItemPD	rr = res.Array[ t ] as IAnalysisResultItemPD;
				// Here PivotID is used directly as a position in the calibration table, and items
				// outside that range are left out of the grid.
				if ( rr.PivotID >= 0 && rr.PivotID < rpt.CalibrationTable.Array.Count )
				{
					IMoleComponentCalItemPD	cc = rpt.CalibrationTable.Array[ rr.PivotID ] as IMoleComponentCalItemPD;
					// Clears the builder, which still holds the header text, so that each row
					// starts empty.
					sbd.Remove( 0, sbd.Length );
					sbd.Append( rpt.IApp.GetPivotName ( rr.PivotID ) );
					sbd.AppendFormat( "\t{0:F2}", rr.GetComponentValue( cc ) );
					sbd.AppendFormat( "\t{0:F2}", rr.SensorValueAtZero );
					sbd.AppendFormat( "\t{0:F2}", rr.TicksAtZero / 15f );
					sbd.AppendFormat( "\t{0:F2}", rr.SensorValueAtStart );
					sbd.AppendFormat( "\t{0:F2}", rr.TicksAtStart / 15f );
					sbd.AppendFormat( "\t{0:F2}", rr.SensorValueAtEnd );
					sbd.AppendFormat( "\t{0:F2}", rr.TicksAtEnd / 15f );
					// The last column is the calibration item's Factor, shown to three decimals.
					sbd.AppendFormat( "\t{0:F3}", cc.Factor );
					doc.Info.Add ( sbd.ToString() );
				}
			}
			doc.AddGridTerminator ( );
			sbd.Remove( 0, sbd.Length );

			//
			// return the string as is
			//
			return doc;
		}
		#endregion
	}
}
