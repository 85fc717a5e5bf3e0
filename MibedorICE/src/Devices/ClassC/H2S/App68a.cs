/*
 * Builds the App68a device layout for firmware from _minVer68a to _maxVer68a, which covers builds
 * 9.6.11 through 9.6.99. The constructor assembles the same ordered section list as App68,
 * including Alarms1, an AnalysisResults sized with MAX_ANALYSIS_IN_ARCHIVE, and DeviceControlX. It
 * passes the array to _setAppAndIO and then registers the three display dictionaries. The
 * Parameters section maps the setup block at offset 215 onto IParametersPD with the same field
 * layout as App68, SyncCalTableGain included.
 */
using System.Collections.Generic;
using System.ComponentModel;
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

		[Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer68a, _maxVer68a, "Model 330/331 H2S Analyzer", "Rev. 9.6.11")]
		private partial class App68a : BaseApp
		{
			/// <summary>
			/// The section order matches App68 entry for entry. Each section is constructed with
			/// this app as owner before the array is handed to _setAppAndIO.
			/// </summary>
			public App68a(Discovery dInfo)
			{
				List<IDeviceSection> lst = new List<IDeviceSection>();

				lst.Add(new ApplicationIO(this));
				lst.Add(new AnalogIns(this));
				lst.Add(new DiscreteIns(this));
				lst.Add(new AnalogOuts(this));
				lst.Add(new DiscreteOuts(this));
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
				// MAX_ANALYSIS_IN_ARCHIVE gives AnalysisResults 25 as its second argument.
				lst.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
				lst.Add(new DeviceControlX(this));

				_setAppAndIO(dInfo, this, lst.ToArray());	// configure all child objects.

				// These registrations run only after _setAppAndIO has configured the sections
				// above.
				_registerDictionary(new DictionaryAnalysisEvents(this, 0));		// for displaying stream event errors.
				_registerDictionary(new DictionaryAnalogOutputOptions(this));	// for displaying {1} in the list.
				_registerDictionary(new DictionaryEventsTrapOnly(this));		// TRAP ONLY
			}

			/// <summary>
			/// H2S Setup Parameters - Device Offset 215
			/// </summary>
			private partial class Parameters : DeviceSection, IParametersPD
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
				/// Object 502 backs SyncCalTableGain, which is visible in property grids in this
				/// layout.
				/// </summary>
				[ObjectID(502)]
				private DTBoolean syncH2SGainInCalTables;
				/// <summary>
				/// These two fields carry no ObjectID, unlike every other field in the section.
				/// </summary>
				private DTUInt16 unused3;
				private DTSingle unused4;
				[ObjectID(365)]
				private DTSingle minMvForTape;

				#region IParametersPD

				/// <summary>
				/// Both tick properties go through DTAnalysisTicks: the getter returns Text and the
				/// setter hands the string to Translate, so no parsing happens in this class.
				/// </summary>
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

				/// <summary>
				/// Hidden from property grids. It reads as a constant "0", writes do nothing, and
				/// no field in this layout holds it.
				/// </summary>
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

				/// <summary>
				/// 215 is the offset named in the summary. The remaining arguments go straight to
				/// DeviceSection.
				/// </summary>
				public Parameters(IDeviceApplication pIApp) :
					base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
				{
				}
			}
		}
		#endregion

	}
}
