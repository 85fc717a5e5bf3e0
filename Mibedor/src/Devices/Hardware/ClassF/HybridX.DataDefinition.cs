/*
 * Defines the in-memory layouts and accessors for HybridX result data. CoreResults is the system
 * results section. It exposes status values from its fields, derives stream states from two
 * analysis runtime slots and a queue of packed bytes, and builds a browsable child tree whose
 * entries are renamed after the configured I/O channels, alarms and Modbus polls. Nested record
 * types describe one queue byte, an analysis state machine, alarm status bits and master poll
 * counters. AnalysisResults holds an array of captured analysis records, whose components
 * (standard, application, TCD) turn sample sums or peak data into calibrated values and timed
 * events. Data lives in typed field objects marked with ObjectID, BitField and FieldSize
 * attributes, and the properties read their Value.
 */
#region References

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection; 
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

#endregion

namespace Mibedor.Devices.Hardware.ClassF
{

    partial class HybridX
    {
        private partial class CoreResults : DeviceSection, ICoreResultsF
        {
            public IAnalysisRuntimeX Stats4 { get { return analysisStats4; } }
            public uint Events { get { return 0; } }
            public uint Timestamp { get { return timestamp.Value; } }
            public float BoardTemp { get { return boardTempC.Value; } }
            public float BoardTempF { get { return boardTempF.Value; } }
            public float VReference { get { return vReference.Value; } }
            public float VBattery { get { return vBattery.Value; } }
            /// <summary>
            /// True only when the flag word is nonzero and bit 0 is clear. For example, 2 gives
            /// true, 3 gives false and 0 gives false.
            /// </summary>
            public bool Bypass { get { return ((bypassFlags.Value & 1) == 0) && (bypassFlags.Value != 0); } }
            /// <summary>
            /// Returned as the raw register count, with no unit conversion.
            /// </summary>
            public uint BypassTimeout { get { return bypassExitTmoutk1Hz.Value; } }
            /// <summary>
            /// Uses the same test as Bypass: nonzero with bit 0 clear, so 4 is halted and 5 is not.
            /// </summary>
            public bool Halt { get { return ((haltFlags.Value & 1) == 0) && (haltFlags.Value != 0); } }
            public uint HaltTimeout { get { return haltExitTmout1kHz.Value; } }
            public DTSingles AnalogIns { get { return analogIns; } }
            public DTSingles AnalogOuts { get { return analogOuts; } }
            public DTSingles FrequencyIns { get { return frequencyIns; } }
            public DTSingles FrequencyOuts { get { return frequencyOuts; } }
            public DTBits<ulong> DiscreteIns { get { return discreteIns; } }
            public DTBits<ulong> DiscreteOuts { get { return discreteOuts; } }
            public DTArray<IAlarmResultX> Alarms { get { return alarmStats; } }
            public TDeviceArray<IStreamQueueItem> StreamQueue { get { return analysisQueue; } }
            public uint Lockouts { get { return lockoutFlags.Value; } }
            /// <summary>
            /// These per-channel result arrays return null. Channel values in this class are
            /// carried by the AnalogIns, DiscreteIns and related DT collections above.
            /// </summary>
            public IIOResult[] AIs { get { return null; } }
            public IIOResult[] AOs { get { return null; } }
            /// <summary>
            /// Explicit interface implementation. A caller holding an ICoreResults reference gets
            /// the constant 0 here, while a reference to this class or ICoreResultsF gets the
            /// alarmStats array.
            /// </summary>
            uint ICoreResults.Alarms { get { return 0; } }
            public byte[] CommandCodes { get { return analysisCmds.Value; } }
            /// <summary>
            /// "Current" byte selectors report 0xff and run counters report 0, no matter what the
            /// device data holds.
            /// </summary>
            public byte CurrentCalTbl { get { return 0xff; } }
            public byte CurrentStream { get { return 0xff; } }
            public byte CurrentStreamEventType { get { return 0xff; } }
            public byte CurrentStreamRunCount { get { return 0; } }
            public byte CurrentStreamRunTotal { get { return 0; } }
            public uint Dis { get { return 0; } }
            public uint Dos { get { return 0; } }
            /// <summary>
            /// Tick totals, I/O bitmasks and halt/purge status members from the base interface
            /// return null, 0 or false. Live run state is reached through Stats4 and GetStreamState
            /// instead.
            /// </summary>
            public DTAnalysisTicks15 TotalTicks { get { return null; } }
            public DTAnalysisTicks15 Elapsed { get { return null; } }
            public IIOResult[] FIs { get { return null; } }
            public IIOResult[] FOs { get { return null; } }
            public bool HaltCommanded { get { return false; } }
            public bool Halted { get { return false; } }
            public bool IsCalActive { get { return false; } }
            public bool IsPurgingNext { get { return false; } }
            public uint Latched { get { return 0; } }
            public ushort PurgeTimeRemaining { get { return 0; } }
            public byte PurgingStream { get { return 0xff; } }
            public byte State { get { return 0; } }
            public TDeviceArray<IMasterPollStats> PollStats { get { return pollStats; } }
            public DTBytes Datablob { get { return datablob; } }
            
            /// <summary>
            /// Filled by ProtocolCategories.MapRegistersFromPolls during XRef and appended last by
            /// GetActiveChildren. Nothing in this class clears it.
            /// </summary>
            private List<IDeviceObject> childrenOfTheBlob = new List<IDeviceObject>();

            public CoreResults(IDeviceApplication pIApp) : base(pIApp, 236, SectionCode.Results_Core_System, 36, 0) { }
            public override void XRef(IDeviceObject pIObj) 
            {
                // Remaps only on a full cross-reference (null) or when the changed object belongs
                // to the master poll setup, so edits to poll definitions reach the blob-derived
                // children. Objects from any other section are ignored.
                if ((pIObj == null) || (pIObj.Section.SectionID == SectionCode.Setup_Master_Polls))
                {
                    // The as-cast leaves pollxRef null when the section is not an
                    // IModbusMasterRead, and that null is passed on unchanged.
                    IModbusMasterRead pollxRef = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    ProtocolCategories.MapRegistersFromPolls(this, pollxRef, childrenOfTheBlob, datablob);
                }
            }
            /// <summary>
            /// Adds nothing to the base read. All field parsing is done by DeviceSection.
            /// </summary>
            public override void Read(Stream stream)
            {
 	            base.Read(stream);
            }
            /// <summary>
            /// Walks the section's children in order and replaces each I/O or alarm field with a
            /// group named after its configuration. The cases 66 through 78 dereference cards, so
            /// they need the Setup_IOChannels section to be an IOCards.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                IOCards cards = App[SectionCode.Setup_IOChannels] as IOCards;
                List<IDeviceObject> iList = new List<IDeviceObject>();
                for (int i = 0; i < children.Length; i++)
                {
                    // Each ObjectID here must match the attribute on the field passed in that
                    // case. If a field's ID changes without this switch changing, that field drops
                    // into the default branch and keeps generic names.
                    switch (children[i].ObjectID)
                    {
                        case 66: _addChildren(discreteIns, cards.GetChannels(null, edbChannelType.Discrete, edbDataDirection.Input, false), iList); break;
                        case 67: _addChildren(discreteOuts, cards.GetChannels(null, edbChannelType.Discrete, edbDataDirection.Output, false), iList); break;
                        case 75: _addChildren(analogIns, cards.GetChannels(null, edbChannelType.Analog, edbDataDirection.Input, false), iList); break;
                        case 76: _addChildren(analogOuts, cards.GetChannels(null, edbChannelType.Analog, edbDataDirection.Output, false), iList); break;
                        case 77: _addChildren(frequencyIns, cards.GetChannels(null, edbChannelType.Frequency, edbDataDirection.Input, false), iList); break;
                        case 78: _addChildren(frequencyOuts, cards.GetChannels(null, edbChannelType.Frequency, edbDataDirection.Output, false), iList); break;
                        case 225: _addChildren(alarmStats, iList); break;
                        // Only ungrouped children are filtered by Visible. Grouped I/O and alarm
                        // children are added regardless.
                        default: if (children[i].Visible) iList.Add(children[i]); break;
                    }
                }
                // Poll-mapped blob registers always come after every section child.
                if (childrenOfTheBlob.Count > 0) iList.AddRange(childrenOfTheBlob);
                return iList.ToArray();
            }
            
            /// <summary>
            /// Builds one named group per configured alarm and nests them all under a group with ID
            /// 243. If there are no alarm setups, nothing is added.
            /// </summary>
            private static void _addChildren(DTArray<IAlarmResultX> info, List<IDeviceObject> list)
            {
                //The Alarms in the Setup Section will match up 1:1 with Results Section
                IAlarms alarmSetup = info.App[SectionCode.Setup_Alarms] as IAlarms;
                // The loop bound comes from the setup list, so info must hold at least as many
                // result records as there are configured alarms.
                if (alarmSetup.AlarmSetups.Count > 0)
                {
                    List<IDeviceObject> lItems = new List<IDeviceObject>();
                    for (int i = 0; i < alarmSetup.AlarmSetups.Count; i++)
                    {
                        IAlarmResultX alarmRec = info[i];
                        // The three bits use ObjectIDs 905–907 and Bit0–Bit2, which line up with
                        // State, Pending and Latched in DTAlarmStats.
                        IDeviceObject[] dto = new IDeviceObject[] {
                            new DTBit(alarmRec, 905, -1, edbDataTypeCode.Bit0),
                            new DTBit(alarmRec, 906, -1, edbDataTypeCode.Bit1),
                            new DTBit(alarmRec, 907, -1, edbDataTypeCode.Bit2)
                        };
                        // Each group takes its label from the matching alarm setup and its offset
                        // from the result record, so setup i and result i are paired by position.
                        lItems.Add(new DTComponentGroup(info.Section, alarmSetup.AlarmSetups[i].ObjectName, alarmRec.ByteOffset, i, dto));
                    }
                    list.Add(new DTComponentGroup(info.Section, 243, info.ByteOffset, -1, lItems));
                }
            }
            /// <summary>
            /// Names analog or frequency results by position after the configured channels. Only as
            /// many are named as both lists can cover, for example 10 configured channels against 8
            /// slots names 8.
            /// </summary>
            private static void _addChildren(DTSingles iParent, List<IAcanthaIOChannelCfg> iArray, List<IDeviceObject> list)
            {
                int count = Math.Min(iArray.Count, iParent.Children.Length);
                if (count > 0)
                {
                    List<IDeviceObject> lItems = new List<IDeviceObject>();
                    for (int i = 0; i < count; i++)
                    {
                        IAcanthaIOChannelCfg channelInfo = iArray[i];
                        DTSingle dts = iParent.Children[i] as DTSingle;
                        // SetName renames the section's own DTSingle child, so the label stays on
                        // that object after this call returns.
                        dts.SetName(channelInfo.Name);
                        lItems.Add(dts);
                    }
                    DTComponentGroup dtcg = new DTComponentGroup(iParent.Parent, iParent, -1, lItems);
                    list.Add(dtcg);
                }
            }
            /// <summary>
            /// A ulong has 64 bits, so at most the first 64 configured discrete channels are named.
            /// With 70 channels, the last 6 get no bit. iParent must expose a DTBit child for each
            /// index used.
            /// </summary>
            private static void _addChildren(DTBits<ulong> iParent, List<IAcanthaIOChannelCfg> iArray, List<IDeviceObject> list)
            {
                int count = Math.Min(iArray.Count, 64);
                if (count > 0)
                {
                    List<IDeviceObject> lItems = new List<IDeviceObject>();
                    for (int i = 0; i < count; i++)
                    {
                        DTBit dtb = iParent.Children[i] as DTBit;
                        // Renames the shared bit object itself rather than a copy in the list.
                        dtb.BitName = iArray[i].Name;
                        lItems.Add(dtb);
                    }
                    DTComponentGroup dtcg = new DTComponentGroup(iParent.Parent, iParent, -1, lItems);
                    list.Add(dtcg);
                }
            }
            /// <summary>
            /// Caps at 32 bits and keeps only channels on Controller cards, while the bit index
            /// still follows the channel position. Channels [Controller, other, Controller] name
            /// bits 0 and 2. The group is added even if no channel qualifies.
            /// </summary>
            private static void _addChildren(DTBits<uint> iParent, List<IAcanthaIOChannelCfg> iArray, List<IDeviceObject> list)
            {
                int count = Math.Min(iArray.Count, 32);
                if (count > 0)
                {
                    List<IDeviceObject> lItems = new List<IDeviceObject>();
                    for (int i = 0; i < count; i++)
                    {
                        if (iArray[i].CardType == edbCardType.Controller)
                        {
                            DTBit dtb = iParent.Children[i] as DTBit;
                            dtb.BitName = iArray[i].Name;
                            lItems.Add(dtb);
                        }
                    }
                    DTComponentGroup dtcg = new DTComponentGroup(iParent.Parent, iParent, -1, lItems);
                    list.Add(dtcg);
                }
            }

            #region Custom Analysis Methods
            /// <summary>
            /// Compares against the low 3 bits of each queue byte, so an analysisID above 7 can
            /// never be found.
            /// </summary>
            public bool IsQueued(int analysisID)
            {
                for (int i = 0; i < analysisQueue.Length; i++) if (analysisQueue[i].StreamID == analysisID) return true;
                return false;
            }
            /// <summary>
            /// Checks the two active runtime slots first, then the queue. A slot reports Purging
            /// when purge ticks remain and the machine state is 2 or below (Idle, Reset or Purge),
            /// and Running otherwise. An ID not held by either slot is Waiting if queued and
            /// Disabled if not. If both slots share an ID, slot 1 decides.
            /// </summary>
            public edbProductStreamState GetStreamState(int analysisID)
            {
                if (analysisID == analysisStats1.AnalysisID)
                {
                    // With state 3 (Run) and 5 purge ticks left, the result is Running, because
                    // the state check fails.
                    if ((analysisStats1.PurgeTicksRemaining.Value > 0) && (analysisStats1.MachineState <= 2)) return edbProductStreamState.Purging;
                    else return edbProductStreamState.Running;
                }
                else if (analysisID == analysisStats2.AnalysisID)
                {
                    if ((analysisStats2.PurgeTicksRemaining.Value > 0) && (analysisStats2.MachineState <= 2)) return edbProductStreamState.Purging;
                    else return edbProductStreamState.Running;
                }
                else return (IsQueued(analysisID) ? edbProductStreamState.Waiting : edbProductStreamState.Disabled);
            }
            #endregion

            /// <summary>
            /// One queue entry stored as a single packed byte: the low 3 bits select an analysis
            /// and the upper 5 bits select an event slot.
            /// </summary>
            private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
            {
                private byte value;

                public override string Text
                {
                    get
                    {
                        IHybridAnalyses analyses = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                        // For the byte 0x1A (26), analysisIndex is 26 & 7 = 2 and eventTypeIndex
                        // is 26 >> 3 = 3.
                        byte analysisIndex = (byte)(value & 7);
                        byte eventTypeIndex = (byte)(value >> 3);
                        // A null analysis at that index yields an empty string rather than a
                        // label.
                        IHybridAnalysis analysis = analyses.Array[analysisIndex];
                        if (analysis != null)
                        {
                            // Indexes at or one past the end of WaitFor are labelled Manual. Lower
                            // indexes are named through App.GetEventType from that WaitFor entry's
                            // EventIndex.
                            if (eventTypeIndex == analysis.WaitFor.Length + 1) { return string.Format("{0} [Ev:Manual]", analysis.Name); }
                            else if (eventTypeIndex == analysis.WaitFor.Length) { return string.Format("{0} [Ev:Manual]", analysis.Name); }
                            else { return string.Format("{0} [Ev:{1}]", analysis.Name, App.GetEventType(analysis.WaitFor[eventTypeIndex].EventIndex)); }
                        }
                        else return string.Empty;
                    }
                }
                /// <summary>
                /// The setter discards assignments, so the byte changes only through Read.
                /// </summary>
                public object Value { get { return this.value; } set { } }

                /// <summary>
                /// Event is the upper 5 bits of the byte.
                /// </summary>
                public byte Event { get { return (byte)(value >> 3); } }
                /// <summary>
                /// StreamID is the low 3 bits of the byte. IsQueued compares against this value.
                /// </summary>
                public byte StreamID { get { return (byte)(value & (byte)0x07); } }

                public override edbDataTypeCode DataType { get { return edbDataTypeCode.Byte; } }
                public override int BitSize { get { return 8; } }

                /// <summary>
                /// Performs no checks, so a queue byte is accepted as read.
                /// </summary>
                public override void Validate()
                {
                }
                /// <summary>
                /// Reads exactly one byte, matching the 8-bit size reported above. Write emits the
                /// same single byte.
                /// </summary>
                public override void Read(Stream stream)
                {
                    value = Serialization.ReadByte(stream);
                }
                public override void Write(Stream stream)
                {
                    Serialization.Write(value, stream);
                }

                public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, FieldInfo fi) : base(pIObj, objId, offset, index, fi) { }
            }
            /// <summary>
            /// Runtime snapshot of one analysis state machine, 24 bytes per Sz. CoreResults reads
            /// its PurgeTicksRemaining, MachineState and AnalysisID to decide stream states.
            /// </summary>
            public class DTVMachine : DeviceObject, IAnalysisRuntimeX
            {
                public const int Sz = 24;
                /// <summary>
                /// Indexed by MachineState, so 0–4 have names and any larger value shows the last
                /// entry. For example, 3 gives "Run" and 9 gives "Unknown".
                /// </summary>
                private static string[] stateText = new string[] { "Idle", "Reset", "Purge", "Run", "Complete", "Unknown" };

                #region Public Properties
                [ObjectID(48)]
                private DTAnalysisTicks1000 elapsedTicks;
                [ObjectID(49)]
                private DTAnalysisTicks1000 cycleTicks;
                [ObjectID(57)]
                private DTAnalysisTicks1000 purgeTicks;

                [ObjectID(534)]
                private DTByte analysisID;   
                [ObjectID(232)]
                private DTByte eventTableID;
                /// <summary>
                /// Unlike its neighbours, this field has no ObjectID attribute.
                /// </summary>
                private DTByte purgeAnalysisID;
												[ObjectID(56)]
                private DTByte purgeStreamID;
                [ObjectID(50)]
                private DTByte machineState;
                [ObjectID(191)]
                private DTByte runIndex;
                [ObjectID(190)]
                private DTByte runTarget;
                private DTByte eventCode;

                /// <summary>
                /// The attribute splits the 16-bit word into ten 1-bit fields and a 6-bit field,
                /// read by index through flags[n].
                /// </summary>
                [BitField(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 6)]
                private DTBitFields<ushort> flags;
                [FieldSize(1, 2)]
                private DTBytes spare;

                public string AnalysisState
                {
                    get
                    {
                        string text = machineState.Value < stateText.Length ? stateText[machineState.Value] : stateText[stateText.Length - 1];
                        // Halted takes precedence, so at most one suffix is appended, for example
                        // "Run(Halted)".
                        if (Halted) text += "(Halted)"; else if (HaltPending) text += "(Halt Pending)";
                        return text;
                    }
                }
                public DTAnalysisTicks1000 Elapsed { get { return elapsedTicks; } }
                public DTAnalysisTicks1000 Cycle { get { return cycleTicks; } }
                public DTAnalysisTicks1000 PurgeTicksRemaining { get { return purgeTicks; } }
                public bool Halted { get { return flags[4] != 0; } }
                public bool HaltPending { get { return flags[3] != 0; } }
                public byte MachineState { get { return machineState.Value; } }
                public byte AnalysisID { get { return analysisID.Value; } }
                public byte CurrentRunCount { get { return runIndex.Value; } }
                public byte TargetRunCount { get { return runTarget.Value; } }
                /// <summary>
                /// Tests flags 1, 2 and 3 in that order and the first set one wins. With flags 1
                /// and 2 both set the result is Calibration, and with none set it is Process.
                /// </summary>
                public edbProductStreamType Mode 
                { 
                    get 
                    { 
                        if (flags[1] != 0) return edbProductStreamType.Calibration; 
                        else if (flags[2] != 0) return edbProductStreamType.Baseline; 
                        else if (flags[3] != 0) return edbProductStreamType.Reference; 
                        else return edbProductStreamType.Process; 
                    } 
                }
                public byte PurgingStreamID { get { return purgeStreamID.Value; } }
                public byte EventTableID { get { return eventTableID.Value; } }
                public byte PurgingAnalysisID { get { return purgeAnalysisID.Value; } }

                #endregion

                public DTVMachine(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
            }
            /// <summary>
            /// 4-byte alarm status word per Sz. The BitField layout 1+1+1+29 fills all 32 bits.
            /// </summary>
            public class DTAlarmStats : DeviceObject, IAlarmResultX
            {
                public const int Sz = 4;

                [BitField(1, 1, 1, 29)]
                private DTBitFields<uint> data;

                [ObjectID(905)]
                public bool State { get { return data[0] != 0; } }
                [ObjectID(906)]
                public bool Pending { get { return data[1] != 0; } }
                [ObjectID(907)]
                public bool Latched { get { return data[2] != 0; } }
                /// <summary>
                /// The top 29 bits, so the largest timeout is 2^29 − 1 = 536870911.
                /// </summary>
                [ObjectID(908)]
                public uint Timeout { get { return data[3]; } }

                public DTAlarmStats(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
            }

            //bytes = 16
            private class DTMasterPollStatus : DeviceObject, IMasterPollStats
            {
                /// <summary>
                /// Four 32-bit counters, 4 × 4 = 16 bytes.
                /// </summary>
                internal const int Sz = 16;
                
                #region Public References
                /// <summary>
                /// Each private counter field and its public property carry the same ObjectID.
                /// </summary>
                [ObjectID(470)]
                private DTUInt32 total;
                [ObjectID(473)]
                private DTUInt32 noResponse;
                [ObjectID(472)]
                private DTUInt32 badData;
                [ObjectID(474)]
                private DTUInt32 consecutiveFailures;
                
                //Public methonds
                /// <summary>
                /// Total polls sent by Analyzer 
                /// </summary>
                [ObjectID(470)]
                public uint Total { get { return total.Value; } }
                /// <summary>
                /// When poll does not receive response
                /// </summary>
                [ObjectID(473)]
                public uint NoResponse { get { return noResponse.Value; } }
                /// <summary>
                /// When poll data doesn't pass checksum
                /// </summary>
                [ObjectID(472)]
                public uint BadData { get { return badData.Value; } }
                /// <summary>
                /// Consecutive fails since last success, 0 means last poll was successful
                /// </summary>
                [ObjectID(474)]
                public uint ConsecutiveFails { get { return consecutiveFailures.Value; } }
                #endregion

                public DTMasterPollStatus(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get
                    {
												// Ordinals 0–7 take names from the master poll setup
												// by position, and 8 and up take them from the
												// Modbus controls. Ordinal 10 reads Controls[2]. A
												// position beyond the configured count yields null.
												if (Ordinal < 8) //Polls
												{
														// Both setup sections must be present with the cast
														// types, since their lists are read without a null
														// check.
														IModbusMasterRead pollx = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
														if (Ordinal < pollx.Polls.Count) { return pollx.Polls[Ordinal].Name; }
												}
												else //Controls
                        {
                            int idx = Ordinal - 8;
                            IModbusMasterWrite ctrlx = App[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
                            if (idx < ctrlx.Controls.Count) { return ctrlx.Controls[idx].Name; }
                        }
                        return null;
                    }
                }
            }

        }
        #region Analysis Results
        private partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            private const int SzCmp = 36;
            private const int SzCmpAndCal = 128;
            private const int Sz = 4;

            #region Utility Methods
            /// <summary>
            /// Takes the top 3 bits as the class. A value with no matching enum name count falls
            /// back to Standard. For 0x45 (69), the class is 69 &gt;&gt; 5 = 2.
            /// </summary>
            private static edbSensorClass _convertSensorClassAndIDToClass(byte sensorClassAndID)
            {
                byte sCls = (byte)(sensorClassAndID >> 5);
                edbSensorClass cls = edbSensorClass.Standard;
                if (sCls < Enum.GetNames(typeof(edbSensorClass)).Length) cls = (edbSensorClass)sCls;
                return cls;
            }
            /// <summary>
            /// Keeps the low 5 bits, 0–31. For 0x45 that is 5.
            /// </summary>
            private static int _convertSensorClassAndIDToSensor(byte sensorClassAndID)
            {
                return (sensorClassAndID & 0x1f);
            }
            /// <summary>
            /// Inverse of the two converters above. Class 2 with index 5 packs to 0x45. The index
            /// is masked to 5 bits, so 33 packs as 1, and class bits above the third are lost in
            /// the byte cast.
            /// </summary>
            private static byte _createSensorClassAndID(edbSensorClass sCls, int sIndex)
            {
                byte id = (byte)sCls;
                byte sID = (byte)(sIndex & 0x1f);
                sID |= (byte)(id << 5);
                return sID;
            }
            /// <summary>
            /// Inclusive on both ends. The tick is cast to int, so ticks above int.MaxValue become
            /// negative and fail any range with a nonnegative min.
            /// </summary>
            private static bool _isTimeMatch(uint tick, int min, int max) { return (((int)tick >= min) && ((int)tick <= max)); }
            #endregion

            [ObjectID(241)]
            [DeviceArray(typeof(Record), 0, true, true, false)]
            private DTArray<IAnalysisResult> items;

            /// <summary>
            /// Sizes the array after the base constructor returns, so it relies on items already
            /// existing at that point.
            /// </summary>
            public AnalysisResults(IDeviceApplication pIApp, int numCapture) : base(pIApp, 241, SectionCode.Result_Analysis, 68, 0) { items.Count = numCapture; }
            /// <summary>
            /// 8028 bytes per record, narrowed to ushort. 8 records give 64224, but 9 give 72252,
            /// which wraps to 6716.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * 8028); }

            public ReportDocumentType ReportType { get { return ReportDocumentType.Analysis; } }
            public TDeviceArray<IAnalysisResult> Array { get { return items; } }
            /// <summary>
            /// Returns a detached record with offset 0, index −1 and no field info.
            /// </summary>
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj) { return new Record(iObj, 241, 0, -1, null); }

            #region IAnalysisResult Components
            /// <summary>
            /// One timed marker for a sensor channel, produced by ComponentTCD.PublishEvents for
            /// reports.
            /// </summary>
            private class ComponentEvent : DeviceObject, ITimedEvent
            {
                internal const int Sz = 4;

                private string description;
                private DTByte channel;
                [ObjectID(248)]
                private DTByte code;
                [ObjectID(249)]
                private DTAnalysisTicks1000 ticks;
                private bool isFiltered;

                public byte Code { get { return code.Value; } set { code.Value = value; } }
                public string TicksText { get { return ticks.ToString(); } set { ticks.Translate(value); } }
                public int SensorIndex { get { return channel.Value; } set { channel.Translate(value); } }
                public int Ticks { get { return Convert.ToInt32(ticks.Value); } set { ticks.Translate(value); } }
                /// <summary>
                /// Only codes 1 through 96 count as valid.
                /// </summary>
                public bool IsValid { get { return code.Value > 0 && code.Value < 97; } }
                public bool IsFiltered { get { return isFiltered; } }
                /// <summary>
                /// Copies pTm's Value rather than keeping pTm itself, and narrows the channel to a
                /// byte, so channel 260 is stored as 4. The fields are assigned here, so they must
                /// already exist once the base constructor returns.
                /// </summary>
                public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, DTAnalysisTicks1000 pTm, string desc) : base(pIObj, -1, 0, -1, null)
                {
                    channel.Value = (byte)pChannel;
                    code.Value = pCode;
                    ticks.Value = pTm.Value;
                    description = desc;
                    // Events built without an explicit flag count as filtered.
                    isFiltered = true;//Assuming filtering by default.
                }
                public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, DTAnalysisTicks1000 pTm, string desc, bool pIsFiltered) : base(pIObj, -1, 0, -1, null)
                {
                    channel.Value = (byte)pChannel;
                    code.Value = pCode;
                    ticks.Value = pTm.Value;
                    description = desc;
                    isFiltered = pIsFiltered;
                }
                public override string ToString() { return string.Format("{0} @ {1}", description, ticks.ToString()); }
            }
            /// <summary>
            /// A standard sensor component: an accumulated sample total and count, with calibration
            /// details drawn from calInfo.
            /// </summary>
            private class ComponentStd : DeviceObject, IHybridXAnalysisResultItem //32 + 96 = 128
            {
                public const int Sz = 128;
                #region Fieldwork
                private DTEnum<edbSensorClass> sensorClass;
                private DTByte mibedorComponentCode;
                private DTByte calTableID;
                private DTByte state;
                private DTDouble sampleTotal;
                private DTUInt32 sampleCount;
                [FieldSize(1, 20)]
                private DTBytes padding;
                #endregion

                private MoleComponentCalibrations.TableStd.ComponentStd calInfo;

                #region IAnalysisResultItem
                /// <summary>
                /// Valid as soon as at least one sample has been counted.
                /// </summary>
                public bool IsValid { get { return sampleCount.Value != 0; } }
                public edbSensorClass SensorClass { get { return calInfo.SensorClass; } }
                public int SensorID { get { return calInfo.SensorIndex; } }
                public int PivotID { get { return calInfo.PivotID; } set { calInfo.PivotID = (byte)value; } }
                public int CalibrationTableID { get { return calTableID.Value; } set { calTableID.Value = (byte)value; } }
                /// <summary>
                /// Reports the table ID, and assignments are ignored.
                /// </summary>
                public int CalibrationTableItemID { get { return calTableID.Value; } set { return; } }
                public void PublishEvents(List<ITimedEvent> list) { return; }//None defined
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex){}
                public string[] GetRawDataHeaders() { return objids.GetObjectIDNames(SensorClass); }
                public string[] PublishRawData() { return _getRawData(this); }
                #endregion
                #region IHybridXAnalysisResultItem
                /// <summary>
                /// Averages the samples, falls back to this component's own calInfo when calItem is
                /// null, zeroes values at or below a positive standard cutoff, then applies
                /// CalculateComponentMult. Total 30 over 4 samples gives 7.5, which becomes 0 with
                /// cutoff 10 but passes unchanged with cutoff 5.
                /// </summary>
                public float GetComponentValue(IMoleComponentCalItem calItem)
                {
                    double cv = _getValue(this);
                    if (calItem == null) calItem = calInfo;
                    if (calItem is IMoleComponentCalItemStd) if (((IMoleComponentCalItemStd)calItem).Cutoff > 0) if (((IMoleComponentCalItemStd)calItem).Cutoff >= cv) cv = 0.0;
                    return Miscellaneous.CalculateComponentMult(cv, calItem);
                }
                [ObjectID(18)]
                public double SampleTotal { get { return sampleTotal.Value; } }
                [ObjectID(19)]
                public uint SampleCount { get { return sampleCount.Value; } }
                public IMoleComponentCalItem CalInfo { get { return calInfo; } }
                #endregion

                public ComponentStd(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                /// <summary>
                /// Takes the sensor class from the argument and reads every child except the first
                /// from the stream, in declared order.
                /// </summary>
                public ComponentStd(IDeviceObject pIObj, edbSensorClass sensorClass, Stream stream) : base(pIObj, -1, 0, -1, null) { this.sensorClass.Value = sensorClass; for (int i = 1; i < children.Length; i++) { children[i].Read(stream); } }
                /// <summary>
                /// Sets the class, copies the cal item's PivotID into calInfo and stores the cal
                /// item's Ordinal, truncated to a byte, as the table ID.
                /// </summary>
                public ComponentStd(IDeviceObject pIObj, int objId, uint ofs, int idx, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem) : base(pIObj, objId, ofs, idx, null) { _init(this, sensorClass, iCalItem); }
                public ComponentStd(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi){}
                
                private static void _init(ComponentStd cmp, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem) 
                { 
                    cmp.sensorClass.Value = sensorClass; 
                    cmp.calInfo.PivotID = iCalItem.PivotID; 
                    cmp.calTableID.Value = (byte)iCalItem.Ordinal; 
                }
                /// <summary>
                /// A zero count divides by 1, so the raw total is returned. A total of 12.0 with
                /// count 0 gives 12.0.
                /// </summary>
                private static double _getValue(ComponentStd cmp) { double sampleScale = (double)(cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1); double componentValue = cmp.sampleTotal.Value / sampleScale; return componentValue; }
                /// <summary>
                /// Three columns matching objids 18, 19 and 20: total text, count text and the
                /// formatted average.
                /// </summary>
                private static string[] _getRawData(ComponentStd cmp) { string[] data = new string[objids.Length]; data[0] = cmp.sampleTotal.Text; data[1] = cmp.sampleCount.Text; data[2] = DTDouble.Format(_getValue(cmp)); return data; }
                static int[] objids = new int[] { 18, 19, 20 };
            }
            /// <summary>
            /// Same 128-byte record as ComponentStd. The differences: the class is always
            /// Application, table item assignments are translated into calTableID, the whole cal
            /// item is translated in, and the third raw column is the name of calInfo.Va.
            /// </summary>
            private class ComponentApp : DeviceObject, IHybridXAnalysisResultItem //32 + 96 = 128
            {
                public const int Sz = 128;
                #region Fieldwork
                private DTEnum<edbSensorClass> sensorClass;
                private DTByte mibedorComponentCode;
                private DTByte calTableID;
                private DTByte state;
                private DTDouble sampleTotal;
                private DTUInt32 sampleCount;
                [FieldSize(1, 20)]
                private DTBytes padding;
                #endregion

                private MoleComponentCalibrations.TableApp.ComponentApp calInfo;

                #region IAnalysisResultItem
                public bool IsValid { get { return sampleCount.Value != 0; } }
                public edbSensorClass SensorClass { get { return edbSensorClass.Application; } }
                public int SensorID { get { return calInfo.SensorIndex; } }
                public int PivotID { get { return calInfo.PivotID; } set { calInfo.PivotID = (byte)value; } }
                public int CalibrationTableID { get { return calTableID.Value; } set { calTableID.Value = (byte)value; } }
                public void PublishEvents(List<ITimedEvent> list) { return; }//None defined
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex) { }
                public string[] GetRawDataHeaders() { return objids.GetObjectIDNames(SensorClass); }
                public string[] PublishRawData() { return _getRawData(this); }
                public int CalibrationTableItemID { get { return calTableID.Value; } set { calTableID.Translate(value); } }
                #endregion
                #region IHybridXAnalysisResultItem
                public float GetComponentValue(IMoleComponentCalItem calItem)
                {
                    double cv = _getValue(this);
                    if (calItem == null) calItem = calInfo;
                    // The cutoff step applies only when the cal item implements
                    // IMoleComponentCalItemStd. Otherwise the average goes straight to
                    // CalculateComponentMult.
                    if (calItem is IMoleComponentCalItemStd) if (((IMoleComponentCalItemStd)calItem).Cutoff > 0) if (((IMoleComponentCalItemStd)calItem).Cutoff >= cv) cv = 0.0;
                    return Miscellaneous.CalculateComponentMult(cv, calItem);
                }
                public IMoleComponentCalItem CalInfo { get { return calInfo; } }
                #endregion

                /// <summary>
                /// ObjectID 0 matches the third entry of objids, so the Va name has a raw-data
                /// header.
                /// </summary>
                [ObjectID(0)]
                public string Va { get { return calInfo.Va.Text; } }

                public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                public ComponentApp(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi) { }
                public ComponentApp(IDeviceObject pIObj, edbSensorClass sensorClass, Stream stream) : base(pIObj, -1, 0, -1, null) { this.sensorClass.Value = sensorClass; for (int i = 1; i < children.Length; i++) { children[i].Read(stream); } }
                public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem) : base(pIObj, objId, ofs, idx, null) { _init(this, sensorClass, iCalItem); }//Used to set from Console GUI

                private static void _init(ComponentApp cmp, edbSensorClass sensorClass, IMoleComponentCalItem iCalItem) { cmp.sensorClass.Value = sensorClass; cmp.calInfo.Translate(iCalItem); }
                private static double _getValue(ComponentApp cmp) { double sampleScale = (double)(cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1); double componentValue = cmp.sampleTotal.Value / sampleScale; return componentValue; }
                private static string[] _getRawData(ComponentApp cmp) { string[] data = new string[objids.Length]; data[0] = cmp.sampleTotal.Text; data[1] = cmp.sampleCount.Text; data[2] = cmp.calInfo.Va.ObjectName; return data; }
                static int[] objids = new int[] { 18, 19, 0 };
            }
            private partial class ComponentTCD : DeviceObject, IHybridXAnalysisResultItemTCD //32 + 96 = 128
            {
                /// <summary>
                /// Peak state codes held in the state field.
                /// </summary>
                private const byte PKS_STARTED		= 0x01;
							  private const byte PKS_ENDED 			= 0x02;
							  private const byte PKS_CAP_POS 		= 0x03;
							  private const byte PKS_CAP_NEG 		= 0x04;
							  private const byte PKS_PROCESSED 	= 0x05;
							  private const byte PKS_SUMMED 		= 0x06;
							  private const byte PKS_SUMMATION 	= 0x07;
							  private const byte PKS_INVALID 		= 0x80;
                
                public const int Sz = 128;
                #region Fieldwork
                	private DTEnum<edbSensorClass> sensorClass;
                	private DTByte mibedorComponentCode;
                	private DTByte calTableID;
                	private DTByte state;
                	private DTAnalysisTicks1000 startTm;
                	private DTInt32 startVl;
                	private DTAnalysisTicks1000 maxTm;
                	private DTInt32 rawHeight;
                	private DTAnalysisTicks1000 stopTm;
                	private DTInt32 stopVl;
                	private DTUInt64 area;
                #endregion

                private MoleComponentCalibrations.TableTCD.ComponentTCD calInfo;

                #region IAnalysisResultItem
                /// <summary>
                /// Accepts states strictly between ENDED and INVALID: 0x05 is valid, while 0x02 and
                /// 0x80 are not.
                /// </summary>
                public bool IsValid { get { return state.Value > PKS_ENDED  && state.Value < PKS_INVALID; } }
                public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } }
                public int SensorID { get { return calInfo.SensorIndex; } }
                public int PivotID { get { return calInfo.PivotID; } set { calInfo.PivotID = (byte)value; } }
                #endregion
                #region IHybridXAnalysisResultItem
                /// <summary>
                /// Returns simValue unless it equals float.MinValue. Storing float.MinValue through
                /// the setter restores the computed value.
                /// </summary>
                public float ComponentValue { get { return ((simValue != float.MinValue) ? simValue : _getValue(this)); } set { simValue = value; } }
                public int CalibrationTableID { get { return calTableID.Value; } set { calTableID.Translate(value); } }
                public int CalibrationTableItemID { get { return calTableID.Value; } set { return; } }
                /// <summary>
                /// For a valid peak, adds Start, Max. and Stop events in that order. Each is marked
                /// filtered when a calibration table is assigned, meaning calTableID is not 0xff.
                /// </summary>
                public void PublishEvents(List<ITimedEvent> list) 
                { 
                	if (IsValid) 
                	{ 
                	    list.Add(new ComponentEvent(this, SensorID, (byte)ExecutionEventID.PickStart, startTm, "Start", (calTableID.Value != 0xff)));
                	    list.Add(new ComponentEvent(this, SensorID, (byte)ExecutionEventID.PickPeak, maxTm, "Max.", (calTableID.Value != 0xff)));
                	    list.Add(new ComponentEvent(this, SensorID, (byte)ExecutionEventID.PickEnd, stopTm, "Stop", (calTableID.Value != 0xff)));
                  } 
                }
                public string[] GetRawDataHeaders() { return objids.GetObjectIDNames(SensorClass); }
                public string[] PublishRawData() { return _getRawData(this); }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
