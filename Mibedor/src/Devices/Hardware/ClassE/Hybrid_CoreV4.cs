/*
 * Maps a device's core results block, its control block and its periodic sample results into typed
 * objects. CoreResultsV4 holds attributed fields for clock, flag, I/O, analysis, Modbus poll and
 * tape values, and answers ICoreResultsE queries from them. Nested DeviceObject types decode
 * per-channel I/O results, queue bytes, tape statistics and poll counters. Names and visibility
 * come from setup sections fetched through App, so XRef has to run after setup changes to rebuild
 * the blob children and tape channel names before GetActiveChildren builds the browsable list.
 * DeviceControl lays out named control bits from the current setup, and PeriodicSampleResults
 * sizes its records to the periodic sampling setup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Mibedor.Devices.Utilities;
using System.Runtime.InteropServices;

namespace Mibedor.Devices.Hardware.ClassE
{
	partial class Hybrid
	{
		/// <summary>
		/// Results section for the hybrid device; the ICoreResultsE members below mostly read
		/// analysis1, the first analysis runtime, and only GetStreamState and the per-runtime text
		/// methods also consult analysis2.
		/// </summary>
		private class CoreResultsV4 : DeviceSection, ICoreResultsE
		{
			/// <summary>
			/// Two analysis runtimes; the single-stream properties such as State, Elapsed and
			/// CurrentStream all come from this first one.
			/// </summary>
			[ObjectID(579)] private AnalysisStats analysis1;
			[ObjectID(580)] private AnalysisStats analysis2;

			[ObjectID(62)] private DTTimestamp timestamp;	// 932	Time Stamp (total seconds 1/1/1970)
			[ObjectID(710)] private DTByte second;	// 590	Second
			[ObjectID(706)] private DTByte minute;	// 585	Minute
			[ObjectID(705)] private DTByte hour;		// 584	Hour
			DTByte dayOfWeek;	// 586	Day of Week (1=Sun)
			[ObjectID(703)] private DTByte dayOfMonth;// 582	Day of Month
			[ObjectID(702)] private DTByte month;		// 581	Month
			[ObjectID(704)] private DTByte year;		// 583	Year (-1900)
			[ObjectID(242)][BitFlags(true,306,0)] private DTBits<byte> calPassFailFlags;	// 866	Passed Calibration Flags
		
	        [ObjectID(66)][CrossReference(SectionCode.Setup_Discrete_Input)] private DTBits<UInt32> discreteInputs;		// 930	Discrete Input Flags
	        [ObjectID(67)][CrossReference(SectionCode.Setup_Discrete_Output)] private DTBits<UInt64> discreteOutputs;	// 931	Discrete Output Flags
	        [ObjectID(68)][CrossReference(SectionCode.Setup_Alarms)] private DTBits<UInt32> latchFlags;	// 933	Latch Flags
	        [ObjectID(69)][CrossReference(SectionCode.Setup_Alarms)] private DTBits<UInt32> alarmFlags;	// 934	Alarm Flags
	        DTUInt32 eventFlags;	// 935	Event Flags
	        [ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)] private DTInt16 boardTemp;	// 936	Board Temperature Celcius

			/// <summary>
			/// Ten one-byte queue entries; IsQueued and GetStreamState scan all of them.
			/// </summary>
			[DeviceArray(typeof(DTStreamQueueItem),10,false)] private DTArray<IStreamQueueItem> analysisQueue;	// 937	Analysis Queue
			/// <summary>
			/// Ten command bytes indexed by analysis ID; CurrentStreamEventType checks that the ID
			/// is below 10 before it indexes this array.
			/// </summary>
			[FieldSize(1,10)] private DTBytes analysisCmds;	// 712	Analysis Commands

			[ObjectID(75)][DeviceArray(typeof(ResultAI), 5, false)][CrossReference(SectionCode.Setup_Analog_Input)] private DTArray<IIOResult> analogInputs;		// 938	Analog Inputs Result
			[ObjectID(76)][DeviceArray(typeof(ResultAO), 2, false)][CrossReference(SectionCode.Setup_Analog_Output)] private DTArray<IIOResult> analogOutputs;	// 939	Analog Outputs Result
			[DeviceArray(typeof(ResultFI), 1, false)][CrossReference(SectionCode.Setup_Frequency_Input)] private DTArray<IIOResult> frequencyInputs;					// 940	Freq Inputs Result
			[ObjectID(78)][DeviceArray(typeof(ResultFO), 5, false)][CrossReference(SectionCode.Setup_Frequency_Output)] private DTArray<IIOResult> frequencyOutputs;		// 941	Freq Outputs Result
			[ObjectID(526)][FieldSize(4, 20)] private DTSingles logicDiagrams;	// 610	Logic Diagram Status

			[ObjectID(329)] protected DTUInt16 haltExitTmout1Hz;	// 640	Halt Exit To (1Hz,sec)
			[ObjectID(330)] protected DTUInt16 bypassExitTmout1Hz;	// 641	Bypass Exit To (1Hz,sec)
			
			// channel alarm timers
			[ObjectID(344)][DeviceArray(32,false)][CrossReference(SectionCode.Setup_Alarms)] DTArray<DTUInt16TimerSeconds> alarmTicks;	// 850	Alarm Timers
			// halt, bypass
			[ObjectID(479)] private DTByte bypassStatusFlags;	// 587	Record Bypass Status Flags
			[ObjectID(478)] private DTByte haltStatusFlags;	// 588	Halt Status Flags
			// lockout
			[ObjectID(426)] private DTUInt16 lockoutFlags;	// 604	Analysis Lockout Flags

			// modbus commands
			[FieldSize(1,13)] private DTBytes mmQueue;

			// modbus polled data
			[ObjectID(442)][DeviceArray(typeof(MasterPollStatus),8+5,CountSerializationType.None,false)] DTArray<IMasterPollStats> pollStats;	// 609	Master Timing Array
			/// <summary>
			/// Raw 256-byte Modbus master blob; XRef maps registers from the read polls into it and
			/// collects the resulting objects in childrenOfTheBlob.
			/// </summary>
			[FieldSize(1,256)] DTBytes datablob;	// 606	Results Modbus Master Blob

			DTInt32 slope;	// 552	Tape Used
			DTSingle tapeRemaining;
			DTSingle estimatedTapeLifeDays;
			// tape used
			[ObjectID(646)] private DTAnalysisTicks15 tapeTicks15Hz;	// 850	Elapsed Analysis Time TAPE_CH1
			/// <summary>
			/// Both tape channels carry object ID 355, so GetActiveChildren lists them through its
			/// default case, and each shows only once XRef has given it a channel name.
			/// </summary>
			[ObjectID(355)] TapeStats tape1;
			[ObjectID(355)] TapeStats tape2;

			/// <summary>
			/// Filled by ProtocolCategories.MapRegistersFromPolls during XRef and appended after
			/// the poll summary in GetActiveChildren; it stays empty until XRef has run with the
			/// master polls setup.
			/// </summary>
			List<IDeviceObject> childrenOfTheBlob = new List<IDeviceObject>();

			/// <summary>
			/// Fixed access size in bytes that AccessSize returns whatever record count it is
			/// given.
			/// </summary>
			internal static int Sz = 909;

			/// <summary>
			/// Takes the I/O name from the setup array entry at the same ordinal and falls back to
			/// a 1-based generic label when the array or the entry is missing; for example, ordinal
			/// 2 with no setup gives "Analog In #3".
			/// </summary>
			static string _getIOName(string defName,IDeviceArray array,IDeviceObject me)
			{	IDeviceObject io = (array!=null)?array.GetAbsObject(me.Ordinal) as IDeviceObject:null;
				return (io!=null)?io.ObjectName:string.Format("{0} #{1}",defName,me.Ordinal+1);
			}

			// class DTStreamQueueItem
			private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
			{

				/// <summary>
				/// Splits the queue byte into a stream ID in the low 3 bits and a program step in
				/// the remaining bits; for example, 0x1A gives stream 2 and step 3. A step equal to
				/// the stream's WaitFor length, or one past it, is shown as a manual event, and a
				/// lower step names the event type of that WaitFor entry. An unknown stream gives
				/// an empty string.
				/// </summary>
				public override string Text
				{	get
					{	byte sID = (byte)(value & 0x07);
						byte sProg = (byte)(value>>3);
						IProductStream stream = App.GetStream(sID);
						if(stream!=null)
						{	if(sProg==(stream.WaitFor.Length+1))
								return string.Format("{0} [Ev:Manual]",stream.Name);
							else if(sProg==stream.WaitFor.Length)
								return string.Format("{0} [Ev:Manual]",stream.Name);
							else
								return string.Format("{0} [Ev:{1}]",stream.Name,App.GetEventType(stream.WaitFor[sProg].EventIndex));
						}
						return string.Empty;
					}
				}
				/// <summary>
				/// The setter discards its input, so the queue value changes only through Read.
				/// </summary>
				public object Value {	get { return value; } set { } }

				/// <summary>
				/// Event and StreamID split the byte at bit 4, unlike Text, which splits at bit 3;
				/// for example, 0x1A gives event 1 and stream ID 10.
				/// </summary>
				public byte Event
				{	get { return (byte)(value>>4); }
				}
				public byte StreamID
				{	get { return (byte)(value & 0x0f); }
				}

				byte value;
		
				public override edbDataTypeCode DataType {	get { return edbDataTypeCode.Byte; } }
				public override int BitSize { get { return 8; } }
				public override void Validate()	{	}
				/// <summary>
				/// Each queue item is exactly one byte in the stream, matching BitSize 8.
				/// </summary>
				public override void Read(System.IO.Stream stream) { value = Serialization.ReadByte(stream); }
				public override void Write(System.IO.Stream stream) { Serialization.Write(value,stream); }

				public DTStreamQueueItem(IDeviceObject pIObj,int objId,uint offset,int index,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,offset,index,fi)
				{ }
			}
			// class TapeStats
			private class TapeStats : DeviceObject, ITapeStats
			{
				/// <summary>
				/// Byte size of one channel's tape statistics block.
				/// </summary>
				internal const int Sz = 40;	// ch1 offset 856, ch2 offset 996

				[ObjectID(382)] private DTSingle mVZeroOnLongTapeRun;	// 628	mV Zero (Kaviator)
				[ObjectID(376)] private DTSingle mvOnMotorStart;	// 857	Start Milivolts
				[ObjectID(332)] private DTSingle dvdt;	// 555	Long Tape dv/dt (mV/s)
				[ObjectID(356)] private DTSingle zeroVl;	// 556	Tape Run Zero Millivolts
				[ObjectID(357)] private DTAnalysisTicks15 zeroTm;	// 850	Tape Run Zero Time
				[ObjectID(358)] private DTSingle startVl;	// 557	DP Start Millivolts
				[ObjectID(359)] private DTAnalysisTicks15 startTm;	// 850	DP Start Time
				[ObjectID(360)] private DTSingle endVl;	// 858	DP Stop Millivolts
				[ObjectID(361)] private DTAnalysisTicks15 endTm;	// 850	DP Stop Time
				DTByte channelState;	// 591	Tape Run State
				DTByte tapeState;	// 592	Tape Current State
				[ObjectID(383)] private DTSingle rra1;	// 629	RRA 1 Millivolts
				[ObjectID(384)] private DTSingle rra2;	// 630	RRA 2 Millivolts

				/// <summary>
				/// Text chosen from the tape's current state together with its run state; see
				/// _getStateText.
				/// </summary>
				public string State { get { return _getStateText(tapeState.Value,channelState.Value); } }
				// long tape milivolts
				public float MVFromLongTapeRun { get { return mVZeroOnLongTapeRun.Value; } }
				// long tape rate
				public float DVDT { get { return dvdt.Value; } }
				// long tape 2 point
				public float MVZero { get { return zeroVl.Value; } }
				public string TmZero { get { return zeroTm.Text; } }
				// tape 2 point
				public float MVStart { get { return startVl.Value; } }
				public string TmStart { get { return startTm.Text; } }
				public float MVEnd { get { return endVl.Value; } }
				public string TmEnd { get { return endTm.Text; } }

				public float RRA1 {	get { return rra1.Value; } }
				public float RRA2 {	get { return rra2.Value; } }

				/// <summary>
				/// Indexed by master state; "Long Tape" appears twice, so states 1 and 2 read the
				/// same.
				/// </summary>
				static string[] masterStateText = {"Unused","Long Tape","Long Tape","Idle","Motor Run","Motor Halt","Hunting","Running","Wait Min.","Error"};
				static string[] subStateText = {"Unused","RRA Init","RRA Only","Sample","Wait Other","Error"};

				/// <summary>
				/// Master state 6 ("Hunting") is described by the sub-state table instead of its
				/// own entry, and an out-of-range index in either table falls back to the table's
				/// last entry, "Error". For example, master 6 with sub 2 gives "RRA Only", master 6
				/// with sub 9 gives "Error", and master 12 gives "Error".
				/// </summary>
				static string _getStateText(byte masterState,byte subState)
				{	if(masterState==6)
						return (subState<subStateText.Length)?subStateText[subState]:subStateText[subStateText.Length-1];
					else 
						return (masterState<masterStateText.Length)?masterStateText[masterState]:masterStateText[masterStateText.Length-1];
				}

                /// <summary>
                /// Set by CoreResultsV4.XRef from the matching H2S analog input; while it is null
                /// the channel is hidden and takes the generic localized name.
                /// </summary>
                internal string ChName = null;

				public override bool Visible { get { return ChName!=null; } }
				public override string ObjectName { get { return (ChName!=null)?ChName:Language.Name(244); } /*Tape Stats*/ }

				public TapeStats(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }
			}
			//private class TapeStats
			// class ResultAI : IOResult
			private class ResultAI : DeviceObject, IIOResult
			{
				/// <summary>
				/// Byte size of one result entry: a 4-byte raw input followed by a 4-byte scaled
				/// output.
				/// </summary>
				internal const int Sz = 8;

				/// <summary>
				/// Raw integer reading; InputValueInt returns it as is and InputValue converts it
				/// to float.
				/// </summary>
				[ObjectID(7)] private DTInt32 unscaledInput;
				[ObjectID(7)] public Int32 InputValueInt { get { return unscaledInput.Value; } }
				[ObjectID(7)] public Single InputValue { get { return Convert.ToSingle(unscaledInput.Value); } }
				[ObjectID(8)] private DTSingle scaledOutput;
				[ObjectID(8)] public Single OutputValue { get { return scaledOutput.Value; } }

				public ResultAI(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }
				/// <summary>
				/// Takes its name from the analog input setup entry with the same ordinal, so
				/// result and setup arrays have to line up index for index.
				/// </summary>
				public override string ObjectName
				{	get
					{	IAnalogIns setting = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
						return _getIOName("Analog In",(setting!=null)?setting.AnalogInputs:null,this);
					}
				}
				/// <summary>
				/// Shows the raw and scaled values with two decimals; an integer raw value of 12
				/// with scaled 3.5 prints "12.00 -&gt; 3.50".
				/// </summary>
				public override string ToString()
				{	return string.Format("{0:F2} -> {1:F2}",unscaledInput.Value,scaledOutput.Value);
				}
			}
			//private class ResultAI
			private class ResultFI : DeviceObject, IIOResult
			{
				internal const int Sz = 8;

				/// <summary>
				/// Same layout as ResultAI: raw integer input then scaled float output.
				/// </summary>
				[ObjectID(7)] private DTInt32 unscaledInput;
				[ObjectID(7)] public Int32 InputValueInt { get { return unscaledInput.Value; } }
				[ObjectID(7)] public Single InputValue { get { return Convert.ToSingle(unscaledInput.Value); } }
				[ObjectID(8)] private DTSingle scaledOutput;
				[ObjectID(8)] public Single OutputValue { get { return scaledOutput.Value; } }

				public ResultFI(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }
				public override string ObjectName
				{	get
					{	IFrequencyIns setting = App[SectionCode.Setup_Frequency_Input] as IFrequencyIns;
						return _getIOName("Freq. In",(setting!=null)?setting.FrequencyInputs:null,this);
					}
				}
				public override string ToString()
				{	return string.Format("{0:F2} -> {1:F2}",unscaledInput.Value,scaledOutput.Value);
				}
			}
			// class ResultAO : IOResult
			private class ResultAO : DeviceObject, IIOResult
			{
				internal const int Sz = 8;

				[ObjectID(7)] private DTSingle unscaledInput;
				[ObjectID(7)] public Single InputValue { get { return unscaledInput.Value; } }
				[ObjectID(8)] private DTSingle scaledOutput;
				[ObjectID(8)] public Single OutputValue { get { return scaledOutput.Value; } }

				public ResultAO(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }
				public override string ObjectName
				{	get
					{	IAnalogOuts setting = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
						return _getIOName("Analog Out",(setting!=null)?setting.AnalogOutputs:null,this);
					}
				}
				public override string ToString()
				{	return string.Format("{0:F2} -> {1:F2}",unscaledInput.Value,scaledOutput.Value);
				}
			}
			//private class ResultAO
			private class ResultFO : DeviceObject, IIOResult
			{
				internal const int Sz = 8;

				[ObjectID(7)] private DTSingle unscaledInput;
				[ObjectID(7)] public Single InputValue { get { return unscaledInput.Value; } }
				[ObjectID(8)] private DTSingle scaledOutput;
				[ObjectID(8)] public Single OutputValue { get { return scaledOutput.Value; } }

				public ResultFO(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }
				public override string ObjectName
				{	get
					{	IFrequencyOuts setting = App[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
						return _getIOName("Freq. Out",(setting!=null)?setting.FrequencyOutputs:null,this);
					}
				}
				public override string ToString()
				{	return string.Format("{0:F2} -> {1:F2}",unscaledInput.Value,scaledOutput.Value);
				}
			}

			// class MasterPollStatus
			private class MasterPollStatus : DeviceObject, IMasterPollStats
			{
				/// <summary>
				/// Four 32-bit counters, 16 bytes per poll entry.
				/// </summary>
				internal const int Sz = 16;

				[ObjectID(470)] private DTUInt32 total;	// 670	Poll 0
				[ObjectID(473)] private DTUInt32 noResponse;	// 673	Poll 3
				[ObjectID(472)] private DTUInt32 badData;	// 672	Poll 2
				[ObjectID(474)] private DTUInt32 consecutiveFailures;	// 674	Poll 4

				[ObjectID(470)] public UInt32 Total { get { return total.Value; } }
				[ObjectID(473)] public UInt32 NoResponse { get { return noResponse.Value; } }
				[ObjectID(472)] public UInt32 BadData { get { return badData.Value; } }
				[ObjectID(474)] public UInt32 ConsecutiveFails { get { return consecutiveFailures.Value; } }

				public MasterPollStatus(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
					: base(pIObj,objId,ofs,idx,fi) { }

				/// <summary>
				/// Ordinals below 8 look up a read poll by the same index, and ordinals from 8 up
				/// look up a write control at ordinal minus 8. A null name means the setup has no
				/// entry at that position, for example ordinal 10 when only two controls exist.
				/// </summary>
				public override string ObjectName
				{	get
					{	if(Ordinal<8)
						{	IModbusMasterRead iRd = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
							if(Ordinal<iRd.Polls.Count) return iRd.Polls[Ordinal].Name;
						}
						else
						{	int x = Ordinal-8;
							IModbusMasterWrite iWr = App[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
							if(x<iWr.Controls.Count) return iWr.Controls[x].Name;
						}
						return null;
					}
				}
			}

			// class DTMasterPoll
			private class DTMasterPoll : DeviceObject
			{	public override string Text { get { return children.Length.ToString(); } }
				public override edbDataTypeCode DataType { get { return edbDataTypeCode.Complex; } }
				/// <summary>
				/// 1664 bits equals 13 entries × 16 bytes × 8 bits, the full poll status array.
				/// </summary>
				public override int BitSize { get { return 1664; } }
				public override void Validate()	{	}
				/// <summary>
				/// Read, Write and Translate do nothing because this node owns no bytes of its own;
				/// the underlying poll entries carry the data.
				/// </summary>
				public override void Read(System.IO.Stream stream) { }
				public override void Write(System.IO.Stream stream) {}
				public override void Translate(object obj) {}

				/// <summary>
				/// Collects only the entries that setup defines: read polls from ordinal 0 and
				/// write controls from ordinal 8. For example, 3 polls and 2 controls give items 0,
				/// 1, 2, 8 and 9.
				/// </summary>
				public DTMasterPoll(DTArray<IMasterPollStats> pIObj, IModbusMasterRead iRd, IModbusMasterWrite iWr)
					: base(pIObj, 442, pIObj.ByteOffset, -1, null)
				{ List<IDeviceObject> all = new List<IDeviceObject>();
					for(int x=0;x<iRd.Polls.Count;x++)
						all.Add(pIObj.GetAbsItem(x));
					for(int x=0;x<iWr.Controls.Count;x++)
						all.Add(pIObj.GetAbsItem(x+8));
					children = all.ToArray();
				}
			}

            #region Interface Methods
            public IAnalysisRuntime AnalysisRuntime1 { get { return analysis1; } }
            public IAnalysisRuntime AnalysisRuntime2 { get { return analysis2; } }
            public DTAnalysisTicks15 Elapsed { get { return analysis1.Elapsed; } }
            public DTAnalysisTicks15 TotalTicks { get { return analysis1.Cycle; } }
            public byte State { get{ return analysis1.MachineState; } }
            public byte CurrentStream { get { return analysis1.StreamID; } }
            public byte CurrentStreamEventType
            {   get
                {   if(analysis1.AnalysisID<10)
                        return ((analysisCmds[analysis1.AnalysisID] & (MAX_TIMED_EVENTS))!=0) ? (byte)1 : (byte)0;
                    return 0;
                }
            }

            public byte CurrentStreamRunTotal { get { return analysis1.TargetRunCount; } } 
            public byte CurrentStreamRunCount { get { return analysis1.CurrentRunCount; } }
            public byte CurrentCalTbl { get { return 0; } }
            public byte PurgingStream { get { return analysis1.PurgingStream; } }
            public UInt16 PurgeTimeRemaining { get { return analysis1.PurgeTicksRemaining; } }
            public bool HaltCommanded
            {   get
                {   byte flgs = haltStatusFlags.Value;
                    // Reads as not commanded when no flag is set or when bit 0 is set; for
                    // example, 0x02 gives true and 0x03 gives false.
                    if((flgs==0)||((flgs & (1<<0))!=0))
                        return false;
                    return true;
                }
            }
            /// <summary>
            /// These three status queries return fixed false values here rather than reading any
            /// field.
            /// </summary>
            public bool Halted { get { return false; } }
            public bool IsCalActive { get { return false; } }
            public bool IsPurgingNext { get { return false; } }
            public uint Timestamp { get { return timestamp.RawValue; } }
            public UInt32 Dis { get { return discreteInputs.Value; } }
            /// <summary>
            /// Only the low 32 output bits; DosExtented returns all 64.
            /// </summary>
            public UInt32 Dos { get { return (UInt32)(discreteOutputs.Value & 0xffffffff); } }
            public UInt32 Latched { get { return latchFlags.Value; } }
            public UInt32 Alarms { get { return alarmFlags.Value; } }
            public UInt32 Events { get { return eventFlags.Value; } }
            /// <summary>
            /// The raw value is fixed point with 8 fractional bits; a raw 6400 becomes 25.0.
            /// </summary>
            public float BoardTemp { get { return boardTemp.Value / 256f; } }
            public TDeviceArray<IStreamQueueItem> StreamQueue { get { return analysisQueue; } }
            public byte[] CommandCodes { get { return analysisCmds.ToArray(); } }
            public IIOResult[] AIs { get { return analogInputs.ToArray(); } }
            public IIOResult[] AOs { get { return analogOutputs.ToArray(); } }
            public IIOResult[] FIs { get { return frequencyInputs.ToArray(); } }
            public IIOResult[] FOs { get { return frequencyOutputs.ToArray(); } }
            public DTArray<DTUInt16TimerSeconds> AlarmTimers { get { return alarmTicks; } }

            /// <summary>
            /// Linear scan of all queue entries comparing the low-nibble StreamID with the
            /// argument.
            /// </summary>
            public bool IsQueued(int streamID){ for(int x=0;x<analysisQueue.Length;x++) if(analysisQueue[x].StreamID==streamID) return true; return false; }
            /// <summary>
            /// The argument is compared with each runtime's StreamID. Purging is reported only
            /// while purge ticks remain and the machine state is 2 or below, the states
            /// AnalysisStateDesc calls Idle, Stream Switch and Purge. A stream that neither runtime
            /// is on is Queued if any queue entry names it, and Idle otherwise.
            /// </summary>
            public edbProductStreamState GetStreamState(int analysisID)
            {   if(analysisID==analysis1.StreamID)
                {   if((analysis1.PurgeTicksRemaining>0)&&(analysis1.MachineState<=2))
                        return edbProductStreamState.Purging;
                    return edbProductStreamState.Running;               // active & buffering
                }
                else if(analysisID==analysis2.StreamID)
                {   if((analysis2.PurgeTicksRemaining>0)&&(analysis2.MachineState<=2))
                        return edbProductStreamState.Purging;
                    return edbProductStreamState.Running;               // active & buffering
                }
                return IsQueued(analysisID)?edbProductStreamState.Queued:edbProductStreamState.Idle; 
            }

            public byte BypassFlags { get { return bypassStatusFlags.Value; } }
            public String BypassTmout { get { return bypassExitTmout1Hz.Text; } }
            public byte HaltFlags { get { return haltStatusFlags.Value; } }
            public String HaltTmout { get { return haltExitTmout1Hz.Text; } }
            public UInt16 Lockouts { get { return lockoutFlags.Value; } }
            public DTBytes Datablob { get{ return datablob; } }
            public UInt64 DosExtented { get { return discreteOutputs.Value; } }
            /// <summary>
            /// Maps machine states 1 to 5 to text, and any other state stays "Idle". When a halt is
            /// commanded, state 0 becomes "Halted" and the other states get "(Halt Pending)"
            /// appended; for example, state 4 gives "Analysis (Halt Pending)".
            /// </summary>
            public String AnalysisStateDesc(IAnalysisRuntime pAna)
            {   
                AnalysisStats numeric = pAna as AnalysisStats;
                string mstate = "Idle";
                switch(numeric.MachineState)
                {   case 1: mstate="Stream Switch"; break;
                    case 2: mstate="Purge"; break;
                    case 3: mstate="Buffering"; break;
                    case 4: mstate="Analysis"; break;
                    case 5: mstate="Finalize"; break;
                }
                if(HaltCommanded)
                {   if(numeric.MachineState==0) mstate="Halted";
                    else mstate=String.Format("{0} {1}",mstate,"(Halt Pending)");
                }
                return mstate;
            }
            /// <summary>
            /// Looks up the analysis by the runtime's AnalysisID in the IHybridAnalyses section
            /// that App returns for 24u. While the runtime is purging its own stream it shows the
            /// remaining purge time, as in "Name (-time)"; otherwise it shows run progress, as in
            /// "Name (2 of 3)". Machine state 0 or a missing analysis gives an empty string.
            /// </summary>
            public String AnalysisNameText(IAnalysisRuntime pAna)
            {   
                AnalysisStats numeric = pAna as AnalysisStats;
                IHybridAnalyses array = pAna.App[24u] as IHybridAnalyses;
                IHybridAnalysis analysis = array.Array[numeric.AnalysisID];
                if(analysis!=null && pAna.MachineState>0)
                {   if(numeric.PurgeTicksRemaining>0 && numeric.StreamID==numeric.PurgingStream)
                        return String.Format("{0} (-{1})",analysis.Name,DTAnalysisTicks15.Format(numeric.PurgeTicksRemaining));
                    else return String.Format("{0} ({1} of {2})",analysis.Name,numeric.CurrentRunCount,numeric.TargetRunCount);
                }
                return String.Empty;
            }
            /// <summary>
            /// Same purge test that AnalysisNameText uses: ticks remaining and the runtime's stream
            /// equal to its purging stream.
            /// </summary>
            public bool IsPurging(IAnalysisRuntime pAna)
            {   AnalysisStats numeric = pAna as AnalysisStats;
                return (numeric.PurgeTicksRemaining>0 && numeric.StreamID==numeric.PurgingStream);
            }
            public TDeviceArray<IMasterPollStats> PollStats { get { return pollStats; } }
            // tape used
            public float TapeRemaining { get { return tapeRemaining.Value; } }
            public float DaysLeft { get { return estimatedTapeLifeDays.Value; } }
            public DTAnalysisTicks15 TapeAnalysisTime { get { return tapeTicks15Hz; } }

            public ITapeStats TapeStats1 { get { return tape1; } }
            public ITapeStats TapeStats2 { get { return tape2; } }

            /// <summary>
            /// Converts the signed integer tape-used count to float without scaling it.
            /// </summary>
            public float TapeUsed { get { return slope.Value / 1.0f; } }
                #endregion

                #region Base Methods

            /// <summary>
            /// Section ID 236, mapped as the core system results section.
            /// </summary>
            public CoreResultsV4(IDeviceApplication pIApp)
					: base(pIApp,236,SectionCode.Results_Core_System,34,0) { }

			/// <summary>
			/// Builds the browsable list from the section's children. The poll status child (442)
			/// is replaced by one DTMasterPoll summary when any polls or controls are configured,
			/// followed by the blob objects. The logic diagram child (526) is replaced by its first
			/// N sub-values, each renamed after its diagram, where N is the count of UI element
			/// diagrams. Any other child is added only when it is non-null and visible.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{	List<IDeviceObject> results = new List<IDeviceObject>();
				for(int i=0;i<children.Length;i++)
					switch(children[i].ObjectID)
					{	case 442:
							IModbusMasterRead iRd = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
							IModbusMasterWrite iWr = App[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
							if(iRd.Polls.Count+iWr.Controls.Count>0)
								results.Add(new DTMasterPoll(this.pollStats,iRd,iWr));
							if(this.childrenOfTheBlob.Count>0)
								results.AddRange(this.childrenOfTheBlob);
							break;
						case 526:
							LogicDiagrams ld = App[SectionCode.Setup_Logic_Diagrams] as LogicDiagrams;
							IDeviceObject[] dobjs = logicDiagrams.GetActiveChildren();
							for(int x=0;x<ld.UIElementDiagrams.Count;x++)
							{	((DTSingle)dobjs[x]).SetName(ld.UIElementDiagrams[x].Name);
								results.Add(dobjs[x]);
							}
							break;
						default:
							if((children[i]!=null)&&(children[i].Visible))
								results.Add(children[i]);
							break;
					}
				return results.ToArray();
			}

			public override UInt16 AccessSize(int recordCount) { return (UInt16)Sz; }

			public override void XRef(IDeviceObject pIObj)
			{
				// A null argument refreshes every cross reference, and otherwise only the block
				// tied to the changed setup section runs.
				if((pIObj==null)||(pIObj.Section.SectionID==SectionCode.Setup_Master_Polls))
				{	IModbusMasterRead master = App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
					ProtocolCategories.MapRegistersFromPolls(this,master,childrenOfTheBlob,datablob);
				}

				if((pIObj==null) || (pIObj.Section.SectionID==SectionCode.Setup_Analog_Input))
				{	IAnalogIns ins = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // Names are cleared first, so a tape channel with no matching H2S input is
                    // hidden again.
                    tape1.ChName = tape2.ChName = null;

                /* Device now maps unused H2s sensors to available AI outputs - so this is a hack to make them
                 * look the way existing loggers expect them to. */
                    for(int x=0; x<ins.AnalogInputs.Count; x++)
					{	if(ins.AnalogInputs[x].SensorClass==edbSensorClass.H2S)
						{	if(tape1.ChName==null)
								tape1.ChName = ins.AnalogInputs[x].Name;
							else
                                tape2.ChName = ins.AnalogInputs[x].Name;
						}
					}
				}
			}
			#endregion
		}
		//class CoreResultsV4

		// class DeviceControl
		private class DeviceControl : DeviceSection, IBitArray
		{
			/// <summary>
			/// Fixed access size in bytes, returned for any record count.
			/// </summary>
			public const int Sz = 46;

			DTUInt32 pseudoInputs;
			DTUInt32 systemFlags;
			[FieldSize(1,10)] DTBytes analysisCmds;	// 712	Analysis Commands
			[ObjectID(576)][CrossReference(SectionCode.Setup_Periodic_Sampling)] DTBits<UInt64> trendReset;
			[ObjectID(642)][FieldSize(4,4)] DTSingles userControls;
			[ObjectID(647)] DTUInt32 userSignature;

			public DeviceControl(IDeviceApplication pIApp)
					: base(pIApp,390,SectionCode.Device_Control,33,0) { }

			/// <summary>
			/// Builds bit objects in a fixed order: pseudo discrete inputs, system flags, sensor
			/// resets, then three bits per analysis. Each group depends on a setup section read
			/// through App at call time.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{	List<IDeviceObject> results = new List<IDeviceObject>();
                IApplicationIO io = App[SectionCode.Setup_IOChannels] as IApplicationIO;

                IDiscreteIns diIns = App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				// Discrete inputs 4 and above map to pseudoInputs bits starting at 0; for example,
				// input 6 uses bit 2.
				for(int x=4;x<diIns.DiscreteInputs.Length;x++)
					results.Add(new DTBit(this,diIns.DiscreteInputs.GetAbsItem(x).ObjectName,pseudoInputs.ByteOffset,x-4));

				// system flag bits
				results.Add(new DTBit(this,393,systemFlags.ByteOffset,0,edbDataTypeCode.Bit0));	// confirm stream switch w/ sample, stream 1
                results.Add(new DTBit(this,394,systemFlags.ByteOffset,1,edbDataTypeCode.Bit1));	// confirm stream switch w/ sample, stream 1
                results.Add(new DTBit(this,422,systemFlags.ByteOffset,2,edbDataTypeCode.Bit2));				// collect active stream sample
                results.Add(new DTBit(this,423,systemFlags.ByteOffset,3,edbDataTypeCode.Bit3));			// collect inactive stream sample
                // The stepper bit (bit 4) is listed only when the I/O setup reports a stepper, so
                // the bit numbers of the other flags do not shift.
                if(io.HasStepper)   // 395	Force stepper forward
                    results.Add(new DTBit(this,395,systemFlags.ByteOffset,4,edbDataTypeCode.Bit4));

				results.Add(new DTBit(this,String.Format("{0} #1",Language.Name(648)),systemFlags.ByteOffset,5));	// reset usage hours, ch1
				results.Add(new DTBit(this,String.Format("{0} #2",Language.Name(648)),systemFlags.ByteOffset,6));	// reset usage hours, ch2
				// Quick tape flags are bits 8 and 9, listed before the inhibit traps flag at bit
				// 7.
				results.Add(new DTBit(this,String.Format("{0} #1",Language.Name(711)),systemFlags.ByteOffset,8));	// quick tape ch1
				results.Add(new DTBit(this,String.Format("{0} #2",Language.Name(711)),systemFlags.ByteOffset,9));	// quick tape ch2
				results.Add(new DTBit(this,693,systemFlags.ByteOffset,7,edbDataTypeCode.Bit7));			// inhibit traps

				// sensor reset bits
				IAnalogIns ins = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
				for(int x=0;x<ins.AnalogInputs.Count;x++)
				{	IAnalogIn analog = ins.AnalogInputs[x];
					// Unused sensors are skipped but still keep their bit position, because the
					// bit index comes from the input's ordinal and not from the loop counter.
					if(analog.SensorClass==edbSensorClass.Unused) continue;

					// Sensor reset bits start after the discrete input bits; input ordinal n uses
					// bit MAX_DISCRETE_INPUT + n of systemFlags.
					results.Add(new DTBit(this,String.Format("{0} {1}",Language.Name(649),analog.Name),systemFlags.ByteOffset,MAX_DISCRETE_INPUT+analog.Ordinal));	// sensor reset chan
				}

				// analysis flags
				IHybridAnalyses anas = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
				for(int x=0;x<anas.Array.Count;x++)
				{	UInt32 offAnas = analysisCmds.ByteOffset+(uint)x;
					results.Add(new DTBit(this,String.Format("{0} {1}",anas.Array[x].ObjectName,Language.Name(400)),offAnas,0));	// analysis ena
					results.Add(new DTBit(this,String.Format("{0} {1}",anas.Array[x].ObjectName,Language.Name(401)),offAnas,2));	// analysis start
					results.Add(new DTBit(this,String.Format("{0} {1}",anas.Array[x].ObjectName,Language.Name(402)),offAnas,3));	// analysis collect
				}

				return results.ToArray();
			}

            public override ushort AccessSize(int recordCount) { return Sz; }

			public override void XRef(IDeviceObject pIObj) {	}

			#region IBitArray Members

			/// <summary>
			/// Reads return false for any index and writes are discarded; callers reach the control
			/// bits through the DTBit objects from GetActiveChildren.
			/// </summary>
			public bool this[int index]
			{	get	{ return false; }
				set { }
			}

			#endregion
		}
		//class DeviceControl

		private partial class PeriodicSampleResults : DeviceSection
		{
			/// <summary>
			/// Up to 64 records of 44 bytes each, 2816 bytes in all.
			/// </summary>
			internal const int Sz = 64*44;	// [64]

			[ObjectID(237)][DeviceArray(typeof(Record),64,false,true)][InheritLvlUp][CrossReference(SectionCode.Setup_Periodic_Sampling)] DTArray<Record> items;

			public PeriodicSampleResults(IDeviceApplication pIApp)
					: base(pIApp,237,SectionCode.Results_Periodic_Sampling,66,0) {	}

			/// <summary>
			/// Resizes the record array to the number of periodic sampling setup entries, or to 0
			/// when that section is missing, then links each record to the setup entry at the same
			/// index.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if((pIObj==null) || (pIObj.Section.SectionID==SectionCode.Setup_Periodic_Sampling))
				{	IPeriodSamples iPS = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
					items.Count = (iPS!=null)?iPS.Array.Count:0;
					for(int i=0;i<items.Count;i++) items[i].XRef(iPS.Array[i]);
				}
			}

			/// <summary>
			/// Scales with the requested count at 44 bytes per record; for example, 10 records give
			/// 440 bytes.
			/// </summary>
			public override UInt16 AccessSize(int recordCount)
			{	return (UInt16)(recordCount*44);
			}

		}
	}
}
