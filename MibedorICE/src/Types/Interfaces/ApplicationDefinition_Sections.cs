/*
 * Declares typed interfaces, with no implementation, for the device's sections and their items.
 * Most section interfaces derive from IDeviceSection and expose one TDeviceArray of item
 * interfaces, and many item properties carry an ObjectID attribute, some also a CrossReference to
 * a SectionCode. ObjectID numbers repeat across unrelated interfaces, so a number identifies a
 * property only together with its interface. Results nest in three levels: IAnalysisResults holds
 * IAnalysisResult entries, each holding IAnalysisResultItem entries, and ICoreResultsE extends
 * ICoreResults with two IAnalysisRuntime objects.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services.Translation;

namespace Mibedor.ICE.Types.Interfaces
{
	internal interface IAdvancedControls : IDeviceSection
	{
		TDeviceArray<IAdvancedControl> Array { get; }
	}

	internal interface IAdvancedControl : IDeviceObject
	{
		/// <summary>
		/// Events is an array of DeviceEvents.TrapOnly, and Timeout, like the other time values in
		/// this group of interfaces, is held as a string rather than a number.
		/// </summary>
		[ObjectID(475)]
		DeviceEvents.TrapOnly[] Events { get; set; }
		[ObjectID(476)]
		string Timeout { get; set; }
		[ObjectID(477)]
		uint Control { get; set; }
	}

	internal interface IAlarms : IDeviceSection
	{
		TDeviceArray<IAlarm> AlarmSetups { get; }
	}

	internal interface IAlarm : IDeviceObject
	{
		/// <summary>
		/// ObjectID 0 also marks IAnalogOut.Va and ICalculationModule.PrimaryKey, each an
		/// IVariableAttribute as well.
		/// </summary>
		[ObjectID(0)]
		IVariableAttribute Key { get; set; }
		[ObjectID(137)]
		string Desc { get; set; }
		[ObjectID(134)]
		edbAlarmSenseMode Mode { get; set; }
		[ObjectID(135)]
		float Setpoint { get; set; }
		[ObjectID(253)]
		float Reset { get; set; }
		[ObjectID(136)]
		float Hysteresis { get; set; }
		[ObjectID(133)]
		bool Latch { get; set; }
		/// <summary>
		/// IBurstTimer.DiscreteOutput carries the same ObjectID 138 and cross-reference but is a
		/// uint, while Ctrl is a ulong, so copying from here to there needs an explicit narrowing
		/// cast.
		/// </summary>
		[ObjectID(138), CrossReference(SectionCode.Setup_Discrete_Output)]
		ulong Ctrl { get; set; }
		[ObjectID(344)]
		string AlarmOnDelayTm { get; set; }
	}

	internal interface IBurstTimer : IDeviceObject
	{
		[ObjectID(11)]
		DeviceEvents.TrapOnly Event { get; set; }
		[ObjectID(589)]
		string OnTime { get; set; }
		[ObjectID(138), CrossReference(SectionCode.Setup_Discrete_Output)]
		uint DiscreteOutput { get; set; }
	}

	internal interface ICalibrationResult : IAnalysisResult, IDeviceObject
	{
		/// <summary>
		/// IsFinal and EventCode carry no ObjectID, while Pass does and is read-only.
		/// </summary>
		bool IsFinal { get; }
		[ObjectID(306)]
		bool Pass { get; }
		uint EventCode { get; }
	}

	internal interface ICalibrationResultItem : IAnalysisResultItem, IDeviceObject
	{
		edbCalibrationType CalibrationType { get; }
		edbCalibrationError ComponentError { get; }
		float CalStandard { get; }
		float OldValue { get; }
		float NewValue { get; }
		DTAnalysisTicks OldTicks { get; }
		DTAnalysisTicks NewTicks { get; }
	}

	internal interface ICalibrationResultItemTCD : IAnalysisResultItem, IDeviceObject
	{
		/// <summary>
		/// These four properties are settable, unlike the read-only old and new values of
		/// ICalibrationResultItem, and the two interfaces are unrelated by inheritance.
		/// </summary>
		[ObjectID(110)]
		float OldFactor { get; set; }
		[ObjectID(111)]
		float NewFactor { get; set; }
		[ObjectID(112)]
		ushort OldRT { get; set; }
		[ObjectID(113)]
		ushort NewRT { get; set; }
	}

	internal interface IAnalysisResultCalItemPD : IDeviceObject
	{
		[ObjectID(379)]
		float Gain { get; set; }
		[ObjectID(380)]
		float Offset { get; set; }
		[ObjectID(124)]
		float LowCutoff { get; set; }
	}

	/// <summary>
	/// Shares ObjectIDs 356 to 361 and their property names with IAnalysisResultItemPDHybrid, but
	/// neither derives from the other, so code typed to one does not accept the other.
	/// </summary>
	internal interface IAnalysisResultItemPD : IAnalysisResultItem, IDeviceObject
	{
		void Initialize();
		edbSensorSelection SelectedSensor { get; set; }
		edbItemsStatePD State { get; set; }
		[ObjectID(356)]
		float SensorValueAtZero { get; set; }
		[ObjectID(357)]
		ushort TicksAtZero { get; set; }
		[ObjectID(358)]
		float SensorValueAtStart { get; set; }
		[ObjectID(359)]
		ushort TicksAtStart { get; set; }
		[ObjectID(360)]
		float SensorValueAtEnd { get; set; }
		[ObjectID(361)]
		ushort TicksAtEnd { get; set; }
		/// <summary>
		/// Rra1 and Rra2 are read-only and are the members the hybrid variant lacks.
		/// </summary>
		[ObjectID(383)]
		float Rra1 { get; }
		[ObjectID(384)]
		float Rra2 { get; }
	}

	internal interface IAnalysisResultItemPDHybrid : IAnalysisResultItem, IDeviceObject
	{
		void Initialize();
		edbSensorSelection SelectedSensor { get; set; }
		edbItemsStatePD State { get; set; }
		[ObjectID(356)]
		float SensorValueAtZero { get; set; }
		[ObjectID(357)]
		ushort TicksAtZero { get; set; }
		[ObjectID(358)]
		float SensorValueAtStart { get; set; }
		[ObjectID(359)]
		ushort TicksAtStart { get; set; }
		[ObjectID(360)]
		float SensorValueAtEnd { get; set; }
		[ObjectID(361)]
		ushort TicksAtEnd { get; set; }
	}

	internal interface IAnalysisResultItemTCD : IAnalysisResultItem, IDeviceObject
	{
		edbItemsStateTCD State { get; set; }
		[ObjectID(171)]
		ushort StartTm { get; set; }
		[ObjectID(172)]
		int StartVl { get; set; }
		[ObjectID(125)]
		ushort MaxTm { get; set; }
		[ObjectID(175)]
		int RawHeight { get; set; }
		[ObjectID(173)]
		ushort StopTm { get; set; }
		[ObjectID(174)]
		int StopVl { get; set; }
		[ObjectID(176)]
		long RawArea { get; set; }
	}

	internal interface IAnalysisResult : IDeviceObject
	{
		uint Timestamp { get; }
		byte TSFrac { get; }
		DateTime StartedAt { get; }
		DateTime EndedAt { get; }
		byte CalibrationTableID { get; }
		byte StreamID { get; }
		byte TotalRuns { get; }
		byte RunIndex { get; }
		byte RunEvent { get; }
		DTAnalysisTicks TotalTicks { get; }
		/// <summary>
		/// Result-level PublishEvents and GetInfo return new collections, while the item-level
		/// PublishEvents and GetInfoAtTime take a list to add to.
		/// </summary>
		List<ITimedEvent> PublishEvents(bool filtered);
		string[] GetInfo(int minIndex, int maxIndex);

		bool IsValid { get; }
		TDeviceArray<IAnalysisResultItem> Array { get; }
		void SetStartTime(uint timestamp);
		void Initialize(IAnalysisResult iRes);
		void Initialize(ICoreResults iRes);
		/// <summary>
		/// The three Initialize overloads take their source as another result, an ICoreResults, or
		/// raw fields; the raw form takes ticks as a ushort while TotalTicks is a DTAnalysisTicks.
		/// </summary>
		void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks);
	}

	internal interface IAnalysisResultPD : IAnalysisResult, IDeviceObject
	{
		[ObjectID(387)]
		int SensorIndexOfMotorMonitor { get; set; }
		[ObjectID(376)]
		float SensorValueAtStartMotor { get; set; }
		[ObjectID(377)]
		float SensorValueAtTermMotor { get; set; }
		[ObjectID(378)]
		float SensorValueDeltaMotor { get; set; }
		TDeviceArray<IAnalysisResultCalItemPD> CalibrationItems { get; }
	}

	internal interface IAnalysisResults : IDeviceSection, IDeviceObject
	{
		ReportDocumentType ReportType { get; }
		TDeviceArray<IAnalysisResult> Array { get; }
		IAnalysisResult GenerateCompatible(IDeviceObject iObj);
	}

	internal interface IAnalysisResultItem : IDeviceObject
	{
		bool IsValid { get; }

		/// <summary>
		/// SensorClass is read-only here but settable on IAnalogIn, where it carries ObjectID 482
		/// instead of 374.
		/// </summary>
		[ObjectID(374)]
		edbSensorClass SensorClass { get; }

		[ObjectID(170)]
		int PivotID { get; set; }
		float ComponentValue { get; set; }
		float RawValue { get; set; }
		/// <summary>
		/// CalibrationTableID is int here but byte on IAnalysisResult, so copying the result's
		/// value in widens implicitly while the reverse needs a cast.
		/// </summary>
		int CalibrationTableID { get; set; }
		int CalibrationTableItemID { get; set; }

		[ObjectID(486)]
		int SensorID { get; }

		void PublishEvents(List<ITimedEvent> list, bool isFiltered);
		void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex);
		void Initialize(IMoleComponentCalItem calItem);
		string[] GetRawDataHeaders();
		string[] PublishRawData();
		float GetComponentValue(IMoleComponentCalItem calItem);
		void RemapCalInfo(IMoleComponentCalItem calItem);
	}

	internal interface IAnalysisRuntime : IDeviceObject
	{
		DTAnalysisTicks Elapsed { get; }
		DTAnalysisTicks TotalTicks { get; }
		/// <summary>
		/// PurgeTicksRemaining here and PurgeTimeRemaining on ICoreResults are both ushort but
		/// named differently, while PurgingStream, StreamID, Elapsed and TotalTicks repeat names
		/// found there.
		/// </summary>
		byte PurgingStream { get; }
		ushort PurgeTicksRemaining { get; }
		byte MachineState { get; }
		byte AnalysisID { get; }
		byte StreamID { get; }
		byte TargetRunCount { get; }
		byte CurrentRunCount { get; }
	}

	internal interface IApplicationIO : IDeviceSection, IDeviceObject
	{
		/// <summary>
		/// Channels are reached through this int indexer rather than a TDeviceArray, and
		/// ToggleIOType also takes the channel id as an int.
		/// </summary>
		IIOChannel this[int index] { get; }
		bool HasStepper { get; }
		void ToggleIOType(int ioChannelID);
	}

	internal interface IAnalogIn : IDeviceObject
	{
		[ObjectID(482)]
		edbSensorClass SensorClass { get; set; }
		[ObjectID(1)]
		string Name { get; set; }
		[ObjectID(2)]
		float InputZero { get; set; }
		[ObjectID(3)]
		float InputSpan { get; set; }
		[ObjectID(4)]
		float OutputZero { get; set; }
		[ObjectID(5)]
		float OutputSpan { get; set; }

		/// <summary>
		/// Overload choice follows the argument's static type: ConvertRaw(5) binds to the int form,
		/// but ConvertRaw(5L) binds to the float form, since long converts implicitly to float and
		/// not to int.
		/// </summary>
		float ConvertRaw(int value);
		float ConvertRaw(float value);
		int RevertEU(float value);
	}
	internal interface IAnalogOut : IDeviceObject
	{
		[ObjectID(6)]
		edbAOTrackMode Mode { get; set; }
		/// <summary>
		/// ObjectIDs 1 to 5 pair with the same Name, zero and span properties as on IAnalogIn.
		/// </summary>
		[ObjectID(1)]
		string Name { get; set; }
		[ObjectID(2)]
		float InputZero { get; set; }
		[ObjectID(3)]
		float InputSpan { get; set; }
		[ObjectID(4)]
		float OutputZero { get; set; }
		[ObjectID(5)]
		float OutputSpan { get; set; }
		[ObjectID(0)]
		IVariableAttribute Va { get; set; }
	}

	internal interface IAnalogIns : IDeviceSection
	{
		TDeviceArray<IAnalogIn> AnalogInputs { get; }
	}

	internal interface IAnalogOuts : IDeviceSection
	{
		TDeviceArray<IAnalogOut> AnalogOutputs { get; }
	}

	internal interface IArchiveRecord
	{
		int Ordinal { get; }
		uint Timestamp { get; }
		uint Conditions { get; }
		/// <summary>
		/// Items is an untyped object array, so each element must be cast before use.
		/// </summary>
		object[] Items { get; }
	}

	internal interface IBitArray
	{
		bool this[int index] { get; set; }
	}

	internal interface ICalculationModule : IDeviceObject, IDeviceMorph
	{
		/// <summary>
		/// PrimaryKey here is ObjectID 0, while ICalculationModuleC puts its PrimaryKey at 140;
		/// both carry WaitFor at 79.
		/// </summary>
		[ObjectID(0)]
		IVariableAttribute PrimaryKey { get; set; }
		[ObjectID(79)]
		DeviceEvents.TrapAndInterval WaitFor { get; set; }
	}

	internal interface ICalculationModuleC : IDeviceObject, IDeviceMorph
	{
		[ObjectID(140)]
		IVariableAttribute PrimaryKey { get; set; }
		[ObjectID(86)]
		IVariableAttribute SecondaryKey { get; set; }

		/// <summary>
		/// The four VA1 unary slots use ObjectIDs 82 to 85 and the VA2 slots 87 to 90, with
		/// SecondaryKey at 86 between them and Binary at 80.
		/// </summary>
		[ObjectID(82)]
		edbCalculatorUnaryOperator VA1Unary1 { get; set; }
		[ObjectID(83)]
		edbCalculatorUnaryOperator VA1Unary2 { get; set; }
		[ObjectID(84)]
		edbCalculatorUnaryOperator VA1Unary3 { get; set; }
		[ObjectID(85)]
		edbCalculatorUnaryOperator VA1Unary4 { get; set; }
		[ObjectID(169)]
		edbCalculatorUnaryComplex UnaryBlockType { get; set; }
		[ObjectID(80)]
		edbCalculatorBinaryOperator Binary { get; set; }
		[ObjectID(87)]
		edbCalculatorUnaryOperator VA2Unary1 { get; set; }
		[ObjectID(88)]
		edbCalculatorUnaryOperator VA2Unary2 { get; set; }
		[ObjectID(89)]
		edbCalculatorUnaryOperator VA2Unary3 { get; set; }
		[ObjectID(90)]
		edbCalculatorUnaryOperator VA2Unary4 { get; set; }
		[ObjectID(79)]
		DeviceEvents.TrapAndInterval WaitFor { get; set; }

		/// <summary>
		/// Param1 to Param5 carry no ObjectID.
		/// </summary>
		float Param1 { get; set; }
		float Param2 { get; set; }
		float Param3 { get; set; }
		float Param4 { get; set; }
		float Param5 { get; set; }
	}

	internal interface ICalculationModules : IDeviceSection
	{
		TDeviceArray<ICalculationModule> Array { get; }
	}

	internal interface ICalculationModulesC : IDeviceSection
	{
		TDeviceArray<ICalculationModuleC> Array { get; }
	}

	internal interface IColumnNaming
	{
		string GetColumnName(int index);
		void SetColumnName(int index, string str);
	}

	internal interface ICoreResults : IDeviceObject
	{
		IIOResult[] AIs { get; }
		IIOResult[] AOs { get; }
		uint Alarms { get; }
		float BoardTemp { get; }
		/// <summary>
		/// Analog and frequency inputs and outputs are IIOResult arrays, while discrete inputs,
		/// discrete outputs, alarms, events and latches are each a single uint.
		/// </summary>
		byte[] CommandCodes { get; }
		byte CurrentCalTbl { get; }
		byte CurrentStream { get; }
		byte CurrentStreamEventType { get; }
		byte CurrentStreamRunCount { get; }
		byte CurrentStreamRunTotal { get; }
		uint Dis { get; }
		uint Dos { get; }
		DTAnalysisTicks TotalTicks { get; }
		DTAnalysisTicks Elapsed { get; }
		uint Events { get; }
		IIOResult[] FIs { get; }
		IIOResult[] FOs { get; }
		/// <summary>
		/// Takes the stream id as an int while CurrentStream and PurgingStream are bytes, so a byte
		/// passes in through implicit widening.
		/// </summary>
		edbProductStreamState GetStreamState(int streamID);
		bool HaltCommanded { get; }
		bool Halted { get; }
		bool IsCalActive { get; }
		bool IsPurgingNext { get; }
		uint Latched { get; }
		ushort PurgeTimeRemaining { get; }
		byte PurgingStream { get; }
		byte State { get; }
		TDeviceArray<IStreamQueueItem> StreamQueue { get; }
		uint Timestamp { get; }
	}

	internal interface ICoreResultsE : ICoreResults, IDeviceObject
	{
		/// <summary>
		/// AnalysisStateDesc, AnalysisNameText and IsPurging each take one of these two runtimes as
		/// their argument.
		/// </summary>
		IAnalysisRuntime AnalysisRuntime1 { get; }
		IAnalysisRuntime AnalysisRuntime2 { get; }
		string AnalysisStateDesc(IAnalysisRuntime pAna);
		string AnalysisNameText(IAnalysisRuntime pAna);
		byte BypassFlags { get; }
		string BypassTmout { get; }
		byte HaltFlags { get; }
		string HaltTmout { get; }
		bool IsPurging(IAnalysisRuntime pAna);
		TDeviceArray<IMasterPollStats> PollStats { get; }
		DTArray<DTUInt16TimerSeconds> AlarmTimers { get; }
		ushort Lockouts { get; }
		DTBytes Datablob { get; }
		float TapeUsed { get; }
		float TapeRemaining { get; }
		float DaysLeft { get; }
		DTAnalysisTicks TapeAnalysisTime { get; }
		ITapeStats TapeStats1 { get; }
		ITapeStats TapeStats2 { get; }
	}
}
