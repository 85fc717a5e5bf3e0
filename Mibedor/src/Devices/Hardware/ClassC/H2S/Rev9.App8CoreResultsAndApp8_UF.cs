/*
 * Models the result, parameter, periodic-sample and control sections of one H2S analyzer
 * application revision, and builds the App8_UF application from these sections and shared ones.
 * CoreResultsX exposes backing device fields as read-only properties. It derives board
 * temperature, flag bits, stream-queue entries and each stream's running, purging, queued or idle
 * state from those raw values. App8_UF's constructor creates every section in a fixed list, hands
 * the list to _setAppAndIO, and then registers three dictionaries. Periodic-sample result records
 * take an analog or a discrete shape when XRef matches them against the periodic-sampling setup
 * section.
 */
using Mibedor.Devices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.IO;

using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware.ClassC.H2S;
// ClassC sections whose layout is the Valnoria one.
using Alarms1 = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.Alarms;
using CalculationBlockR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CalculationBlocksR;
using EventMonitors = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.EventMonitors;
using ModbusSlave = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ModbusSlave;
using PeriodicSamples = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSamples;
using ProcessStreamR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ProcessStreamR;
using SystemBasics = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.SystemBasics;
using StreamLockouts = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.StreamLockouts;
// The monitored-events list, the same as the Hybrid one.
using DictionaryEventsTrapOnly = Mibedor.Devices.Hardware.ClassE.Hybrid.DictionaryEventsTrapOnly;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
	internal partial class Rev9
	{
		#region Version 9.8.0

		private partial class App8 : BaseApp
		{
			#region H2SApp Section

			internal partial class CoreResultsX : DeviceSection, ICoreResultsPD_9_8
			{
				/// <summary>
				/// Receives the owning application and passes it to the base section together with
				/// the Results_Core_System section code and fixed numeric arguments.
				/// </summary>
				public CoreResultsX(IDeviceApplication pIApp) : base(pIApp, 236, SectionCode.Results_Core_System, 34, 0) { }

				#region ICoreResults
				[ObjectID(48)]
				public DTAnalysisTicks15 Elapsed { get { return analysisTime; } }
				[ObjectID(49)]
				public DTAnalysisTicks15 TotalTicks { get { return cycleTime; } }
				[ObjectID(50)]
				public byte State { get { return analysisState.Value; } }
				[ObjectID(51)]
				public byte CurrentStream { get { return runningStream.Value; } }
				[ObjectID(52)]
				public byte CurrentStreamEventType { get { return runningStreamEvent.Value; } }
				[ObjectID(53)]
				public byte CurrentStreamRunTotal { get { return runningStreamTotalRuns.Value; } }
				[ObjectID(54)]
				public byte CurrentStreamRunCount { get { return runningStreamCurrentRun.Value; } }
				[ObjectID(55)]
				public byte CurrentCalTbl { get { return calTable.Value; } }
				[ObjectID(56)]
				public byte PurgingStream { get { return purgingStream.Value; } }
				[ObjectID(57)]
				public ushort PurgeTimeRemaining { get { return purgeTimeRemaining.Value; } }
				/// <summary>
				/// This property and the next three each read one bit of the same flags field. The
				/// bit positions passed to GetBitState are 0, 1, 2 and 3.
				/// </summary>
				[ObjectID(58)]
				public bool HaltCommanded { get { return Miscellaneous.GetBitState(flags.Value, 0); } }
				[ObjectID(59)]
				public bool Halted { get { return Miscellaneous.GetBitState(flags.Value, 1); } }
				[ObjectID(60)]
				public bool IsCalActive { get { return Miscellaneous.GetBitState(flags.Value, 2); } }
				[ObjectID(61)]
				public bool IsPurgingNext { get { return Miscellaneous.GetBitState(flags.Value, 3); } }
				/// <summary>
				/// Returns the timestamp's raw 32-bit value rather than a converted time.
				/// </summary>
				[ObjectID(62)]
				public uint Timestamp { get { return timestamp.RawValue; } }

				[ObjectID(66)]
				public uint Dis { get { return discreteInputs.Value; } }
				[ObjectID(67)]
				public uint Dos { get { return discreteOutputs.Value; } }
				[ObjectID(68)]
				public uint Latched { get { return latchedAlarms.Value; } }
				[ObjectID(69)]
				public uint Alarms { get { return alarms.Value; } }
				[ObjectID(70)]
				public uint Events { get { return events.Value; } }
				/// <summary>
				/// The device stores twice the temperature, so the raw value is halved. For
				/// example, a raw 85 gives 42.5, and the resolution is 0.5.
				/// </summary>
				[ObjectID(71)]
				public float BoardTemp { get { return boardTemp.Value / 2.0f; } }

				[ObjectID(73)]
				public TDeviceArray<IStreamQueueItem> StreamQueue { get { return streamQueue; } }
				[ObjectID(74)]
				public byte[] CommandCodes { get { return streamCmds.Value; } }

				/// <summary>
				/// Each of the four I/O result properties calls ToArray on its backing collection
				/// at every read.
				/// </summary>
				[ObjectID(75)]
				public IIOResult[] AIs
				{
					get
					{
						return analogInputs.ToArray();
					}
				}
				[ObjectID(76)]
				public IIOResult[] AOs
				{
					get
					{
						return analogOutputs.ToArray();
					}
				}
				[ObjectID(77)]
				public IIOResult[] FIs
				{
					get
					{
						return frequencyInputs.ToArray();
					}
				}
				[ObjectID(78)]
				public IIOResult[] FOs
				{
					get
					{
						return frequencyOutputs.ToArray();
					}
				}
				#endregion

				/// <summary>
				/// Scans the queue from the start and stops at the first entry whose StreamID
				/// matches. An empty queue returns false. Queue entries keep only three bits of
				/// stream ID, so streamID values above 7 never match.
				/// </summary>
				public bool IsQueued(int streamID)
				{
					for (int i = 0; i < streamQueue.Length; i++)
						if (streamQueue[i].StreamID == streamID)
							return true;
					return false;
				}

				/// <summary>
				/// The order of the checks decides the result: the running stream is tested first,
				/// then the purging stream, then the queue. A stream that is none of these is Idle.
				/// </summary>
				public edbProductStreamState GetStreamState(int streamID)
				{
					if (streamID == runningStream.Value)
					{
						// The running stream counts as Purging only while purge time remains and
						// analysisState is 2 or less. For example, purgeTimeRemaining 12 with
						// analysisState 1 gives Purging, while the same purge time with
						// analysisState 4 gives Running.
						if (purgeTimeRemaining.Value > 0 && !(analysisState.Value > 2))
							return edbProductStreamState.Purging;
						else
							return edbProductStreamState.Running;
					}
					else if (streamID == purgingStream.Value)
						return edbProductStreamState.Purging;
					else
						return IsQueued(streamID) ? edbProductStreamState.Queued : edbProductStreamState.Idle;
				}

				/// <summary>
				/// Uses the setup object at the same ordinal as this result for the name. If the
				/// array is null, or the lookup gives no IDeviceObject, the name falls back to the
				/// default plus a 1-based number, so ordinal 2 with "Analog In" gives "Analog In
				/// #3".
				/// </summary>
				private static string _getIOName(string defName, IDeviceArray array, IDeviceObject me)
				{
					IDeviceObject doObj = array != null ? array.GetAbsObject(me.Ordinal) as IDeviceObject : null;
					return (doObj != null) ? doObj.ObjectName : string.Format("{0} #{1}", defName, me.Ordinal + 1);
				}

				#region DTIOResult Class
				/// <summary>
				/// Each I/O result record is 8 bytes: two 4-byte singles holding the unscaled input
				/// and the scaled output, under object IDs 7 and 8. The four record classes differ
				/// only in where they look up their names.
				/// </summary>
				private class RecordAIRes : DeviceObject, IIOResult
				{
					internal const int Sz = 8;
					[ObjectID(7)]
					DTSingle unscaledInput;
					[ObjectID(8)]
					DTSingle scaledOutput;
					public float InputValue { get { return unscaledInput.Value; } }
					public float OutputValue { get { return scaledOutput.Value; } }

					public RecordAIRes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

					public override string ObjectName
					{
						get
						{
							// Takes the name from the analog-input setup section. If that section
							// is absent or is not IAnalogIns, the default "Analog In #n" is used.
							IAnalogIns ain = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
							return _getIOName("Analog In", ain != null ? ain.AnalogInputs : null, this);
						}
					}

					public override string ToString()
					{
						return string.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
					}
				}

				private class RecordAORes : DeviceObject, IIOResult
				{
					internal const int Sz = 8;
					[ObjectID(7)]
					DTSingle unscaledInput;
					[ObjectID(8)]
					DTSingle scaledOutput;
					public float InputValue { get { return unscaledInput.Value; } }
					public float OutputValue { get { return scaledOutput.Value; } }

					public RecordAORes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

					public override string ObjectName
					{
						get
						{
							// If the analog-output setup section is absent or is not IAnalogOuts,
							// _getIOName falls back to "Analog Out #n".
							IAnalogOuts aout = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
							return _getIOName("Analog Out", aout != null ? aout.AnalogOutputs : null, this);
						}
					}

					public override string ToString()
					{
						return string.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
					}
				}

				private class RecordFIRes : DeviceObject, IIOResult
				{
					internal const int Sz = 8;
					[ObjectID(7)]
					DTSingle unscaledInput;
					[ObjectID(8)]
					DTSingle scaledOutput;
					public float InputValue { get { return unscaledInput.Value; } }
					public float OutputValue { get { return scaledOutput.Value; } }

					public RecordFIRes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

					public override string ObjectName
					{
						get
						{
							// Looks up frequency-input names in the section registered under the
							// analog-input setup code. If that section is not IFrequencyIns, the
							// default "Freq In #n" is used.
							IFrequencyIns fin = App[SectionCode.Setup_Analog_Input] as IFrequencyIns;
							return _getIOName("Freq In", fin != null ? fin.FrequencyInputs : null, this);
						}
					}

					public override string ToString()
					{
						return string.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
					}
				}

				private class RecordFORes : DeviceObject, IIOResult
				{
					internal const int Sz = 8;
					[ObjectID(7)]
					DTSingle unscaledInput;
					[ObjectID(8)]
					DTSingle scaledOutput;
					public float InputValue { get { return unscaledInput.Value; } }
					public float OutputValue { get { return scaledOutput.Value; } }

					public RecordFORes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

					public override string ObjectName
					{
						get
						{
							// Looks up frequency-output names in the section registered under the
							// analog-output setup code. Without IFrequencyOuts, the default "Freq
							// Out #n" name results.
							IFrequencyOuts fout = App[SectionCode.Setup_Analog_Output] as IFrequencyOuts;
							return _getIOName("Freq Out", fout != null ? fout.FrequencyOutputs : null, this);
						}
					}

					public override string ToString()
					{
						return string.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
					}
				}
				#endregion

				#region DTStreamQueueItem Class
				/// <summary>
				/// One queue entry is one byte. The low three bits are the stream ID (0 to 7) and
				/// the upper five are the event index (0 to 31). For example, 0x1A (26) decodes as
				/// 26 &amp; 7 = 2 for the stream and 26 &gt;&gt; 3 = 3 for the event.
				/// </summary>
				private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
				{
					byte value;
					public override string Text
					{
						get
						{
							byte streamID = (byte)(value & 0x07);
							byte eventIndex = (byte)(value >> 3);

							// An unknown stream ID gives an empty string rather than a label.
							IProductStream pStream = App.GetStream(streamID);
							if (pStream != null)
							{
								// An event index equal to the WaitFor length, or one past it, is
								// shown as manual. Any smaller index names the event type of that
								// WaitFor entry.
								if (eventIndex == pStream.WaitFor.Length + 1)
									return string.Format("{0} [Ev:Manual]", pStream.Name);
								else if (eventIndex == pStream.WaitFor.Length)
									return string.Format("{0} [Ev:Manual]", pStream.Name);
								else
									return string.Format("{0} [Ev:{1}]", pStream.Name, App.GetEventType(pStream.WaitFor[eventIndex].EventIndex));
							}
							else
								return string.Empty;
						}
					}
					/// <summary>
					/// Assignments are ignored, so the byte changes only through Read.
					/// </summary>
					public object Value { get { return value; } set { } }
					public byte Event
					{
						get { return (byte)(value >> 3); }
					}
					public byte StreamID
					{
						get { return (byte)(value & 0x07); }
					}
					public override edbDataTypeCode DataType { get { return edbDataTypeCode.Byte; } }
					public override int BitSize { get { return 8; } }

					public override void Validate() { }
					/// <summary>
					/// Reads and writes exactly one byte, which matches BitSize 8 and the Byte data
					/// type.
					/// </summary>
					public override void Read(Stream stream) { value = Serialization.ReadByte(stream); }
					public override void Write(Stream stream) { Serialization.Write(value, stream); }
					public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, FieldInfo fi) : base(pIObj, objId, offset, index, fi) { }
				}
				#endregion

				/// <summary>
				/// Returns the base children first, then appends every rawData entry in its order.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					List<IDeviceObject> items = new List<IDeviceObject>(base.GetActiveChildren());
					for (int i = 0; i < rawData.Count; i++)
						items.Add(rawData[i]);

					return items.ToArray();
				}

				/// <summary>
				/// Ignores recordCount and always returns the whole section size Sz (303).
				/// </summary>
				public override ushort AccessSize(int recordCount) { return (ushort)Sz; }

				#region Stream Process & Bypass Status
				/// <summary>
				/// Builds a new array from rawData on each read.
				/// </summary>
				public IAnalysisResultItemPD[] Items
				{
					get
					{
						return rawData.ToArray();
					}
				}

				public ushort BypassTmout { get { return bypassExitTmout.Value; } }
				public ushort HaltTmout { get { return haltExitTmout.Value; } }
				public uint BypassFlags { get { return bypassStatusFlags.Value; } }
				public uint HaltFlags { get { return haltStatusFlags.Value; } }
				public DTArray<DTUInt16TimerSeconds> AlarmTimers { get { return alarmTicks; } }
				public ushort ConsecutiveFails { get { return consecutiveFails.Value; } }
				/// <summary>
				/// The two channel codes are turned into text by _channelText rather than returned
				/// as numbers.
				/// </summary>
				public string AI1Code { get { return _channelText(channel1Code.Value); } }
				public string AI2Code { get { return _channelText(channel2Code.Value); } }
				public float LongTapeRunZero { get { return longTapeRunZero.Value; } }
				public float TapeUsed { get { return tapeUsed.Value; } }
				public float TapeRemaining { get { return tapeRemaining.Value; } }
				public float EstDaysRemaining { get { return estDaysRemaining.Value; } }
				#endregion

				/// <summary>
				/// The section's byte length, which AccessSize returns for any record count.
				/// </summary>
				internal static int Sz = 303;
			}
			#endregion
		}
		#endregion

		#region Version 9.8.0-UF
		[Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", 591872, 592227, "Model 330/331 H2S UltraFab", "Rev. 9.8.0-UF")]
		private partial class App8_UF : BaseApp
		{
			#region H2SApp Section

			/// <summary>
			/// Sizes the burst-timer array in Parameters; MAX_PUMPOFF sizes the pump-off timer
			/// array the same way.
			/// </summary>
			const int MAX_BURST = 2;
			const int MAX_PUMPOFF = 4;

			/// <summary>
			/// Adds the sections to a list in a fixed order and passes them as an array to
			/// _setAppAndIO. The three dictionaries are registered only after that call.
			/// </summary>
			public App8_UF(Discovery dInfo)
			{
				List<IDeviceSection> pSections = new List<IDeviceSection>();
				pSections.Add(new ApplicationIO(this));
				pSections.Add(new AnalogIns(this));
				pSections.Add(new DiscreteIns(this));
				pSections.Add(new AnalogOuts(this));
				pSections.Add(new DiscreteOuts(this));
				pSections.Add(new Alarms1(this));
				pSections.Add(new EventMonitors(this));
				pSections.Add(new SystemBasics(this));
				pSections.Add(new Parameters(this));
				pSections.Add(new Pivots(this));
				pSections.Add(new PhysicalProperties(this));
				pSections.Add(new ComponentFactoryCalInfo(this));
				pSections.Add(new ComponentDeviceCalInfo(this));
				pSections.Add(new TimedEvents(this));
				pSections.Add(new ProcessStreams(this));
				pSections.Add(new StreamLockouts(this));
				pSections.Add(new CalculationBlocks(this));
				pSections.Add(new PeriodicSamples(this));
				pSections.Add(new Archives(this));
				pSections.Add(new ModbusSlave(this));
				pSections.Add(new Display(this));
				pSections.Add(new ProcessStreamR(this));
				pSections.Add(new CalculationBlockR(this));
				pSections.Add(new PeriodicSampleRX(this));
				// Reuses App8's core-results section instead of defining a separate one for this
				// application.
				pSections.Add(new App8.CoreResultsX(this));
				// MAX_ANALYSIS_IN_ARCHIVE is passed to AnalysisResults as its second constructor
				// argument.
				pSections.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
				pSections.Add(new DeviceControlX(this));

				_setAppAndIO(dInfo, this, pSections.ToArray());

				_registerDictionary(new DictionaryAnalysisEvents(this, 0));
				_registerDictionary(new DictionaryAnalogOutputOptions(this));
				_registerDictionary(new DictionaryEventsTrapOnly(this));
			}
			#endregion

			#region Parameters Section
			/// <summary>
			/// The application setup section. AccessSize returns its fixed 172-byte length for any
			/// record count.
			/// </summary>
			private class Parameters : DeviceSection, IParametersPD_UF
			{
				private const int Sz = 172;

				[ObjectID(197)]
				DTAnalysisTicks15 longTapeRunTicks;
				[ObjectID(198)]
				DTAnalysisTicks15 absMinAnalysisTicks;
				[ObjectID(200)]
				DTInt32 tapeLengthMM;
				[ObjectID(201)]
				DTSingle mVDeltaOnRra;
				[ObjectID(494)]
				DTBoolean inhibitStreamResetOnLongTapeRun;
				[ObjectID(502)]
				DTBoolean syncH2SGainInCalTables;
				DTUInt16 unused3;
				DTSingle unused4;
				[ObjectID(365)]
				DTSingle minMvForTape;
				/// <summary>
				/// Holds MAX_BURST (2) burst timers; the pump-off array below holds MAX_PUMPOFF (4)
				/// entries and is also marked AddByKeyOnly.
				/// </summary>
				[DeviceArray(typeof(BurstTimer), MAX_BURST, CountSerializationType.CountAll, true, true)]
				DTArray<IBurstTimer> burstTimers;
				[DeviceArray(typeof(PumpOffTimer), MAX_PUMPOFF, CountSerializationType.CountAll, true, true), AddByKeyOnly]
				DTArray<IPumpOffTimer> pumpOffTimers;

				/// <summary>
				/// The two time properties read the tick fields as text and parse assigned strings
				/// back through Translate.
				/// </summary>
				public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
				public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
				/// <summary>
				/// Hidden from browsable property lists. It always reads "0" and discards any
				/// assignment.
				/// </summary>
				[Browsable(false)]
				public string MaxAnalysisTime { get { return "0"; } set { } }
				public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
				public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
				public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
				public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
				public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value = value; } }

				public TDeviceArray<IBurstTimer> BurstTimers { get { return burstTimers; } }
				public TDeviceArray<IPumpOffTimer> PumpOffTimers { get { return pumpOffTimers; } }

				public Parameters(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0) { }
				public override ushort AccessSize(int recordCount) { return Sz; }

				#region BurstTimer Class
				private class BurstTimer : DeviceObject, IBurstTimer
				{
					/// <summary>
					/// The size is 1 + 1 + 4 = 6 bytes: the event byte, the on-time byte and the
					/// 32-bit output mask.
					/// </summary>
					internal const int Sz = sizeof (byte)
						+ sizeof (byte)
						+ sizeof (uint);

					DeviceEvents.TrapOnly evt;
					DTByteTimerSeconds onTime1Hz;
					DTUInt32 ctrl;

					public DeviceEvents.TrapOnly Event { get { return evt; } set { evt = value; } }
					public string OnTime { get { return onTime1Hz.Text; } set { onTime1Hz.Translate(value); } }
					public uint DiscreteOutput { get { return ctrl.Value; } set { ctrl.Value = value; } }

					public BurstTimer(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }

					/// <summary>
					/// Before serializing, sets the event index to 0xff and the on-time and output
					/// fields to 0. The bytes written are therefore these values whatever was set
					/// through the properties, and the object keeps them after the call.
					/// </summary>
					public override void Write(Stream stream)
					{
						evt.EventIndex = 0xff;
						onTime1Hz.Value = 0;
						ctrl.Value = 0;
						base.Write(stream);
					}
				}
				#endregion

				#region PumpOffTimer Class
				/// <summary>
				/// A 32-byte record: a variable attribute, a sense mode, a spare byte, an output
				/// mask and five singles (setpoint, K and a, b, c).
				/// </summary>
				private class PumpOffTimer : DeviceObject, IPumpOffTimer
				{
					internal const int Sz = 32;

					DTVariableAttribute va;
					DTEnum<edbAlarmSenseMode> mode;
					DTByte spare;
					DTUInt32 ctrl;
					DTSingle setpoint;
					DTSingle constK;
					DTSingle coeffa;
					DTSingle coeffb;
					DTSingle coeffc;

					/// <summary>
					/// Assigning Va copies the value in through Translate rather than replacing the
					/// field object.
					/// </summary>
					public IVariableAttribute Va { get { return va; } set { va.Translate(value); } }
					public edbAlarmSenseMode Mode { get { return mode.Value; } set { mode.Value = value; } }
					public uint DiscreteOutput { get { return ctrl.Value; } set { ctrl.Value = value; } }
					public float Setpoint { get { return setpoint.Value; } set { setpoint.Value = value; } }
					public float Constant_K { get { return constK.Value; } set { constK.Value = value; } }
					public float Coeff_a { get { return coeffa.Value; } set { coeffa.Value = value; } }
					public float Coeff_b { get { return coeffb.Value; } set { coeffb.Value = value; } }
					public float Coeff_c { get { return coeffc.Value; } set { coeffc.Value = value; } }

					public PumpOffTimer(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
				}
				#endregion
			}
			#endregion

			#region PeriodicSampleRX Section

			class PeriodicSampleRX : DeviceSection
			{
				/// <summary>
				/// Covers 64 records of 44 bytes each, 2816 bytes in all.
				/// </summary>
				internal const int Sz = 64 * 44;

				[ObjectID(237)]
				[InheritLvlUp, CrossReference(SectionCode.Setup_Periodic_Sampling)]
				[DeviceArray(typeof(Record), 64, CountSerializationType.None, true, false)]
				DTArray<Record> items;

				public PeriodicSampleRX(IDeviceApplication pIApp) : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 65, 0) { }

				/// <summary>
				/// Acts only for a null object or one from the periodic-sampling setup section. It
				/// sets the record count to the setup array count, or 0 when that section is
				/// absent, then re-types each record. For example, 5 configured samples give
				/// records 0 to 4.
				/// </summary>
				public override void XRef(IDeviceObject pIObj)
				{
					if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
					{
						IPeriodSamples ps = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

						items.Count = ps != null ? ps.Array.Count : 0;
						for (int i = 0; i < items.Count; i++)
							items[i].XRef(ps.Array[i]);
					}
				}

				public override ushort AccessSize(int recordCount)
				{
					// The transfer size grows with the record count: 5 records need 5 × 44 = 220
					// bytes.
					return (ushort)(recordCount * Record.Sz);
				}

				/// <summary>
				/// A 44-byte slot that hands reads and writes to an analog or discrete record once
				/// XRef has chosen one, and uses its raw byte buffer until then.
				/// </summary>
				private class Record : DeviceObject, IDeviceMorph
				{
					internal const int Sz = 44;

					[FieldSize(1, Sz)]
					DTBytes buffer;

					/// <summary>
					/// Null until XRef has chosen a shape, and set back to null for invalid or
					/// complex variable types.
					/// </summary>
					public object MorphedObject { get { return objs[0]; } }

					IDeviceObject[] objs = new IDeviceObject[1];

					public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

					public override string ObjectName
					{
						get
						{
							// Takes the name of the setup sample at the same ordinal. It assumes
							// the periodic-sampling setup section exists, because ps is not
							// checked for null.
							IPeriodSamples ps = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
							return ps.Array[this.Ordinal].ObjectName;
						}
					}

					/// <summary>
					/// Routes the bytes to the morphed record when there is one, otherwise to the
					/// raw buffer.
					/// </summary>
					public override void Read(Stream stream) { if (objs[0] != null) objs[0].Read(stream); else buffer.Read(stream); }
					public override void Write(Stream stream) { if (objs[0] != null) objs[0].Write(stream); else buffer.Write(stream); }

					/// <summary>
					/// Returns null, not an empty array, when no morphed record is set.
					/// </summary>
					public override IDeviceObject[] GetActiveChildren() { return objs[0] != null ? objs[0].GetActiveChildren() : null; }

					public void XRef(IPeriodSample config)
					{
						// The shape follows the data type of the sample's variable. Bit0 to Bit7
						// give a discrete record, Invalid and Complex give none, and every other
						// type gives an analog record.
						switch (config.App.GetDataType(config.Variable.Attribute))
						{
							case edbDataTypeCode.Bit0:
							case edbDataTypeCode.Bit1:
							case edbDataTypeCode.Bit2:
							case edbDataTypeCode.Bit3:
							case edbDataTypeCode.Bit4:
							case edbDataTypeCode.Bit5:
							case edbDataTypeCode.Bit6:
							case edbDataTypeCode.Bit7:
								// An existing record of the right kind is kept, so
								// re-cross-referencing does not replace it. A new one shares this
								// slot's parent, object ID, byte offset and ordinal.
								if (objs[0] == null || !(objs[0] is RecordDiscrete))
									objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
								break;

							case edbDataTypeCode.Invalid:
							case edbDataTypeCode.Complex:
								objs[0] = null;
								break;

							default:
								if (objs[0] == null || !(objs[0] is RecordAnalog))
									objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
								break;
						}
					}

					public override string ToString()
					{
						return this.ObjectName;
					}

					#region RecordAnalog Class
					/// <summary>
					/// Analog results: the current, minimum and maximum values with their
					/// timestamps, plus an accumulator and a sample count used for the average.
					/// </summary>
					class RecordAnalog : DeviceObject, IPeriodAnalogR
					{
						[ObjectID(13)]
						DTSingle currentValue;
						[ObjectID(305)]
						DTTimestamp currentTs;

						[ObjectID(14)]
						DTSingle minimumValue;
						[ObjectID(15)]
						DTTimestamp minimumTs;

						[ObjectID(16)]
						DTSingle maximumValue;
						[ObjectID(17)]
						DTTimestamp maximumTs;

						/// <summary>
						/// The extended-field list pairs object IDs 20 and 18 with the Average and
						/// Accum type codes for this single accumulator field.
						/// </summary>
						[ExtendedField(false, new Object[] { 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum })]
						DTDecimal accum;
						[ObjectID(19)]
						DTUInt64 sampleCount;

						public float Current { get { return this.currentValue.Value; } }
						public string CurrentTS { get { return this.currentTs.ToString(); } }
						public float Minimum { get { return this.minimumValue.Value; } }
						public string MinimumTS { get { return this.minimumTs.ToString(); } }
						public float Maximum { get { return this.maximumValue.Value; } }
						public string MaximumTS { get { return this.maximumTs.ToString(); } }
						public decimal Accum { get { return accum.Value; } }
						public ulong SampleCount { get { return this.sampleCount.Value; } }
						/// <summary>
						/// Divides the accumulator by the sample count and returns 0 when no
						/// samples exist. For example, accum 125.5 over 5 samples gives 25.1.
						/// </summary>
						public decimal Average { get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount.Value)); } }

						public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

						public override string ObjectName
						{
							get
							{
								IPeriodSamples ps = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
								return ps.Array[this.Ordinal].ObjectName;
							}
						}

						public override string ToString()
						{
							return this.ObjectName;
						}
					}
					#endregion

					#region RecordDiscrete Class
					/// <summary>
					/// Discrete results: the current value and timestamp, the last off and on
					/// times, a transition count, and three 10 Hz tick timers.
					/// </summary>
					class RecordDiscrete : DeviceObject, IPeriodDiscreteR
					{
						[ObjectID(13)]
						DTSingle currentValue;
						[ObjectID(519)]
						DTTimestamp currentTs;

						[ObjectID(520)]
						DTTimestamp offTS;
						[ObjectID(521)]
						DTTimestamp onTS;
						[ObjectID(522)]
						DTUInt32 transitionCount;

						[ObjectID(523)]
						DT10HzTimer elapsedTicks;
						[ObjectID(524)]
						DT10HzTimer offTicks;
						[ObjectID(525)]
						DT10HzTimer onTicks;

						public float Current { get { return this.currentValue.Value; } }
						public string CurrentTS { get { return this.currentTs.ToString(); } }
						public string OffTS { get { return this.offTS.ToString(); } }
						public string OnTS { get { return this.onTS.ToString(); } }
						public uint TransitionCount { get { return this.transitionCount.Value; } }
						/// <summary>
						/// The three tick properties return the timer values unconverted.
						/// </summary>
						public ulong ElapsedTicks { get { return elapsedTicks.Value; } }
						public ulong OffTicks { get { return offTicks.Value; } }
						public ulong OnTicks { get { return onTicks.Value; } }

						public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

						public override string ObjectName
						{
							get
							{
								IPeriodSamples ps = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
								return ps.Array[this.Ordinal].ObjectName;
							}
						}

						public override string ToString()
						{
							return this.ObjectName;
						}
					}
					#endregion
				}
			}
			#endregion

			#region DeviceControlX Section
			private partial class DeviceControlX : DeviceSection
			{
				/// <summary>
				/// The fixed control-block length that AccessSize returns for any record count.
				/// </summary>
				public const int Sz = 24;

				/// <summary>
				/// Maps bits 0 to 5 and bit 7 of the command byte to their own object IDs. Bit 6
				/// has no entry.
				/// </summary>
				[ExtendedField(false, new Object[] { 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3, 422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7 })]
				DTByte commandFlags;
				DTByte halt;
				/// <summary>
				/// Ten one-byte stream command entries, cross-referenced to the stream setup
				/// section.
				/// </summary>
				[ObjectID(399)]
				[DeviceArray(10, CountSerializationType.None, false, false), CrossReference(SectionCode.Setup_Streams)]
				DTArray<StreamControl> streamCmds;
				[ObjectID(575)]
				[CrossReference(SectionCode.Setup_Discrete_Input)]
				App8.DeviceControlX.VirtualInputs pseudoInputs;
				[FieldSize(1, 3)]
				DTBytes spare;
				/// <summary>
				/// A 64-bit mask cross-referenced to the periodic-sampling setup.
				/// </summary>
				[ObjectID(545)]
				[CrossReference(SectionCode.Setup_Periodic_Sampling)]
				DTBits<ulong> periodReset;

				public DeviceControlX(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 33, 0) { }

				public override ushort AccessSize(int recordCount) { return Sz; }

				#region StreamControl Class
				private class StreamControl : DeviceObject
				{
					/// <summary>
					/// Each stream command is one byte, and its bit 0 is exposed as object ID 400.
					/// </summary>
					public const int Sz = sizeof (byte);
					[ExtendedField(false, new Object[] { 400, edbDataTypeCode.Bit0 })]
					DTByte ctrl;

					public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
					/// <summary>
					/// Builds the entry without field metadata and fills it straight away from the
					/// stream.
					/// </summary>
					public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream)
						: base(pIObj, objId, ofs, idx, null)
					{
						this.Read(stream);
					}

					public override string ObjectName
					{
						get
						{
							// Uses the stream's configured name when a stream exists at this
							// ordinal. Otherwise it builds a localized label from
							// Language.Name(29) with a 1-based number, so ordinal 0 ends in "#1".
							IProductStream ps = App.GetStream(this.Ordinal);
							return (ps != null) ? ps.Name : string.Format("{0} #{1}", Language.Name(29), this.Ordinal + 1);
						}
					}

					public override string ToString()
					{
						return this.ObjectName;
					}
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
