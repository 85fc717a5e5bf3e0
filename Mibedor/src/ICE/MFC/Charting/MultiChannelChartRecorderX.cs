/*
 * Records multi-trace ADC samples for analysis cycles and saves them to a binary file made of
 * sections. Each sample is stored once, in the recorder's shared adcRecords list. Each Chart (one
 * channel) holds Cycles that keep only a start index and a count into that list, and each Cycle's
 * Traces read one column of those records by trace ordinal. AddBlackboxRecord appends a sample and
 * grows the live cycle of every chart. On disk the file is a signature GUID followed by sections,
 * each headed by a type code and the absolute offset where the section ends, so a reader can jump
 * past any section. Pens must exist before any Cycle is built, because every Trace looks up its
 * pen when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Drawing;

using Mibedor.ICE.MFC.Services;
using Mibedor.Devices.Utilities;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Owns the shared sample list, the pens and the charts. Chart, Cycle and Trace reach back
    /// through it (recorder.adcRecords, recorder.pens, recorder.iApp) for everything they display.
    /// </summary>
    internal class MultiChannelChartRecorderX
    {
        #region Types
        /// <summary>
        /// Load progress callbacks. OnLoaderInit gets the cycle count of a chart section before its
        /// cycles are read. OnLoaderUpdate gets a status line and a cycle index, or -1 for steps
        /// that are not cycles.
        /// </summary>
        public delegate void OnLoaderInit( int cycleCount );
        public delegate void OnLoaderUpdate( string updateText, int cycleIndex );


        // This is the 'record item'.
        public interface IADCRecord
        {
            uint Timestamp
            {
                get;
            }

            byte ADCIndex
            {
                get;
            }

            byte Flags
            {
                get;
            }

            int ADC32_1
            {
                get;
            }

            int ADC32_2
            {
                get;
            }

            ushort ADC16
            {
                get;
            }

            ushort ADC14_1
            {
                get;
            }

            ushort ADC14_2
            {
                get;
            }

            ushort ADC14_3
            {
                get;
            }

            ushort ADC14_4
            {
                get;
            }

            ushort Dis
            {
                get;
            }
        }

        /// <summary>
        /// One sample row, as stored in the file and in adcRecords. The fields are private and are
        /// filled only through the static Parse and Read helpers. These take the record by ref, so
        /// a caller can refill one instance, such as the recorder's adcRec.
        /// </summary>
        public struct ADCRecord : MultiChannelChartRecorder.IADCRecord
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
                get { return this.timestamp; }
            }

            public byte ADCIndex
            {
                get { return this.adcIndex; }
            }

            public byte Flags
            {
                get { return this.flags; }
            }

            public int ADC32_1
            {
                get { return this.adc32_1; }
            }

            public int ADC32_2
            {
                get { return this.adc32_2; }
            }

            public ushort ADC16
            {
                get { return this.adc16; }
            }

            public ushort ADC14_1
            {
                get { return this.adc14_1; }
            }

            public ushort ADC14_2
            {
                get { return this.adc14_2; }
            }

            public ushort ADC14_3
            {
                get { return this.adc14_3; }
            }

            public ushort ADC14_4
            {
                get { return this.adc14_4; }
            }

            public ushort Dis
            {
                get { return this.dis; }
            }

            /// <summary>
            /// Maps a trace ordinal to a value: 0 and 1 are the two int fields, 2 is ADC16 and 3 to
            /// 6 are ADC14_1 to ADC14_4. Any other index yields 0 instead of throwing, so a Trace
            /// with ordinal 7 or higher reads zeros.
            /// </summary>
            public int this[int index]
            {
                get
                {
                    switch ( index )
                    {
                        case 0: return this.adc32_1;
                        case 1: return this.adc32_2;

                        case 2: return this.adc16;
                        case 3: return this.adc14_1;
                        case 4: return this.adc14_2;
                        case 5: return this.adc14_3;
                        case 6: return this.adc14_4;

                        default: return 0;
                    }
                }
            }

            /// <summary>
            /// Trace 0 goes to ADC32_1. When there is a second trace, trace 1 is cast to ushort
            /// into ADC16, keeping the low 16 bits, so 70000 becomes 4464. tsFrac is stored as
            /// ADCIndex. Fields not set here keep the values rec already held.
            /// </summary>
            public static void Parse( ref ADCRecord rec, uint timestamp, byte tsFrac, MultiChannelChartRecorderX.Chart.Cycle cycle, int index )
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;

                rec.adc32_1 = cycle[ 0 ][ index ];

                if ( cycle.TraceCount > 1 ) rec.adc16 = (ushort)cycle[ 1 ][ index ];
            }

            /// <summary>
            /// Same mapping as the overload above, for a StripChartI.Cycle source.
            /// </summary>
            public static void Parse( ref ADCRecord rec, uint timestamp, byte tsFrac, StripChartI.Cycle cycle, int index )
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;

                rec.adc32_1 = cycle[ 0 ][ index ];

                if ( cycle.TraceCount > 1 ) rec.adc16 = (ushort)cycle[ 1 ][ index ];
            }

            /// <summary>
            /// Copies every field from any IADCRecord implementation; this is how AddBlackboxRecord
            /// turns an incoming record into the stored struct.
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
            /// Reads the fields in exactly the order Write emits them. The two must change
            /// together, or every later record in the section is misread.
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

            /// <summary>
            /// The record is passed by value and is not modified. This field order is the on-disk
            /// layout of one entry in the FTAdcRecords section.
            /// </summary>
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
            /// Formats timestamp.ADCIndex, then the flags in brackets, then the seven value fields;
            /// Dis is not included.
            /// </summary>
            public override string ToString()
            {
                return string.Format( CultureInfo.CurrentCulture, "{0}.{1} [{2}] {3} {4} {5} {6} {7} {8} {9}"
                   , this.timestamp
                   , this.adcIndex
                   , this.flags
                   , this.adc32_1
                   , this.adc32_2
                   , this.adc16
                   , this.adc14_1
                   , this.adc14_2
                   , this.adc14_3
                   , this.adc14_4
                   );
            }
        }

        // Track the location where the Analysis was NOT synchronized and
        // that doesn't allow the "normal" Trace link/delineation.
        struct GapTrack
        {
            /// <summary>
            /// Describes one break in the ADCIndex sequence found while loading. GapStart is the
            /// index that was expected, GapEnd is the one actually read, SampleIndex is the record
            /// position, and SinceLastGap is the distance from the previous break (from record 0
            /// for the first).
            /// </summary>
            public byte GapStart;
            public byte GapEnd;

            public int SampleIndex;
            public int SinceLastGap;

            public GapTrack( int sIndex, int gapCount, byte gStart, byte gEnd )
            {
                this.GapStart = gStart;
                this.GapEnd = gEnd;
                this.SampleIndex = sIndex;
                this.SinceLastGap = gapCount;
            }

            public override string ToString()
            {
                return string.Format( CultureInfo.CurrentCulture, "At:{0}[{1}], {2} - {3}"
                   , this.SampleIndex
                   , this.SinceLastGap
                   , this.GapStart
                   , this.GapEnd
                   );
            }
        }

        /// <summary>
        /// The "fileformat"
        /// </summary>
        const int FTDeviceInfo = 0; // ICE stream
        /// <summary>
        /// Section type codes written into each section header by _setTypeInfo and matched by
        /// _read. Unknown codes are skipped, so existing values must stay fixed for files already
        /// on disk.
        /// </summary>
        const int FTApplication = 1; // Application schema
        const int FTCycle = 2; // Cycle
        const int FTSettings = 3; // Settings
        const int FTAdcRecords = 4; // Array of ADCRecords
        const int FTTraceColors = 5; // int
        const int FTTraceEnables = 6; // byte 
        #endregion Types



        #region TracePen
        /// <summary>
        /// Display state for one analysis trace: its analog input, color and enabled flag. IsUsed
        /// is decided in the constructor and has no setter.
        /// </summary>
        public class TracePen
        {
            private bool canUse;
            private int ordinal;
            private IAnalogIn ai;
            private Color color;
            private bool enabled;

            public bool IsUsed { get { return this.canUse; } }
            public int Ordinal { get { return this.ordinal; } }
            public IAnalogIn SourceAI { get { return this.ai; } }

            public Color UserColor
            {
                get { return this.color; }
                set { this.color = value; }
            }

            public bool Enabled
            {
                get { return this.enabled; }
                // A pen that cannot be used can never be enabled: assigning true leaves it false.
                // Loading FTTraceEnables relies on this to respect inputs that are not in use.
                set { this.enabled = this.canUse ? value : false; }
            }


            public TracePen( IDeviceApplication pIApp, int idx, Color pColor, bool pEnabled )
            {
                // Reads the Setup_Analog_Input section of the application; idx is the absolute
                // position passed to IsUsed and GetAbsItem.
                IAnalogIns ais = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;

                this.canUse = ais.AnalogInputs.IsUsed( idx );
                this.ordinal = idx;
                this.ai = ais.AnalogInputs.GetAbsItem( idx );
                this.color = pColor;
                this.enabled = this.canUse ? pEnabled : false;

                // An input whose sensor class is Unused is also treated as unusable, so later
                // Enabled assignments on this pen stay false.
                if ( this.canUse ) if ( this.ai.SensorClass == edbSensorClass.Unused ) this.canUse = false;
            }

            public override string ToString()
            {
                return string.Format( "{0} - {1}, Enabled={2}", this.ai.Name, this.color.ToArgb(), this.enabled );
            }
        }
        #endregion TracePen



        #region Chart
        /// <summary>
        /// One channel: a list of cycles plus two cursors. selectedIndex is the cycle being viewed;
        /// collectionIndex is the live cycle that receives new samples. Cycles added through
        /// _insertNew are kept in start-time order, and a cycle's ordinal matches its list
        /// position.
        /// </summary>
        public class Chart
        {
            #region Members
            private const uint vID = 4294967291u;

            private MultiChannelChartRecorderX recorder;
            private int ordinal; // This channel number.
            private List<Cycle> cycles = new List<Cycle>();

            /// <summary>
            /// -1 means nothing is selected yet. The safe accessors clamp this value into range and
            /// store the clamped value back.
            /// </summary>
            private int selectedIndex = -1;

            /// <summary>
            /// Index of the live cycle. NewCycle and _insertNew set it to the last list position.
            /// </summary>
            private int collectionIndex = 0;
            #endregion Members



            #region Properties
            public MultiChannelChartRecorderX Recorder { get { return this.recorder; } }
            public int Ordinal { get { return this.ordinal; } }
            public Cycle this[ int index ] { get { return this._getCycle( index ); } }
            public int CycleCount { get { return this.cycles.Count; } }

            /// <summary>
            /// The trace count comes from the application, not from the cycles, so it is the same
            /// for every cycle of the chart.
            /// </summary>
            public int TraceCount { get { return recorder.iApp.AnalysisTraceCount; } }
            public TracePen GetPen( int traceIndex ) { return recorder.pens[ traceIndex ]; }


            #region Sim
            /// <summary>
            /// Filled lazily per trace index by Simulator. The array has seven slots, so an index
            /// outside 0 to 6 throws IndexOutOfRangeException.
            /// </summary>
            private ATraceSimulator[] simulators = new ATraceSimulator[ 7 ];

            /// <summary>
            /// Only traces whose analog input has sensor class H2S or TCD can be simulated. An
            /// index with no matching input returns false.
            /// </summary>
            public bool CanSimulate( int traceIndex )
            {
                IAnalogIn ai = this._getSensor( traceIndex );
                if ( ai != null ) switch ( ai.SensorClass )
                    {
                        case edbSensorClass.H2S: return true;
                        case edbSensorClass.TCD: return true;
                    }

                return false;
            }

            /// <summary>
            /// Caches one simulator per trace index, so repeated calls for the same index return
            /// the instance first made by the application's CreateSimulator.
            /// </summary>
            public ATraceSimulator Simulator( int traceIndex )
            {
                if ( this.simulators[ traceIndex ] == null ) this.simulators[ traceIndex ] = this.recorder.iApp.CreateSimulator( traceIndex );
                return this.simulators[ traceIndex ];
            }
            #endregion Sim



            #region Navigation
            /// <summary>
            /// Forward is allowed only when a later cycle exists and already has samples, so an
            /// empty or unplaced trailing cycle cannot be reached. With selectedIndex at -1 this
            /// tests cycle 0.
            /// </summary>
            public bool CanGoForward { get { return this.selectedIndex < this.cycles.Count - 1 && this.cycles[ this.selectedIndex + 1 ].SampleCount > 0; } }
            public bool CanGoBack { get { return this.selectedIndex > 0; } }


            /// <summary>
            /// Returns only non-empty briefs, so positions in the list do not match cycle indexes.
            /// Returns null, not an empty list, when no cycle has a brief.
            /// </summary>
            public List<string> Briefs
            {
                get
                {
                    List<string> formats = new List<string>();

                    for ( int ic = 0; ic < this.cycles.Count; ic++ )
                    {
                        string brief = this[ ic ].Brief;
                        if ( !string.IsNullOrEmpty( brief ) ) formats.Add( brief );
                    }

                    return formats.Count > 0 ? formats : null;
                }
            }

            /// <summary>
            /// Indexes the list directly without clamping, so it throws when the chart has no
            /// cycles.
            /// </summary>
            public Cycle LiveCycle { get { return this.cycles[ this.collectionIndex ]; } }

            /// <summary>
            /// Reading this can change state: the clamped index is written back to selectedIndex,
            /// and an empty chart gets a new cycle added.
            /// </summary>
            public Cycle SelectedCycle { get { return this._getCycleSafe( this.selectedIndex ); } }

            /// <summary>
            /// An out-of-range index leaves the selection unchanged; the returned cycle is the
            /// clamped current one.
            /// </summary>
            public Cycle SelectCycle( int index ) { return this._setCycleSafe( index ); }

            /// <summary>
            /// Trailing periods are trimmed before matching, and the first cycle whose brief starts
            /// with the text is selected. Example: "Run 4..." matches the brief "Run 4\rcold
            /// start\r". With no match or empty input the selection stays as it was, and the result
            /// is null if nothing was selected yet.
            /// </summary>
            public Cycle SelectCycle( string comment )
            {
                if ( !string.IsNullOrEmpty( comment ) )
                {
                    string matchOn = comment.TrimEnd( new char[] { '.' } );

                    for ( int ic = 0; ic < this.cycles.Count; ic++ )
                    {
                        if ( this.cycles[ ic ].HasComment( matchOn ) )
                        {
                            this.selectedIndex = ic;
                            break;
                        }
                    }
                }

                return this[ this.selectedIndex ];
            }

            public int SelectedCycleIndex { get { return this.selectedIndex; } }
            public bool IsCurrentCycleLive { get { return this.selectedIndex == this.collectionIndex; } }


            /// <summary>
            /// Returns tooltip lines for a tick position in the selected cycle, using the simulated
            /// or device report. Returns null when there is no cycle, no report, or a report with
            /// no events.
            /// </summary>
            public string[] Information( int timeTicks, int width, bool simulated )
            {
                Cycle cycle = this[ this.selectedIndex ];
                if ( cycle == null ) return null;

                AnalysisReportGroup rpt = simulated ? cycle.SimReport : cycle.DeviceReport;

                if ( rpt != null )
                {
                    if ( rpt.Events.Count > 0 )
                    {
                        // Picks the closest event within width ticks; the strict < keeps the
                        // earlier event on a tie. Example: events at 100 and 130, timeTicks 120,
                        // width 15 give distances 20 (outside) and 10, so event 1 is chosen.
                        int nearest = int.MaxValue;
                        int sel = -1;

                        // Find cycle event on this position.
                        for ( int ire = 0; ire < rpt.Events.Count; ire++ )
                        {
                            int between = Math.Abs( rpt.Events[ ire ].Ticks - timeTicks );
                            if ( between <= width && between < nearest )
                            {
                                nearest = between;
                                sel = ire;
                            }
                        }

                        if ( sel >= 0 )
                        {
                            // Codes below 97 are shown as the edbAnalysisEventCode name with the
                            // formatted tick. Higher codes ask the results for info at exactly
                            // that event's tick.
                            if ( rpt.Events[ sel ].Code < 97 )
                            {
                                edbAnalysisEventCode ec = (edbAnalysisEventCode)rpt.Events[ sel ].Code;

                                return new string[] { string.Format( "{0} @ {1}", ec.ToString(), DTAnalysisTicks15.Format( rpt.Events[ sel ].Ticks ) ) };
                            }
                            else return rpt.Results.GetInfo( rpt.Events[ sel ].Ticks, rpt.Events[ sel ].Ticks );
                        }
                        else
                        {
                            // When no event is close enough, results for the whole window are
                            // returned; timeTicks 500 with width 20 queries 480 to 520.
                            return rpt.Results.GetInfo( timeTicks - width, timeTicks + width );
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Same lookup as the overload above, for an explicit cycle index. The selection is
            /// neither read nor changed.
            /// </summary>
            public string[] Information( int cycleIndex, int timeTicks, int width, bool simulated )
            {
                Cycle cycle = this[ cycleIndex ];

                AnalysisReportGroup rpt = simulated ? cycle.SimReport : cycle.DeviceReport;

                if ( rpt != null )
                {
                    if ( rpt.Events.Count > 0 )
                    {
                        int nearest = int.MaxValue;
                        int sel = -1;

                        // Find cycle event on this position.
                        for ( int ire = 0; ire < rpt.Events.Count; ire++ )
                        {
                            int between = Math.Abs( rpt.Events[ ire ].Ticks - timeTicks );
                            if ( between <= width && between < nearest )
                            {
                                nearest = between;
                                sel = ire;
                            }
                        }

                        if ( sel >= 0 )
                        {
                            if ( rpt.Events[ sel ].Code < 97 )
                            {
                                edbAnalysisEventCode ec = (edbAnalysisEventCode)rpt.Events[ sel ].Code;

                                return new string[] { string.Format( "{0} @ {1}", ec.ToString(), DTAnalysisTicks15.Format( rpt.Events[ sel ].Ticks ) ) };
                            }
                            else return rpt.Results.GetInfo( rpt.Events[ sel ].Ticks, rpt.Events[ sel ].Ticks );
                        }
                        else
                        {
                            return rpt.Results.GetInfo( timeTicks - width, timeTicks + width );
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Steps forward past cycles flagged as removed and stops once CanGoForward fails. If
            /// no step is possible, it returns the clamped current cycle.
            /// </summary>
            public Cycle Next()
            {
                while ( this.CanGoForward )
                {
                    this.selectedIndex++;
                    if ( !this.cycles[ this.selectedIndex ].FlagRemoved ) return this.cycles[ this.selectedIndex ];
                }

                return this._getCycleSafe( this.selectedIndex );
            }

            /// <summary>
            /// Like Next but backwards. It does not check sample counts, so empty earlier cycles
            /// can be reached.
            /// </summary>
            public Cycle Previous()
            {
                while ( selectedIndex > 0 )
                {
                    this.selectedIndex--;
                    if ( !this.cycles[ this.selectedIndex ].FlagRemoved ) return this.cycles[ this.selectedIndex ];
                }

                return this._getCycleSafe( this.selectedIndex );
            }

            public Cycle DeleteCurrentCycle()
            {
                return this._getCycleSafe( this.selectedIndex );
            }
            #endregion Navigation



            #region Actions
            /// <summary>
            /// Appends a cycle and makes it live. The Cycle constructor anchors it at the current
            /// end of adcRecords, so samples added afterwards through AddBlackboxRecord count
            /// toward it. It is appended whatever its start time.
            /// </summary>
            public Cycle NewCycle()
            {
                this.cycles.Add( new Cycle( this, this.cycles.Count ) );
                this.collectionIndex = this.cycles.Count - 1;

                return this.cycles[ this.collectionIndex ];
            }

            /// <summary>
            /// Wraps a StripChartI cycle and inserts it by start time. _insertNew then moves the
            /// live cursor to the last position, which need not be this cycle.
            /// </summary>
            public Cycle NewCycle( StripChartI.Cycle obj )
            {
                Cycle cycle = new Cycle( this, this.cycles.Count, obj );

                this._insertNew( cycle );

                return cycle;
            }

            // Trim samples that are outside 
            // the 'range' for the capture event reporting.
            public void AlignSamples( Cycle cycle, int first, int count )
            {
                // Sets the cycle to records first through first+count-1 of the shared list and
                // recomputes each trace's min/max over that range.
                cycle.AlignSamples( first, count );
            }
            #endregion



            #region I/O
            /// <summary>
            /// Both delegate to the recorder, which writes every chart, not only this one, to a
            /// single file.
            /// </summary>
            public void Save()
            {
                this.recorder.Save();
            }

            public bool SaveAs( string fName )
            {
                return this.recorder.SaveAs( fName );
            }
            #endregion I/O
            #endregion Properties



            /// <summary>
            /// Creates a chart with no cycles; the first call to a safe accessor adds one.
            /// </summary>
            public Chart( MultiChannelChartRecorderX pParent, int pOrdinal )
            {
                this.recorder = pParent;
                this.ordinal = pOrdinal;
            }


            /// <summary>
            /// Loading constructor. It reads cycleCount cycles back to back from the stream,
            /// reporting progress for each, and inserts each by start time. Each Cycle seeks to its
            /// own recorded end offset, so the stream ends up after the last cycle. Afterwards the
            /// first cycle is selected, or an empty cycle is created if none were read.
            /// </summary>
            public Chart( MultiChannelChartRecorderX pParent, int pOrdinal, int cycleCount, Stream stream, OnLoaderUpdate callback )
            {
                this.recorder = pParent;
                this.ordinal = pOrdinal;

                for ( int ic = 0; ic < cycleCount; ic++ )
                {
                    if ( callback != null ) callback( string.Format( "Analysis {0} of {1}", ic + 1, cycleCount ), ic );

                    Cycle cycle = new Cycle( this, this.cycles.Count, stream );
                    this._insertNew( cycle );
                }

                if ( this.cycles.Count > 0 ) this.selectedIndex = 0;
                else this._getCycleSafe( 0 );
            }



            /// <summary>
            /// Finds the analog input whose Ordinal equals traceIndex by searching the whole list
            /// rather than indexing by position. Returns null for an out-of-range index or when
            /// nothing matches.
            /// </summary>
            private IAnalogIn _getSensor( int traceIndex )
            {
                if ( traceIndex >= 0 && traceIndex < this.recorder.iApp.AnalysisTraceCount )
                {
                    IAnalogIns ais = this.recorder.iApp[ SectionCode.Setup_Analog_Input ] as IAnalogIns;

                    for ( int ic = 0; ic < ais.AnalogInputs.Count; ic++ ) if ( ais.AnalogInputs[ ic ].Ordinal == traceIndex ) return ais.AnalogInputs[ ic ];
                }

                return null;
            }


            #region Helpers
            /// <summary>
            /// Write a String, at most 255 characters, with a length prefix.
            /// </summary>
            private static void _write( string value, Stream stream )
            {
                // Null and empty strings both write length 0, and both read back as null. Each
                // character is written as its UTF-16 code unit cast to ushort.
                if ( string.IsNullOrEmpty( value ) ) Serialization.Write( 0, stream );
                else
                {
                    int len = Math.Min( value.Length, 255 );
                    Serialization.Write( len, stream );
                    for ( int ic = 0; ic < len; ic++ ) Serialization.Write( (ushort)value[ ic ], stream );
                }
            }

            /// <summary>
            /// Reverses _write: an int length, then that many ushort characters. A length below 1
            /// returns null. A length above 255 is not treated as a string: the stream position is
            /// moved back and null is returned.
            /// </summary>
            private static string _readString( Stream stream )
            {
                int cLen = Serialization.ReadInt32( stream );

                if ( cLen < 1 ) return null;
                else if ( cLen > 255 )
                {
                    stream.Seek( -3, SeekOrigin.Current );
                    return null;
                }
                else
                {
                    char[] chars = new char[ cLen ];
                    for ( int ic = 0; ic < cLen; ic++ ) chars[ ic ] = (char)Serialization.ReadUInt16( stream );

                    return new string( chars );
                }
            }

            /// <summary>
            /// Changes the selection only for a valid index, then returns the current cycle through
            /// the clamping accessor.
            /// </summary>
            private Cycle _setCycleSafe( int index )
            {
                if ( index >= 0 && index < this.cycles.Count ) this.selectedIndex = index;
                return this._getCycleSafe( this.selectedIndex );
            }

            /// <summary>
            /// Clamps the index into the list and stores it as the selection: negatives become 0
            /// and values past the end become the last index. An empty chart gets a new Cycle at
            /// ordinal 0, so callers always receive a cycle. Example: with 3 cycles, index 7
            /// selects and returns cycle 2.
            /// </summary>
            private Cycle _getCycleSafe( int index )
            {
                if ( index < 0 ) index = 0;

                if ( index < this.cycles.Count ) this.selectedIndex = index;
                else
                {
                    if ( this.cycles.Count < 1 ) this.cycles.Add( new Cycle( this, 0 ) );
                    this.selectedIndex = this.cycles.Count - 1;
                }

                return this.cycles[ this.selectedIndex ];
            }

            /// <summary>
            /// Non-clamping lookup used by the indexer. It returns null for any out-of-range index
            /// and has no side effects.
            /// </summary>
            private Cycle _getCycle( int index )
            {
                return index >= 0 && index < this.cycles.Count ? this.cycles[ index ] : null;
            }

            /// <summary>
            /// Inserts before the first cycle that starts later, so a cycle with an equal start
            /// time goes after existing ones, then renumbers from the insert point. Example: with
            /// cycles at 10:00 and 12:00, a new 11:00 cycle goes to position 1 and the 12:00 cycle
            /// becomes ordinal 2. The inner loop leaves ic at Count, which ends the outer loop
            /// after one insert.
            /// </summary>
            private void _insertNew( Cycle cycle )
            {
                bool first = false;

                for ( int ic = 0; ic < this.cycles.Count; ic++ )
                {
                    if ( cycle.StartTime < this.cycles[ ic ].StartTime )
                    {
                        this.cycles.Insert( ic, cycle );
                        for ( ; ic < this.cycles.Count; ic++ ) this.cycles[ ic ].MoveTo( ic );
                        first = true;
                    }
                }

                if ( !first ) this.cycles.Add( cycle );
                // The live cursor always moves to the last position, wherever the cycle was
                // placed.
                this.collectionIndex = this.cycles.Count - 1;
            }
            #endregion Helpers



            #region Overrides
            /// <summary>
            /// Clamps a selection that is past the end before formatting, for example "#2 of 5
            /// &lt;short date&gt; 09:05". With no selection it falls back to the type name.
            /// </summary>
            public override string ToString()
            {
                if ( this.selectedIndex >= this.cycles.Count ) this.selectedIndex = this.cycles.Count - 1;
                if ( this.selectedIndex < 0 ) return base.ToString();

                return string.Format( "#{0} of {1} {2} {3:D2}:{4:D2}", this.selectedIndex + 1, this.cycles.Count
                   , this[ this.selectedIndex ].StartTime.ToShortDateString()
                   , this[ this.selectedIndex ].StartTime.Hour, this[ this.selectedIndex ].StartTime.Minute
                   );
            }

            /// <summary>
            /// Label for one cycle, without the total count; null for an out-of-range index.
            /// </summary>
            public string ToString( int index )
            {
                if ( index >= 0 && index < this.cycles.Count )
                {
                    return string.Format( "#{0} {1} {2:D2}:{3:D2}", index + 1
                       , this[ index ].StartTime.ToShortDateString()
                       , this[ index ].StartTime.Hour, this[ index ].StartTime.Minute
                       );
                }

                return null;
            }
            #endregion Overrides



            #region Cycle
            /// <summary>
            /// One analysis run of a chart. Its samples are the part of the recorder's adcRecords
            /// that starts at indexOfFirstADCRecord and has countOfADCRecords entries. It also
            /// carries five status flag bits, a multi-line brief, and device and simulated reports.
            /// </summary>
            public class Cycle
            {
                #region Nested Types
                /// <summary>
                /// One column of the cycle's sample range: element i is
                /// adcRecords[indexOfFirstADCRecord + i], read through the ADCRecord indexer at
                /// this trace's ordinal. It stores no samples, only a running min/max, so it sees
                /// records appended after it was built.
                /// </summary>
                public class Trace : IListBasic<int>
                {
                    private Cycle cycle;
                    private int ordinal;
                    /// <summary>
                    /// Start at opposite extremes so the first merge takes the real values. A trace
                    /// with no samples reports int.MaxValue and int.MinValue.
                    /// </summary>
                    private int minimum = int.MaxValue;
                    private int maximum = int.MinValue;
                    private bool isBoxcar = false;


                    public TracePen Pen { get { return this.cycle.chart.recorder.pens[ this.ordinal ]; } }
                    public Cycle Cycle { get { return this.cycle; } }
                    public int Ordinal { get { return this.ordinal; } }
                    public int this[ int index ] { get { return this.cycle.chart.recorder.adcRecords[ this.cycle.indexOfFirstADCRecord + index ][ this.ordinal ]; } }
                    public int Length { get { return this.cycle.countOfADCRecords; } }
                    public bool IsBoxcarAveraging { get { return this.isBoxcar; } }

                    public int Minimum { get { return this.minimum; } }
                    public int Maximum { get { return this.maximum; } }


                    #region Funcs
                    /// <summary>
                    /// Get the Minimum value in range.
                    /// </summary>
                    public int GetMinimum( int x, int count )
                    {
                        // Scans up to count values from x and stops at the end of the cycle's
                        // range. A negative x or an empty range returns int.MaxValue. Example:
                        // with 5 samples, x 3 and count 4 read only samples 3 and 4.
                        int min = int.MaxValue;

                        if ( x >= 0 )
                        {
                            for ( int ic = 0; ic < count; ic++, x++ )
                            {
                                if ( x < this.cycle.countOfADCRecords )
                                {
                                    int val = this[ x ];
                                    if ( val < min ) min = val;
                                }
                                else
                                {
                                    // Not enough to fill...? until the end,
                                    // Also if the points of the trace do not follow the 
                                    // traces, then it will cut out early too.
                                    break;
                                }
                            }
                        }

                        return min;
                    }

                    /// <summary>
                    /// Get the Maximum value in range.
                    /// </summary>
                    public int GetMaximum( int x, int count )
                    {
                        // Same scan as GetMinimum; returns int.MinValue for a negative x or an
                        // empty range.
                        int max = int.MinValue;

                        if ( x >= 0 )
                        {
                            for ( int ic = 0; ic < count; ic++, x++ )
                            {
                                if ( x < this.cycle.countOfADCRecords )
                                {
                                    int val = this[ x ];
                                    if ( val > max ) max = val;
                                }
                                else
                                {
                                    // Not enough to fill...? until the end,
                                    // Also if the points of the trace do not follow the 
                                    // traces, then it will cut out early too.
                                    break;
                                }
                            }
                        }

                        return max;
                    }
                    #endregion Funcs



                    #region Add/Remove/Align
                    internal void Add( int countSamples )
                    {
                        // The new samples are the last countSamples of the range, so the cycle's
                        // count must already include them. Example: a count of 10 after adding 3
                        // scans samples 7 to 9 and merges them into the running min/max.
                        int lRecStart = this.cycle.countOfADCRecords - countSamples;

                        this.minimum = Math.Min( this.minimum, this.GetMinimum( lRecStart, countSamples ) );
                        this.maximum = Math.Max( this.maximum, this.GetMaximum( lRecStart, countSamples ) );
                    }

                    /// <summary>
                    /// Recomputes min/max from scratch over the whole range. This is needed
                    /// whenever the range moves or is loaded, because Add can only widen the stored
                    /// min/max.
                    /// </summary>
                    public void Align()
                    {
                        // Run loop to find begin/end...
                        this.minimum = this.GetMinimum( 0, cycle.countOfADCRecords );
                        this.maximum = this.GetMaximum( 0, cycle.countOfADCRecords );
                    }
                    #endregion Add/Remove/Align



                    /// <summary>
                    /// Reads the raw value the same way as the indexer and converts it with the
                    /// pen's analog input ConvertRaw, so the pen list must cover this ordinal.
                    /// </summary>
                    public float GetScaledValue( int index )
                    {
                        int value = this.cycle.chart.recorder.adcRecords[ this.cycle.indexOfFirstADCRecord + index ][ this.ordinal ];
                        return this.cycle.chart.recorder.pens[ this.ordinal ].SourceAI.ConvertRaw( value );
                    }



                    /// <summary>
                    /// Both constructors need the recorder's pen for this ordinal. Boxcar averaging
                    /// is flagged for H2S inputs.
                    /// </summary>
                    public Trace( Cycle pCycle, int idx )
                    {
                        this.cycle = pCycle;
                        this.ordinal = idx;

                        this.isBoxcar = this.cycle.chart.recorder.pens[ this.ordinal ].SourceAI.SensorClass == edbSensorClass.H2S;
                    }

                    /// <summary>
                    /// Computes min/max over the first cRecs samples of the cycle's current range,
                    /// limited to its sample count. A cycle whose count is still -1 leaves the
                    /// empty extremes.
                    /// </summary>
                    public Trace( Cycle pCycle, int idx, int fRecIndex, int cRecs )
                    {
                        this.cycle = pCycle;
                        this.ordinal = idx;

                        this.minimum = this.GetMinimum( 0, cRecs );
                        this.maximum = this.GetMaximum( 0, cRecs );

                        this.isBoxcar = this.cycle.chart.recorder.pens[ this.ordinal ].SourceAI.SensorClass == edbSensorClass.H2S;
                    }
                }
                #endregion Nested Types



                #region Members
                private Chart chart;
                private int ordinal;

                private List<Trace> traces = new List<Trace>();
                private string brief = string.Empty;

                private AnalysisReportGroup rptDevice = null;
                private AnalysisReportGroup rptSimulated = null;

                /// <summary>
                /// Stays -1 until a constructor, Reset, Read or AlignSamples places the cycle.
                /// Cycle(Chart, int) sets the start index but leaves the count at -1.
                /// </summary>
                private int indexOfFirstADCRecord = -1;
                private int countOfADCRecords = -1;

                /// <summary>
                /// Bits 0 to 4 back the five Flag properties below. The byte is written to and read
                /// from the file unchanged.
                /// </summary>
                private byte flags = 0x00;
                #endregion Members

                #region Props
                public Chart Chart { get { return this.chart; } }
                public int Ordinal { get { return this.ordinal; } }

                #region Completed Cycle
                public bool FlagInitialized
                {
                    get { return _get( this.flags, 0 ); }
                    set { this.flags = _set( this.flags, 0, value ); }
                }

                public bool FlagCalibrationTable
                {
                    get { return _get( this.flags, 1 ); }
                    set { this.flags = _set( this.flags, 1, value ); }
                }

                public bool FlagEventTable
                {
                    get { return _get( this.flags, 2 ); }
                    set { this.flags = _set( this.flags, 2, value ); }
                }

                public bool FlagHasEnded
                {
                    get { return _get( this.flags, 3 ); }
                    set { this.flags = _set( this.flags, 3, value ); }
                }

                public bool FlagResults
                {
                    get { return _get( this.flags, 4 ); }
                    set { this.flags = _set( this.flags, 4, value ); }
                }

                /// <summary>
                /// True only when bits 0 to 4 are all set. For example, 0x0F lacks FlagResults and
                /// is not completed, while 0x1F and 0x3F are completed.
                /// </summary>
                public bool FlagCompleted
                {
                    get { return ( this.flags & 0x1F ) == 0x1F; }
                }
                #endregion Completed Cycle

                public bool FlagRemoved
                {
                    get { return false; }
                    set { }
                }

                /// <summary>
                /// Needs a device report. For a cycle translated from a StripChartI cycle, that is
                /// whatever report the source held.
                /// </summary>
                public void SetLocalInstanceData( ICoreResults ana )
                {
                    this.rptDevice.Results.Initialize( ana );
                }


                /// <summary>
                /// Returns null for an out-of-range trace index instead of throwing.
                /// </summary>
                public Trace this[ int traceIndex ] { get { return traceIndex >= 0 && traceIndex < this.traces.Count ? this.traces[ traceIndex ] : null; } }
                public int TraceCount { get { return this.traces.Count; } }



                /// <summary>
                /// A short form of the brief. It is returned whole, with trailing carriage returns
                /// trimmed, when it is under 32 characters or has a carriage return in its first
                /// 32. Otherwise it is the first 32 characters plus "....". Only trailing carriage
                /// returns are removed, so "A\rB\r" gives "A\rB".
                /// </summary>
                public string Brief
                {
                    get
                    {
                        if ( !string.IsNullOrEmpty( this.brief ) )
                        {
                            int index = this.brief.IndexOf( '\r' );
                            if ( ( index >= 0 && index < 32 ) || this.brief.Length < 32 ) return this.brief.TrimEnd( new char[] { '\r' } );
                            else return string.Format( "{0}....", this.brief.Substring( 0, 32 ) );
                        }

                        return null;
                    }
                }

                /// <summary>
                /// Lines are stored joined by carriage returns, with one after each line, so the
                /// getter's split ends with an empty element. Setting {"a","b"} stores "a\rb\r" and
                /// reads back {"a","b",""}. The setter needs a non-null array.
                /// </summary>
                public string[] Comment
                {
                    get { return string.IsNullOrEmpty( this.brief ) ? null : this.brief.Split( new char[] { '\r' } ); }
                    set
                    {
                        StringBuilder sb = new StringBuilder();
                        for ( int ic = 0; ic < value.Length; ic++ )
                        {
                            sb.Append( value[ ic ] );
                            sb.Append( '\r' );
                        }

                        this.brief = sb.ToString();
                    }
                }


                /// <summary>
                /// Both read the device report's results, so a cycle needs a device report before
                /// these are used; _insertNew compares StartTime.
                /// </summary>
                public DateTime StartTime { get { return this.rptDevice.Results.StartedAt; } }
                public DateTime EndTime { get { return this.rptDevice.Results.EndedAt; } }

                public AnalysisReportGroup DeviceReport { get { return this.rptDevice; } }
                public AnalysisReportGroup SimReport { get { return this.rptSimulated; } }

                public int SampleCount { get { return this.countOfADCRecords; } }


                #region Methods
                public void SetSimulatedReport( AnalysisReportGroup rpt )
                {
                    this.rptSimulated = rpt;
                }

                /// <summary>
                /// Prefix match using string.StartsWith(string), which compares with the current
                /// culture. An empty match or an empty brief returns false.
                /// </summary>
                public bool HasComment( string match )
                {
                    if ( !string.IsNullOrEmpty( match ) )
                        if ( !string.IsNullOrEmpty( brief ) ) return this.brief.StartsWith( match );
                    return false;
                }
                #endregion Methods
                #endregion Props



                /// <summary>
                /// Refreshes the chosen report's event list before returning it. Returns null when
                /// that report is not set, as with the simulated report before SetSimulatedReport
                /// is called.
                /// </summary>
                public AnalysisReportGroup GetReport( bool simulated, bool filter )
                {
                    AnalysisReportGroup rpt = simulated ? this.rptSimulated : this.rptDevice;
                    if ( rpt != null ) rpt.RefreshEventList( );

                    return rpt;
                }



                /// <summary>
                /// Grows the range first, then lets every trace fold in the new tail. The order
                /// matters because Trace.Add works out where the tail starts from the updated
                /// count. AddBlackboxRecord passes 1 per record.
                /// </summary>
                public void AddSample( int traceIndex, int sampleCount )
                {
                    // Update count
                    this.countOfADCRecords += sampleCount;

                    // Update trace min/max's.
                    for ( int ic = 0; ic < this.traces.Count; ic++ ) this.traces[ ic ].Add( sampleCount );
                }



                /// <summary>
                /// Only the ordinal changes; samples and reports stay. _insertNew calls this when
                /// it shifts cycles.
                /// </summary>
                public void MoveTo( int idx )
                {
                    this.ordinal = idx;
                }

                public TracePen GetPen( int traceIndex )
                {
                    return this.chart.Recorder.pens[ traceIndex ];
                }


                /// <summary>
                /// Re-anchors the cycle at the current end of adcRecords with no samples. Earlier
                /// samples stay in the list but no longer belong to this cycle. Min/max are not
                /// recomputed here.
                /// </summary>
                public void Reset()
                {
                    this.indexOfFirstADCRecord = this.chart.recorder.adcRecords.Count;
                    this.countOfADCRecords = 0;
                }


                /// <summary>
                /// New live cycle: the start time is now, converted through DTTimestamp, and the
                /// range starts at the current end of adcRecords.
                /// </summary>
                public Cycle( Chart pChart, int idx )
                {
                    this._init( pChart, idx );

                    this.rptDevice = new AnalysisReportGroup( pChart.recorder.iObj );
                    this.rptDevice.Results.SetStartTime( DTTimestamp.ConvertToTimestamp( DateTime.Now ) );

                    this.indexOfFirstADCRecord = pChart.recorder.adcRecords.Count;
                }

                /// <summary>
                /// Loading constructor: the device report is created before Read so that Read can
                /// fill it.
                /// </summary>
                public Cycle( Chart pChart, int idx, Stream stream )
                {
                    this._init( pChart, idx );

                    this.rptDevice = new AnalysisReportGroup( pChart.recorder.iObj );

                    this.Read( stream );
                }

                public Cycle( Chart pChart, int idx, StripChartI.Cycle cycle )
                {
                    this._init( pChart, idx );

                    this.Translate( cycle );
                }



                #region I/O
                /// <summary>
                /// Creates one Trace per analysis trace of the application; pens must already exist
                /// for each index.
                /// </summary>
                private void _init( Chart pISec, int idx )
                {
                    this.chart = pISec;
                    this.ordinal = idx;

                    for ( int ic = 0; ic < pISec.Recorder.IApp.AnalysisTraceCount; ic++ ) this.traces.Add( new Trace( this, ic ) );
                }


                /// <summary>
                /// Reads one cycle record written by Write: the header (type and end offset), the
                /// chart ordinal, the range start and count, the flag byte, the brief and the
                /// device report. Afterwards it seeks to the end offset, so any extra bytes in the
                /// record are skipped.
                /// </summary>
                public void Read( Stream stream )
                {
                    int fType = Serialization.ReadInt32( stream );
                    long fPos = Serialization.ReadInt32( stream );

                    // Holds the chart ordinal that Write puts in this position. It is read only to
                    // keep the layout in step.
                    int itemCount = Serialization.ReadInt32( stream );

                    this.indexOfFirstADCRecord = Serialization.ReadInt32( stream );
                    this.countOfADCRecords = Serialization.ReadInt32( stream );

                    this.flags = Serialization.ReadByte( stream );

                    this.brief = MultiChannelChartRecorderX.Chart._readString( stream );

                    this.rptDevice.Read( stream );

                    // Min/max are rebuilt from the shared records, so the ADC records must already
                    // be loaded; _write places the FTAdcRecords section before the cycles.
                    for ( int ic = 0; ic < this.traces.Count; ic++ ) this.traces[ ic ].Align();

                    stream.Seek( fPos, SeekOrigin.Begin );

                    // A loaded cycle with the initialized, calibration, event and results bits set
                    // is marked as ended, which makes FlagCompleted true.
                    if ( this.FlagInitialized &&
                       this.FlagCalibrationTable &&
                       this.FlagEventTable &&
                       this.FlagResults )
                        this.FlagHasEnded = true;
                }



                /// <summary>
                /// Each cycle is its own FTCycle-typed record. A header is reserved first and
                /// filled with the end offset once the body is written, and Read depends on that
                /// end offset.
                /// </summary>
                public void Write( Stream stream )
                {
                    long fPos = MultiChannelChartRecorderX._createTypeInfoSpace( stream );

                    Serialization.Write( this.chart.ordinal, stream );

                    Serialization.Write( this.indexOfFirstADCRecord, stream );
                    Serialization.Write( this.countOfADCRecords, stream );

                    Serialization.Write( this.flags, stream );

                    MultiChannelChartRecorderX.Chart._write( this.brief, stream );

                    this.rptDevice.Write( stream );

                    MultiChannelChartRecorderX._setTypeInfo( stream, fPos, FTCycle );
                }



                /// <summary>
                /// Copies the five flags, the brief and the device report from a StripChartI cycle
                /// and clears any simulated report. Any other object type is ignored. The range
                /// fields keep their initial -1.
                /// </summary>
                public void Translate( object obj )
                {
                    if ( obj is StripChartI.Cycle )
                    {
                        StripChartI.Cycle cycle = obj as StripChartI.Cycle;

                        this.FlagInitialized = cycle.FlagInitialized;
                        this.FlagCalibrationTable = cycle.FlagCalibrationTable;
                        this.FlagEventTable = cycle.FlagEventTable;
                        this.FlagHasEnded = cycle.FlagHasEnded;
                        this.FlagResults = cycle.FlagResults;

                        this.brief = cycle.Brief;

                        this.rptDevice = cycle.DeviceReport;
                        this.rptSimulated = null;

                        if ( rptDevice != null ) rptDevice.RefreshEventList( );
                    }
                }



                public override string ToString()
                {
                    return this.chart.ToString( this.ordinal );
                }

                private static bool _get( byte flags, int flagIndex )
                {
                    return Miscellaneous.GetBitState( flags, flagIndex );
                }

                /// <summary>
                /// Returns the updated byte, which the property setters store back in flags.
                /// </summary>
                private static byte _set( byte flags, int flagIndex, bool state )
                {
                    Miscellaneous.SetBitState( state, flagIndex, flags, out flags ); return flags;
                }
                #endregion I/O



                /// <summary>
                /// Sets the range explicitly and rebuilds each trace's min/max over it;
                /// Chart.AlignSamples forwards here.
                /// </summary>
                internal void AlignSamples( int first, int count )
                {
                    this.indexOfFirstADCRecord = first;
                    this.countOfADCRecords = count;

                    for ( int ic = 0; ic < this.traces.Count; ic++ )
                    {
                        // Aligns with above
                        this.traces[ ic ].Align();
                    }
                }
            }
            #endregion Cycle
        }
        #endregion Chart



        #region ColorManager
        /// <summary>
        /// Static palette shared by every recorder instance in the process. Constructing a recorder
        /// resets the cursor so that its pens start at the first color.
        /// </summary>
        private sealed class ColorManager
        {
            private static List<Color> baseColors = new List<Color> { Color.LightBlue, Color.Yellow, Color.LightGreen,
                   Color.Red, Color.Wheat, Color.Silver, Color.Tan
            };

            private static int colorIndex = 0;


            public static void ResetColorIndex()
            {
                colorIndex = 0;
            }

            public static int CurrentColorIndex
            {
                get { return colorIndex; }
                // Out-of-range values are ignored.
                set { if ( value >= 0 && value < baseColors.Count ) colorIndex = value; }
            }

            /// <summary>
            /// Returns -1 when the color is not in the palette. Color.Equals compares more than the
            /// ARGB value, so a color built with FromArgb does not equal the named color with the
            /// same value.
            /// </summary>
            public static int GetColorIndex( Color c )
            {
                for ( int ic = 0; ic < baseColors.Count; ic++ )
                    if ( baseColors[ ic ].Equals( c ) ) return ic;
                return -1;
            }

            /// <summary>
            /// Hands out colors in order and wraps around: with the seven default colors, the
            /// eighth call returns LightBlue again. If Load has emptied the palette, White is
            /// returned.
            /// </summary>
            public static Color GetNextColor()
            {
                if ( colorIndex >= baseColors.Count ) colorIndex = 0;

                return colorIndex < baseColors.Count ? baseColors[ colorIndex++ ] : Color.White;
            }

            public static Color GetCurrentColor()
            {
                return colorIndex < baseColors.Count ? baseColors[ colorIndex ] : Color.White;
            }

            public static Color GetColor( int index )
            {
                return index >= 0 && index < baseColors.Count ? baseColors[ index ] : Color.White;
            }


            /// <summary>
            /// Replaces the whole palette with count ARGB ints. The cursor is not reset;
            /// GetNextColor wraps it if it is now past the end.
            /// </summary>
            public static void Load( BinaryReader stream )
            {
                int count = stream.ReadInt32();
                baseColors.Clear();

                for ( int ic = 0; ic < count; ic++ ) baseColors.Add( Color.FromArgb( stream.ReadInt32() ) );
            }

            public static void Save( BinaryWriter stream )
            {
                stream.Write( baseColors.Count );
                for ( int ic = 0; ic < baseColors.Count; ic++ ) stream.Write( baseColors[ ic ].ToArgb() );
            }
        }
        
        /// <summary>
        /// Signature written as the first 16 bytes of every file; _read loads nothing unless it
        /// matches.
        /// </summary>
        private static Guid fileID = new Guid("48AB8132-9E09-4E79-9612-EDF0C481D574");
        #endregion ColorManager



        #region Members
        private string filePath;
        private bool isNewFile;

        /// <summary>
        /// Every sample of every chart, in arrival order; cycles refer to it only by start index
        /// and count.
        /// </summary>
        private List<ADCRecord> adcRecords = new List<ADCRecord>();
        private List<Chart> charts = new List<Chart>();
        private List<TracePen> pens = new List<TracePen>();
        
        private IDeviceApplication iApp;
        private IDeviceObject iObj;

        /// <summary>
        /// Scratch record refilled by AddBlackboxRecord and _read. List.Add stores a copy because
        /// ADCRecord is a struct.
        /// </summary>
        private ADCRecord adcRec;
        #endregion Members



        public string FileName { get { return Path.GetFileNameWithoutExtension( this.filePath ); } }
        public string FilePath { get { return this.filePath; } }
        public bool IsNewFile { get { return this.isNewFile; } }


        #region Settings 
        // [0] is 'Points-Only', [1] is 'Filtered'.
        private bool[] settings = new bool[ 2 ];
        
        public const byte IORecFlag_C0_Start = 0x01;
        public const byte IORecFlag_C0_Stop = 0x02;
        public const byte IORecFlag_C1_Start = 0x04;
        public const byte IORecFlag_C1_Stop = 0x08;

        public bool IsPointsOnly
        {
            get { return this.settings[ 0 ]; }
            set { this.settings[ 0 ] = value; }
        }

        public bool IsFiltered
        {
            get { return this.settings[ 1 ]; }
            set { this.settings[ 1 ] = value; }
        }
        #endregion Settings



        public IDeviceApplication IApp { get { return this.iApp; } }
        public IDeviceObject IObj { get { return this.iObj; } }

        public TracePen GetPen( int traceIndex ) { return this.pens[ traceIndex ]; }
        public int PenCount { get { return this.pens.Count; } }

        public Chart this[ int channelIndex ] { get { return channelIndex >= 0 && channelIndex < this.charts.Count ? this.charts[ channelIndex ] : null; } }
        public int ChannelCount { get { return this.charts.Count; } }


        /// <summary>
        /// Combines a timestamp and a fraction into one comparable value, ts * 15 + frac % 15. It
        /// uses ulong so the multiplication cannot overflow. Example: ts 2 and frac 17 give 30 + 2
        /// = 32.
        /// </summary>
        private static ulong _createCompareTime( uint ts, byte frac )
        {
            ulong value = ts;
            value *= 15;
            value += (ulong)( frac % 15 );
            return value;
        }


        /// <summary>
        /// Does nothing without a path. The file is opened with OpenOrCreate, and _write truncates
        /// it before writing.
        /// </summary>
        public void Save()
        {
            if ( !string.IsNullOrEmpty( this.filePath ) )
            {
                using ( BinaryWriter writer = new BinaryWriter( new FileStream( this.filePath, FileMode.OpenOrCreate ) ) )
                {
                    this._write( writer );
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Changes the recorder's path before saving, so later Save calls write to the new file.
        /// </summary>
        public bool SaveAs( string fName )
        {
            if ( !string.IsNullOrEmpty( fName ) )
            {
                this.filePath = fName;
                this.Save();

                return true;
            }

            return false;
        }



        /// <summary>
        /// Each record grows every chart's live cycle by one, so all charts share the same sample
        /// stream.
        /// </summary>
        public void AddBlackboxRecord( IADCRecord bbRec )
        {
            ADCRecord.Parse( ref this.adcRec, bbRec );
            this.adcRecords.Add( this.adcRec ); // Logs blackbox records, but coupled to cycles now.

            // Increase cycle index count only.
            for ( int ic = 0; ic < this.charts.Count; ic++ ) this.charts[ ic ].LiveCycle.AddSample( 0, 1 );
        }

        public Chart.Cycle GetLiveCycle( int channelIndex )
        {
            if ( channelIndex >= 0 && channelIndex < charts.Count )
            {
                Chart channel = charts[ channelIndex ];
                return channel.LiveCycle;
            }

            return null;
        }


        public int GetADCIndexCode( int sampleIndex )
        {
            if ( sampleIndex >= 0 && sampleIndex < this.adcRecords.Count ) return this.adcRecords[ sampleIndex ].ADCIndex;
            return -1;
        }

        public int SampleCount { get { return this.adcRecords.Count; } }
        /// <summary>
        /// Returns the list itself. Adding or removing entries shifts the ranges that cycles refer
        /// to by index.
        /// </summary>
        public List<ADCRecord> Records { get { return this.adcRecords; } }



        #region Constructors
        /// <summary>
        /// Loads the file when fName names an existing file, replacing pIApp with the application
        /// stored in it. Otherwise it starts a new recording with one pen per analysis trace and
        /// one chart holding one live cycle. Settings default to points-only off and filtered on; a
        /// loaded FTSettings section overrides them.
        /// </summary>
        public MultiChannelChartRecorderX( string fName, IDeviceApplication pIApp, OnLoaderInit callback1, OnLoaderUpdate callback2 )
        {
            this.filePath = fName;
            this.settings[ 0 ] = false;
            this.settings[ 1 ] = true;

            // The palette cursor is static, so it is reset here to give this recorder's pens the
            // colors from the start.
            ColorManager.ResetColorIndex();

            this.iApp = pIApp;
            this.iObj = this.iApp[ SectionCode.Result_Analysis ];

            if ( !string.IsNullOrEmpty( this.filePath ) && File.Exists( fName ) )
            {
                // Create from disk
                using ( BinaryReader reader = new BinaryReader( new FileStream( this.filePath, FileMode.Open ) ) )
                {
                    this._read( reader, callback1, callback2 );
                    reader.Close();
                }

                this.isNewFile = false;
            }
            else
            {
                // Pens are created before the chart because each Cycle builds Traces that read
                // them.
                for ( int it = 0; it < this.iApp.AnalysisTraceCount; it++ ) this.pens.Add( new TracePen( this.iApp, it, ColorManager.GetNextColor(), true ) );

                // Cycles handle adc records now.
                Chart channel = new Chart( this, 0 );
                channel.NewCycle();
                this.charts.Add( channel );

                this.isNewFile = true;
            }
        }
        #endregion Constructors



        #region Load/Save
        /// <summary>
        /// Reserves a section header as two zero ints and returns where it starts, so _setTypeInfo
        /// can fill it in later.
        /// </summary>
        static long _createTypeInfoSpace( Stream stream )
        {
            long pos = stream.Position;
            Serialization.Write( 0, stream );
            Serialization.Write( 0, stream );
            return pos;
        }

        /// <summary>
        /// Goes back to a reserved header and writes the section type and the current position as
        /// the section's end offset, then returns to the end. Offsets are stored as int, so
        /// positions must fit in int range.
        /// </summary>
        static void _setTypeInfo( Stream stream, long pos, int ft )
        {
            long ePos = stream.Position;
            stream.Seek( pos, SeekOrigin.Begin );
            Serialization.Write( ft, stream );
            Serialization.Write( (int)ePos, stream );
            stream.Seek( ePos, SeekOrigin.Begin );
        }

        /// <summary>
        /// Appends zero bytes until the stream reaches pos, giving a section a fixed minimum size.
        /// A section already past pos is left as it is.
        /// </summary>
        static void _addPadding( Stream stream, long pos )
        {
            while ( stream.Length < pos ) stream.WriteByte( 0 );
        }


        #region Methods
        /// <summary>
        /// Checks the signature, then requires an FTApplication section followed by an FTDeviceInfo
        /// section. The remaining sections are read in any order and handled by type. If the
        /// signature does not match, the recorder ends up with no samples, charts or pens. After
        /// each section the reader seeks to the header's end offset, which skips unknown types and
        /// padding.
        /// </summary>
        private void _read( BinaryReader stream, MultiChannelChartRecorderX.OnLoaderInit callback1, MultiChannelChartRecorderX.OnLoaderUpdate callback2 )
        {
            // clear memory
            this.adcRecords.Clear();
            this.charts.Clear();

            List<GapTrack> gapTrack = new List<GapTrack>();

            Guid fileId = new Guid( Serialization.ReadBytes(stream.BaseStream, 16) );

            if ( fileId.Equals( fileID ) )
            {
                int fType = Serialization.ReadInt32( stream.BaseStream );
                long fPos = Serialization.ReadInt32( stream.BaseStream );
                if ( fType != FTApplication ) throw new Exception( "File Format corrupted on Chart file load" );

                if ( callback2 != null ) callback2( "Application", -1 );
                // The application comes from the file, replacing the one passed to the
                // constructor. Pens are built from it so that later cycle sections can create
                // traces.
                this.iApp = ApplicationSerialization.DeviceFromStream( stream.BaseStream );
                this.iObj = this.iApp[ SectionCode.Result_Analysis ];
                for ( int it = 0; it < this.iApp.AnalysisTraceCount; it++ ) this.pens.Add( new TracePen( this.iApp, it, ColorManager.GetNextColor(), true ) );
                
                // Get to cycle space again.
                stream.BaseStream.Seek( fPos, SeekOrigin.Begin );

                // Get next header
                fType = Serialization.ReadInt32( stream.BaseStream );
                fPos = Serialization.ReadInt32( stream.BaseStream );
                if ( fType != FTDeviceInfo ) throw new Exception( "File Format corrupted on Chart file load" );

                this.iApp.CustomerData.Read( stream.BaseStream );

                // Get to cycle space again.
                stream.BaseStream.Seek( fPos, SeekOrigin.Begin );
                
                // The section loop runs between BeginAppUpdate and EndAppUpdate on the loaded
                // application.
                this.iApp.BeginAppUpdate();

                while ( stream.BaseStream.Position < stream.BaseStream.Length )
                {
                    // Get next header
                    int ft = Serialization.ReadInt32( stream.BaseStream );
                    fPos = Serialization.ReadInt32( stream.BaseStream );

                    switch ( ft )
                    {
                        case FTAdcRecords:
                            // Read ADC Records
                            int adcCount = Serialization.ReadInt32( stream.BaseStream );

                            if ( callback2 != null ) callback2( string.Format( "{0} sample records", adcCount ), -1 );

                            byte expectedADCIndex = 0;

                            // Copy to memory stream, parse as normal, dispose of ms
                            // to speed up performance.

                            long rem = fPos - stream.BaseStream.Position;
                            // The records are read in one block, from the bytes between here and
                            // the section end, and parsed from a MemoryStream. A negative size or
                            // an end offset past the file length throws.
                            if ( rem < 0 || fPos > stream.BaseStream.Length ) throw new Exception( "File Format corrupted on Chart file load" );
                            byte[] mem = new byte[ rem ];
                            stream.BaseStream.Read( mem, 0, mem.Length );

                            MemoryStream adc = new MemoryStream( mem );

                            for ( int ir = 0; ir < adcCount; ir++ )
                            {
                                MultiChannelChartRecorderX.ADCRecord.Read( ref this.adcRec, adc );

                                this.adcRecords.Add( this.adcRec );

                                // Get adcIndex and add locations to this -- use distance from last.
                                if ( ir == 0 ) expectedADCIndex = this.adcRec.ADCIndex;
                                else
                                {
                                    // ADCIndex is expected to count from 0 to 15 and wrap; any
                                    // other value adds a gap entry and becomes the new expected
                                    // value. Example: indexes 14, 15, 0, 3 expect 1 at record 3,
                                    // so GapTrack(3, 3, 1, 3) is added and 4 is expected next.
                                    expectedADCIndex++;
                                    if ( expectedADCIndex > 15 ) expectedADCIndex = 0;
                                    if ( this.adcRec.ADCIndex != expectedADCIndex )
                                    {
                                        int gCount = ir;
                                        // The distance is measured from record 0 for the first gap
                                        // and from the previous gap after that.
                                        if ( gapTrack.Count > 0 ) gCount = ir - gapTrack[ gapTrack.Count - 1 ].SampleIndex;
                                        gapTrack.Add( new GapTrack( ir, gCount, expectedADCIndex, this.adcRec.ADCIndex ) );
                                        expectedADCIndex = this.adcRec.ADCIndex;
                                    }
                                }
                            }
                            break;

                        case FTCycle:
                            // Cycles
                            int chNum = Serialization.ReadInt32( stream.BaseStream );
                            int cycleCount = Serialization.ReadInt32( stream.BaseStream );

                            // Create as many needed...
                            while ( this.charts.Count < chNum ) this.charts.Add( new Chart( this, this.charts.Count ) );

                            // Empty placeholder charts fill the lower ordinals so the loaded chart
                            // lands at index chNum. Example: with no charts and chNum 2, charts 0
                            // and 1 are created empty first.
                            if ( callback1 != null ) callback1( cycleCount );
                            this.charts.Add( new Chart( this, chNum, cycleCount, stream.BaseStream, callback2 ) );
                            break;

                        case FTSettings:
                            // Settings
                            int sCount = Serialization.ReadInt32( stream.BaseStream );
                            // Values beyond the settings array are read and discarded.
                            for ( int ip = 0; ip < sCount; ip++ )
                            {
                                bool value = Serialization.ReadBoolean( stream.BaseStream );
                                
                                if ( ip < this.settings.Length ) this.settings[ ip ] = value;
                            }
                            break;

                        case FTTraceColors:
                            // Trace colors
                            sCount = Serialization.ReadInt32( stream.BaseStream );
                            for ( int ip = 0; ip < sCount; ip++ )
                            {
                                int color = Serialization.ReadInt32( stream.BaseStream );
                                // Colors and enables beyond the pen count are ignored, and Enabled
                                // stays false for pens that cannot be used.
                                if ( ip < this.pens.Count ) this.pens[ ip ].UserColor = Color.FromArgb( color );
                            }
                            break;

                        case FTTraceEnables:
                            // Trace Enables
                            sCount = Serialization.ReadInt32( stream.BaseStream );
                            for ( int ip = 0; ip < sCount; ip++ )
                            {
                                bool value = Serialization.ReadBoolean( stream.BaseStream );
                                if ( ip < this.pens.Count ) this.pens[ ip ].Enabled = value;
                            }
                            break;
                    }

                    // In case the client does a partial read.
                    stream.BaseStream.Seek( fPos, SeekOrigin.Begin );
                }

                this.iApp.EndAppUpdate();
            }
        }

        /// <summary>
        /// Rewrites the whole file: signature, application, customer data, settings, ADC records,
        /// cycles, trace colors and trace enables, each under a reserved header completed by
        /// _setTypeInfo. The order matters: _read requires the application section and then the
        /// device info section, and Cycle.Read needs the ADC records loaded first.
        /// </summary>
        private void _write( BinaryWriter stream )
        {
            // Truncates first, because Save opens with OpenOrCreate. Without this, a shorter save
            // would leave old bytes after the last section, and _read would try to parse them.
            stream.BaseStream.SetLength( 0 );

            stream.Write( fileID.ToByteArray() );

            long pos = _createTypeInfoSpace( stream.BaseStream );
            ApplicationSerialization.DeviceToStream( stream.BaseStream, this.iApp );
            this.iApp.BeginAppUpdate();
            // Pads the application section out to absolute offset 131072, so the next section
            // starts at or beyond that offset.
            _addPadding( stream.BaseStream, 131072 ); // 2^17 == 131,072  -130kB
            _setTypeInfo( stream.BaseStream, pos, FTApplication );

            pos = _createTypeInfoSpace( stream.BaseStream );
            this.iApp.CustomerData.Write( stream.BaseStream ); // Must write the header first (if not before) in order to use this properly.
            // The customer data section is padded out to absolute offset 141072.
            _addPadding( stream.BaseStream, 131072 + 10000 );
            _setTypeInfo( stream.BaseStream, pos, FTDeviceInfo );

            // Settings
            pos = _createTypeInfoSpace( stream.BaseStream );
            Serialization.Write( settings.Length, stream.BaseStream );
            for ( int ip = 0; ip < this.settings.Length; ip++ ) Serialization.Write( this.settings[ ip ], stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTSettings );

            // ADC Records
            pos = _createTypeInfoSpace( stream.BaseStream );
            Serialization.Write( this.adcRecords.Count, stream.BaseStream );
            
            for ( int ip = 0; ip < this.adcRecords.Count; ip++ ) MultiChannelChartRecorderX.ADCRecord.Write( this.adcRecords[ ip ], stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTAdcRecords );

            // Cycles
            pos = _createTypeInfoSpace( stream.BaseStream );

            // Writes every chart inside this one FTCycle section: for each chart its ordinal and
            // cycle count, then each cycle as its own record with a header.
            foreach ( Chart ch in this.charts )
            {
                Serialization.Write( ch.Ordinal, stream.BaseStream );
                Serialization.Write( ch.CycleCount, stream.BaseStream );

                for ( int ic = 0; ic < ch.CycleCount; ic++ ) ch[ ic ].Write( stream.BaseStream );
            }
            
            _setTypeInfo( stream.BaseStream, pos, FTCycle );

            // Trace colors
            pos = _createTypeInfoSpace( stream.BaseStream );
            Serialization.Write( this.pens.Count, stream.BaseStream );
            for ( int ip = 0; ip < this.pens.Count; ip++ ) Serialization.Write( this.pens[ ip ].UserColor.ToArgb(), stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTTraceColors );

            // Trace Enables
            pos = _createTypeInfoSpace( stream.BaseStream );
            Serialization.Write( this.pens.Count, stream.BaseStream );
            for ( int ip = 0; ip < this.pens.Count; ip++ ) Serialization.Write( this.pens[ ip ].Enabled, stream.BaseStream );
            _setTypeInfo( stream.BaseStream, pos, FTTraceEnables );

            this.iApp.CancelAppUpdate();
        }
        #endregion Methods
        #endregion Load/Save
    }
}
