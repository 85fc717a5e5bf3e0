/*
 * Describes one revision of a class D device as typed device sections, matched by the discovery
 * attribute to firmware versions 1.1.0 through 1.2.9. The App constructor builds every section,
 * passing itself so each section can reach its siblings through App[SectionCode], and hands the
 * finished array to _setAppAndIO. Each section maps a fixed byte layout of DT fields and record
 * arrays. Where a section overrides Read and Write, it puts a 4-byte record count ahead of its
 * data so the array is sized before it is filled. XRef methods keep sections consistent: the flex
 * channel types in ApplicationIO decide which inputs and outputs are exposed, Modbus master polls
 * decide the register table and the core result blob, and each result section sizes its array to
 * its setup section. ApplicationIO.XRef must run before its indexer or HasStepper are read,
 * because it builds the terminal table and recomputes the stepper flag.
 */
using System;

namespace Mibedor.Devices.Hardware.ClassD.Valnoria
{
	class Rev1_0
	{
		#region Constants

		/// <summary>
		/// Record array capacities. Many section Sz constants multiply a record size by one of
		/// these, so changing a value also changes the byte length that section claims.
		/// </summary>
		const int MAX_PIVOT_ITEMS = 32;
		const int MAX_CMP_CALTABLE = 20;
		const int MAX_STREAMS = 10;
		const int MAX_IO_NAMELEN = 24;
		const int MAX_CALIBRATION_TABLES = 4;

		const int MAX_ANALOG_INPUT = 7;
		const int MAX_ANALOG_OUTPUT = 2;
		const int MAX_DISCRETE_INPUT = 8;
		const int MAX_DISCRETE_OUTPUT = 32;

		const int MAX_MONITORED_EVENTS = 32;
		const int MAX_ALARM_ITEM = 32;
		const int MAX_CALCULATION = 32;
		const int MAX_PERIODIC_ITEMS = 64;
		const int MAX_USER_ARCHIVES = 20;
		const int MAX_DISPLAY_ITEMS = 24;
		const int MAX_STREAM_LOCKOUT = 5;
		const int MAX_SERIAL_PORTS = 3;
		const int MAX_TIMEDEVENT_TABLES = 2;
		const int MAX_TIMED_EVENTS = 32;

		/// <summary>
		/// Character limits used as FieldSize lengths for alarm descriptions, labels and unit
		/// strings.
		/// </summary>
		const int MAX_ALARM_CHARS = 8;// 8
		const int MAX_LABEL_CHARS = 12; // 12
		const int MAX_UNIT_CHARS = 5; // 5

		/// <summary>
		/// MAX_FLEXIO_CHANNELS sizes the flex record array in ApplicationIO. Records 0..3 switch
		/// between analog and discrete inputs, and records 4..8 switch between frequency outputs
		/// and solenoids, as TerminalIndex shows.
		/// </summary>
		const int MAX_FREQUENCY_OUTPUT = 5;
		const int MAX_FLEXIO_CHANNELS = 9;

		#endregion
		/// <summary>
		/// One byte per version field, major in the top byte. For 1.1.0 this is 1 &lt;&lt; 16 plus
		/// 1 &lt;&lt; 8, which is 65536 + 256 = 65792.
		/// </summary>
		const uint _minVer = 0 << 24 | 1 << 16 | 1 << 8 | 0; // v1.1.0
		/// <summary>
		/// The same packing for 1.2.9 gives 65536 + 512 + 9 = 66057. The discovery attribute takes
		/// both bounds.
		/// </summary>
		const uint _maxVer = 0 << 24 | 1 << 16 | 2 << 8 | 9; // up to v1.2.9

		#region Device Classes

		/// <summary>
		/// Binds App to device class D for the version range above. The identifier and both text
		/// arguments are passed as they stand.
		/// </summary>
		[Discovery(DeviceClass.ClassD, "1377708B-FA39-417E-AA0D-AA34DF44388F", _minVer, _maxVer, "Valnoria", "Rev. 1.1.3")]
		class App : Application, IDeviceApplication
		{
			/// <summary>
			/// Builds 26 sections, each given this App so it can look up its siblings by
			/// SectionCode. Sections only keep a reference here, so a section's XRef can depend on
			/// any other section regardless of its place in the list.
			/// </summary>
			public App(Discovery dInfo)
			{
				System.Collections.Generic.List<IDeviceSection> aList = new System.Collections.Generic.List<IDeviceSection>();

				aList.Add(new ApplicationIO(this));
				aList.Add(new AnalogIns(this));
				aList.Add(new AnalogOuts(this));
				aList.Add(new DiscreteIns(this));
				aList.Add(new DiscreteOuts(this));
				aList.Add(new FrequencyOuts(this));
				aList.Add(new EventMonitors(this));
				aList.Add(new SystemBasics(this));
				aList.Add(new MolecularPivots(this));
				aList.Add(new SerialPorts(this));
				aList.Add(new TimedEvents(this));
				aList.Add(new ProcessStreams(this));
				aList.Add(new Alarms(this));
				aList.Add(new CalculationBlocks(this));
				aList.Add(new PeriodicSamples(this));
				aList.Add(new Archives(this));
				aList.Add(new ModbusSlave(this));
				aList.Add(new Display(this));
				aList.Add(new ProcessStreamR(this));
				aList.Add(new PeriodicSampleR(this));
				aList.Add(new CalculationBlocksR(this));
				aList.Add(new StreamLockouts(this));
				aList.Add(new MasterRegisters(this));
				aList.Add(new ModbusMaster(this));
				aList.Add(new CoreResults(this));
				aList.Add(new DeviceControl(this));

				// The sections reach _setAppAndIO in the order they were added, with ApplicationIO
				// first.
				_setAppAndIO(dInfo, this, aList.ToArray());
				// Registers the core results key with a size equal to CoreResults.Sz (562 bytes),
				// cast to ushort, against Results_Core_System.
				_registerAnalysisCoreKey(new Mibedor.Devices.Communications.CommSharedDataRegistryKey(DeviceCore.CreateKey(OSAccessCode.Device_Result, 0), (ushort)Rev1_0.CoreResults.Sz, SectionCode.Results_Core_System));
			}

			/// <summary>
			/// Delegates to the static channel table. The Record constructors of the I/O sections
			/// call this through pIObj.App to seed each channel's default name.
			/// </summary>
			public string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
			{
				return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
			}

			#region IApplication Implementation
			/// <summary>
			/// The IApplication members below give fixed empty answers: null documents, results and
			/// simulators, false for report formats, zero traces, and no work for the retrieve
			/// calls.
			/// </summary>
			public IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture)
			{
				return null;
			}
			public bool HasReportFormat(ReportDocumentType rType)
			{
				return false;
			}
			public int AnalysisTraceCount
			{
				get { return 0; }
			}
			public ATraceSimulator CreateSimulator(int traceIndex)
			{
				return null;
			}
			public void RetrieveAllAnalysis(Mibedor.Devices.Communications.CommOnRecieveAnalysisReportInfo callback, int count)
			{
			}
			public void RetrieveCalibrationResults(Mibedor.Devices.Communications.CommOnRecieveAnalysisReportInfo callback, int count, int calTableID)
			{
			}
			public IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
			{
				return null;
			}
			/// <summary>
			/// With no key mapping, the out values come back as the sentinels -1, -1 and Invalid,
			/// together with an empty path string.
			/// </summary>
			public string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
			{
				recordIndex = -1;
				fieldIndex = -1;
				dt = edbDataTypeCode.Invalid;
				return string.Empty;
			}
			public string OperatingSystemUID { get { return "38F1295D-5D51-46E3-8333-8B0B9CD2F69B"; } }
			public ReportDocument FormatReport(ReportDocumentType tpy, string title, AnalysisReportGroup item)
			{
				return null;
			}
			public ReportDocument FormatReport(ReportDocumentType typ, string title, System.Collections.Generic.List<AnalysisReportGroup> list)
			{
				return null;
			}


			#endregion

		}

		/// <summary>
		/// Owns the 9 flex channel records and the table of 50 physical terminals. It answers
		/// channel lookups by terminal ID, resolving a flex ID to whichever terminal the record's
		/// current type selects.
		/// </summary>
		class ApplicationIO : DeviceSection, IApplicationIO
		{
			#region Enumerations

			#endregion

			#region DeviceDataTypes

			/// <summary>
			/// One flex channel, 2 bytes on the device: a channel byte and a type byte. Only the
			/// type byte is read here.
			/// </summary>
			class Record : DeviceObject
			{
				internal const int Sz = 2;

				DTByte ioChannel;
				DTByte ioType;

				/// <summary>
				/// Zero means discrete. Any other value reads as analog, including values above 1
				/// that Validate has not yet reset.
				/// </summary>
				public edbChannelType IOType { get { return ioType.Value == 0 ? edbChannelType.Discrete : edbChannelType.Analog; } }
				/// <summary>
				/// Flips 0 to 1 and any non-zero value to 0. For example, a stored 5 becomes 0,
				/// which is discrete.
				/// </summary>
				public void Toggle()
				{
					ioType.Value = (byte)(ioType.Value == 0 ? 1 : 0);
				}
				public int TerminalIndex
				{
					get
					{
						// Records 4..8 are the high flex group, offset from record 4: discrete
						// maps to solenoids 26..30 and analog to frequency outputs 17..21. For
						// example, record 6 set to discrete gives 26 + 2 = 28.
						if (Ordinal < 0 || Ordinal > 3)
						{
							int absIndex = Ordinal - 4;
							return ioType.Value == 0 ? absIndex + 26 : absIndex + 17;
						}
						// Records 0..3 are the low flex group. Analog maps to ADC #4..#7 at
						// terminals 3..6, and discrete maps to DI #1..#4 at terminals 7..10. For
						// example, record 2 gives 5 as analog and 9 as discrete.
						return ioType.Value==0 ? Ordinal + 7 : Ordinal + 3;// non-discrete
					}
				}
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// Only type bytes above 1 are touched. A bad value falls back to each group's
				/// default type, so records 0..3 become discrete and records 4..8 become analog.
				/// </summary>
				public override void Validate()
				{
					if ((byte)ioType.Value > 1)
					{
						ioType.Value = (byte)(Ordinal < 4 ? 0 : 1);// flex i/o are 4-8
					}
				}
				public override string ToString()
				{
					// The channel number is shown 1-based, so record 0 prints as "Channel # 1".
					return string.Format("Channel # {0} as {1}", Ordinal + 1, IOType.ToString());
				}
			}

			#endregion

			#region Members
			/// <summary>
			/// The section size is 9 records of 2 bytes plus 4 bytes, 18 + 4 = 22. AccessSize
			/// returns this whatever record count it is given.
			/// </summary>
			internal const int Sz = 22;

			[DeviceArray(MAX_FLEXIO_CHANNELS, true, false, false)]
			private DTArray<Record> items;
			#endregion


			#region Static Members

			/// <summary>
			/// Converts a per-class array index to an absolute row of _ioInfo and returns that
			/// row's name, or null when the class, direction or index has no row.
			/// </summary>
			internal static string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
			{
				int absIndex = _findAbsIndex(arrayIndex, dCls, dDir);
				return absIndex < 0 ? null : _ioInfo[absIndex].Name;
			}
			/// <summary>
			/// Each class and direction owns one contiguous range of _ioInfo: analog inputs 0..6,
			/// discrete inputs 7..14, analog outputs 15..16, frequency outputs 17..21 and discrete
			/// outputs 22..49. A negative index, an unknown class or a frequency input all give -1.
			/// </summary>
			internal static int _findAbsIndex(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
			{
				if (arrayIndex >= 0)
				{
					int startAt, stopAt;
					switch (dCls)
					{
						case edbChannelType.Analog:
							if (dDir == edbDataDirection.Input)
							{
								startAt = 0;
								stopAt = 6;
							}
							else // Output
							{
								startAt = 15;
								stopAt = 16;
							}
							break;
						case edbChannelType.Discrete:
							if (dDir == edbDataDirection.Input)
							{
								startAt = 7;
								stopAt = 14;
							}
							else // Output
							{
								startAt = 22;
								stopAt = 49;
							}
							break;
						// Frequency inputs have no rows in the table, so both bounds stay at -1
						// and the range check below rejects them.
						case edbChannelType.Frequency:
							if (dDir == edbDataDirection.Input)
							{
								startAt = -1;
								stopAt = -1;
							}
							else // Output
							{
								startAt = 17;
								stopAt = 21;
							}
							break;
						default:
							startAt = -1;
							stopAt = -1;
							break;
					}

					// The index must fall inside the range. For a discrete output, index 5 gives
					// 22 + 5 = 27, which is "Solenoid #2". For an analog output, index 2 meets an
					// extent of 2 and gives -1.
					if (startAt >= 0 && stopAt >= startAt)
					{
						int arrayExtent = (stopAt - startAt) + 1;
						if (arrayIndex < arrayExtent) return startAt + arrayIndex;
					}
				}
				return -1;
			}
			/// <summary>
			/// Sorts a discrete output index into bands: 0..3 valve, 4..8 solenoid, 9..12 relay,
			/// 13..19 telemetry and 20..31 LED. For example, 10 is a relay. Indices outside 0..31
			/// are Unknown.
			/// </summary>
			internal static edbDiscreteOutputClass _getDOClass(int arrayIndex)
			{
				if (arrayIndex >= 0 && arrayIndex < MAX_DISCRETE_OUTPUT)
				{
					if (arrayIndex < 4) return edbDiscreteOutputClass.Valve;
					if (arrayIndex < 9) return edbDiscreteOutputClass.Solenoid;
					if (arrayIndex < 13) return edbDiscreteOutputClass.Relay;
					if (arrayIndex < 20) return edbDiscreteOutputClass.Telemetry;
					return edbDiscreteOutputClass.LED;
				}
				return edbDiscreteOutputClass.Unknown;
			}
			/// <summary>
			/// The index is relative to min and must not exceed max - min. For example, min 22 and
			/// max 49 with index 3 read row 25, "Valve #4". An index of 28 returns null.
			/// </summary>
			static string _getDefaultName(int arrayIndex, int min, int max)
			{
				if (arrayIndex<0 || arrayIndex>max - min) return null;
				return _ioInfo[arrayIndex + min].Name;
			}

			#endregion

			#region Ctor
			public ApplicationIO(IDeviceApplication pIApp) : base(pIApp, 0x01EC, SectionCode.Setup_IOChannels, 6, 0) { }
			#endregion

			/// <summary>
			/// The size is fixed, so recordCount is ignored.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return Sz; }

			#region XRef
			/// <summary>
			/// Builds the terminal table on the first call only, then recomputes hasStepper on
			/// every call. Each terminal wraps the handler object from the owning I/O section, so
			/// those sections must already hold their records when this first runs.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				IAnalogIns aIns = this.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
				IAnalogOuts aOuts = this.App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
				IDiscreteIns dIns = this.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				IDiscreteOuts dOuts = this.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
				IFrequencyOuts fOuts = this.App[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;

				// The terminals are filled in _ioInfo order: 7 AI, 8 DI, 2 AO, 5 FO and the 28 DO
				// the table lists, 50 in all. The counts are written as literals and must match
				// both the table and the section array lengths.
				if (terminals == null)
				{
					// first three identity channel input
					// flex channels 3-6
					int idx = 0;

					// Analog Input
					terminals = new IOChannel[_ioInfo.Length];
					for (int i = 0; i < (7/*MAX_ANALOG_INPUT*/); i++)
					{
						terminals[idx] = new IOChannel(aIns.AnalogInputs.GetAbsItem(i), idx);
						idx++;
					}

					// Discrete Input
					for (int i = 0; i < (8/*MAX_DISCRETE_INPUT*/); i++)
					{
						terminals[idx] = new IOChannel(dIns.DiscreteInputs.GetAbsItem(i), idx);
						idx++;
					}

					// Analog Output
					for (int i = 0; i < (2/*MAX_ANALOG_OUTPUT*/); i++)
					{
						terminals[idx] = new IOChannel(aOuts.AnalogOutputs.GetAbsItem(i), idx);
						idx++;
					}

					// Frequency Output
					for (int i = 0; i < 5/*MAX_FREQUENCY_OUTPUT*/; i++)
					{
						terminals[idx] = new IOChannel(fOuts.FrequencyOutputs.GetAbsItem(i), idx);
						idx++;
					}

					// Discrete Output
					for (int i = 0; i < 28; i++)
					{
						// Only the first 28 of the 32 discrete output records get a terminal,
						// which fills rows 22..49 of the table and uses up all 50 rows.
						terminals[idx] = new IOChannel(dOuts.DiscreteOutputs.GetAbsItem(i), idx);
						idx++;
					}
				}


				// Update flex-map

				System.Collections.Generic.List<int> fMap = new System.Collections.Generic.List<int>();

				// Starts the list of analog input indices to inspect for the stepper check: the
				// fixed inputs 0..2, then 3..6 for each low flex record currently set to analog.
				fMap.Clear();
				fMap.Add(0);
				fMap.Add(1);
				fMap.Add(2);
				// check if any of th flex channels are dedicated to analog i/o
				for (int i = 0; i < 4; i++) if (items[i].IOType == edbChannelType.Analog) fMap.Add(i + 3);

				// check for stepper
				hasStepper = false;
				// hasStepper was reset just above, so the flag always reflects the current
				// configuration. The first analog input in the list whose sensor class is H2S sets
				// it. For example, if flex record 1 is analog and input 4 is H2S, the flag becomes
				// true.
				for (int i = 0; i < fMap.Count; i++)
				{
					IAnalogIn sensor = aIns.AnalogInputs.GetAbsItem(fMap[i]);
					if (sensor.SensorClass == edbSensorClass.H2S)
					{
						hasStepper = true;
						break;
					}
				}

				fMap.Clear();
				// check if any of the flex channels are dedicated to discrete i/o
				for (int i = 0; i < 4; i++) if (items[i].IOType == edbChannelType.Discrete) fMap.Add(i);
				for (int i = 4; i < 8/*MAX_DISCRETE_INPUT*/; i++) fMap.Add(i);

				fMap.Clear();
				for (int i = 4; i <= 8; i++) if (items[i].IOType == edbChannelType.Analog) fMap.Add(i - 4);

				fMap.Clear();
				if (!hasStepper)
				{
					fMap.Add(0);
					fMap.Add(1);
					fMap.Add(2);
					fMap.Add(3);
				}
				for (int i = 4; i < 9; i++) if (items[i].IOType == edbChannelType.Discrete) fMap.Add(i);
				for (int i = 9; i < 32; i++) fMap.Add(i);
			}
			#endregion
			/// <summary>
			/// Read by DiscreteOuts.XRef through HasStepper to drop discrete outputs 0..3. The
			/// value there is current only once this section's XRef has run.
			/// </summary>
			bool hasStepper = false;

			#region Properties
			public bool HasStepper { get { return hasStepper; } }
			#endregion

			#region Methods - IApplicationIO implementation

			/// <summary>
			/// Only flex IDs (3..10, 17..21 and 26..30) map to a record. Any other ID does nothing,
			/// and App.Update is called only when a record was toggled.
			/// </summary>
			public void ToggleIOType(int ioChannelID)
			{
				Record rec = _getFlexRecord(ioChannelID);
				if (rec != null)
				{
					rec.Toggle();
					App.Update(this);
				}
			}
			/// <summary>
			/// The indexer reads terminals.Length, so XRef must have built the table first. IDs
			/// outside 0..49 return null.
			/// </summary>
			public IIOChannel this[int ioChannelID]
			{
				get
				{
					if (ioChannelID >= 0 && ioChannelID < terminals.Length)
					{
						// check if this is a flex channel
						Record rec = _getFlexRecord(ioChannelID);
						// A flex ID resolves through its record, so both IDs of a pair give the
						// same terminal. For example, IDs 4 and 8 both reach record 1, and when
						// that record is analog both return terminal 4, "ADC #5".
						return rec == null ? terminals[ioChannelID] : terminals[rec.TerminalIndex];
					}
					return null;
				}
			}
			#endregion

			#region Implementation
			/// <summary>
			/// Both terminal ranges of each flex group map back to the same record. IDs 3..6 and
			/// 7..10 give records 0..3, and IDs 17..21 and 26..30 give records 4..8.
			/// </summary>
			Record _getFlexRecord(int ioChannelID)
			{
				// check if this is a flex channel
				if (ioChannelID >= 3 && ioChannelID <= 6) return items[ioChannelID - 3];
				if (ioChannelID >= 7 && ioChannelID <= 10) return items[ioChannelID - 7];
				if (ioChannelID >= 17 && ioChannelID <= 21) return items[(ioChannelID - 17) + 4];
				if (ioChannelID >= 26 && ioChannelID <= 30) return items[(ioChannelID - 26) + 4];
				return null;
			}
			/// <summary>
			/// Created once in XRef. It has one IOChannel per _ioInfo row, in the same order.
			/// </summary>
			IOChannel[] terminals = null;

			/// <summary>
			/// The order of the rows is the absolute terminal index used by _findAbsIndex,
			/// TerminalIndex, _getFlexRecord and the XRef fill loops. Inserting or removing a row
			/// shifts every later index, and all of those ranges would have to change with it.
			/// </summary>
			static PhyChannel[] _ioInfo = new PhyChannel[]
			{
				new PhyChannel("Sensor #1", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("Sensor #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("TCD Input", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("ADC #4", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),// fio3
				new PhyChannel("ADC #5", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),// fio4
				new PhyChannel("ADC #6", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),// fio5
				new PhyChannel("ADC #7", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),// fio6
				new PhyChannel("DI #1", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),// diN0
				new PhyChannel("DI #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),// diN1
				new PhyChannel("DI #3", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),// diN2
				new PhyChannel("DI #4", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),// diN3
				new PhyChannel("Telem In #1", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),// diA0
				new PhyChannel("Telem In #2", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),// diA1
				new PhyChannel("Telem In #3", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),// diA2
				new PhyChannel("Telem In #4", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),// diA3

				new PhyChannel("AO #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),// #AO0
				new PhyChannel("AO #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),// #AO1

				new PhyChannel("FO #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #5", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),

				new PhyChannel("Valve #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),

				new PhyChannel("Solenoid #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #5", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),

				new PhyChannel("Relay #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),

				new PhyChannel("Telem Out #1", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #2", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #3", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #4", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #5", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #6", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #7", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),

 				new PhyChannel("LED #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #5", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #6", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #7", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #8", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete)
			};
			#endregion

			/// <summary>
			/// Pairs one row of the physical channel table with the section object that handles it.
			/// The row captured at construction and the static rows read by direction and source
			/// are the same _ioInfo entry, since both use idx.
			/// </summary>
			public class IOChannel : IIOChannel
			{
				#region Members
				PhyChannel myChannelData;
				int myAbsIndex;
				#endregion
				#region Properties
				/// <summary>
				/// This is the type of the terminal's own table row, not of a flex record. The flex
				/// type shows through only because the indexer picks a different terminal.
				/// </summary>
				public edbChannelType IOType { get { return myChannelData.Cls; } }
				public edbDataDirection IODirection { get { return _ioInfo[myAbsIndex].Dir; } }
				public edbDataSource Source { get { return _ioInfo[myAbsIndex].Src; } }
				#endregion
				#region IIOChannel Implementation
				public IDeviceObject Handler { get { return myHandler; } }
				#endregion
				#region Ctor
				/// <summary>
				/// idx must be a valid row of _ioInfo, because the row is read here and again by
				/// the direction and source getters.
				/// </summary>
				public IOChannel(IDeviceObject handler, int idx)
				{
					myChannelData = _ioInfo[idx];
					myAbsIndex = idx;
					myHandler = handler;
				}
				#endregion

				IDeviceObject myHandler = null;
				/// <summary>
				/// Uses the handler's own text, so a terminal prints as the current name of its
				/// channel record.
				/// </summary>
				public override string ToString()
				{
					return myHandler.ToString();
				}
			}
		}

		[InhibitEditorPage]
		class AnalogIns : DeviceSection, IAnalogIns
		{
			
			#region Device Data Types
			/// <summary>
			/// One analog input, 68 bytes on the device. It holds the raw-to-engineering scaling, a
			/// derived factor and a sensor class that the stepper check reads.
			/// </summary>
			class Record : DeviceObject, IAnalogIn
			{
				internal const int Sz = 68;

				/// <summary>
				/// The name field is one character shorter than in the other I/O records:
				/// MAX_IO_NAMELEN - 1 = 23.
				/// </summary>
				[FieldSize(2, MAX_IO_NAMELEN - 1)]
				DTANSIString name;
				DTEnum<edbSensorClass> sCls;
				DTByte spare;
				[ObjectID(2)]
				DTSingle inputZero;
				[ObjectID(3)]
				DTSingle inputSpan;
				[ObjectID(4)]
				DTSingle outputZero;
				[ObjectID(5)]
				DTSingle outputSpan;
				DTSingle factor;

				/// <summary>
				/// The setter discards writes, so the sensor class changes only when the device
				/// data is read or the constructor sets it.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public edbSensorClass SensorClass { get { return sCls.Value; } set { } }

				public string Name { get { return name.Value; } set { name.Value = value; } }
				/// <summary>
				/// Each scaling setter recomputes the factor at once, so ConvertRaw and RevertEU
				/// always use a factor that matches the four stored scaling values.
				/// </summary>
				public float InputZero { get { return inputZero.Value; } set { inputZero.Value = value; calcFactor(this); } }
				public float InputSpan { get { return inputSpan.Value; } set { inputSpan.Value = value; calcFactor(this); } }
				public float OutputZero { get { return outputZero.Value; } set { outputZero.Value = value; calcFactor(this); } }
				public float OutputSpan { get { return outputSpan.Value; } set { outputSpan.Value = value; calcFactor(this); } }
				/// <summary>
				/// The conversion is (raw - inputZero) * factor + outputZero. For example,
				/// inputZero 800, factor 0.5 and outputZero 0 turn a raw 1000 into 100.
				/// </summary>
				public float ConvertRaw(int value)
				{
					return ((value - inputZero.Value) * factor.Value) + outputZero.Value;
				}
				public float ConvertRaw(float value)
				{
					return ((value - inputZero.Value) * factor.Value) + outputZero.Value;
				}
				/// <summary>
				/// This is the inverse of ConvertRaw, truncated to int. With the same values, 100
				/// gives 100 / 0.5 + 800 = 1000.
				/// </summary>
				public int RevertEU(float value)
				{
					return (int)(((value - outputZero.Value) / factor.Value) + inputZero.Value);
				}

				/// <summary>
				/// Seeds the name from the analog input range of the channel table by array index,
				/// so record 0 becomes "Sensor #1", and starts every sensor as Standard.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Analog, edbDataDirection.Input);
					sCls.Value = edbSensorClass.Standard;
				}
				public override string ObjectName
				{
					get
					{
						string str = Name;
						// An empty name falls back to the Language.Name text followed by a 1-based
						// ordinal.
						if (string.IsNullOrEmpty(str)) return string.Format("{0} #{1}", Language.Name(75, App), Ordinal + 1);
						return str;
					}
				}

				/// <summary>
				/// The factor is recalculated after base validation, so validated scaling values
				/// are reflected in the factor too.
				/// </summary>
				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				/// <summary>
				/// The factor is recomputed just before writing, so the stored value sent to the
				/// device matches the four scaling values even if they were changed without a
				/// setter.
				/// </summary>
				public override void Write(System.IO.Stream stream)
				{
					calcFactor(this);
					base.Write(stream);
				}
				/// <summary>
				/// CalculateFactor derives the factor from input zero, input span, output zero and
				/// output span. It is shared by the setters, Validate and Write.
				/// </summary>
				static void calcFactor(Record rec)
				{
					 rec.factor.Value = Utilities.Miscellaneous.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
				}

				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 68 * 7 = 480 bytes. AccessSize returns this whatever record count it is given.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_ANALOG_INPUT);

			[ObjectID(216)]
			[DeviceArray(typeof(Record), MAX_ANALOG_INPUT, true, false, false)]
			[InheritLvlUp]
			DTArray<IAnalogIn> items;
			#endregion

			#region Methods - IAnalogWrites Implementation

			public TDeviceArray<IAnalogIn> AnalogInputs { get { return items; } }
			#endregion

			#region Ctor
			public AnalogIns(IDeviceApplication pIApp) : base(pIApp, 0xD8, SectionCode.Setup_Analog_Input, 10, 0) { }
			#endregion

			public override ushort AccessSize(int recordCount) { return Sz; }

			/// <summary>
			/// Runs on a full cross-reference (a null argument) or when the IO channel section
			/// changes. Inputs 0..2 are always listed, and inputs 3..6 are listed when the terminal
			/// that flex IDs 3..6 resolve to has a type byte other than zero.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || (pIObj.Section.SectionID == SectionCode.Setup_IOChannels))
				{
					System.Collections.Generic.List<int> fMap = new System.Collections.Generic.List<int>();

					fMap.Add(0);
					fMap.Add(1);
					fMap.Add(2);

					IApplicationIO ioChannel = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
					if (ioChannel != null)
					{
						// The indexer resolves IDs 3..6 through flex records 0..3. For example, if
						// only records 0 and 2 resolve to a non-zero type, the list is 0, 1, 2, 3,
						// 5.
						if ((byte)ioChannel[3].IOType != 0) fMap.Add(3);
						if ((byte)ioChannel[4].IOType != 0) fMap.Add(4);
						if ((byte)ioChannel[5].IOType != 0) fMap.Add(5);
						if ((byte)ioChannel[6].IOType != 0) fMap.Add(6);
					}

					// The list of array indices kept for this configuration goes to SetFlexMap.
					// Without an IO channel section, only inputs 0..2 are listed.
					items.SetFlexMap(fMap);
				}
			}
		}

		[InhibitEditorPage]
		class AnalogOuts : DeviceSection, IAnalogOuts
		{
			#region Device Data Types
			/// <summary>
			/// One analog output, 76 bytes on the device. The scaling fields and derived factor
			/// work as in the analog input record, plus a source variable key and a track mode.
			/// </summary>
			class Record : DeviceObject, IAnalogOut
			{
				internal const int Sz = 76;

				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(2)]
				DTSingle inputZero;
				[ObjectID(3)]
				DTSingle inputSpan;
				[ObjectID(4)]
				DTSingle outputZero;
				[ObjectID(5)]
				DTSingle outputSpan;
				DTSingle factor;
				DTVariableAttribute va;
				DTByte valid;
				[ObjectID(6)]
				DTEnum<edbAOTrackMode> mode;

				public edbAOTrackMode Mode { get { return mode.Value; } set { mode.Value = value; } }
				public string Name { get { return name.Value; } set { name.Value = value; } }
				public float InputZero { get { return inputZero.Value; } set { inputZero.Value = value; calcFactor(this); } }
				public float InputSpan { get { return inputSpan.Value; } set { inputSpan.Value = value; calcFactor(this); } }
				public float OutputZero { get { return outputZero.Value; } set { outputZero.Value = value; calcFactor(this); } }
				public float OutputSpan { get { return outputSpan.Value; } set { outputSpan.Value = value; calcFactor(this); } }

				public IVariableAttribute IVa
				{
					get { return va; }
					// The setter copies the incoming key into the existing field through Translate
					// and does not replace the field object.
					set { va.Translate(value); }
				}



				/// <summary>
				/// Default scaling is 0..100 in to 0..1 out, and the factor is computed right away
				/// so a new record is consistent before any read.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) 
				{
					name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Analog, edbDataDirection.Output);
					inputZero.Value = 0f;
					inputSpan.Value = 100f;
					outputZero.Value = 0f;
					outputSpan.Value = 1f;
					calcFactor(this);
				}
				public override string ObjectName
				{
					get
					{
						string str = Name;
						if (string.IsNullOrEmpty(str))
						{
							return string.Format("{0} #{1}", Language.Name(76, App), Ordinal + 1);
						}
						return str;
					}
				}

				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				/// <summary>
				/// Validate runs after every read, so the factor is rebuilt from the loaded scaling
				/// values and a stored factor that no longer matches them is replaced.
				/// </summary>
				public override void Read(System.IO.Stream stream)
				{
					base.Read(stream);
					Validate();
				}
				public override void Write(System.IO.Stream stream)
				{
					calcFactor(this);
					base.Write(stream);
				}
				static void calcFactor(Record rec)
				{
					rec.factor.Value = Utilities.Miscellaneous.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
				}

				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 76 * 2 = 156 bytes.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_ANALOG_OUTPUT);

			[ObjectID(217)]
			[DeviceArray(typeof(Record), MAX_ANALOG_OUTPUT, true, false, false)]
			[InheritLvlUp]
			DTArray<IAnalogOut> items;
			#endregion

			public TDeviceArray<IAnalogOut> AnalogOutputs { get { return items; } }

			#region Ctor
			public AnalogOuts(IDeviceApplication pIApp) : base(pIApp, 0xD9, SectionCode.Setup_Analog_Output, 11, 0) { }
			#endregion

			public override ushort AccessSize(int recordCount) { return Sz; }
		}

		[InhibitEditorPage]
		class DiscreteIns : DeviceSection, IDiscreteIns
		{
			#region Device Data Types
			/// <summary>
			/// One discrete input, 52 bytes on the device: a name, a sense state and 3 spare bytes.
			/// </summary>
			class Record : DeviceObject, IDiscreteIn
			{
				internal const int Sz = 52;
				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(9)]
				DTEnum<edbDiscreteActiveState> senseState;
				[FieldSize(1, 3)]
				DTBytes spare;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				public edbDiscreteActiveState State { get { return senseState.Value; } set { senseState.Value = value; } }
				/// <summary>
				/// Always reports Standard and ignores writes. It is hidden from the property grid.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public edbInputDiscreteAction Mode { get { return edbInputDiscreteAction.Standard; } set { } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Discrete, edbDataDirection.Input);
				}
				public override string ObjectName
				{
					get
					{
						string str = Name;
						if (string.IsNullOrEmpty(str))
						{
							return string.Format("{0} {1}", Language.Name(30, App), Ordinal + 1);

						}
						return str;
					}
				}
				/// <summary>
				/// Only sense states above 1 are replaced, and they become Closed. It does not call
				/// the base Validate.
				/// </summary>
				public override void Validate()
				{
					if ((int)senseState.Value > 1) senseState.Value = edbDiscreteActiveState.Closed;
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			internal const int Sz = 4 + (Record.Sz * MAX_DISCRETE_INPUT);

			[ObjectID(66)]
			[DeviceArray(typeof(Record), MAX_DISCRETE_INPUT, true, false, false)]
			[InheritLvlUp]
			DTArray<IDiscreteIn> items;
			#endregion

			public TDeviceArray<IDiscreteIn> DiscreteInputs { get { return items; } }

			public DiscreteIns(IDeviceApplication pIApp) : base(pIApp, 0x42, SectionCode.Setup_Discrete_Input, 12, 0) { }

			public override ushort AccessSize(int recordCount) { return Sz; }

			/// <summary>
			/// Shows discrete inputs 0..3 only for flex records 0..3 whose resolved terminal is
			/// Discrete. Inputs 4..7 (terminal rows 11..14) are always shown. For example, if
			/// record 1 is analog, the list is 0, 2, 3, 4, 5, 6, 7.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{

				// check the flex channel mappings
				if (pIObj == null || (pIObj.Section.SectionID == SectionCode.Setup_IOChannels))
				{
					System.Collections.Generic.List<int> fMap = new System.Collections.Generic.List<int>();
					IApplicationIO ioChannel = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
					if (ioChannel != null)
					{
						if (ioChannel[3].IOType == edbChannelType.Discrete) fMap.Add(0);
						if (ioChannel[4].IOType == edbChannelType.Discrete) fMap.Add(1);
						if (ioChannel[5].IOType == edbChannelType.Discrete) fMap.Add(2);
						if (ioChannel[6].IOType == edbChannelType.Discrete) fMap.Add(3);
					}
					else
					{ // no IO channels section so assume nothing
						// Without an IO channel section, every flex input counts as discrete, so
						// all eight inputs are listed.
						fMap.Add(0);
						fMap.Add(1);
						fMap.Add(2);
						fMap.Add(3);
					}
					fMap.Add(4);
					fMap.Add(5);
					fMap.Add(6);
					fMap.Add(7);
					DiscreteInputs.SetFlexMap(fMap);
				}
			}
		}

		[InhibitEditorPage]
		class DiscreteOuts : DeviceSection, IDiscreteOuts
		{
			#region Device Data Types
			/// <summary>
			/// One discrete output. It is 24 + 2 + 23 = 49 bytes, the name field plus the active
			/// state field, and 32 of them make the section.
			/// </summary>
			class Record : DeviceObject, IDiscreteOut
			{
				internal const int Sz = 24 + 2 + 23;// total is 8byte aligned

				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(9)]
				DTEnum<edbDiscreteOutputActiveState> data;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				public edbDiscreteOutputActiveState State { get { return data.Value; } set { data.Value = value; } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) 
				{
					name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Discrete, edbDataDirection.Output);
					// New outputs start Energized, and the name comes from the discrete output
					// range of the channel table, so record 0 is "Valve #1" and record 4 is
					// "Solenoid #1".
					data.Value = edbDiscreteOutputActiveState.Energized;
				}

				/// <summary>
				/// ObjectName falls back to the base name, while ToString falls back to the
				/// Language.Name text plus a 1-based ordinal, so the two can differ for an unnamed
				/// output.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return base.ObjectName;
					}
				}

				public override string ToString()
				{
					string str = Name;
					if (!string.IsNullOrEmpty(str)) return str;
					return string.Format("{0} {1}", Language.Name(32, App), Ordinal + 1);
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 49 * 32 = 1572 bytes.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_DISCRETE_OUTPUT);

			[ObjectID(219)]
			[DeviceArray(typeof(Record), MAX_DISCRETE_OUTPUT, true, false, false)]
			[InheritLvlUp]
			DTArray<IDiscreteOut> items;
			#endregion

			#region Implementation - IDiscreteWrites Implementation

			public TDeviceArray<IDiscreteOut> DiscreteOutputs { get { return items; } }

			#endregion

			#region Ctor
			public DiscreteOuts(IDeviceApplication pIApp) : base(pIApp, 0xDB, SectionCode.Setup_Discrete_Output, 13, 0) { }

			public override ushort AccessSize(int recordCount) { return Sz; }

			/// <summary>
			/// Starts with all 32 outputs and removes those that the current configuration takes
			/// away. For example, with no stepper and flex IDs 17..20 all resolving to a zero type
			/// byte, the list is 0..19 and 24..31, which is 28 outputs.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				// check for stepper
				if (pIObj == null || (pIObj.Section.SectionID == SectionCode.Setup_IOChannels))
				{
					System.Collections.Generic.List<int> fMap = new System.Collections.Generic.List<int>();

					for (int i = 0; i < MAX_DISCRETE_OUTPUT; i++) fMap.Add(i);

					IApplicationIO ioChannel = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
					if (ioChannel != null)
					{
						// When ApplicationIO found an H2S sensor, outputs 0..3 are taken away.
						// HasStepper is only as current as the last ApplicationIO.XRef.
						if (ioChannel.HasStepper)
						{
							_removeDiscreteIndex(fMap, 0);
							_removeDiscreteIndex(fMap, 1);// obsolete
							_removeDiscreteIndex(fMap, 2);// obsolete
							_removeDiscreteIndex(fMap, 3);// obsolete
						}
						// IDs 17..20 resolve through flex records 4..7. Each one whose terminal
						// casts to a non-zero type byte removes discrete output 4..7 in turn.
						// Record 8 is not checked here.
						if ((byte)ioChannel[17].IOType != 0) _removeDiscreteIndex(fMap, 4);
						if ((byte)ioChannel[18].IOType != 0) _removeDiscreteIndex(fMap, 5);
						if ((byte)ioChannel[19].IOType != 0) _removeDiscreteIndex(fMap, 6);
						if ((byte)ioChannel[20].IOType != 0) _removeDiscreteIndex(fMap, 7);
					}

					// removind last four channel (flexIO #7 - #10) never to be used?
					_removeDiscreteIndex(fMap, 20);
					_removeDiscreteIndex(fMap, 21);
					_removeDiscreteIndex(fMap, 22);
					_removeDiscreteIndex(fMap, 23);
					items.SetFlexMap(fMap);
				}
			}

			/// <summary>
			/// Removes only the first occurrence of the value. A value that is not in the list,
			/// such as one already removed, leaves the list unchanged.
			/// </summary>
			static void _removeDiscreteIndex(System.Collections.Generic.List<int> fMap, int indexOfDiscrete)
			{
				for (int i = 0; i < fMap.Count; i++)
				{
					if (fMap[i] == indexOfDiscrete)
					{
						fMap.RemoveAt(i);
						break;
					}
				}
			}
			#endregion
		}

		[InhibitEditorPage]
		class FrequencyOuts : DeviceSection, IFrequencyOuts
		{
			#region Device Data Types
			/// <summary>
			/// One frequency output, laid out like the analog output record (76 bytes). The PWM
			/// members are fixed placeholders.
			/// </summary>
			class Record : DeviceObject, IFrequencyOut
			{
				internal const int Sz = 76;

				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(2)]
				DTSingle inputZero;
				[ObjectID(3)]
				DTSingle inputSpan;
				[ObjectID(4)]
				DTSingle outputZero;
				[ObjectID(5)]
				DTSingle outputSpan;
				DTSingle factor;
				DTVariableAttribute va;
				DTByte valid;
				[ObjectID(6)]
				DTEnum<edbAOTrackMode> mode;

				public edbAOTrackMode Mode { get { return mode.Value; } set { mode.Value = value; } }
				public string Name { get { return name.Value; } set { name.Value = value; } }
				public float InputZero { get { return inputZero.Value; } set { inputZero.Value = value; calcFactor(this); } }
				public float InputSpan { get { return inputSpan.Value; } set { inputSpan.Value = value; calcFactor(this); } }
				public float OutputZero { get { return outputZero.Value; } set { outputZero.Value = value; calcFactor(this); } }
				public float OutputSpan { get { return outputSpan.Value; } set { outputSpan.Value = value; calcFactor(this); } }

				public IVariableAttribute Va { get { return va; } set { va.Translate(value); } }


				/// <summary>
				/// Always reports 0 and ignores writes. It is hidden from the property grid.
				/// </summary>
				[System.ComponentModel.Browsable(false)]
				public float PWMFrequency { get { return 0; } set { } }

				/// <summary>
				/// Sets both prescalers and the period to 0 and returns 0, whatever target
				/// frequency is asked for.
				/// </summary>
				public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
				{
					PRS0 = PRS1 = 0;
					Period = 0;
					return 0;
				}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					// Default names come from the analog output range of the channel table.
					// Indices 0 and 1 get "AO #1" and "AO #2", and indices 2..4 get null, which
					// makes ObjectName fall back to the Language.Name text.
					name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Analog, edbDataDirection.Output);
					inputZero.Value = 0f;
					inputSpan.Value = 100f;
					outputZero.Value = 0f;
					outputSpan.Value = 1f;
					calcFactor(this);
				}
				public override string ObjectName
				{
					get
					{
						string str = Name;
						if (string.IsNullOrEmpty(str))
						{
							return string.Format("{0} #{1}", Language.Name(78, App), Ordinal + 1);
						}
						return str;
					}
				}

				public override void Validate()
				{
					base.Validate();
					calcFactor(this);
				}
				public override void Read(System.IO.Stream stream)
				{
					base.Read(stream);
					Validate();
				}
				public override void Write(System.IO.Stream stream)
				{
					calcFactor(this);
					base.Write(stream);
				}
				static void calcFactor(Record rec)
				{
					rec.factor.Value = Utilities.Miscellaneous.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
				}

				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 76 * 5 = 384 bytes.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_FREQUENCY_OUTPUT);

			[ObjectID(221)]
			[DeviceArray(typeof(Record), MAX_FREQUENCY_OUTPUT, true, false, false)]
			[InheritLvlUp]
			DTArray<IFrequencyOut> items;
			#endregion

			public TDeviceArray<IFrequencyOut> FrequencyOutputs { get { return items; } }

			#region Ctor
			public FrequencyOuts(IDeviceApplication pIApp) : base(pIApp, 0xDD, SectionCode.Setup_Frequency_Output, 15, 0) { }
			#endregion

			public override ushort AccessSize(int recordCount) { return Sz; }
		}

		/// <summary>
		/// A variable-length list of up to 32 monitored event generators, each 4 bytes on the
		/// device.
		/// </summary>
		internal class EventMonitors : DeviceSection, IMonitoredEvents
		{
			#region Device Data Types

			#endregion

			#region Members
			/// <summary>
			/// 4 + 32 * 4 = 132 bytes at the full capacity of 32 events.
			/// </summary>
			internal const int Sz = 4 + (MAX_MONITORED_EVENTS * 4);

			[DeviceArray(typeof(DeviceEvents.Generator), MAX_MONITORED_EVENTS, true, true, true)]
			DTArray<ISystemEvent> items;
			#endregion

			#region Methods - IMonitoredEvents Implementation
			public TDeviceArray<ISystemEvent> Array { get { return items; } }
			/// <summary>
			/// The generator has no place in the array yet, which its -1 ordinal reflects. The
			/// caller adds it.
			/// </summary>
			public ISystemEvent CreateCompatible() { return new DeviceEvents.Generator(items, -1, 0, -1, null); }
			#endregion

			#region Ctor
			public EventMonitors(IDeviceApplication pIApp) : base(pIApp, 0xDE, SectionCode.Setup_Monitored_Events, 16, 0) { }
			#endregion

			/// <summary>
			/// The size tracks the live record count. For example, 10 events take 4 + 40 = 44
			/// bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * 4); }
		}

		class TimedEvents : DeviceSection, ITimedEventTables
		{
			#region Device Data Types
			/// <summary>
			/// Orders timed events by ascending ticks and puts null entries last. Both overloads
			/// give the same order, so either can be handed to a sort.
			/// </summary>
			class evtCompare : System.Collections.Generic.IComparer<ITimedEvent>, System.Collections.IComparer
			{
				public int Compare(ITimedEvent x, ITimedEvent y)
				{
					if (x == null && y == null) return 0;
					if (x == null && y != null) return 1;
					if (x != null && y == null) return -1;
					if (x.Ticks < y.Ticks) return -1;
					if (x.Ticks > y.Ticks) return 1;
					return 0;
				}
				public int Compare(object e1, object e2)
				{
					if (e1 == null && e2 == null) return 0;
					if (e1 == null && e2 != null) return 1;
					if (e1 != null && e2 == null) return -1;
					// The object overload casts both arguments to ITimedEvent, so it must only
					// compare timed events.
					if (((ITimedEvent)e1).Ticks == ((ITimedEvent)e2).Ticks) return 0;
					return ((ITimedEvent)e1).Ticks < ((ITimedEvent)e2).Ticks ? -1 : 1;
				}
			}
			/// <summary>
			/// One timed event, 4 bytes on the device: trace index, code and a 2-byte tick count. A
			/// trace index of 0..6 names a sensor, and any other value marks an event for no
			/// sensor.
			/// </summary>
			class TimedEvent : DeviceObject, ITimedEvent, IDeviceMorph
			{
				internal const uint Sz = (1 + 1 + 2);

				protected DTByte traceIndex;
				protected DTByte code;
				protected DTAnalysisTicks15 ticks;
				public virtual byte Code { get { return code.Value; } set { code.Value = value; } }
				[ObjectID(249)]
				public string TicksText { get { return ticks.ToString(); } set { ticks.Translate(value); } }
				/// <summary>
				/// Reads and writes through the conversions below, so the public range is 0..6 or
				/// -1 and the stored byte is 0..6 or 255.
				/// </summary>
				[ObjectID(536)]
				public int SensorIndex { get { return _convertTraceIndexToInt32(traceIndex.Value); } set { traceIndex.Value = _convertTraceIndexToByte(value); } }


				[ObjectID(249)]
				[System.ComponentModel.Browsable(false)]
				public int Ticks { get { return ticks.Value; } set { ticks.Value = (ushort)value; } }
				/// <summary>
				/// Both flags are constant true, so neither filters any event.
				/// </summary>
				public bool IsValid
				{
					get { return true; }
				}

				public bool IsFiltered
				{
					get { return true; }
				}

				/// <summary>
				/// This constructor casts the trace index straight to a byte, without the
				/// conversion the SensorIndex setter uses. In an unchecked context, -1 becomes 255,
				/// which SensorIndex then reads back as -1.
				/// </summary>
				public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, int traceIndex, byte pCode, ushort pTm)
					: base(pIObj, -1, ofs, idx, null)
				{
					this.traceIndex.Value = (byte)traceIndex;
					code.Value = pCode;
					ticks.Value = pTm;
				}
				/// <summary>
				/// Copies an event from another source. The sensor index is normalised, so an
				/// out-of-range index such as 9 is stored as 255.
				/// </summary>
				public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, ITimedEvent tEvent)
					: base(pIObj, -1, ofs, idx, null)
				{
					traceIndex.Value = _convertTraceIndexToByte(tEvent.SensorIndex);
					code.Value = tEvent.Code;
					ticks.Value = (ushort)tEvent.Ticks;
				}
				public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }

				/// <summary>
				/// Creates a view with the same parent, ObjectID, offset and ordinal as rec. The
				/// nested wrappers use this to expose the event under another property layout.
				/// </summary>
				protected TimedEvent(TimedEvent rec) : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null) { }

				/// <summary>
				/// Out-of-range indices map to 255 on the way in, and 255 (or any value of 7 or
				/// more) maps to -1 on the way out. For example, 9 is stored as 255 and reads back
				/// as -1.
				/// </summary>
				static byte _convertTraceIndexToByte(int tIndex) { return (byte)((tIndex >= 0 && tIndex < MAX_ANALOG_INPUT) ? (byte)tIndex : 255); }
				static int _convertTraceIndexToInt32(byte tIndex) { return (tIndex < MAX_ANALOG_INPUT) ? (int)tIndex : -1; }

				/// <summary>
				/// Editors get a sensor view for indices 0..6 and a miscellaneous view otherwise.
				/// Both re-declare Code under ObjectID 248.
				/// </summary>
				public object MorphedObject { get { return traceIndex.Value < MAX_ANALOG_INPUT ? (object)(new SensorRecord(this)) : (object)(new MiscRecord(this)); } }

				class MiscRecord : TimedEvent
				{
					[ObjectID(248)]
					public override byte Code { get { return code.Value; } set { code.Value = value; } }
					public MiscRecord(TimedEvent rec) : base(rec) { }
				}
				class SensorRecord : TimedEvent, ITimedEvent
				{
					[ObjectID(248)]
					public override byte Code { get { return code.Value; } set { code.Value = value; } }
					public SensorRecord(TimedEvent rec) : base(rec) { }
				}
			}
			/// <summary>
			/// The events of one table that belong to one sensor slot. The constructor presizes the
			/// array to 32 entries, and ConsumeItems clears it before filling.
			/// </summary>
			class TimedEventGroup : DeviceObject, ITimedEventsForSensor
			{
				[DeviceArray(typeof(TimedEvent), 0, false, true, true)]
				DTArray<ITimedEvent> items;
				[ObjectID(536)]
				public int SensorIndex { get { return this.Ordinal; } }
				[ObjectID(537)]
				public TDeviceArray<ITimedEvent> Array { get { return items; } }

				public void Sort()
				{
					items.Sort(new evtCompare());
				}

				public TimedEventGroup(IDeviceObject pIObj, uint ofs, int idx)
					: base(pIObj, 371, ofs, idx, null)
				{
					this.items.Count = MAX_TIMED_EVENTS;
				}
			}
			/// <summary>
			/// One timed event table, not stored as such on the device. Read builds it from the
			/// flat event list, and the events are grouped by sensor.
			/// </summary>
			class Record : DeviceObject, ITimedEventTable
			{
				ITimedEventsForSensor[] groups;

				public ITimedEventsForSensor this[int sensorIndex]
				{
					get { return groups[sensorIndex]; }
				}
				public void SortByTime()
				{
				}
				public TDeviceArray<ITimedEvent> Events { get { return null; } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					// There are 8 slots: slot 0 holds events with no sensor, and slots 1..7 hold
					// sensors 0..6.
					groups = new ITimedEventsForSensor[MAX_ANALOG_INPUT + 1];

					// Slot 0 is built with ordinal 255 and the others with ordinal i - 1, so each
					// group's SensorIndex, which is its ordinal, matches the slot's meaning.
					groups[0] = new TimedEventGroup(this, 0, 255);
					for (int i = 1; i < groups.Length; i++) groups[i] = new TimedEventGroup(this, 0, i - 1);
				}

				/// <summary>
				/// The total across all 8 sensor slots.
				/// </summary>
				public int Count
				{
					get
					{
						int ct = 0;
						for (int i = 0; i < groups.Length; i++) ct += groups[i].Array.Count;

						return ct;
					}
				}
				/// <summary>
				/// Takes count events from the flat list starting at absIndex and returns the index
				/// just after them, so the caller can chain tables. For example, counts of 3 and 2
				/// take events 0..2, then 3..4.
				/// </summary>
				public int ConsumeItems(int count, int absIndex, DTArray<ITimedEvent> events)
				{
					for (int i = 0; i < groups.Length; i++) groups[i].Array.Clear();

					for (int i = 0; i < count; i++)
					{
						ITimedEvent evt = events[absIndex];

						// SensorIndex is -1 for events with no sensor, so -1 + 1 lands in slot 0.
						// Sensor 4 lands in slot 5.
						if (evt.SensorIndex < 7) groups[evt.SensorIndex + 1].Array.AddItem(evt);
						else groups[0].Array.AddItem(evt);

						absIndex++;
					}

					return absIndex;
				}

				/// <summary>
				/// Joins the non-empty groups in slot order, then sorts by ticks, so the result is
				/// one time-ordered list across all sensors with nulls last.
				/// </summary>
				public ITimedEvent[] GetSortedItems()
				{
					System.Collections.Generic.List<ITimedEvent> list = new System.Collections.Generic.List<ITimedEvent>();
					for (int i = 0; i < groups.Length; i++) if (groups[i].Array.Count > 0) list.AddRange(groups[i].Array.ToArray());

					list.Sort(new evtCompare());
					return list.ToArray();
				}
			}
			#endregion
			/// <summary>
			/// The header is the 2-byte table-count array, one byte per table.
			/// </summary>
			internal const int Header = 2;
			/// <summary>
			/// The size is the 4-byte event count the section starts after, a 2-byte table-count
			/// header and 32 events of 4 bytes, which is 134 bytes.
			/// </summary>
			internal const int Sz = 4 + Header + (32 * 4);

			/// <summary>
			/// Byte i is the number of events of table i. Read uses these bytes to split the flat
			/// event list, and Write rebuilds them.
			/// </summary>
			[ObjectID(539)]
			[FieldSize(1, MAX_TIMEDEVENT_TABLES)]
			DTBytes tblCounts;
			[ObjectID(371)]
			[DeviceArray(typeof(TimedEvent), MAX_TIMED_EVENTS, false, true, true)]
			DTArray<ITimedEvent> events;

			/// <summary>
			/// The tables are not read or written directly. Read builds them from the flat list,
			/// and Write flattens them back.
			/// </summary>
			[NonDeviceInfo]
			[DeviceArray(typeof(Record), MAX_TIMEDEVENT_TABLES, false, true, true)]
			DTArray<ITimedEventTable> tables;

			public TDeviceArray<ITimedEventTable> Tables { get { return tables; } }
			/// <summary>
			/// Creates a detached table with ObjectID 371 and no ordinal, for the caller to fill
			/// and add.
			/// </summary>
			public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
			{
				return new Record(iObj, 371, 0, -1, null);
			}

			#region Ctor
			public TimedEvents(IDeviceApplication pIApp) : base(pIApp, 0xE8, SectionCode.Setup_Events_Analysis, 25, 4) { }

			/// <summary>
			/// The byte order is the 4-byte event count, the table counts, then the events. The
			/// count must be set before events.Read, so the array holds that many entries to read
			/// into.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				events.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
				tblCounts.Read(stream);
				events.Read(stream);

				// The tables are rebuilt from scratch on every read, so none of their earlier
				// contents survive.
				tables.Clear();
				int absIndex = 0;
				for (int i = 0; i < tblCounts.Length; i++)
				{
					// A table with a count of 0, or above MAX_TIMED_EVENTS (32), is skipped
					// and its events are not consumed. The next table then begins reading at the
					// skipped table's events.
					if (tblCounts[i] > 0 && tblCounts[i] <= MAX_TIMED_EVENTS)
					{

						Record rec = new Record(this, -1, 0, tables.Count, null);
						absIndex = rec.ConsumeItems(tblCounts[i], absIndex, events);
						tables.AddItem(rec);
					}
				}
			}

			/// <summary>
			/// Flattens the tables back into a single event list, capped at 32 events in total. The
			/// table count records the events written when events are cut off.
			/// </summary>
			public override void Write(System.IO.Stream stream)
			{
				// At most 2 tables are written. For example, two tables of 20 events give table
				// counts of 20 and 12, and the last 8 events of the second table are dropped.
				int tableCount = System.Math.Min(tables.Count, MAX_TIMEDEVENT_TABLES);
				int tableIndex = 0;

				events.Clear();
				for (; tableIndex < tableCount && events.Count < MAX_TIMED_EVENTS; tableIndex++)
				{
					int first = events.Count;
					ITimedEvent[] array = tables[tableIndex].Events.ToArray();
					for (int i = 0; i < array.Length && events.Count < MAX_TIMED_EVENTS; i++) events.AddItem(array[i]);
					tblCounts[tableIndex] = (byte)(events.Count - first);
				}
				// Table slots that were not written get a count of 0, which Read later skips.
				for (; tableIndex < tblCounts.Length; tableIndex++) tblCounts[tableIndex] = 0;

				Mibedor.Devices.Utilities.Serialization.Write(events.Count, stream);// not needed
				tblCounts.Write(stream);
				events.Write(stream);
			}
			#endregion

			/// <summary>
			/// Only the header and the events are counted here. For example, 10 events give 2 + 40
			/// = 42 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(Header + (recordCount * 4)); }
		}

		/// <summary>
		/// A variable-length list of up to 32 alarms, each 40 bytes on the device, watching one
		/// variable against a setpoint with hysteresis.
		/// </summary>
		internal class Alarms : DeviceSection, IAlarms
		{
			#region Device Data Types
			class Record : DeviceObject, IAlarm
			{
				internal const int Sz = 40;

				DTVariableAttribute va;
				[ObjectID(133)]
				DTBoolean latch;
				[ObjectID(134)]
				DTEnum<edbAlarmSenseMode> mode;
				[ObjectID(135)]
				DTSingle setpoint;
				[ObjectID(136)]
				DTSingle hysteresis;
				[FieldSize(2, MAX_ALARM_CHARS)]
				DTANSIString description;
				/// <summary>
				/// The control word holds discrete output bits, as the cross-reference to the
				/// discrete output section marks.
				/// </summary>
				[ObjectID(138)]
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				DTUInt32 ctrl;
				[ObjectID(344)]
				DTByteTimerSeconds almTmDelay;
				[FieldSize(1, 3)]
				DTBytes spare;

				public IVariableAttribute IVa { get { return va; } set { va.Translate(value); } }
				public string Desc { get { return description.Value; } set { description.Value = value; } }
				public edbAlarmSenseMode Mode { get { return mode.Value; } set { mode.Value = value; } }
				public float Setpoint { get { return setpoint.Value; } set { setpoint.Value = value; } }
				/// <summary>
				/// Reset is not stored. It is derived from setpoint, hysteresis and mode, so
				/// changing the setpoint later moves the reset point with it.
				/// </summary>
				public float Reset { get { return _getReset(this); } set { _setReset(this, value); } }
				public float Hysteresis { get { return hysteresis.Value; } set { hysteresis.Value = value; } }
				public bool Latch { get { return latch.Value; } set { latch.Value = value; } }
				/// <summary>
				/// Only the low 32 bits of the value are stored, because the field is a uint.
				/// </summary>
				public ulong Ctrl { get { return ctrl.Value; } set { ctrl.Value = (uint)value; } }
				public string AlarmOnDelayTm { get { return almTmDelay.Text; } set { almTmDelay.Translate(value); } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						string str = description.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return string.Format("{0} #{1}", Language.Name(69, App), Ordinal + 1);
					}
				}
				/// <summary>
				/// An ascending alarm resets below its setpoint and any other mode resets above it.
				/// For example, setpoint 50 with hysteresis 5 gives 45 when ascending and 55
				/// otherwise.
				/// </summary>
				static float _getReset(Record alm)
				{
					float result = alm.setpoint.Value;
					return alm.mode.Value == edbAlarmSenseMode.Ascending ? result - alm.hysteresis.Value : result + alm.hysteresis.Value;
				}
				/// <summary>
				/// Setting Reset rewrites both mode and hysteresis. With setpoint 50, a reset of 55
				/// gives Descending and 5, a reset of 45 gives Ascending and 5, and a reset equal
				/// to the setpoint gives Ascending and 0.
				/// </summary>
				static void _setReset(Record alm, float value)
				{
					float delta = value - alm.setpoint.Value;
					if (delta > 0)
					{
						alm.mode.Value = edbAlarmSenseMode.Descending;
						alm.hysteresis.Value = delta;
					}
					else
					{
						alm.mode.Value = edbAlarmSenseMode.Ascending;
						alm.hysteresis.Value = -delta;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 40 * 32 = 1284 bytes at full capacity.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_ALARM_ITEM);

			[ObjectID(225)]
			[DeviceArray(typeof(Record), MAX_ALARM_ITEM, true, true, true)]
			[InheritLvlUp]
			[AddByKeyOnly]
			DTArray<IAlarm> items;
			#endregion

			#region Methods - IMonitoredEvents Implementation
			public TDeviceArray<IAlarm> AlarmSetups { get { return items; } }
			#endregion

			#region Ctor
			public Alarms(IDeviceApplication pIApp) : base(pIApp, 0xE1, SectionCode.Setup_Alarms, 19, 0) { }
			#endregion

			/// <summary>
			/// For example, 3 alarms take 4 + 120 = 124 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * 40); }
		}

		/// <summary>
		/// A variable-length list of up to 10 process streams, each 77 bytes on the device. The
		/// reference conditions are read from the pivot table section, not from the stream record.
		/// </summary>
		class ProcessStreams : DeviceSection, IProductStreams
		{
			#region Device Data Types
			public class Record : DeviceObject, IProductStream
			{
				internal const int MaxEvents = 8;
				/// <summary>
				/// At 77 bytes, the 10 streams take 770 bytes plus the 4-byte count.
				/// </summary>
				internal const int Sz = 77;

				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(179)]
				DTAnalysisTicks15 purgeTime;
				[ObjectID(180)]
				[CrossReference(SectionCode.Archive_Calibration_Tables)]
				DTEnum<edbObjectCalTableType> calibrationTable;
				[ObjectID(181)]
				DTEnum<edbProductStreamType> streamType;
				[ObjectID(182)]
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				DTUInt32 ctrlPurge;
				[ObjectID(183)]
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				DTUInt32 ctrlRun;
				[DeviceArray(MaxEvents, false, false, false)]
				DTArray<DeviceEvents.TrapAndRuncount> triggers;
				[ObjectID(186)]
				DTByte validRunCount;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				public edbProductStreamType StrType { get { return streamType.Value; } set { streamType.Value = value; } }
				public string PurgeTime { get { return purgeTime.ToString(); } set { purgeTime.Translate(value); } }
				[ObjectID(180)]
				public edbObjectCalTableType CalibrationTable { get { return calibrationTable.Value; } set { calibrationTable.Value = value; } }
				/// <summary>
				/// The setter goes through _setEvents, so it overwrites only as many trigger slots
				/// as both arrays share.
				/// </summary>
				[ObjectID(185)]
				public DeviceEvents.TrapAndRuncount[] WaitFor { get { return triggers.ToArray(); } set { _setEvents(triggers, value); } }
				public ulong CtrlSweep { get { return ctrlPurge.Value; } set { ctrlPurge.Value = (uint)value; } }
				public ulong CtrlTelem { get { return ctrlRun.Value; } set { ctrlRun.Value = (uint)value; } }

				public byte ValidRunCount { get { 
					return validRunCount.Value; 
				} set { 
					validRunCount.Value = value; 
				
				} }
				/// <summary>
				/// The three reference condition properties return the pivot table's values, with
				/// temperatures in Celsius as converted there. Their setters ignore writes, so
				/// these values are changed only in the pivot table section.
				/// </summary>
				public float TemperatureStd
				{
					get
					{
						Rev1_0.MolecularPivots core = this.App[SectionCode.Setup_Pivot_Table] as Rev1_0.MolecularPivots;
						return core.StandardTemp;
					}
					set { }
				}
				public float TemperatureBase
				{
					get
					{
						Rev1_0.MolecularPivots core = this.App[SectionCode.Setup_Pivot_Table] as Rev1_0.MolecularPivots;
						return core.BaseTemp;
					}
					set { }
				}
				public float PressureBase
				{
					get
					{
						Rev1_0.MolecularPivots core = this.App[SectionCode.Setup_Pivot_Table] as Rev1_0.MolecularPivots;
						return core.BasePress;
					}
					set { }
				}
				/// <summary>
				/// Reads the normalization flag from the calibration table the stream selects. It
				/// is false when the application returns no such table.
				/// </summary>
				public bool Normalize
				{
					get
					{ // read the component normalization setting in the calibration table
						IMoleComponentCalTable calTable = App.GetCalibrationInfo((byte)calibrationTable.Value);
						return calTable != null ? calTable.Normalize == edbStandardDiscreteState.On : false;
					}
					set { }
				}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return base.ObjectName;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
				/// <summary>
				/// Copies the smaller of the two lengths. For example, 3 incoming triggers update
				/// slots 0..2 and leave slots 3..7 unchanged, and extra incoming entries beyond 8
				/// are ignored.
				/// </summary>
				static void _setEvents(DTArray<DeviceEvents.TrapAndRuncount> array, DeviceEvents.TrapAndRuncount[] value)
				{
					int count = System.Math.Min(array.Length, value.Length);

					for (int i = 0; i < count; i++) array[i].Translate(value[i]);
				}
			}
			#endregion

			#region Members
			internal const int Sz = 4 + (Record.Sz * MAX_STREAMS);

			[ObjectID(234)]
			[DeviceArray(typeof(Record), MAX_STREAMS, true, true, true)]
			[InheritLvlUp]
			DTArray<IProductStream> items;
			#endregion

			public TDeviceArray<IProductStream> Array { get { return items; } }

			#region Ctor
			public ProcessStreams(IDeviceApplication pIApp) : base(pIApp, 0x0EA, SectionCode.Setup_Streams, 27, 0) { }
			#endregion

			/// <summary>
			/// For example, 2 streams take 4 + 154 = 158 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
		}

		/// <summary>
		/// Three serial port records of 32 bytes, each a name, a baud rate and a flag word. Only
		/// the enable, ASCII, RTU and application master bits are stored, and the other port
		/// settings are fixed answers.
		/// </summary>
		[InhibitEditorPage]
		class SerialPorts : DeviceSection, ISerialPorts
		{
			#region Device Data Types
			public class Record : DeviceObject, ISerialPort
			{
				internal const int Sz = 32;

				/// <summary>
				/// The flag bits are enable (bit 0), ASCII (1), RTU (2), master transmit (3) and
				/// master receive (4). The bit properties below index the same positions directly.
				/// </summary>
				const uint flag_enable = 1u;
				const uint flag_ascii = 1u << 1;
				const uint flag_rtu = 1u << 2;
				const uint flag_masterTx = 1u << 3;
				const uint flag_masterRx = 1u << 4;
				const uint flag_mask = flag_enable | flag_ascii | flag_rtu | flag_masterTx | flag_masterRx;

				[FieldSize(2, MAX_LABEL_CHARS)]
				DTANSIString name;
				DTUInt32 baudRate;
				DTBits<uint> flags;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				public uint BaudRate { get { return baudRate.Value; } set { baudRate.Value = value; } }
				public bool IsEnabled { get { return flags[0]; } set { flags[0] = value; } }
				public bool IsAscii { get { return flags[1]; } set { flags[1] = value; } }
				public bool IsRTU { get { return flags[2]; } set { flags[2] = value; } }
				public bool IsAppMasterRx { get { return flags[4]; } set { flags[4] = value; } }
				public bool IsAppMasterTx { get { return flags[3]; } set { flags[3] = value; } }
				/// <summary>
				/// These members report fixed values and ignore writes, so those settings cannot be
				/// changed for this device.
				/// </summary>
				public bool IsRemoteDisplay { get { return false; } set { } }
				public edbParityType Parity { get { return edbParityType.None; } set { } }
				public bool StopBits2 { get { return false; } set { } }
				public bool IsSim2251 { get { return false; } set { } }
				public ushort SlaveAddress { get { return 0xFFFF; } set { } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get
					{
						// Shows the Language.Name text, the port name, the baud rate and an
						// enabled or disabled word.
						return string.Format("{0}:{1} @ {2} - {3}", Language.Name(436, App), Name, baudRate, IsEnabled ? "Enabled" : "Disabled");
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 32 * 3 + 4 = 100 bytes.
			/// </summary>
			internal const int Sz = (Record.Sz * MAX_SERIAL_PORTS)+4;

			[DeviceArray(typeof(Record), MAX_SERIAL_PORTS, true, false, false)]
			[InheritLvlUp]
			DTArray<ISerialPort> items;
			#endregion

			public TDeviceArray<ISerialPort> Array { get { return items; } }

			#region Ctor
			public SerialPorts(IDeviceApplication pIApp)
				: base(pIApp, 0x1B3, SectionCode.Setup_Serial_Port, 30, 0)
			{
			}
			#endregion
		}

		/// <summary>
		/// The flat table of up to 100 Modbus registers read by all master polls, in poll order.
		/// Each poll owns a contiguous run of it, starting at the poll's first table index.
		/// </summary>
		[InhibitEditorPage]
		class MasterRegisters : DeviceSection
		{
			#region Device Data Types
			/// <summary>
			/// One register, 28 bytes on the device: a name, its offset in the poll data blob and
			/// its data type. The alias and protocol are kept only in memory and are set by the
			/// owning poll.
			/// </summary>
			public class Record : DeviceObject, IRegisterAlias
			{
				const int nameLen = 12;
				internal const int Sz = 28;
				/// <summary>
				/// These are plain fields, not DT fields. ModbusMaster.Record.Renumber fills them
				/// through Set.
				/// </summary>
				ushort alias;
				edbProtocolType protocol;
				
				[FieldSize(2, nameLen)]
				DTANSIString name;
				DTUInt16 blobOffset;
				DTEnum<edbDataTypeCode> dType;
				DTByte spare;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				[System.ComponentModel.Browsable(false)]
				public ushort BlobOffset { get { return blobOffset.Value; } set { blobOffset.Value = value; } }
				[ObjectID(449)]
				public edbDataTypeCode RegisterDataType { get { return dType.Value; } set { dType.Value = value; } }
				[System.ComponentModel.Browsable(false)]
				public ushort Alias { get { return alias; } }
				[System.ComponentModel.Browsable(false)]
				public edbProtocolType Protocol { get { return protocol; } }
				/// <summary>
				/// Lists the data type names that ProtocolCategories allows for this register's
				/// protocol and alias, as Language text for each code.
				/// </summary>
				public string[] DataOptions
				{
					get
					{
						edbDataTypeCode[] codes = ProtocolCategories.GetDataTypeOptions(protocol, alias);
						string[] opts = new string[codes.Length];
						for (int i = 0; i < opts.Length; i++) opts[i] = Language.EnumGetValue(typeof(edbDataTypeCode), codes[i], App);
						return opts;
					}
				}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return alias.ToString();
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}

				internal void Set(int alias, edbProtocolType pProtocol)
				{
					this.alias = (ushort)alias;
					this.protocol = pProtocol;
				}
				static string[] _getDataTypeOptions(MasterRegisters.Record item)
				{
					edbDataTypeCode[] codes = ProtocolCategories.GetDataTypeOptions(item.Protocol, item.alias);
					string[] opts = new string[codes.Length];
					for (int i = 0; i < opts.Length; i++) opts[i] = Language.EnumGetValue(typeof(edbDataTypeCode), codes[i], item.Section.App);
					return opts;
				}

				private object myValue;
				/// <summary>
				/// Decodes this register from the poll blob and keeps the result, which Value then
				/// returns until the next parse.
				/// </summary>
				public object Parse(DTBytes blob)
				{
					myValue = ProtocolCategories.Parse(this, blob);
					return myValue;
				}
				public object Value { get { return myValue; } }
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 100 * 28 = 2804 bytes. AccessSize returns this whatever record count it is
			/// given.
			/// </summary>
			internal const int MaxRegisters = 100;
			internal const int Sz = 4 + (MaxRegisters * Record.Sz);

			[DeviceArray(MaxRegisters, true, true, true)]
			DTArray<Rev1_0.MasterRegisters.Record> items;

			const string className = "Modbus Registers";
			#endregion
			public MasterRegisters(IDeviceApplication pIApp) : base(pIApp, 0x1BA, SectionCode.Setup_Registers, 31, 0) { }

			/// <summary>
			/// Walks the polls in order after load, and each poll takes its numRegisters entries
			/// from the running index. For example, polls with 3 and 2 registers take entries 0..2
			/// and 3..4.
			/// </summary>
			public override void OnLoadComplete()
			{
				// parse all the master registers and assign them to the poll structures
				Rev1_0.ModbusMaster master = App[SectionCode.Setup_Master_Polls] as Rev1_0.ModbusMaster;

				int absIndex = 0;
				for (int i = 0; i < master.Polls.Count; i++)
				{
					Rev1_0.ModbusMaster.Record poll = master.Polls[i] as Rev1_0.ModbusMaster.Record;
					absIndex = poll.ConsumeItems(items, absIndex);
				}
			}
			/// <summary>
			/// When the polls change, the flat table is rebuilt from each poll's register list.
			/// This keeps the table order and each poll's first table index in step with the polls.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
				{
					
					items.Clear();
					Rev1_0.ModbusMaster master = App[SectionCode.Setup_Master_Polls] as Rev1_0.ModbusMaster;
					if (master != null)
					{
						for (int i = 0; i < master.Polls.Count; i++)
						{
							Rev1_0.ModbusMaster.Record poll = master.Polls[i] as Rev1_0.ModbusMaster.Record;
							// Records where this poll's run starts before its registers are
							// appended, so the index equals the table length at that moment.
							poll.SetFirstIndexInTable(items.Count);
							for (int j = 0; j < poll.Array.Count; j++)
							{
								Rev1_0.MasterRegisters.Record register = poll.Array[j] as Rev1_0.MasterRegisters.Record;
								items.AddItem(register);
							}
						}
					}
						
				}
			}
			public override ushort AccessSize(int recordCount) { return Sz; }
			public override string ToString()
			{
				return className;
			}
		}
		/// <summary>
		/// Up to 8 Modbus master poll definitions, plus a poll timeout and a minimum poll interval
		/// stored in tenths.
		/// </summary>
		class ModbusMaster : DeviceSection, IModbusMasterRead
		{
			#region Device Data Types
			/// <summary>
			/// One poll, 76 bytes on the device. Its registers live in the MasterRegisters table,
			/// and this record keeps a list of the ones it owns.
			/// </summary>
			public class Record : DeviceObject, IModbusRead
			{
				internal const int MaxEvents = 8;
				internal const int Sz = 76;

				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(183)]
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				DTUInt32 ctrlRun;
				[ObjectID(213)]
				DTEnum<edbProtocolType> pType;
				[ObjectID(444)]
				DTByte targetAddress;
				[ObjectID(445)]
				DTUInt16 first;
				/// <summary>
				/// The index in the MasterRegisters table where this poll's registers begin. It is
				/// written by ConsumeItems and SetFirstIndexInTable.
				/// </summary>
				DTUInt16 firstTableIndex;
				[ObjectID(446)]
				DTUInt16 numRegisters;
				[DeviceArray(MaxEvents, false, false, false)]
				DTArray<DeviceEvents.TrapAndRuncount> triggers;

				public string Name
				{
					get { return name.Value; }
					set { name.Value = value; }
				}
				public edbProtocolType Protocol
				{
					get { return pType.Value; }
					set { pType.Value = value; }
				}
				public byte Address
				{
					get { return targetAddress.Value; }
					set { targetAddress.Value = value; }
				}
				/// <summary>
				/// The count comes from the register list. The setter changes nothing.
				/// </summary>
				public int CountRegisters
				{
					get { return items.Count; }
					set
					{
						if (value != items.Count)
						{
						}
					}
				}
				/// <summary>
				/// Negative values are ignored. Any accepted value renumbers every register of the
				/// poll from the new start.
				/// </summary>
				public int FirstRegister
				{
					get { return first.Value; }
					set
					{
						if (value >= 0)
						{
							first.Translate(value);
							Renumber();
						}
					}
				}
				public TDeviceArray<DeviceEvents.TrapAndRuncount> WaitFor { get { return triggers; } }
				public System.Collections.Generic.List<IRegisterAlias> Array { get { return items; } }
				/// <summary>
				/// Gives each register its alias and its offset in the poll blob, in list order.
				/// The next alias comes from ProtocolCategories, and the offset advances by the
				/// serialized size of each register's type.
				/// </summary>
				public void Renumber()
				{
					int index = first.Value;
					ushort offset = 0;
					for (int i = 0; i < items.Count; i++)
					{
						MasterRegisters.Record item = items[i] as MasterRegisters.Record;
						item.Set(index, pType.Value);
						item.BlobOffset = offset;
						index = ProtocolCategories.GetNextAlias(item);
						// Type codes at or below 7 are replaced with Byte before the size is
						// taken, so such a register always counts as one Byte in the blob.
						if ((int)item.RegisterDataType <= 7) item.RegisterDataType = edbDataTypeCode.Byte;
						offset += (ushort)Mibedor.Devices.Utilities.Serialization.GetSize(item.RegisterDataType);
					}
				}
				public int FirstTableIndex
				{
					get { return firstTableIndex.Value; }
					set { firstTableIndex.Value = (ushort)value; }
				}
				System.Collections.Generic.List<IRegisterAlias> items = new System.Collections.Generic.List<IRegisterAlias>();
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get
					{
						string objName = name.Value;
						return string.IsNullOrEmpty(objName) ? string.Format("{0} #{1}", Language.Name(442, App), Ordinal + 1) : objName;
					}
				}
				/// <summary>
				/// Sets the first table index, takes numRegisters entries from list starting at
				/// startAt, renumbers them and returns the index after the last entry taken.
				/// </summary>
				internal int ConsumeItems(DTArray<MasterRegisters.Record> list, int startAt)
				{
					firstTableIndex.Value = (ushort)startAt;
					items.Clear();

					for (int i = 0; i < numRegisters.Value; i++)
					{
						Rev1_0.MasterRegisters.Record rec = list[startAt++];
						// Empty slots are filled with a fresh detached register, so the poll
						// always ends up with exactly numRegisters entries.
						if (rec != null) items.Add(rec);
						else items.Add(new Rev1_0.MasterRegisters.Record(list, -1, 0, 0, null));
					}
					Renumber();
					return startAt;
				}

				internal void SetFirstIndexInTable(int index)
				{
					firstTableIndex.Value = (ushort)index;
				}

				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
			#region constants
			internal const int MaxRecords = 8;
			/// <summary>
			/// (4 + 2 + 2) + 76 * 8 = 616 bytes: the count, the timeout, the interval and 8 polls.
			/// </summary>
			internal const int Sz = (4 + 2 + 2) + (Rev1_0.ModbusMaster.Record.Sz * MaxRecords);
			#endregion
			#region Members
			DTUInt16 pollTimout;
			DTUInt16 minPollInterval;
			[ObjectID(442)]
			[DeviceArray(typeof(Record), MaxRecords, false, true, true)]
			[InheritLvlUp]
			DTArray<IModbusRead> items;
			#endregion

			/// <summary>
			/// Both values are stored in tenths. For example, a stored 25 reads as 2.5, and setting
			/// 2.5 stores 25.
			/// </summary>
			public float PollTmout { get { return pollTimout.Value / 10f; } set { pollTimout.Translate(value * 10); } }
			public float PollInterval { get { return minPollInterval.Value / 10f; } set { minPollInterval.Translate(value * 10); } }
			public TDeviceArray<IModbusRead> Polls { get { return items; } }

			public ModbusMaster(IDeviceApplication pIApp) : base(pIApp, 0x1BA, SectionCode.Setup_Master_Polls, 9, 4) { }

			/// <summary>
			/// The order is the count, the timeout, the interval, then the polls. Write must use
			/// the same order, and the count is applied before the polls are read so the array has
			/// room for them.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
				pollTimout.Read(stream);
				minPollInterval.Read(stream);
				items.Read(stream);
			}

			public override void Write(System.IO.Stream stream)
			{
				Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
				pollTimout.Write(stream);
				minPollInterval.Write(stream);
				items.Write(stream);
			}

			public override ushort AccessSize(int recordCount) { return Sz; }
		}

		/// <summary>
		/// Three fixed event-driven controls, with a version word in front. Each control holds up
		/// to 10 trigger events, a timeout and a discrete output control word.
		/// </summary>
		internal class SystemBasics : DeviceSection, IAdvancedControls, IRowNaming
		{
			#region Device Data Types
			/// <summary>
			/// One control, 16 bytes by its constant. Its event slots count as filled up to the
			/// first index that is not a monitored event.
			/// </summary>
			public class Record : DeviceObject, IAdvancedControl// NOT obsolete - at least not yet
			{
				const int max_events = 10;
				const byte systickunit = 8;
				internal const int Sz = 16;

				[DeviceArray(max_events, false, false, false)]
				DTArray<DeviceEvents.TrapOnly> events;
				DTUInt16 timeout;
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				DTUInt32 ctrl;

				public DeviceEvents.TrapOnly[] Events { get { return events.ToArray(); } set { _setEvents(events, value); } }
				/// <summary>
				/// The timeout is shown in minutes and stored in ticks, and
				/// TicksToMinutesStringConverter converts each way.
				/// </summary>
				public string Timeout { get { return TicksToMinutesStringConverter.ToMinutes(timeout.Value); } set { timeout.Value = TicksToMinutesStringConverter.ToTicks(value); } }
				public uint Control { get { return ctrl.Value; } set { ctrl.Value = value; } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) 
				{ }
				public override string ObjectName
				{
					get
					{
						// The first three ordinals get fixed Language.Name texts. Any other
						// ordinal falls back to the base text.
						switch (Ordinal)
						{
							case 0: return Language.Name(475);// "Halt";
							case 1: return Language.Name(476);// "Service";
							case 2: return Language.Name(477);// "Bypass";
							default: return base.ToString();
						}
					}
				}
				/// <summary>
				/// Scans for the first event index of 32 or more, then sets that slot and every
				/// later slot to 255. For example, indices 3, 7, 40, 5 leave 3 and 7 and clear the
				/// last two, including the valid 5.
				/// </summary>
				public override void Validate()
				{
					int fillAt = 0;
					for (; fillAt < events.Length; fillAt++)
					{
						if (events[fillAt].EventIndex >= MAX_MONITORED_EVENTS) break;
					}
					for (; fillAt < events.Length; fillAt++) events[fillAt].EventIndex = 255;
				}
				public override string ToString()
				{
					return ObjectName;
				}
				/// <summary>
				/// Copies the smaller of the two lengths, so slots beyond the incoming array keep
				/// their old events.
				/// </summary>
				static void _setEvents(DTArray<DeviceEvents.TrapOnly> array, DeviceEvents.TrapOnly[] value)
				{
					int count = System.Math.Min(array.Length, value.Length);

					for (int i = 0; i < count; i++) array[i].Translate(value[i]);
				}
			}
			#endregion

			#region Members
			const int maxRecords = 3;
			
			/// <summary>
			/// The section starts with a 4-byte version word, ahead of the three records.
			/// </summary>
			private DTInt32 version;

			[ObjectID(230)]
			[DeviceArray(typeof(Record), maxRecords, false, false, false)]
			[InheritLvlUp]
			DTArray<IAdvancedControl> items;
			#endregion

			public TDeviceArray<IAdvancedControl> Array { get { return items; } }

			public SystemBasics(IDeviceApplication pIApp) : base(pIApp, 0x0E6, SectionCode.Setup_Basic, 28, 0) { }


			/// <summary>
			/// The size is the static Sz, whatever record count is given.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)Sz; }


			/// <summary>
			/// Row names for the three controls. Any other index gets the Language.Name text for
			/// undefined.
			/// </summary>
			public string GetRowName(int index)
			{
				switch (index)
				{
					case 0:
						return Language.Name(478);// "Halt Event";
					case 1:
						return Language.Name(479);// "Service Event";
					case 2:
						return Language.Name(480);// "Bypass Event";
					default:
						return Language.Name(244);// "Undefined";
				}
			}

			/// <summary>
			/// 26 + 26 = 52 bytes.
			/// </summary>
			internal static int Sz = 26+26;       
		}

		/// <summary>
		/// The component property table and the base conditions for gas calculations. Header
		/// constants derived from base temperature and pressure are recomputed on every write.
		/// </summary>
		class MolecularPivots : DeviceSection, IPivotTable, IMoleComponentDictionary, IColumnNaming
		{
			#region Device Data Types
			/// <summary>
			/// One component row, 162 bytes on the device: names, a component ID, physical
			/// properties, four user columns and equation-of-state values.
			/// </summary>
			public class Record : DeviceObject, IMoleComponentDictionaryItem, IEquationOfState
			{
				internal const int maxProperties = 12;
				const int _nLen = MAX_LABEL_CHARS;
				const int _dLen = MAX_IO_NAMELEN;
				internal const int Sz = 162;

				Mibedor.Devices.Calculations.GasDataSet gs;

				[FieldSize(2, _nLen)]
				DTANSIString name;
				[ObjectID(22)]
				[FieldSize(2, _dLen)]
				DTANSIString desc;
				[ObjectID(267)]
				DTEnum<edbGlobalComponentID> cmpID;
				DTByte spare;
				[ObjectID(488)]
				DTSingle molarMass;
				[ObjectID(289)]
				DTSingle idealGrossHV;
				[ObjectID(290)]
				DTSingle idealNetHV;
				[ObjectID(286)]
				DTSingle zFactor;
				[ObjectID(296)]
				DTSingle gpm;
				[ObjectID(489)]
				DTSingle grossBTU;
				[ObjectID(490)]
				DTSingle netBTU;
				[ObjectID(287)]
				DTSingle idealGasRelativeDensity;
				[ObjectID(0x40000000)]
				DTSingle constant1;
				[ObjectID(0x40000001)]
				DTSingle constant2;
				[ObjectID(0x40000002)]
				DTSingle constant3;
				[ObjectID(0x40000003)]
				DTSingle constant4;
				DTDouble criticalT;
				DTDouble criticalP;
				DTDouble a;
				DTDouble b;
				DTDouble k;

				public string Name { get { return name.Value; } set { name.Value = value; } }
				public string Description { get { return desc.Value; } set { desc.Value = value; } }

				public edbGlobalComponentID CmpID { get { return cmpID.Value; } set { cmpID.Value = value; } }
				[System.ComponentModel.Browsable(false)]
				public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.AllTables; } set { } }

				public float MolarMass { get { return molarMass.Value; } set { molarMass.Value = value; } }
				public float IdealGrossHV { get { return idealGrossHV.Value; } set { idealGrossHV.Value = value; } }
				public float IdealNetHV { get { return idealNetHV.Value; } set { idealNetHV.Value = value; } }
				public float ZFactor { get { return zFactor.Value; } set { zFactor.Value = value; } }
				public float GPM { get { return gpm.Value; } set { gpm.Value = value; } }
				public float GrossBTU { get { return grossBTU.Value; } set { grossBTU.Value = value; } }
				public float NetBTU { get { return netBTU.Value; } set { netBTU.Value = value; } }
				public float IdealGasRelativeDensity { get { return idealGasRelativeDensity.Value; } set { idealGasRelativeDensity.Value = value; } }

				public float Constant1 { get { return constant1.Value; } set { constant1.Value = value; } }
				public float Constant2 { get { return constant2.Value; } set { constant2.Value = value; } }
				public float Constant3 { get { return constant3.Value; } set { constant3.Value = value; } }
				public float Constant4 { get { return constant4.Value; } set { constant4.Value = value; } }
				/// <summary>
				/// Both critical values pass through float on the way into their double fields.
				/// </summary>
				public double CriticalT { get { return criticalT.Value; } set { criticalT.Value = (float)value; } }
				public double CriticalP { get { return criticalP.Value; } set { criticalP.Value = (float)value; } }
				public double A { get { return a.Value; } set { a.Value = value; } }
				public double B { get { return b.Value; } set { b.Value = value; } }
				public double K { get { return k.Value; } set { k.Value = value; } }
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// Builds a default row with a name, description and component ID. The other values
				/// stay as the fields start.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, string pName, string pDesc, edbGlobalComponentID pCmpID)
					: base(pIObj, objId, ofs, idx, null)
				{
					name.Value = pName;
					desc.Value = pDesc;
					cmpID.Value = pCmpID;
				}
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return Language.Name(233, App);
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 136 + 32 * 162 = 5320 bytes at full capacity.
			/// </summary>
			internal const int MaxRecords = 32;
			const int hdrSz = 136;
			internal const int Sz = hdrSz + (MaxRecords * Record.Sz);
			/// <summary>
			/// The gas constant used in the write-time calculations below.
			/// </summary>
			const float rgas = 8.314472f;

			Mibedor.Devices.Calculations.GasDataSet gs;

			[ObjectID(269)]
			DTSingle standardTemperature;
			[ObjectID(270)]
			DTSingle baseTemperature;
			[ObjectID(271)]
			DTSingle basePressure;
			DTSingle zAirAtPbTb;
			DTSingle idealMolarVolAtPbTb;
			DTSingle deltaHforLiquidWater;
			DTSingle heatOfVaporizationOfWater;
			[ObjectID(272)]
			DTEnum<Mibedor.Devices.Calculations.AGA5.edbCalcBase> baseCalc;
			[ObjectID(285)]
			DTEnum<Mibedor.Devices.Calculations.HCDP.edbMethod> hcdpMethod;
			[FieldSize(1, 2)]
			DTBytes spare;
			[ObjectID(284)]
			DTSingle hcdpPress;

			[FieldSize(2, MAX_LABEL_CHARS)]
			DTANSIString colName1;
			[FieldSize(2, MAX_LABEL_CHARS)]
			DTANSIString colName2;
			[FieldSize(2, MAX_LABEL_CHARS)]
			DTANSIString colName3;
			[FieldSize(2, MAX_LABEL_CHARS)]
			DTANSIString colName4;

			[ObjectID(251)]
			[DeviceArray(typeof(Record), MaxRecords, false, true, true)]
			DTArray<IMoleComponentDictionaryItem> items;
			#endregion

			#region Implementation
			public Mibedor.Devices.Calculations.GasDataSet GasCalculator
			{
				get { return gs; }
				set { gs = value; }
			}
			/// <summary>
			/// Temperatures are stored in kelvin and exposed in Celsius. For example, a stored
			/// 288.15 reads as 15, and setting 25 stores 298.15.
			/// </summary>
			[ObjectID(269)]
			public float StandardTemp
			{
				get { return standardTemperature.Value - 273.15f; }
				set { standardTemperature.Value = value + 273.15f; }
			}
			[ObjectID(270)]
			public float BaseTemp
			{
				get { return baseTemperature.Value - 273.15f; }
				set { baseTemperature.Value = value + 273.15f; }
			}
			[ObjectID(271)]
			public float BasePress { get { return basePressure.Value; } set { basePressure.Value = value; } }
			[ObjectID(272)]
			public Mibedor.Devices.Calculations.AGA5.edbCalcBase BaseType
			{
				get { return baseCalc.Value; }
				set { baseCalc.Value = value; }
			}
			[ObjectID(284)]
			public float HCDP_BasePress { get { return hcdpPress.Value; } set { hcdpPress.Value = value; } }
			[ObjectID(285)]
			public Mibedor.Devices.Calculations.HCDP.edbMethod HDCP_Method
			{
				get { return hcdpMethod.Value; }
				set { hcdpMethod.Value = value; }
			}
			#endregion
			public TDeviceArray<IMoleComponentDictionaryItem> Props { get { return items; } }

			#region IColumnNaming
			public string GetColumnName(int index)
			{
				switch (index)
				{
					case 0: return colName1.Value;
					case 1: return colName2.Value;
					case 2: return colName3.Value;
					case 3: return colName4.Value;
				}
				return null;
			}
			public void SetColumnName(int index, string str)
			{
				switch (index)
				{
					case 0: colName1.Value = str; break;
					case 1: colName2.Value = str; break;
					case 2: colName3.Value = str; break;
					case 3: colName4.Value = str; break;
				}
			}
			#endregion

			public TDeviceArray<IPivotItem> Properties { get { return items as TDeviceArray<IPivotItem>; } }

			#region Ctor
			/// <summary>
			/// GenerateDefaults runs first to create the 30 default rows, and then the header
			/// values are set. Neither step depends on the other.
			/// </summary>
			public MolecularPivots(IDeviceApplication pIApp) : base(pIApp, 0xFB, SectionCode.Setup_Pivot_Table, 23, 4)
			{
				GenerateDefaults();

				standardTemperature.Value = 298.15f;
				baseTemperature.Value = 288.15f;
				basePressure.Value = 101.325f;
				baseCalc.Value = Mibedor.Devices.Calculations.AGA5.edbCalcBase.AGA5_Metric;
				hcdpMethod.Value = Calculations.HCDP.edbMethod.Peng_Robinson;

				colName1.Value = "Undefined";
				colName2.Value = "Undefined";
				colName3.Value = "Undefined";
				colName4.Value = "Undefined";
			}
			#endregion


			#region IDeviceSection Implementation

			/// <summary>
			/// The override does nothing, so the base validation does not run for this section.
			/// </summary>
			public override void Validate()
			{
			}
			/// <summary>
			/// The 4-byte row count is read before the base read, so the array is sized before the
			/// rows are read.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
				base.Read(stream);
			}
			/// <summary>
			/// The base-condition constants are recomputed from the current header values before
			/// every write, so they can never go out of step with the base temperature and pressure
			/// on the device.
			/// </summary>
			public override void Write(System.IO.Stream stream)
			{
				// recalculate some constants before writing
				float a = -0.1257f + 0.000591f * baseTemperature.Value - 0.000000662f * (baseTemperature.Value * baseTemperature.Value);
				// At the default 288.15 K and 101.325, a is about -0.01037 and the result is about
				// 0.99956.
				zAirAtPbTb.Value = 1.0f + (a * basePressure.Value / (rgas * baseTemperature.Value));
				// At the default conditions, 8.314472 * 288.15 / 101.325 is about 23.645.
				idealMolarVolAtPbTb.Value = rgas * (baseTemperature.Value / basePressure.Value);
				// At the defaults, -75.29 * (298.15 - 288.15) = -752.9.
				deltaHforLiquidWater.Value = -75.29F * (standardTemperature.Value - baseTemperature.Value);
				// Two linear pieces meet at 288.15 K. At exactly 288.15 the second piece applies
				// and gives 44.433, while 278.15 gives 45.074 + 5 * -0.0427333, about 44.860.
				if (baseTemperature.Value < 288.15F)
					heatOfVaporizationOfWater.Value = 45.074F + (baseTemperature.Value - 273.15F) * -0.0427333F;
				else
					heatOfVaporizationOfWater.Value = 44.433F + (baseTemperature.Value - 288.15F) * -0.0417F;
				// count
				Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);

				// write all
				base.Write(stream);
			}
			/// <summary>
			/// For example, 30 rows take 136 + 4860 = 4996 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(hdrSz +( recordCount * Record.Sz)); }
			#endregion

			/// <summary>
			/// The row offset is 4 + 162 per row. For example, row 2 starts at 328.
			/// </summary>
			private static uint _offset(int index) { return (uint)(4 + (index * 162)); }

			#region Methods

			/// <summary>
			/// Fills 30 of the 32 rows with the default components, each at its own offset and
			/// ordinal, and replaces any existing rows.
			/// </summary>
			public void GenerateDefaults()
			{
				items.Count = 30;// 30 rows
				items[0] = new Record(items, -1, _offset(0), 0, "C1", "Methane", edbGlobalComponentID.Methane);
				items[1] = new Record(items, -1, _offset(1), 1, "N2", "Nitrogen", edbGlobalComponentID.Nitrogen);
				items[2] = new Record(items, -1, _offset(2), 2, "CO2", "Carbon Dioxide", edbGlobalComponentID.CarbonDioxide);
				items[3] = new Record(items, -1, _offset(3), 3, "C2", "Ethane", edbGlobalComponentID.Ethane);
				items[4] = new Record(items, -1, _offset(4), 4, "C3", "Propane", edbGlobalComponentID.Propane);
				items[5] = new Record(items, -1, _offset(5), 5, "H2O", "Water", edbGlobalComponentID.Water);
				items[6] = new Record(items, -1, _offset(6), 6, "H2S", "Hydrogen Sulfide", edbGlobalComponentID.HydrogenSulfide);
				items[7] = new Record(items, -1, _offset(7), 7, "H", "Hydrogen", edbGlobalComponentID.Hydrogen);
				items[8] = new Record(items, -1, _offset(8), 8, "CO", "Carbon Monoxide", edbGlobalComponentID.CarbonMonoxide);
				items[9] = new Record(items, -1, _offset(9), 9, "O2", "Oxygen", edbGlobalComponentID.Oxygen);
				items[10] = new Record(items, -1, _offset(10), 10, "iC4", "I-Butane", edbGlobalComponentID.Isobutane);
				items[11] = new Record(items, -1, _offset(11), 11, "nC4", "N-Butane", edbGlobalComponentID.NormalButane);
				items[12] = new Record(items, -1, _offset(12), 12, "iC5", "I-Pentane", edbGlobalComponentID.Isopentane);
				items[13] = new Record(items, -1, _offset(13), 13, "nC5", "N-Pentane", edbGlobalComponentID.NormalPentane);
				items[14] = new Record(items, -1, _offset(14), 14, "C6", "Hexane", edbGlobalComponentID.Hexane);
				items[15] = new Record(items, -1, _offset(15), 15, "C7", "Heptane", edbGlobalComponentID.Heptane);
				items[16] = new Record(items, -1, _offset(16), 16, "C8", "Octane", edbGlobalComponentID.Octane);
				items[17] = new Record(items, -1, _offset(17), 17, "C9", "Nonane", edbGlobalComponentID.Nonane);
				items[18] = new Record(items, -1, _offset(18), 18, "C10", "Decane", edbGlobalComponentID.Decane);
				items[19] = new Record(items, -1, _offset(19), 19, "He", "Helium", edbGlobalComponentID.Helium);
				items[20] = new Record(items, -1, _offset(20), 20, "Ar", "Argon", edbGlobalComponentID.Argon);
				items[21] = new Record(items, -1, _offset(21), 21, "neoC5", "2 2 Dimethylpropane", edbGlobalComponentID._2_2_DimethylPropane);
				items[22] = new Record(items, -1, _offset(22), 22, "IsoC6", "2 Methylpentane", edbGlobalComponentID._2_MethylPentane);
				items[23] = new Record(items, -1, _offset(23), 23, "C6H14", "3 Methylpentane", edbGlobalComponentID._3_MethylPentane);
				items[24] = new Record(items, -1, _offset(24), 24, "neoC6", "2 2 Dimethylbutane", edbGlobalComponentID._2_2_DimethylButane);
				items[25] = new Record(items, -1, _offset(25), 25, "(CH3)2CHCH(CH3)2", "2 3 Dimethylbutane", edbGlobalComponentID._2_3_DimethylButane);
				items[26] = new Record(items, -1, _offset(26), 26, "C2H4", "Ethylene", edbGlobalComponentID.Ethylene);
				items[27] = new Record(items, -1, _offset(27), 27, "C3H6", "Propylene", edbGlobalComponentID.Propylene);
				items[28] = new Record(items, -1, _offset(28), 28, "CH4O", "Methyl Alcohol", edbGlobalComponentID.MethylAlcohol);
				items[29] = new Record(items, -1, _offset(29), 29, "SO2", "Sulfur Dioxide", edbGlobalComponentID.SulfurDioxide);
			}
			#endregion
		}

		/// <summary>
		/// A variable-length list of up to 32 calculator blocks. Each combines two processed
		/// variables and has five parameters whose meaning depends on the block type.
		/// </summary>
		class CalculationBlocks : DeviceSection, ICalculationModulesC
		{
			#region Device Data Types
			/// <summary>
			/// One block, 92 bytes on the device. The editor shows its five parameters through a
			/// wrapper chosen by the block type.
			/// </summary>
			public class Record : DeviceObject, Mibedor.Devices.ICalculationModuleC, IDeviceMorph
			{
				const int MaxProcessMethods = 4;
				const uint ofs1 = 24;
				const uint ofs2 = ofs1 + 5 * 2;
				internal const int Sz = 92;

				[ObjectID(1)]
				[FieldSize(2, MAX_IO_NAMELEN)]
				DTANSIString name;
				[ObjectID(79)]
				DeviceEvents.TrapAndInterval trigger;
				[ObjectID(169)]
				DTEnum<edbCalculatorUnaryComplex> cType;
				[ObjectID(80)]
				DTEnum<edbCalculatorBinaryOperator> bType;
				/// <summary>
				/// Five shared parameters. The linear wrapper uses 0..3 as scaling and puts the
				/// factor in 4, the polynomial wrapper uses them as coefficients, and the PID
				/// wrapper uses them as setpoint, gains and windup limit.
				/// </summary>
				[DeviceArray(5, false, false, false)]
				DTArray<DTSingle> param;
				[ObjectID(81)]
				DTVariableAttribute va1;
				[ObjectID(82)]
				[DeviceArray(MaxProcessMethods, false, false, false)]
				DTArray<DTEnum<edbCalculatorUnaryOperator>> va1Proc;
				[ObjectID(86)]
				DTVariableAttribute va2;
				[ObjectID(87)]
				[DeviceArray(MaxProcessMethods, false, false, false)]
				public DTArray<DTEnum<edbCalculatorUnaryOperator>> va2Proc;

				[ObjectID(1)]
				public string Name { get { return name.Value; } set { name.Value = value; } }

				public IVariableAttribute PrimaryIVa { get { return va1; } set { va1.Translate(value); } }
				public IVariableAttribute SecondaryIVa { get { return va2; } set { va2.Translate(value); } }
				public DeviceEvents.TrapAndInterval WaitFor { get { return trigger; } set { trigger.Translate(value); } }

				public edbCalculatorUnaryOperator VA1Unary1
				{
					get { return va1Proc[0].Value; }
					set { va1Proc[0].Value = value; }
				}

				public edbCalculatorUnaryOperator VA1Unary2
				{
					get { return va1Proc[1].Value; }
					set { va1Proc[1].Value = value; }
				}

				public edbCalculatorUnaryOperator VA1Unary3
				{
					get { return va1Proc[2].Value; }
					set { va1Proc[2].Value = value; }
				}

				public edbCalculatorUnaryOperator VA1Unary4
				{
					get { return va1Proc[3].Value; }
					set { va1Proc[3].Value = value; }
				}

				public edbCalculatorUnaryComplex UnaryBlockType
				{
					get { return cType.Value; }
					set { cType.Value = value; }
				}

				public edbCalculatorBinaryOperator Binary
				{
					get { return bType.Value; }
					set { bType.Value = value; }
				}

				public edbCalculatorUnaryOperator VA2Unary1
				{
					get { return va2Proc[0].Value; }
					set { va2Proc[0].Value = value; }
				}

				public edbCalculatorUnaryOperator VA2Unary2
				{
					get { return va2Proc[1].Value; }
					set { va2Proc[1].Value = value; }
				}

				public edbCalculatorUnaryOperator VA2Unary3
				{
					get { return va2Proc[2].Value; }
					set { va2Proc[2].Value = value; }
				}

				public edbCalculatorUnaryOperator VA2Unary4
				{
					get { return va2Proc[3].Value; }
					set { va2Proc[3].Value = value; }
				}

				public float Param1 { get { return param[0].Value; } set { param[0].Value = value; } }
				public float Param2 { get { return param[1].Value; } set { param[1].Value = value; } }
				public float Param3 { get { return param[2].Value; } set { param[2].Value = value; } }
				public float Param4 { get { return param[3].Value; } set { param[3].Value = value; } }
				public float Param5 { get { return param[4].Value; } set { param[4].Value = value; } }

				/// <summary>
				/// A new block starts with no complex type, an Add operator and all eight unary
				/// steps Unused.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
					cType.Value = edbCalculatorUnaryComplex.None;

					bType.Value = edbCalculatorBinaryOperator.Add;
					for (int i = 0; i < MaxProcessMethods; i++)
					{
						va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
						va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
					}
				}

				/// <summary>
				/// Resets out-of-range codes to their defaults: unary steps above 16 become Unused,
				/// a complex type above 3 becomes None and an operator above 9 becomes Add. The
				/// trigger and each parameter validate themselves.
				/// </summary>
				public override void Validate()
				{
					trigger.Validate();
					for (int i = 0; i < va1Proc.Length; i++) if ((int)va1Proc[i].Value > 16) va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
					for (int i = 0; i < va2Proc.Length; i++) if ((int)va2Proc[i].Value > 16) va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
					for (int i = 0; i < param.Length; i++) param[i].Validate();
					if ((int)cType.Value > 3) cType.Value = edbCalculatorUnaryComplex.None;
					if ((int)bType.Value > 9) bType.Value = edbCalculatorBinaryOperator.Add;
				}
				/// <summary>
				/// An unnamed block takes its primary variable's text as its name. The
				/// Language.Name fallback is used only when that variable is null.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						string str = name.Value;
						if (!string.IsNullOrEmpty(str)) return str;
						return va1 != null ? va1.ToString() : string.Format("{0} #{1}", Language.Name(323, App), Ordinal + 1);
					}
				}
				/// <summary>
				/// Only the Linear, Polynomial and PID types have a wrapper. Any other type returns
				/// null.
				/// </summary>
				public object MorphedObject
				{
					get
					{
						switch (cType.Value)
						{
							case edbCalculatorUnaryComplex.Linear: return new wrapperLinear(this);
							case edbCalculatorUnaryComplex.Polynomial: return new wrapperPoly(this);
							case edbCalculatorUnaryComplex.PID: return new wrapperPID(this);
							default: return null;
						}
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}

				#region Wrappers
				/// <summary>
				/// Gives the wrappers access to the block record they present, with Language text
				/// descriptors from the record's App.
				/// </summary>
				class wrapperBase : Mibedor.Devices.TypeConverters.LanguageTypeDescriptor
				{
					internal Record rec;
					public wrapperBase(Record pRec) : base(pRec.App) { rec = pRec; }
				}
				/// <summary>
				/// Every scaling setter recomputes the factor into the fifth parameter, so that
				/// parameter is never edited directly in this view.
				/// </summary>
				class wrapperLinear : wrapperBase
				{
					public wrapperLinear(Record pRec) : base(pRec) { }
					[System.ComponentModel.Category("Scaling")]
					[System.ComponentModel.DisplayName("Input Zero")]
					[ObjectID(2)]
					public float InputZero { get { return rec.param[0].Value; } set { rec.param[0].Value = value; calculateFactor(); } }
					[System.ComponentModel.Category("Scaling")]
					[System.ComponentModel.DisplayName("Input Span")]
					[ObjectID(3)]
					public float InputSpan { get { return rec.param[1].Value; } set { rec.param[1].Value = value; calculateFactor(); } }
					[System.ComponentModel.Category("Scaling")]
					[System.ComponentModel.DisplayName("Output Zero")]
					[ObjectID(4)]
					public float OutputZero { get { return rec.param[2].Value; } set { rec.param[2].Value = value; calculateFactor(); } }
					[System.ComponentModel.Category("Scaling")]
					[System.ComponentModel.DisplayName("Output Span")]
					[ObjectID(5)]
					public float OutputSpan { get { return rec.param[3].Value; } set { rec.param[3].Value = value; calculateFactor(); } }

					/// <summary>
					/// The arguments are input zero, input span, output zero and output span, and
					/// the result is stored as the fifth parameter.
					/// </summary>
					void calculateFactor()
					{
						rec.param[4].Value = Mibedor.Devices.Utilities.Miscellaneous.CalculateFactor(rec.param[0].Value, rec.param[1].Value, rec.param[2].Value, rec.param[3].Value);
					}
				}
				/// <summary>
				/// The polynomial view: the constant, then the coefficients of x through x^4, in
				/// parameter order.
				/// </summary>
				class wrapperPoly : wrapperBase
				{
					public wrapperPoly(Record pRec) : base(pRec) { }
					[System.ComponentModel.Category("Polynomial")]
					[ObjectID(91)]
					public float Constant { get { return rec.param[0].Value; } set { rec.param[0].Value = value; } }
					[System.ComponentModel.Category("Polynomial")]
					[System.ComponentModel.DisplayName("A*x")]
					[ObjectID(92)]
					public float Ax { get { return rec.param[1].Value; } set { rec.param[1].Value = value; } }
					[System.ComponentModel.Category("Polynomial")]
					[System.ComponentModel.DisplayName("B*x^2")]
					[ObjectID(93)]
					public float Bx2 { get { return rec.param[2].Value; } set { rec.param[2].Value = value; } }
					[System.ComponentModel.Category("Polynomial")]
					[System.ComponentModel.DisplayName("C*x^3")]
					[ObjectID(94)]
					public float Cx3 { get { return rec.param[3].Value; } set { rec.param[3].Value = value; } }
					[System.ComponentModel.Category("Polynomial")]
					[System.ComponentModel.DisplayName("D*x^4")]
					[ObjectID(95)]
					public float Dx4 { get { return rec.param[4].Value; } set { rec.param[4].Value = value; } }
				}
				/// <summary>
				/// The PID view: setpoint, proportional, integral and derivative terms, then the
				/// windup limit, in parameter order.
				/// </summary>
				class wrapperPID : wrapperBase
				{
					public wrapperPID(Record pRec) : base(pRec) { }
					[System.ComponentModel.Category("PID Control")]
					[ObjectID(96)]
					public float Setpoint { get { return rec.param[0].Value; } set { rec.param[0].Value = value; } }
					[System.ComponentModel.Category("PID Control")]
					[ObjectID(97)]
					public float Proportion { get { return rec.param[1].Value; } set { rec.param[1].Value = value; } }
					[System.ComponentModel.Category("PID Control")]
					[ObjectID(98)]
					public float Integral { get { return rec.param[2].Value; } set { rec.param[2].Value = value; } }
					[System.ComponentModel.Category("PID Control")]
					[ObjectID(99)]
					public float Derivative { get { return rec.param[3].Value; } set { rec.param[3].Value = value; } }
					[System.ComponentModel.Category("PID Control")]
					[System.ComponentModel.DisplayName("Windup Limit")]
					[ObjectID(100)]
					public float WindupLimit { get { return rec.param[4].Value; } set { rec.param[4].Value = value; } }
				}
				#endregion
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 32 * 92 = 2948 bytes at full capacity.
			/// </summary>
			internal const int Sz = 4 + (MAX_CALCULATION * Record.Sz);

			[ObjectID(228)]
			[DeviceArray(typeof(Record), MAX_CALCULATION, true, true, true)]
			[InheritLvlUp]
			[AddByKeyOnly]
			DTArray<Mibedor.Devices.ICalculationModuleC> items;
			#endregion

			public TDeviceArray<Mibedor.Devices.ICalculationModuleC> Array { get { return items; } }

			public CalculationBlocks(IDeviceApplication pIApp) : base(pIApp, 0xE4, SectionCode.Setup_Calculator_Blocks, 22, 0) { }
			/// <summary>
			/// For example, 2 blocks take 4 + 184 = 188 bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
		}

		/// <summary>
		/// A variable-length list of up to 64 periodic samples, each a variable with a trigger that
		/// samples it and a trigger that clears it.
		/// </summary>
		internal class PeriodicSamples : DeviceSection, IPeriodSamples
		{
			#region Device Data Types
			class Record : DeviceObject, IPeriodSample
			{
				/// <summary>
				/// The record is 10 bytes, so 64 samples take 4 + 640 = 644 bytes.
				/// </summary>
				internal const int Sz = 10;

				[ObjectID(0)]
				DTVariableAttribute va;
				[ObjectID(11)]
				DeviceEvents.TrapAndInterval trigger;
				[ObjectID(12)]
				DeviceEvents.TrapOnly clear;
				DTByte spare;

				public IVariableAttribute Variable { get { return va; } set { va.Translate(value); } }
				public DeviceEvents.TrapAndInterval WaitFor { get { return trigger; } set { trigger.Translate(value); } }
				public DeviceEvents.TrapOnly ClearOn { get { return clear; } set { clear.Translate(value); } }
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				/// <summary>
				/// Named after its variable, with the Language.Name text in front.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						return string.Format("{0} {1}", Language.Name(324, App), va.ToString());
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			internal const int Sz = 4 + (Record.Sz * MAX_PERIODIC_ITEMS);

			[ObjectID(226)]
			[DeviceArray(typeof(Record), MAX_PERIODIC_ITEMS, true, true, true)]
			[InheritLvlUp]
			[AddByKeyOnly]
			DTArray<IPeriodSample> items;
			#endregion

			public TDeviceArray<IPeriodSample> Array { get { return items; } }

			public PeriodicSamples(IDeviceApplication pIApp) : base(pIApp, 0xE2, SectionCode.Setup_Periodic_Sampling, 20, 0) { }
			public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * Record.Sz); }
		}

		/// <summary>
		/// 20 user archive definitions, each listing up to 30 logged variables, a record capacity
		/// and 8 triggers.
		/// </summary>
		class Archives : DeviceSection, IUserArchives
		{
			#region Device Data Types
			/// <summary>
			/// One archive, 252 bytes on the device. Each stored row is a 4-byte timestamp, a
			/// 4-byte sequence number and one 4-byte single per field.
			/// </summary>
			public class Record : DeviceObject, IUserArchive
			{
				const int MaxRecords = 30;
				const int _nameLen = MAX_IO_NAMELEN;
				const int _maxTriggers = 8;
				internal const int Sz = 252;

				[ObjectID(27)]
				[DeviceArray(typeof(DTVariableAttribute), MaxRecords, true, true, false)]
				DTArray<IVariableAttribute> items;
				[ObjectID(23)]
				[FieldSize(2, _nameLen)]
				DTANSIString name;
				[ObjectID(24)]
				DTInt32 maxRecords;
				[ObjectID(26)]
				[DeviceArray(_maxTriggers, false, false, false)]
				DTArray<DeviceEvents.TrapAndInterval> triggers;

				public TDeviceArray<IVariableAttribute> Array { get { return items; } }
				public string Name { get { return name.Value; } set { name.Value = value; } }
				public int MaxRecordCount { get { return maxRecords.Value; } set { maxRecords.Value = value; } }
				public DeviceEvents.TrapAndInterval[] WaitFor { get { return triggers.ToArray(); } }

				[System.ComponentModel.Browsable(false)]
				public long ConsumedArea
				{
					// The flash space is the row size times the record capacity, rounded up to
					// whole 4096-byte blocks. For example, 5 fields and 100 records give 28 * 100
					// = 2800 bytes, which uses 4096. An archive with no fields uses 0.
					get
					{
						if (items.Count > 0)
						{
							long sz = ((items.Count + ((1 + 1)*/*(FirstRowName)*/ 1)) * 4) * maxRecords.Value;
							// The shift counts whole 4096-byte blocks, and the next line adds one
							// more block for any remainder. For example, 5600 bytes give 1 + 1 = 2
							// blocks, which is 8192.
							long sector = sz >> 12;
							if ((sz % 4096) != 0) sector++;
							return sector << 12;
						}

						return 0;
					}
				}
				/// <summary>
				/// The row size is 8 bytes of timestamp and sequence plus 4 per field. For example,
				/// 3 fields give 20.
				/// </summary>
				public int SizeOfRecord
				{
					get { return ((1 + 1) * 4) + items.Count * 4; }
				}
				public void Parse(System.IO.Stream stream, System.Collections.Generic.List<IArchiveRecord> list)
				{
					int fieldCount = items.Count;
					// Only whole rows are read. For example, 105 bytes with 3 fields give 105 / 20
					// = 5 rows.
					int ct = (int)stream.Length / ((1 + 1) * 4 + (fieldCount * 4));

					for (int i = 0; i < ct; i++)
					{
						uint ts = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
						uint seq = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
						object[] data = new object[fieldCount];
						for (int j = 0; j < fieldCount; j++) data[j] = Mibedor.Devices.Utilities.Serialization.ReadSingle(stream);
						// Reading stops at the first row whose timestamp is not valid, so later
						// rows are never added even if they are valid.
						if (DTTimestamp.IsValidTimestamp(ts)) list.Add(new ArchiveReader.Record(list.Count, ts, seq, data));
						else return;
					}
				}
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				/// <summary>
				/// A negative capacity becomes 0. An archive with no capacity and no fields has all
				/// its trigger event indices set to 255.
				/// </summary>
				public override void Validate()
				{
					if (maxRecords.Value < 0) maxRecords.Value = 0;
					if (maxRecords.Value < 1 && items.Count < 1)
					{// logging disabled so clear all the event triggers
						for (int i = 0; i < triggers.Length; i++) triggers[i].EventIndex = 255;
					}
				}
				public override string ObjectName
				{
					get
					{
						string str = Name;
						if (string.IsNullOrEmpty(str)) return string.Format("{0} #{1}", Language.Name(325, App), Ordinal + 1);
						return str;
					}
				}
				static DeviceEvents.TrapAndInterval[] _getValues(DTArray<DeviceEvents.TrapAndInterval> items)
				{
					DeviceEvents.TrapAndInterval[] values = new DeviceEvents.TrapAndInterval[items.Length];
					for (int i = 0; i < values.Length; i++) values[i] = items[i];
					return values;
				}
				static void _setValues(DTArray<DeviceEvents.TrapAndInterval> items, DeviceEvents.TrapAndInterval[] array)
				{
					int valCount = System.Math.Min(items.Length, array.Length);
					for (int i = 0; i < valCount; i++) items[i].Translate(array[i]);
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion

			#region Members
			/// <summary>
			/// 4 + 252 * 20 = 5044 bytes.
			/// </summary>
			internal const int Sz = 4 + (Record.Sz * MAX_USER_ARCHIVES);

			[ObjectID(227)]
			[DeviceArray(typeof(Record), MAX_USER_ARCHIVES, true, false, false)]
			DTArray<IUserArchive> items;
			#endregion

			public TDeviceArray<IUserArchive> Array { get { return items; } }
			/// <summary>
			/// The archive area size comes from the application, not from this section.
			/// </summary>
			public long AreaSize { get { return App.ArchiveSize; } }

			#region Ctor
			public Archives(IDeviceApplication pIApp) : base(pIApp, 0xE3, SectionCode.Setup_Archives_User, 21, 0) { }
			#endregion
			public override ushort AccessSize(int recordCount) { return Sz; }
		}

		/// <summary>
		/// The Modbus slave map: an address, a protocol, 8 per-category register counts and one
		/// flat list of variable keys. Each category owns a contiguous run of the list.
		/// </summary>
		internal class ModbusSlave : DeviceSection, IModbusSlave
		{
			#region constants
			public const int MaxCategories = 8;// needs relational remote read data item should really be in the xms pak  + 2 for serial 1 & 2 protocols
			/// <summary>
			/// The overhead is 2 bytes plus 2 per category count, 2 + 16 = 18. With the 4-byte
			/// record count, the list starts at byte 22.
			/// </summary>
			public const ushort Overhead = 2 + (MaxCategories * 2);
			/// <summary>
			/// (4084 - 18) / 6 = 677 registers of 6 bytes each.
			/// </summary>
			internal const int MaxRecords = (Sz - Overhead) / 6;
			internal const int Sz = 4084;// floor(4096/6)-overhead(sz,id)-pad to make the data compatible
			#endregion
			#region Members
			[ObjectID(212)]
			DTByte address;
			[ObjectID(213)]
			DTEnum<edbProtocolType> protocol;
			[DeviceArray(8, false, false, false)]
			DTArray<DTUInt16> registerCounts;

			[DeviceArray(typeof(DTVariableAttribute), MaxRecords, false, true, true)]
			DTArray<IVariableAttribute> items;//maximum registers
			#endregion

			#region Text Extension Properties
			[ObjectID(212)]
			public byte Address { get { return address.Value; } set { address.Value = value; } }
			[ObjectID(213)]
			public edbProtocolType Protocol { get { return protocol.Value; } set { protocol.Value = value; } }
			#endregion
			/// <summary>
			/// Categories past the last count report 0 registers.
			/// </summary>
			public int GetCount(int category)
			{
				int ct;
				if (category >= registerCounts.Length) ct = 0;
				else ct = registerCounts[category].Value;

				return ct;
			}
			/// <summary>
			/// The alias comes from the protocol and the category counts, so changing any count
			/// shifts the aliases of the categories after it.
			/// </summary>
			public int GetAlias(int absIndex)
			{
				return ProtocolCategories.GetItemAlias(protocol.Value, absIndex, registerCounts);
			}
			public int GetAlias(int categoryIndex, int itemIndex)
			{
				return ProtocolCategories.GetItemAlias(protocol.Value, categoryIndex, itemIndex, registerCounts);
			}
			/// <summary>
			/// The category and index are converted to a position in the flat list. Both accessors
			/// depend on the counts being correct.
			/// </summary>
			public IVariableAttribute this[int category, int index]
			{
				get { return items[_absIndex(category, index)]; }
				set { items.Translate(_absIndex(category, index), value); }
			}
			/// <summary>
			/// Inserts within the category's run and grows that category's count. For example, with
			/// counts 3 and 2, inserting at category 1, index 0 puts the key at position 3 and
			/// raises the second count to 3.
			/// </summary>
			public IVariableAttribute Insert(int category, int index, IVariableAttribute key)
			{
				int absIdx = _absIndex(category, index);

				if (absIdx >= 0 && absIdx < Rev1_0.ModbusSlave.MaxRecords)
				{
					items.App.BeginUpdate();
					items.Insert(absIdx, key);
					registerCounts[category].Value++;
					items.App.CancelUpdates();
					return items[absIdx];
				}
				return null;
			}

			/// <summary>
			/// The removed key is cloned before removal so the caller gets a copy that survives it.
			/// The count is decremented but never goes below zero.
			/// </summary>
			public IVariableAttribute RemoveAt(int category, int index)
			{
				int absIdx = _absIndex(category, index);
				if (absIdx >= 0 && absIdx < items.Length)
				{
					IVariableAttribute result = items[absIdx].Clone() as IVariableAttribute;
					items.RemoveAt(absIdx);
					if (registerCounts[category].Value > 0) registerCounts[category].Value--;
					return result;
				}
				return null;
			}

			/// <summary>
			/// Returns false when the two indices resolve to the same position or either resolves
			/// negative. Otherwise the two keys trade places.
			/// </summary>
			public bool Swap(int category, int index1, int index2)
			{
				int p1 = _absIndex(category, index1);
				int p2 = _absIndex(category, index2);
				if (p1 != p2 && p1 >= 0 && p2 >= 0)
				{
					items.Swap(p1, p2);
					return true;
				}
				return false;
			}
			public TDeviceArray<IVariableAttribute> Array { get { return items; } }


			#region Ctor
			public ModbusSlave(IDeviceApplication pIApp)
				: base(pIApp, 0xDF, SectionCode.Setup_Communications, 17, 4)
			{
				address.Value = 0;
				protocol.Value = edbProtocolType.Enron;
			}
			#endregion

			/// <summary>
			/// The register count is read before the base read so the list is sized first. Write
			/// puts the count in the same place.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
				base.Read(stream);
			}

			public override void Write(System.IO.Stream stream)
			{
				Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
				base.Write(stream);
			}

			/// <summary>
			/// 22 bytes before the registers, then 6 bytes each. For example, 10 registers take 82
			/// bytes.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(22 + (recordCount * 6)); }

			#region Implementation
			private static uint _offset(int index) { return (uint)(22 + (index * 6)); }
			/// <summary>
			/// The position is the sum of the counts of every earlier category plus the index. For
			/// example, counts 3, 2, 4 with category 2, index 1 give 3 + 2 + 1 = 6. A category of 8
			/// or more gives -1.
			/// </summary>
			private int _absIndex(int category, int index)
			{
				if (category < registerCounts.Length)
				{
					int absIndex = index;
					for (int i = 0; i < category; i++) absIndex += registerCounts[i].Value;
					return absIndex;
				}
				return -1;
			}
			#endregion
		}

		/// <summary>
		/// The display setup: timeouts, layout, button function, LED timers, one diagnostic item
		/// and up to 24 display items.
		/// </summary>
		class Display : DeviceSection, IGraphicDisplay
		{
			#region Data Types
			public class Record : DeviceObject, IGraphicDisplayItem
			{
				/// <summary>
				/// One display item, 41 bytes on the device: a caption, units, a decimal count and
				/// a variable key.
				/// </summary>
				internal const int Sz = 41;

				[FieldSize(2, MAX_LABEL_CHARS)]
				DTANSIString desc;
				[FieldSize(2, MAX_UNIT_CHARS)]
				DTANSIString unit;
				DTByte decimalCount;
				DTVariableAttribute va;

				public string Caption { get { return desc.Value; } set { desc.Value = value; } }
				public IVariableAttribute Key { get { return va; } set { va.Translate(value); } }
				public string Units { get { return unit.Value; } set { unit.Value = value; } }
				/// <summary>
				/// The setter accepts only 0..6 decimals. Other values are dropped and the previous
				/// count is kept.
				/// </summary>
				public int Decimals
				{
					get { return decimalCount.Value; }
					set { if (value >= 0 && value < 7) decimalCount.Value = (byte)value; }
				}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
				}
				/// <summary>
				/// Values above 7 become 2. A stored 7 passes validation, although the setter would
				/// not accept it.
				/// </summary>
				public override void Validate()
				{
					if (decimalCount.Value > 7) decimalCount.Value = 2;
					va.Validate();
				}
				public override string ObjectName
				{
					get
					{
						string str = Caption;
						if (string.IsNullOrEmpty(str))
						{
							return string.Format("{0} #{1}", Language.Name(326, App), Ordinal + 1);
						}
						return str;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
			internal const int HeaderSz = 61;
			/// <summary>
			/// 61 + 24 * 41 = 1045 bytes at full capacity.
			/// </summary>
			internal const int Sz = HeaderSz + (MAX_DISPLAY_ITEMS * Record.Sz);

			[ObjectID(347)]
			DTUInt16 backliteTimeout;
			[ObjectID(351)]
			DTUInt16 menuTimeout;
			[ObjectID(348)]
			DTEnum<GraphicsScreenLayout> normalModeLayout;
			[ObjectID(352)]
			DTBoolean enableRemote;
			[ObjectID(434)]
			DTEnum<edbButtonFunction> topButtonFunction;
			DTByte spare;
			[ObjectID(349)]
			[FieldSize(1, 8)]
			DTBytes ledTimers;

			/// <summary>
			/// The diagnostic item is a fixed single record outside the item array.
			/// </summary>
			[ObjectID(350)]
			Record diagnotic;
			[DeviceArray(typeof(Record), MAX_DISPLAY_ITEMS, false, true, true)]
			[AddByKeyOnly]
			DTArray<IGraphicDisplayItem> items;

			#region Methods - IGraphicDisplay Implementation
			public ushort BackliteTimeout { get { return backliteTimeout.Value; } set { backliteTimeout.Value = value; } }
			public ushort MenuTimeout { get { return menuTimeout.Value; } set { menuTimeout.Value = value; } }
			public GraphicsScreenLayout Layout { get { return normalModeLayout.Value; } set { normalModeLayout.Value = value; } }
			public bool UseRemoteConnection { get { return enableRemote.Value; } set { enableRemote.Value = value; } }
			public edbButtonFunction TopButton { get { return topButtonFunction.Value; } set { topButtonFunction.Value = value; } }
			/// <summary>
			/// The setter replaces the field object itself rather than copying values into it.
			/// </summary>
			public DTBytes LEDTimers
			{
				get { return ledTimers; }
				set { ledTimers = value; }
			}
			public IDisplayItem Diagnostic { get { return diagnotic; } set { diagnotic.Translate(value); } }
			public TDeviceArray<IGraphicDisplayItem> Array { get { return items; } }

			/// <summary>
			/// The security code is kept in the header's spare byte.
			/// </summary>
			public byte SecurityCode { get { return spare.Value; } set { spare.Value = value; } }
			#endregion

			#region Ctor
			public Display(IDeviceApplication pIApp)
				: base(pIApp, 0xE0, SectionCode.Setup_Display, 18, 4)
			{
			}
			#endregion

			/// <summary>
			/// The item count comes first so the array is sized before the base read. Write puts it
			/// in the same place.
			/// </summary>
			public override void Read(System.IO.Stream stream)
			{
				items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
				base.Read(stream);
			}

			public override void Write(System.IO.Stream stream)
			{
				Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
				base.Write(stream);
			}

			public override ushort AccessSize(int recordCount) { return (ushort)(HeaderSz + (recordCount * Record.Sz)); }
		}

		/// <summary>
		/// Calculated results for each process stream, one 160-byte record per configured stream,
		/// with the count kept equal to the stream setup list.
		/// </summary>
		internal class ProcessStreamR : DeviceSection
		{
			#region Device Data Types
			public class Record : DeviceObject
			{
				internal const int Sz = 160;

				/// <summary>
				/// Twenty 4-byte values, one per component column, cross-referenced to the pivot
				/// table.
				/// </summary>
				[ObjectID(355)]
				[FieldSize(4, 20)]
				[CrossReference(SectionCode.Setup_Pivot_Table)]
				DTSingles components;
				[ObjectID(298)]
				DTSingle tUnnormMolePrct;
				[ObjectID(488)]
				DTSingle tMolarMass;
				[ObjectID(289)]
				DTSingle tGrossHV;
				[ObjectID(290)]
				DTSingle tNetHV;
				DTSingle tConstant1;
				DTSingle tConstant2;
				DTSingle tConstant3;
				DTSingle tConstant4;
				[ObjectID(286)]
				DTSingle zAtPbTb;
				[ObjectID(287)]
				DTSingle idealGasRelativeDensity;
				[ObjectID(288)]
				DTSingle realGasRelativeDensity;
				[ObjectID(289)]
				DTSingle grossBTUAtPbTb;
				[ObjectID(290)]
				DTSingle netBTUAtPbTb;
				[ObjectID(291)]
				DTSingle wobbeNumber;
				[ObjectID(292)]
				DTSingle mON1_LinearMethod;
				[ObjectID(293)]
				DTSingle methaneNumberMon1;
				[ObjectID(294)]
				DTSingle mON2_CARB_Method;
				[ObjectID(295)]
				DTSingle methaneNumberMon2;
				[ObjectID(296)]
				DTSingle gpm;
				[ObjectID(297)]
				DTSingle hcdp;

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// Named after the stream with the same ordinal. It falls back to the Language.Name
				/// text and a 1-based number when the stream has no name.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						IProductStream ps = Section.App.GetStream(Ordinal);
						string str = ps != null ? ps.Name : null;
						if (!string.IsNullOrEmpty(str)) return str;
						return string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
			/// <summary>
			/// 160 * 10 = 1600 bytes, with no count prefix.
			/// </summary>
			internal const int Sz = Record.Sz * MAX_STREAMS;
			[ObjectID(239)]
			[DeviceArray(MAX_STREAMS, false, true, false)]
			[InheritLvlUp]
			DTArray<Record> items;
			#region Ctor
			public ProcessStreamR(IDeviceApplication pIApp) : base(pIApp, 0xEF, SectionCode.Results_Stream, 67, 0) { }
			#endregion
			/// <summary>
			/// Resizes the results to the number of configured streams whenever the stream setup
			/// changes.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
				{
					IProductStreams section = this.App[SectionCode.Setup_Streams] as IProductStreams;
					items.Count = section.Array.Count;
				}
			}

			public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * 160); }
		}

		/// <summary>
		/// Running statistics for each periodic sample, one 44-byte record per configured sample,
		/// with the count kept equal to the setup list.
		/// </summary>
		internal class PeriodicSampleR : DeviceSection
		{
			#region Device Data Types
			public class Record : DeviceObject, IPeriodAnalogR
			{
				internal const int Sz = 44;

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
				/// One accumulator field exposes two extended objects: the average (object 20) and
				/// the accumulated total (object 18).
				/// </summary>
				[ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
				DTDecimal accum;
				[ObjectID(19)]
				DTUInt64 sampleCount;

				public float Current { get { return currentValue.Value; } }
				public string CurrentTS { get { return currentTs.ToString(); } }
				public float Minimum { get { return minimumValue.Value; } }
				public string MinimumTS { get { return minimumTs.ToString(); } }
				public float Maximum { get { return maximumValue.Value; } }
				public string MaximumTS { get { return maximumTs.ToString(); } }
				public decimal Accum { get { return accum.Value; } }
				public ulong SampleCount { get { return sampleCount.Value; } }
				/// <summary>
				/// Average = accum / sampleCount, or 0 while the sample count is zero.
				/// </summary>
				public decimal Average { get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// Uses the setup sample at the same ordinal, so the two arrays must stay the same
				/// length. XRef keeps them so.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						IPeriodSamples samples = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
						return samples.Array[Ordinal].ObjectName;
					}
				}
			}
			#endregion
			/// <summary>
			/// 44 * 64 = 2816 bytes, with no count prefix.
			/// </summary>
			internal const int Sz = Record.Sz * MAX_PERIODIC_ITEMS;
			[ObjectID(237)]
			[DeviceArray(MAX_PERIODIC_ITEMS, false, true, false)]
			[InheritLvlUp]
			DTArray<Record> items;
			#region Ctor
			public PeriodicSampleR(IDeviceApplication pIApp) : base(pIApp, 0xED, SectionCode.Results_Periodic_Sampling, 66, 0) { }
			#endregion
			/// <summary>
			/// Resizes the results to the number of configured samples whenever the sampling setup
			/// changes.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
				{
					IPeriodSamples section = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
					items.Count = section.Array.Count;
				}
			}
			public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * Record.Sz); }
		}

		/// <summary>
		/// Intermediate and final values for each calculator block, kept the same length as the
		/// block setup list.
		/// </summary>
		internal class CalculationBlocksR : DeviceSection
		{
			#region Device Data Types
			public class Record : DeviceObject
			{
				/// <summary>
				/// Nine 4-byte singles, 36 bytes. AccessSize uses the same 36 per record.
				/// </summary>
				internal const int Sz = (9 * 4);

				[ObjectID(101)]
				DTSingle input1;// primary input
				[ObjectID(102)]
				DTSingle input1Stage1;
				[ObjectID(103)]
				DTSingle input1Stage2;
				[ObjectID(104)]
				DTSingle input2;
				[ObjectID(105)]
				DTSingle input2Stage1;
				[ObjectID(106)]
				DTSingle finalOutput;
				[ObjectID(107)]
				DTSingle pError;
				[ObjectID(108)]
				DTSingle iError;
				DTSingle dError;
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get
					{
						ICalculationModulesC section = this.App[SectionCode.Setup_Calculator_Blocks] as ICalculationModulesC;
						return section.Array[Ordinal].ObjectName;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
			/// <summary>
			/// 36 * 64 = 2304 bytes, although the setup list holds at most 32 blocks.
			/// </summary>
			internal const int Sz = Record.Sz * 64;
			[ObjectID(238)]
			[DeviceArray(64, false, true, false)]
			[InheritLvlUp]
			DTArray<Record> items;
			#region Ctor
			public CalculationBlocksR(IDeviceApplication pIApp) : base(pIApp, 0xEE, SectionCode.Results_Calculator_Blocks, 35, 0) { }
			#endregion
			/// <summary>
			/// Resizes the results to the number of configured calculator blocks whenever that
			/// setup changes.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Calculator_Blocks)
				{
					ICalculationModulesC section = this.App[SectionCode.Setup_Calculator_Blocks] as ICalculationModulesC;
					items.Count = section.Array.Count;
				}
			}

			public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * 36); }
		}

		/// <summary>
		/// Up to 5 stream lockouts. Each locks a stream when one variable crosses a setpoint and
		/// unlocks it when another crosses a second setpoint.
		/// </summary>
		internal class StreamLockouts : DeviceSection, ILockouts
		{
			#region Device Data Types
			public class Record : DeviceObject, ILockout
			{
				/// <summary>
				/// The record is 23 bytes, so 5 lockouts take 4 + 115 = 119 bytes.
				/// </summary>
				internal const int Sz = 23;

				[ObjectID(427)]
				[CrossReference(SectionCode.Setup_Streams)]
				DTByte streamIndex;

				DTVariableAttribute lockoutVa;
				[ObjectID(429)]
				DTSingle lockoutSetpoint;
				[ObjectID(430)]
				DTEnum<edbAlarmSenseMode> lockoutMode;

				DTVariableAttribute unlockVa;
				[ObjectID(432)]
				DTSingle unlockSetpoint;
				[ObjectID(433)]
				DTEnum<edbAlarmSenseMode> unlockMode;

				public byte StreamIndex
				{
					get { return streamIndex.Value; }
					set { streamIndex.Value = value; }
				}
				public IVariableAttribute LockoutKey
				{
					get { return lockoutVa; }
					set { lockoutVa.Translate(value); }
				}
				public float LockoutSetpoint
				{
					get { return lockoutSetpoint.Value; }
					set { lockoutSetpoint.Value = value; }
				}
				public edbAlarmSenseMode LockoutMode
				{
					get { return lockoutMode.Value; }
					set { lockoutMode.Value = value; }
				}
				public IVariableAttribute UnlockKey
				{
					get { return unlockVa; }
					set { unlockVa.Translate(value); }
				}
				public float UnlockSetpoint
				{
					get { return unlockSetpoint.Value; }
					set { unlockSetpoint.Value = value; }
				}
				public edbAlarmSenseMode UnlockMode
				{
					get { return unlockMode.Value; }
					set { unlockMode.Value = value; }
				}
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
			}
			#endregion
			#region Members
			internal const int Sz = 4 + (Record.Sz * MAX_STREAM_LOCKOUT);

			[ObjectID(426)]
			[DeviceArray(typeof(Record), MAX_STREAM_LOCKOUT, true, true, true)]
			[InheritLvlUp]
			[AddByKeyOnly]
			DTArray<ILockout> items;

			#endregion

			public TDeviceArray<ILockout> Array { get { return items; } }

			#region Ctor
			public StreamLockouts(IDeviceApplication pIApp) : base(pIApp, 0x1AA, SectionCode.Setup_Stream_Lockout, 29, 0) { }
			#endregion

			public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
		}

		/// <summary>
		/// The live status block: analysis timing, stream state, I/O bit words, alarm and event
		/// words, I/O values, queue contents and Modbus master counters. A data blob at the end is
		/// turned into child objects from the master polls.
		/// </summary>
		internal class CoreResults : DeviceSection, ICoreResults
		{
			private const int MaxAIs = MAX_ANALOG_INPUT;
			private const int MaxAOs = 7;
			private const int MaxFIs = 1;	//TCD
			private const int MaxFOs = MAX_FREQUENCY_OUTPUT;
			internal const int DataBlobOffset = 306;

			[ObjectID(48)]
			DTAnalysisTicks15 analysisTicks;
			[ObjectID(49)]
			DTAnalysisTicks15 analysisDuration;
			[ObjectID(50)]
			DTByte analysisState;
			[ObjectID(51)]
			DTByte runningStream;
			[ObjectID(52)]
			DTByte runningStreamEvent;
			[ObjectID(53)]
			DTByte runningStreamTotalRuns;
			[ObjectID(54)]
			DTByte runningStreamCurrentRun;
			[ObjectID(56)]
			DTByte purgingStream;
			[ObjectID(57)]
			DTUInt16 purgeTimeRemaining;

			/// <summary>
			/// One 32-bit word exposes four extended bit objects. The same bits 0..3 back the
			/// HaltCommanded, Halted, IsCalActive and IsPurgingNext properties.
			/// </summary>
			[ExtendedField(false, 58, edbDataTypeCode.Bit0, 59, edbDataTypeCode.Bit1, 60, edbDataTypeCode.Bit2, 61, edbDataTypeCode.Bit3)]
			DTUInt32 flags;
			[ObjectID(62)]
			DTTimestamp timestamp;
			[ObjectID(66)]
			[CrossReference(SectionCode.Setup_Discrete_Input)]
			DTUInt32 discreteInputs;
			[ObjectID(67)]
			[CrossReference(SectionCode.Setup_Discrete_Output)]
			DTUInt32 discreteOutputs;
			[ObjectID(68)]
			[CrossReference(SectionCode.Setup_Alarms)]
			DTUInt32 latchedAlarms;
			[ObjectID(69)]
			[CrossReference(SectionCode.Setup_Alarms)]
			DTUInt32 alarms;
			[ObjectID(70)]
			[CrossReference(SectionCode.Setup_Monitored_Events)]
			DTUInt32 events;
			/// <summary>
			/// A signed 8.8 fixed-point board temperature, exposed as Fahrenheit and Celsius
			/// extended objects.
			/// </summary>
			[ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)]
			DTInt16 boardTemp;

			/// <summary>
			/// Ten queue slots, each one byte that packs a stream ID and an event index.
			/// </summary>
			[ObjectID(73)]
			[DeviceArray(typeof(DTStreamQueueItem), MAX_STREAMS, false, false, false)]
			DTArray<IStreamQueueItem> streamQueue;
			[ObjectID(74)]
			[FieldSize(1, MAX_STREAMS)]
			DTBytes streamCmds;
			[ObjectID(75)]
			[DeviceArray(MaxAIs, false, false, false)]
			[CrossReference(SectionCode.Setup_Analog_Input)]
			DTArray<RecordIRes> analogInputs;
			[ObjectID(76)]
			[DeviceArray(MaxAOs, false, false, false)]
			[CrossReference(SectionCode.Setup_Analog_Output)]
			DTArray<RecordORes> analogOutputs;
			[ObjectID(77)]
			[DeviceArray(MaxFIs, false, false, false)]
			[CrossReference(SectionCode.Setup_Frequency_Input)]
			DTArray<RecordIRes> frequencyInputs;
			[ObjectID(78)]
			[DeviceArray(MaxFOs, false, false, false)]
			[CrossReference(SectionCode.Setup_Frequency_Output)]
			DTArray<RecordORes> frequencyOutputs;
			[ObjectID(329)]
			DTAnalysisTicks15 haltExitTmout;
			[ObjectID(330)]
			DTAnalysisTicks15 bypassExitTmout;


			[ObjectID(344)]
			[DeviceArray(MAX_ALARM_ITEM, false, false, false)]
			DTArray<DTUInt16> alarmTicks;
			DTByte bypassStatusFlags;
			DTByte haltStatusFlags;
			DTUInt16 lockoutFlags;

			#region Modbus Master results
			/// <summary>
			/// Poll totals for the Modbus master, followed by the 256-byte data blob the polls
			/// fill.
			/// </summary>
			DTUInt32 mmPollTotal;
			DTUInt32 mmPollNoResponse;
			DTUInt32 mmPollDataError;
			[FieldSize(1, 256)]
			DTBytes datablob;
			#endregion
			#region Methods - IOperationalCore Implementation
			public DTAnalysisTicks15 Elapsed { get { return analysisTicks; } }
			public DTAnalysisTicks15 TotalTicks { get { return analysisDuration; } }
			public byte State { get { return analysisState.Value; } }
			public byte CurrentStream { get { return runningStream.Value; } }
			public byte CurrentStreamEventType { get { return runningStreamEvent.Value; } }
			public byte CurrentStreamRunTotal { get { return runningStreamTotalRuns.Value; } }
			public byte CurrentStreamRunCount { get { return runningStreamCurrentRun.Value; } }
			public byte CurrentCalTbl { get { return 0; } }
			public byte PurgingStream { get { return purgingStream.Value; } }
			public ushort PurgeTimeRemaining { get { return purgeTimeRemaining.Value; } }
			public bool HaltCommanded { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 0); } }
			public bool Halted { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 1); } }
			public bool IsCalActive { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 2); } }
			public bool IsPurgingNext { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 3); } }
			public uint Timestamp { get { return timestamp.RawValue; } }
			public uint Dis { get { return discreteInputs.Value; } }
			public uint Dos { get { return discreteOutputs.Value; } }
			public uint Latched { get { return latchedAlarms.Value; } }
			public uint Alarms { get { return alarms.Value; } }
			public uint Events { get { return events.Value; } }
			/// <summary>
			/// Divides by 256 to turn the 8.8 value into degrees. For example, a raw 6400 gives
			/// 25.0, and a raw -256 gives -1.0.
			/// </summary>
			public float BoardTemp { get { return boardTemp.Value / 256.0f; } }// signed to 8.8
			public TDeviceArray<IStreamQueueItem> StreamQueue { get { return streamQueue; } }
			public byte[] CommandCodes { get { return streamCmds.Value; } }
			public IIOResult[] AIs
			{
				get
				{
					IIOResult[] ais = analogInputs.ToArray();
					return ais;
				}
			}
			public IIOResult[] AOs
			{
				get
				{
					IIOResult[] aos = analogOutputs.ToArray();
					return aos;
				}
			}
			public IIOResult[] FIs
			{
				get
				{
					IIOResult[] fis = frequencyInputs.ToArray();
					return fis;
				}
			}
			public IIOResult[] FOs
			{
				get
				{
					IIOResult[] fos = frequencyOutputs.ToArray();
					return fos;
				}
			}

			/// <summary>
			/// Scans every slot, including slots that hold no stream, and matches on the packed
			/// stream ID.
			/// </summary>
			public bool IsQueued(int streamID)
			{
				for (int i = 0; i < streamQueue.Length; i++)
				{
					if (streamQueue[i].StreamID == streamID) return true;
				}
				return false;
			}
			/// <summary>
			/// The running stream reports Purging while purge time remains and the analysis state
			/// is 2 or less, and Running otherwise. Any other stream is Purging if it is the
			/// purging stream, then Queued if it appears in the queue, and otherwise Idle.
			/// </summary>
			public edbProductStreamState GetStreamState(int streamID)
			{
				if (streamID == runningStream.Value)
				{
					if (purgeTimeRemaining.Value > 0 && analysisState.Value <= 2) return edbProductStreamState.Purging;
					return edbProductStreamState.Running;
				}
				if (streamID == purgingStream.Value) return edbProductStreamState.Purging;
				return IsQueued(streamID) ? edbProductStreamState.Queued : edbProductStreamState.Idle;
			}
			public byte[] Datablob { get { return datablob.Value; } }
			public uint ModbusMasterPollTotal { get { return mmPollTotal.Value; } }
			public uint ModbusMasterPollNoResponse { get { return mmPollNoResponse.Value; } }
			public uint ModbusMasterPollDataError { get { return mmPollDataError.Value; } }
			#endregion
			/// <summary>
			/// Child objects built from the Modbus master poll registers. XRef refills this list,
			/// and GetActiveChildren appends it.
			/// </summary>
			System.Collections.Generic.List<IDeviceObject> childrenOfTheBlob = new System.Collections.Generic.List<IDeviceObject>();

			public CoreResults(IDeviceApplication pIApp) : base(pIApp, 0xEC, SectionCode.Results_Core_System, 34, 0) { }

			/// <summary>
			/// The blob children are appended after the regular children, so they appear only after
			/// XRef has mapped the polls.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{
				System.Collections.Generic.List<IDeviceObject> list = new System.Collections.Generic.List<IDeviceObject>(base.GetActiveChildren());
				if (childrenOfTheBlob.Count > 0) list.AddRange(childrenOfTheBlob);
				return list.ToArray();
			}

			/// <summary>
			/// The whole status block is 562 bytes, the same size App registers for its core
			/// results key.
			/// </summary>
			internal static int Sz = 562;

			public override ushort AccessSize(int recordCount) { return (ushort)Sz; }

			/// <summary>
			/// Remaps the data blob children whenever the master polls change. ProtocolCategories
			/// fills both the child list and the blob field.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				// update my children based on the modbus master
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
				{
					IModbusMasterRead master = this.App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
					ProtocolCategories.MapRegistersFromPolls(this, master, childrenOfTheBlob, datablob);
				}
			}
			#region Stream Queue Item
			/// <summary>
			/// One packed queue byte: the low 3 bits are the stream ID and the upper 5 bits are the
			/// index of the trigger event.
			/// </summary>
			internal class DTStreamQueueItem : DeviceObject, IStreamQueueItem
			{
				byte value;
				public override string Text
				{
					get
					{
						// For example, 0x1A (26) splits into stream 2 and event 3.
						byte streamID = (byte)(value & 0x07);
						byte evtIdx = (byte)(value >> 3);

						IProductStream stream = this.App.GetStream(streamID);
						if (stream != null)
						{
							// An event index equal to the stream's trigger count, or one more than
							// it, is shown as Manual. Smaller indices name the trigger's event
							// type.
							if (evtIdx == stream.WaitFor.Length + 1) return string.Format("{0} [Ev:{1}]", stream.Name, "Manual");
							if (evtIdx == stream.WaitFor.Length) return string.Format("{0} [Ev:{1}]", stream.Name, "Manual");
							return string.Format("{0} [Ev:{1}]", stream.Name, this.App.GetEventType(stream.WaitFor[evtIdx].EventIndex));
						}
						return string.Empty;
					}
				}

				/// <summary>
				/// The packed byte is exposed read-only. It is set only by Read.
				/// </summary>
				public object Value { get { return value; } set { } }

				public byte Event { get { return (byte)(value >> 3); } }
				public byte StreamID { get { return (byte)(value & 0x07); } }

				public override edbDataTypeCode DataType { get { return edbDataTypeCode.Byte; } }
				public override int BitSize { get { return 8; } }

				public override void Validate()
				{
				}

				/// <summary>
				/// Each queue slot is exactly one byte, matching DataType and BitSize.
				/// </summary>
				public override void Read(System.IO.Stream stream)
				{
					value = Mibedor.Devices.Utilities.Serialization.ReadByte(stream);
				}

				public override void Write(System.IO.Stream stream)
				{
					Mibedor.Devices.Utilities.Serialization.Write(value, stream);
				}
				public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, offset, index, fi) { }
			}
			#endregion			
			/// <summary>
			/// One input result, 8 bytes: the raw input and its scaled value. RecordORes has the
			/// same layout for outputs.
			/// </summary>
			internal class RecordIRes : DeviceObject, IIOResult
			{
				internal const int Sz = 8;

				[ObjectID(7)]
				DTSingle unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				public float InputValue { get { return unscaledInput.Value; } }
				public float OutputValue { get { return scaledOutput.Value; } }
				public RecordIRes(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ToString()
				{
					// Both values are printed with 2 decimals, raw then scaled.
					return string.Format("{0:F2} -> {1:F2}", unscaledInput, scaledOutput);
				}
			}
			internal class RecordORes : DeviceObject, IIOResult
			{
				internal const int Sz = 8;

				[ObjectID(7)]
				DTSingle unscaledInput;
				[ObjectID(8)]
				DTSingle scaledOutput;

				public float InputValue { get { return unscaledInput.Value; } }
				public float OutputValue { get { return scaledOutput.Value; } }
				public RecordORes(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				public override string ToString()
				{
					return string.Format("{0:F2} -> {1:F2}", unscaledInput, scaledOutput);
				}
			}
		}

		/// <summary>
		/// The command block sent to the device: one byte of command bits, a halt byte, one control
		/// byte per stream and a byte of pseudo inputs.
		/// </summary>
		internal class DeviceControl : DeviceSection
		{
			#region Device Data Types
			public class StreamControl : DeviceObject
			{
				public const int Sz = 1;

				[ExtendedField(false, 400, edbDataTypeCode.Bit0)]
				DTByte ctrl;

				public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi) { }
				/// <summary>
				/// Named after the stream with the same ordinal, or null when no such stream
				/// exists.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						IProductStream ps = this.App.GetStream(Ordinal);
						return ps != null ? ps.Name : null;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			}
			#endregion
			/// <summary>
			/// 1 + 1 + 10 + 1 = 13 bytes.
			/// </summary>
			public const int Sz = 1 + 1 + (10 * StreamControl.Sz) + 1;

			/// <summary>
			/// The command bits are exposed as separate extended objects for bits 0..5 and 7. Bit 6
			/// has no object.
			/// </summary>
			[ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3, 422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7)]
			DTByte commandFlags;
			DTByte halt;

			[ObjectID(399)]
			[DeviceArray(MAX_STREAMS, false, false, false)]
			DTArray<StreamControl> streamCmds;

			/// <summary>
			/// Four pseudo input bits, each exposed as its own extended object.
			/// </summary>
			[ExtendedField(false, 503, edbDataTypeCode.Bit0, 504, edbDataTypeCode.Bit1, 505, edbDataTypeCode.Bit2, 506, edbDataTypeCode.Bit3)]
			DTByte pseudoInputs;

			public DeviceControl(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 33, 0) { }
			public override ushort AccessSize(int recordCount) { return Sz; }
		}

		#endregion

		#region Dictionaries

		/// <summary>
		/// The list of sensor classes offered for analog inputs, built once in the constructor. Key
		/// 1 is not in the list.
		/// </summary>
		protected internal class DictionarySensorClass : ADeviceDictionary
		{
			public DictionarySensorClass(IDeviceApplication pIApp)
				: base(pIApp, false)
			{
				XRef(null);
			}
			public override bool IsAppDictionary
			{
				get { return true; }
			}
			/// <summary>
			/// Builds the list only on a null argument, with keys 0, 2, 3, 4, 5 and 6, and marks
			/// the dictionary dirty so the new items are picked up.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null)
				{
					System.Collections.Generic.List<DictionaryItem> list = new System.Collections.Generic.List<DictionaryItem>();
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Standard, iApp), 0));
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.TCD, iApp), 2));
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2S, iApp), 3));
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2O, iApp), 4));
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.CO2, iApp), 5));
					list.Add(new DictionaryItem(this, Mibedor.Devices.Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.O2, iApp), 6));
					items = list.ToArray();

					isDirty = true;
				}
			}
			/// <summary>
			/// Checks exactly the item whose key matches and clears the rest. A value with no item,
			/// such as 1, leaves nothing checked.
			/// </summary>
			public override void SetValue(object obj)
			{
				int value = Convert.ToInt32(obj);
				for (int i = 0; i < items.Length; i++) items[i].Checked = items[i].Key == value;
			}
			/// <summary>
			/// Returns the first checked key as a byte, or the first item's key when nothing is
			/// checked. For example, after SetValue(3) it returns 3, and after SetValue(1) it
			/// returns 0.
			/// </summary>
			public override object GetValue()
			{
				int result = items[0].Key;
				for (int i = 0; i < items.Length; i++) if (items[i].Checked)
					{
						result = items[i].Key;
						break;
					}
				return Convert.ToByte(result);
			}
			/// <summary>
			/// Multi-select dictionaries format every checked item. Otherwise the value is
			/// formatted as one key.
			/// </summary>
			public override string Format(object obj)
			{
				if (IsMultiSelect) return _formatMulti();
				return _formatSingleton(Convert.ToInt32(obj));
			}
		}
		#endregion
	}
}
