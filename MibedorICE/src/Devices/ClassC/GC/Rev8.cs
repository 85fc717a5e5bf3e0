/*
 * Describes, for devices matched by the _minVer1 to _maxVer1 version range, how a class C
 * chromatograph's data is laid out as device sections, in two variants that share one discovery
 * GUID. Each variant's constructor builds its list of sections bound to that app, passes it to
 * _setAppAndIO, and then registers the analysis events dictionary. The other sections in the list
 * are the same types in both variants. Each variant has its own ParametersAGA5 and ProcessStreamR.
 * The H versions add hydrocarbon dew point settings, an equation-of-state table and an object ID
 * on the hcdp result. Temperatures are stored in kelvin and shown in Celsius, and each declared Sz
 * has to agree with the sum of its field widths.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Mibedor.ICE.Comms;
using Mibedor.ICE.Configuration;
using Mibedor.ICE.Exceptions;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Converters;
using Mibedor.ICE.UI;
using Mibedor.ICE.UI.Widgets;
using Mibedor.ICE.Devices.ClassC.GC.Rev8Ctrl;

namespace Mibedor.ICE.Devices.ClassC.GC
{
	partial class Rev8
	{
		#region Definitions/Constants
		/// <summary>
		/// Upper bounds for device arrays and text fields. MAX_STREAM_ITEMS sizes ProcessStreamR,
		/// where 10 records of 176 bytes give its 1760-byte Sz, and MAX_PIVOT_ITEMS sizes the EOS
		/// table.
		/// </summary>
		private const int MAX_STREAM_ITEMS = 10;
		private const int MAX_PIVOT_ITEMS = 16;
		private const int MAX_IO_NAMELEN = 32;
		private const int MAX_SCREEN_CHARS = 8;
		private const int MAX_LABEL_CHARS = 16;
		private const int MAX_UNIT_CHARS = 5;
		private const int MAX_CONSTANT_COLUMNS = 16;
		private const int MAX_CALIBRATION_TABLES = 2;
		private const int MAX_ALARM_CHARS = 8;
		private const int MAX_MONITORED_EVENTS = 32;
		private const int MAX_ANALOG_INPUT = 2;
		private const int MAX_ANALOG_OUTPUT = 3;
		private const int MAX_DISCRETE_INPUT = 8;
		private const int MAX_DISCRETE_OUTPUT = 32;
		private const int MAX_FREQUENCY_OUTPUT = 1;
		private const int MAX_ALARM_ITEM = 32;
		private const int MAX_CALCULATION_BLOCKS = 32;
		private const int MAX_PERIODIC_ITEMS = 64;
		private const int MAX_DISPLAY_ITEMS = 24;
		private const int MAX_MODBUSSLAVE_ITEMS = 677;
		private const int MAX_TIMED_EVENTS = 64;
		private const int MAX_STREAM_LOCKOUT = 10;
		private const int MAX_ANALYSIS_IN_ARCHIVE = 23;
		/// <summary>
		/// Version bounds passed to Discovery. Both apps below use the first pair.
		/// </summary>
		private const uint _minVer1 = 0x00080000;
		private const uint _maxVer1 = 0x00080203;
		private const uint _minVer2 = 0x00080204;
		private const uint _maxVer2 = 0x00080309;
		private const uint _minVer3 = 0x00080400;
		private const uint _maxVer3 = 0x00080409;
		#endregion

		#region Env1040 Implementation
		/// <summary>
		/// Matches class C devices with this GUID whose version falls in the _minVer1 to _maxVer1
		/// range. AppHV1 uses the same GUID and range and differs in its display names.
		/// </summary>
		[Discovery(DeviceClass.ClassC, "CF1E040B-DD97-4722-97A7-2FAFB8744D5B", _minVer1, _maxVer1, "Model 131/132 Chromatograph", "Rev. 8.2.3")]
		private class AppV1 : BaseApp
		{
			/// <summary>
			/// Creates each section once, bound to this app, and hands them to _setAppAndIO as an
			/// array in this order with the discovery info. The dictionary is registered after the
			/// sections are set.
			/// </summary>
			public AppV1(Discovery dInfo) {
				var a = new List<IDeviceSection>();
				a.Add(new ApplicationIO(this));
				a.Add(new AnalogIns(this));
				a.Add(new DiscreteIns(this));
				a.Add(new AnalogOuts(this));
				a.Add(new DiscreteOuts(this));
				a.Add(new Alarms(this));
				a.Add(new EventMonitors(this));
				a.Add(new SystemBasicsTCD(this));
				a.Add(new ParametersAGA5(this));
				a.Add(new Pivots(this));
				a.Add(new PhysicalProperties(this));
				a.Add(new ComponentFactoryCalInfo(this));
				a.Add(new ComponentDeviceCalInfo(this));
				a.Add(new TimedEvents(this));
				a.Add(new ProcessStreams(this));
				a.Add(new StreamLockouts(this));
				a.Add(new CalculationBlocks(this));
				a.Add(new PeriodicSamples(this));
				a.Add(new Archives(this));
				a.Add(new ModbusSlave(this));
				a.Add(new Display(this));
				a.Add(new ProcessStreamR(this));
				a.Add(new CalculationBlockR(this));
				a.Add(new PeriodicSampleR(this));
				a.Add(new CoreResults(this));
				a.Add(new AnalysisResults(this, 0));
				a.Add(new CalibrationInstResults(this));
				a.Add(new DeviceControl(this));
				_setAppAndIO(dInfo, this, a.ToArray());
				_registerDictionary(new DictionaryAnalysisEventsV1(this, 0));
			}

			/// <summary>
			/// AGA5 application parameters, stored in kelvin and exposed in Celsius. Sz agrees with
			/// the field sum when the enum takes one byte: 4 for version + 7 singles × 4 + 1 + 3
			/// spare + 5 splits × 4 = 56.
			/// </summary>
			[InhibitEditorPage]
			private class ParametersAGA5 : DeviceSection, IParametersAGA5
			{
				/// <summary>
				/// Format marker that is written as 1 and checked on Read. No property exposes it.
				/// </summary>
				private DTInt32							version;
				[ObjectIDAttribute(269)]
				private DTSingle						standardTemperature;
				[ObjectIDAttribute(270)]
				private DTSingle						baseTemperature;
				[ObjectIDAttribute(271)]
				private DTSingle						basePressure;
				[ObjectIDAttribute(311)]
				private DTSingle						zAirAtPbTb;
				[ObjectIDAttribute(312)]
				private DTSingle						idealMolarVolAtPbTb;
				/// <summary>
				/// Unlike its neighbours, this field and the next have no object ID, but they still
				/// take their bytes in the 56-byte layout.
				/// </summary>
				private DTSingle						deltaHforLiquidWater;
				private DTSingle						heatOfVaporizationOfWater;
				[ObjectIDAttribute(272)]
				private DTEnum<Calculations.AGA5.edbCalcBase>	baseCalc;
				/// <summary>
				/// Three bytes of padding that, together with the one-byte enum, fill four bytes
				/// before splits.
				/// </summary>
				[FieldSize(1, 3)]
				private DTBytes							spare;
				[ObjectIDAttribute(274)][FieldSize(4, 5)]
				private DTSingles						splits;

				internal static int Sz = 56;

				/// <summary>
				/// Stored in kelvin, so a stored 298.15 reads as 25 °C and writing 15 stores
				/// 288.15.
				/// </summary>
				public float StandardTemperature		{ get { return standardTemperature.Value-273.15f; } set { standardTemperature.Value = value+273.15f; } }
				public float BaseTemperature			{ get { return baseTemperature.Value-273.15f; } set { baseTemperature.Value = value+273.15f; } }
				/// <summary>
				/// Passed through without conversion, unlike the two temperatures above.
				/// </summary>
				public float BasePressure				{ get { return basePressure.Value; } set { basePressure.Value = value; } }
				public float ZAirAtPbTb					{ get { return zAirAtPbTb.Value; } set { zAirAtPbTb.Value = value; } }
				public float IdealMolarVolAtPbTb		{ get { return idealMolarVolAtPbTb.Value; } set { idealMolarVolAtPbTb.Value = value; } }
				public float DeltaHforLiquidWater		{ get { return deltaHforLiquidWater.Value; } set { deltaHforLiquidWater.Value = value; } }
				public float HeatOfVaporizationOfWater	{ get { return heatOfVaporizationOfWater.Value; } set { heatOfVaporizationOfWater.Value = value; } }
				public Calculations.AGA5.edbCalcBase BaseCalc { get { return baseCalc.Value; } set { baseCalc.Value = value; } }
				public DTSingles ComponentSplits		{ get { return splits; } }

				public ParametersAGA5(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
				{
					// Defaults are 298.15 K (25 °C) standard, 288.15 K (15 °C) base, a base
					// pressure of 101.325 and the metric AGA5 basis.
					standardTemperature.Value = 273.15f+25.0f;
					baseTemperature.Value = 273.15f+25.0f-10.0f;
					basePressure.Value = 101.325f;
					baseCalc.Value = Calculations.AGA5.edbCalcBase.AGA5_Metric;
				}
				/// <summary>
				/// Any baseCalc above AGA5_Imperial is clamped to AGA5_Imperial before the shared
				/// validation runs.
				/// </summary>
				public override void Validate() { if(baseCalc.Value > Calculations.AGA5.edbCalcBase.AGA5_Imperial) baseCalc.Value = Calculations.AGA5.edbCalcBase.AGA5_Imperial; base.Validate (); }
				/// <summary>
				/// Calculations.AGA5.Finalize is given this section before its bytes are written,
				/// and version is stamped 1 on every write.
				/// </summary>
				public override void Write(Stream stream) { Calculations.AGA5.Finalize(this); version.Value = 1; base.Write(stream); }
				public override void Read(Stream stream) {
					// A version outside 0..2 is taken as not being a header, so the stream steps
					// back four bytes and those bytes are read again as the first data field. In
					// that case version keeps the out-of-range value.
					version.Read(stream);
					if(version.Value < 0 || version.Value > 2) stream.Seek(-4, SeekOrigin.Current);
					// Child 0 is the version field already consumed above, so reading starts at 1.
					for(int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}
				/// <summary>
				/// The size is fixed and does not depend on recordCount.
				/// </summary>
				public override ushort AccessSize(int recordCount) { return (ushort)ParametersAGA5.Sz; }
			}

			/// <summary>
			/// Per-stream results, one 176-byte Record for each configured stream up to
			/// MAX_STREAM_ITEMS. A full table is 10 × 176 = 1760 bytes.
			/// </summary>
			private class ProcessStreamR : DeviceSection
			{
				internal const int Sz = 1760;
				[ObjectIDAttribute(239)]
				[DeviceArray(MAX_STREAM_ITEMS, false, true, false)]
				[InheritLvlUp]
				[CrossReference(SectionCode.Setup_Streams)]
				private DTArray<Record> items;

				public ProcessStreamR(IDeviceApplication pIApp) : base(pIApp, 239, SectionCode.Results_Stream, 36, 0) { }
				/// <summary>
				/// Runs on a full refresh (null) or when the streams setup changes, and resizes
				/// items to the configured stream count. If no IProductStreams section is found,
				/// the count drops to 0. Changes to other sections leave items as they are.
				/// </summary>
				public override void XRef(IDeviceObject pIObj) {
					if(pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams) {
						var set = App[SectionCode.Setup_Streams] as IProductStreams;
						items.Count = (set == null ? 0 : set.Array.Count);
					}
				}
				/// <summary>
				/// Only the requested records are counted, so 3 streams need 3 × 176 = 528 bytes.
				/// </summary>
				public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * 176); }
				/// <summary>
				/// The layout adds up to 176 bytes: 16 component and 15 property singles (124
				/// bytes), then unnormMolePrct and 12 more singles (52 bytes).
				/// </summary>
				public class Record : DeviceObject
				{
					internal const int Sz = 176;
					/// <summary>
					/// Sixteen four-byte values, cross-referenced to the pivot table setup.
					/// </summary>
					[ObjectIDAttribute(210)][FieldSize(4, 16)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTSingles				components;
					[ObjectIDAttribute(298)]
					private DTSingle				unnormMolePrct;
					[ObjectIDAttribute(211)][FieldSize(4, 15)]
					[CrossReference(SectionCode.Setup_Properties)]
					private DTSingles				physicalProperties;
					[ObjectIDAttribute(286)]
					private DTSingle				zAtPbTb;
					[ObjectIDAttribute(287)]
					private DTSingle				idealGasRelativeDensity;
					[ObjectIDAttribute(288)]
					private DTSingle				realGasRelativeDensity;
					[ObjectIDAttribute(289)]
					private DTSingle				grossHVAtPbTb;
					[ObjectIDAttribute(290)]
					private DTSingle				netHVAtPbTb;
					[ObjectIDAttribute(291)]
					private DTSingle				wobbeNumber;
					[ObjectIDAttribute(292)]
					private DTSingle				mON1_LinearMethod;
					[ObjectIDAttribute(293)]
					private DTSingle				methaneNumberMon1;
					[ObjectIDAttribute(294)]
					private DTSingle				mON2_CARB_Method;
					[ObjectIDAttribute(295)]
					private DTSingle				methaneNumberMon2;
					[ObjectIDAttribute(296)]
					private DTSingle				gpm;
					/// <summary>
					/// Has no object ID here, unlike the 297 it carries in AppHV1's record, but its
					/// four bytes still count toward Sz.
					/// </summary>
					private DTSingle				hcdp;

					/// <summary>
					/// Uses the name of the configured stream at Ordinal. If there is none or it is
					/// empty, it falls back to localized text 327 and a 1-based number, so ordinal
					/// 2 gives "&lt;text&gt; #3".
					/// </summary>
					public override string ObjectName { get {
						var stream = App.GetStream(Ordinal);
						var name = (stream == null ? null : stream.Name);
						return string.IsNullOrEmpty(name) ? string.Format("{0} #{1}", Language.Name(327, App), Ordinal+1) : name;
					} }
					public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
					/// <summary>
					/// Lists that call ToString show the same name as ObjectName.
					/// </summary>
					public override string ToString() { return ObjectName; }
				}
			}
		}

		/// <summary>
		/// Same GUID and version range as AppV1; only the model and revision names differ.
		/// </summary>
		[Discovery(DeviceClass.ClassC, "CF1E040B-DD97-4722-97A7-2FAFB8744D5B", _minVer1, _maxVer1, "Model 131/132 Chromatograph-H", "Rev. 8.2.3-H")]
		private class AppHV1 : BaseApp
		{
			/// <summary>
			/// Same section order as AppV1, but ParametersAGA5 and ProcessStreamR here resolve to
			/// this class's nested H versions.
			/// </summary>
			public AppHV1(Discovery dInfo) {
				var a = new List<IDeviceSection>();
				a.Add(new ApplicationIO(this));
				a.Add(new AnalogIns(this));
				a.Add(new DiscreteIns(this));
				a.Add(new AnalogOuts(this));
				a.Add(new DiscreteOuts(this));
				a.Add(new Alarms(this));
				a.Add(new EventMonitors(this));
				a.Add(new SystemBasicsTCD(this));
				a.Add(new ParametersAGA5(this));
				a.Add(new Pivots(this));
				a.Add(new PhysicalProperties(this));
				a.Add(new ComponentFactoryCalInfo(this));
				a.Add(new ComponentDeviceCalInfo(this));
				a.Add(new TimedEvents(this));
				a.Add(new ProcessStreams(this));
				a.Add(new StreamLockouts(this));
				a.Add(new CalculationBlocks(this));
				a.Add(new PeriodicSamples(this));
				a.Add(new Archives(this));
				a.Add(new ModbusSlave(this));
				a.Add(new Display(this));
				a.Add(new ProcessStreamR(this));
				a.Add(new CalculationBlockR(this));
				a.Add(new PeriodicSampleR(this));
				a.Add(new CoreResults(this));
				a.Add(new AnalysisResults(this, 0));
				a.Add(new CalibrationInstResults(this));
				a.Add(new DeviceControl(this));
				_setAppAndIO(dInfo, this, a.ToArray());
				_registerDictionary(new DictionaryAnalysisEventsV1(this, 0));
			}

			/// <summary>
			/// The H variant adds the HCDP method, the HCDP pressure and a 16-entry
			/// equation-of-state table. Sz = 4 + 28 + 1 + 1 + 2 spare + 20 + 4 + 16 × 40 = 700 when
			/// each enum takes one byte.
			/// </summary>
			[InhibitEditorPage]
			private class ParametersAGA5 : DeviceSection, IParametersAGA5, IParametersHCDP
			{
				private DTInt32							version;
				[ObjectIDAttribute(269)]
				private DTSingle						standardTemperature;
				[ObjectIDAttribute(270)]
				private DTSingle						baseTemperature;
				[ObjectIDAttribute(271)]
				private DTSingle						basePressure;
				[ObjectIDAttribute(311)]
				private DTSingle						zAirAtPbTb;
				[ObjectIDAttribute(312)]
				private DTSingle						idealMolarVolAtPbTb;
				private DTSingle						deltaHforLiquidWater;
				private DTSingle						heatOfVaporizationOfWater;
				[ObjectIDAttribute(272)]
				private DTEnum<Calculations.AGA5.edbCalcBase>	baseCalc;
				[ObjectIDAttribute(285)]
				private DTEnum<Calculations.HCDP.edbMethod>		hcdpMethod;
				/// <summary>
				/// Only two spare bytes here because hcdpMethod takes one, so splits still starts
				/// at byte 36 as in AppV1's layout.
				/// </summary>
				[FieldSize(1, 2)]
				private DTBytes							spare;
				[ObjectIDAttribute(274)][FieldSize(4, 5)]
				private DTSingles						splits;
				[ObjectIDAttribute(284)]
				private DTSingle						hcdpPress;
				/// <summary>
				/// MAX_PIVOT_ITEMS EOSParameter entries of 40 bytes each, 640 bytes in all, exposed
				/// through IEquationOfState.
				/// </summary>
				[DeviceArray(typeof(EOSParameter), MAX_PIVOT_ITEMS, false, false, false)]
				private DTArray<IEquationOfState>				eosConsts;

				internal const int Sz = 700;

				public float StandardTemperature		{ get { return standardTemperature.Value-273.15f; } set { standardTemperature.Value = value+273.15f; } }
				public float BaseTemperature			{ get { return baseTemperature.Value-273.15f; } set { baseTemperature.Value = value+273.15f; } }
				public float BasePressure				{ get { return basePressure.Value; } set { basePressure.Value = value; } }
				public float ZAirAtPbTb					{ get { return zAirAtPbTb.Value; } set { zAirAtPbTb.Value = value; } }
				public float IdealMolarVolAtPbTb		{ get { return idealMolarVolAtPbTb.Value; } set { idealMolarVolAtPbTb.Value = value; } }
				public float DeltaHforLiquidWater		{ get { return deltaHforLiquidWater.Value; } set { deltaHforLiquidWater.Value = value; } }
				public float HeatOfVaporizationOfWater	{ get { return heatOfVaporizationOfWater.Value; } set { heatOfVaporizationOfWater.Value = value; } }
				public Calculations.AGA5.edbCalcBase BaseCalc { get { return baseCalc.Value; } set { baseCalc.Value = value; } }
				public DTSingles ComponentSplits		{ get { return splits; } }
				[ObjectIDAttribute(284)]
				public float HCDPPress { get { return hcdpPress.Value; } set { hcdpPress.Value = value; } }
				[ObjectIDAttribute(285)]
				public Calculations.HCDP.edbMethod HCDPMethod { get { return hcdpMethod.Value; } set { hcdpMethod.Value = value; } }
				public TDeviceArray<IEquationOfState> EOSConsts { get { return eosConsts; } }

				public ParametersAGA5(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
				{
					standardTemperature.Value = 273.15f+25.0f;
					baseTemperature.Value = 273.15f+25.0f-10.0f;
					basePressure.Value = 101.325f;
					baseCalc.Value = Calculations.AGA5.edbCalcBase.AGA5_Metric;
					// Defaults are the same as in AppV1, with Peng_Robinson as the HCDP method.
					hcdpMethod.Value = Calculations.HCDP.edbMethod.Peng_Robinson;
				}
				/// <summary>
				/// Each enum is clamped to its highest accepted value, AGA5_Imperial and
				/// Peng_Robinson, before the shared validation runs.
				/// </summary>
				public override void Validate() { if(baseCalc.Value > Calculations.AGA5.edbCalcBase.AGA5_Imperial) baseCalc.Value = Calculations.AGA5.edbCalcBase.AGA5_Imperial; if(hcdpMethod.Value > Calculations.HCDP.edbMethod.Peng_Robinson) hcdpMethod.Value = Calculations.HCDP.edbMethod.Peng_Robinson; base.Validate (); }
				public override void Write(Stream stream) { Calculations.AGA5.Finalize(this); version.Value = 1; base.Write(stream); }
				/// <summary>
				/// Same version check and rewind as AppV1. The loop then also reads hcdpPress and
				/// the EOS table that follow splits.
				/// </summary>
				public override void Read(Stream stream) {
					version.Read(stream);
					if(version.Value < 0 || version.Value > 2) stream.Seek(-4, SeekOrigin.Current);
					for(int i = 1; i < children.Length; i++)
						children[i].Read(stream);
				}
				public override ushort AccessSize(int recordCount) { return (ushort)ParametersAGA5.Sz; }
				/// <summary>
				/// Five doubles, 40 bytes, per pivot entry: critical temperature and pressure plus
				/// the A, B and K coefficients.
				/// </summary>
				private class EOSParameter : DeviceObject, IEquationOfState
				{
					internal const int Sz = 40;
					private DTDouble			criticalT;
					private DTDouble			criticalP;
					private DTDouble			a;
					private DTDouble			b;
					private DTDouble			k;

					public double CriticalT {get {return criticalT.Value;} set {criticalT.Value = value;}}
					public double CriticalP {get {return criticalP.Value;} set {criticalP.Value = value;}}
					public double A {get {return a.Value;} set {a.Value = value;}}
					public double B {get {return b.Value;} set {b.Value = value;}}
					public double K {get {return k.Value;} set {k.Value = value;}}

					public EOSParameter(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
				}
			}

			/// <summary>
			/// Same 176-byte record layout as AppV1's ProcessStreamR. MaxRecords exposes the record
			/// limit.
			/// </summary>
			private class ProcessStreamR : DeviceSection
			{
				internal const int MaxRecords = MAX_STREAM_ITEMS;
				internal const int Sz = 1760;
				[ObjectIDAttribute(239)]
				[DeviceArray(MAX_STREAM_ITEMS, false, true, false)]
				[InheritLvlUp]
				[CrossReference(SectionCode.Setup_Streams)]
				private DTArray<Record> items;

				public ProcessStreamR(IDeviceApplication pIApp) : base(pIApp, 239, SectionCode.Results_Stream, 36, 0) { }
				/// <summary>
				/// Resizes items to the configured stream count on a full refresh or a streams
				/// change, or to 0 when no IProductStreams section is found.
				/// </summary>
				public override void XRef(IDeviceObject pIObj) {
					if(pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams) {
						var set = App[SectionCode.Setup_Streams] as IProductStreams;
						items.Count = (set == null ? 0 : set.Array.Count);
					}
				}
				/// <summary>
				/// For example, 10 streams give 1760 bytes, which equals Sz.
				/// </summary>
				public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * 176); }
				public class Record : DeviceObject
				{
					internal const int Sz = 176;
					[ObjectIDAttribute(210)][FieldSize(4, 16)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTSingles				components;
					[ObjectIDAttribute(298)]
					private DTSingle				unnormMolePrct;
					[ObjectIDAttribute(211)][FieldSize(4, 15)]
					[CrossReference(SectionCode.Setup_Properties)]
					private DTSingles				physicalProperties;
					[ObjectIDAttribute(286)]
					private DTSingle				zAtPbTb;
					[ObjectIDAttribute(287)]
					private DTSingle				idealGasRelativeDensity;
					[ObjectIDAttribute(288)]
					private DTSingle				realGasRelativeDensity;
					[ObjectIDAttribute(289)]
					private DTSingle				grossHVAtPbTb;
					[ObjectIDAttribute(290)]
					private DTSingle				netHVAtPbTb;
					[ObjectIDAttribute(291)]
					private DTSingle				wobbeNumber;
					[ObjectIDAttribute(292)]
					private DTSingle				mON1_LinearMethod;
					[ObjectIDAttribute(293)]
					private DTSingle				methaneNumberMon1;
					[ObjectIDAttribute(294)]
					private DTSingle				mON2_CARB_Method;
					[ObjectIDAttribute(295)]
					private DTSingle				methaneNumberMon2;
					[ObjectIDAttribute(296)]
					private DTSingle				gpm;
					/// <summary>
					/// Carries object ID 297 here, which AppV1's record lacks.
					/// </summary>
					[ObjectIDAttribute(297)]
					private DTSingle				hcdp;

					/// <summary>
					/// Same naming rule as AppV1's record: the configured stream name, or else
					/// localized text 327 with a 1-based number.
					/// </summary>
					public override string ObjectName { get {
						var stream = App.GetStream(Ordinal);
						var name = (stream == null ? null : stream.Name);
						return string.IsNullOrEmpty(name) ? string.Format("{0} #{1}", Language.Name(327, App), Ordinal+1) : name;
					} }
					public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
					public override string ToString() { return ObjectName; }
				}
			}
		}
		#endregion
	}
}
