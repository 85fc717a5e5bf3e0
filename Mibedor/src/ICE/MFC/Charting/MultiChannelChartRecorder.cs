/*
 * Records, stores and reloads multichannel chart data. It keeps a flat list of ADC sample records
 * shared by all channels, channels that hold cycles ordered by start time, and one pen per trace
 * holding its color and visibility. Cycles never copy samples: each keeps a first index and a
 * count into the shared list, and each trace reads one column of those records. Pens must exist
 * before any cycle is built, because every trace looks up its pen when it is created. Saving
 * writes typed, end-stamped sections. Loading walks those sections, or converts the older strip
 * chart format when the leading identifier matches neither known value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Services;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Owns the shared sample list, the channels and the pens. Its nested types reach straight into
    /// these private lists, so the order and contents of those lists are part of every nested
    /// type's contract.
    /// </summary>
    class MultiChannelChartRecorder
    {
        #region Fields

        /// <summary>
        /// Four distinct single bits (0x1, 0x2, 0x4, 0x8), so any combination fits in one byte; for
        /// example 0x1 | 0x4 gives 0x5.
        /// </summary>
        public const byte IORecFlag_C0_Start = 0x1;
        public const byte IORecFlag_C0_Stop = 0x2;
        public const byte IORecFlag_C1_Start = 0x4;
        public const byte IORecFlag_C1_Stop = 0x8;

        /// <summary>
        /// Every sample of every cycle lives here, in arrival or load order. Cycles refer to it by
        /// index range, so removing or reordering entries would shift the samples that every cycle
        /// and trace reads.
        /// </summary>
        private List<ADCRecord> adcRecords = new List<ADCRecord>();
        /// <summary>
        /// Indexed by position. The file reader pads this list with empty channels so that a
        /// channel's position matches the ordinal stored in the file.
        /// </summary>
        private List<Channel> channels = new List<Channel>();
        /// <summary>
        /// One pen per analysis trace, indexed by trace ordinal. Trace, Channel and Cycle index
        /// this list directly, so it has to be filled before any cycle is created.
        /// </summary>
        private List<TracePen> pens = new List<TracePen>();
        /// <summary>
        /// Index 0 backs IsPointsOnly and index 1 backs IsFiltered. The file stores the array with
        /// a count prefix, and a file with more entries loads only the first two.
        /// </summary>
        private bool[] settings = new bool[2];
        /// <summary>
        /// DateTime ticks: the creation time of a loaded file, or the moment of construction for a
        /// new recording.
        /// </summary>
        private long fileCreateTime = 0;

        /// <summary>
        /// True for the file-path constructor when no file existed and for the report-based
        /// constructor; false after a file has been loaded.
        /// </summary>
        bool isNewFile;

        private string filePath;
        /// <summary>
        /// Scratch record reused by every Parse and Read call. ADCRecord is a struct, so List.Add
        /// stores a copy, and reusing this field later doesn't alter records already in adcRecords.
        /// </summary>
        private ADCRecord adcRec;
        IDeviceApplication iApp;
        /// <summary>
        /// iObj is the Result_Analysis section of iApp. Every Cycle builds its device report from
        /// it, so it is refreshed each time iApp is replaced.
        /// </summary>
        IDeviceObject iObj;
        /// <summary>
        /// Section type codes written at the head of each file section. The reader requires
        /// FTApplication and then FTDeviceInfo, and accepts the remaining codes in any order.
        /// </summary>
        private const int FTDeviceInfo = 0;
        private const int FTApplication = 1;
        private const int FTCycle = 2;
        private const int FTSettings = 3;
        private const int FTAdcRecords = 4;
        private const int FTTraceColors = 5;
        private const int FTTraceEnables = 6;
        /// <summary>
        /// Bytes per stored ADC record, the sum of the widths ADCRecord.Read takes in order: 4 + 1
        /// + 1 + 4 + 4 + 6 × 2 = 26. It bounds the record count against the section size.
        /// </summary>
        private const int ADCRecordSize = 26;
        #endregion

        #region FileID's
        /// <summary>
        /// The first 16 bytes of a file are compared with these. fileID1 selects the sectioned
        /// format that _write produces, and a value matching neither is read as the older strip
        /// chart format.
        /// </summary>
        static Guid fileID1 = new Guid( "48AB8132-9E09-4E79-9612-EDF0C481D574" );
        static Guid fileID2 = new Guid( "EB510253-3B8F-44C1-A515-425EE01571CE" );
        #endregion

        #region Properties
        public long FileCreateTime
        {
            get { return fileCreateTime; }
        }

        /// <summary>
        /// Returns the name without directory or extension; Path.GetFileNameWithoutExtension
        /// returns null when no path is set.
        /// </summary>
        public string FileName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension( filePath ); }
        }

        public string FilePath
        {
            get { return filePath; }
        }

        public bool IsNewFile
        {
            get { return isNewFile; }
        }

        public bool IsPointsOnly
        {
            get { return settings[0]; }
            set { settings[0] = value; }
        }

        public bool IsFiltered
        {
            get { return settings[1]; }
            set { settings[1] = value; }
        }

        public IDeviceApplication IApp
        {
            get { return iApp; }
        }

        public IDeviceObject IObj
        {
            get { return iObj; }
        }

        /// <summary>
        /// Indexed by trace ordinal; an index outside the pen list throws rather than returning
        /// null.
        /// </summary>
        public TracePen GetPen( int traceIndex )
        { return pens[traceIndex]; }

        public int PenCount
        { get { return pens.Count; } }

        #endregion
        #region Public Methods

        /// <summary>
        /// Returns null rather than throwing for an out-of-range index, so callers must check the
        /// result.
        /// </summary>
        public Channel this[int channelIndex]
        {
            get { return ( channelIndex < 0 || channelIndex >= channels.Count  ) ? null : channels[channelIndex]; }
        }

        public int ChannelCount
        {
            get { return channels.Count; }
        }

        /// <summary>
        /// Does nothing without a path. OpenOrCreate keeps any existing bytes, so _write truncates
        /// the stream to zero first; without that, a shorter save would leave stale bytes of the
        /// older file after its last section.
        /// </summary>
        public void Save()
        {
            if ( !string.IsNullOrEmpty( filePath ) )
            {
                using ( BinaryWriter sw = new BinaryWriter( new FileStream( filePath, FileMode.OpenOrCreate ) ) )
                {
                    _write( sw );
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Replaces the stored path before saving, so later Save calls and FileName use the new
        /// name. A null or empty name leaves the path untouched and returns false.
        /// </summary>
        public bool SaveAs( string fName )
        {
            if ( !string.IsNullOrEmpty( fName ) )
            {
                filePath = fName;
                Save();
                return true;
            }
            else
                return false;
        }

        private static ulong _createCompareTime( uint ts, byte frac )
        {
            ulong value = ts;
            value *= 15;
            value += (ulong) ( frac % 15);
            return value;
        }

        /// <summary>
        /// Appends one live record and counts it into the live cycle of every channel. The record
        /// must be added first, because AddSample makes each trace read the newest samples from the
        /// shared list.
        /// </summary>
        public void AddBlackboxRecord( IADCRecord bbRec )
        {
            ADCRecord.Parse( ref adcRec, bbRec );
            adcRecords.Add( adcRec );
            for ( int idx = 0 ; idx < channels.Count ; idx++ )
                channels[idx].LiveCycle.AddSample( 0, 1 );
        }

        /// <summary>
        /// Same as channels[i].LiveCycle, but returns null for an out-of-range channel index.
        /// </summary>
        public Channel.Cycle GetLiveCycle( int channelIndex )
        {
            if ( channelIndex >= 0 && channelIndex < channels.Count )
            {
                Channel c = channels[channelIndex];
                return c.LiveCycle;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored ADCIndex byte of a sample, or -1 when the index is out of range, so
        /// callers can tell a missing sample from index 0.
        /// </summary>
        public int GetADCIndexCode( int sampleIndex )
        {
            if ( sampleIndex >= 0 && sampleIndex < adcRecords.Count )
                return adcRecords[sampleIndex].ADCIndex;
            else
                return -1;
        }

        public int SampleCount
        {
            get { return adcRecords.Count; }
        }

        /// <summary>
        /// Exposes the list itself, not a copy. Adding or removing entries changes what the index
        /// range of every cycle points at.
        /// </summary>
        public List<ADCRecord> Records
        {
            get { return adcRecords; }
        }

        #endregion
        #region Construction

        /// <summary>
        /// Loads an existing file when the path names one. Otherwise it starts a new recording with
        /// a pen for each analysis trace and a channel 0 holding one empty live cycle.
        /// </summary>
        public MultiChannelChartRecorder( string fName, IDeviceApplication pIApp, ChartRecorder.OnLoaderInit callback1, ChartRecorder.OnLoaderUpdate callback2 )
        {
            filePath = fName;
            // Default display settings for a new recording; a loaded file's FTSettings section
            // overwrites them.
            settings[0] = false;
            settings[1] = true;

            // Restarts the shared color sequence so the first pen gets the first base color. The
            // other constructors don't reset it and continue from its current position.
            ColorManager.ResetColorIndex();
            iApp = pIApp;
            if ( iApp != null )
                iObj = iApp[SectionCode.Result_Analysis];

            if ( !string.IsNullOrEmpty( filePath ) && System.IO.File.Exists( fName ) )
            {
                fileCreateTime = System.IO.File.GetCreationTime( fName ).Ticks;
                using ( BinaryReader sr = new BinaryReader(
                    new FileStream( filePath, FileMode.Open ) ) )
                {
                    // _read replaces iApp, iObj, pens and channels from the file for both the
                    // sectioned format and the older format, so the values that pIApp supplied are
                    // overridden.
                    _read( sr, callback1, callback2 );
                    sr.Close();
                }
                isNewFile = false;
            }
            else
            {
                // This branch requires a non-null pIApp, because it reads AnalysisTraceCount.
                fileCreateTime = System.DateTime.Now.Ticks;
                for ( int idx = 0 ; idx < iApp.AnalysisTraceCount ; idx++ )
                    pens.Add( new TracePen(
                         iApp, idx, ColorManager.GetNextColor(), true ));
                // Pens are created before the channel. Building a cycle creates one Trace per
                // analysis trace, and each Trace reads its pen's sensor class.
                Channel c0 = new Channel( this, 0 );
                // NewCycle makes this empty cycle the live one. Its first record index is the
                // current record count (0 here), so incoming blackbox records fall into it.
                c0.NewCycle();
                channels.Add( c0 );
                isNewFile = true;
            }
        }

        /// <summary>
        /// Builds a recorder for one finished analysis: the given records are parsed into the
        /// shared list and bound to a single cycle that carries pRpt.
        /// </summary>
        public MultiChannelChartRecorder( IDeviceApplication pIApp, AnalysisReportGroup pRpt, 
            IADCRecord[] records )
        {
            iApp = pIApp;
            if ( iApp != null )
                iObj = iApp[SectionCode.Result_Analysis];
                fileCreateTime = DateTime.Now.Ticks;
                for ( int idx = 0 ; idx < iApp.AnalysisTraceCount ; idx++ )
                    pens.Add( new TracePen(
                         iApp, idx, ColorManager.GetNextColor(), true ) );
                // Each record is converted to the local ADCRecord form and stored in array order,
                // so the cycle's samples start at index 0.
                for ( int irec = 0 ; irec < records.Length ; irec++ )
                {
                    ADCRecord.Parse( ref adcRec, records[irec] );
                    adcRecords.Add( adcRec );
                }
                // The Channel constructor marks the cycle initialized and ended, then places it
                // with _insertNew.
                channels.Add( new Channel( this, 0, pRpt ) );
                channels[0].AlignSamples( channels[0][0], 0, records.Length - 1 );
                isNewFile = true;
        }

        /// <summary>
        /// Creates pens and an empty channel 0 with no cycles. Cycles are added later through
        /// AddCycle, each bringing its own records.
        /// </summary>
        public MultiChannelChartRecorder( IDeviceApplication pIApp )
        {
            iApp = pIApp;
            if ( iApp != null )
                iObj = iApp[SectionCode.Result_Analysis];
            fileCreateTime = System.DateTime.Now.Ticks;
            for ( int idx = 0 ; idx < iApp.AnalysisTraceCount ; idx++ )
                pens.Add( new TracePen(
                     iApp, idx, ColorManager.GetNextColor(), true ) );
            Channel c0 = new Channel( this, 0 );
            channels.Add( c0 );
        }

        /// <summary>
        /// Appends a finished analysis and its records. first is the record count before appending,
        /// so with 1000 stored records and 300 new ones the cycle is aligned to indices 1000 to
        /// 1299.
        /// </summary>
        public void AddCycle(AnalysisReportGroup pRpt, IADCRecord[] records )
        {
            int first = adcRecords.Count;
            for ( int irec = 0 ; irec < records.Length ; irec++ )
            {
                ADCRecord.Parse( ref adcRec, records[irec] );
                adcRecords.Add( adcRec );
            }
            // Channel.Add inserts the cycle by start time and sets the live index to the last
            // position. Aligning afterwards recomputes the minimum and maximum of every trace over
            // the new range.
            Channel.Cycle cyc = channels[0].Add( pRpt );
            cyc.AlignSamples( first, records.Length );
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Reserves a section header of two Int32 values, the type code and the end offset, and
        /// returns where the header starts. _setTypeInfo fills it in after the section body is
        /// written.
        /// </summary>
        private static long _createTypeInfoSpace(Stream stream)
        {
            long curPos = stream.Position;
            Serialization.Write( 0, stream ); // Atomic type
            Serialization.Write( 0, stream ); // End pos
            return curPos;
        }

        /// <summary>
        /// Seeks back to the reserved header and writes the type and the current position as the
        /// section end. It then returns to that position so writing continues after the body. It
        /// must run only after the whole body is written, because the current position becomes the
        /// recorded end.
        /// </summary>
        private static void _setTypeInfo(Stream stream, long pos, int ft)
        {
            long p = stream.Position;
            stream.Seek( pos, SeekOrigin.Begin );
            Serialization.Write( ft, stream ); // Atomic type
            Serialization.Write( (int) p, stream ); // End pos
            stream.Seek( p, SeekOrigin.Begin );
        }

        /// <summary>
        /// Appends zero bytes until the stream length reaches pos. If the body already reaches past
        /// pos, nothing is added and the next section simply follows it.
        /// </summary>
        private static void _addPadding(Stream stream, long pos)
        {
            while ( stream.Length < pos )
                stream.WriteByte( 0 );
        }

        /// <summary>
        /// Reads a section's end offset and rejects one behind the current position or beyond the
        /// stream length, so the later Seek to it moves only forward within the file.
        /// </summary>
        private static long _readSectionEnd( Stream stream )
        {
            long end = Serialization.ReadInt32( stream );
            if ( end < stream.Position || end > stream.Length )
                throw new Exception( "File Format corrupted on Chart file load" );
            return end;
        }

        /// <summary>
        /// Reads an item count and rejects a negative count, or one whose minimum size exceeds the
        /// rest of the section. Example: 10 ADC records at 26 bytes need 260 bytes, so a section
        /// with 200 bytes left throws. The product is computed as a long so a huge count can't wrap
        /// past the check.
        /// </summary>
        private static int _readCount( Stream stream, long end, int itemSize )
        {
            int count = Serialization.ReadInt32( stream );
            if ( count < 0 || (long) count * itemSize > end - stream.Position )
                throw new Exception( "File Format corrupted on Chart file load" );
            return count;
        }

        /// <summary>
        /// Rebuilds the recorder from a stream, with the first 16 bytes selecting the format. For
        /// fileID1 it reads typed sections: the application first, customer data second, then the
        /// other sections in any order until the stream ends. An unmatched identifier rewinds the
        /// stream and converts the older strip chart format.
        /// </summary>
        private void _read( BinaryReader stream, ChartRecorder.OnLoaderInit callback1, ChartRecorder.OnLoaderUpdate callback2)
        {
            // Clears records and channels first, so loaded data doesn't mix with anything already
            // held.
            adcRecords.Clear();
            channels.Clear();
            // Collects breaks in the ADCIndex sequence while the records load.
            List<GapTrack> gapList = new List<GapTrack>();
            Guid id = new Guid( Serialization.ReadBytes( stream.BaseStream, 16 ) );

            if ( id.Equals( fileID1 ) )
            {
                int ft = Serialization.ReadInt32( stream.BaseStream );
                long svpos = _readSectionEnd( stream.BaseStream );
                // The first section must hold the application; any other type aborts the load.
                if ( ft != FTApplication )
                    throw new Exception( "File Format corrupted on Chart file load" );

                // Stage labels are reported with -1 as the progress value.
                if ( callback2 != null )
                    callback2( "Application", -1 );

                // Rebuilds the application from the file, replacing any application passed to the
                // constructor. iObj and the pens are derived from it before any cycle section is
                // read.
                iApp = ApplicationSerialization.DeviceFromStream( stream.BaseStream );
                iObj = iApp[SectionCode.Result_Analysis];
                for ( int idx = 0 ; idx < iApp.AnalysisTraceCount ; idx++ )
                    pens.Add( new TracePen(
                         iApp, idx, ColorManager.GetNextColor(), true ) );

                // Seeking to the recorded end skips the zero padding written after the application
                // data.
                stream.BaseStream.Seek( svpos, SeekOrigin.Begin );

                ft = Serialization.ReadInt32( stream.BaseStream );
                svpos = _readSectionEnd( stream.BaseStream );

                if ( ft != FTDeviceInfo )
                    throw new Exception( "File Format corrupted on Chart file load" );

                // Customer data is read into the freshly loaded application, and the seek that
                // follows skips this section's padding.
                iApp.CustomerData.Read( stream.BaseStream );
                stream.BaseStream.Seek( svpos, SeekOrigin.Begin );
                // Begin/EndAppUpdate bracket the remaining sections, which read cycles and their
                // reports against this application.
                iApp.BeginAppUpdate();
                int cnt = 0;
                // Each pass reads a header, handles the section by its type, and seeks to the
                // recorded end. Unknown types and any unread trailing bytes are therefore skipped.
                while ( stream.BaseStream.Position < stream.BaseStream.Length )
                {
                    ft = Serialization.ReadInt32( stream.BaseStream );
                    svpos = _readSectionEnd( stream.BaseStream );
                    switch ( ft )
                    {
                        case FTAdcRecords :
                            cnt = _readCount( stream.BaseStream, svpos, ADCRecordSize );
                            if ( callback2 != null )
                                callback2( string.Format( "{0} sample records", cnt ), -1 );
                            // The ADCIndex counter is expected to climb from 0 to 15 and wrap, so
                            // the record after 15 should be 0. Example: if the previous record was
                            // 4 and this one reads 7, the expected 5 and the actual 7 are logged
                            // as a gap, and counting resumes from 7.
                            byte seqIndex = 0;
                            // The whole remaining section is read into memory once, and the
                            // records are parsed from that buffer rather than from the file
                            // stream.
                            int rLength = (int) ( svpos - stream.BaseStream.Position );
                            byte[] buffer = new byte[rLength];
                            stream.BaseStream.Read( buffer, 0, buffer.Length );
                            MemoryStream dataStream = new MemoryStream( buffer );
                            for ( int sidx = 0 ; sidx < cnt ; sidx++ )
                            {
                                ADCRecord.Read( ref adcRec, dataStream );
                                adcRecords.Add( adcRec );
                                if ( sidx == 0 )
                                    seqIndex = adcRec.ADCIndex;
                                else
                                {
                                    seqIndex++;
                                    if ( seqIndex > 15 )
                                        seqIndex = 0;
                                    if ( adcRec.ADCIndex != seqIndex )
                                    {
                                        // d is the distance in samples from the previous logged
                                        // gap, or from the first sample when this is the first
                                        // gap.
                                        int d = sidx;
                                        if ( gapList.Count > 0 )
                                            d = sidx - gapList[gapList.Count - 1].SampleIndex;
                                        gapList.Add( new GapTrack( sidx, d, seqIndex, adcRec.ADCIndex ) );
                                        seqIndex = adcRec.ADCIndex;
                                    }
                                }
                            }
                            break;
                        case FTCycle :
                            // Cycle section layout: a channel ordinal, a cycle count, then that
                            // many cycles, each with its own nested header. Empty channels are
                            // added until the list length equals the ordinal, so the new channel
                            // lands at index cIdx; if the list is already longer, the channel is
                            // appended instead.
                            int cIdx = Serialization.ReadInt32( stream.BaseStream );
                            // Checking with an item size of 1 only bounds the count; the real size
                            // of each cycle is checked by its own header.
                            cnt = _readCount( stream.BaseStream, svpos, 1 );
                            while ( channels.Count < cIdx )
                                channels.Add( new Channel( this, channels.Count ) );
                            // callback1 receives the cycle count before the channel reads the
                            // cycles, so a progress display can be sized beforehand.
                            if ( callback1 != null )
                                callback1( cnt );
                            channels.Add( new Channel( this, cIdx, cnt, stream.BaseStream, callback2 ) );
                            break;
                        case FTSettings :
                            // Settings entries beyond the two held here are still read, which
                            // keeps the stream position correct, and then discarded.
                            cnt = _readCount( stream.BaseStream, svpos, 1 );
                            for ( int jdx = 0 ; jdx < cnt ; jdx++ )
                            {
                                bool vbool = Serialization.ReadBoolean( stream.BaseStream );
                                if ( jdx < settings.Length )
                                    settings[jdx] = vbool;
                            }
                            break;
                        case FTTraceColors:
                            // Colors are stored as 32-bit ARGB values. Entries beyond the pen
                            // count are read and ignored, and pens without an entry keep their
                            // sequence color.
                            cnt = _readCount( stream.BaseStream, svpos, 4 );
                            for ( int jdx = 0 ; jdx < cnt ; jdx++ )
                            {
                                int aval = Serialization.ReadInt32( stream.BaseStream );
                                if ( jdx < pens.Count )
                                    pens[jdx].UserColor = Color.FromArgb( aval );
                            }
                            break;
                        case FTTraceEnables :
                            // Values pass through TracePen's Enabled setter, so a stored true has
                            // no effect on a pen whose input isn't usable.
                            cnt = _readCount( stream.BaseStream, svpos, 1 );
                            for ( int jdx = 0 ; jdx < cnt ; jdx++ )
                            {
                                bool vbool = Serialization.ReadBoolean( stream.BaseStream );
                                if ( jdx < pens.Count )
                                    pens[jdx].Enabled = vbool;
                            }
                            break;
                        default :
                            break;
                    }
                    stream.BaseStream.Seek( svpos, SeekOrigin.Begin );
                }
                iApp.EndAppUpdate();
            }
            else if ( id.Equals( fileID2 ) )
            {
            }
            else      // Legacy deprecated file format
            {
                // Older format: the stream is rewound and parsed as a whole by StripChartI, whose
                // application then replaces iApp.
                stream.BaseStream.Seek( 0, SeekOrigin.Begin );
                StripChartI f16 = new StripChartI( stream.BaseStream, iApp, false, callback1, callback2 );
                iApp = f16.App;
                iObj = iApp[SectionCode.Result_Analysis];
                for ( int idx = 0 ; idx < iApp.AnalysisTraceCount ; idx++ )
                    pens.Add( new TracePen(
                         iApp, idx, ColorManager.GetNextColor(), true ) );
                Channel c0 = new Channel( this, 0 );
                // Each older cycle that has samples and a report becomes one cycle, and its
                // samples are converted into new ADC records with synthetic timestamps.
                for ( int idx = 0 ; idx < f16.CycleCount ; idx++ )
                {
                    StripChartI.Cycle cyc = f16[idx];
                    if ( cyc.SampleCount > 0 && cyc.DeviceReport != null )
                    {
                        // Time here counts in fifteenths: ts holds whole units and bus the
                        // fraction from 0 to 14, so a sample's position is ts × 15 + bus.
                        uint ts = cyc.DeviceReport.Results.Timestamp;
                        byte bus = 0;

                        // For the first cycle only, the start is moved so the samples end at the
                        // end of the cycle. Example: ts 100, CycleSeconds 10 and 50 samples give
                        // start 1500, max 1650 and min 1601, so ts becomes 106 and bus 11. With
                        // more samples than fit, min is clamped to start. Later cycles start at
                        // their report timestamp with bus 0.
                        if ( idx == 0 )
                        {
                            long start = Convert.ToInt64( ts ) * 15;
                            long max = start + Convert.ToInt64( cyc.DeviceReport.Results.CycleSeconds * 15 );
                            long min = max - Convert.ToInt64( cyc.SampleCount ) + 1;
                            if ( min < start )
                                min = start;
                            long quot = min / 15;
                            long rem = min - quot * 15;
                            ts = (uint) quot;
                            bus = (byte) rem;
                        }
                        // NewCycle(obj) copies the older cycle's flags, brief and report, and
                        // inserts the new cycle by start time.
                        Channel.Cycle c = c0.NewCycle( cyc );
                        int sidx = adcRecords.Count; // First sample index
                        // Each sample advances the fraction by one and rolls into the next whole
                        // unit after 14: (106, 14) is followed by (107, 0).
                        for ( int beat = 0 ; beat < cyc.SampleCount ; beat++ )
                        {
                            ADCRecord.Parse( ref adcRec, ts, bus, cyc, beat );
                            adcRecords.Add( adcRec );
                            bus++;
                            if ( bus >= 15 )
                            {
                                ts++;
                                bus = 0;
                            }
                        }
                        // Binds the cycle to the records just appended, starting at sidx.
                        c0.AlignSamples( c, sidx, cyc.SampleCount );
                    }
                }
                // All converted cycles go into channel 0, which is added once at the end.
                channels.Add( c0 );
            }
        }

        /// <summary>
        /// Writes the sectioned format: the identifier, then application, customer data, settings,
        /// records, cycles, trace colors and trace enables. Each section is framed by
        /// _createTypeInfoSpace and _setTypeInfo. The application and customer data sections are
        /// padded to fixed absolute offsets. _read requires the first two sections in this order
        /// and accepts the others in any order.
        /// </summary>
        private void _write( BinaryWriter stream )
        {
            // Truncates first so bytes from an older, longer file can't follow the new last
            // section, where the reader would take them for further sections.
            stream.BaseStream.SetLength( 0 );
            stream.Write( fileID1.ToByteArray() );

            long pos = _createTypeInfoSpace( stream.BaseStream );

            ApplicationSerialization.DeviceToStream( stream.BaseStream, iApp );

            iApp.BeginAppUpdate();
            // Pads to a fixed absolute offset of 128 × 1024 bytes, so the customer data section
            // starts there unless the application data is longer.
            _addPadding( stream.BaseStream, 128 * 1024 );
            _setTypeInfo( stream.BaseStream, pos, FTApplication );

            pos = _createTypeInfoSpace( stream.BaseStream );
                     iApp.CustomerData.Write( stream.BaseStream );
            // Also a fixed absolute offset; the recorded end of each of these two sections
            // includes its padding.
            _addPadding( stream.BaseStream, 141072 );
            _setTypeInfo( stream.BaseStream, pos, FTDeviceInfo );


            pos = _createTypeInfoSpace( stream.BaseStream );
            // Count-prefixed, so the reader can accept a different number of settings.
            Serialization.Write( settings.Length, stream.BaseStream );
            for ( int idx = 0 ; idx < settings.Length ; idx++ )
                Serialization.Write( settings[idx], stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTSettings );

            pos = _createTypeInfoSpace( stream.BaseStream );
            // Records are written in list order, which keeps the index ranges stored in each cycle
            // valid after a reload.
            Serialization.Write( adcRecords.Count, stream.BaseStream );
            for ( int idx = 0 ; idx < adcRecords.Count ; idx++ )
                ADCRecord.Write( adcRecords[idx], stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTAdcRecords );

            pos = _createTypeInfoSpace( stream.BaseStream );
            // Each channel writes its ordinal, its cycle count and its cycles, and every cycle is
            // nested in its own framed section inside this one.
            foreach ( Channel ch in channels )
            {
                Serialization.Write( ch.Ordinal, stream.BaseStream );
                Serialization.Write( ch.CycleCount, stream.BaseStream );
                for ( int j = 0 ; j < ch.CycleCount ; j++ )
                    ch[j].Write( stream.BaseStream );
            }
            _setTypeInfo( stream.BaseStream, pos, FTCycle );

            pos = _createTypeInfoSpace( stream.BaseStream );
            // Colors and enables go into two separate count-prefixed sections. ToArgb keeps the
            // alpha channel, matching Color.FromArgb on load.
            Serialization.Write( pens.Count, stream.BaseStream );
            for ( int idx = 0 ; idx < pens.Count ; idx++ )
                Serialization.Write( pens[idx].UserColor.ToArgb(), stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTTraceColors );

            pos = _createTypeInfoSpace( stream.BaseStream );
            Serialization.Write( pens.Count, stream.BaseStream );
            for ( int idx = 0 ; idx < pens.Count ; idx++ )
                Serialization.Write( pens[idx].Enabled, stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTTraceEnables );
            iApp.CancelAppUpdate();
        }
        #endregion
        #region Nested Classes

        /// <summary>
        /// Per-trace display state: a color, an enabled flag, and the analog input that supplies
        /// the trace's values. A pen is usable only when its input is marked used and its sensor
        /// class isn't Unused, and an unusable pen can't be enabled through the Enabled property.
        /// </summary>
        public class TracePen
        {
            bool canUse;
            int ordinal;
            IAnalogIn ai;
            Color color;
            bool enabled;

            public bool IsUsed
            { get { return canUse; } }

            public int Ordinal
            { get { return ordinal; } }

            public IAnalogIn SourceAI
            { get { return ai; } }

            public Color UserColor
            { get { return color; } set { color = value; } }

            public bool Enabled
            { get { return enabled; } set { enabled = canUse ? value : false; } }


            /// <summary>
            /// idx is the absolute analog input index, fetched with GetAbsItem, and becomes the
            /// pen's ordinal. The Setup_Analog_Input section must be an IAnalogIns.
            /// </summary>
            public TracePen( IDeviceApplication pIApp, int idx, Color pColor, bool pEnabled )
            {
                IAnalogIns ais = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                canUse = ais.AnalogInputs.IsUsed( idx );
                ordinal = idx;
                ai = ais.AnalogInputs.GetAbsItem( idx );
                color = pColor;
                enabled =  canUse ? pEnabled : false;

                if ( canUse )
                    if ( ai.SensorClass == edbSensorClass.Unused )
                        canUse = false;
            }

            public override string ToString()
            { return string.Format( "{0} - {1}, Enabled={2}", ai.Name, color.ToArgb(), enabled ); }
        }

        /// <summary>
        /// Keeps a list of cycles ordered by start time and two positions into it: selectedIndex,
        /// the cycle being viewed, and collectionIndex, the live cycle that new samples go into.
        /// Navigation keeps selectedIndex in range and creates an empty cycle if none exist.
        /// </summary>
        public class Channel
        {
            #region Fields
            const uint vID = 0xffffffFB;
            List<Cycle> cycles = new List<Cycle>();
            MultiChannelChartRecorder recorder;
            int ordinal;

            #endregion
            #region Properties

            public MultiChannelChartRecorder Recorder
            { get { return recorder; } }

            public int Ordinal
            { get { return ordinal; } }

            public Cycle this[int index]
            {
                get { return _getCycle( index ); }
            }

            public int CycleCount
            {
                get { return cycles.Count; }
            }

            /// <summary>
            /// Equals the analysis trace count of the recorder's application, which also sized the
            /// pen list.
            /// </summary>
            public int TraceCount
            { get { return recorder.iApp.AnalysisTraceCount; } }

            public TracePen GetPen( int traceIndex)
            {
               return  recorder.pens[traceIndex];
            }

            /// <summary>
            /// Looks up the sensor by ordinal. Only the H2S and TCD sensor classes return true, and
            /// an unknown trace index returns false.
            /// </summary>
            public bool CanSimulate(int traceIndex)
            {
                IAnalogIn ai = _getSensor( traceIndex );
                if ( ai != null )
                {
                    switch ( ai.SensorClass )
                    {
                        case edbSensorClass.H2S:
                        case edbSensorClass.TCD :
                            return true;
                        default :
                            break;
                    }
                }

                return false;
            }

            /// <summary>
            /// Each simulator is created on first request and cached by trace index; the array has
            /// seven slots.
            /// </summary>
            ATraceSimulator[] simulators = new ATraceSimulator[7];
            public ATraceSimulator Simulator(int traceIndex)
            {
                if ( simulators[traceIndex] == null )
                    simulators[traceIndex] = recorder.iApp.CreateSimulator( traceIndex );
                return simulators[traceIndex];
            }

            #endregion
            #region Public Methods

            /// <summary>
            /// True only when a later cycle exists and already has samples, so an empty live cycle
            /// at the end can't be stepped into.
            /// </summary>
            public bool CanGoForward
            {
                get { return ( selectedIndex < cycles.Count - 1 && cycles[selectedIndex + 1].SampleCount > 0 ); }
            }

            public bool CanGoBack
            {
                get { return ( selectedIndex > 0 ); }
            }

            /// <summary>
            /// Returns null rather than an empty list when no cycle has a brief.
            /// </summary>
            public List<string> Briefs
            {
                get
                {
                    List<string> text = new List<string>();
                    for ( int idx = 0 ; idx < cycles.Count ; idx++ )
                    {
                        string s = this[idx].Brief;
                        if ( !string.IsNullOrEmpty( s ) )
                            text.Add( s );
                    }
                    return text.Count > 0 ? text : null;
                }
            }

            /// <summary>
            /// Returns the cycle most recently created or inserted; it throws when the channel has
            /// no cycles.
            /// </summary>
            public Cycle LiveCycle
            {
                get { return cycles[collectionIndex]; }
            }

            /// <summary>
            /// Reading this property also writes selectedIndex, because _getCycleSafe clamps and
            /// stores the index, and it can add an empty cycle when none exist.
            /// </summary>
            public Cycle SelectedCycle
            {
                get { return _getCycleSafe( selectedIndex ); }
            }

            /// <summary>
            /// An out-of-range index leaves the selection unchanged and returns the current cycle.
            /// </summary>
            public Cycle SelectCycle( int index )
            {
                return _setCycleSafe( index );
            }

            /// <summary>
            /// Trims trailing dots and selects the first cycle whose brief starts with the result,
            /// so 'Run 5...' matches a brief beginning 'Run 5'. If nothing matches, the selection
            /// is unchanged, and the result is null while nothing is selected.
            /// </summary>
            public Cycle SelectCycle( string comment )
            {

                if ( !string.IsNullOrEmpty( comment ) )
                {
                    string trim = comment.TrimEnd('.');
                    for ( int c = 0 ; c < cycles.Count ; c++ )
                        if ( cycles[c].HasComment( trim ) )
                        {
                            selectedIndex = c;
                            break;
                        }
                }
                return this[selectedIndex];
            }

            public int SelectedCycleIndex
            { get { return selectedIndex; } }

            public bool IsCurrentCycleLive
            {
                get { return selectedIndex == collectionIndex; }
            }

            /// <summary>
            /// Picks the report event nearest to timeTicks within width. Example: events at 100 and
            /// 130 with timeTicks 120 and width 15 give distances 20 and 10, so 130 wins; on a tie
            /// the earlier event is kept. Codes under 102 give one line naming the event code and
            /// its time. Other events, and the case with no event in range, are passed to the
            /// results' GetInfo.
            /// </summary>
            public string[] Information( int timeTicks, int width, bool simulated )
            {
                Cycle cycle = this[selectedIndex];
                if ( cycle == null )
                    return null;
                AnalysisReportGroup rpt =
                    simulated ? cycle.SimReport : cycle.DeviceReport;
                // A report without events yields null, even though its results might still
                // describe the window.
                if ( rpt != null && rpt.Events.Count > 0 )
                {
                    int deviation = Int32.MaxValue;
                    int deIdx = -1;
                    for ( int n = 0 ; n < rpt.Events.Count ; n++ )
                    {
                        int absDev = Math.Abs( rpt.Events[n].Ticks - timeTicks );
                        if ( absDev <= width && absDev < deviation )
                        {
                            deviation = absDev;
                            deIdx = n;
                        }
                    }
                    if ( deIdx >= 0 )
                    {
                        if ( rpt.Events[deIdx].Code < 102 )
                        {
                            string[] res = new string[1];
                            edbAnalysisEventCode code = (edbAnalysisEventCode) rpt.Events[deIdx].Code;
                            res[0] = string.Format( "{0} @ {1}", code,
                                DTAnalysisTicks15.Format( rpt.Events[deIdx].Ticks ) );
                            return res;
                        }
                        else
                            return rpt.Results.GetInfo( rpt.Events[deIdx].Ticks, rpt.Events[deIdx].Ticks );
                    }
                    else
                        return rpt.Results.GetInfo( timeTicks - width, timeTicks + width );
                }

                else return null;
            }

            /// <summary>
            /// Same search as the overload above, but for a given cycle instead of the selected
            /// one. cycleIndex must be in range, because the cycle is used without a null check.
            /// </summary>
            public string[] Information( int cycleIndex, int timeTicks, int width, bool simulated )
            {
                Cycle cycle = this[cycleIndex];
                AnalysisReportGroup rpt =
                    simulated ? cycle.SimReport : cycle.DeviceReport;
                if ( rpt != null && rpt.Events.Count > 0 )
                {
                    int deviation = Int32.MaxValue;
                    int deIdx = -1;
                    for ( int n = 0 ; n < rpt.Events.Count ; n++ )
                    {
                        int absDev = Math.Abs( rpt.Events[n].Ticks - timeTicks );
                        if ( absDev <= width && absDev < deviation )
                        {
                            deviation = absDev;
                            deIdx = n;
                        }
                    }
                    if ( deIdx >= 0 )
                    {
                        if ( rpt.Events[deIdx].Code < 102 )
                        {
                            string[] res = new string[1];
                            edbAnalysisEventCode code = (edbAnalysisEventCode) rpt.Events[deIdx].Code;
                            res[0] = string.Format( "{0} @ {1}", code,
                                DTAnalysisTicks15.Format( rpt.Events[deIdx].Ticks ) );
                            return res;
                        }
                        else
                            return rpt.Results.GetInfo( rpt.Events[deIdx].Ticks, rpt.Events[deIdx].Ticks );
                    }
                    else
                        return rpt.Results.GetInfo( timeTicks - width, timeTicks + width );
                }

                else return null;
            }
            
            /// <summary>
            /// Steps forward past cycles flagged removed while CanGoForward holds. When it stops,
            /// the clamped current selection is returned.
            /// </summary>
            public Cycle Next()
            {
                while ( CanGoForward )
                {
                    selectedIndex++;
                    if ( !cycles[selectedIndex].FlagRemoved )
                        return cycles[selectedIndex];
                }
                return _getCycleSafe( selectedIndex );
            }

            /// <summary>
            /// Steps backward past cycles flagged removed while an earlier cycle exists. Otherwise
            /// it returns the clamped current selection.
            /// </summary>
            public Cycle Previous()
            {
                while ( selectedIndex > 0 )
                {
                    selectedIndex--;
                    if ( !cycles[selectedIndex].FlagRemoved )
                        return cycles[selectedIndex];
                }
                return _getCycleSafe( selectedIndex );
            }

            public Cycle DeleteCurrentCycle()
            {
                return _getCycleSafe( selectedIndex );
            }

            /// <summary>
            /// Appends an empty cycle and makes it the live one without sorting by start time; its
            /// records begin at the current end of the shared list.
            /// </summary>
            public Cycle NewCycle()
            {
                cycles.Add( new Cycle( this, cycles.Count ) );
                collectionIndex = cycles.Count - 1;
                return cycles[collectionIndex];
            }

            /// <summary>
            /// Inserts by start time, which also moves the live index to the last position.
            /// </summary>
            public Cycle NewCycle( StripChartI.Cycle obj )
            {
                Cycle cyc = new Cycle( this, cycles.Count, obj );
                _insertNew( cyc );
                return cyc;
            }

            public void AlignSamples( Cycle cycle, int first, int count )
            {
                cycle.AlignSamples( first, count );
            }

            public void Save()
            {
                recorder.Save();
            }

            public bool SaveAs( string fName )
            {
                return recorder.SaveAs( fName );
            }

            #endregion

            #region Construction
            /// <summary>
            /// -1 means nothing is selected; the file-loading constructor sets 0 when cycles were
            /// read.
            /// </summary>
            int selectedIndex = -1;
            /// <summary>
            /// Position of the live cycle; _insertNew and NewCycle set it to the last position.
            /// </summary>
            int collectionIndex = 0;

            public Channel( MultiChannelChartRecorder pParent, int pOrdinal )
            {
                recorder = pParent;
                ordinal = pOrdinal;
            }

            /// <summary>
            /// Reads cycleCount cycles in order and reports each one to the callback with its
            /// zero-based index. Every cycle is marked initialized and ended, then inserted by
            /// start time. With no cycles, an empty one is created and selected.
            /// </summary>
            public Channel( MultiChannelChartRecorder pParent, int pOrdinal, int cycleCount,
                Stream stream, ChartRecorder.OnLoaderUpdate callback )
            {
                recorder = pParent;
                ordinal = pOrdinal;
                for ( int commentIdx = 0 ; commentIdx < cycleCount ; commentIdx++ )
                {
                    if ( callback != null )
                        callback( string.Format( "Analysis {0} of {1}", commentIdx + 1, cycleCount ), commentIdx );
                    Cycle cyc = new Cycle( this, cycles.Count, stream );
                    _init_cycle( cyc );
                    _insertNew( cyc );
                }
                if ( cycles.Count > 0 )
                    selectedIndex = 0;
                else
                    _getCycleSafe( 0 );
            }

            public Channel( MultiChannelChartRecorder pParent, int pOridinal, AnalysisReportGroup pRpt )
            {
                recorder = pParent;
                ordinal = pOridinal;
                Cycle cyc = new Cycle( this, 0, pRpt );
                _init_cycle( cyc );
                _insertNew( cyc );
            }

            /// <summary>
            /// Adds a finished cycle for pRpt. The caller must align its records afterwards, as
            /// AddCycle does.
            /// </summary>
            public Cycle Add( AnalysisReportGroup pRpt )
            {
                Cycle cyc = new Cycle( this, cycles.Count, pRpt );
                _init_cycle( cyc );
                _insertNew( cyc );
                return cyc;
            }

            /// <summary>
            /// Loaded and report-based cycles are complete, so both flags are forced on.
            /// </summary>
            private static void _init_cycle( Cycle cycle )
            {
                cycle.FlagInitialized = true;
                cycle.FlagHasEnded = true;
            }
            #endregion
            #region Private Methods

            /// <summary>
            /// Checks the trace index against the analysis trace count, then matches on each
            /// input's Ordinal rather than on list position. Returns null if no input has that
            /// ordinal.
            /// </summary>
            private IAnalogIn _getSensor( int traceIndex )
            {
                if ( traceIndex >= 0 && traceIndex < recorder.iApp.AnalysisTraceCount )
                {
                    IAnalogIns ais = recorder.iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    for ( int idx = 0 ; idx < ais.AnalogInputs.Count ; idx++ )
                        if ( ais.AnalogInputs[idx].Ordinal == traceIndex )
                            return ais.AnalogInputs[idx];
                }
                return null;
            }

            /// <summary>
            /// Stores an Int32 length, then each character as a UInt16. Strings over 255 characters
            /// are cut to 255, and null or empty strings store length 0, which reads back as null.
            /// </summary>
            private static void _write( string value, Stream stream )
            {
                if ( string.IsNullOrEmpty( value ) )
                    Serialization.Write( 0, stream );
                else
                {
                    int len = Math.Min( value.Length, 255 );
                    Serialization.Write( len, stream );
                    for ( int jdx = 0 ; jdx < len ; jdx++ )
                        Serialization.Write( (ushort) value[jdx], stream );
                }
            }

            /// <summary>
            /// Reads the layout written by _write: a length, then that many UInt16 characters. A
            /// length below 1 gives null.
            /// </summary>
            private static string _readString( Stream stream )
            {
                int slen = Serialization.ReadInt32( stream );
                if ( slen < 1 )
                    return null;
                else if ( slen > 255 )
                {
                    stream.Seek( -3, SeekOrigin.Current );
                    return null;
                }
                else
                {
                    char[] chs = new char[slen];
                    for ( int jdx = 0 ; jdx < slen ; jdx++ )
                        chs[jdx] = (char) Serialization.ReadUInt16( stream );
                    return new string( chs );
                }
            }

            /// <summary>
            /// Changes the selection only for a valid index, then clamps it and returns the
            /// selected cycle.
            /// </summary>
            private Cycle _setCycleSafe( int index )
            {
                if ( index >= 0 && index < cycles.Count )
                    selectedIndex = index;
                return _getCycleSafe( selectedIndex );
            }

            /// <summary>
            /// Clamps index into range and stores it as the selection: with 3 cycles, -2 selects 0
            /// and 7 selects 2. With no cycles an empty cycle is added first, so the result is
            /// never null.
            /// </summary>
            private Cycle _getCycleSafe( int index )
            {
                if ( index < 0 )
                    index = 0;
                if ( index < cycles.Count )
                    selectedIndex = index;
                else
                {
                    if ( cycles.Count < 1 )
                        cycles.Add( new Cycle( this, 0 ) );
                    selectedIndex = cycles.Count - 1;
                }
                return cycles[selectedIndex];
            }

            /// <summary>
            /// Lookup used by the indexer that leaves the selection alone; returns null when out of
            /// range.
            /// </summary>
            private Cycle _getCycle( int index )
            {
                return ( index < 0 || index >= cycles.Count ) ? null : cycles[index];
            }

            /// <summary>
            /// Inserts before the first cycle that starts later, so cycles with equal start times
            /// keep their arrival order. Example: with starts at 10:00, 11:00 and 12:00, a new
            /// 10:30 cycle goes to position 1, and positions 1 to 3 get new ordinals. After the
            /// inner loop idx has reached the end, so the outer loop ends after one insertion.
            /// </summary>
            private void _insertNew( Cycle cycle )
            {
                bool found = false;
                for ( int idx = 0 ; idx < cycles.Count ; idx++ )
                {
                    if ( cycle.StartTime < cycles[idx].StartTime )
                    {
                        cycles.Insert( idx, cycle );
                        for ( ; idx < cycles.Count ; idx++ )
                            cycles[idx].MoveTo( idx );
                        found = true;
                    }
                }
                if ( !found )
                    cycles.Add( cycle );
                // The live index is set to the last position even when the cycle was inserted
                // earlier in the list.
                collectionIndex = cycles.Count - 1;
            }

            /// <summary>
            /// Clamps selectedIndex first, then formats the selected position out of the count, the
            /// short date and the hour:minute, e.g. '#2 of 5' followed by the date and '09:05'.
            /// </summary>
            public override string ToString()
            {
                if ( selectedIndex >= cycles.Count )
                    selectedIndex = cycles.Count - 1;
                if ( selectedIndex < 0 )
                    return base.ToString();
                else
                    return string.Format( "#{0} of {1} {2} {3:D2}:{4:D2}", selectedIndex + 1, cycles.Count,
                        this[selectedIndex].StartTime.ToShortDateString(),
                        this[selectedIndex].StartTime.Hour, this[selectedIndex].StartTime.Minute );
            }

            public string ToString( int index )
            {
                if ( index >= 0 && index < cycles.Count )
                {
                    return string.Format( "#{0} {1} {2:D2}:{3:D2}", index + 1,
                        this[index].StartTime.ToShortDateString(),
                        this[index].StartTime.Hour, this[index].StartTime.Minute );
                }

                else
                    return null;
            }
            #endregion
            #region Nested Classes
            /// <summary>
            /// One analysis run within a channel: a device report, an optional simulated report, a
            /// comment, five status flags packed in a byte, and a range of records in the shared
            /// list. There is one trace per analysis trace, and each reads that range.
            /// </summary>
            public class Cycle
            {
                #region Fields
                List<Trace> traces = new List<Trace>();
                string brief = string.Empty;
                AnalysisReportGroup rptDevice = null;
                AnalysisReportGroup rptSimulated = null;
                /// <summary>
                /// -1 until the cycle is aligned, reset or read; otherwise the index of the cycle's
                /// first record in the shared list.
                /// </summary>
                int indexOfFirstADCRecord = -1;
                int countOfADCRecords = -1;
                /// <summary>
                /// Bits 0 to 4 back the five flag properties.
                /// </summary>
                byte flags = 0;
                #endregion

                #region Public
                private Channel chart;
                private int ordinal;
                public Channel Chart { get { return chart; } }

                public int Ordinal { get { return ordinal; } }

                public bool FlagInitialized { get { return _get( flags, 0 ); } set { flags = _set( flags, 0, value ); } }
                public bool FlagCalibrationTable { get { return _get( flags, 1 ); } set { flags = _set( flags, 1, value ); } }
                public bool FlagEventTable { get { return _get( flags, 2 ); } set { flags = _set( flags, 2, value ); } }
                public bool FlagHasEnded { get { return _get( flags, 3 ); } set { flags = _set( flags, 3, value ); } }
                public bool FlagResults { get { return _get( flags, 4 ); } set { flags = _set( flags, 4, value ); } }
                /// <summary>
                /// True when bits 0 to 4 are all set, since 31 is binary 11111.
                /// </summary>
                public bool FlagCompleted { get { return ( flags & 31 ) == 31; } }
                public bool FlagRemoved { get { return false;} set {} }

                public void SetLocalInstanceData( ICoreResults ana )
                {
                    rptDevice.Results.Initialize( ana );
                }

                public Trace this[int traceIndex]
                {
                    get { return ( traceIndex < 0 || traceIndex >= traces.Count ) ? null : traces[traceIndex]; }
                }

                public int TraceCount
                {
                    get { return traces.Count; }
                }

                /// <summary>
                /// Returns the text without its trailing carriage returns when the first carriage
                /// return falls within the first 32 characters, or when the text is shorter than
                /// 32. Otherwise it returns the first 32 characters plus '....'. Example:
                /// 'Calibration\r' gives 'Calibration', and a 40-character single line is cut to
                /// 32.
                /// </summary>
                public string Brief
                {
                    get
                    {
                        if ( !string.IsNullOrEmpty( brief ) )
                        {
                            int i1 = brief.IndexOf( '\r' );
                            if ( i1 >= 0 && i1 < 32 || brief.Length < 32 )
                                return brief.TrimEnd( '\r' );
                            else
                                return string.Format( "{0}....", brief.Substring( 0, 32 ) );
                        }
                        return null;
                    }
                }

                /// <summary>
                /// The setter appends a carriage return after every line, so { 'a', 'b' } is stored
                /// as 'a\rb\r' and reads back with a trailing empty element.
                /// </summary>
                public string[] Comment
                {
                    get
                    { return string.IsNullOrEmpty( brief ) ? null : brief.Split( '\r' ); }
                    set
                    {
                        StringBuilder sb = new StringBuilder();
                        for ( int idx = 0 ; idx < value.Length ; idx++ )
                        {
                            sb.Append( value[idx] );
                            sb.Append( '\r' );
                        }
                        brief = sb.ToString();
                    }
                }

                /// <summary>
                /// Taken from the device report; _insertNew orders cycles by this value.
                /// </summary>
                public DateTime StartTime
                {
                    get { return rptDevice.Results.StartedAt; }
                }

                public DateTime EndTime
                {
                    get { return rptDevice.Results.EndedAt; }
                }

                public AnalysisReportGroup DeviceReport
                { get { return rptDevice; } }

                public AnalysisReportGroup SimReport
                { get { return rptSimulated; } }

                /// <summary>
                /// -1 until the cycle is aligned or reset; Trace.Length uses the same value.
                /// </summary>
                public int SampleCount
                { get { return countOfADCRecords; } }

                public void SetSimulatedReport( AnalysisReportGroup rpt )
                {
                    rptSimulated = rpt;
                }

                /// <summary>
                /// Case-sensitive prefix match on the stored brief; false when either string is
                /// null or empty.
                /// </summary>
                public bool HasComment( string match )
                {
                    if ( !string.IsNullOrEmpty( match ) )
                        if ( !string.IsNullOrEmpty( brief ) )
                            return brief.StartsWith( match );
                    return false;
                }

                /// <summary>
                /// Refreshes the chosen report's event list before returning it. Returns null if
                /// that report doesn't exist, for example a simulated report that was never set.
                /// </summary>
                public AnalysisReportGroup GetReport( bool simulated, bool filter )
                {
                    AnalysisReportGroup rpt = simulated ? rptSimulated : rptDevice;
                    if ( rpt != null )
                        rpt.RefreshEventList( );
                    return rpt;
                }

                /// <summary>
                /// Grows the cycle's sample count first, then lets each trace fold the newest
                /// sampleCount samples into its minimum and maximum. The records must already be in
                /// the shared list.
                /// </summary>
                public void AddSample( int traceIndex, int sampleCount )
                {
                    countOfADCRecords += sampleCount;
                    for ( int idx = 0 ; idx < traces.Count ; idx++ )
                        traces[idx].Add( sampleCount );
                }

                /// <summary>
                /// Only renumbers the cycle; its position in the list is changed by _insertNew.
                /// </summary>
                public void MoveTo( int idx )
                {
                    ordinal = idx;
                }

                public TracePen GetPen( int traceIndex )
                {
                    return chart.Recorder.pens[traceIndex];
                }

                /// <summary>
                /// Restarts the cycle empty at the current end of the shared list, so the next
                /// records appended belong to it.
                /// </summary>
                public void Reset()
                {
                    indexOfFirstADCRecord = chart.recorder.adcRecords.Count;
                    countOfADCRecords = 0;
                }

                #endregion
                #region Construction

                /// <summary>
                /// Live cycle: a new device report stamped with the current time, and a record
                /// range starting at the present end of the shared list.
                /// </summary>
                public Cycle( Channel pChart, int idx )
                {
                    _init( pChart, idx );
                    rptDevice = new AnalysisReportGroup( pChart.recorder.iObj );
                    rptDevice.Results.SetStartTime( DTTimestamp.ConvertToTimestamp( DateTime.Now ) );
                    indexOfFirstADCRecord = pChart.recorder.adcRecords.Count;
                }

                /// <summary>
                /// Requires iObj to be set, because the report is built from it before Read fills
                /// it.
                /// </summary>
                public Cycle( Channel pChart, int idx, Stream stream )
                {
                    _init( pChart, idx );
                    rptDevice = new AnalysisReportGroup( pChart.recorder.iObj );
                    Read( stream );
                }

                /// <summary>
                /// The report comes entirely from the older cycle through Translate.
                /// </summary>
                public Cycle( Channel pChart, int idx, StripChartI.Cycle cycle )
                {
                    _init( pChart, idx );
                    Translate( cycle );
                }

                public Cycle( Channel pChart, int idx, AnalysisReportGroup pRpt )
                {
                    _init( pChart, idx );
                    rptDevice = pRpt;
                }

                /// <summary>
                /// Reads the framed layout that Write produces and skips the stored channel
                /// ordinal. Traces are aligned once the range is known, and the stream is then
                /// moved to the section end. A cycle with the initialized, calibration, event and
                /// results flags all set is also marked ended.
                /// </summary>
                public void Read( Stream stream )
                {
                    int fileType = Serialization.ReadInt32( stream );
                    long svpos = _readSectionEnd( stream );
                    Serialization.ReadInt32( stream ); // Channel ordinal
                    indexOfFirstADCRecord = Serialization.ReadInt32( stream );
                    countOfADCRecords = Serialization.ReadInt32( stream );
                    flags = Serialization.ReadByte( stream );
                    brief = _readString( stream );
                    rptDevice.Read( stream );
                    for ( int idx = 0 ; idx < traces.Count ; idx++ )
                        traces[idx].Align();
                    stream.Seek( svpos, SeekOrigin.Begin );
                    if ( FlagInitialized && FlagCalibrationTable && FlagEventTable && FlagResults )
                        FlagHasEnded = true;
                }

                /// <summary>
                /// Frames the cycle in its own FTCycle section so the reader can skip to its end.
                /// </summary>
                public void Write( Stream stream )
                {
                    long pos = _createTypeInfoSpace( stream );
                    Serialization.Write( chart.ordinal, stream );
                    Serialization.Write( indexOfFirstADCRecord, stream );
                    Serialization.Write( countOfADCRecords, stream );
                    Serialization.Write( flags, stream );
                    _write( brief, stream );
                    rptDevice.Write( stream );
                    _setTypeInfo( stream, pos, FTCycle );
                }

                /// <summary>
                /// Ignores anything but an older strip chart cycle. It copies that cycle's flags,
                /// brief and report, and clears the simulated report.
                /// </summary>
                public void Translate( object obj )
                {
                    if ( obj is StripChartI.Cycle )
                    {
                        StripChartI.Cycle cycle = obj as StripChartI.Cycle;

                        FlagInitialized = cycle.FlagInitialized;
                        FlagCalibrationTable = cycle.FlagCalibrationTable;
                        FlagEventTable = cycle.FlagEventTable;
                        FlagHasEnded = cycle.FlagHasEnded;
                        FlagResults = cycle.FlagResults;
                        brief = cycle.Brief;
                        rptDevice = cycle.DeviceReport;
                        rptSimulated = null;
                        if ( rptDevice != null )
                            rptDevice.RefreshEventList( );
                    }
                }
                #endregion
                #region Private Methods

                /// <summary>
                /// Creates one trace per analysis trace. Each Trace reads its pen, so the pen list
                /// must already hold that many entries.
                /// </summary>
                private void _init( Channel pISec, int idx )
                {
                    chart = pISec;
                    ordinal = idx;
                    for ( int tIdx = 0 ; tIdx < pISec.Recorder.IApp.AnalysisTraceCount ; tIdx++ )
                        traces.Add( new Trace( this, tIdx ) );
                }

                private static bool _get( byte flags, int flagIndex )
                {
                    return Miscellaneous.GetBitState( flags, flagIndex );
                }

                private static byte _set( byte flags, int flagIndex, bool state )
                {
                    Miscellaneous.SetBitState( state, flagIndex, flags, out flags ); return flags;
                }

                /// <summary>
                /// Sets the record range and recomputes the minimum and maximum of every trace over
                /// it.
                /// </summary>
                internal void AlignSamples( int first, int count )
                {
                    indexOfFirstADCRecord = first;
                    countOfADCRecords = count;
                    for ( int idx = 0 ; idx < traces.Count ; idx++ )
                        traces[idx].Align();
                }

                public override string ToString()
                {
                    return chart.ToString( ordinal );
                }

                #endregion
                #region Nested Classes
                /// <summary>
                /// Read-only view of one column of the shared records across the cycle's range,
                /// with a running minimum and maximum. Index 0 is the cycle's first record, and the
                /// trace ordinal chooses the column through ADCRecord's indexer.
                /// </summary>
                public class Trace : IListBasic<int>
                {
                    #region Fields
                    Cycle cycle;
                    int ordinal;
                    /// <summary>
                    /// Start at the opposite extremes so the first sample replaces both; an empty
                    /// trace keeps these values.
                    /// </summary>
                    int minimum = Int32.MaxValue;
                    int maximum = Int32.MinValue;
                    bool isBoxcar = false;
                    #endregion

                    #region Properties
                    public TracePen Pen
                    { get { return cycle.chart.recorder.pens[ordinal]; } }

                    public Cycle Cycle
                    {
                        get { return cycle; }
                    }

                    public int Ordinal
                    {
                        get { return ordinal; }
                    }

                    /// <summary>
                    /// There is no range check: index is relative to the cycle's first record and
                    /// reads straight from the shared list.
                    /// </summary>
                    public int this[int index]
                    {
                        get { return cycle.chart.recorder.adcRecords[cycle.indexOfFirstADCRecord + index][ordinal]; }
                    }

                    public int Length
                    {
                        get { return cycle.countOfADCRecords; }
                    }

                    public bool IsBoxcarAveraging
                    {
                        get { return isBoxcar; }
                    }

                    public int Minimum { get { return minimum; } }
                    public int Maximum { get { return maximum; } }

                    /// <summary>
                    /// Scans up to count samples from x and stops at the end of the cycle. Returns
                    /// int.MaxValue when x is negative or nothing is scanned. Example: with 5
                    /// samples, x 3 and count 10, only indices 3 and 4 are scanned.
                    /// </summary>
                    public int GetMinimum( int x, int count )
                    {
                        int value = int.MaxValue;
                        if ( x >= 0 )
                        {
                            for ( int jdx = 0 ; jdx < count ; jdx++, x++ )
                            {
                                if ( x < cycle.countOfADCRecords )
                                {
                                    int i = this[x];
                                    if ( i < value )
                                        value = i;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        return value;
                    }

                    /// <summary>
                    /// Mirrors GetMinimum; returns int.MinValue when nothing is scanned.
                    /// </summary>
                    public int GetMaximum( int x, int count )
                    {
                        int value = int.MinValue;
                        if ( x >= 0 )
                        {
                            for ( int jdx = 0 ; jdx < count ; jdx++, x++ )
                            {
                                if ( x < cycle.countOfADCRecords )
                                {
                                    int i = this[x];
                                    if ( i > value )
                                        value = i;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        return value;
                    }

                    #endregion

                    #region Construction

                    /// <summary>
                    /// Folds in the last countSamples samples, and relies on the cycle's count
                    /// already including them. With a count of 10 and 1 new sample, it scans index
                    /// 9.
                    /// </summary>
                    internal void Add( int countSamples )
                    {
                        int first = cycle.countOfADCRecords - countSamples;
                        minimum = Math.Min( minimum, GetMinimum( first, countSamples ) );
                        maximum = Math.Max( maximum, GetMaximum( first, countSamples ) );
                    }

                    /// <summary>
                    /// Recomputes both values from the full range, discarding the earlier ones.
                    /// </summary>
                    public void Align()
                    {
                        minimum = GetMinimum( 0, cycle.countOfADCRecords );
                        maximum = GetMaximum( 0, cycle.countOfADCRecords );
                    }

                    /// <summary>
                    /// Reads the raw value at the same position the indexer uses and converts it
                    /// through ConvertRaw of the pen's analog input.
                    /// </summary>
                    public float GetScaledValue( int index )
                    {
                        int i = cycle.chart.recorder.adcRecords[cycle.indexOfFirstADCRecord + index][ordinal];
                        return cycle.chart.recorder.pens[ordinal].SourceAI.ConvertRaw( i );
                    }

                    /// <summary>
                    /// Boxcar averaging is flagged only for H2S sensors.
                    /// </summary>
                    public Trace( Cycle pCycle, int idx )
                    {
                        cycle = pCycle;
                        ordinal = idx;
                        isBoxcar = cycle.chart.recorder.pens[ordinal].SourceAI.SensorClass == edbSensorClass.H2S;
                    }

                    public Trace( Cycle pCycle, int idx, int fRecIndex, int cRecs )
                    {
                        cycle = pCycle;
                        ordinal = idx;
                        minimum = GetMinimum( 0, cRecs );
                        maximum = GetMaximum( 0, cRecs );
                        isBoxcar = cycle.chart.recorder.pens[ordinal].SourceAI.SensorClass == edbSensorClass.H2S;
                    }
                    #endregion
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// One sample row: a timestamp, a sub-count byte, a flag byte and seven ADC values, stored
        /// in a fixed field order by Read and Write.
        /// </summary>
        public struct ADCRecord : IADCRecord
        {
            uint timestamp;
            byte adcIndex;
            byte flags;
            int adc32_1;
            int adc32_2;
            ushort adc16;
            ushort adc14_1;
            ushort adc14_2;
            ushort adc14_3;
            ushort adc14_4;
            ushort dis;

            public uint Timestamp
            {
                get { return timestamp; }
            }

            public byte ADCIndex
            {
                get { return adcIndex; }
            }

            public byte Flags
            {
                get { return flags; }
            }

            public int ADC32_1
            {
                get { return adc32_1; }
            }

            public int ADC32_2
            {
                get { return adc32_2; }
            }

            public ushort ADC16
            {
                get { return adc16; }
            }

            public ushort ADC14_1
            {
                get { return adc14_1; }
            }

            public ushort ADC14_2
            {
                get { return adc14_2; }
            }

            public ushort ADC14_3
            {
                get { return adc14_3; }
            }

            public ushort ADC14_4
            {
                get { return adc14_4; }
            }

            public ushort Dis
            {
                get { return dis; }
            }

            /// <summary>
            /// Maps trace ordinals 0 to 6 onto the seven ADC values; any other index gives 0.
            /// </summary>
            public int this[int index]
            {
                get
                {
                    switch ( index )
                    {
                        case 0 :
                            return adc32_1;
                        case 1 :
                            return adc32_2;
                        case 2 :
                            return adc16;
                        case 3 :
                            return adc14_1;
                        case 4 :
                            return adc14_2;
                        case 5 :
                            return adc14_3;
                        case 6 :
                            return adc14_4;
                        default :
                            return 0;
                    }
                }
            }

            /// <summary>
            /// Fills only the timestamp, the sub-count, the first value and, with more than one
            /// trace, the 16-bit value. The other fields keep whatever rec already held, because it
            /// is passed by reference. The ushort cast keeps the low 16 bits.
            /// </summary>
            public static void Parse( ref ADCRecord rec, uint timestamp, byte tsFrac, Channel.Cycle cycle, int index )
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;
                rec.adc32_1 = cycle[0][index];
                if ( cycle.TraceCount > 1 )
                    rec.adc16 = (ushort) cycle[1][index];
            }

            public static void Parse( ref ADCRecord rec, uint timestamp, byte tsFrac, StripChartI.Cycle cycle, int index )
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;
                rec.adc32_1 = cycle[0][index];
                if ( cycle.TraceCount > 1 )
                    rec.adc16 = (ushort) cycle[1][index];
            }

            /// <summary>
            /// Copies every field from the interface.
            /// </summary>
            public static void Parse( ref ADCRecord rec, IADCRecord iRec )
            {
                rec.timestamp = iRec.Timestamp;
                rec.adcIndex = iRec.ADCIndex;
                rec.flags = iRec.Flags;
                rec.adc32_1 = iRec.ADC32_1;
                rec.adc32_2 = iRec.ADC32_2;
                rec.adc16 = iRec.ADC16;
                rec.adc14_1 = iRec.ADC14_1;
                rec.adc14_2 = iRec.ADC14_2;
                rec.adc14_3 = iRec.ADC14_3;
                rec.adc14_4 = iRec.ADC14_4;
                rec.dis = iRec.Dis;
            }

            /// <summary>
            /// The field order must match Write exactly, since the file holds no field tags.
            /// </summary>
            public static void Read( ref ADCRecord rec, Stream stream )
            {
                rec.timestamp = Serialization.ReadUInt32( stream );
                rec.adcIndex = Serialization.ReadByte( stream );
                rec.flags = Serialization.ReadByte( stream );
                rec.adc32_1 = Serialization.ReadInt32( stream );
                rec.adc32_2 = Serialization.ReadInt32( stream );
                rec.adc16 = Serialization.ReadUInt16( stream );
                rec.adc14_1 = Serialization.ReadUInt16( stream );
                rec.adc14_2 = Serialization.ReadUInt16( stream );
                rec.adc14_3 = Serialization.ReadUInt16( stream );
                rec.adc14_4 = Serialization.ReadUInt16( stream );
                rec.dis = Serialization.ReadUInt16( stream );
            }

            public static void Write( ADCRecord rec, Stream stream )
            {
                Serialization.Write( rec.timestamp, stream );
                Serialization.Write( rec.adcIndex, stream );
                Serialization.Write( rec.flags, stream );
                Serialization.Write( rec.adc32_1, stream );
                Serialization.Write( rec.adc32_2, stream );
                Serialization.Write( rec.adc16, stream );
                Serialization.Write( rec.adc14_1, stream );
                Serialization.Write( rec.adc14_2, stream );
                Serialization.Write( rec.adc14_3, stream );
                Serialization.Write( rec.adc14_4, stream );
                Serialization.Write( rec.dis, stream );
            }

            /// <summary>
            /// Formats as timestamp.index [flags] followed by the seven ADC values; dis is not
            /// included.
            /// </summary>
            public override string ToString()
            {
                return string.Format( "{0}.{1} [{2}] {3} {4} {5} {6} {7} {8} {9}",
                    timestamp, adcIndex, flags,
                    adc32_1, adc32_2, adc16, adc14_1, adc14_2, adc14_3, adc14_4 );
            }
        }

        /// <summary>
        /// A break in the ADCIndex sequence: the expected index, the index found, the sample where
        /// the break occurred, and the samples since the previous break.
        /// </summary>
        struct GapTrack
        {
            public byte GapStart;
            public byte GapEnd;
            public int SampleIndex;
            public int SinceLastGap;

            public GapTrack( int sIndex, int gapCount, byte gStart, byte gEnd )
            {
                GapStart = gStart;
                GapEnd = gEnd;
                SampleIndex = sIndex;
                SinceLastGap = gapCount;
            }

            public override string ToString()
            {
                return string.Format( "At:{0}[{1}], {2} - {3}", SampleIndex, SinceLastGap, GapStart, GapEnd );
            }
        }

        /// <summary>
        /// Static color cycle for new pens, shared by all recorders. GetNextColor hands out the
        /// base colors in order and wraps, so the eighth pen gets the first color again.
        /// </summary>
        sealed class ColorManager
        {
            static List<Color>
                baseColors = new List<Color>( new Color[]{
                 Color.LightBlue,
                 Color.Yellow,
                 Color.LightGreen,
                 Color.Red,
                 Color.Wheat,
                 Color.Silver,
                 Color.Tan} );

            static int colorIndex = 0;

            public static void ResetColorIndex()
            {
                colorIndex = 0;
            }
            public static int CurrentColorIndex
            {
                get { return colorIndex; }
                // Out-of-range values are ignored.
                set { if ( value >= 0 && value < baseColors.Count )colorIndex = value; }
            }

            public static int GetColorIndex( Color c )
            {
                for ( int idx = 0 ; idx < baseColors.Count ; idx++ )
                    if ( baseColors[idx].Equals( c ) )
                        return idx;
                return -1;
            }


            /// <summary>
            /// Wraps before reading, so an index left at the end restarts at 0. White is returned
            /// only when the list is empty, such as after loading a count of zero.
            /// </summary>
            public static Color GetNextColor()
            {
                if ( colorIndex >= baseColors.Count )
                    colorIndex = 0;
                return colorIndex < baseColors.Count ? baseColors[colorIndex++] : Color.White;
            }

            public static Color GetCurrentColor()
            {
                return colorIndex < baseColors.Count ? baseColors[colorIndex] : Color.White;
            }

            public static Color GetColor( int index )
            {
                return ( index >= 0 && index < baseColors.Count ) ? baseColors[index] : Color.White;
            }

            /// <summary>
            /// Replaces the whole base list with a count-prefixed run of ARGB integers, the same
            /// layout Save writes.
            /// </summary>
            public static void Load( BinaryReader stream )
            {
                int count = stream.ReadInt32();
                baseColors.Clear();
                for ( int idx = 0 ; idx < count ; idx++ )
                    baseColors.Add( Color.FromArgb( stream.ReadInt32() ) );
            }

            public static void Save( BinaryWriter stream )
            {
                stream.Write( baseColors.Count );
                for ( int idx = 0 ; idx < baseColors.Count ; idx++ )
                    stream.Write( baseColors[idx].ToArgb() );
            }
        }

        /// <summary>
        /// Source shape for records parsed by ADCRecord.Parse; its members match ADCRecord's fields
        /// one for one.
        /// </summary>
        public interface IADCRecord
        {
            uint Timestamp { get; }
            byte ADCIndex { get; }
            byte Flags { get; }
            int ADC32_1 { get; }
            int ADC32_2 { get; }
            ushort ADC16 { get; }
            ushort ADC14_1 { get; }
            ushort ADC14_2 { get; }
            ushort ADC14_3 { get; }
            ushort ADC14_4 { get; }
            ushort Dis { get; }
        }
        #endregion
    }
}
