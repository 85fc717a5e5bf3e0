/*
 * Declares the device model as enums and interfaces, with no behavior of its own. It covers IO
 * cards and channels, alarms, analog inputs and outputs, calculation modules, analysis and
 * calibration results, runtime status, and archive reading. Section interfaces derive from
 * IDeviceSection and hold arrays of item interfaces, for example IAlarms with IAlarm and
 * IAnalogIns with IAnalogIn. Many members carry an ObjectID number, and several interfaces reuse
 * the same number for matching members. Keep those numbers aligned when a member is added or
 * moved.
 */
namespace Mibedor.Devices
{
	/// <summary>
	/// The members have no explicit values, so they count up from zero: None is 0, Count 1,
	/// CountAll 2, Length 3. Inserting a member anywhere but the end renumbers every member after
	/// it.
	/// </summary>
	public enum CountSerializationType : int
	{
		None,
		Count,
		CountAll,
		Length,
	}
	
	
	/// <summary>
	/// Unknown is 0, so a default-initialized field or a cast of 0 reads as Unknown. ClassA through
	/// ClassF follow as 1 to 6.
	/// </summary>
	public enum DeviceClass : int
	{
		Unknown,
		ClassA,
		ClassB,
		ClassC,
		ClassD,
		ClassE,
		ClassF,
	}
	
	
	public enum DeviceContext : int
	{
		/// <summary>
		/// With implicit numbering Hybrid is 0 and O2 is 7, which makes All 8 and None 9.
		/// </summary>
		Hybrid,
		GasChromatograph,
		H2S,
		AnalogExpander,
		Moisture,
		CO2,
		H2O,
		O2,
		/// <summary>
		/// All asks for any context (a dial scale of any device), None is the context of no device;
		/// both come last so the device contexts keep their numbers.
		/// </summary>
		All,
		None,
	}
	
	
	/// <summary>
	/// Every member has an explicit, non-sequential value, so reordering or inserting members
	/// changes none of the stored numbers.
	/// </summary>
	public enum MibedorColorCodes : int
	{
		blue = 3562173,
		light_gray = 8948621,
		light_blue = 11258600,
		black = 4012341,
	}
	
	
	/// <summary>
	/// Numbering starts at 0, so each value is one less than the line count in its name: _1_Line is
	/// 0 and _3_Line is 2.
	/// </summary>
	public enum GraphicsScreenLayout : int
	{
		_1_Line,
		_2_Line,
		_3_Line,
		_4_Line,
	}
	
	
	/// <summary>
	/// Name, SensorClass, Mode and the zero and span properties redeclare members that the base
	/// interfaces also declare. In C#, a caller holding this interface type binds to these
	/// declarations, and a caller holding a base type binds to the base ones.
	/// </summary>
	public interface IAcanthaADFIOChannelCfg : IAcanthaIOChannelCfg, IIOChannel, IDeviceObject, IDiscreteIn, IDiscreteOut, IAnalogIn, IAnalogOut, IFrequencyIn, IFrequencyOut
	{
		string Name {get;set;}
		/// <summary>
		/// SensorClass is read-only here, although IAnalogIn declares a setter. At this level
		/// AssignSensorClass is the declared way to change it.
		/// </summary>
		edbSensorClass SensorClass {get;}
		edbAOTrackMode Mode {get; set;}
		float OutputZero {get;set;}
		float OutputSpan {get;set;}
		float InputZero {get;set;}
		float InputSpan {get;set;}
		edbDiscreteActiveState DiscreteActiveState {get; set;}
		/// <summary>
		/// DiscreteOutputActiveState is the only member of this interface with an ObjectID. Members
		/// such as Mode are tagged on the base interfaces instead.
		/// </summary>
		[ObjectID(9)]
		edbDiscreteOutputActiveState DiscreteOutputActiveState {get; set;}
		void Setup( edbChannelType chTyp, edbDataDirection dir );
		/// <summary>
		/// InputZeroI and InputSpanI are int counterparts of the float InputZero and InputSpan. The
		/// interface itself does not link the two pairs.
		/// </summary>
		int InputZeroI {get;set;}
		int InputSpanI {get;set;}
		void AssignSensorClass(edbSensorClass sensorClass);
	}
	
	
	public interface IAcanthaADFIODiscreteIn : IAcanthaIOChannelCfg, IIOChannel, IDeviceObject, IDiscreteIn, IFrequencyIn
	{
		/// <summary>
		/// IAcanthaADFIODiscreteIn and IAcanthaADFIODiscreteOut each declare their own Frequency
		/// flag and do not derive from each other.
		/// </summary>
		bool Frequency {get;set;}
	}
	
	
	public interface IAcanthaADFIODiscreteOut : IAcanthaIOChannelCfg, IIOChannel, IDeviceObject, IDiscreteOut, IFrequencyOut
	{
		bool Frequency {get;set;}
	}
	
	
	// Interface IAcanthaIOCard
	public interface IAcanthaIOCard : IDeviceObject
	{
		/// <summary>
		/// CardAddress is int here but byte on IAcanthaIOChannelCfg.
		/// </summary>
		int CardAddress {get;}
		[ObjectID(878)]
		edbCardType CardType {get;}
		int SubCardCount {get;}
		/// <summary>
		/// The indexer returns IAcanthaIOCard, so a card can contain further cards, counted by
		/// SubCardCount.
		/// </summary>
		IAcanthaIOCard this[int index]{get;}
		[ObjectID(881)]
		string Name {get;set;}
		string DefaultName {get;set;}
		IDeviceArray GetChannels(edbChannelType typ, edbDataDirection dir);
		void Initialize();
		void XRef();
	}
	
	
	public interface IAcanthaIOCardADFIO : IAcanthaIOCard, IDeviceObject
	{
		/// <summary>
		/// The four channels are exposed as fixed named properties rather than as an indexed
		/// collection.
		/// </summary>
		IAcanthaADFIOChannelCfg Channel1 {get;}
		IAcanthaADFIOChannelCfg Channel2 {get;}
		IAcanthaADFIOChannelCfg Channel3 {get;}
		IAcanthaADFIOChannelCfg Channel4 {get;}
	}
	
	
	public interface IAcanthaIOCardH2SModule : IAcanthaIOCard, IDeviceObject
	{
		bool Detector1Enable {get;set;}
		bool Detector2Enable {get;set;}
		/// <summary>
		/// Of the detector flags, only LowTapeIsAnalog and Detector1ForceTapeMove carry ObjectIDs.
		/// The Detector2 flags carry none.
		/// </summary>
		[ObjectID(934)]
		bool LowTapeIsAnalog {get;set;}
		[ObjectID(933)]
		bool Detector1ForceTapeMove {get;set;}
		bool Detector2ForceTapeMove {get;set;}
		IDeviceArray H2SSensors {get;}
	}
	
	
	public interface IAcanthaIOCardH2SSensor : IAcanthaIOCard, IDeviceObject
	{
		bool Enable {get;set;}
		IDeviceArray AIs {get;}
	}
	
	
	public interface IAcanthaIOCardOvenController : IAcanthaIOCard, IDeviceObject
	{
		IAcanthaIOPID PID1 {get;}
		IAcanthaIOPID PID2 {get;}
	}
	
	
	public interface IAcanthaIOCardRetrofitH2S : IAcanthaIOCard, IDeviceObject
	{
		/// <summary>
		/// The retrofit card exposes its H2S module as a separate IAcanthaIOCardH2SModule.
		/// </summary>
		IAcanthaIOCardH2SModule H2SCard {get;}
	}
	
	
	public interface IAcanthaIOCardTCDSensor : IAcanthaIOCard, IDeviceObject
	{
		/// <summary>
		/// The three mux settings use consecutive ids, 888 to 890.
		/// </summary>
		[ObjectID(888)]
		edbMuxSetting Mux0 {get;set;}
		[ObjectID(889)]
		edbMuxSetting Mux1 {get;set;}
		[ObjectID(890)]
		edbMuxSetting Mux2 {get;set;}
	}
	
	
	public interface IAcanthaIOCards : IDeviceSection, IDeviceObject
	{
		IAcanthaIOCard AddCard(edbCardType cType);
		bool RemoveCard(IAcanthaIOCard iCard);
		bool RemoveCardAt(int index);
		/// <summary>
		/// Array is typed as a mutable List, so a holder of it can change its contents without
		/// going through AddCard, RemoveCard or RemoveCardAt.
		/// </summary>
		System.Collections.Generic.List<IAcanthaIOCard> Array {get;}
		ushort AccessSize(int recordCount, byte[] map);
		bool HasSensorType(edbSensorClass sCls);
		System.Collections.Generic.List<IAcanthaIOChannelCfg> Sensors {get;}
		System.Collections.Generic.List<IAcanthaIOChannelCfg> AllChannels {get;}
	}
	
	
	// Interface IAcanthaIOChannelCfg
	public interface IAcanthaIOChannelCfg : IIOChannel, IDeviceObject
	{
		string Name {get;set;}
		edbCardType CardType {get;}
		byte CardAddress {get;}
		byte CardThreadID {get;}
		byte IOOrdinal {get;}
		edbSensorClass SensorClass {get;}
		/// <summary>
		/// ObjectID 6 on Mode matches the id of IAnalogOut.Mode.
		/// </summary>
		[ObjectID(6)]
		edbAOTrackMode Mode {get; set;}
		ushort Routing {get;}
		InternalIOType InternalType {get;}
	}
	
	
	// Interface IAcanthaIOPID
	public interface IAcanthaIOPID
	{
		/// <summary>
		/// The PID values are typed as strings rather than numbers and take consecutive ids, 96 to
		/// 100.
		/// </summary>
		[ObjectID(96)]
		string Setpoint {get; set;}
		[ObjectID(97)]
		string ProportionalGain {get; set;}
		[ObjectID(98)]
		string IntegralGain {get; set;}
		[ObjectID(99)]
		string DerivativeGain {get; set;}
		[ObjectID(100)]
		string Windup {get; set;}
	}
	
	
	// Interface IAcanthaIOResH2S
	public interface IAcanthaIOResH2S : IDeviceSection, IDeviceObject
	{
		TDeviceArray<IAcanthaIOResH2SApp> Array {get;}
	}
	
	
	// Interface IAcanthaIOResH2SApp
	public interface IAcanthaIOResH2SApp : IDeviceObject
	{
		uint MotorSteps {get;}
		float MotorSpeedPrct {get;}
		float LowTapeAnalog {get;}
		uint LowTapeDiscrete {get;}
		IAcanthaIOResH2SSensor Sensor1 {get;}
		IAcanthaIOResH2SSensor Sensor2 {get;}
		/// <summary>
		/// CfgRef links these H2S readings to the configuration-side IAcanthaIOCardH2SModule.
		/// </summary>
		IAcanthaIOCardH2SModule CfgRef {get;}
	}
	
	
	// Interface IAcanthaIOResH2SSensor
	public interface IAcanthaIOResH2SSensor : IDeviceObject
	{
		string StateText {get;}
		byte State {get;}
		float DAC16 {get;}
		float VADC {get;}
		float ILED {get;}
		float MVOnLongTapeRun {get;}
		float MVOnMotorStart {get;}
		float MVOnMotorStop {get;}
		float MVOnZero {get;}
		/// <summary>
		/// The tick values are strings, while the matching millivolt readings are floats.
		/// </summary>
		string TicksOnZero {get;}
		float MVOnStart {get;}
		string TicksOnStart {get;}
		float MVOnEnd {get;}
		string TicksOnEnd {get;}
		float DVDT {get;}
		float RRA {get;}
	}
	
	
	// Interface IAcanthaIOSerialPort
	public interface IAcanthaIOSerialPort : ISerialPort, IDeviceObject
	{
		[ObjectID(892)]
		edbPortUsage PortUsage {get;set;}
		[ObjectID(893)]
		byte PttOnTime {get;set;}
		[ObjectID(894)]
		byte PttOffTime {get;set;}
	}
	
	
	// Interface IAcanthaIOSerialPorts
	public interface IAcanthaIOSerialPorts : ISerialPorts, IDeviceSection, IDeviceObject
	{
		bool HasModem {get;set;}
		bool HasCellModem {get;set;}
		bool HasWireless {get;set;}
		uint SP336Mode {get;set;}
		byte PlugID {get;set;}
		byte NetworkSlaveAddress {get;set;}
		edbPortUsage NetworkSlaveUseage {get;set;}
	}
	
	
	// Interface IAdvancedControl
	public interface IAdvancedControl : IDeviceObject
	{
		/// <summary>
		/// Events is an array of TrapOnly, whereas IBurstTimer holds a single TrapOnly.
		/// </summary>
		[ObjectID(475)]
		DeviceEvents.TrapOnly[] Events {get;set;}
		[ObjectID(476)]
		string Timeout {get;set;}
		[ObjectID(477)]
		uint Control {get;set;}
	}
	
	
	// Interface IAdvancedControls
	public interface IAdvancedControls : IDeviceSection, IDeviceObject
	{
		TDeviceArray<IAdvancedControl> Array {get;}
	}
	
	
	// Interface IAlarm
	public interface IAlarm : IDeviceObject
	{
		/// <summary>
		/// ObjectID 0 also marks IAnalogOut.IVa and ICalculationModule.PrimaryKey.
		/// </summary>
		[ObjectID(0)]
		IVariableAttribute IVa {get; set;}
		[ObjectID(137)]
		string Desc {get; set;}
		[ObjectID(134)]
		edbAlarmSenseMode Mode {get; set;}
		[ObjectID(135)]
		float Setpoint {get; set;}
		[ObjectID(253)]
		float Reset {get; set;}
		[ObjectID(136)]
		float Hysteresis {get; set;}
		[ObjectID(133)]
		bool Latch {get; set;}
		/// <summary>
		/// ObjectID 138 and the same CrossReference also appear on IBurstTimer.DiscreteOutput. That
		/// member is a uint, but Ctrl here is a ulong.
		/// </summary>
		[ObjectID(138)]
		[CrossReference(SectionCode.Setup_Discrete_Output)]
		ulong Ctrl {get; set;}
		[ObjectID(344)]
		string AlarmOnDelayTm {get; set;}
	}
	
	
	// Interface IAlarmResultX
	public interface IAlarmResultX : IDeviceObject
	{
		bool State {get;}
		bool Pending {get;}
		bool Latched {get;}
		uint Timeout {get;}
	}
	
	
	// Interface IAlarms
	public interface IAlarms : IDeviceSection, IDeviceObject
	{
		[ObjectID(225)]
		TDeviceArray<IAlarm> AlarmSetups {get;}
	}
	
	
	// Interface IAnalogIn
	public interface IAnalogIn : IDeviceObject
	{
		/// <summary>
		/// IAnalogIn and IAnalogOut share ids 1 to 5 for Name and the four zero and span values.
		/// </summary>
		[ObjectID(482)]
		edbSensorClass SensorClass {get; set;}
		[ObjectID(1)]
		string Name {get; set;}
		[ObjectID(2)]
		float InputZero {get; set;}
		[ObjectID(3)]
		float InputSpan {get; set;}
		[ObjectID(4)]
		float OutputZero {get; set;}
		[ObjectID(5)]
		float OutputSpan {get; set;}
		/// <summary>
		/// ConvertRaw accepts an int or a float and returns a float. RevertEU goes the other way in
		/// type, taking a float and returning an int.
		/// </summary>
		float ConvertRaw(int value);
		float ConvertRaw(float value);
		int RevertEU(float value);
	}
	
	
	// Interface IAnalogIns
	public interface IAnalogIns : IDeviceSection, IDeviceObject
	{
		[ObjectID(216)]
		TDeviceArray<IAnalogIn> AnalogInputs {get;}
	}
	
	
	// Interface IAnalogOut
	public interface IAnalogOut : IDeviceObject
	{
		[ObjectID(6)]
		edbAOTrackMode Mode {get; set;}
		[ObjectID(1)]
		string Name {get; set;}
		[ObjectID(2)]
		float InputZero {get; set;}
		[ObjectID(3)]
		float InputSpan {get; set;}
		[ObjectID(4)]
		float OutputZero {get; set;}
		[ObjectID(5)]
		float OutputSpan {get; set;}
		[ObjectID(0)]
		IVariableAttribute IVa {get; set;}
	}
	
	
	// Interface IAnalogOuts
	public interface IAnalogOuts : IDeviceSection, IDeviceObject
	{
		[ObjectID(217)]
		TDeviceArray<IAnalogOut> AnalogOutputs {get;}
	}
	
	
	// Interface IAnalysisResult
	public interface IAnalysisResult : IDeviceObject
	{
		/// <summary>
		/// Timestamp is a uint with a separate byte fraction, TSFrac. SetStartTime and the third
		/// Initialize overload take a uint in the same form.
		/// </summary>
		uint Timestamp {get;}
		byte TSFrac {get;}
		System.DateTime StartedAt {get;}
		System.DateTime EndedAt {get;}
		byte CalibrationTableID {get;}
		byte StreamID {get;}
		byte TotalRuns {get;}
		byte RunIndex {get;}
		byte RunEvent {get;}
		uint CycleSeconds {get;}
		/// <summary>
		/// The result-level PublishEvents and GetInfo return their output. The item-level versions
		/// on IAnalysisResultItem instead take a caller's list and return void.
		/// </summary>
		System.Collections.Generic.List<ITimedEvent> PublishEvents();
		string[] GetInfo(int minIndex, int maxIndex);
		bool IsValid {get;}
		TDeviceArray<IAnalysisResultItem> Array {get;}
		void SetStartTime(uint timestamp);
		void Initialize(IAnalysisResult iRes);
		void Initialize(ICoreResults iRes);
		/// <summary>
		/// Besides the uint start and the trailing tick count, the byte parameters line up with
		/// CalibrationTableID, StreamID, TotalRuns and RunIndex.
		/// </summary>
		void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks);
	}
	
	
	// Interface IAnalysisResultCalItemPD
	public interface IAnalysisResultCalItemPD : IDeviceObject
	{
		[ObjectID(379)]
		float Gain {get;set;}
		[ObjectID(380)]
		float Offset {get;set;}
		[ObjectID(124)]
		float LowCutoff {get;set;}
	}
	
	
	// Interface IAnalysisResultItem
	public interface IAnalysisResultItem : IDeviceObject
	{
		bool IsValid {get;}
		[ObjectID(374)]
		edbSensorClass SensorClass {get;}
		/// <summary>
		/// PivotID takes id 170, next to the TCD peak fields, which use 171 to 176.
		/// </summary>
		[ObjectID(170)]
		int PivotID {get; set;}
		int CalibrationTableID {get; set;}
		int CalibrationTableItemID {get; set;}
		[ObjectID(536)]
		int SensorID {get;}
		void PublishEvents(System.Collections.Generic.List<ITimedEvent> list);
		void GetInfoAtTime(System.Collections.Generic.List<string> list, int minTimeIndex, int maxTimeIndex);
		string[] GetRawDataHeaders();
		string[] PublishRawData();
		float GetComponentValue(IMoleComponentCalItem calItem);
	}
	
	
	// Interface IAnalysisResultItemPD
	public interface IAnalysisResultItemPD : IAnalysisResultItem, IDeviceObject
	{
		void Initialize();
		edbSensorSelection SelectedSensor {get; set;}
		edbItemsStatePD State {get; set;}
		[ObjectID(356)]
		float SensorValueAtZero {get; set;}
		[ObjectID(357)]
		ushort TicksAtZero {get; set;}
		[ObjectID(358)]
		float SensorValueAtStart {get; set;}
		[ObjectID(359)]
		ushort TicksAtStart {get; set;}
		[ObjectID(360)]
		float SensorValueAtEnd {get; set;}
		[ObjectID(361)]
		ushort TicksAtEnd {get; set;}
		/// <summary>
		/// Rra1 and Rra2 exist only on the PD item. The Hybrid variant shares ids 356 to 361 but
		/// omits these two.
		/// </summary>
		[ObjectID(383)]
		float Rra1 {get;}
		[ObjectID(384)]
		float Rra2 {get;}
	}
	
	
	/// <summary>
	/// IAnalysisResultItemPDHybrid repeats the PD members with the same ids instead of inheriting
	/// IAnalysisResultItemPD. A hybrid item is therefore not an IAnalysisResultItemPD by type.
	/// </summary>
	public interface IAnalysisResultItemPDHybrid : IAnalysisResultItem, IDeviceObject
	{
		void Initialize();
		edbSensorSelection SelectedSensor {get; set;}
		edbItemsStatePD State {get; set;}
		[ObjectID(356)]
		float SensorValueAtZero {get; set;}
		[ObjectID(357)]
		ushort TicksAtZero {get; set;}
		[ObjectID(358)]
		float SensorValueAtStart {get; set;}
		[ObjectID(359)]
		ushort TicksAtStart {get; set;}
		[ObjectID(360)]
		float SensorValueAtEnd {get; set;}
		[ObjectID(361)]
		ushort TicksAtEnd {get; set;}
	}
	
	
	// Interface IAnalysisResultItemTCD
	public interface IAnalysisResultItemTCD : IAnalysisResultItem, IDeviceObject
	{
		edbItemsStateTCD State {get;set;}
		[ObjectID(171)]
		ushort StartTm {get;set;}
		[ObjectID(172)]
		int StartVl {get;set;}
		[ObjectID(125)]
		ushort MaxTm {get;set;}
		[ObjectID(175)]
		string RawHeight {get;set;}
		[ObjectID(173)]
		ushort StopTm {get;set;}
		[ObjectID(174)]
		int StopVl {get;set;}
		[ObjectID(176)]
		long RawArea {get;set;}
		int BitHeight {get;set;}
		/// <summary>
		/// GetRawValue returns a long, the same type as RawArea, selected by an analytical method
		/// and a baseline removal method.
		/// </summary>
		long GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal);
	}
	
	
	// Interface IAnalysisResultPD
	public interface IAnalysisResultPD : IAnalysisResult, IDeviceObject
	{
		[ObjectID(387)]
		int SensorIndexOfMotorMonitor {get;set;}
		[ObjectID(376)]
		float SensorValueAtStartMotor {get;set;}
		[ObjectID(377)]
		float SensorValueAtTermMotor {get;set;}
		[ObjectID(378)]
		float SensorValueDeltaMotor {get;set;}
		TDeviceArray<IAnalysisResultCalItemPD> CalibrationItems {get;}
	}
	
	
	// Interface IAnalysisResults
	public interface IAnalysisResults : IDeviceSection, IDeviceObject
	{
		ReportDocumentType ReportType {get;}
		TDeviceArray<IAnalysisResult> Array {get;}
		IAnalysisResult GenerateCompatible(IDeviceObject iObj);
	}
	
	
	// Interface IAnalysisRuntime
	public interface IAnalysisRuntime : IDeviceObject
	{
		/// <summary>
		/// IAnalysisRuntime counts time in DTAnalysisTicks15, while IAnalysisRuntimeX uses
		/// DTAnalysisTicks1000.
		/// </summary>
		DTAnalysisTicks15 Elapsed {get;}
		DTAnalysisTicks15 Cycle {get;}
		byte PurgingStream {get;}
		ushort PurgeTicksRemaining {get;}
		byte MachineState {get;}
		byte AnalysisID {get;}
		byte StreamID {get;}
		byte TargetRunCount {get;}
		byte CurrentRunCount {get;}
		bool Halted {get;}
		edbProductStreamType Mode {get;}
	}
	
	
	// Interface IAnalysisRuntimeX
	public interface IAnalysisRuntimeX : IDeviceObject
	{
		/// <summary>
		/// Beyond IAnalysisRuntime, this interface adds a text state, the purging analysis id, the
		/// event table id and HaltPending. It also renames PurgingStream to PurgingStreamID.
		/// </summary>
		string AnalysisState {get;}
		DTAnalysisTicks1000 Elapsed {get;}
		DTAnalysisTicks1000 Cycle {get;}
		byte PurgingAnalysisID {get;}
		DTAnalysisTicks1000 PurgeTicksRemaining {get;}
		byte MachineState {get;}
		byte AnalysisID {get;}
		byte PurgingStreamID {get;}
		byte EventTableID {get;}
		byte TargetRunCount {get;}
		byte CurrentRunCount {get;}
		bool HaltPending {get;}
		bool Halted {get;}
		edbProductStreamType Mode {get;}
	}
	
	
	public interface IApplicationIO : IDeviceSection, IDeviceObject
	{
		/// <summary>
		/// The indexer returns IIOChannel. ToggleIOType addresses a channel by an int id.
		/// </summary>
		IIOChannel this[int index]{get;}
		bool HasStepper {get;}
		void ToggleIOType(int ioChannelID);
	}
	
	
	public interface IArchiveReader
	{
		void Abort();
		int RecordItemCount {get;}
		bool IsComplete {get;}
		int Length {get;}
		IArchiveRecord this[int index]{get;}
		void ResetIndex();
		bool HasUnreadRecords {get;}
		IArchiveRecord Next();
		/// <summary>
		/// Add takes the same three values that IArchiveRecord exposes: a timestamp, a conditions
		/// word and an object array of items.
		/// </summary>
		int Add(uint ts, uint cond, object[] items);
		void Launch();
	}
	
	
	public interface IArchiveRecord
	{
		int Ordinal {get;}
		uint Timestamp {get;}
		uint Conditions {get;}
		object[] Items {get;}
	}
	
	
	public interface IBitArray
	{
		bool this[int index]{get;set;}
	}
	
	
	// Interface IBurstTimer
	public interface IBurstTimer : IDeviceObject
	{
		[ObjectID(11)]
		DeviceEvents.TrapOnly Event {get;set;}
		[ObjectID(589)]
		string OnTime {get;set;}
		[ObjectID(138)]
		[CrossReference(SectionCode.Setup_Discrete_Output)]
		uint DiscreteOutput {get;set;}
	}
	
	
	// Interface ICalculationModule
	public interface ICalculationModule : IDeviceObject, IDeviceMorph
	{
		[ObjectID(0)]
		IVariableAttribute PrimaryKey {get; set;}
		[ObjectID(79)]
		DeviceEvents.TrapAndInterval WaitFor {get;set;}
	}
	
	
	// Interface ICalculationModuleC
	public interface ICalculationModuleC : IDeviceObject, IDeviceMorph
	{
		[ObjectID(140)]
		IVariableAttribute PrimaryIVa {get; set;}
		[ObjectID(86)]
		IVariableAttribute SecondaryIVa {get; set;}
		[ObjectID(82)]
		edbCalculatorUnaryOperator VA1Unary1 {get; set;}
		[ObjectID(83)]
		edbCalculatorUnaryOperator VA1Unary2 {get; set;}
		[ObjectID(84)]
		edbCalculatorUnaryOperator VA1Unary3 {get; set;}
		[ObjectID(85)]
		edbCalculatorUnaryOperator VA1Unary4 {get; set;}
		[ObjectID(169)]
		edbCalculatorUnaryComplex UnaryBlockType {get; set;}
		[ObjectID(80)]
		edbCalculatorBinaryOperator Binary {get; set;}
		[ObjectID(87)]
		edbCalculatorUnaryOperator VA2Unary1 {get; set;}
		[ObjectID(88)]
		edbCalculatorUnaryOperator VA2Unary2 {get; set;}
		[ObjectID(89)]
		edbCalculatorUnaryOperator VA2Unary3 {get; set;}
		[ObjectID(90)]
		edbCalculatorUnaryOperator VA2Unary4 {get; set;}
		[ObjectID(79)]
		DeviceEvents.TrapAndInterval WaitFor {get;set;}
		float Param1 {get;set;}
		float Param2 {get;set;}
		float Param3 {get;set;}
		float Param4 {get;set;}
		float Param5 {get;set;}
	}
	
	
	public interface ICalculationModules : IDeviceSection, IDeviceObject
	{
		[ObjectID(228)]
		TDeviceArray<ICalculationModule> Array {get;}
	}
	
	
	public interface ICalculationModulesC : IDeviceSection, IDeviceObject
	{
		/// <summary>
		/// ICalculationModules and ICalculationModulesC both tag their arrays with ObjectID 228,
		/// and their WaitFor members share id 79.
		/// </summary>
		[ObjectID(228)]
		TDeviceArray<ICalculationModuleC> Array {get;}
	}
	
	
	// Interface ICalibrationResult
	public interface ICalibrationResult : IAnalysisResult, IDeviceObject
	{
		/// <summary>
		/// IsFinal and Pass are read-only. GenerateResult builds the result from an array of
		/// calibration table change records.
		/// </summary>
		bool IsFinal {get;}
		[ObjectID(306)]
		bool Pass {get;}
		uint EventCode {get;}
		void GenerateResult(CalTableItemChangeRecord[] items);
	}
	
	
	// Interface ICalibrationResultItem
	public interface ICalibrationResultItem : IAnalysisResultItem, IDeviceObject
	{
		edbCalibrationType CalibrationType {get;}
		edbCalibrationError ComponentError {get;}
		float CalStandard {get;}
		/// <summary>
		/// Each calibration item pairs an old and a new value, as doubles, with old and new ticks,
		/// as DTAnalysisTicks15.
		/// </summary>
		double OldValue {get;}
		double NewValue {get;}
		DTAnalysisTicks15 OldTicks {get;}
		DTAnalysisTicks15 NewTicks {get;}
	}
	
	
	// Interface ICalibrationResultItemTCD
	public interface ICalibrationResultItemTCD : IAnalysisResultItem, IDeviceObject
	{
		/// <summary>
		/// The TCD calibration item pairs old and new factor and RT under consecutive ids, 110 to
		/// 113.
		/// </summary>
		[ObjectID(110)]
		float OldFactor {get; set;}
		[ObjectID(111)]
		float NewFactor {get; set;}
		[ObjectID(112)]
		ushort OldRT {get; set;}
		[ObjectID(113)]
		ushort NewRT {get; set;}
	}
	
	
	// Interface IColumnNaming
	public interface IColumnNaming
	{
		/// <summary>
		/// Column names are read and written by an int index.
		/// </summary>
		string GetColumnName(int index);
		void SetColumnName(int index, string str);
	}
}
