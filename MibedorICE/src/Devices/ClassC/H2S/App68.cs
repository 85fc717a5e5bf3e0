/*
 * Builds the App68 device layout for firmware from _minVer68 to _maxVer68, which works out to
 * builds 9.6.8 through 9.6.10. Compared with App6, the constructor uses Alarms1, sizes
 * AnalysisResults with MAX_ANALYSIS_IN_ARCHIVE and swaps DeviceControl for the nested
 * DeviceControlX. DeviceControlX sits at offset 390 and holds three things: a byte of command-flag
 * bits, one control byte per stream, and a byte of virtual discrete inputs. StreamControl names
 * each stream entry by looking it up in the app's stream list. VirtualInputs exposes four of its
 * bits under numbered labels. Parameters keeps the same setup layout and 24 size as App6.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Language = Mibedor.ICE.Types.Language;

namespace Mibedor.ICE.Devices.ClassC.H2S
{
	partial class Rev9
	{

		// ---------------------------------------------------------------------------------------------------------------
		#region V6.8 System Architecture
		// ---------------------------------------------------------------------------------------------------------------

		[Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer68, _maxVer68, "Model 330/331 H2S Analyzer", "Rev. 9.6.10")]
		private class App68 : BaseApp
		{
			public App68(Discovery dInfo)
			{
				List<IDeviceSection> lst = new List<IDeviceSection>();

				lst.Add(new ApplicationIO(this));
				lst.Add(new AnalogIns(this));
				lst.Add(new DiscreteIns(this));
				lst.Add(new AnalogOuts(this));
				lst.Add(new DiscreteOuts(this));
				// Alarms1 takes the place of the Alarms section that App5 and App6 use.
				lst.Add(new Alarms1(this));
				lst.Add(new EventMonitors(this));
				lst.Add(new SystemBasics(this));
				lst.Add(new Parameters(this));
				lst.Add(new Pivots(this));
				lst.Add(new PhysicalProperties(this));
				lst.Add(new ComponentFactoryCalInfo(this));
				lst.Add(new ComponentDeviceCalInfo(this));
				lst.Add(new TimedEvents(this));
				lst.Add(new ProcessStreams(this));
				lst.Add(new StreamLockouts(this));
				lst.Add(new CalculationBlocks(this));
				lst.Add(new PeriodicSamples(this));
				lst.Add(new Archives(this));
				lst.Add(new ModbusSlave(this));
				lst.Add(new Display(this));
				lst.Add(new ProcessStreamR(this));
				lst.Add(new CalculationBlockR(this));
				lst.Add(new PeriodicSampleR(this));
				lst.Add(new CoreResults(this));
				// MAX_ANALYSIS_IN_ARCHIVE is 25, which replaces the 0 that App6 passes.
				lst.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
				lst.Add(new DeviceControlX(this));

				_setAppAndIO(dInfo, this, lst.ToArray());	// configure all child objects.

				_registerDictionary(new DictionaryAnalysisEvents(this, 0));		// for displaying stream event errors.
				_registerDictionary(new DictionaryAnalogOutputOptions(this));	// for displaying {1} in the list.
				_registerDictionary(new DictionaryEventsTrapOnly(this));		// TRAP ONLY
			}

			/// <summary>
			/// H2S Setup Parameters - Device Offset 215
			/// </summary>
			private class Parameters : DeviceSection, IParametersPD
			{
				private const int Sz = 24;

				[ObjectID(197)]
				private DTAnalysisTicks longTapeRunTicks;
				[ObjectID(198)]
				private DTAnalysisTicks absMinAnalysisTicks;
				[ObjectID(200)]
				private DTInt32 tapeLengthMM;
				[ObjectID(201)]
				private DTSingle mVDeltaOnRra;
				[ObjectID(494)]
				private DTBoolean inhibitStreamResetOnLongTapeRun;
				/// <summary>
				/// As in App6, object 502 backs SyncCalTableGain.
				/// </summary>
				[ObjectID(502)]
				private DTBoolean syncH2SGainInCalTables;
				private DTUInt16 unused3;
				private DTSingle unused4;
				[ObjectID(365)]
				private DTSingle minMvForTape;

				#region IParametersPD

				public string LongTapeRunTime
				{
					get { return longTapeRunTicks.Text; }
					set { longTapeRunTicks.Translate(value); }
				}

				public string MinAnalysisTime
				{
					get { return absMinAnalysisTicks.Text; }
					set { absMinAnalysisTicks.Translate(value); }
				}

				[Browsable(false)]
				public string MaxAnalysisTime
				{
					get { return "0"; }
					set { }
				}

				public int StdTapeLength
				{
					get { return tapeLengthMM.Value; }
					set { tapeLengthMM.Value = value; }
				}

				public float DeltaStart
				{
					get { return mVDeltaOnRra.Value; }
					set { mVDeltaOnRra.Value = value; }
				}

				public float MinMvForTape
				{
					get { return minMvForTape.Value; }
					set { minMvForTape.Value = value; }
				}

				public bool InhibitStreamReset
				{
					get { return inhibitStreamResetOnLongTapeRun.Value; }
					set { inhibitStreamResetOnLongTapeRun.Value = value; }
				}

				public bool SyncCalTableGain
				{
					get { return syncH2SGainInCalTables.Value; }
					set { syncH2SGainInCalTables.Value = value; }
				}

				#endregion IParametersPD

				public Parameters(IDeviceApplication pIApp)
					: base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
				{
				}

				/// <summary>
				/// The size is fixed at 24 whatever recordCount is.
				/// </summary>
				public override ushort AccessSize(int recordCount)
				{
					return Sz;
				}
			}

			/// <summary>
			/// This class replaces DeviceControl in this app. The base call places it at offset 390
			/// under SectionCode.Device_Control, and AccessSize reports a fixed Sz of 16.
			/// </summary>
			private class DeviceControlX : DeviceSection				// offset is 390		//
			{
				public const int Sz = 16;

				/// <summary>
				/// Each pair maps an object ID to one bit of commandFlags: 391 to 394 go to bits 0
				/// to 3, 422 and 423 to bits 4 and 5, and 395 to bit 7. Bit 6 has no entry.
				/// </summary>
				[ExtendedField(false, 391, edbDataTypeCode.Bit0
					, 392, edbDataTypeCode.Bit1
					, 393, edbDataTypeCode.Bit2
					, 394, edbDataTypeCode.Bit3
					, 422, edbDataTypeCode.Bit4
					, 423, edbDataTypeCode.Bit5
					, 395, edbDataTypeCode.Bit7)]
				private DTByte commandFlags;						// rw	// no strobe after nov 2006	//
				private DTByte halt;				// rw	// This field is no longer used by the device	//
				/// <summary>
				/// This array holds MAX_STREAM_ITEMS (10) StreamControl entries. Its CrossReference
				/// points at SectionCode.Setup_Streams.
				/// </summary>
				[ObjectID(399)]
				[CrossReference(SectionCode.Setup_Streams)]
				[DeviceArray(MAX_STREAM_ITEMS, CountSerializationType.None, false, false)]
				private DTArray<StreamControl> streamCmds;		// rw	// no strobe, V6	//
				/// <summary>
				/// The ID 575 on this field is also the name ID that VirtualInputs uses to label
				/// its bits.
				/// </summary>
				[ObjectID(575)]
				[CrossReference(SectionCode.Setup_Discrete_Input)]
				private VirtualInputs pseudoInputs;			// rw	// no strobe, NEW	//
				[FieldSize(1, 3)]
				private DTBytes spare;							// w	// Spare bytes added for CalSwitch State.	//			// add 2 spare bytes to maintain boundary alignment

				public DeviceControlX(IDeviceApplication pIApp)
					: base(pIApp, 390, SectionCode.Device_Control, 33, 0)
				{
				}

				/// <summary>
				/// recordCount plays no part in the result; every call returns 16.
				/// </summary>
				public override ushort AccessSize(int recordCount)
				{
					return Sz;
				}

				/// <summary>
				/// This is a one-byte entry of streamCmds whose bit 0 is exposed as object 400.
				/// </summary>
				private class StreamControl : DeviceObject
				{
					public const int Sz = 1;

					[ExtendedField(false, 400, edbDataTypeCode.Bit0)]
					private DTByte ctrl;

					public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
					}

					/// <summary>
					/// Passes a null FieldInfo to the base and then reads the contents from the
					/// stream at once, so the entry is filled in by the time the constructor
					/// returns.
					/// </summary>
					public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, objId, ofs, idx, null)
					{
						Read(stream);
					}

					/// <summary>
					/// Resolves the product stream at this entry's Ordinal and shows its Name. The
					/// result is null whenever GetStream returns null.
					/// </summary>
					public override string ToString()
					{
						IProductStream ps = App.GetStream(Ordinal);
						return ps != null ? ps.Name : null;
					}
				}

				/// <summary>
				/// A byte-wide bit set whose visible children are relabelled each time they are
				/// requested.
				/// </summary>
				private class VirtualInputs : DTBits<byte>
				{
					/// <summary>
					/// Returns only children 1 through 4, which is four bits, leaving out index 0
					/// and every index above 4. children must therefore hold at least five entries.
					/// </summary>
					public override IDeviceObject[] GetActiveChildren()
					{
						List<IDeviceObject> lst = new List<IDeviceObject>();

						for (int i = 1; i < 5; i++)
						{
							DTBit dtb = children[i] as DTBit;
							// The label is rewritten on every call. For example, i = 3 gives the
							// name for ID 575 followed by " #3".
							dtb.BitName = string.Format("{0} #{1}", Language.Name(575), i);
							lst.Add(dtb);
						}

						return lst.ToArray();
					}

					public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
						: base(pIObj, id, offset, index, fi)
					{
					}
				}
			}
		}
		#endregion

	}
}
