
/*
 * Describes the fixed table of physical I/O terminals for the Hybrid device and the nine flex
 * records that let shared terminals work as either analog or discrete channels. ApplicationIO.XRef
 * builds one IOChannel per terminal from the analog, discrete and frequency sections. It then
 * rebuilds each section's flex map from the records' current types. The indexer and ToggleIOType
 * route a logical channel ID to its record and resolve it to the terminal it currently selects, so
 * XRef must run before the indexer is used. ApplicationIOV4 repeats this logic with an AnalogInsV4
 * analog section and clears records 2 and 3, while BaseApp adds editor gating, result-collection
 * creation and default channel names.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;


namespace Mibedor.Devices.Hardware.ClassE
{

	internal partial class Hybrid
	{
		#region BaseApp
		private partial class BaseApp : Application, IDeviceApplication
		{
			
			/// <summary>
			/// Only the master-poll editor is gated. It is offered when at least one serial port
			/// entry is an application master in either direction, and a port list with no entries
			/// yields false. Every other section code yields true. The serial-port section is
			/// fetched with 'as', so it must be registered as ISerialPorts for the loop to run.
			/// </summary>
			public override bool CanShowEditor(SectionCode sCode)
			{
				switch( sCode )
				{
					case SectionCode.Setup_Master_Polls:
						ISerialPorts port = _lookupBySection[(int)SectionCode.Setup_Serial_Port] as ISerialPorts;
						for( int i = 0; i < port.Array.Count; i++ )
						{
							//---------------------------------------------
							// We can ask for polls if either direction is an App Master
							//---------------------------------------------
							if( port.Array[i].IsAppMasterRx || port.Array[i].IsAppMasterTx )
								return true;
						}
						return false;
				}
				return true;
			}
			
			/// <summary>
			/// Picks the result collection type by section and by the discovered firmware major
			/// version, and clamps the capture count to the archive limit. A count is kept only
			/// when it is above zero and below the limit; otherwise the limit is used. So 0, -1, or
			/// any count at or above the maximum all give the maximum. Sections other than analysis
			/// and calibration return null.
			/// </summary>
			public IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture)
			{
				switch( sCode )
				{
					case SectionCode.Result_Analysis:
						// Major 5 and above use the V5 analysis collection; anything lower uses
						// the original one.
						if( DiscoveryInfo.Major >= 5 )
							return new AnalysisResultsV5(iApp, numCapture > 0 && numCapture < MAX_ARCHIVED_ANALYSIS ? numCapture : MAX_ARCHIVED_ANALYSIS);
						return new AnalysisResults(iApp, numCapture > 0 && numCapture < MAX_ARCHIVED_ANALYSIS ? numCapture : MAX_ARCHIVED_ANALYSIS);
					case SectionCode.Results_Calibration:
						// Calibration switches collection type at major 6, a different threshold
						// from analysis.
						if( DiscoveryInfo.Major >= 6 )
							return new CalibrationResults2(iApp, numCapture > 0 && numCapture < MAX_ARCHIVED_CALREPORTS ? numCapture : MAX_ARCHIVED_CALREPORTS);
						else
							return new CalibrationResults1(iApp, numCapture > 0 && numCapture < MAX_ARCHIVED_CALREPORTS ? numCapture : MAX_ARCHIVED_CALREPORTS);
				}
				return null;
			}
			/// <summary>
			/// Delegates to the static lookup in ApplicationIO, so BaseApp names follow the order
			/// of its _ioInfo table.
			/// </summary>
			public String GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
			{
				return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
			}
		}
		#endregion
		
		/// <summary>
		/// Section object that owns the nine flex records and the absolute terminal table, and
		/// feeds the analog, discrete and frequency sections their flex maps.
		/// </summary>
		private class ApplicationIO : DeviceSection, IApplicationIO
		{
			#region Members
			// The order of this array determines the absolute ordinal of the channel
			// Lots of direct reference from ED, so do not change unless required!
			private static PhyChannel[] _ioInfo = new PhyChannel[] 
			{
				new PhyChannel("Sensor #1"		, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("Sensor #2"		, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("Sensor #3"		, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("ADC #4"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("ADC #5"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("ADC #6"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("ADC #7"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("DI #1"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("DI #2"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("DI #3"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("DI #4"			, edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Telem In #1"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #2"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #3"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #4"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #5"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #6"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #7"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #8"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #9"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #10"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #11"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("Telem In #12"	, edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
				new PhyChannel("AO #1"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("AO #2"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),
				new PhyChannel("FO #1"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #2"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #3"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #4"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("FO #5"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
				new PhyChannel("Valve #1"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #2"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #3"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Valve #4"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #1"	, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #2"	, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #3"	, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #4"	, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Solenoid #5"	, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #1"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #2"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #3"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Relay #4"		, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #1"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #2"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #3"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #4"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #5"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #6"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #7"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("LED #8"			, edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
				new PhyChannel("Telem Out #1"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #2"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #3"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #4"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #5"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #6"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #7"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #8"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #9"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #10"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #11"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #12"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #13"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #14"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #15"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
				new PhyChannel("Telem Out #16"	, edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete)
			};
			/// <summary>
			/// One flex setting stored as two bytes. Records 0-3 choose between an ADC input and a
			/// discrete input, and records 4-8 choose between a frequency output and a discrete
			/// output. The record's ordinal in the array decides which pair of terminals it
			/// switches.
			/// </summary>
			private class Record : DeviceObject
			{
				/// <summary>
				/// Byte size of one record, matching its two DTByte fields.
				/// </summary>
				internal const int Sz = 2;
				/// <summary>
				/// The stored channel byte is not kept as read: Read and Write both replace it with
				/// the record's ordinal.
				/// </summary>
				DTByte ioChannel;		// logical ( read only ) Input/Output channel on which this is sampled, known at startup
				DTByte ioType;			// Analog or Discrete type

				// Query our item type
				public edbChannelType IOType
				{
					get
					{
						// Zero means Discrete and any non-zero byte means Analog, so an
						// out-of-range stored value reads as Analog until Validate resets it.
						return ioType.Value == 0 ? edbChannelType.Discrete : edbChannelType.Analog;
					}
				}

				// Toggle input/output type
				public void Toggle()
				{
					// Flips 0 to 1; any non-zero value becomes 0.
					ioType.Value = (byte)(ioType.Value == 0 ? 1 : 0);	
				}

				// Query actual entry
				public int TerminalIndex
				{
					get
					{
						// Translates the record into an absolute index of _ioInfo. For input
						// ordinals 0-3, Discrete gives 7-10 (DI #1-4) and Analog gives 3-6 (ADC
						// #4-7); for example, ordinal 1 set to Analog returns 4.
						if( Ordinal >= 0 && Ordinal <= 3 )
							return ioType.Value == 0 ? Ordinal +  7 : Ordinal +  3;
						else
						{
							// Output ordinals 4-8 are rebased to 0-4. Discrete then gives 34-38
							// (Solenoid #1-5) and Analog gives 25-29 (FO #1-5); ordinal 6 set to
							// Analog gives 2 + 25 = 27, FO #3.
							int adjusted = Ordinal - 4;
							return ioType.Value == 0 ? adjusted + 34 : adjusted + 25;
						}
					}
				}

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

				// Validate the state of WHAT a flex might be, if not. set it to it's default state
				public override void Validate()
				{
					// Only values above 1 are repaired. Input records fall back to 0 (Discrete),
					// and output records fall back to 1 (Analog, which TerminalIndex maps to a
					// frequency output).
					if( ioType.Value > 1 )
					{
						if( Ordinal < 4 )
							ioType.Value = 0;
						else
							ioType.Value = 1;
					}
				}

				/// <summary>
				/// After base.Read fills the fields, ioChannel is forced to the ordinal, so the
				/// channel byte that came from the stream is replaced.
				/// </summary>
				public override void Read(Stream stream)
				{
					//---------------------------------------------
					// Let the base perform the I/O operation
					//---------------------------------------------
					base.Read(stream);

					//---------------------------------------------
					// Update for later validations
					//---------------------------------------------
					this.ioChannel.Value = (byte)this.Ordinal;
				}
				/// <summary>
				/// The ordinal is stamped before base.Write so the written channel byte matches the
				/// record's position in the array.
				/// </summary>
				public override void Write(Stream stream)
				{
					//---------------------------------------------
					// Update for later validations
					//---------------------------------------------
					this.ioChannel.Value = (byte)this.Ordinal;
					//---------------------------------------------
					// Let the base perform the I/O operation
					//---------------------------------------------
					base.Write(stream);
				}

				// Debug helper
				public override string ToString()
				{
					// Ordinal is zero-based, so the text shows it plus one.
					return String.Format("Channel # {0} as {1}", Ordinal + 1, IOType.ToString());
				}
			}
			/// <summary>
			/// Nine records: indices 0-3 for the flex inputs and 4-8 for the flex outputs.
			/// TerminalIndex, Validate, _getFlexRecord and XRef all rely on this split.
			/// </summary>
			[DeviceArray( 9, true, false, false )]
			private DTArray<Record> items;
			/// <summary>
			/// Fixed access size that AccessSize returns for any record count.
			/// </summary>
			internal const int Sz = 22;
			#endregion
			
			#region CONSTRUCTION
			/// <summary>
			/// Built once by XRef, with one IOChannel per _ioInfo entry; it stays null until then,
			/// and the indexer reads it.
			/// </summary>
			private IOChannel[] terminals = null;
			/// <summary>
			/// Recomputed on each XRef: true when any analog input in the current flex map has the
			/// H2S sensor class.
			/// </summary>
			private bool hasStepper = false;
			public ApplicationIO( IDeviceApplication pIApp ) 
				: base( pIApp, 492, SectionCode.Setup_IOChannels, 6, 0x00000000 ) 
			{
			}
			#endregion
			
			#region IProtocolObject Overrides
			/// <summary>
			/// Ignores recordCount and returns Sz.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			/// <summary>
			/// Rebuilds when called with null, or when the changed object belongs to this section
			/// or the analog-input section, since both the flex types and the analog sensor classes
			/// feed the maps built here. Changes in other sections leave the maps as they are.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input )
				{
					// Sibling sections are fetched with 'as' and used without a null check, so
					// each must be registered with exactly these types.
					AnalogIns _AI = this.App[SectionCode.Setup_Analog_Input] as AnalogIns;
					AnalogOuts _AO = this.App[SectionCode.Setup_Analog_Output] as AnalogOuts;
					DiscreteIns _DI = this.App[SectionCode.Setup_Discrete_Input] as DiscreteIns;
					DiscreteOuts _DO = this.App[SectionCode.Setup_Discrete_Output] as DiscreteOuts;
					FrequencyOuts _FO = this.App[SectionCode.Setup_Frequency_Output] as FrequencyOuts;

					//---------------------------------------------
					// Setup the virtual devices, one time only
					//---------------------------------------------
					if( this.terminals == null )
					{
						// count advances with each IOChannel and is also the _ioInfo index its
						// metadata is copied from. The loops must therefore run in the table's
						// order: analog inputs, discrete inputs, analog outputs, frequency
						// outputs, then discrete outputs.
						int i, count = 0;
						this.terminals = new IOChannel[ApplicationIO._ioInfo.Length];
						for( i = 0; i < 7; i++ )
							this.terminals[count] = new IOChannel(_AI.AnalogInputs.GetAbsItem(i), count++);
						for( i = 0; i < MAX_DISCRETE_INPUT; i++ )
							this.terminals[count] = new IOChannel(_DI.DiscreteInputs.GetAbsItem(i), count++);
						for( i = 0; i < 2; i++ )
							this.terminals[count] = new IOChannel(_AO.AnalogOutputs.GetAbsItem(i), count++);
						for( i = 0; i < 5; i++)
							this.terminals[count] = new IOChannel(_FO.FrequencyOutputs.GetAbsItem(i), count++);
						for( i = 0; i < 32; i++)
							this.terminals[count] = new IOChannel(_DO.DiscreteOutputs.GetAbsItem(i), count++);
					}

					// A single list is reused for all four maps and cleared before each one.
					List<int> aIndices = new List<int>();

					//---------------------------------------------
					// AI can always access INPUTS 0-2
					//---------------------------------------------
					aIndices.Clear();
					// Positions 0-2 are fixed analog inputs and always in the map. Flex records
					// 0-3 add positions 3-6 when set to Analog, so with records 0 and 2 analog the
					// map is 0, 1, 2, 3, 5.
					aIndices.Add(0);
					aIndices.Add(1);
					aIndices.Add(2);
					//---------------------------------------------
					// Find the Analog flexed inputs
					//---------------------------------------------
					for( int i = 0; i < 4; i++ )
						if( this.items[i].IOType == edbChannelType.Analog )
							aIndices.Add(3+i);

					// The map holds positions inside the analog-input array, which match _ioInfo
					// indices 0-6 because the analog inputs come first in the table.
					_AI.AnalogInputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// Track if an MGD is still in play, it is mutually exclusive to the ADC HW
					//---------------------------------------------
					this.hasStepper = false;
					// Only analog inputs currently in the map are checked, so an H2S sensor on a
					// flex input set to Discrete does not count.
					for( int i = 0; i < aIndices.Count; i++ )
					{
						IAnalogIn ain = _AI.AnalogInputs.GetAbsItem(aIndices[i]);
						if( ain.SensorClass == edbSensorClass.H2S )
						{
							this.hasStepper = true;
							break;
						}
					}	

					//---------------------------------------------
					// DI can always access the INPUTS from 4 on
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Discrete flexed inputs, assume default
					//---------------------------------------------
					for( int i = 0; i < 4; i++ )
						if( this.items[i].IOType == edbChannelType.Discrete )
							aIndices.Add(i);
					//---------------------------------------------
					// *** SPECIAL SYSTEM INPUTS AVAILABLE ***
					//---------------------------------------------
					for( int i = 4; i < MAX_DISCRETE_INPUT; i++ )
						aIndices.Add(i);

					// Discrete positions 0-3 are added only when their record is Discrete, the
					// opposite test from the analog map. Each of the four shared inputs therefore
					// lands in exactly one of the two maps. Positions 4 up to MAX_DISCRETE_INPUT
					// are always added.
					_DI.DiscreteInputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// FO access OUTPUTS 0-4 when flexed as analog
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Analog flexed outputs, assume default
					//---------------------------------------------
					for( int i = 4; i < 9; i++ )
					{
						// Records 4-8 map to frequency outputs 0-4. An output set to Discrete is
						// left out of the map and its mode is forced to Disabled. For example,
						// records 4 and 6 set to Analog give the map 0, 2, and outputs 1, 3 and 4
						// disabled.
						if( this.items[i].IOType == edbChannelType.Analog )
							aIndices.Add(i-4);
						else
							_FO.FrequencyOutputs.GetAbsItem(i-4).Mode = edbAOTrackMode.Disabled;
					}

					// Outputs flexed back to Analog rejoin the map, but their mode is not changed
					// here.
					_FO.FrequencyOutputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// DO can always access OUTPUTS 9-31
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Discrete flexed outputs
					//---------------------------------------------
					if( !this.hasStepper )
					{
						//---------------------------------------------
						// MFS Relays
						//---------------------------------------------
						aIndices.Add(0);
						aIndices.Add(1);
						aIndices.Add(2);
						aIndices.Add(3);
					}
					// Discrete positions 0-3 are offered only when no H2S input is in the analog
					// map. Positions 4-8 follow their record being Discrete, the complement of the
					// frequency map, and positions 9-31 are always added. With a stepper and all
					// flex outputs analog, the map is just 9 to 31.
					for( int i = 4; i < 9; i++ )
						if( this.items[i].IOType == edbChannelType.Discrete ) 
							aIndices.Add(i);
					for( int i = 9; i < 32; i++ )
						aIndices.Add(i);

                    // This map holds positions inside the discrete-output array, not _ioInfo
                    // indices.
                    _DO.DiscreteOutputs.SetFlexMap(aIndices);
                }
			}
			#endregion

			#region IApplicationIO
			/// <summary>
			/// Reflects the last XRef; false before it has run.
			/// </summary>
			public bool HasStepper { get { return this.hasStepper; } }
			/// <summary>
			/// IDs outside the flex ranges have no record and are ignored. Both IDs of a pair, such
			/// as 3 and 7, reach the same record, so toggling either one switches the pair.
			/// </summary>
			public void ToggleIOType(int ioChannelID)
			{
				Record record = _getFlexRecord(ioChannelID);
				if( record != null )
					record.Toggle();
			}
			// Get maps logical to physical channel
			public IIOChannel this[int ioChannelID]
			{
				get
				{
					// Returns null for IDs outside the terminal table. The terminals array must
					// already exist, which XRef ensures.
					if( ioChannelID < 0 || ioChannelID >= this.terminals.Length )
						return null;
					Record record = _getFlexRecord(ioChannelID);
					// Flex IDs resolve to whichever terminal their record currently selects, not
					// to the requested ID. ID 8 (DI #2) reaches record 1; if that record is
					// Analog, TerminalIndex gives 4 and the ADC #5 channel is returned.
					return record == null ? this.terminals[ioChannelID] : this.terminals[record.TerminalIndex];
				}
			}
			#endregion

			#region Utilities
			#region _getFlexRecord
			/// <summary>
			/// Folds each flex terminal ID onto its record: analog 3-6 and discrete 7-10 both give
			/// records 0-3, and frequency 25-29 and discrete 34-38 both give records 4-8. For
			/// example, 27 and 36 both return record 6. Any other ID returns null.
			/// </summary>
			private Record _getFlexRecord(int ioChannelID)
			{
				if( ioChannelID >= 3 && ioChannelID <= 6 )			// AI flex inputs
					return this.items[ioChannelID-3];
				else if( ioChannelID >= 7 && ioChannelID <= 10 )	// DI flex inputs
					return this.items[ioChannelID-7];
				else if( ioChannelID >= 25 && ioChannelID <= 29 )	// FO flex inputs
					return this.items[ioChannelID-25+4];
				else if( ioChannelID >= 34 && ioChannelID <= 38 )	// DO flex inputs
					return this.items[ioChannelID-34+4];
				return null;
			}
			#endregion
			#endregion

			#region GetDefaultName
			/// <summary>
			/// Maps a channel class and direction to a block of _ioInfo, then returns the name at
			/// arrayIndex within that block. Frequency output index 2 gives 25 + 2 = 27, "FO #3".
			/// Analog input index 7 is past the seven-entry block 0-6 and gives null.
			/// </summary>
			internal static String GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir )
			{
				if( arrayIndex >= 0 )
				{
					int start, last;
					int idx = -1;
					// Frequency inputs and any other class set start to -1, which the range check
					// below turns into null.
					switch( dCls )
					{
						case edbChannelType.Analog:						
							if( dDir == edbDataDirection.Input )		// AI
							{ 	start = 0; 	last = 6; }
							else										// AO
							{   start = 23; last = 24; }
							break;
						case edbChannelType.Discrete:					
							if( dDir == edbDataDirection.Input )		// DI
							{	start = 7; last = 23; }
							else										// DO
							{	start = 30; last = 66; }
							break;
						case edbChannelType.Frequency:
							if( dDir != edbDataDirection.Input )		// FO
							{	start = 25; last = 29; }
							else
							{	start = last = -1; }
							break;
						default:
							start = last = -1;
							break;
					}
					// ct counts both ends of the block, so 25 to 29 gives 5; arrayIndex must be
					// below it.
					if( start >= 0 && last >= start )
					{
						int ct = last-start+1;
						if( arrayIndex < ct )
							idx = start + arrayIndex;
					}
					return idx < 0 ? null : _ioInfo[idx].Name;
				}
				// Negative indices return null.
				return null; 
			}
			#endregion

			// Set of get a read-only channel interface
			public class IOChannel : IIOChannel
			{
				/// <summary>
				/// The _ioInfo entry for this terminal, cached at construction. The direction and
				/// source getters read the same entry again through myAbsIndex.
				/// </summary>
				private PhyChannel myChannelData;
				private int myAbsIndex;
				#region IIOChannel Members

				public edbChannelType IOType { get { return this.myChannelData.Cls; } }
				public edbDataDirection IODirection { get { return Hybrid.ApplicationIO._ioInfo[this.myAbsIndex].Dir; } }
				public edbDataSource Source { get { return Hybrid.ApplicationIO._ioInfo[this.myAbsIndex].Src; } }
				
				/// <summary>
				/// Section item that services this terminal, supplied by XRef from the analog,
				/// discrete or frequency section.
				/// </summary>
				private IDeviceObject myHandler = null;
				public IDeviceObject Handler { get { return this.myHandler; } }
				
				#endregion
				/// <summary>
				/// idx must be a valid _ioInfo index; it serves as both the metadata position and
				/// the terminal's absolute index.
				/// </summary>
				public IOChannel(IDeviceObject handler, int idx) 
				{ 
					this.myChannelData = Hybrid.ApplicationIO._ioInfo[idx]; 
					this.myAbsIndex = idx;
					this.myHandler = handler;
				}
				public override string ToString()
				{
					// The text comes from the handler item, not from the _ioInfo name.
					return this.myHandler.ToString();
				}
			}
		}
		#region ApplicationIOV4
		private partial class ApplicationIOV4 : DeviceSection, IApplicationIO
		{
			#region Members
			/// <summary>
			/// Nine records, with 0-3 for inputs and 4-8 for outputs, matching the index ranges
			/// used in XRef and _getFlexRecord below.
			/// </summary>
			[DeviceArray( 9, true, false, false )]
			private DTArray<Record> items;
			internal const int Sz = 22;
			#endregion
			
			#region CONSTRUCTION
			/// <summary>
			/// Created once by XRef and null before that; hasStepper is recomputed on each XRef.
			/// </summary>
			private IOChannel[] terminals = null;
			private bool hasStepper = false;
			public ApplicationIOV4( IDeviceApplication pIApp ) 
				: base( pIApp, 492, SectionCode.Setup_IOChannels, 6, 0x00000000 ) 
			{
			}
			#endregion
			
			#region IProtocolObject Overrides
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}
			/// <summary>
			/// Same trigger and map building as ApplicationIO.XRef, with two differences. The
			/// analog section is read as AnalogInsV4, and records 2 and 3 are cleared on each run
			/// before any map is built.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input )
				{
					AnalogInsV4 _AI = this.App[SectionCode.Setup_Analog_Input] as AnalogInsV4;
					AnalogOuts _AO = this.App[SectionCode.Setup_Analog_Output] as AnalogOuts;
					DiscreteIns _DI = this.App[SectionCode.Setup_Discrete_Input] as DiscreteIns;
					DiscreteOuts _DO = this.App[SectionCode.Setup_Discrete_Output] as DiscreteOuts;
					FrequencyOuts _FO = this.App[SectionCode.Setup_Frequency_Output] as FrequencyOuts;

					//---------------------------------------------
					// Setup the virtual devices, one time only
					//---------------------------------------------
					if( this.terminals == null )
					{
						// count doubles as the index into this class's _ioInfo, so the fill order
						// must match that table's order.
						int i, count = 0;
						this.terminals = new IOChannel[ApplicationIOV4._ioInfo.Length];
						for( i = 0; i < 7; i++ )
							this.terminals[count] = new IOChannel(_AI.AnalogInputs.GetAbsItem(i), count++);
						for( i = 0; i < MAX_DISCRETE_INPUT; i++ )
							this.terminals[count] = new IOChannel(_DI.DiscreteInputs.GetAbsItem(i), count++);
						for( i = 0; i < 2; i++ )
							this.terminals[count] = new IOChannel(_AO.AnalogOutputs.GetAbsItem(i), count++);
						for( i = 0; i < 5; i++)
							this.terminals[count] = new IOChannel(_FO.FrequencyOutputs.GetAbsItem(i), count++);
						for( i = 0; i < 32; i++)
							this.terminals[count] = new IOChannel(_DO.DiscreteOutputs.GetAbsItem(i), count++);
					}

					//---------------------------------------------
					// These are no longer used
					//---------------------------------------------
					this.items[2].Clear();
					// Runs on every XRef before the input maps read records 2 and 3, so those maps
					// see the cleared records rather than any stored setting.
					this.items[3].Clear();

					List<int> aIndices = new List<int>();

					//---------------------------------------------
					// AI can always access INPUTS 0-2
					//---------------------------------------------
					aIndices.Clear();
					aIndices.Add(0);
					aIndices.Add(1);
					aIndices.Add(2);
					//---------------------------------------------
					// Find the Analog flexed inputs
					//---------------------------------------------
					for( int i = 0; i < 4; i++ )
						if( this.items[i].IOType == edbChannelType.Analog )
							aIndices.Add(3+i);

					// Holds fixed analog positions 0-2 plus positions 3-6 for flex records whose
					// IOType is Analog.
					_AI.AnalogInputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// Track if an MGD is still in play, it is mutually exclusive to the ADC HW
					//---------------------------------------------
					this.hasStepper = false;
					// hasStepper depends only on H2S inputs inside the map just built.
					for( int i = 0; i < aIndices.Count; i++ )
					{
						IAnalogIn ain = _AI.AnalogInputs.GetAbsItem(aIndices[i]);
						if( ain.SensorClass == edbSensorClass.H2S )
						{
							this.hasStepper = true;
							break;
						}
					}	

					//---------------------------------------------
					// DI can always access the INPUTS from 4 on
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Discrete flexed inputs, assume default
					//---------------------------------------------
					for( int i = 0; i < 4; i++ )
						if( this.items[i].IOType == edbChannelType.Discrete )
							aIndices.Add(i);
					//---------------------------------------------
					// *** SPECIAL SYSTEM INPUTS AVAILABLE ***
					//---------------------------------------------
					for( int i = 4; i < MAX_DISCRETE_INPUT; i++ )
						aIndices.Add(i);

					// Flex positions 0-3 enter the discrete map only when their record is
					// Discrete; positions 4 up to MAX_DISCRETE_INPUT are always added.
					_DI.DiscreteInputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// FO access OUTPUTS 0-4 when flexed as analog
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Analog flexed outputs, assume default
					//---------------------------------------------
					for( int i = 4; i < 9; i++ )
					{
						// A frequency output whose record is not Analog is left out of the map and
						// disabled.
						if( this.items[i].IOType == edbChannelType.Analog )
							aIndices.Add(i-4);
						else
							_FO.FrequencyOutputs.GetAbsItem(i-4).Mode = edbAOTrackMode.Disabled;
					}

					_FO.FrequencyOutputs.SetFlexMap(aIndices);

					//---------------------------------------------
					// DO can always access OUTPUTS 9-31
					//---------------------------------------------
					aIndices.Clear();
					//---------------------------------------------
					// Find the Discrete flexed outputs
					//---------------------------------------------
					if( !this.hasStepper )
					{
						//---------------------------------------------
						// MFS Relays
						//---------------------------------------------
						aIndices.Add(0);
						aIndices.Add(1);
						aIndices.Add(2);
						aIndices.Add(3);
					}
					// Discrete outputs 0-3 depend on there being no stepper, 4-8 on their record
					// being Discrete, and 9-31 are always added.
					for( int i = 4; i < 9; i++ )
						if( this.items[i].IOType == edbChannelType.Discrete ) 
							aIndices.Add(i);
					for( int i = 9; i < 32; i++ )
						aIndices.Add(i);

                    _DO.DiscreteOutputs.SetFlexMap(aIndices);
                }
			}
			#endregion

			#region IApplicationIO
			public bool HasStepper { get { return this.hasStepper; } }
			/// <summary>
			/// Only IDs that _getFlexRecord maps to a record are toggled; others do nothing.
			/// </summary>
			public void ToggleIOType(int ioChannelID)
			{
				Record record = _getFlexRecord(ioChannelID);
				if( record != null )
					record.Toggle();
			}
			// Get maps logical to physical channel
			public IIOChannel this[int ioChannelID]
			{
				get
				{
					if( ioChannelID < 0 || ioChannelID >= this.terminals.Length )
						return null;
					Record record = _getFlexRecord(ioChannelID);
					// Non-flex IDs return their own terminal; flex IDs go through the record's
					// TerminalIndex.
					return record == null ? this.terminals[ioChannelID] : this.terminals[record.TerminalIndex];
				}
			}
			#endregion

			#region Utilities
			#region _getFlexRecord
			/// <summary>
			/// Same ID folding as in ApplicationIO: 3-6 and 7-10 give records 0-3, 25-29 and 34-38
			/// give records 4-8, and anything else gives null.
			/// </summary>
			private Record _getFlexRecord(int ioChannelID)
			{
				if( ioChannelID >= 3 && ioChannelID <= 6 )			// AI flex inputs
					return this.items[ioChannelID-3];
				else if( ioChannelID >= 7 && ioChannelID <= 10 )	// DI flex inputs
					return this.items[ioChannelID-7];
				else if( ioChannelID >= 25 && ioChannelID <= 29 )	// FO flex inputs
					return this.items[ioChannelID-25+4];
				else if( ioChannelID >= 34 && ioChannelID <= 38 )	// DO flex inputs
					return this.items[ioChannelID-34+4];
				return null;
			}
			#endregion
			#endregion

			#region GetDefaultName
			/// <summary>
			/// Same block ranges and bounds checks as ApplicationIO.GetDefaultName, but names are
			/// read from this class's own _ioInfo.
			/// </summary>
			internal static String GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir )
			{
				if( arrayIndex >= 0 )
				{
					int start, last;
					int idx = -1;
					switch( dCls )
					{
						case edbChannelType.Analog:						
							if( dDir == edbDataDirection.Input )		// AI
							{ 	start = 0; 	last = 6; }
							else										// AO
							{   start = 23; last = 24; }
							break;
						case edbChannelType.Discrete:					
							if( dDir == edbDataDirection.Input )		// DI
							{	start = 7; last = 23; }
							else										// DO
							{	start = 30; last = 66; }
							break;
						case edbChannelType.Frequency:
							if( dDir != edbDataDirection.Input )		// FO
							{	start = 25; last = 29; }
							else
							{	start = last = -1; }
							break;
						default:
							start = last = -1;
							break;
					}
					if( start >= 0 && last >= start )
					{
						int ct = last-start+1;
						if( arrayIndex < ct )
							idx = start + arrayIndex;
					}
					return idx < 0 ? null : _ioInfo[idx].Name;
				}
				return null; 
			}
			#endregion
		}
		#endregion
	}
}
