/*
 * Decodes a device's core results record into typed, read-only views for display. AnalysisStats
 * unpacks one analysis's runtime record: tick counters, machine state, run counts packed into one
 * byte, a flag byte, and stream and purge identifiers. CoreResults is the section that holds two
 * of those records alongside the clock, discrete I/O and alarm bits, I/O result arrays, poll
 * statistics and tape statistics. Its single-analyzer properties forward to analysis1. XRef
 * refreshes the tape channel names and the poll-derived blob children, and GetActiveChildren and
 * TapeStats.Visible then read that state to build the displayed child list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.DataAnnotations;


#pragma warning disable 1591

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        /// <summary>
        /// Runtime snapshot of one analysis. CoreResults holds two of these, and its text helpers
        /// cast an IAnalysisRuntime back to this type to reach the fields.
        /// </summary>
        internal class AnalysisStats : DeviceObject, IAnalysisRuntime
        {
            /// <summary>
            /// Declared new so that it hides the Sz inherited from DeviceObject.
            /// </summary>
            internal new const int Sz = 12;
            // machine state value... remember $00 state is actually IDLE!!!
            private const Byte STATEFLAG_REF = 1;
            private const Byte STATEFLAG_CAL = 2;
            private const Byte STATEFLAG_ZERO = 4;
            private const Byte STATEFLAG_PREPURGE = 8;
            private const Byte STATEFLAG_POSTPURGE = 16;
            private const Byte STATEFLAG_BADSAMPLEGAS = 32;
            /// <summary>
            /// Bit 7 of stateFlags, the only bit that Halted reads.
            /// </summary>
            private const Byte STATEFLAG_HALT = 128;

            /// <summary>
            /// Also exposed through Elapsed, which carries the same ObjectID attribute.
            /// </summary>
            [ObjectID(249)]
            private DTAnalysisTicks15 elapsedTicks;
            [ObjectID(49)]
            private DTAnalysisTicks15 totalTicks;
            [ObjectID(50)]
            private DTByte machineState;
            private DTByte stateFlags;
            /// <summary>
            /// Packs two 4-bit counts: the high nibble is the target run count and the low nibble
            /// is the current run count.
            /// </summary>
            private DTByte runData;
            /// <summary>
            /// Index into the analyses array used by AnalysisNameText, and into analysisCmds by
            /// CurrentStreamEventType.
            /// </summary>
            private DTByte analysisID;
            [ObjectID(51)]
            private DTByte streamID;
            [ObjectID(56)]
            private DTByte streamPurgeID;
            [ObjectID(57)]
            private DTAnalysisTicks15 streamPurgeTicks;

            #region IAnalysisRuntime Members

            [ObjectID(249)]
            public DTAnalysisTicks15 Elapsed {  get { return elapsedTicks; } }
            public DTAnalysisTicks15 Cycle { get { return totalTicks; } }
            public Byte PurgingStream { get { return streamPurgeID.Value; } }
            public UInt16 PurgeTicksRemaining { get { return streamPurgeTicks.Value; } }
            public Byte MachineState { get { return machineState.Value; } }
            public Byte AnalysisID { get { return analysisID.Value; } }
            public Byte StreamID { get { return streamID.Value; } }
            /// <summary>
            /// High nibble of runData; for a runData of 0x52 (82), 82 &gt;&gt; 4 gives a target of
            /// 5.
            /// </summary>
            public Byte TargetRunCount { get { return (Byte)(runData.Value >> 4 ); } }
            /// <summary>
            /// Low nibble of runData; for the same 0x52, 82 &amp; 15 gives a current count of 2.
            /// </summary>
            public Byte CurrentRunCount { get { return (Byte)(runData.Value & 15); } }
            public Boolean Halted { get { return (stateFlags.Value & STATEFLAG_HALT) != 0; } }
            public edbProductStreamType Mode
            {
                get
                {
                    // The bits are tested in a fixed order of CAL, then REF, then ZERO, so when
                    // several are set the earliest one wins; flags of 3 (REF and CAL) give
                    // Calibration, and flags with none of the three bits give Process.
                    if( (stateFlags.Value & STATEFLAG_CAL) != 0 )
                        return edbProductStreamType.Calibration;
                    else if( (stateFlags.Value & STATEFLAG_REF) != 0 )
                        return edbProductStreamType.Reference;
                    else if( ( stateFlags.Value & STATEFLAG_ZERO ) != 0 )
                        return edbProductStreamType.Baseline;
                    else
                        return edbProductStreamType.Process;
                }
            }

            #endregion

            #region ctors

            /// <summary>
            /// Both constructors only pass through to DeviceObject; the first takes a parent
            /// object, the second a parent section.
            /// </summary>
            public AnalysisStats(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
            public AnalysisStats(IDeviceSection pISec, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pISec, objId, ofs, idx, fi) { }

            #endregion
        }

        /// <summary>
        /// Results section registered under SectionCode.Results_Core_System with the ObjectID
        /// below. Its fields are the device values, and the properties adapt them to ICoreResultsE.
        /// </summary>
        private class CoreResults : DeviceSection, ICoreResultsE
        {
            /// <summary>
            /// Hides the base ObjectID and is the ID passed to the base constructor.
            /// </summary>
            public new const int ObjectID = 236;

            #region Fields

            /// <summary>
            /// First analysis record, and the one that every legacy single-analyzer property
            /// forwards to.
            /// </summary>
            [ObjectID(579)]
            private AnalysisStats analysis1;
            /// <summary>
            /// Second analysis record, reached only through AnalysisRuntime2, GetStreamState and
            /// the per-analysis text helpers.
            /// </summary>
            [ObjectID(580)]
            private AnalysisStats analysis2;
            [ObjectID(62)]
            private DTTimestamp timestamp;
            [ObjectID(710)]
            private DTByte second;
            [ObjectID(706)]
            private DTByte minute;
            [ObjectID(705)]
            private DTByte hour;
            private DTByte dayOfWeek;
            [ObjectID(703)]
            private DTByte dayOfMonth;
            [ObjectID(702)]
            private DTByte month;
            [ObjectID(704)]
            private DTByte year;
            private DTByte spare;
            /// <summary>
            /// 32 input bits, cross-referenced to the discrete input setup so each bit can be
            /// matched to a configured input.
            /// </summary>
            [ObjectID(66)]
            [CrossReference(SectionCode.Setup_Discrete_Input)]
            private DTBits<UInt32> discreteInputs;
            /// <summary>
            /// 64 output bits; Dos returns only the low 32, while DosExtented returns all 64.
            /// </summary>
            [ObjectID(67)]
            [CrossReference(SectionCode.Setup_Discrete_Output)]
            private DTBits<UInt64> discreteOutputs;
            /// <summary>
            /// Latched alarm bits; like alarmFlags, they are cross-referenced to the alarm setup.
            /// </summary>
            [ObjectID(68)]
            [CrossReference(SectionCode.Setup_Alarms)]
            private DTBits<UInt32> latchFlags;
            [ObjectID(69)]
            [CrossReference(SectionCode.Setup_Alarms)]
            private DTBits<UInt32> alarmFlags;
            // Event flags
            private DTUInt32 eventFlags;
            /// <summary>
            /// A single raw value tagged with two object IDs, one per temperature unit; BoardTemp
            /// divides it by 256.
            /// </summary>
            [ExtendedField(false,
                71, edbDataTypeCode.BoardTempF,
                72, edbDataTypeCode.BoardTempC)] // F, C
            private DTInt16 boardTemp;
            /// <summary>
            /// Ten one-byte queue slots, each decoded by DTStreamQueueItem.
            /// </summary>
            [DeviceArray(typeof(DTStreamQueueItem),
                 10, false, false, false)]
            private DTArray<IStreamQueueItem> analysisQueue; // array of indexes to streams to process
            /// <summary>
            /// Contains a list of all currently queued commands
            ///  Each command is executed from a queue by the specific Analysis
            ///  This list we can use to determine where in the queue
            ///   any pending command and streamID are...
            /// </summary>
            [FieldSize(1, 10)]
            private DTBytes analysisCmds;
            /// <summary>
            /// Each I/O array is cross-referenced to its setup section, and its items take their
            /// names from that section through _getIOName.
            /// </summary>
            [ObjectID(75)]
            [DeviceArray(typeof(ResultAI), MAX_ANALOG_INPUT, false, false, false)]
            [CrossReference(SectionCode.Setup_Analog_Input)]
            private DTArray<IIOResult> analogInputs;
            [ObjectID(76)]
            [DeviceArray(typeof(ResultAO), MAX_ANALOG_OUTPUT, false, false, false)]
            [CrossReference(SectionCode.Setup_Analog_Output)]
            private DTArray<IIOResult> analogOutputs;
            [ObjectID(77)]
            [DeviceArray(typeof(ResultFI), MAX_FREQUENCY_INPUT, false, false, false)]
            [CrossReference(SectionCode.Setup_Frequency_Input)]
            private DTArray<IIOResult> frequencyInputs;
            [ObjectID(78)]
            [DeviceArray(typeof(ResultFO), MAX_FREQUENCY_OUTPUT, false, false, false)]
            [CrossReference(SectionCode.Setup_Frequency_Output)]
            private DTArray<IIOResult> frequencyOutputs;
            [ObjectID(526)]
            [FieldSize(4, 20)]
            private DTSingles logicDiagrams;
            /// <summary>
            /// The exit timeouts are exposed only as formatted text, through HaltTmout and
            /// BypassTmout.
            /// </summary>
            [ObjectID(329)]
            private DTUInt16 haltExitTmout1Hz;
            [ObjectID(330)]
            private DTUInt16 bypassExitTmout1Hz;
            /// <summary>
            /// One timer per alarm item, exposed whole as AlarmTimers.
            /// </summary>
            [ObjectID(344)]
            [DeviceArray(MAX_ALARM_ITEM, false, false, false)]
            [CrossReference(SectionCode.Setup_Alarms)]
            private DTArray<DTUInt16TimerSeconds> alarmTicks;
            [ObjectID(479)]
            private DTByte bypassStatusFlags;
            /// <summary>
            /// Decoded by HaltCommanded; HaltFlags exposes the raw byte.
            /// </summary>
            [ObjectID(478)]
            private DTByte haltStatusFlags;
            // 426 unauthenticatedLockedOut
            [ObjectID(426)]
            private DTUInt16 lockoutFlags;
            [FieldSize(1, 13)]
            private DTBytes mmQueue;
            /// <summary>
            /// Thirteen poll statistic entries, with no serialized count. Ordinals 0 to 7 belong to
            /// master polls and 8 to 12 to Modbus controls, as MasterPollStatus.ObjectName and
            /// DTMasterPoll index them.
            /// </summary>
            [ObjectID(442)]
            [DeviceArray(typeof(MasterPollStatus), 13, CountSerializationType.None, false, false)]
            private DTArray<IMasterPollStats> pollStats;
            /// <summary>
            /// Raw register area passed to ProtocolCategories.MapRegistersFromPolls in XRef
            /// together with childrenOfTheBlob.
            /// </summary>
            [FieldSize(1, 256)]
            private DTBytes datablob;

            #region Tape Stats

            /// <summary>
            /// Read as an integer but exposed as a float through TapeUsed.
            /// </summary>
            private DTInt32 slope;
            private DTSingle tapeRemaining;
            private DTSingle estimatedTapeLifeDays;
            [ObjectID(646)]
            private DTAnalysisTicks15 tapeTicks15Hz;

            /// <summary>
            /// tape1 and tape2 share one ObjectID; XRef tells them apart by the ChName it gives
            /// each.
            /// </summary>
            [ObjectID(355)]
            private TapeStats tape1;
            [ObjectID(355)]
            private TapeStats tape2;

            #endregion

            /// <summary>
            /// Passed to ProtocolCategories.MapRegistersFromPolls in XRef. GetActiveChildren
            /// appends its contents right after the poll summary, and only when the list is not
            /// empty.
            /// </summary>
            private List<IDeviceObject> childrenOfTheBlob = new List<IDeviceObject>();

            /// <summary>
            /// A static field rather than a const; AccessSize returns it for every record count.
            /// </summary>
            internal static int Sz = 925;

            #endregion

            #region implementation
            // This is only used by tape stats ChNames
            private static String _getIOName(String defName, IDeviceArray array, IDeviceObject me)
            {
                IDeviceObject dataItem = array != null ? array.GetAbsObject(me.Ordinal) as IDeviceObject : null;

                return dataItem != null ? dataItem.ObjectName : String.Format("{0} #{1}", defName, me.Ordinal + 1);
            }
            #endregion

            #region ctor

            /// <summary>
            /// The value 34 passed here is separate from Sz, which AccessSize reports.
            /// </summary>
            public CoreResults(IDeviceApplication pIApp)
                : base(pIApp, ObjectID, SectionCode.Results_Core_System, 34/* sz*/, 0)
            {
            }

            #endregion

            #region ICoreK Members

            /// <summary>
            /// Exposes each analysis record through the IAnalysisRuntime interface; the text
            /// helpers below expect that interface to be backed by an AnalysisStats.
            /// </summary>
            public IAnalysisRuntime AnalysisRuntime1
            {
                get
                {
                    return analysis1;
                }
            }
            public IAnalysisRuntime AnalysisRuntime2
            {
                get
                {
                    return analysis2;
                }
            }

            // In order to keep from rewiring lots and lots of our existing code, need to create a virtual
            // state for the single active analyzer device
            public DTAnalysisTicks15 Elapsed { get { return analysis1.Elapsed; } }
            public DTAnalysisTicks15 TotalTicks { get { return analysis1.Cycle; } }
            public Byte State { get { return analysis1.MachineState; } }
            public Byte CurrentStream { get { return analysis1.StreamID; } }
            /// <summary>
            /// Returns 1 when bit 7 of analysis1's command byte is set, otherwise 0. For AnalysisID
            /// 3 and analysisCmds[3] = 0x85 the result is 1; an AnalysisID of 10 or more skips the
            /// lookup and returns 0.
            /// </summary>
            public Byte CurrentStreamEventType
            {
                get { if( analysis1.AnalysisID < 10 )
                          if( ( analysisCmds[ analysis1.AnalysisID ] & 128 ) != 0 )
                              return 1;

                       return 0; }
            }
            public Byte CurrentStreamRunTotal { get { return analysis1.TargetRunCount; } }
            public Byte CurrentStreamRunCount { get { return analysis1.CurrentRunCount; } }
            /// <summary>
            /// Fixed at zero; no field backs it.
            /// </summary>
            public Byte CurrentCalTbl { get { return 0; } }
            public Byte PurgingStream { get { return analysis1.PurgingStream; } }
            public UInt16 PurgeTimeRemaining { get { return analysis1.PurgeTicksRemaining; } }
            /// <summary>
            /// Reports a commanded halt only when the byte is non-zero and bit 0 is clear. The zero
            /// test is needed because 0 &amp; 1 is 0, so without it a zero byte would report a
            /// halt. Values 0, 1 and 3 give false, while 2 and 6 give true.
            /// </summary>
            public Boolean HaltCommanded
            {
                get
                {
                    Byte haltFlags = haltStatusFlags.Value;
                    if( haltFlags == 0 || ( haltFlags & 1 ) != 0 )
                        return false;

                    return true;
                }
            }
            /// <summary>
            /// These three are fixed at false; the per-analysis halt bit is read through
            /// AnalysisStats.Halted instead.
            /// </summary>
            public Boolean Halted { get { return false; } }
            public Boolean IsCalActive { get { return false; } }
            public Boolean IsPurgingNext{ get { return false; } }
            public UInt32 Timestamp { get { return timestamp.RawValue; } }
            public UInt32 Dis { get { return discreteInputs.Value; } }
            /// <summary>
            /// Masks the 64-bit outputs down to the low 32, so 0x1_0000_0003 gives 3.
            /// </summary>
            public UInt32 Dos { get { return (UInt32)(discreteOutputs.Value & 0xFFFFFFFF); } }
            public UInt32 Latched { get { return latchFlags.Value; } }
            public UInt32 Alarms { get { return alarmFlags.Value; } }
            public UInt32 Events { get { return eventFlags.Value; } }
            /// <summary>
            /// Treats the raw value as having 8 fractional bits, so a raw value of 6400 gives 25.0.
            /// </summary>
            public float BoardTemp { get { return boardTemp.Value / 256f; } }
            public TDeviceArray<IStreamQueueItem> StreamQueue { get { return analysisQueue; } }
            public Byte[] CommandCodes { get { return analysisCmds.ToArray(); } }
            public IIOResult[] AIs { get { return analogInputs.ToArray(); } }
            public IIOResult[] AOs { get { return analogOutputs.ToArray(); } }
            public IIOResult[] FIs { get { return frequencyInputs.ToArray(); } }
            public IIOResult[] FOs { get { return frequencyOutputs.ToArray(); } }
            public DTArray<DTUInt16TimerSeconds> AlarmTimers { get { return alarmTicks; } }

            // method
            public Boolean IsQueued(int streamID)
            {
                for( int i = 0 ; i < analysisQueue.Length ; i++ )
                    if( analysisQueue[ i ].StreamID == streamID )
                        return true;

                return false;
            }
            /// <summary>
            /// The argument is compared against each analysis's StreamID. A matched stream counts
            /// as Purging while purge ticks remain and the machine state is 2 or below (idle,
            /// stream switch or purge, in AnalysisStateDesc terms), and as Running otherwise. With
            /// StreamID 4, 30 purge ticks and state 2 the result is Purging; in state 4 it is
            /// Running.
            /// </summary>
            public edbProductStreamState GetStreamState(int analysisID)
            {
                // Analysis 1 is matched first, so if both analyses report the same stream, analysis
                // 1's state is returned.
                if( analysisID == analysis1.StreamID )
                {
                    if( analysis1.PurgeTicksRemaining > 0 &&
                        analysis1.MachineState <= 2 )
                        return edbProductStreamState.Purging;
                    return edbProductStreamState.Running;
                }
                else if( analysisID == analysis2.StreamID )
                {
                    if( analysis2.PurgeTicksRemaining > 0 &&
                        analysis2.MachineState <= 2 )
                        return edbProductStreamState.Purging;
                    return edbProductStreamState.Running;
                }

                // An unmatched stream is Queued if any queue slot holds it, and otherwise the
                // literal 0 is converted to the enum.
                return IsQueued( analysisID ) ? edbProductStreamState.Queued : 0;
            }

            public Byte BypassFlags { get { return bypassStatusFlags.Value ; } }
            public String BypassTmout { get { return bypassExitTmout1Hz.Text; } }
            public Byte HaltFlags { get { return haltStatusFlags.Value; } }
            public String HaltTmout { get { return haltExitTmout1Hz.Text; } }
            public UInt16 Lockouts { get { return lockoutFlags.Value; } }
            public DTBytes Datablob { get { return datablob; } }
            public UInt64 DosExtented { get { return discreteOutputs.Value; } }

            /// <summary>
            /// Machine states 1 to 5 get their own labels, and every other value keeps "Idle". The
            /// section-wide HaltCommanded then overrides the label: an idle analysis becomes
            /// "Halted", and any other state gets a suffix, so state 2 with halt flags of 2 gives
            /// "Purge (Halt Pending)".
            /// </summary>
            public String AnalysisStateDesc( IAnalysisRuntime pAna )
            {
                AnalysisStats stats = pAna as AnalysisStats;
                String desc = "Idle";
                switch( stats.MachineState )
                {
                case 1 : desc = "Stream Switch"; break;
                case 2 : desc = "Purge"; break;
                case 3 : desc = "Buffering"; break;
                case 4 : desc = "Analysis"; break;
                case 5 : desc = "Finalize"; break;
                }

                if( HaltCommanded )
                {
                    if( stats.MachineState == 0 )
                        desc = "Halted";
                    else
                        desc = String.Format("{0} {1}", desc, "(Halt Pending)");
                }

                return desc;
            }
            /// <summary>
            /// Looks up the analysis configuration by AnalysisID in the section that App[24]
            /// returns. It returns an empty string when there is no entry or the machine state is
            /// 0. While the analysis is purging its own stream, it shows the remaining purge time;
            /// otherwise it shows the run progress, so a runData of 0x31 gives "Name (1 of 3)".
            /// </summary>
            public String AnalysisNameText( IAnalysisRuntime pAna )
            {
                AnalysisStats stats = pAna as AnalysisStats;
                IHybridAnalyses analyses = pAna.App[ 24 ] as IHybridAnalyses;
                IHybridAnalysis ana = analyses.Array[ stats.AnalysisID ];

                if( ana != null && pAna.MachineState > 0 )
                {
                    if( stats.PurgeTicksRemaining > 0 && stats.StreamID == stats.PurgingStream )
                        return String.Format("{0} (-{1})", ana.Name, DTAnalysisTicks15.Format( stats.PurgeTicksRemaining ));
                    else
                        return String.Format("{0} ({1} of {2})", ana.Name, stats.CurrentRunCount, stats.TargetRunCount);
                }

                return String.Empty;
            }
            /// <summary>
            /// An analysis counts as purging only when purge ticks remain and the stream being
            /// purged is its own current stream. This is the same test that AnalysisNameText uses.
            /// </summary>
            public Boolean IsPurging( IAnalysisRuntime pAna )
            {
                AnalysisStats stats = pAna as AnalysisStats;
                return stats.PurgeTicksRemaining > 0 && stats.StreamID == stats.PurgingStream;
            }

            public TDeviceArray<IMasterPollStats> PollStats { get { return pollStats; } }
            public float TapeRemaining { get { return tapeRemaining.Value; } }
            public float DaysLeft { get { return estimatedTapeLifeDays.Value; } }
            public DTAnalysisTicks15 TapeAnalysisTime { get { return tapeTicks15Hz; } }
            public ITapeStats TapeStats1 { get { return tape1; } }
            public ITapeStats TapeStats2 { get { return tape2; } }
            /// <summary>
            /// Converts the integer slope field to float.
            /// </summary>
            public float TapeUsed { get { return slope.Value; } }
            #endregion

            #region DeviceSection overrides

            /// <summary>
            /// Builds the displayed child list from the section's children in order. Poll
            /// statistics (442) become one synthesized DTMasterPoll, added only when at least one
            /// poll or control is configured, followed by any blob children. Logic diagram values
            /// (526) are added one per configured diagram and renamed after it. Every other child
            /// is added when it is non-null and Visible, which is how tape entries without a ChName
            /// are left out.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                List<IDeviceObject> active = new List<IDeviceObject>();

                for( int i = 0 ; i < children.Length ; i++ )
                {
                    switch( children[ i ].ObjectID )
                    {
                    case 442:
                        {
                            IModbusMasterRead reads = App[ SectionCode.Setup_Master_Polls ] as IModbusMasterRead;
                            IModbusMasterWrite writes = App[ SectionCode.Setup_Modbus_Controls ] as IModbusMasterWrite;
                            if( reads.Polls.Count + writes.Controls.Count > 0 )
                                active.Add( new DTMasterPoll( pollStats, reads, writes ) );
                            if( childrenOfTheBlob.Count > 0 )
                                active.AddRange( childrenOfTheBlob );
                        }
                        break;
                    case 526:
                        {
                            LogicDiagrams diagrams = App[ SectionCode.Setup_Logic_Diagrams ] as LogicDiagrams;
                            IDeviceObject[] items = logicDiagrams.GetActiveChildren();
                            // The count of configured diagrams, not the count of items, limits the
                            // loop, so only the values with a matching configured diagram are
                            // listed.
                            for( int k = 0 ; k < diagrams.UIElementDiagrams.Count ; k++ )
                            {
                                ((DTSingle)items[ k ]).SetName( diagrams.UIElementDiagrams[ k ].Name );
                                active.Add( items[ k ] );
                            }
                        }
                        break;
                    default:
                        if( children[ i ] != null && children[ i ].Visible )
                            active.Add( children[ i ] );
                        break;
                    }
                }

                return active.ToArray();
            }

            /// <summary>
            /// The returned size is the same for every recordCount.
            /// </summary>
            public override UInt16 AccessSize(int recordCount)
            {
                return (UInt16)Sz;
            }

            /// <summary>
            /// A null object refreshes everything. Otherwise only the part tied to the changed
            /// object's section is rebuilt: master polls remap the blob registers, and analog
            /// inputs reassign the tape channel names.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls )
                {
                    IModbusMasterRead reads = App[ SectionCode.Setup_Master_Polls ] as IModbusMasterRead;
                    ProtocolCategories.MapRegistersFromPolls( this, reads, childrenOfTheBlob, datablob );
                }

                if( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input )
                {
                    IAnalogIns ais = App[ SectionCode.Setup_Analog_Input ] as IAnalogIns;
                    // Both names are cleared first, so when H2S inputs are removed, the tape
                    // entries lose their names and stop being Visible.
                    tape1.ChName = tape2.ChName = null;
                    for( int i = 0 ; i < ais.AnalogInputs.Count ; i++ )
                    {
                        // The first H2S input names tape1, and every later one overwrites tape2.
                        // H2S inputs at indexes 0, 2 and 5 give tape1 the name of input 0 and
                        // tape2 the name of input 5.
                        if( ais.AnalogInputs[ i ].SensorClass == edbSensorClass.H2S )
                        {
                            if( tape1.ChName == null )
                                tape1.ChName = ais.AnalogInputs[ i ].Name;
                            else
                                tape2.ChName = ais.AnalogInputs[ i ].Name;
                        }
                    }
                }
            }

            #endregion

            #region Nested types

            /// <summary>
            /// One queue slot held as a single byte and read and written as one byte; the Value
            /// setter discards what it is given.
            /// </summary>
            private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
            {
                private Byte value;

                public override string Text
                {
                    get
                    {
                        // Text splits the byte as a 3-bit stream index and an event index made of
                        // the bits above it, so 0x13 (19) gives stream 3 and event 2.
                        Byte streamIdx = (Byte)(value & 7);
                        Byte eventIdx = (Byte)(value >> 3);
                        IProductStream stream = App.GetStream( streamIdx );

                        if( stream == null )
                            return String.Empty;

                        // Event indexes equal to WaitFor.Length or WaitFor.Length + 1 both show as
                        // manual. With two wait-for entries, indexes 2 and 3 give "[Ev:Manual]",
                        // while 0 and 1 give the event type name.
                        if( eventIdx == stream.WaitFor.Length + 1 )
                            return String.Format("{0} [Ev:Manual]", stream.Name);
                        else if( eventIdx == stream.WaitFor.Length )
                            return String.Format("{0} [Ev:Manual]", stream.Name);

                        return String.Format("{0} [Ev:{1}]", stream.Name, App.GetEventType( stream.WaitFor[ eventIdx ].EventIndex ));
                    }
                }
                public object Value
                {
                    get { return value; }
                    set { }
                }
                /// <summary>
                /// Event and StreamID split the byte into nibbles, so 0x13 gives Event 1 and
                /// StreamID 3.
                /// </summary>
                public Byte Event { get { return (Byte)(value >> 4); } }
                public Byte StreamID { get { return (Byte)(value & 15); } }
                public override edbDataTypeCode DataType { get { return edbDataTypeCode.Byte; } }
                public override int BitSize { get { return 8; } }

                public override void Validate() { }
                public override void Read(Stream stream)
                {
                    value = Mibedor.Devices.Utilities.Serialization.ReadByte( stream );
                }
                public override void Write(Stream stream)
                {
                    Mibedor.Devices.Utilities.Serialization.Write( value, stream );
                }

                public DTStreamQueueItem(IDeviceObject pIObj, int objId, UInt32 offset, int index, System.Reflection.FieldInfo fi) : base(pIObj, objId, offset, index, fi) { }
            }

            /// <summary>
            /// Statistics for one tape channel. It is Visible and takes its display name only after
            /// XRef has given it a ChName.
            /// </summary>
            private class TapeStats : DeviceObject, ITapeStats
            {
                internal const int Sz = 40;

                /// <summary>
                /// Indexed by the master state byte; out-of-range values map to the last entry.
                /// </summary>
                private static string[] masterStateText = { // mtsVAL_
                    "Unused",
                    "Long Tape",
                    "Long Tape",
                    "Idle",
                    "Motor Run",
                    "Motor Halt",
                    "Hunting",
                    "Running",
                    "Wait Min.",
                    "Error" };
                /// <summary>
                /// Used only while the master state is 6; out-of-range values clamp to the last
                /// entry in the same way.
                /// </summary>
                private static string[] subStateText = { // stsVAL_
                    "Unused",
                    "RRA Init",
                    "RRA Only",
                    "Sample",
                    "Wait Other",
                    "Error" };

                [ObjectID(382)]
                private DTSingle mVZeroOnLongTapeRun;
                [ObjectID(376)]
                private DTSingle mvOnMotorStart;
                [ObjectID(332)]
                private DTSingle dvdt;
                [ObjectID(356)]
                private DTSingle zeroVl;
                [ObjectID(357)]
                private DTAnalysisTicks15 zeroTm;
                [ObjectID(358)]
                private DTSingle startVl;
                [ObjectID(359)]
                private DTAnalysisTicks15 startTm;
                [ObjectID(360)]
                private DTSingle endVl;
                [ObjectID(361)]
                private DTAnalysisTicks15 endTm;
                private DTByte channelState;
                private DTByte tapeState;
                [ObjectID(383)]
                private DTSingle rra1;
                [ObjectID(384)]
                private DTSingle rra2;

                /// <summary>
                /// Set and cleared only by CoreResults.XRef; null hides the entry and gives it the
                /// fallback name.
                /// </summary>
                internal String ChName = null;

                public string State { get { return _getStateText( tapeState.Value, channelState.Value ); } }
                public float MVFromLongTapeRun { get { return mVZeroOnLongTapeRun.Value; } }
                public float DVDT { get { return dvdt.Value; } }
                public float MVZero { get { return zeroVl.Value; } }
                public string TmZero { get { return zeroTm.Text; } }
                public float MVStart { get { return startVl.Value; } }
                public string TmStart { get { return startTm.Text; } }
                public float MVEnd { get { return endVl.Value; } }
                public string TmEnd { get { return endTm.Text; } }
                public float RRA1 { get { return rra1.Value; } }
                public float RRA2 { get { return rra2.Value; } }

                public TapeStats(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override bool Visible
                {
                    get
                    {
                        return ChName != null;
                    }
                }

                public override string ObjectName
                {
                    get { return ChName != null ? ChName : Language.Name(244) ; }
                }

                /// <summary>
                /// Master state 6 defers to the sub-state table. For example, master 6 with sub 2
                /// gives "RRA Only", master 6 with sub 9 gives "Error", master 3 gives "Idle", and
                /// master 12 gives "Error".
                /// </summary>
                private static string _getStateText( Byte masterState, Byte subState )
                {
                    if( masterState == 6 ) // mtsHunting
                    {
                        if( subState < subStateText.Length )
                            return subStateText[ subState ];
                        else
                            return subStateText[ subStateText.Length - 1 ];
                    }
                    else if( masterState < masterStateText.Length )
                        return masterStateText[ masterState ];

                    return masterStateText[ masterStateText.Length - 1 ];
                }
            }

            /// <summary>
            /// Analog input result with an integer raw value and a single-precision scaled value;
            /// InputValue widens the raw integer to float.
            /// </summary>
            private class ResultAI : DeviceObject, IIOResult
            {
                internal const int Sz = 8;

                [ObjectID(7)]
                private DTInt32 unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;

                [ObjectID(7)]
                public int InputValueInt { get { return unscaledInput.Value; } }
                [ObjectID(7)]
                public float InputValue { get { return Convert.ToSingle( unscaledInput.Value ); } }
                [ObjectID(8)]
                public float OutputValue { get { return scaledOutput.Value; } }

                public ResultAI(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
                        IAnalogIns ais = App[ SectionCode.Setup_Analog_Input ] as IAnalogIns;
                        return _getIOName( "Analog In", ais != null ? ais.AnalogInputs : null, this );
                    }
                }

                public override string ToString()
                {
                    // The raw integer is also formatted with two decimals, so 1234 and 5.672 give
                    // "1234.00 -> 5.67".
                    return String.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
                }
            }

            /// <summary>
            /// Same layout and formatting as ResultAI, but named from the frequency input setup.
            /// </summary>
            private class ResultFI : DeviceObject, IIOResult
            {
                internal const int Sz = 8;

                [ObjectID(7)]
                private DTInt32 unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;

                [ObjectID(7)]
                public int InputValueInt { get { return unscaledInput.Value; } }
                [ObjectID(7)]
                public float InputValue { get { return Convert.ToSingle( unscaledInput.Value ); } }
                [ObjectID(8)]
                public float OutputValue { get { return scaledOutput.Value; } }

                public ResultFI(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
                        IFrequencyIns fis = App[ SectionCode.Setup_Frequency_Input ] as IFrequencyIns;
                        return _getIOName( "Freq. In", fis != null ? fis.FrequencyInputs : null, this );
                    }
                }

                public override string ToString()
                {
                    return String.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
                }
            }

            /// <summary>
            /// Analog output result; unlike the input results, both values are singles.
            /// </summary>
            private class ResultAO : DeviceObject, IIOResult
            {
                internal const int Sz = 8;

                [ObjectID(7)]
                private DTSingle unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;

                [ObjectID(7)]
                public float InputValue { get { return unscaledInput.Value; } }
                [ObjectID(8)]
                public float OutputValue { get { return scaledOutput.Value; } }

                public ResultAO(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
                        IAnalogOuts aos = App[ SectionCode.Setup_Analog_Output ] as IAnalogOuts;
                        return _getIOName( "Analog Out", aos != null ? aos.AnalogOutputs : null, this );
                    }
                }

                public override string ToString()
                {
                    return String.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
                }
            }

            /// <summary>
            /// Frequency output result, laid out like ResultAO and named from the frequency output
            /// setup.
            /// </summary>
            private class ResultFO : DeviceObject, IIOResult
            {
                internal const int Sz = 8;

                [ObjectID(7)]
                private DTSingle unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;

                [ObjectID(7)]
                public float InputValue { get { return unscaledInput.Value; } }
                [ObjectID(8)]
                public float OutputValue { get { return scaledOutput.Value; } }

                public ResultFO(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
                        IFrequencyOuts fos = App[ SectionCode.Setup_Frequency_Output ] as IFrequencyOuts;
                        return _getIOName( "Freq. Out", fos != null ? fos.FrequencyOutputs : null, this );
                    }
                }

                public override string ToString()
                {
                    return String.Format("{0:F2} -> {1:F2}", unscaledInput.Value, scaledOutput.Value);
                }
            }

            /// <summary>
            /// Counters for one poll or control slot, named by ordinal from the Modbus setup.
            /// </summary>
            private class MasterPollStatus : DeviceObject, IMasterPollStats
            {
                internal const int Sz = 16;

                [ObjectID(470)]
                private DTUInt32 total;
                [ObjectID(473)]
                private DTUInt32 noResponse;
                [ObjectID(472)]
                private DTUInt32 badData;
                [ObjectID(474)]
                private DTUInt32 consecutiveFailures;

                [ObjectID(470)]
                public UInt32 Total { get { return total.Value; } }
                [ObjectID(473)]
                public UInt32 NoResponse { get { return noResponse.Value; } }
                [ObjectID(472)]
                public UInt32 BadData { get { return badData.Value; } }
                [ObjectID(474)]
                public UInt32 ConsecutiveFails { get { return consecutiveFailures.Value; } }

                public MasterPollStatus(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
                        // Ordinals below 8 map directly to polls, and higher ordinals map to
                        // controls offset by 8, so ordinal 9 names Controls[1]. It returns null
                        // when the slot is beyond the configured count.
                        if( Ordinal < 8 )
                        {
                            IModbusMasterRead reads = App[ SectionCode.Setup_Master_Polls ] as IModbusMasterRead;
                            if( Ordinal < reads.Polls.Count )
                                return reads.Polls[ Ordinal ].Name;
                        }
                        else
                        {
                            int controlIdx = Ordinal - 8;
                            IModbusMasterWrite writes = App[ SectionCode.Setup_Modbus_Controls ] as IModbusMasterWrite;
                            if( controlIdx < writes.Controls.Count )
                                return writes.Controls[ controlIdx ].Name;
                        }

                        return null;
                    }
                }
            }

            /// <summary>
            /// Synthetic display node with no data of its own: Read, Write, Validate and Translate
            /// do nothing, and Text reports how many entries it holds. Its bit size of 1664 equals
            /// 13 entries × 16 bytes × 8 bits.
            /// </summary>
            private class DTMasterPoll : DeviceObject
            {
                public override string Text { get { return children.Length.ToString(); } }
                public override edbDataTypeCode DataType { get { return edbDataTypeCode.Complex; } }
                public override int BitSize { get { return 1664; } }

                public override void Validate() { }
                public override void Read(Stream stream) { }
                public override void Write(Stream stream) { }
                public override void Translate(object obj) { }

                /// <summary>
                /// Collects the first poll-count entries from ordinal 0 and the control entries
                /// from ordinal 8 onward. With 3 polls and 2 controls it takes ordinals 0, 1, 2, 8
                /// and 9, and Text reads "5".
                /// </summary>
                public DTMasterPoll(DTArray<IMasterPollStats> pIObj, IModbusMasterRead iRd, IModbusMasterWrite iWr)
                    : base(pIObj, 442, pIObj.ByteOffset, -1, null)
                {
                    List<IDeviceObject> items = new List<IDeviceObject>();

                    for( int i = 0 ; i < iRd.Polls.Count ; i++ )
                        items.Add( pIObj.GetAbsItem( i ) );
                    for( int i = 0 ; i < iWr.Controls.Count ; i++ )
                        items.Add( pIObj.GetAbsItem( i + 8 ) );

                    children = items.ToArray();
                }
            }

            #endregion
        }
    }
}
