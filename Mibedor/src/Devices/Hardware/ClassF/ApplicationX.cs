/*
 * Device application for a controller with four analysis slots. It answers UI queries about
 * streams, pivots, physical constants and run states from its configuration sections, and sends
 * reads and writes to the device over iLink through XPlatformInterconnect, each addressed by a
 * 32-bit key. Archive downloads run as a callback chain that fills a results collection one record
 * per reply until it is full, the data ends or a stop flag is set. Live charting reads the four
 * slot results once, then polls the blackbox ring, turning each entry into samples, cycle starts
 * and cycle ends until it is cancelled.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using Mibedor;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.Formatting;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Hardware.ClassF.SerialNumbers;

namespace Mibedor.Devices.Hardware.ClassF
{
    /// <summary>
    /// Its fields carry state between the asynchronous callbacks: requestToTerminate for archive
    /// downloads, chartCollectionCancel for charting and result matching, and the lazily created
    /// config reader and writer. Each device request passes its state object through the async
    /// parameter, and each handler casts that object back.
    /// </summary>
    internal class ApplicationX
        : UICoreDevice
    {
        //---[variables]-----------------------------------------------------------------------

        // buffering for sequencing/webview requests
        private uint pollIndex = 0;

        // (optional) requests for simulator for display purposes
        private ATraceSimulator[] createdSims = new ATraceSimulator[ 2 ];

        /// <summary>
        /// 256 * 1024 * 1024 is 268,435,456 bytes, and ArchiveSize returns it unchanged.
        /// </summary>
        private const uint ArchiveSz = 256 * 1024 * 1024;


        //---[properties]-----------------------------------------------------------------------

        private ConfigReader _configReader = null;
        /// <summary>
        /// Created on the first ConfigWrite and reused for every later write, just as _configReader
        /// is created on the first ConfigRead.
        /// </summary>
        private ConfigWriter _configWriter = null;

	    protected const string AppIdS	=	"B1AF29E6-61A4-4983-95E6-4D2B729EB0BB";
	    protected const string AppTitle	=	"HybridX Controller";	
	    
	    /// <summary>
	    /// Stop flag for the archive download chain. The Retrieve methods set it when they are
	    /// called with a null callback, and procInit clears it when a new download starts.
	    /// </summary>
	    private bool requestToTerminate = false;

        /// <summary>
        /// WordReplaceChart and WordReplaceDevice return these two words.
        /// </summary>
        private const string wordForChart = "Chart";
        private const string wordForDevice = "HybridX";

        /// <summary>
        /// Prompt texts passed with device reads: infoText for single report reads, and syncText
        /// for the live chart and blackbox reads.
        /// </summary>
        private const string infoText = "Getting Analysis";
        private const string syncText = "Sync.";
        private const int maxVirtualMachines = 4;

        // +++++
        private SNDBRecordController fingerPrint;
        /// <summary>
        /// Exposes the record controller as a plain object. It stays null until UpdateFingerpring
        /// has run.
        /// </summary>
        public Object Fingerprint { get { return fingerPrint; } }
        /// <summary>
        /// Classifies the device by the sensor types in its I/O channel setup. Exactly one of CO2,
        /// H2O, H2S, O2 or TCD gives that context, with TCD mapping to GasChromatograph. Two
        /// different types give Hybrid. For example, with CO2 and O2 both present, the O2 check
        /// finds ctx already set to CO2 and returns Hybrid.
        /// </summary>
        public DeviceContext Context 
        { 
            get
            {
                // The Setup_IOChannels section is cast with as. If the section is not an
                // IAcanthaIOCards, def is null and the first HasSensorType call throws.
                IAcanthaIOCards def = this[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
                // b records whether a sensor class has already been found; the first match sets
                // ctx, and any later, different match returns Hybrid at once.
                bool b = false;
                // Hybrid is the starting value, so a setup with none of the five sensor types also
                // reports Hybrid.
                DeviceContext ctx = DeviceContext.Hybrid;
                if( def.HasSensorType( edbSensorClass.CO2 ) )
                {
                    if( !b )
                    {
                        b = true;
                        ctx = DeviceContext.CO2;
                    }
                    else if( ctx != DeviceContext.CO2 )
                        return DeviceContext.Hybrid;
                }
                if( def.HasSensorType( edbSensorClass.H2O ) )
                {
                    if( !b )
                    {
                        b = true;
                        ctx = DeviceContext.H2O;
                    }
                    else if( ctx != DeviceContext.H2O )
                        return DeviceContext.Hybrid;
                }
                if( def.HasSensorType( edbSensorClass.H2S ) )
                {
                    if( !b )
                    {
                        b = true;
                        ctx = DeviceContext.H2S;
                    }
                    else if( ctx != DeviceContext.H2S )
                        return DeviceContext.Hybrid;
                }
                if( def.HasSensorType( edbSensorClass.O2 ) )
                {
                    if( !b )
                    {
                        b = true;
                        ctx = DeviceContext.O2;
                    }
                    else if( ctx != DeviceContext.O2 )
                        return DeviceContext.Hybrid;
                }
                if( def.HasSensorType( edbSensorClass.TCD ) )
                {
                    if( !b )
                    {
                        b = true;
                        ctx = DeviceContext.GasChromatograph;
                    }
                    else if( ctx != DeviceContext.GasChromatograph )
                        return DeviceContext.Hybrid;
                }
                // Reached only when at most one of the five types was found, so ctx holds that
                // type or the Hybrid default.
                return ctx;
            } 
        }

        /// <summary>
        /// The new controller is assigned to the field before ReadFromDevice runs. If the read
        /// throws, Fingerprint returns the new, partly filled controller, not the previous one.
        /// </summary>
        public void UpdateFingerpring( Stream stream )
        {
            fingerPrint = new SNDBRecordController();
            fingerPrint.ReadFromDevice( stream );
        }

        #region ICoreApplication & IChartQueryService Members

        /// <summary>
        /// Maps the reported state code to a display word: 0 is Idle, 1-3 are Purge, and 4-5 are
        /// delegated to the stream-based overload with the current stream, event type and run
        /// counts.
        /// </summary>
        public virtual String AnalysisStateDesc( ICoreResults res )
        {
            // A halted device is shown as idle, whatever state it reports.
            if( res.Halted )
                return "Idle";

            switch( res.State )
            {
                case 0: return "Idle";
                case 1:
                case 2:
                case 3: return "Purge";
                case 4:
                case 5: return AnalysisStateDesc( res.CurrentStream
                    , res.CurrentStreamEventType
                    , res.CurrentStreamRunCount
                    , res.CurrentStreamRunTotal );
            }
            // States outside 0-5 have no description and give null.
            return null;
        }

        /// <summary>
        /// Describes the running stream by its type: Process gives Analysis, Reference gives
        /// Reference, and Calibration or Baseline give Calibration, except for early manual runs.
        /// For example, a manual run on a calibration stream with runTotal 2 and ValidRunCount 3
        /// gives Analysis; with runTotal 3 it gives Calibration.
        /// </summary>
        public virtual String AnalysisStateDesc( byte streamID, byte evTyp, byte runCount, byte runTotal )
        {
            try
            {
                IProductStream iStream = _getStream( streamID );
                // A stream type not listed in the switch also falls through to the null result.
                if( iStream != null )
                    switch( iStream.StrType )
                    {
                        case edbProductStreamType.Process:
                            return "Analysis";
                        case edbProductStreamType.Calibration:
                        case edbProductStreamType.Baseline:
                            // A manual run of a calibration or baseline stream counts as analysis
                            // until runTotal reaches the stream's ValidRunCount.
                            if( DeviceEvents.ToClass( evTyp ) == DeviceEvents.edbClassification.Manual )
                                if( runTotal < iStream.ValidRunCount )
                                    return "Analysis";
                            return "Calibration";
                        case edbProductStreamType.Reference:
                            return "Reference";
                    }
            }
            catch
            {
            }
            // Any lookup error gives null, as does a missing stream.
            return null;

        }

        /// <summary>
        /// True for exactly the three types that the list overload of FormatReport can build:
        /// Analysis, RawAnalysis and Calibration. Every other type gives false.
        /// </summary>
        public bool HasReportFormat( ReportDocumentType rType )
        {
            switch( rType )
            {
                case ReportDocumentType.Analysis:
                case ReportDocumentType.RawAnalysis:
                case ReportDocumentType.Calibration:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fixed at 16, so CreateSimulator accepts trace indexes 0 to 15.
        /// </summary>
        public int AnalysisTraceCount
        {
            get
            {
                return 16;
            }
        }

        public ATraceSimulator CreateSimulator( int traceIndex )
        {
            // Simulators are cached, one per sensor type, and shared by all traces of that type;
            // only H2S and TCD inputs have one.
            if( traceIndex >= 0 && traceIndex < AnalysisTraceCount )
            {
                // Searches the analog inputs for the one whose Ordinal equals traceIndex. The
                // first match decides: an input of any other sensor class returns null at once,
                // without looking at later inputs.
                IAnalogIns def = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                for( int n = 0; n < def.AnalogInputs.Count; n++ )
                    if( def.AnalogInputs[ n ].Ordinal == traceIndex )
                        switch( def.AnalogInputs[ n ].SensorClass )
                        {
                            case edbSensorClass.H2S:
                                if( createdSims[ 0 ] == null )
                                    createdSims[ 0 ] = new SimulationH2SHybrid();
                                return createdSims[ 0 ];
                            case edbSensorClass.TCD:
                                if( createdSims[ 1 ] == null )
                                    createdSims[ 1 ] = new SimulationGCHybrid();
                                return createdSims[ 1 ];
                            default:
                                return null;
                        }
            }
            // Reached for an index outside 0-15, or when no analog input has that ordinal.
            return null;
        }

        public string WordReplaceChart
        {
            get { return wordForChart; }
        }

        public string WordReplaceDevice
        {
            get { return wordForDevice; }
        }
        #endregion

        #region IArchives Members

        /// <summary>
        /// Starts downloading up to count records from the analysis archive and hands the filled
        /// collection to callback when done. A null callback instead raises the stop flag for a
        /// download already running.
        /// </summary>
        public void RetrieveAllAnalysis( CommOnRecieveAnalysisReportInfo callback, int count )
        {
            if( callback == null )
                requestToTerminate = true;
            else
                procInit( callback, ArchiveID.Analysis, OSAccessCode.Device_Analysis_Archive, count );
        }
        /// <summary>
        /// Calibration counterpart of RetrieveAllAnalysis. It fills an Archive_Calibration_Tables
        /// collection from the calibration change log archive, and a null callback raises the same
        /// shared stop flag.
        /// </summary>
        public void RetrieveCalibrationResults( CommOnRecieveAnalysisReportInfo callback, int count, int calTableID )
        {
            if( callback == null )
                requestToTerminate = true;
            else
                procInit( callback, ArchiveID.Calibration, OSAccessCode.Device_CalTable_ChangeLog, count );
        }

        /// <summary>
        /// First step of the download chain. It clears the stop flag, creates an empty results
        /// collection whose capacity sets how many records will be requested, and reads the archive
        /// index. procIndex continues the chain when the reply arrives.
        /// </summary>
        private void procInit( CommOnRecieveAnalysisReportInfo callback, ArchiveID id, OSAccessCode osCode, int count )
        {
            requestToTerminate = false;

            // Calibration downloads fill an Archive_Calibration_Tables collection; every other
            // archive ID uses Result_Analysis.
            SectionCode sCode = ( id == ArchiveID.Calibration ) ?
                SectionCode.Archive_Calibration_Tables : SectionCode.Result_Analysis;

            // A count of zero or less reads 10 records.
            IAnalysisResults iArchive = iApp.CreateResultsCollection( sCode, ( count <= 0 ) ? 10 : count );

            // The reader carries the archive ID, the collection and the caller's callback through
            // every asynchronous step as the async object.
            ArchiveRepeatReader reader = new ArchiveRepeatReader( iApp, id, iArchive, callback );
            // Reads InitSize bytes at InitKey. ParseInitResponse must see this reply before
            // GetNextKeyAndParameters can build record keys.
            XPlatformInterconnect.Read( iLink, "Archive Index", reader.InitKey, reader.InitSize, new CommOnReceiveData( procIndex ), reader );
        }

        private void procIndex( CommResponseCode code, Stream stream, object asyncObj )
        {
            // Set when a null callback is passed; every step of the read chain checks it and
            // stops.
            if( requestToTerminate )
            {
                return;
            }

            // A failed index read ends the chain here without calling the callback, so the caller
            // gets no result at all.
            if( code == CommResponseCode.Success )
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;

                reader.ParseInitResponse( stream );
                // Records are requested only after the index reply has been parsed into the
                // reader.
                procGetNext( reader );
            }
        }

        private void procGetNext( ArchiveRepeatReader reader )
        {
            if( requestToTerminate )
            {
                return;
            }

            IAnalysisResults iAnalysisResult = reader.AsyncObject as IAnalysisResults;
            // Records still to read: the collection's capacity minus the records already filled.
            int rstCount = iAnalysisResult.Array.Length - iAnalysisResult.Array.Count;
            // Example: a capacity of 10 with 3 records filled gives rstCount 7 and the prompt
            // "Reading 4 of 10".
            if( rstCount > 0 )
            {
                //---format prompt
                String prompt = String.Format( "Reading {0} of {1}",
                    ( iAnalysisResult.Array.Count + 1 ),
                    iAnalysisResult.Array.Length );

                //---read
                uint key = reader.GetNextKeyAndParameters( iAnalysisResult.Array.Count, rstCount );
                // Each reply goes to procReceiveData, which appends one record and calls back
                // here. Records are therefore fetched one request at a time until the collection
                // is full or the data ends.
                XPlatformInterconnect.Read( iLink, prompt, key, (ushort)reader.ArchiveRecordSize,
                    new CommOnReceiveData( procReceiveData ), reader, reader.Stream );
            }
            else
            {
                // The collection is full, so the download is complete and the caller gets every
                // record.
                try
                {
                    // The caller's exceptions are swallowed so they cannot break the read loop.
                    reader.ReportInfoCallback( iAnalysisResult );
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles one record reply. On success it appends and parses a record, then either asks
        /// for the next one or, when the record marks the end of valid data, reports what has been
        /// gathered. A failed reply is retried through procGetNext.
        /// </summary>
        private void procReceiveData( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( requestToTerminate )
            {
                return;
            }

            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            IAnalysisResults iAnalysisResult = reader.AsyncObject as IAnalysisResults;

            if( code == CommResponseCode.Success )
            {
                //---terminate loop on exception, write logbook entry
                bool bytes0001 = false;
                // Array.Add appends an empty record and returns it. A record that fails to parse
                // or check must therefore be removed again, which both branches below do.
                IAnalysisResult result = iAnalysisResult.Array.Add() as IAnalysisResult;
                try
                {
                    // The first 4 bytes of each reply come before the record data and are skipped.
                    stream.Seek( 4, SeekOrigin.Begin );
                    result.Read( stream );
                    // A zero timestamp or a start year later than the current year is taken as the
                    // end of valid data; the record is dropped and the results gathered so far are
                    // reported.
                    if( ( result.Timestamp == 0 ) || ( result.StartedAt.Year > DateTime.Now.Year ) )
                    {
                        // record is corrupt, remove last
                        iAnalysisResult.Array.RemoveAt( iAnalysisResult.Array.Count - 1 );
                        // Setting the flag sends control to the reporting branch instead of
                        // another read. The count stays at the value it had before this reply.
                        bytes0001 = true;
                    }
                }
                catch
                {
                    // record is corrupt, remove last
                    iAnalysisResult.Array.RemoveAt( iAnalysisResult.Array.Count - 1 );
                    bytes0001 = true;
                }
                if( bytes0001 )
                {
                    try
                    {
                        reader.ReportInfoCallback( iAnalysisResult );
                    }
                    catch
                    {
                    }
                }
                else
                    procGetNext( reader );
            }
            else
            {
                // Nothing in this chain resets FailCount after a success. The two-failure limit
                // therefore counts all failures during the download, not just consecutive ones.
                reader.FailCount++;
                // One failed read is retried; a second failure reports what has been collected.
                if( reader.FailCount < 2 )
                {
                    // try again
                    procGetNext( reader );
                    // next read
                }
                else
                {
                    // stop
                    try
                    {
                        reader.ReportInfoCallback( iAnalysisResult );
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region Mode port comms Members

        // I.e., there may be different versions of the same struct/object,
        // and they can exchange non-critical info via their _sync_ counterparts
        // to make the communication job easier (e.g. poll).
        public void Sync( IDeviceApplication iApp )
        {
            // Only the poll position is carried over, and only from another ApplicationX.
            if( iApp is ApplicationX )
                pollIndex = ( ( ApplicationX )iApp ).pollIndex;
        }

        public string GetPivotName( int index )
        {
            // The pivot table is fetched from the section lookup by its SectionCode value.
            // GetPivotDesc and PivotCount use the same lookup.
            IPivotTable ioTable = _lookupBySection[ ( int )SectionCode.Setup_Pivot_Table ] as IPivotTable;
            // An index out of range gives the blank "n/a" name rather than throwing.
            return ( index < 0 || index >= ioTable.Properties.Count ) ?
                Language.Name( ( int )Languages.DTCommon.NaBlank ) :
                ioTable.Properties[ index ].Name;
        }

        /// <summary>
        /// An index out of range gives null here, whereas GetPivotName gives the blank n/a text.
        /// </summary>
        public string GetPivotDesc( int index )
        {
            IPivotTable ioTable = _lookupBySection[ ( int )SectionCode.Setup_Pivot_Table ] as IPivotTable;
            return ( index < 0 || index >= ioTable.Properties.Count ) ?
                null : ioTable.Properties[ index ].Description;
        }

        public int PivotCount
        {
            get
            {
                IPivotTable ioTable = _lookupBySection[ ( int )SectionCode.Setup_Pivot_Table ] as IPivotTable;
                return ioTable.Properties.Count;
            }
        }

        /// <summary>
        /// Headers for the 12 physical-constant columns. Columns 0-7 are fixed language names,
        /// columns 8-11 are the dictionary's own column names 0-3, and any other index gives null.
        /// The numbering matches GetPhysicalConstFactor column for column.
        /// </summary>
        public string GetPhysicalConstName( int columnIndex )
        {
            // The pivot table section is cast to IMoleComponentDictionary. If it does not
            // implement that interface, dictionary is null and columns 8-11 throw.
            IMoleComponentDictionary dictionary = _lookupBySection[ ( int )SectionCode.Setup_Pivot_Table ] as IMoleComponentDictionary;

            switch( columnIndex )
            {
                case 0:
                    return Language.Name( ( int )Languages.DTCPhysical.MolarMass );
                case 1:
                    return Language.Name( ( int )Languages.DTCPhysical.MolecularGrossHeatingValue );
                case 2:
                    return Language.Name( ( int )Languages.DTCPhysical.MolecularNetHeatingValue );
                case 3:
                    return Language.Name( ( int )Languages.DTCPhysical.ZFactorProportion );
                case 4:
                    return Language.Name( ( int )Languages.DTCPhysical.GPM );
                case 5:
                    return Language.Name( ( int )Languages.DTCPhysical.GrossBTU );
                case 6:
                    return Language.Name( ( int )Languages.DTCPhysical.NetBTU );
                case 7:
                    return Language.Name( ( int )Languages.DTCPhysical.IdealRelativeDensity );
                case 8:
                    return dictionary.GetColumnName( 0 );
                case 9:
                    return dictionary.GetColumnName( 1 );
                case 10:
                    return dictionary.GetColumnName( 2 );
                case 11:
                    return dictionary.GetColumnName( 3 );
            }
            return null;
        }

        /// <summary>
        /// Returns one component's constant for one column, numbered as in GetPhysicalConstName.
        /// For example, column 0 of component 2 is that component's MolarMass, and column 8 is its
        /// Constant1.
        /// </summary>
        public float GetPhysicalConstFactor( int columnIndex, int componentIndex )
        {
            IMoleComponentDictionary dictionary = _lookupBySection[ ( int )SectionCode.Setup_Pivot_Table ] as IMoleComponentDictionary;

            // Component indexes out of range, and column indexes outside 0-11, give 0.
            if( componentIndex >= 0 && componentIndex < dictionary.Properties.Count )
            {
                IMoleComponentDictionaryItem item = dictionary.Props[ componentIndex ];
                switch( columnIndex )
                {
                    case 0:
                        return item.MolarMass;
                    case 1:
                        return item.IdealGrossHV;
                    case 2:
                        return item.IdealNetHV;
                    case 3:
                        return item.ZFactor;
                    case 4:
                        return item.GPM;
                    case 5:
                        return item.GrossBTU;
                    case 6:
                        return item.NetBTU;
                    case 7:
                        return item.IdealGasRelativeDensity;
                    case 8:
                        return item.Constant1;
                    case 9:
                        return item.Constant2;
                    case 10:
                        return item.Constant3;
                    case 11:
                        return item.Constant4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Must agree with the 12 columns handled by GetPhysicalConstName and
        /// GetPhysicalConstFactor. GetPhysicalConstColumns sizes its array from this value.
        /// </summary>
        public int PhysicalConstCount
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// The physical constants are not tied to a calibration table, so every column applies to
        /// every table.
        /// </summary>
        public int[] GetPhysicalConstColumns( int calibrationTableID )
        {
            // Builds the identity list 0 to PhysicalConstCount - 1, which is 0 to 11.
            int[] columns = new int[ PhysicalConstCount ];
            for( int i = 0; i < columns.Length; i++ )
                columns[ i ] = i;
            return columns;
        }

        /// <summary>
        /// Reads the stream array kept under native code 27, the same array _getStream uses. The
        /// index is not range-checked here.
        /// </summary>
        public IProductStream GetStream( int index )
        {
            return ( _lookupByNativeCode[ 27 ] as IProductStreams ).Array[ index ];
        }

        /// <summary>
        /// A null entry at that index is reported as a Process stream.
        /// </summary>
        public edbProductStreamType GetStreamType( int index )
        {
            IProductStream iStream = ( _lookupByNativeCode[ 27 ] as IProductStreams ).Array[ index ];
            return ( iStream != null ) ? iStream.StrType : edbProductStreamType.Process;
        }

        /// <summary>
        /// Builds the queue text for one entry as the analysis name plus its trigger. The analysis
        /// is looked up with the entry's stream ID as its index. For example, with a wait list of
        /// 3: event 1 shows the class of WaitFor[1], events 3 and 4 show Manual, and event 5 shows
        /// the name alone.
        /// </summary>
        public string GetStreamTextInQueue( TDeviceArray< IStreamQueueItem > streamQueue, int qIndex )
        {
            byte stream = streamQueue[ qIndex ].StreamID;
            byte ev = streamQueue[ qIndex ].Event;

            IHybridAnalysis iAnalysis = _getAnalysis( stream );
            if( iAnalysis != null )
            {
                int i = iAnalysis.WaitFor.Length;
                // Event indexes below the wait-list length name a configured event; the next two
                // values both stand for manual runs; anything higher shows only the name.
                if( ev < i )
                    return String.Format( "{0} [Ev:{1}]", iAnalysis.Name, GetEventType( iAnalysis.WaitFor[ ev ].EventIndex ) );
                else if( ev == i )
                    return String.Format( "{0} [Ev:Manual]", iAnalysis.Name );
                else if( ev == ( i + 1 ) )
                    return String.Format( "{0} [Ev:Manual]", iAnalysis.Name );
                else
                    return iAnalysis.Name;
            }
            // An entry whose analysis slot is empty gives an empty string, not null.
            return String.Empty;
        }

        /// <summary>
        /// Formats the current stream as "name [Ev:class]", followed by the purge time left with a
        /// leading minus while the stream purges, or by the run position otherwise. For example,
        /// run 2 of 3 on stream S with a manual trigger gives "S [Ev:Manual] (2 of 3)".
        /// </summary>
        public string GetStreamTextOnAnalysis( ICoreResults data )
        {
            IProductStream iStream = _getStream( data.CurrentStream );
            if( iStream != null )
            {
                String eventDesc = String.Format( "{0} [Ev:{1}]", iStream.Name, DeviceEvents.ToClass( data.CurrentStreamEventType ) );
                if( data.GetStreamState( data.CurrentStream ) == edbProductStreamState.Purging )
                    return String.Format( "{0} (-{1})", eventDesc, data.PurgeTimeRemaining );
                else
                    return String.Format( "{0} ({1} of {2})", eventDesc, data.CurrentStreamRunCount, data.CurrentStreamRunTotal );
            }
            return String.Empty;
        }

        /// <summary>
        /// Same text as the ICoreResults overload, built from explicit stream, event and run
        /// values, and without the purge case.
        /// </summary>
        public string GetStreamTextOnAnalysis( byte streamIndex, byte eventType, byte runIndex, byte totalRuns )
        {
            IProductStream iStream = _getStream( streamIndex );
            if( iStream != null )
            {
                String eventDesc = String.Format( "{0} [Ev:{1}]", iStream.Name, DeviceEvents.ToClass( eventType ) );
                return String.Format( "{0} ({1} of {2})", eventDesc, runIndex, totalRuns );
            }
            return String.Empty;
        }

        /// <summary>
        /// Shorter form for a stored result: stream name and run position only, with no event
        /// class.
        /// </summary>
        public string GetStreamTextOnAnalysis( IAnalysisResult iRes )
        {
            if( iRes != null )
            {
                IProductStream iStream = _getStream( iRes.StreamID );
                if( iStream != null )
                    return String.Format( "{0} ({1} of {2})", iStream.Name, iRes.RunIndex, iRes.TotalRuns );
            }
            return String.Empty;
        }

        /// <summary>
        /// Uses PurgingStream rather than CurrentStream. An unknown stream gives an empty string.
        /// </summary>
        public string GetStreamTextOnPurge( ICoreResults data )
        {
            IProductStream iStream = _getStream( data.PurgingStream );
            return ( iStream != null ) ? iStream.Name : String.Empty;
        }

        /// <summary>
        /// Follows the analysis's VirtualCalibrationTableIndex into the calibration tables. Both
        /// the analysis ID and the table index are range-checked before indexing, and either one
        /// out of range gives null.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo( byte analysisID )
        {
            IHybridAnalyses analyses = iApp[ SectionCode.Setup_Analyses ] as IHybridAnalyses;
            if( analysisID < analyses.Array.Count )
            {
                IHybridMoleComponentCalTables calTables = iApp[ SectionCode.Archive_Calibration_Tables ] as IHybridMoleComponentCalTables;
                if( analyses.Array[ analysisID ].VirtualCalibrationTableIndex < calTables.TablesCount )
                    return calTables.Tables[ analyses.Array[ analysisID ].VirtualCalibrationTableIndex ];
            }
            return null;
        }

        /// <summary>
        /// Timed event tables are indexed directly by analysis ID. An ID at or past the table count
        /// gives null.
        /// </summary>
        public ITimedEventTable GetTimedEvents( byte analysisID )
        {
            ITimedEventTables timedTables = iApp[ SectionCode.Setup_Events_Analysis ] as ITimedEventTables;
            return ( analysisID < timedTables.Tables.Count ) ?
                timedTables.Tables[ analysisID ] : null;
        }

        /// <summary>
        /// Counts streams through the Setup_Streams section, while GetStream and _getStream reach
        /// the stream array through native code 27.
        /// </summary>
        public int StreamCount
        {
            get
            {
                return ( _lookupBySection[ ( int )SectionCode.Setup_Streams ] as IProductStreams ).Array.Count;
            }
        }

        /// <summary>
        /// Classifies an event index taken from an analysis wait list. Indexes beyond the two
        /// manual positions give Invalid.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType( byte index )
        {
            IMonitoredEvents events = _lookupBySection[ ( int )SectionCode.Setup_Monitored_Events ] as IMonitoredEvents;
            // As in GetStreamTextInQueue, the two indexes just past the event list stand for
            // manual events.
            if( index < events.Array.Count )
                return events.Array[ index ].Event;
            else if( index == events.Array.Length )
                return DeviceEvents.edbClassification.Manual;
            else if( index == events.Array.Length + 1 )
                return DeviceEvents.edbClassification.Manual;
            else
                return DeviceEvents.edbClassification.Invalid;
        }

        #endregion
        #region UICoreDevice Members

        public bool SupportsFactoryCal
        {
            get { return true; }
        }

        public bool SupportsCustomerInfo
        {
            get { return true; }
        }

        public uint ArchiveSize
        {
            get
            {
                return ArchiveSz;
            }
        }

        public DeviceClass DevClass
        {
            get { return DeviceClass.ClassD; }
        }

        public string OperatingSystemUID
        {
            get { return "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2"; }
        }

        /// <summary>
        /// Overridable. The default packs the field's cast type into bits 11-15 through
        /// CreateAttribute.
        /// </summary>
        public virtual ushort GetAttributes( FieldInfo fi )
        {
            return CreateAttribute( fi );
        }

        public virtual ushort GetAttributes( edbDataTypeCode dt )
        {
            return CreateAttribute( dt );
        }

        public edbDataTypeCode GetDataType( ushort attr )
        {
            return GetCast( attr );
        }

        /// <summary>
        /// Loads text into custInfo, then overrides the name and description when the text has the
        /// marker shape. It serializes the result and writes it to offset 0 of the
        /// Device_Customer_Info area; callback receives the reply.
        /// </summary>
        public void WriteCustomerInfo( string text, CommOnReceiveData callback )
        {
            custInfo.ReadCustomer( text );
            MemoryStream stream = new MemoryStream();
            // Set cust name / desc
            setCustNameAndDesc( text );
            custInfo.WriteCustomer( stream );
            uint key = CreateKey( OSAccessCode.Device_Customer_Info, 0 );
            XPlatformInterconnect.Write( iLink, "Customer Info.", key, stream, callback );
        }
        private void setCustNameAndDesc( string text )
        {
            // Expects text shaped like "a<<name>>b<<desc>>c", which splits into exactly 5 parts;
            // any other shape leaves the name and description unchanged.
            string[] sep = new string[] { "<<", ">>" };
            string[] sSplat = text.Split( sep, StringSplitOptions.None );
            if( sSplat.Length == 5 )
            {
                custInfo.Name = sSplat[ 1 ];
                custInfo.Desc = sSplat[ 3 ];
            }
        }
        /// <summary>
        /// Writes a calibration date block, built from the current local time, to offset 0 of the
        /// on-board cal code area. No prompt is passed.
        /// </summary>
        public void WriteFactoryCalCode( CommOnReceiveData callback )
        {
            byte[] buff = Customer.CreateCalibrationDateInfo( DateTime.Now );
            Stream stream = new MemoryStream( buff );
            uint key = CreateKey( OSAccessCode.HW_On_Board_CalCode, 0 );
            XPlatformInterconnect.Write( iLink, null, key, stream, callback );
        }

        /// <summary>
        /// One ConfigReader is created for iApp on first use and reused by every later call. Each
        /// call passes its own callback to Execute.
        /// </summary>
        public void ConfigRead( OnConfigActionComplete callback )
        {
            if( _configReader == null )
                _configReader = new ConfigReader( iApp );
            _configReader.Execute( callback );
        }

        /// <summary>
        /// Same lazy creation and reuse as ConfigRead, for writing the configuration.
        /// </summary>
        public void ConfigWrite( OnConfigActionComplete callback )
        {
            if( _configWriter == null )
                _configWriter = new ConfigWriter( iApp );
            _configWriter.Execute( callback );
        }

        /// <summary>
        /// Serializes dt as RTC data and writes it to offset 0 of the on-board RTC area, with no
        /// completion callback. The stream is rewound first so the write starts at the data.
        /// </summary>
        public void SyncClock( DateTime dt )
        {
            RTCData rtc = new RTCData( dt );
            uint key = CreateKey( OSAccessCode.HW_On_Board_RTC, 0 );
            MemoryStream stream = new MemoryStream();
            rtc.Write( stream );
            stream.Seek( 0, SeekOrigin.Begin );
            XPlatformInterconnect.Write( iLink, "Clock Sync.", key, stream, null );
        }

        /// <summary>
        /// The Channel1 and Channel2 columns are shown only when the discovered application option
        /// code contains an upper-case H. Every other column is decided by the base class.
        /// </summary>
        public override Boolean GetColumnVisibility( int dbId )
        {
            if( ( dbId == ( Int32 )Languages.DTCSetup.Channel1 ) || ( dbId == ( Int32 )Languages.DTCSetup.Channel2 ) )
            {
                if( !String.IsNullOrEmpty( DiscoveryInfo.ApplicationOptionCode ) && DiscoveryInfo.ApplicationOptionCode.Contains( "H" ) )
                    return true;
                else
                    return false;
            }
            else
                return base.GetColumnVisibility( dbId );
        }

        /// <summary>
        /// Seek query key: record "heel" as the offset, archive ID in bits 19 and up, and
        /// search-pattern length in bits 13-18. The payload is first record and record count (16
        /// bits each) followed by the pattern bytes.
        /// </summary>
        private uint _formatArchiveSeekQuery( ArchiveID id, ushort firstRec, ushort countRec, ushort recHeel,
            byte[] seekFor, Stream stream )
        {
            uint key = iApp.CreateKey( ( int )OSAccessCode.Archive_Seek, ( uint )recHeel );
            key |= ( ( uint )( byte )id ) << 19;
            // Example: heel 4, a 4-byte pattern and archive ID a give the offset 4 | (4 << 13) |
            // (a << 19), below the access code.
            key |= ( uint )( seekFor.Length << 13 );
            // The stream is reused, so any earlier content is dropped before the payload is
            // written.
            stream.SetLength( 0 );

            Serialization.Write( firstRec, stream );
            Serialization.Write( countRec, stream );
            for( int n = 0; n < seekFor.Length; n++ )
                stream.WriteByte( seekFor[ n ] );

            return key;
        }


        /// <summary>
        /// Stop flag shared by the live chart chain and the result-matching chain.
        /// StartRecordingData clears it and CancelRecordingDataPoll sets it. The live and results
        /// callbacks test it before doing any work.
        /// </summary>
        private bool chartCollectionCancel = false;

        private bool hasRespondedToSampleQuery = true;

        /// <summary>
        /// Starts live charting. It clears the cancel flag and reads offset 0 of the
        /// Device_Analyses area, sized for four results, passing the chart recorder as the async
        /// object. onRxBlackboxLiveInitChartCycles handles the reply.
        /// </summary>
        public void StartRecordingData( ChartRecorder chart )
        {
            chartCollectionCancel = false;
            IAnalysisResults iAnalysisResult = this[ SectionCode.Result_Analysis ] as IAnalysisResults;

            uint key = CreateKey( ( int )OSAccessCode.Device_Analyses, 0 );
            ushort sz = iAnalysisResult.AccessSize( 4 );
            XPlatformInterconnect.Read( iLink, syncText,
                key, sz, new CommOnReceiveData( onRxBlackboxLiveInitChartCycles ), chart );

            // Set only after the first read has been issued.
            hasRespondedToSampleQuery = true;
        }

        public void CancelRecordingDataPoll()
        {
            chartCollectionCancel = true;
            // Clears the registered sample reader; pending callbacks check chartCollectionCancel
            // and stop.
            XPlatformInterconnect.RegisterSampleReader( null, null );
        }

        /// <summary>
        /// Builds a live cycle for each valid slot from the four live results. It then starts the
        /// blackbox reader at the lowest FirstBlackboxIndex among them, so no valid slot misses
        /// samples. For example, slots whose first indexes are 120 and 95 start the ring read at
        /// 95.
        /// </summary>
        private void onRxBlackboxLiveInitChartCycles( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success && !chartCollectionCancel )
            {
                ChartRecorder recorder = asyncObj as ChartRecorder;
                IAnalysisResults iAnalysisResult = this[ SectionCode.Result_Analysis ] as IAnalysisResults;

                // Minimum Archive Record Index to show on chart
                uint minArchive = 0xFFFFFFFF;
                // One live result is read for each of the four VM slots, in slot order from a
                // single reply.
                for( int n = 0; n < 4; n++ )
                {
                    // A new result object is made on each pass and read in turn from the same
                    // reply stream, so every live cycle keeps its own result.
                    IHybridXAnalysisResult xRes = iAnalysisResult.GenerateCompatible( iAnalysisResult ) as IHybridXAnalysisResult;
                    xRes.Read( stream );
                    if( xRes.IsValid )
                    {
                        ChartRecorder.AnalysisCycle liveCycle = recorder.NewLiveCycle( n, xRes.GenerateReport() );
                        recorder.UpdateEndUser( ChartRecorder.ChangeType.AddCycle, liveCycle );

                        if( xRes.FirstBlackboxIndex < minArchive )
                            minArchive = xRes.FirstBlackboxIndex;
                    }
                }

                // minArchive keeps its start value only when no slot was valid. In that case no
                // blackbox reader is started and live polling does not begin.
                if( minArchive < 0xFFFFFFFF )
                {
                    // The recorder travels as the reader's async object, and
                    // onRxBlackboxLiveSamples casts it back to ChartRecorder.
                    ArchiveRepeatReader reader = new ArchiveRepeatReader( iApp, ArchiveID.Blackbox, recorder );
                    reader.ArchiveIndexFirst = minArchive;

                    uint key = reader.InitKey;
                    XPlatformInterconnect.Read( iLink, syncText,
                        key, reader.InitSize, new CommOnReceiveData( onRxBlackboxLiveInitReader ), reader );
                }
            }
        }

        /// <summary>
        /// Parses the blackbox index reply into the reader and starts the poll loop. A failed reply
        /// or a cancel ends charting here.
        /// </summary>
        private void onRxBlackboxLiveInitReader( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success && !chartCollectionCancel )
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                reader.ParseInitResponse( stream );

                queryBlackBoxLiveSamples( reader );
            }
        }

        /// <summary>
        /// Clears the reused request stream and writes only the next ring index into it. It then
        /// reads samples at reader.Key with a size of 1000. onRxBlackboxLiveSamples calls back here
        /// after each successful block, which forms the poll loop.
        /// </summary>
        private void queryBlackBoxLiveSamples( ArchiveRepeatReader reader )
        {
            reader.Stream.SetLength( 0 );
            Serialization.Write( reader.ArchiveIndexFirst, reader.Stream );
            XPlatformInterconnect.ReadSamples( iLink, syncText,
                reader.Key, 1000, new CommOnReceiveData( onRxBlackboxLiveSamples ), reader, reader.Stream );
        }

        /// <summary>
        /// Decodes each blackbox entry in the reply and applies it to the live cycle of its slot:
        /// sensor entries add samples, a Start with a new UID opens a cycle, and a Stop fetches the
        /// finished report and ends the cycle.
        /// </summary>
        private void onRxBlackboxLiveSamples( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success && !chartCollectionCancel )
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder recorder = reader.AsyncObject as ChartRecorder;

                // One record object is reused for every entry, because Update overwrites all of
                // its fields.
                ApplicationX.BlackBoxRecord bbRec = new ApplicationX.BlackBoxRecord();

                // sz is the size of one live result. It is used both as the read length and,
                // multiplied by the slot number, as that slot's offset in the Device_Analyses
                // area.
                UInt16 sz = ( iApp[ SectionCode.Result_Analysis ] as IAnalysisResults ).AccessSize( 1 );

                // BeginUpdate and EndUpdate bracket the whole block. EndUpdate sits after the
                // catch, so it runs even when an entry fails to decode.
                recorder.BeginUpdate();
                try
                {
                    // Only whole records are counted. For example, 50 bytes with 8-byte records
                    // gives 6 records, and the 2-byte tail is ignored.
                    int n = ( int )( stream.Length / reader.ArchiveRecordSize );
                    for( int i = 0; i < n; i++ )
                    {
                        bbRec.Update( stream );

                        // Only slots 0-3 exist; records with a higher VmID are skipped, though
                        // still counted for the index.
                        if( bbRec.VmID < 4 )
                        {
                            // LiveCycles[VmID] is null when no cycle has started for that slot. A
                            // Sensor entry then drops its sample, and a Start entry creates the
                            // cycle.
                            ChartRecorder.AnalysisCycle liveCycle = recorder.LiveCycles[ bbRec.VmID ];

                            switch( bbRec.Code )
                            {
                                case ApplicationX.BlackBoxRecord.RecType.Sensor:
                                    if( liveCycle != null )
                                        liveCycle.AddSample( bbRec.Data, bbRec.SensorIndex );
                                    break;

                                case ApplicationX.BlackBoxRecord.RecType.Start:
                                    // A Start record with a UID not yet shown opens a new cycle:
                                    // the archived report of the previous cycle is looked up, and
                                    // the new cycle's header is read from live memory at slot
                                    // offset sz * VmID.
                                    if( ( liveCycle == null ) || ( ( liveCycle.Report.Results as IHybridXAnalysisResult ).UniqueID != bbRec.UID ) )
                                    {
                                        // The current cycle object is passed as the async object,
                                        // so the seek result updates that object and not the cycle
                                        // created on the next line.
                                        queryAnalysisReportSeek( bbRec.VmID, bbRec.UID, bbRec.IsCalibration, liveCycle );

                                        liveCycle = recorder.NewLiveCycle( bbRec.VmID );
                                        // Example: with sz 200, slot 2 reads its live result from
                                        // offset 400.
                                        uint key = CreateKey( ( int )OSAccessCode.Device_Analyses, ( UInt32 )sz * bbRec.VmID );
                                        XPlatformInterconnect.Read( iLink, infoText,
                                            key, sz, new CommOnReceiveData( onRxAnalysisFromMemory ), liveCycle );
                                    }
                                    break;

                                case ApplicationX.BlackBoxRecord.RecType.Stop:
                                    // On Stop, Data holds the archive index of the finished
                                    // report, which fills the cycle's results.
                                    queryAnalysisReportFromArchive( ( uint )bbRec.Data, bbRec.IsCalibration,
                                        new CommOnReceiveData( onRxAnalysisFromArchive ), liveCycle );
                                    // The cycle is terminated at once while the report read is
                                    // still pending. onRxAnalysisFromArchive later fills the
                                    // results into the same cycle object.
                                    recorder.TerminateCycle( bbRec.VmID );
                                    break;
                            }
                        }

                        // The index advances for every record, used or not, and wraps at the ring
                        // size so the next poll continues where this one stopped.
                        reader.ArchiveIndexFirst++;
                        if( !( reader.ArchiveIndexFirst < reader.ArchiveRecordMax ) )
                            reader.ArchiveIndexFirst = 0;
                    }
                }
                catch
                {
                }
                recorder.EndUpdate();

                // Polling repeats after every successful block until a read fails or collection is
                // cancelled.
                queryBlackBoxLiveSamples( reader );
            }
        }

        /// <summary>
        /// Fills a new cycle's result from live memory, then marks its event table, calibration
        /// table and initialization as available. A parse error skips the flag assignment, so the
        /// flags stay unset.
        /// </summary>
        private void onRxAnalysisFromMemory( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success )
            {
                try
                {
                    ChartRecorder.AnalysisCycle liveCycle = asyncObj as ChartRecorder.AnalysisCycle;
                    IHybridXAnalysisResult xRes = liveCycle.Report.Results as IHybridXAnalysisResult;

                    xRes.Read( stream );

                    liveCycle.FlagEventTable
                        = liveCycle.FlagCalibrationTable = liveCycle.FlagInitialized = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fills a cycle's results from an archived report and marks it as having results and as
        /// ended. As with the memory read, a failed reply or parse error leaves both flags
        /// unchanged.
        /// </summary>
        private void onRxAnalysisFromArchive( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success )
            {
                try
                {
                    ChartRecorder.AnalysisCycle liveCycle = asyncObj as ChartRecorder.AnalysisCycle;
                    IHybridXAnalysisResult xRes = liveCycle.Report.Results as IHybridXAnalysisResult;
                    xRes.Read( stream );
                    liveCycle.FlagResults = liveCycle.FlagHasEnded = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Asks the device to search the first 20 records of the analysis or calibration archive
        /// for the record matching this slot and UID. The reply goes to the handler for the archive
        /// that was searched.
        /// </summary>
        private void queryAnalysisReportSeek( byte vmID, uint uid, bool isCal, ChartRecorder.AnalysisCycle cycle )
        {
            ArchiveID id = isCal ? ArchiveID.Calibration : ArchiveID.Analysis;

            // Four-byte search pattern: VM slot, then bits 0-7, 16-23 and 24-28 of the UID, in
            // that order as the device seek expects.
            byte[] buf = new byte[ 4 ];
            // Example: slot 1 and UID 0x00123456 give the pattern bytes 01, 56, 12, 00.
            buf[ 0 ] = vmID;
            buf[ 1 ] = ( byte )( uid & 0xFF );
            buf[ 2 ] = ( byte )( ( uid >> 16 ) & 0xFF );
            buf[ 3 ] = ( byte )( ( uid >> 24 ) & 0x1F );

            // _formatArchiveSeekQuery fills this stream with the request payload, and the stream
            // is sent with the read.
            Stream stream = new MemoryStream();
            if( isCal )
            {
                // Searches from record 0 across 20 records with a heel of 4 for the record
                // matching the pattern.
                uint key = _formatArchiveSeekQuery( ArchiveID.Calibration, 0, 20, 4, buf, stream );
                XPlatformInterconnect.Read( iLink, null, key, 4, new CommOnReceiveData( onRxAnalysisReportSeekCal ), cycle, stream );
            }
            else
            {
                uint key = _formatArchiveSeekQuery( ArchiveID.Analysis, 0, 20, 4, buf, stream );
                XPlatformInterconnect.Read( iLink, null, key, 4, new CommOnReceiveData( onRxAnalysisReportSeek ), cycle, stream );
            }
        }

        private void onRxAnalysisReportSeek( CommResponseCode code, Stream stream, object asyncObj )
        {
            ChartRecorder.AnalysisCycle cycle = asyncObj as ChartRecorder.AnalysisCycle;
            if( code == CommResponseCode.Success )
            {
                // The 8 reply bytes before the archive index are skipped; uint.MaxValue means no
                // matching record was found, and the cycle is marked ended.
                stream.Seek( 8, SeekOrigin.Current );
                uint archiveIndex = Serialization.ReadUInt32( stream );
                // Both outcomes pass through queryAnalysisReportFromArchive, which ignores the
                // not-found marker. A missing report therefore only marks the cycle as ended.
                queryAnalysisReportFromArchive( archiveIndex, false, new CommOnReceiveData( onRxAnalysisFromArchive ), cycle );

                if( archiveIndex == uint.MaxValue )
                    cycle.FlagHasEnded = true;
            }
            else
                cycle.FlagHasEnded = true;
        }

        private void onRxAnalysisReportSeekCal( CommResponseCode code, Stream stream, object asyncObj )
        {
            ChartRecorder.AnalysisCycle cycle = asyncObj as ChartRecorder.AnalysisCycle;
            if( code == CommResponseCode.Success )
            {
                // Same reply layout as the analysis seek; only the archive searched differs.
                stream.Seek( 8, SeekOrigin.Current );
                uint archiveIndex = Serialization.ReadUInt32( stream );
                queryAnalysisReportFromArchive( archiveIndex, true, new CommOnReceiveData( onRxAnalysisFromArchive ), cycle );

                if( archiveIndex == uint.MaxValue )
                    cycle.FlagHasEnded = true;
            }
            else
                cycle.FlagHasEnded = true;
        }

        /// <summary>
        /// Reads one archived report by absolute index and delivers it to callback. The read size
        /// is that of one result. ArchiveRepeatReader.CreateAccess supplies the key and writes the
        /// request payload into the stream.
        /// </summary>
        private void queryAnalysisReportFromArchive( uint absIndex, bool isCal, CommOnReceiveData callback, object asyncObj )
        {
            // uint.MaxValue is the "not found" marker from the seek replies; nothing is queried
            // for it.
            if( absIndex == uint.MaxValue )
                return;

            ArchiveID id = isCal ? ArchiveID.Calibration : ArchiveID.Analysis;
            IAnalysisResults iAnalysisResult = this[ SectionCode.Result_Analysis ] as IAnalysisResults;
            ushort sz = iAnalysisResult.AccessSize( 1 );

            Stream stream = new MemoryStream();
            uint key = ArchiveRepeatReader.CreateAccess( iApp, id, absIndex, stream );
            XPlatformInterconnect.Read( iLink, infoText, key, sz, callback, asyncObj, stream );
        }

        /// <summary>
        /// Entry point for charting a stored run. The archived report is read first;
        /// onRxAnalysisData then builds a cycle for it and replays its blackbox samples from
        /// FirstBlackboxIndex up to LastBlackboxIndex.
        /// </summary>
        public void GetAnalysisData( ChartRecorder recorder, uint archiveIndex, bool isCal )
        {
            queryAnalysisReportFromArchive( archiveIndex, isCal, new CommOnReceiveData( onRxAnalysisData ), recorder );
        }

        /// <summary>
        /// Turns the archived report into a chart cycle in its own slot, sets the pens to match its
        /// sensor count, and starts the blackbox replay. A failed read stops the replay without any
        /// notice.
        /// </summary>
        private void onRxAnalysisData( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success )
            {
                IAnalysisResults iAnalysisResult = this[ SectionCode.Result_Analysis ] as IAnalysisResults;
                IHybridXAnalysisResult xRes = iAnalysisResult.GenerateCompatible( iAnalysisResult ) as IHybridXAnalysisResult;

                xRes.Read( stream );

                ChartRecorder recorder = asyncObj as ChartRecorder;

                // At least one pen stays enabled even when the result reports no sensors.
                int sensors = Math.Max( 1, ( int )xRes.SensorCount );
                // Clear Pens
                for( int n = 0; n < sensors; n++ )
                    recorder.PenEnables[ n ] = true;
                // Example: SensorCount 3 with 8 pens enables pens 0-2 and disables pens 3-7.
                for( int n = sensors; n < recorder.PenEnables.Length; n++ )
                    recorder.PenEnables[ n ] = false;

                // The cycle is placed in the result's own VM slot.
                ChartRecorder.AnalysisCycle liveCycle = recorder.NewLiveCycle( xRes.SlotID, xRes.GenerateReport() );
                recorder.UpdateEndUser( ChartRecorder.ChangeType.AddCycle, liveCycle );

                // The reader carries the cycle rather than the recorder, so later steps reach the
                // recorder through liveCycle.Recorder.
                ArchiveRepeatReader reader = new ArchiveRepeatReader( iApp, ArchiveID.Blackbox, liveCycle );
                reader.ArchiveIndexFirst = xRes.FirstBlackboxIndex;

                uint key = reader.InitKey;
                XPlatformInterconnect.Read( iLink, syncText,
                    key, reader.InitSize, new CommOnReceiveData( onRxAnalysisBlackboxInit ), reader );
            }
        }

        /// <summary>
        /// Parses the replay's index reply and starts fetching sample blocks. A failed index read
        /// stops the replay before the cycle is added to the recorder.
        /// </summary>
        private void onRxAnalysisBlackboxInit( CommResponseCode code, Stream stream, object asyncObj )
        {
            if( code == CommResponseCode.Success )
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                reader.ParseInitResponse( stream );
                analysisBlackboxSampleGet( reader );
            }
        }

        private void analysisBlackboxSampleGet( ArchiveRepeatReader reader )
        {
            ChartRecorder.AnalysisCycle liveCycle = reader.AsyncObject as ChartRecorder.AnalysisCycle;
            uint lastBlackBox = ( liveCycle.Report.Results as IHybridXAnalysisResult ).LastBlackboxIndex;

            // When the read position reaches the cycle's last sample, the cycle is complete and is
            // handed to the recorder.
            if( reader.ArchiveIndexFirst != lastBlackBox )
            {
                // Reads up to the last sample, but never across the ring end: if the last index is
                // below the current one, only the part up to ArchiveRecordMax is read first, and
                // the loop wraps and then reads the rest. Example: max 1000, first 990, last 5
                // gives 10 records, then 5 more from 0.
                uint countToXFer = ( lastBlackBox < reader.ArchiveIndexFirst ) ?
                    reader.ArchiveRecordMax - reader.ArchiveIndexFirst :
                        lastBlackBox - reader.ArchiveIndexFirst;

                // Each pass rebuilds the request payload in the reader's reused stream: the start
                // index, then the record count.
                reader.Stream.SetLength( 0 );
                Serialization.Write( reader.ArchiveIndexFirst, reader.Stream );
                Serialization.Write( countToXFer, reader.Stream );

                // Replies go to onRxAnalysisBlackboxSamples. It advances ArchiveIndexFirst and
                // calls back here until the index equals LastBlackboxIndex.
                XPlatformInterconnect.ReadSamples( iLink, syncText,
                    reader.Key, iApp.Link.MaxPacketSize,
                        new CommOnReceiveData( onRxAnalysisBlackboxSamples ), reader, reader.Stream );
            }
            else
            {
                // The cycle is added to the recorder only once the replay has reached the last
                // index. The Results change then notifies the user side that the run is complete.
                liveCycle.Recorder.AddLiveCycle( liveCycle );
                liveCycle.Recorder.UpdateEndUser( ChartRecorder.ChangeType.Results, liveCycle );
            }
        }

        private void onRxAnalysisBlackboxSamples( CommResponseCode code, Stream stream, object asyncObj )
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            ChartRecorder.AnalysisCycle liveCycle = reader.AsyncObject as ChartRecorder.AnalysisCycle;

            ApplicationX.BlackBoxRecord bbRec = new ApplicationX.BlackBoxRecord();

            if( code == CommResponseCode.Success )
            {
                IHybridXAnalysisResult xRes = liveCycle.Report.Results as IHybridXAnalysisResult;
                liveCycle.Recorder.BeginUpdate();
                try
                {
                    int n = ( int )( stream.Length / reader.ArchiveRecordSize );
                    for( int i = 0; i < n; i++ )
                    {
                        // Each entry is decoded even when the filter below skips it, because the
                        // ring index must still move past it.
                        bbRec.Update( stream );

                        // Only sensor samples from this result's VM slot belong to the cycle;
                        // other slots share the same blackbox ring.
                        if( ( bbRec.VmID == xRes.SlotID ) && ( bbRec.Code == ApplicationX.BlackBoxRecord.RecType.Sensor ) )
                            if( bbRec.SensorIndex == 0 )
                                liveCycle.AddSample( bbRec.Data, bbRec.SensorIndex );
                            else
                                liveCycle.AddSample( bbRec.Data, bbRec.SensorIndex );

                        // The blackbox is a ring of ArchiveRecordMax records, so the index wraps
                        // to 0 at the end.
                        reader.ArchiveIndexFirst++;
                        if( !( reader.ArchiveIndexFirst < reader.ArchiveRecordMax ) )
                            reader.ArchiveIndexFirst = 0;
                    }
                }
                catch
                {
                }
                liveCycle.Recorder.EndUpdate();
            }

            // Runs on failure too, so a failed block is requested again from the same index.
            analysisBlackboxSampleGet( reader );
        }

        /// <summary>
        /// Starts or restarts result matching. A successful index reply resets FailCount and
        /// fetches the first result. A failure re-reads the index while FailCount is below 20, so
        /// the 21st consecutive failure stops the chain silently.
        /// </summary>
        private void onRxResultsJobInit( CommResponseCode code, Stream stream, object asyncObj )
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            if( chartCollectionCancel )
                return;

            if( code == CommResponseCode.Success )
            {
                reader.FailCount = 0;
                reader.ParseInitResponse( stream );
                getNextAnalysis( reader );
            }
            else if( reader.FailCount < 20 )
            {
                reader.FailCount++;

                XPlatformInterconnect.Read( iLink, "Results",
                    reader.InitKey, reader.InitSize, new CommOnReceiveData( onRxResultsJobInit ), reader );
            }
        }

        private void getNextAnalysis( ArchiveRepeatReader reader )
        {
            // Twenty consecutive failures end the retries.
            if( chartCollectionCancel || reader.FailCount >= 20 )
                return;

            // Asks for one record at position CollectedCount, so each successful read moves the
            // search one record further.
            uint key = reader.GetNextKeyAndParameters( reader.CollectedCount, 1 );
            XPlatformInterconnect.Read( iLink, "Results",
                key, ( ushort )reader.ArchiveRecordSize, new CommOnReceiveData( onRxResults ), reader, reader.Stream );
        }

        /// <summary>
        /// Searches archived results for the one belonging to the reader's chart cycle. Each
        /// successful read parses one result and matches it by slot and time. The chain then stores
        /// it, restarts once from the beginning, or reads the next record, giving up after 10
        /// records.
        /// </summary>
        public void onRxResults( CommResponseCode code, Stream stream, object asyncObj )
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            if( chartCollectionCancel ) return;
            // Failure - try again
            if( code != CommResponseCode.Success )
            {
                // A failed read is retried through getNextAnalysis, which gives up once FailCount
                // reaches 20.
                reader.FailCount++;
                getNextAnalysis( reader );
            }
            else
            {
                reader.FailCount = 0;
                // Process
                reader.CollectedCount++;

                // iRes holds the chart cycle carried by the reader. Its ProcessingSlot and
                // StartTime drive the match below.
                ChartRecorder.AnalysisCycle iRes = reader.AsyncObject as ChartRecorder.AnalysisCycle;

                IAnalysisResults iAnalysisResult = this[ SectionCode.Result_Analysis ] as IAnalysisResults;
                IHybridAnalysisResult xRes = iAnalysisResult.GenerateCompatible( iAnalysisResult ) as IHybridAnalysisResult;
                // This reply is parsed from its first byte, whereas the archive download in
                // procReceiveData skips 4 leading bytes.
                stream.Seek( 0, SeekOrigin.Begin );

                // The result is read inside an update block and then the updates are cancelled, so
                // parsing does not raise change notifications on the application.
                iApp.BeginUpdate();
                xRes.Read( stream );
                iApp.CancelUpdates();

                if( xRes.SlotID == iRes.ProcessingSlot )
                {
                    // Matches an archived result to a chart cycle by time: c is the cycle start
                    // plus 5 seconds (50,000,000 ticks of 100 ns). A result that ended before c is
                    // too old, one that started by c is taken, and a later one is too new.
                    long n = xRes.StartedAt.Ticks;
                    long x = xRes.EndedAt.Ticks;
                    // Example: for a cycle starting at t = 100 s, c is 105 s. A result ending at
                    // 103 s is too old; one starting at 104 s and ending after 105 s matches; one
                    // starting at 106 s is too new.
                    long c = iRes.StartTime.Ticks + 50000000L;

                    // Too old
                    if( x < c )
                    {

                        // On the first too-old hit the index is reloaded and collection restarts
                        // from 0; Overshoot allows only one such restart.
                        if( reader.Overshoot == 0 )
                        {
                            reader.Overshoot++;
                            reader.CollectedCount = 0;

                            // The restart goes back through onRxResultsJobInit, which resets
                            // FailCount and, with CollectedCount now 0, fetches again from the
                            // first record.
                            XPlatformInterconnect.Read( iLink, "Results",
                                reader.InitKey, 16, new CommOnReceiveData( onRxResultsJobInit ), reader );
                        }

                    }
                    // Perfect
                    else if( n <= c )
                    {
                        // A match stores the parsed result on the cycle and ends the search; no
                        // further record is requested.
                        iRes.Report.Results = xRes;
                        iRes.FlagResults = true;
                    }
                    // Too New
                    else
                    {
                        // Searching stops after 10 collected records without a match.
                        if( reader.CollectedCount < 10 )
                            getNextAnalysis( reader );
                    }
                }
                // Too old
                else
                {
                    // Results from another slot are skipped like too-new ones, within the same
                    // 10-record limit.
                    if( reader.CollectedCount < 10 )
                        getNextAnalysis( reader );
                }
            }
        }
        /// <summary>
        /// Wraps the Setup_Alarms section in a new AlarmArchive on each call. That gives the alarm
        /// log its fixed three-field record layout.
        /// </summary>
        public IUserArchive GetAlarmFormat()
        {
            return new ApplicationX.AlarmArchive( this[ SectionCode.Setup_Alarms ] );
        }

        private enum AnalysisCommandCode : byte
        {
            ManualSelect = 0b00000001,
            GUISelect = 0b00000010,
            PopFromQueue = 0b00000100,
            Lock = 0b00001000,
            Continuous = 0b10000000
        };

        /// <summary>
        /// Each command is a single bit in the Device_Control command area. _systemCommand finds
        /// the lowest set bit, so each value must have exactly one bit set. For example,
        /// HaltVirtualMachine2 is bit 14 and GraphicsRecal is bit 20.
        /// </summary>
        private enum SystemCommandCode : uint
        {
            AbortQueue = 0x00000001,
            ClearLatches = 0x00000002,
            Bypass = 0x00000004,
            Halt = 0x00000008,
            HaltVirtualMachine1 = 0x00001000,
            AbortVirtualMachine1 = 0x00002000,
            HaltVirtualMachine2 = 0x00004000,
            AbortVirtualMachine2 = 0x00008000,
            HaltVirtualMachine3 = 0x00010000,
            AbortVirtualMachine3 = 0x00020000,
            HaltVirtualMachine4 = 0x00040000,
            AbortVirtualMachine4 = 0x00080000,
            GraphicsRecal = 0x00100000
        };

        private void _systemCommand( ApplicationX.SystemCommandCode code, bool state )
        {
            //---find the index of the lowest set bit of the command
            uint bitIndex = 0;
            // Example: Halt (0x8) gives bitIndex 3, which addresses byte 4, bit 3.
            // HaltVirtualMachine2 (0x4000) gives bitIndex 14, which addresses byte 5, bit 6. A
            // code of 0 leaves bitIndex at 0, the same bit as AbortQueue.
            uint bits = ( uint )code;
            while( bits != 0 )
            {
                if( ( bits & 1 ) != 0 )
                    break;
                bits >>= 1;
                bitIndex++;
            }

            MemoryStream buffer = new MemoryStream();
            // The single byte 1 or 0 sets or clears the addressed bit. The write has no prompt and
            // no callback.
            buffer.WriteByte( ( byte )( state ? 1 : 0 ) );

            // Control bits start at byte 4 of the Device_Control area, so bitIndex/8 is added to 4
            // as the byte and bitIndex%8 is the bit within it.
            uint key = CreateBitKey( OSAccessCode.Device_Control, 4 + bitIndex / 8, bitIndex % 8 );
            XPlatformInterconnect.Write( iLink, null, key, buffer, null );
        }

        /// <summary>
        /// Sends command 0x14 as a network key for the given card and thread, with one zero byte as
        /// payload and the prompt "Long Tape". No callback is passed.
        /// </summary>
        public void ForceLongTapeRun( byte cardAddress, byte threadID )
        {
            MemoryStream buffer = new MemoryStream();
            buffer.WriteByte( ( byte )0 );

            uint key = CreateNetworkKey( 0x14, cardAddress, threadID );
            XPlatformInterconnect.Write( iLink, "Long Tape", key, buffer, null );
        }

        /// <summary>
        /// Slots 0-3 map to the abort bits of VM 1-4. Any other ID sends nothing.
        /// </summary>
        public void AbortMachine( int vMachineID )
        {
            switch( vMachineID )
            {
                case 0:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine1, true );
                    break;
                case 1:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine2, true );
                    break;
                case 2:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine3, true );
                    break;
                case 3:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine4, true );
                    break;
            }
        }

        /// <summary>
        /// Slots 0-3 map to the halt bits of VM 1-4; haltState true sets the bit and false clears
        /// it. Other IDs send nothing.
        /// </summary>
        public void SetMachineHaltState( int vMachineID, bool haltState )
        {
            switch( vMachineID )
            {
                case 0:
                    _systemCommand( ApplicationX.SystemCommandCode.HaltVirtualMachine1, haltState );
                    break;
                case 1:
                    _systemCommand( ApplicationX.SystemCommandCode.HaltVirtualMachine2, haltState );
                    break;
                case 2:
                    _systemCommand( ApplicationX.SystemCommandCode.HaltVirtualMachine3, haltState );
                    break;
                case 3:
                    _systemCommand( ApplicationX.SystemCommandCode.HaltVirtualMachine4, haltState );
                    break;
            }
        }

        public virtual void SetStreamRun( int streamIndex, bool on, bool locked )
        {
            // write flag
            byte code = ( on ) ? ( byte )0x02 : ( byte )0x00;
            // 0x02 turns the stream on and 0x80 locks it; the stream's control byte is at offset 8
            // + streamIndex.
            if( locked )
                code |= 0x80;
            // Example: stream 2, on and locked, writes 0x82 at Device_Control offset 10; stream 2
            // off and unlocked writes 0x00 there.
            MemoryStream buffer = new MemoryStream();
            buffer.WriteByte( code );

            // write
            uint key = CreateKey( OSAccessCode.Device_Control, ( uint )( 8 + streamIndex ) );
            XPlatformInterconnect.Write( iLink, null, key, buffer, null );
        }

        public virtual void RunStreamSequence()
        {
            //---Clear halt, flush runner
            _systemCommand( ApplicationX.SystemCommandCode.Halt, false );

            //---Write 10 bytes
            MemoryStream stream = new MemoryStream();
            for( int n = 0; n < 10; n++ )
                stream.WriteByte( ( byte )0 );

            //---
            uint key = CreateKey( OSAccessCode.Device_Control, 9 );
            // The ten zero bytes start at Device_Control offset 9, the same area where
            // SetStreamRun writes at 8 + streamIndex.
            XPlatformInterconnect.Write( iLink, null, key, stream, null );
        }

        public virtual void ResetStreamSequence()
        {
            _systemCommand( ApplicationX.SystemCommandCode.AbortQueue, true );
        }

        public virtual void AbortCurrentStream()
        {
        }

        /// <summary>
        /// Aborts VM 1 only, the same bit that AbortAnalysis(0) and AbortMachine(0) set.
        /// </summary>
        public virtual void AbortAnalysis()
        {
            _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine1, true );
        }

        /// <summary>
        /// HaltAnalysis and UnhaltAnalysis set and clear the same global Halt bit, which
        /// RunStreamSequence also clears before it writes.
        /// </summary>
        public virtual void HaltAnalysis()
        {
            _systemCommand( ApplicationX.SystemCommandCode.Halt, true );
        }

        public virtual void UnhaltAnalysis()
        {
            _systemCommand( ApplicationX.SystemCommandCode.Halt, false );
        }

        public virtual void ClearLatches()
        {
            _systemCommand( ApplicationX.SystemCommandCode.ClearLatches, true );
        }

        public void SetDiagnosticsMode( bool state, uint tmout )
        {			
            // The timeout is sent as one byte: off forces 0, and values above 255 are clamped to
            // 255.
            if( !state )
                tmout = 0;
            else if( tmout > 255 )
                tmout = 255;
            MemoryStream stream = new MemoryStream();
            stream.WriteByte( ( byte )tmout );

            // The byte goes to offset 0 of the on-board UID area. state false and a timeout of 0
            // send the same byte.
            uint key = CreateKey( OSAccessCode.HW_On_Board_UID, 0 );
            XPlatformInterconnect.Write( iLink, null, key, stream, null );
        }

        public void SetAnalogOutput( uint channel, float value )
        {
            MemoryStream buffer = new MemoryStream();
            Serialization.Write( value, buffer );

            // The locator carries IO_CMD_CHANNEL_SET in bits 16-23, the I/O card network-key
            // layout, so the write goes through the I/O card access code.
            uint locator = 0x00070000u | ( ushort )channel;
            // Example: channel 3 gives locator 0x00070003. A channel above 0xFFFF keeps only its
            // low 16 bits because of the ushort cast.
            uint key = iApp.CreateKey( ( uint )OSAccessCode.IOCard_Access, locator );
            XPlatformInterconnect.Write( iLink, null, key, buffer, null );
        }

        public void SetFrequencyOutput( uint channel, float value, byte PRS0, byte PRS1, ushort Period )
        {
            // The value is scaled by Period and truncated to a 16-bit count. For example, value
            // 0.25 with Period 1000 gives 250.
            ushort counts = ( ushort )( value * Period );
            MemoryStream buffer = new MemoryStream();
            Serialization.Write( counts, buffer );
            Serialization.Write( PRS0, buffer );
            Serialization.Write( PRS1, buffer );
            Serialization.Write( Period, buffer );
        }

        public void SetDiscreteOutputs( uint allStates, uint LEDs )
        {
            MemoryStream buffer = new MemoryStream();
            // LED states are placed from bit 13 upward, above the output states.
            allStates |= ( LEDs << 13 );
            // Example: allStates 0x5 with LEDs 3 gives 0x6005.
            Serialization.Write( allStates, buffer );

            // The LCD remote-control payload holds fixed bytes, the Application_Commander key for
            // offset 0, then the low 8 bits of LEDs. It is written to offset 0 of the
            // OS_LCDRemoteControl area.
            MemoryStream remoteData = new MemoryStream();
            Serialization.Write( ( byte )0xFE, remoteData );
            Serialization.Write( ( byte )0x9, remoteData );
            Serialization.Write( CreateKey( OSAccessCode.Application_Commander, 0 ), remoteData );
            Serialization.Write( ( byte )0x0, remoteData );
            Serialization.Write( ( byte )0x2, remoteData );
            Serialization.Write( ( byte )0xE, remoteData );
            Serialization.Write( ( byte )LEDs, remoteData );

            uint lcdKey = CreateKey( OSAccessCode.OS_LCDRemoteControl, 0 );
            XPlatformInterconnect.Write( iLink, null, lcdKey, remoteData, null );
        }

        public void OverrideDiscreteOutput( uint doID, edbDOControlMode mode )
        {
            if( doID < 64 )
            {
                MemoryStream eoStream = new MemoryStream(),
                    oStream = new MemoryStream();
                switch( mode )
                {
                    case edbDOControlMode.Auto:
                        eoStream.WriteByte( ( byte )0 );
                        oStream.WriteByte( ( byte )0 );
                        break;
                    case edbDOControlMode.Off:
                        eoStream.WriteByte( ( byte )1 );
                        oStream.WriteByte( ( byte )0 );
                        break;
                    case edbDOControlMode.On:
                        eoStream.WriteByte( ( byte )0 );
                        oStream.WriteByte( ( byte )1 );
                        break;
                    // An unknown mode returns before either write, so both device bits keep their
                    // previous state.
                    default:
                        return;
                }
                // The override-enable bits start at bit 608 (byte 76) and the forced values at bit
                // 672 (byte 84). The gap is 64 bits, which is why doID must be below 64. Auto
                // clears both, Off sets only the enable bit, and On writes the value 1 with the
                // enable bit 0, exactly as coded.
                uint overrideKey = CreateBitKey( OSAccessCode.Device_Control, 608 / 8, doID );
                XPlatformInterconnect.Write( iLink, null, overrideKey, eoStream, null );

                // Example: doID 5 writes its enable byte to bit 613 (byte 76, bit 5) and its value
                // byte to bit 677 (byte 84, bit 5).
                uint valueKey = CreateBitKey( OSAccessCode.Device_Control, 672 / 8, doID );
                XPlatformInterconnect.Write( iLink, null, valueKey, oStream, null );
            }
        }

        public void SetStreamSequencerInhibit( bool state )
        {
            MemoryStream buffer = new MemoryStream();
            buffer.WriteByte( ( byte )( state ? 1 : 0 ) );
            // Addresses byte 6, bit 6 of Device_Control, which is bit index 54, and writes 1 or 0
            // there.
            uint key = CreateBitKey( OSAccessCode.Device_Control, 6, 6 );
            XPlatformInterconnect.Write( iLink, null, key, buffer, null );
        }

        /// <summary>
        /// Sets the motor skipcount (default = 16384 skipcount = 8192 Hz).
        /// </summary>
        /// <param name="skipCount"></param>
        public void SetMotorSpeed( int skipCount )
        {
            // Only the low 16 bits of skipCount are sent.
            ushort cnt = ( ushort )skipCount;
            MemoryStream buffer = new MemoryStream();
            Serialization.Write( cnt, buffer );
            // Example: 70000 is sent as 4464, since only the low 16 bits are kept. The two-byte
            // count goes to offset 4 of the motor area.
            uint key = CreateKey( OSAccessCode.OS_Motor, 4 );
            XPlatformInterconnect.Write( iLink, null, key, buffer, null );
        }

        /// <summary>
        /// Same mapping as AbortMachine: channels 0-3 abort VM 1-4, and any other channel sends
        /// nothing.
        /// </summary>
        public void AbortAnalysis( int channel )
        {
            switch( channel )
            {
                case 0:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine1, true );
                    break;
                case 1:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine2, true );
                    break;
                case 2:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine3, true );
                    break;
                case 3:
                    _systemCommand( ApplicationX.SystemCommandCode.AbortVirtualMachine4, true );
                    break;
            }
        }

        #endregion

        #region Private/Protected Members

        /// <summary>
        /// Returns the entry of the stream array kept under native code 27. Callers treat a null
        /// entry as no such stream.
        /// </summary>
        protected IProductStream _getStream( int index )
        {
            return ( _lookupByNativeCode[ 27 ] as IProductStreams ).Array[ index ];
        }

        /// <summary>
        /// Same as _getStream, for the analyses array under native code 24.
        /// </summary>
        protected IHybridAnalysis _getAnalysis( int index )
        {
            return ( _lookupByNativeCode[ 24 ] as IHybridAnalyses ).Array[ index ];
        }

        /// <summary>
        /// Linear search of _contents for the first section with that ID; gives -1 when none
        /// matches.
        /// </summary>
        protected int _indexOf( SectionCode code )
        {
            for( int i = 0; i < _contents.Length; i++ )
                if( _contents[ i ].SectionID == code )
                    return i;
            return -1;
        }

        #endregion

        #region classF Members
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay def = this[ SectionCode.Setup_Display ] as IGraphicDisplay;
                // 0xA5 marks the display as secured; any other value, or no display section, means
                // not secured.
                return ( def != null ) ? ( def.SecurityCode == 0xA5 ) : false;
            }
        }

        /// <summary>
        /// Changes only the display section held in memory; nothing is sent to the device here.
        /// false means there is no display section.
        /// </summary>
        public bool SetSecurity( bool state )
        {
            IGraphicDisplay def = this[ SectionCode.Setup_Display ] as IGraphicDisplay;
            if( def != null )
            {
                // 0xFF is written to clear security.
                def.SecurityCode = ( state ) ? ( byte )( 0xA5 ) : ( byte )( 0xFF );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an attribute for a raw offset inside a section, found through the owner's
        /// SectionID, with dt packed by GetAttributes.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute( IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt )
        {
            return new DTVariableAttribute( _lookupBySection[ ( int )iSecOwner.SectionID ], -1, 0, -1, offset, GetAttributes( dt ) );
        }

        /// <summary>
        /// Same as the section overload, but the section is looked up by native code.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute( uint nativeCode, uint offset, edbDataTypeCode dt )
        {
            return new DTVariableAttribute( _lookupByNativeCode[ ( int )nativeCode ], -1, 0, -1, offset, GetAttributes( dt ) );
        }

        public IVariableAttribute CreateVariableAttribute( IDeviceSection iSecOwner, IDeviceObject obj )
        {
            return new DTVariableAttribute( iSecOwner, -1, 0, -1, obj );
        }

        /// <summary>
        /// Uses the section's NativeCode as its access code. For example, native code 27 at offset
        /// 8 gives (27 &lt;&lt; 25) | 8.
        /// </summary>
        public uint CreateKey( IDeviceSection pISec, uint offset )
        {
            return CreateKey( ( OSAccessCode )pISec.NativeCode, offset );
        }

        /// <summary>
        /// Removes the access code and keeps bits 0-24. For bit keys this result still includes the
        /// bit-access flag in bit 24.
        /// </summary>
        public static uint GetOffsetFromKey( uint key )
        {
            return key & 0x01FFFFFF;
        }

        /// <summary>
        /// The access code is the top 7 bits of the key, bits 25-31.
        /// </summary>
        public static OSAccessCode GetAccessCode( uint key )
        {
            return ( OSAccessCode )( key >> 25 );
        }

        public static edbDataTypeCode GetCast( ushort attribute )
        {
            // Inverse of _createAttribute: takes the 5-bit type code back out of bits 11-15.
            return ( edbDataTypeCode )( ( attribute >> 11 ) & 0x001F );
        }

        /// <summary>
        /// Creates a network key from specified params
        /// </summary>
        /// <param name="command"></param>
        /// <param name="cardAddress"></param>
        /// <param name="threadID"></param>
        /// <returns></returns>
        public static uint CreateNetworkKey( byte command, byte cardAddress, byte threadID )
        {
            // Network key: fixed 0xA8 top byte, command in bits 16-23, card address in bits 0-4
            // (0-31), thread in bits 5-7 (0-7); out-of-range inputs are masked, not rejected.
            uint key = 0xA8000000 | ( ( uint )command << 16 );
            // Example: command 0x14, card 3 and thread 2 give 0xA8140043.
            key |= ( uint )( cardAddress & 0x1F );
            key |= ( uint )( threadID & 0x07 ) << 5;
            return key;
        }

        /// <summary>
        /// Creates a network key from specified params.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="cardAddress"></param>
        /// <param name="threadID"></param>
        /// <param name="ordinal"></param>
        /// <param name="cType"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static uint CreateNetworkKey( byte command, byte cardAddress, byte threadID, byte ordinal, edbChannelType cType, edbDataDirection dir )
        {
            // Extends the short layout with ordinal in bits 8-11, channel type in bits 12-14 and
            // direction in bit 15; each field is masked to its width.
            uint key = 0xA8000000 | ( ( uint )command << 16 );
            key |= ( uint )( cardAddress & 0x1F );
            key |= ( uint )( threadID & 0x07 ) << 5;
            // Example: ordinal 2, channel type 1 and direction 1 add 0x200, 0x1000 and 0x8000 to
            // the short layout.
            key |= ( uint )( ordinal & 0x0F ) << 8;
            key |= ( uint )( ( byte )cType & 0x07 ) << 12;
            key |= ( uint )( ( byte )dir & 0x01 ) << 15;
            return key;
        }

        /// <summary>
        /// Formats specified bit index and specified offset into a unified key.
        /// </summary>
        /// <param name="code">DT Access code.</param>
        /// <param name="offset">Dereferenced PartialOffset, e.g., offset/8 for OSAccessCode.OS_IO Channel, etc.</param>
        /// <param name="bitIndex">Bit index.</param>
        /// <returns></returns>
        public static uint CreateBitKey( OSAccessCode code, uint offset, uint bitIndex )
        {
            // A bit key addresses single bits: byte offset times 8 plus the bit, with bit 24 set
            // as the bit-access flag, then the access code on top. Example: offset 4, bit 3 gives
            // 35 | 0x01000000.
            offset = ( offset << 3 ) + bitIndex;
            offset |= ( uint )0x01000000;
            // Byte offsets of 2^21 (2,097,152) or more no longer fit below the flag bit after the
            // shift by 3, and the mask cuts them at bit 25.
            offset &= ( uint )0x01FFFFFF;
            offset |= ( ( uint )code << 25 );
            return offset;
        }

        /// <summary>
        /// Formats the portion of the network key by converting the specified offset into device access code.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static uint CreateKey( OSAccessCode code, uint offset )
        {
            // Key layout: the access code sits in the top 7 bits (25-31) and the offset in the low
            // 25 bits; a wider offset is cut off, not carried into the code. Example: code 3,
            // offset 0x10 gives 0x06000010.
            offset &= 0x01FFFFFF;
            offset |= ( ( uint )code << 25 );
            return offset; ;
        }

        /// <summary>
        /// Formats the portion of the network key by converting the specified offset into device access code.
        /// </summary>
        /// <param name="nativeCode"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public uint CreateKey( uint nativeCode, uint offset )
        {
            // Instance twin of the static CreateKey that takes a raw native code. Codes above 127
            // lose their high bits in the shift by 25.
            offset &= 0x01FFFFFF;
            offset |= ( nativeCode << 25 );
            return offset;
        }

        /// <summary>
        /// Formats a network key to query specified iArchive's specified recordIndex.
        /// </summary>
        /// <param name="iArchive"></param>
        /// <param name="recordOffset"></param>
        /// <param name="isAbsRecordIndex"></param>
        /// <returns></returns>
        public uint CreateKey( IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex )
        {
            // Maps the archive to its ArchiveID and builds the record key through
            // ArchiveKeyCreateKey with recordOffset as the record index.
            return ArchiveKeyCreateKey( _getArchiveID( iArchive ), ( int )recordOffset );
        }

        /// <summary>
        /// Gets a network key to query specified iArchive's structure properties.
        /// </summary>
        /// <param name="iArchive"></param>
        /// <returns></returns>
        public uint CreateIndexKey( IUserArchive iArchive )
        {
            return ArchiveKeyIndex( _getArchiveID( iArchive ) );
        }

        /// <summary>
        /// Returns the size of specified iArchive record.
        /// </summary>
        /// <param name="iArchive"></param>
        /// <returns></returns>
        public int GetArchiveRecordSize( IUserArchive iArchive )
        {
            // Alarm Hack
            if( iArchive.Ordinal < 0 )
                return 12;
            else
                return 8 + ( iArchive.Array.Count * 4 );
        }

        /// <summary>
        /// Creates unified attribute from specified FieldInfo.
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public ushort CreateAttribute( FieldInfo fi )
        {
            // GetCast is called with i = 0, so a bool field always maps to Bit0.
            return _createAttribute( GetCast( fi.FieldType, 0 ) );
        }

        /// <summary>
        /// Creates unified attribute from specified data cast code.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public ushort CreateAttribute( edbDataTypeCode dt )
        {
            return _createAttribute( dt );
        }

        public static ushort _CreateAttribute( edbDataTypeCode dt )
        {
            return _createAttribute( dt );
        }

        public static ushort CreateBitAttribute( uint bitposition )
        {
            // Only the low 3 bits count. For example, bit position 9 gives the Bit1 attribute.
            switch( bitposition & 0x07 )
            {
                case 0:
                    return _createAttribute( edbDataTypeCode.Bit0 );
                case 1:
                    return _createAttribute( edbDataTypeCode.Bit1 );
                case 2:
                    return _createAttribute( edbDataTypeCode.Bit2 );
                case 3:
                    return _createAttribute( edbDataTypeCode.Bit3 );
                case 4:
                    return _createAttribute( edbDataTypeCode.Bit4 );
                case 5:
                    return _createAttribute( edbDataTypeCode.Bit5 );
                case 6:
                    return _createAttribute( edbDataTypeCode.Bit6 );
                case 7:
                    return _createAttribute( edbDataTypeCode.Bit7 );
            }
            return _createAttribute( edbDataTypeCode.Bit0 );
        }

        /// <summary>
        /// An attribute keeps the data type code in bits 11-15; codes of 32 or above cannot fit and
        /// yield 0xFFFF. Example: code 5 gives 0x2800.
        /// </summary>
        private static ushort _createAttribute( edbDataTypeCode dt )
        {
            return ( ( ( byte )dt < 32 ) ?
                ( ushort )( ( ushort )( ( byte )dt ) << 11 ) :
                ( ushort )( 0xFFFF ) );
        }

        /// <summary>
        /// Removes dt code from the specified attribute.
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static ushort IsolateNonDTAttributeInfo( ushort attr )
        {
            // The low 11 bits hold non-type information; archive keys store the field index there
            // shifted left by 2.
            return ( ushort )( attr & 0x07FF );
        }

        /// <summary>
        /// Deprecated ... tries to determine cast data type from specified field info.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public static edbDataTypeCode GetCast( Type type, int i )
        {
            //---Check for enums
            if( type.IsEnum )
                return edbDataTypeCode.Byte;

            //---Check for array types
            if( type.IsArray )
            {
                // Among array types only char[] has a mapping, to String. Enums are treated as one
                // byte, whatever their underlying type.
                if( type.Equals( typeof( char[] ) ) )
                    return edbDataTypeCode.String;
                else
                    return edbDataTypeCode.Invalid;
            }

            //---Check Types
            switch( Type.GetTypeCode( type ) )
            {
                // A bool becomes a bit type chosen by i mod 8. A negative i matches no case,
                // breaks out and ends as Invalid.
                case TypeCode.Boolean:
                {
                    switch( i % 8 )
                    {
                        case 0:
                            return edbDataTypeCode.Bit0;
                        case 1:
                            return edbDataTypeCode.Bit1;
                        case 2:
                            return edbDataTypeCode.Bit2;
                        case 3:
                            return edbDataTypeCode.Bit3;
                        case 4:
                            return edbDataTypeCode.Bit4;
                        case 5:
                            return edbDataTypeCode.Bit5;
                        case 6:
                            return edbDataTypeCode.Bit6;
                        case 7:
                            return edbDataTypeCode.Bit7;
                    }
                    break;
                }
                case TypeCode.Byte:
                    return edbDataTypeCode.Byte;
                case TypeCode.SByte:
                    return edbDataTypeCode.SByte;
                // Char maps to SByte, so it is treated as a one-byte signed value.
                case TypeCode.Char:
                    return edbDataTypeCode.SByte;
                case TypeCode.UInt16:
                    return edbDataTypeCode.UInt16;
                case TypeCode.Int16:
                    return edbDataTypeCode.Int16;
                case TypeCode.UInt32:
                    return edbDataTypeCode.UInt32;
                case TypeCode.Int32:
                    return edbDataTypeCode.Int32;
                case TypeCode.Single:
                    return edbDataTypeCode.Float;
                case TypeCode.Double:
                    return edbDataTypeCode.Double;
                case TypeCode.Decimal:
                    return edbDataTypeCode.Accum;
                case TypeCode.UInt64:
                    return edbDataTypeCode.UInt64;
                case TypeCode.DateTime:
                    return edbDataTypeCode.Timestamp;
                case TypeCode.String:
                    return edbDataTypeCode.String;
                case TypeCode.Int64:
                    return edbDataTypeCode.Int64;
            }
            return edbDataTypeCode.Invalid;
        }

        protected static ArchiveID _getArchiveID( IUserArchive iArchive )
        {
            // Negative ordinals mark the alarm archive; user archives follow ArchiveID.User in
            // ordinal order.
            return ( iArchive.Ordinal < 0 ) ? ArchiveID.Alarms : ( ArchiveID )( byte )( ( int )ArchiveID.User + iArchive.Ordinal );
        }

        /// <summary>
        /// Creates a siSensorCardX key for Index-by-timestamp search.
        /// </summary>
        /// <returns></returns>
        public static uint ArchiveKeyIndex( ArchiveID archiveID )
        {
            // The result holds the Device_ArchiveIndex_Func code in bits 25-31 and the archive ID
            // in bits 8-15.
            uint key = CreateKey( OSAccessCode.Device_ArchiveIndex_Func, 0 );
            key |= ( ( uint )( byte )archiveID << 8 );
            // The low 4 bits are cleared after the archive ID is placed in bits 8 and up.
            key &= 0xFFFFFFF0; // Clear bottom nybble
            return key;
        }

        /// <summary>
        ///  Creates a siSensorCardX key for _formatArchiveSeekQuery.
        /// </summary>
        /// <param name="archiveID"></param>
        /// <param name="recordIndex"></param>
        /// <returns></returns>
        public uint ArchiveKeyCreateKey( ArchiveID archiveID, int recordIndex )
        {
            // Each fixed archive has its own access code, with the record index as the offset. Any
            // other ID is treated as a user archive.
            switch( archiveID )
            {
                case ArchiveID.Alarms:
                    return CreateKey( OSAccessCode.Device_Alarm_Archive, ( uint )recordIndex );
                case ArchiveID.Blackbox:
                    return CreateKey( OSAccessCode.Device_Blackbox_Archive, ( uint )recordIndex );
                case ArchiveID.Calibration:
                    return CreateKey( OSAccessCode.Device_CalTable_ChangeLog, ( uint )recordIndex );
                case ArchiveID.Analysis:
                    return CreateKey( OSAccessCode.Device_Analysis_Archive, ( uint )recordIndex );
                case ArchiveID.UserChange:
                    return CreateKey( OSAccessCode.Device_User_Changelog, ( uint )recordIndex );
                case ArchiveID.UserNote:
                    return CreateKey( OSAccessCode.Device_User_Notes, ( uint )recordIndex );
                default:
                    {
                        uint key = CreateKey( OSAccessCode.Device_User_Archives, ( uint )recordIndex );
                        // User archives share one access code; the archive number goes into bits
                        // 19 and up.
                        uint index = ( uint )( ( byte )archiveID - ( byte )ArchiveID.User );
                        // Example: ID User + 2 at record 7 gives offset 7 | (2 << 19). Record
                        // indexes must stay below 524,288 to keep clear of the archive number.
                        key |= ( index << 19 );
                        return key;
                    }
            }
        }

        /// <summary>
        /// Creates a siSensorCardX key for Archive _formatArchiveSeekQuery.
        /// </summary>
        /// <param name="iSec"></param>
        /// <param name="aObj"></param>
        /// <param name="recordIndex"></param>
        /// <param name="fieldIndex"></param>
        /// <param name="dt"></param>
        public IVariableAttribute ArchiveKeyCreate( IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt )
        {
            // Gives null for a null archive, a negative record or field index, or a record index
            // at or past MaxRecordCount.
            if( ( aObj != null ) && ( recordIndex >= 0 ) && ( fieldIndex >= 0 ) )
            {
                if( recordIndex < aObj.MaxRecordCount )
                {
                    // Field values start at index 2, so fieldIndex - 2 is the position in the
                    // archive's field array.
                    int sub2 = ( fieldIndex - 2 );

                    uint areaOffset;
                    if( aObj is AlarmArchive )
                        areaOffset = ArchiveKeyCreateKey( ArchiveID.Alarms, recordIndex );
                    else
                    {
                        //---Set ArchiveID = ifsUserGeneral + DeviceArchivesListItemIndex
                        int archiveOrdinal = ( int )ArchiveID.User + aObj.Ordinal;
                        areaOffset = ArchiveKeyCreateKey( ( ArchiveID )( byte )archiveOrdinal, recordIndex );
                    }

                    //---Item 2.2.33 -
                    //---Create attribute for unified user archive.

                    ushort attr = 0;
                    // Fields 0 and 1 (timestamp and event) keep the caller's type; every later
                    // field is a Float value.
                    if( fieldIndex <= 1 )
                    {
                        ushort t = CreateAttribute( dt );
                        attr = t;
                    }
                    else
                    {
                        ushort t = CreateAttribute( edbDataTypeCode.Float );
                        attr = t;
                    }
                    //---
                    attr |= ( ushort )( fieldIndex << 2 );
                    // Example: field 3 gives the Float type in bits 11-15 and 3 << 2 = 12 in the
                    // low bits. fieldIndex must stay below 512 to keep clear of the type bits.
                    return new DTVariableAttribute( iSec, areaOffset, attr );
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieves format of the value as a text. 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="recordIndex"></param>
        /// <param name="fieldIndex"></param>
        /// <param name="dt"></param>
        /// <param name="getPath"></param>
        /// <returns></returns>
        public string ArchiveKeyResolve( IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath )
        {
            //---set default values
            OSAccessCode accCode = ( OSAccessCode )key.AreaCode;
            // Default decoding: the whole 25-bit offset is the record index, and bits 2-10 of the
            // attribute are the field index. The user archive branch recomputes both.
            recordIndex = ( int )GetOffsetFromKey( key.Locator );
            fieldIndex = IsolateNonDTAttributeInfo( key.Attribute );
            fieldIndex = fieldIndex >> 2;
            dt = GetCast( key.Attribute );

            // Only alarm fields 0-3 and user archive fields get a name. Any other access code, or
            // an alarm field above 3, gives null. With getPath, alarm names are prefixed by the
            // alarm archive's name.
            switch( accCode )
            {
                case OSAccessCode.Device_Alarm_Archive:
                    switch( fieldIndex )
                    {
                        case 0:
                            return ( getPath ) ? String.Format( "{0}:{1}", Language.Name( ( int )Languages.DTCArchives.AlarmArchive, iApp ),
                                Language.Name( ( int )Languages.DTPAnalogInputs.Name, iApp ) ) :
                                Language.Name( ( int )Languages.DTPAnalogInputs.Name, iApp );
                        case 1:
                            return ( getPath ) ? String.Format( "{0}:{1}", Language.Name( ( int )Languages.DTCArchives.AlarmArchive, iApp ),
                                Language.Name( ( int )Languages.DTPAnalogInputs.Description, iApp ) ) :
                                Language.Name( ( int )Languages.DTPAnalogInputs.Description, iApp );
                        case 2:
                            return ( getPath ) ? String.Format( "{0}:{1}", Language.Name( ( int )Languages.DTCArchives.AlarmArchive, iApp ),
                                Language.Name( ( int )Languages.DTCArchives.Event, iApp ) ) :
                                Language.Name( ( int )Languages.DTCArchives.Event, iApp );
                        case 3:
                            return ( getPath ) ? String.Format( "{0}:{1}", Language.Name( ( int )Languages.DTCArchives.AlarmArchive, iApp ),
                                Language.Name( ( int )Languages.DTCArchives.Timestamp, iApp ) ) :
                                Language.Name( ( int )Languages.DTCArchives.Timestamp, iApp );
                    }
                    break;

                // The user archive's number is in bits 19 and up of the area offset, matching
                // ArchiveKeyCreateKey.
                case OSAccessCode.Device_User_Archives:
                    {
                        //---determine user archive
                        int archiveOrdinal = ( int )( key.AreaOffset >> 19 );

                        //---Get archive object
                        IUserArchive iArchive = ( _lookupByNativeCode[ 21 ] as IUserArchives ).Array[ archiveOrdinal ];
                        if( iArchive != null )
                        {
                            // Clearing the archive number in bits 19 and up keeps it out of the record index.
                            uint rIndex = GetOffsetFromKey( key.Locator & 0xFE07FFFF );

                            //---determine record index
                            recordIndex = ( int )rIndex;

                            //---'user defined archive name#recordindex'
                            fieldIndex = IsolateNonDTAttributeInfo( key.Attribute );
                            fieldIndex = fieldIndex >> 2;
                            dt = GetCast( key.Attribute );
                            // Record numbers shown to the user are 1-based.
                            recordIndex += 1;

                            // Field 0 is the time column, named after its data type; field 1 is
                            // the event column. For example, stored record 4, field 0 of type Date
                            // shows the archive name, #5 and the DateEuro name.
                            if( fieldIndex < 1 )
                            {
                                int nameID;
                                switch( dt )
                                {
                                    case edbDataTypeCode.Time:
                                        nameID = ( int )Languages.DTCArchives.Time;
                                        break;
                                    case edbDataTypeCode.Date:
                                        nameID = ( int )Languages.DTCArchives.DateEuro;
                                        break;
                                    case edbDataTypeCode.DateUS:
                                        nameID = ( int )Languages.DTCArchives.DateUS;
                                        break;
                                    default:
                                        nameID = ( int )Languages.DTCArchives.Timestamp;
                                        break;
                                }
                                return String.Format( "{0}#{1} {2}", iArchive.Name, recordIndex,
                                    Language.Name( nameID, iApp ) );
                            }
                            else if( fieldIndex < 2 )
                                return String.Format( "{0}#{1} {2}", iArchive.Name, recordIndex,
                                    Language.Name( ( int )Languages.DTCArchives.Event, iApp ) );

                            // Fields 2 and up name the archive's field object; an index past the
                            // array is posted as an exception and yields null.
                            try { return String.Format( "{0}::{1}#{2}", iArchive.Name, iArchive.Array[ fieldIndex - 2 ].ObjectName, recordIndex ); }
                            catch( Exception e ) { XPlatformInterconnect.PostException( e, true ); return null; }
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Dispatches to the builder for typ, with iApp as context. Types other than the three
        /// supported give null.
        /// </summary>
        public ReportDocument FormatReport( ReportDocumentType typ, string title, List< AnalysisReportGroup > list )
        {
            switch( typ )
            {
                case ReportDocumentType.Analysis:
                    return _getAnalysisReport( iApp, title, list );
                case ReportDocumentType.RawAnalysis:
                    return _getRawDataReport( iApp, title, list );
                case ReportDocumentType.Calibration:
                    return _getCalReport( iApp, title, list );
            }
            return null;
        }

        /// <summary>
        /// Calibration has no single-group case here and gives null, as does any other type not
        /// listed.
        /// </summary>
        public ReportDocument FormatReport( ReportDocumentType typ, string title, AnalysisReportGroup item )
        {
            switch( typ )
            {
                case ReportDocumentType.Analysis:
                    return _getAnalysisReport( title, item );
                case ReportDocumentType.RawAnalysis:
                    return _getRawDataReport( title, item );
            }
            return null;
        }

        #region HybridX Reports

        /// <summary>
        /// Decoded form of one two-word blackbox ring entry. The live poll and the replay each
        /// reuse one instance and refill it with Update for every entry.
        /// </summary>
        private class BlackBoxRecord
        {
            public byte VmID;
            public byte AnalysisID;
            public enum RecType
            {
                Sensor = 0,
                Start = 1,
                Stop = 2,
                Invalid = 3
            }
            public RecType Code;
            public int SensorIndex;
            public uint SampleIndex;
            public uint UID;
            public bool IsCalibration;
            public int Data;

            public BlackBoxRecord()
            {
            }

            public BlackBoxRecord( Stream stream )
            {
                _parse( this, stream );
            }

            public void Update( Stream stream )
            {
                _parse( this, stream );
            }

            /// <summary>
            /// Record word layout, from the low bits up: bits 0-2 VmID, 3-7 AnalysisID, 8-9 Code,
            /// and the remaining 22 bits are kept whole as UID. The same upper bits are also split
            /// into SensorIndex (bits 10-13) and SampleIndex (bits 14-31). Example: 0x00000409
            /// gives VmID 1, AnalysisID 1, Code Sensor, SensorIndex 1, SampleIndex 0.
            /// </summary>
            private static void _parse( BlackBoxRecord bbRec, Stream stream )
            {
                uint firstWord = Serialization.ReadUInt32( stream );
                // Example: the first word 0x00002109 decodes as VmID 1, AnalysisID 1, Code Start
                // and UID 8.
                bbRec.VmID = ( byte )( firstWord & 0x07 );
                firstWord >>= 3;
                bbRec.AnalysisID = ( byte )( firstWord & 0x01F );
                firstWord >>= 5;
                bbRec.Code = ( RecType )( firstWord & 0x03 );
                firstWord >>= 2;

                // UID and SensorIndex/SampleIndex overlap on purpose: which reading applies
                // depends on Code.
                bbRec.UID = firstWord;

                bbRec.SensorIndex = ( byte )( firstWord & 0x0F );
                firstWord >>= 4;

                bbRec.SampleIndex = firstWord;

                bbRec.IsCalibration = false;
                // Every record is two 32-bit words. For Start/Stop the second word carries an
                // archive index, with bit 31 marking a calibration record; for Sensor it is the
                // signed sample value.
                if( bbRec.Code != RecType.Sensor )
                {
                    uint auxArchive = Serialization.ReadUInt32( stream );
                    if( ( auxArchive & 0x80000000 ) != 0 )
                        bbRec.IsCalibration = true;
                    // The cast keeps bit 31, so a calibration Start or Stop has a negative Data.
                    // The Stop handler casts it back to uint before using it as an archive index.
                    bbRec.Data = ( int )auxArchive;
                }
                else
                {
                    bbRec.Data = Serialization.ReadInt32( stream );
                }

            }
        }
        #endregion

        #endregion

        // fw class - extract from struct ...
        private class AlarmArchive
            : DeviceObject
            , IUserArchive
        {
            /// <summary>
            /// Capacity of the alarm archive, used as the upper bound for record indexes.
            /// </summary>
            public const int MaxRecs = 5367;

            /// <summary>
            /// The three field attributes of an alarm record, set by the constructor at native
            /// offsets 0, 6 and 12.
            /// </summary>
            [DeviceArray( typeof( DTVariableAttribute ), 3 )]
            private DTArray< IVariableAttribute > keys;

            //+++
            public string Name
            {
                // The name comes from the language table, and the setter ignores any value, as
                // MaxRecordCount's setter does.
                get { return Language.Name( ( int )Languages.DTCArchives.AlarmArchive, App ); }
                set { }
            }

            public int MaxRecordCount
            {
                get { return MaxRecs; }
                set { }
            }

            public long ConsumedArea
            {
                get
                {
                    return 12288;
                }
            }

            public TDeviceArray< IVariableAttribute > Array
            {
                get { return keys; }
            }

            /// <summary>
            /// Matches the 12 bytes that GetArchiveRecordSize reports for the alarm archive.
            /// </summary>
            public int SizeOfRecord
            {
                get { return 12; }
            }

            /// <summary>
            /// Each record is read as a variable attribute, a function byte, a resource byte, a
            /// 4-byte timestamp, and an 8-byte value area that GetEventText steps over.
            /// </summary>
            public void Parse( Stream stream, List< IArchiveRecord > list )
            {
                // Each alarm record takes 20 bytes; parsing stops at the first record with an
                // invalid timestamp, which marks the end of the filled area.
                int count = ( int )( stream.Length / 20 );
                if( count > 0 )
                {
                    for( int i = 0; i < count; i++ )
                    {
                        //---extract current instance
                        DTVariableAttribute va = new DTVariableAttribute( this, stream );
                        // funcCode is passed to GetEventText as the thread ID, and resourceCode as
                        // the event code.
                        byte funcCode = Serialization.ReadByte( stream );
                        byte resourceCode = Serialization.ReadByte( stream );
                        uint timestamp = Serialization.ReadUInt32( stream );
                        if( DTTimestamp.IsValidTimestamp( timestamp ) )
                        {
                            //---create StringArray: 
                            //------'slot'#,'AI':'DI','Description','','Source','Time'
                            String[] rSource = new String[]{ GetEventText( va, funcCode, resourceCode, timestamp,
                                stream, App ) };

                            //---format & append
                            ArchiveReader.Record record = new ArchiveReader.Record( list.Count, timestamp, 0, rSource );
                            list.Add( record );
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// The key attributes are set between BeginUpdate and CancelUpdates, so filling them
            /// raises no change notifications on the application.
            /// </summary>
            public AlarmArchive( IDeviceObject pIObj )
                : base( pIObj, ( int )Languages.DTCArchives.AlarmArchive, 0, -4 )
            {
                // Use native offsets
                App.BeginUpdate();
                keys[ 0 ] = new DTVariableAttributeAlarm( pIObj, 0, 0 );
                keys[ 1 ] = new DTVariableAttributeAlarm( pIObj, 6, 1 );
                keys[ 2 ] = new DTVariableAttributeAlarm( pIObj, 12, 2 );
                App.CancelUpdates();
            }

            DeviceEvents.TrapAndInterval[] IUserArchive.WaitFor
            {
                get { return null; }
            }

            /// <summary>
            /// Indexed by thread ID, so entries must keep their positions; placeholders fill the
            /// unused IDs.
            /// </summary>
            private static string[] _thread_names = new string[]{
                "IO Netowrk", 
                "User UI", 
                "Ethernet", 
                "Invalid", 
                "Cell Modem", 
                "Serial #1", 
                "Serial #2", 
                "Serial #3", 
                "Serial #4", 
                "Modem", 
                "WiFi", 
                "Bluetooth", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid",
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "Invalid", 
                "NVRAM", 
                "Serial Flash", 
                "Archives", 
                "Modbus Client", 
                "Application", 
                "Display", 
                "Screen", 
                "Touch Screen", 
                "VM #1", 
                "VM #2", 
                "VM #3", 
                "VM #4",
                "DB Sensor #1", 
                "DB Sensor #2", 
                "DB Sensor #3", 
                "DB Sensor #4", 
                "DB Sensor #5", 
                "DB Sensor #6", 
                "DB Sensor #7", 
                "DB Sensor #8"
            };

            /// <summary>
            /// Builds the log text for one alarm record from its event code. Codes with bit 6 or 7
            /// set are alarm events: the low 6 bits pick the alarm, and bit 6 tells cleared from
            /// tripped. Codes 0-11 are fixed system events. For example, 0x85 is alarm 5 tripped
            /// and 0x45 is alarm 5 cleared.
            /// </summary>
            private static string GetEventText( DTVariableAttribute va, byte threadID, byte code, uint timestamp, Stream stream, IDeviceApplication iApp )
            {
                // The start of the value area is remembered so the stream can be set past it
                // whatever the formatters read.
                long offset = stream.Position;
                String text = null;

                //---decode functional state
                if( ( code & 0xC0 ) != 0 )
                {
                    IAlarms alarms = ( IAlarms )iApp[ SectionCode.Setup_Alarms ];

                    //---Determine index
                    byte index = ( byte )( code & 0x3F );
                    // AlarmSetups is indexed directly by the 6-bit index, 0 to 63. An empty entry
                    // or an empty description falls back to the generic alarm name.
                    IAlarm item = alarms.AlarmSetups[ index ];
                    String desc = ( item != null ) ? item.Desc : null;
                    if( String.IsNullOrEmpty( desc ) )
                        desc = Language.Name( ( int )Languages.DTCArchives.EventAlarm, iApp );

                    //---Determine non-clearing vs. clearing state
                    if( ( code & 0x40 ) != 0 )
                        text = String.Format( "{0} - {1} {2} {3}", desc,
                            Language.Name( ( int )Languages.DTCArchives.Cleared, iApp ),
                                va.ObjectPath, va.Format( stream ) );
                    else
                        text = String.Format( "{0} - {1} {2} {3}", desc,
                            Language.Name( ( int )Languages.DTCArchives.Tripped, iApp ),
                                va.ObjectPath, va.Format( stream ) );
                }
                else
                    switch( code & 0x3F )
                    {
                        case 0:
                            text = String.Format( "{0} - {1} {2} {3}", Language.Name( ( int )Languages.DTCArchives.EventAlarm, iApp ),
                                Language.Name( ( int )Languages.DTCArchives.Cleared, iApp ),
                                va.ObjectPath, va.Format( stream ) );
                            break;
                        case 1:
                            text = String.Format( "{0} - {1} {2} {3}", Language.Name( ( int )Languages.DTCArchives.EventAlarm, iApp ),
                                Language.Name( ( int )Languages.DTCArchives.Tripped, iApp ),
                                va.ObjectPath, va.Format( stream ) );
                            break;
                        case 2:
                            text = String.Format( "{0}: {1} = {2}", Language.Name( ( int )Languages.DTCArchives.ArgumentChange, iApp ), va.ObjectPath, va.Format( stream ) );
                            break;
                        case 3:
                            // Power events carry a millisecond tick count in place of a formatted
                            // value.
                            uint msTickCount = Serialization.ReadUInt32( stream );
                            text = String.Format( "{0} @ {1}", Language.Name( ( int )Languages.DTCArchives.Power_Off ), DTTimestamp.Format( msTickCount, DeviceClass.ClassF ) );
                            break;
                        case 4:
                            uint msTickCountOut = Serialization.ReadUInt32( stream );
                            text = String.Format( "{0} @ {1}", Language.Name( ( int )Languages.DTCArchives.PowerOn ), DTTimestamp.Format( msTickCountOut, DeviceClass.ClassF ) );
                            break;
                        case 5:
                            text = Language.Name( ( int )Languages.DTCArchives.InvalidRestart, iApp );
                            break;
                        case 6:
                            text = Language.Name( ( int )Languages.DTCArchives.Download, iApp );
                            break;
                        case 7:
                            text = Language.Name( ( int )Languages.DTCArchives.DownloadStart, iApp );
                            break;
                        case 8:
                            text = Language.Name( ( int )Languages.DTCArchives.LogBookReportChanged );
                            break;
                        case 9:
                            text = String.Format( "{0} - {1}", Language.Name( ( int )Languages.DTCArchives.KeyChange, iApp ),
                                va.Format( stream ) );
                            break;
                        case 10:
                            text = String.Format( "{0} - {1}", Language.Name( ( int )Languages.DTCArchives.UserLogIn, iApp ),
                                va.Format( stream ) );
                            break;
                        case 11:
                            text = Language.Name( ( int )Languages.DTCArchives.Reset, iApp );
                            break;
                    }

                //---
                stream.Seek( offset + 8, SeekOrigin.Begin );
                // Example: a value area starting at position p always leaves the stream at p + 8,
                // whether the formatter read 0, 4 or 8 bytes.
                if( text != null )
                {
                    // Thread IDs beyond the name table are shown without a thread name.
                    return ( threadID < _thread_names.Length ) ?
                        String.Format( "{0} [{1}]", text, _thread_names[ threadID ] ) : text;
                }
                // Unknown codes give the blank text, and the seek above has already moved the
                // stream past the value area.
                return Language.Name( ( int )Languages.DTCPiping.NA_Blank );
            }
        }

        /// <summary>
        /// Used to track a ROI.
        /// </summary>
        private struct analysisData
        {
            /// <summary>
            /// Pairs an input report group with its unnormalized total and gas results while the
            /// analysis report is assembled.
            /// </summary>
            public AnalysisReportGroup RptGroup;
            public float UTotal;
            public GasDataSet.Result Results;

            public analysisData( AnalysisReportGroup rpt )
            {
                RptGroup = rpt;
                UTotal = 0.0f;
                Results = null;
            }

            /// <summary>
            /// One row per pivot component, holding its values and the physical constants scaled by
            /// its share.
            /// </summary>
            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;
                public float[] Physicals;

                public Record( int pvtID )
                {
                    PivotID = pvtID;
                    UValue = NValue = 0.0f;
                    Physicals = null;
                }

                /// <summary>
                /// Clone keeps only PivotID; the values and physicals start empty again.
                /// </summary>
                public Record Clone()
                {
                    return new Record( PivotID );
                }

                public void CollectData( int[] phyIndicies, IPhysicalProperties rows )
                {
                    Physicals = new float[ phyIndicies.Length ];
                    for( int m = 0; m < phyIndicies.Length; m++ )
                    {
                        // The pivot ID selects the component column of each physical property;
                        // NValue is a percentage, so it is scaled by 0.01.
                        float t = rows.Properties[ phyIndicies[ m ] ].Constants[ PivotID ];
                        // Example: NValue 12.5 with a constant of 40 gives 0.125 * 40 = 5.
                        Physicals[ m ] = ( NValue * 0.01f ) * t;
                    }
                }
            }
        }

        /// <summary>
        /// Groups report rows by stream ID so each stream gets its own grid. Get finds or creates
        /// the entry for an analysis.
        /// </summary>
        private class streamData
        {
            public struct Record
            {
                public String Name;
                public List< float > Recs;
                public Record( String name )
                {
                    Name = name;
                    Recs = new List< float >();
                }
            }

            public int StreamID;
            public string Name;
            public Record[] Rows;

            public streamData( analysisData ad )
            {
            }

            public void Update( analysisData ad )
            {
            }

            public static streamData Get( analysisData ad, List< streamData > list )
            {
                // Reuses the entry for the same stream ID, or appends a new one.
                for( int i = 0; i < list.Count; i++ )
                    if( list[ i ].StreamID == ad.RptGroup.Results.StreamID )
                        return list[ i ];
                list.Add( new streamData( ad ) );
                return list[ list.Count - 1 ];
            }
        }

        /// <summary>
        /// The title line is "title : language name". A null info list is replaced by a new empty
        /// one; otherwise the caller's list is used as it is, and later lines are added to it.
        /// </summary>
        private static ReportDocument _initReport( String pTitle, int lid, List< string > info, IDeviceApplication iApp )
        {
            ReportDocument report = new ReportDocument();
            report.Title = new string[] { String.Format( "{0} : {1}", pTitle, Language.Name( lid, iApp ) ) };
            report.Info = ( info == null ) ? new List< string >() : info;
            return report;
        }

        private static List< string > _formatSingleton( ApplicationX.analysisData ad )
        {
            List< String > rtn = new List< string >();
            return rtn;
        }

        private static int _minIndex( List< float > values )
        {
            // values must hold at least one item; on ties the first index wins.
            float mv = values[ 0 ];
            // Example: the values 3, 1, 1 give index 1.
            int mi = 0;
            for( int i = 1; i < values.Count; i++ )
                if( values[ i ] < mv )
                {
                    mv = values[ i ];
                    mi = i;
                }
            return mi;
        }

        private static int _maxIndex( List< float > values )
        {
            // Mirror of _minIndex for the largest value. For example, 2, 5, 5 gives index 1.
            float mv = values[ 0 ];
            int mi = 0;
            for( int i = 1; i < values.Count; i++ )
                if( values[ i ] > mv )
                {
                    mv = values[ i ];
                    mi = i;
                }
            return mi;
        }

        /// <summary>
        /// Wraps each group in analysisData, adds its singleton lines to the report, and groups it
        /// by stream. It then writes one grid per stream, with a statistics line for each of the
        /// stream's rows.
        /// </summary>
        protected static ReportDocument _getAnalysisReport( IDeviceApplication iApp, String pTitle, List< AnalysisReportGroup > groups )
        {
            ReportDocument report = _initReport( pTitle, ( int )Languages.DTCPiping.AnalysisSummary, null, iApp );

            AnalysisReportGroup[] inputArr = _getList( groups );
            List< ApplicationX.analysisData > analyses = new List< analysisData >();
            List< streamData > streams = new List< ApplicationX.streamData >();

            // Singleton area
            for( int i = 0; i < inputArr.Length; i++ )
            {
                ApplicationX.analysisData ad = new ApplicationX.analysisData( inputArr[ i ] );
                analyses.Add( ad );

                report.Info.AddRange( _formatSingleton( ad ) );
                streamData sd = streamData.Get( ad, streams );
                sd.Update( ad );
            }

            // Multiple record area
            foreach( ApplicationX.streamData sd in streams )
            {
                // Markup lines go into report.Info alongside plain text. The grid header names
                // five tab-separated columns.
                report.Info.Add( "<lineof:->" );
                report.Info.Add( sd.Name );
                report.AddGridHeader( "Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1" );
                for( int i = 0; i < sd.Rows.Length; i++ )
                    report.Info.Add( _formatStats( sd.Rows[ i ].Name, sd.Rows[ i ].Recs ) );
                report.AddGridTerminator();
            }
            return report;
        }

        protected static ReportDocument _getAnalysisReport( String pTitle, AnalysisReportGroup group )
        {
            return null;
        }

        #region Raw Data Report

        private static List< String > _getRawDataSingleton( AnalysisReportGroup group )
        {
            StringBuilder sb = new StringBuilder();
            List< String > rtn = new List< string >();
            return rtn;
        }

        /// <summary>
        /// The title line comes first, then the singleton lines of each group in input order.
        /// </summary>
        protected static ReportDocument _getRawDataReport( IDeviceApplication iApp, String pTitle, List< AnalysisReportGroup > list )
        {
            ReportDocument report = _initReport( pTitle, ( int )Languages.DTCPiping.AnalysisRawData, null, iApp );
            AnalysisReportGroup[] groups = _getList( list );
            for( int i = 0; i < groups.Length; i++ )
                report.Info.AddRange( _getRawDataSingleton( groups[ i ] ) );
            return report;
        }

        protected static ReportDocument _getRawDataReport( String pTitle, AnalysisReportGroup item )
        {
            return null;
        }

        private static String _formatWithTabs( String[] headers )
        {
            // Example: the headers a, b and c give "a", tab, "b", tab, "c", with no trailing tab.
            StringBuilder sb = new StringBuilder();
            // headers must hold at least one item; the last one gets no trailing tab.
            for( int i = 0; i < headers.Length - 1; i++ )
                sb.AppendFormat( "{0}\t", headers[ i ] );
            sb.Append( headers[ headers.Length - 1 ] );
            return sb.ToString();
        }

        #endregion

        #region Calibration Report
        // Sorter for the calibration results ...
        private class ICalResultSorter : IComparer<ICalibrationResultItem>
        {
            /// <summary>
            /// Equal tick values return 0, and List.Sort does not keep the input order of such
            /// items.
            /// </summary>
            public int Compare( ICalibrationResultItem x, ICalibrationResultItem y )
            {
                // Sorts TCD results by ascending new tick value.
                if( x.NewTicks.Value < y.NewTicks.Value )
                    return -1;
                else if( x.NewTicks.Value > y.NewTicks.Value )
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Adds one tab-separated grid for a list of calibration items: the header, one line per
        /// item that publishes data, then a terminator. Nothing is added for a null or empty list,
        /// or when the first item gives no headers or no data.
        /// </summary>
        private static void _addSensorTypeCalResults( List< ICalibrationResultItem > list, List< string > lines )
        {
            if( list != null && list.Count > 0 )
            {
                String[] headers = list[ 0 ].GetRawDataHeaders();
                String[] line = list[ 0 ].PublishRawData();
                // The first item's headers define the table; items that publish no data are
                // skipped.
                if( headers != null && line != null )
                {
                    ReportDocument.AddGridHeader( _formatWithTabs( headers ), lines );
                    for( int i = 0; i < list.Count; i++ )
                    {
                        line = list[ i ].PublishRawData();
                        if( line != null )
                            lines.Add( _formatWithTabs( line ) );
                    }

                    ReportDocument.AddGridTerminator( lines );
                }
            }
        }

        private static List< String > _formatCalSingleton( ICalibrationResult iCr )
        {
            List< String > rtn = new List< string >();

            List< ICalibrationResultItem > tcdList = null;
            List< ICalibrationResultItem > otherList = null;

            // TCD results go in their own table, sorted by ticks, ahead of the other sensor
            // results; invalid items are left out.
            for( int i = 0; i < iCr.Array.Length; i++ )
            {
                // Walks Array.Length positions with GetAbsItem. Each item must be non-null, since
                // IsValid is read without a check.
                ICalibrationResultItem item = iCr.Array.GetAbsItem( i ) as ICalibrationResultItem;
                if( item.IsValid )
                {
                    if( item.SensorClass == edbSensorClass.TCD )
                    {
                        if( tcdList == null )
                            tcdList = new List< ICalibrationResultItem >();

                        tcdList.Add( item );
                    }
                    else
                    {
                        if( otherList == null )
                            otherList = new List< ICalibrationResultItem >();

                        otherList.Add( item );
                    }
                }
            }

            if( tcdList != null )
                tcdList.Sort( new ApplicationX.ICalResultSorter() );
            _addSensorTypeCalResults( tcdList, rtn );
            _addSensorTypeCalResults( otherList, rtn );

            return rtn;
        }

        /// <summary>
        /// For each group holding a calibration result, a final result opens a new area after its
        /// later non-final runs are gathered. That area holds stream, trigger, time and cycle
        /// lines, the item grids and a pass or fail line. Every calibration group then gets a
        /// header and its item grids.
        /// </summary>
        protected static ReportDocument _getCalReport( IDeviceApplication iApp, String pTitle, List< AnalysisReportGroup > groups )
        {
            ReportDocument report = _initReport( pTitle, ( int )Languages.DTCPiping.CalibrationSummary, null, iApp );

            List< string > lines;

            for( int i = 0; i < groups.Count; i++ )
            {
                ICalibrationResult mainCal = groups[ i ].Results as ICalibrationResult;
                if( mainCal != null )
                {
                    if( mainCal.IsFinal )
                    {
                        // The following non-final runs are added, up to the stream's
                        // ValidRunCount, until the next final report, and the earliest start time
                        // is tracked.
                        uint complete = mainCal.Timestamp + mainCal.CycleSeconds;
                        uint start = mainCal.Timestamp;

                        report.Info.Add( "<areabreak>" );

                        List< ICalibrationResult > calResults = new List< ICalibrationResult >();
                        calResults.Add( mainCal );

                        IProductStream iStream = mainCal.App.GetStream( mainCal.StreamID );
                        if( iStream != null )
                        {
                            int validRunCount = iStream.ValidRunCount;

                            // Check latter listings for Runs
                            for( int n = i + 1; n < groups.Count; n++ )
                            {
                                ICalibrationResult item = ( groups[ n ].Results as ICalibrationResult );
                                if( item == null ) continue;
                                if( item.IsFinal )
                                {
                                    break;
                                }

                                start = Math.Min( item.Timestamp, start );
                                if( calResults.Count < validRunCount )
                                    calResults.Add( item );
                            }
                        }

                        //---format headers
                        float cycleSeconds = ( float )mainCal.CycleSeconds;
                        float totSeconds = cycleSeconds * mainCal.TotalRuns;
                        String streamName = UICoreDevice._fmtStreamName( iApp, mainCal.StreamID );
                        String ev = DeviceEvents.ToClass( mainCal.RunEvent ).ToString();

                        // The stream number is shown 1-based. For example, stream 0 named Inlet
                        // prints "Stream: (1) Inlet".
                        report.Info.Add( string.Format( "Stream: ({0}) {1}\t\tTrigger: {2}\tFinal Report",
                            mainCal.StreamID + 1, streamName, ev ) );
                        report.Info.Add( _fmtTimeInfo( mainCal.StartedAt, mainCal.EndedAt ) );
                        // CycleSeconds * 15 converts seconds into 1/15-second ticks for the
                        // formatter. Example: 120 s gives 1800.
                        report.Info.Add( DTAnalysisTicks15.Format( iApp.Context, ( int )Languages.DTCAnalysisFormatters.TimestampCalibration,
                            ( ushort )( mainCal.CycleSeconds * 15 ) ) );

                        lines = _formatCalSingleton( mainCal );
                        report.Info.AddRange( lines );

                        if( mainCal.Pass )
                            report.Info.Add( "Calibration: Pass" );
                        else
                            report.Info.Add( "Calibration: Fail" );

                        mainCal = groups[ i ].Results as ICalibrationResult;
                    }
                    // _getCalibrationHeader runs for every calibration group, with the cycle
                    // length in 1/15-second ticks as above.
                    _getCalibrationHeader( groups[ i ], ( ushort )( mainCal.CycleSeconds * 15 ), report );
                    lines = _formatCalSingleton( mainCal );
                    report.Info.AddRange( lines );

                    // The separator goes only between groups, never after the last one.
                    if( i < groups.Count - 1 )
                        report.Info.Add( "<lineof:->" );
                }
            }
            return report;
        }
        #endregion
    }
}
