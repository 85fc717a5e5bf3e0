/*
 * Declares the internal contracts for the device model's configuration and result objects. Most
 * interfaces derive from IDeviceObject for single objects or from IDeviceSection for groups, and a
 * section usually exposes its members through a TDeviceArray, DTArray or List property typed to
 * the matching object interface. Many properties carry numeric ObjectID attributes, and the same
 * number recurs across unrelated interfaces, such as 1 for Name, 185 for WaitFor and 224 for
 * display arrays. A few members go beyond plain data: raw-value conversion on frequency channels,
 * register blob parsing, gate and diagram management, and calibration table lookup by sensor class
 * or analysis ID.
 */
namespace Mibedor.ICE.Types.Interfaces
{
    using System;
    using Mibedor.ICE.Types.Classes;
    using Mibedor.ICE.Types.Classes.DeviceEvents;
    using System.Collections.Generic;
    using System.Drawing;
    using Mibedor.ICE.Calculations.AGA5;
    using Mibedor.ICE.Calculations.HCDP;
    using Mibedor.ICE.Calculations;
    using Mibedor.ICE.Types.Descriptors;
    using Mibedor.ICE.Types.Classes.AnalysisResults;
    using Mibedor.ICE.Services.Units;
    #region ICoreResults
    /// <summary>
    /// Extends ICoreResults with per-item results, bypass and halt timeouts and flags, alarm timers
    /// and tape figures. Every member is get-only, so callers can read these values but can't set
    /// them through this interface.
    /// </summary>
    internal interface ICoreResultsPD : ICoreResults
    {
        IAnalysisResultItemPD[] Items { get; }
        UInt16 BypassTmout { get; }
        UInt16 HaltTmout { get; }
        UInt32 BypassFlags { get; }
        UInt32 HaltFlags { get; }
        DTArray<DTUInt16TimerSeconds> AlarmTimers { get; }
        /// <summary>
        /// Only the four tape values carry ObjectIDs; the items, timeouts, flags and alarm timers
        /// above are untagged.
        /// </summary>
        [ObjectID(382)]
        Single LongTapeRunZero { get; }
        [ObjectID(339)]
        Single TapeUsed { get; }
        [ObjectID(340)]
        Single TapeRemaining { get; }
        [ObjectID(341)]
        Single EstDaysRemaining { get; }
    }
    /// <summary>
    /// ICoreResultsPD_9_8 and ICoreResultsPD_UF form a chain where each adds get-only members to
    /// the one before. An object that implements the _UF contract therefore also supplies every PD
    /// and _9_8 member.
    /// </summary>
    internal interface ICoreResultsPD_9_8 : ICoreResultsPD
    {
        UInt16 ConsecutiveFails { get; }
        String AI1Code { get; }
        String AI2Code { get; }
    }
    internal interface ICoreResultsPD_UF : ICoreResultsPD_9_8
    {
        DTArray<DTUInt16TimerSeconds> BurstTimerTicks { get; }
        /// <summary>
        /// Pump-off entries are IResultPumpOff objects, each exposing both MaxTime and Ticks, while
        /// burst entries are plain timer values.
        /// </summary>
        DTArray<IResultPumpOff> PumpOffTimerTicks { get; }
    }
    #endregion ICoreResults

    /// <summary>
    /// Three levels nest here: IFractionalDistributions holds groups, each group holds records, and
    /// each record pairs a variable attribute with a global component ID. All three types and both
    /// array properties are tagged with ObjectIDs.
    /// </summary>
    [ObjectID(595)]
    internal interface IFractionalDistributionRecord : IDeviceObject
    {
        [ObjectID(596)]
        IVariableAttribute Va { get; set; }
        [ObjectID(386)]
        edbGlobalComponentID ComponentID { get; set; }
    }
    [ObjectID(599)]
    internal interface IFractionalDistributionGroup : IDeviceObject
    {
        [ObjectID(603)]
        DTArray<IFractionalDistributionRecord> Array { get; }
    }
    [ObjectID(604)]
    internal interface IFractionalDistributions : IDeviceSection
    {
        [ObjectID(605)]
        DTArray<IFractionalDistributionGroup> Array { get; }
    }
    /// <summary>
    /// IDiscreteIn and IDiscreteOut both use ObjectIDs 1 and 9 for Name and State, but State has a
    /// different type on each: edbDiscreteActiveState for inputs and edbDiscreteOutputActiveState
    /// for outputs.
    /// </summary>
    internal interface IDiscreteIn : IDeviceObject
    {
        [ObjectID(1)]
        string Name { get; set; }
        [ObjectID(9)]
        edbDiscreteActiveState State { get; set; }
        [ObjectID(10)]
        edbInputDiscreteAction Mode { get; set; }
    }
    internal interface IDiscreteIns : IDeviceSection
    {
        /// <summary>
        /// Unlike IDisplayItems.Array, the discrete input and output arrays carry no ObjectID.
        /// </summary>
        TDeviceArray<IDiscreteIn> DiscreteInputs { get; }
    }
    internal interface IDiscreteOut : IDeviceObject
    {
        [ObjectID(1)]
        string Name { get; set; }
        [ObjectID(9)]
        edbDiscreteOutputActiveState State { get; set; }
    }
    internal interface IDiscreteOuts : IDeviceSection
    {
        TDeviceArray<IDiscreteOut> DiscreteOutputs { get; }
    }
    /// <summary>
    /// IGraphicDisplayItem extends this item with Units and Decimals. IGraphicDisplay types its
    /// Diagnostic slot as this base item, but its Array holds the extended type.
    /// </summary>
    internal interface IDisplayItem : IDeviceObject
    {
        [ObjectID(43)]
        string Caption { get; set; }
        [ObjectID(44)]
        IVariableAttribute Key { get; set; }
    }
    internal interface IDisplayItems : IDeviceSection
    {
        /// <summary>
        /// Shares ObjectID 224 with IGraphicDisplay.Array; the two differ only in element type,
        /// IDisplayItem here and IGraphicDisplayItem there.
        /// </summary>
        [ObjectID(224)]
        TDeviceArray<IDisplayItem> Array { get; }
    }
    /// <summary>
    /// Holds CriticalT, CriticalP, A, B and K as Double values, none tagged with an ObjectID.
    /// IMoleComponentAGA5 and IMoleComponentDictionaryItem inherit these members, and
    /// IParametersHCDP keeps its own array of such objects.
    /// </summary>
    internal interface IEquationOfState : IDeviceObject
    {
        Double CriticalT { get; set; }
        Double CriticalP { get; set; }
        Double A { get; set; }
        Double B { get; set; }
        Double K { get; set; }
    }
    internal interface IFrequencyIn : IDeviceObject
    {
        [ObjectID(482)]
        edbSensorClass SensorClass { get; set; }
        [ObjectID(1)]
        string Name { get; set; }
        [ObjectID(2)]
        Single InputZero { get; set; }
        [ObjectID(3)]
        Single InputSpan { get; set; }
        [ObjectID(4)]
        Single OutputZero { get; set; }
        [ObjectID(5)]
        Single OutputSpan { get; set; }
        /// <summary>
        /// ConvertRaw accepts either an int or a Single, and RevertEU goes the other way, from a
        /// Single back to an int. The four zero and span properties above are the scaling settings
        /// that sit beside these methods.
        /// </summary>
        Single ConvertRaw(int value);
        Single ConvertRaw(Single value);
        int RevertEU(Single value);
    }
    internal interface IFrequencyIns : IDeviceSection
    {
        TDeviceArray<IFrequencyIn> FrequencyInputs { get; }
    }
    /// <summary>
    /// Beyond the input's scaling fields, an output adds a tracking Mode, a variable attribute
    /// under ObjectID 0 and a PWMFrequency.
    /// </summary>
    internal interface IFrequencyOut : IDeviceObject
    {
        [ObjectID(6)]
        edbAOTrackMode Mode { get; set; }
        [ObjectID(1)]
        string Name { get; set; }
        [ObjectID(2)]
        Single InputZero { get; set; }
        [ObjectID(3)]
        Single InputSpan { get; set; }
        [ObjectID(4)]
        Single OutputZero { get; set; }
        [ObjectID(5)]
        Single OutputSpan { get; set; }
        [ObjectID(0)]
        IVariableAttribute Va { get; set; }
        [ObjectID(557)]
        Single PWMFrequency { get; set; }
        /// <summary>
        /// Takes targetFrequency and hands back PRS0, PRS1 and Period through out parameters. C#
        /// requires an implementation to assign all three before it returns normally, so callers
        /// need no initial values for them.
        /// </summary>
        Single CalculateParameters(out byte PRS0,out byte PRS1,out UInt16 Period,Single targetFrequency);
    }
    internal interface IFrequencyOuts : IDeviceSection
    {
        TDeviceArray<IFrequencyOut> FrequencyOutputs { get; }
    }
    // basic display object
    internal interface IGraphicDisplay : IDeviceSection, IDeviceObject
    {
        /// <summary>
        /// Derives from both IDeviceSection and IDeviceObject, so one instance can be passed
        /// wherever either base is expected.
        /// </summary>
        [ObjectID(347)]
        UInt16 BackliteTimeout { get; set; }
        [ObjectID(351)]
        UInt16 MenuTimeout { get; set; }
        [ObjectID(348)]
        GraphicsScreenLayout Layout { get; set; }
        [ObjectID(352)]
        bool UseRemoteConnection { get; set; }
        [ObjectID(434)]
        edbButtonFunction TopButton { get; set; }
        [ObjectID(349)]
        DTBytes LEDTimers { get; set; }
        [ObjectID(350)]
        IDisplayItem Diagnostic { get; set; }
        [ObjectID(224)]
        TDeviceArray<IGraphicDisplayItem> Array { get; }
        /// <summary>
        /// SecurityCode is the only member of this interface without an ObjectID.
        /// </summary>
        byte SecurityCode { get; set; }
    }
    // extended display object
    internal interface IGraphicDisplayItem : IDisplayItem
    {
        /// <summary>
        /// Adds formatting data to the inherited Caption and Key. Decimals is a plain int, and the
        /// contract sets no range on it.
        /// </summary>
        [ObjectID(345)]
        string Units { get; set; }
        [ObjectID(346)]
        int Decimals { get; set; }
    }
    internal interface IHybridAnalyses : IDeviceSection
    {
        /// <summary>
        /// The section array carries no ObjectID, while the element type IHybridAnalysis is tagged
        /// 504.
        /// </summary>
        TDeviceArray<IHybridAnalysis> Array { get; }
    }
    /// <summary>
    /// Lock and unlock conditions come as parallel triples of value, evaluation and setpoint, using
    /// ObjectIDs 428 to 433, which ILockout also uses. The numbers map to different roles, though:
    /// 429 is LockEval here but LockoutSetpoint there. Here both setpoints are variable attributes,
    /// where ILockout holds Single constants.
    /// </summary>
    [ObjectID(504)]
    internal interface IHybridAnalysis : IDeviceObject
    {
        [ObjectID(549)]
        string Name { get; set; }
        [ObjectID(428)]
        IVariableAttribute LockValue { get; set; }
        [ObjectID(429)]
        edbSetpointEvaluation LockEval { get; set; }
        [ObjectID(431)]
        IVariableAttribute LockSetpoint { get; set; }
        [ObjectID(432)]
        IVariableAttribute UnlockValue { get; set; }
        [ObjectID(430)]
        edbSetpointEvaluation UnlockEval { get; set; }
        [ObjectID(433)]
        IVariableAttribute UnlockSetpoint { get; set; }
        [ObjectID(185)]
        TrapAndRuncount[] WaitFor { get; set; }
        /// <summary>
        /// ObjectID 550 also tags IHybridCalTableIndex.TableIndex, the element type of this array.
        /// </summary>
        [ObjectID(550)]
        TDeviceArray<IHybridCalTableIndex> CalibrationTableItems { get; }
        [ObjectID(232)]
        byte EventTableIndex { get; set; }
        [ObjectID(189)]
        byte TargetStream { get; set; }
        /// <summary>
        /// ForceAbort has no ObjectID.
        /// </summary>
        bool ForceAbort { get; set; }
        [ObjectID(505)]
        edbAnalysisChannel Channel { get; set; }
        /// <summary>
        /// The same IDs 182 and 183 tag CtrlSweep and CtrlTelem on IProductStream, which also carry
        /// a CrossReference to the discrete output setup; no CrossReference is given here.
        /// </summary>
        [ObjectID(182)]
        UInt64 PurgeOutputs { get; set; }
        [ObjectID(183)]
        UInt64 TelemOutputs { get; set; }
        /// <summary>
        /// The analysis time is settable as a string under ObjectID 193, with a get-only UInt16
        /// AnalysisTimeValue beside it. IMoleComponentCalTable pairs the same string ID with a
        /// settable UInt16 AnalysisTicks.
        /// </summary>
        [ObjectID(193)]
        string AnalysisTime { get; set; }
        UInt16 AnalysisTimeValue { get; }
    }
    internal interface IHybridCalTableIndex : IDeviceObject
    {
        [ObjectID(550)]
        byte TableIndex { get; set; }
        [ObjectID(127)]
        byte SplitMapIndex { get; set; }
        /// <summary>
        /// PivotIndex is untagged and is an int, while the two tagged indices are bytes.
        /// </summary>
        int PivotIndex { get; set; }
    }
    /// <summary>
    /// The new modifier makes the indexer and Length hide any same-named members that reach this
    /// interface through its bases. A caller holding only a base-typed reference binds to the
    /// inherited members instead.
    /// </summary>
    internal interface IHybridMoleComponentCalTable : IMoleComponentCalTable
    {
        new IMoleComponentCalItem this[int index] { get; }
        new int Length { get; }
        edbSensorClass SensorClass { get; }
        void AddFromStream(System.IO.Stream stream);
    }
    /// <summary>
    /// Acts both as the collection of tables and as a single table. GetTable selects one table by
    /// sensor class or by analysis ID, GetAbsItem takes an ordinal and is redeclared with new, and
    /// GetItems returns an array of items for a pivot table ID.
    /// </summary>
    internal interface IHybridMoleComponentCalTables : IMoleComponentCalTables, IMoleComponentCalTable
    {
        IHybridMoleComponentCalTable GetTable(edbSensorClass sCls);
        IHybridMoleComponentCalTable GetTable(int analysisID);
        new IMoleComponentCalItem GetAbsItem(int ordinal);
        IMoleComponentCalItem[] GetItems(byte pivotTableID);
    }
    internal interface IHybridProductStream : IProductStream
    {
        /// <summary>
        /// Adds two untagged-by-type 32-bit flag words to IProductStream under ObjectIDs 210 and
        /// 548; the interface defines no individual bits.
        /// </summary>
        [ObjectID(210)]
        UInt32 ComponentFlags { get; set; }
        [ObjectID(548)]
        UInt32 CalculationFlags { get; set; }
    }
    /// <summary>
    /// Not itself an IDeviceObject, but it exposes one through Handler together with the channel's
    /// type, direction and source.
    /// </summary>
    internal interface IIOChannel
    {
        edbDataClassifier IOType { get; }
        edbDataDirection Direction { get; }
        edbDataSource Source { get; }
        IDeviceObject Handler { get; }
    }
    internal interface IIOResult : IDeviceObject
    {
        Single InputValue { get; }
        Single OutputValue { get; }
    }
    /// <summary>
    /// A minimal read-only list made of an int indexer and Length. The interface fixes no valid
    /// index range, so bounds are left to each implementation.
    /// </summary>
    internal interface IListBasic<T>
    {
        T this[int index] { get; }
        int Length { get; }
    }
    internal interface ILockout : IDeviceObject
    {
        /// <summary>
        /// StreamIndex is a byte, so it holds values from 0 to 255.
        /// </summary>
        [ObjectID(427)]
        byte StreamIndex { get; set; }
        [ObjectID(428)]
        IVariableAttribute LockoutKey { get; set; }
        [ObjectID(429)]
        Single LockoutSetpoint { get; set; }
        [ObjectID(430)]
        edbAlarmSenseMode LockoutMode { get; set; }
        [ObjectID(431)]
        IVariableAttribute UnlockKey { get; set; }
        [ObjectID(432)]
        Single UnlockSetpoint { get; set; }
        [ObjectID(433)]
        edbAlarmSenseMode UnlockMode { get; set; }
    }
    internal interface ILockouts : IDeviceSection
    {
        TDeviceArray<ILockout> Array { get; }
    }
    internal interface ILogicDiagram : IDeviceObject
    {
        string Name { get; set; }
        TrapAndInterval WaitFor { get; set; }
        void Add(ILogicGate gate);
        void Remove(ILogicGate gate);
        UInt16 ScreenHeight { get; set; }
        UInt64 Controls { get; set; }
        /// <summary>
        /// Array has only a getter, so callers can't replace the list, but they can still change
        /// its contents directly, alongside the Add, Remove and SortGates members.
        /// </summary>
        List<ILogicGate> Array { get; }
        void SortGates();
    }
    /// <summary>
    /// Keeps diagrams in two properties of different types, a DTArray and a List. Diagrams and
    /// gates are obtained through CreateDiagram and CreateGate, the latter chosen by edbLogicType.
    /// PreprocessOnCommit takes no arguments and returns nothing, so any work it does falls on
    /// state the section already holds.
    /// </summary>
    internal interface ILogicDiagrams : IDeviceSection
    {
        DTArray<ILogicDiagram> Array { get; }
        List<ILogicDiagram> UIElementDiagrams { get; }
        ILogicDiagram CreateDiagram();
        void DeletDiagram(ILogicDiagram diagram);
        ILogicGate CreateGate(edbLogicType lType);
        void PreprocessOnCommit();
    }
    internal interface ILogicGate : IDeviceObject
    {
        String SymbolText { get; }
        bool IsBoolInput { get; }
        edbLogicType LogicType { get; set; }
        Point ScreenPosition { get; set; }
        bool IsFunctionBlock { get; }
        List<ILogicLead> InputLeads { get; }
        /// <summary>
        /// SetLeadCount takes a requested count and returns an int; MinLeads and MaxLeads are
        /// exposed alongside it for callers to check.
        /// </summary>
        int SetLeadCount(int count);
        int MaxLeads { get; }
        int MinLeads { get; }
    }
    internal interface ILogicLead : IDeviceObject
    {
        IVariableAttribute Variable { get; set; }
        /// <summary>
        /// GateIndex and ForwardLeadIndex are bytes, so each ranges from 0 to 255.
        /// </summary>
        Byte GateIndex { get; set; }
        Byte ForwardLeadIndex { get; set; }
        bool IsInverted { get; set; }
    }
    /// <summary>
    /// All four counters are get-only UInt32 values, each holding at most 4294967295. Their
    /// ObjectIDs run 470, 473, 472, 474, which is not declaration order.
    /// </summary>
    internal interface IMasterPollStats : IDeviceObject
    {
        [ObjectID(470)]
        UInt32 Total { get; }
        [ObjectID(473)]
        UInt32 NoResponse { get; }
        [ObjectID(472)]
        UInt32 BadData { get; }
        [ObjectID(474)]
        UInt32 ConsecutiveFails { get; }
    }
    /// <summary>
    /// Shares ObjectIDs 443, 213, 444 and 445 with IModbusRead, but FirstRegister is UInt16 here
    /// and int there. WaitFor is a TrapOnly array here rather than the TrapAndRuncount device array
    /// used by reads.
    /// </summary>
    internal interface IModbusControl : IDeviceObject
    {
        [ObjectID(443)]
        String Name { get; set; }
        [ObjectID(213)]
        edbProtocolType Protocol { get; set; }
        [ObjectID(444)]
        Byte Address { get; set; }
        [ObjectID(445)]
        UInt16 FirstRegister { get; set; }
        [ObjectID(451)]
        edbDataTypeCode TargetDataType { get; set; }
        [ObjectID(0)]
        IVariableAttribute Va { get; set; }
        [ObjectID(185)]
        TrapOnly[] WaitFor { get; set; }
    }
    internal interface IModbusMasterRead : IDeviceSection
    {
        /// <summary>
        /// Both poll timings are Single values. Polls shares ObjectID 442 with
        /// IModbusMasterWrite.Controls.
        /// </summary>
        [ObjectID(498)]
        Single PollTmout { get; set; }
        [ObjectID(499)]
        Single PollInterval { get; set; }
        [ObjectID(442)]
        TDeviceArray<IModbusRead> Polls { get; }
    }
    internal interface IModbusMasterWrite : IDeviceSection
    {
        [ObjectID(442)]
        TDeviceArray<IModbusControl> Controls { get; }
    }
    internal interface IModbusRead : IDeviceObject
    {
        [ObjectID(443)]
        String Name { get; set; }
        [ObjectID(213)]
        edbProtocolType Protocol { get; set; }
        [ObjectID(444)]
        Byte Address { get; set; }
        [ObjectID(445)]
        int FirstRegister { get; set; }
        [ObjectID(446)]
        int CountRegisters { get; set; }
        /// <summary>
        /// Renumber and FirstTableIndex carry no ObjectID. Array is a get-only
        /// List&lt;IRegisterAlias&gt;, so the list can't be replaced but its entries can be
        /// changed.
        /// </summary>
        void Renumber();
        int FirstTableIndex { get; set; }
        [ObjectID(185)]
        TDeviceArray<TrapAndRuncount> WaitFor { get; }
        [ObjectID(447)]
        List<IRegisterAlias> Array { get; }
    }
    internal interface IModbusReadHybrid : IModbusRead
    {
        /// <summary>
        /// ObjectID 709 appears only on this variant.
        /// </summary>
        [ObjectID(709)]
        bool ReverseRegisters { get; set; }
    }
    // contiguous blocks of table indices organized by category and index with many quantities
    internal interface IModbusSlave : IDeviceSection
    {
        [ObjectID(213)]
        edbProtocolType Protocol { get; set; }
        [ObjectID(212)]
        Byte Address { get; set; }
        /// <summary>
        /// Entries are addressed by a category plus an index within it, and GetAlias also has a
        /// single absIndex overload. The indexer reads and writes one entry, Insert and RemoveAt
        /// each return an IVariableAttribute, and Swap reports its outcome as a bool.
        /// </summary>
        int GetCount(int category);
        int GetAlias(int absIndex);
        int GetAlias(int category, int index);
        IVariableAttribute this[int category, int index] { get; set; }
        IVariableAttribute Insert(int category, int index, IVariableAttribute key);
        IVariableAttribute RemoveAt(int category, int index);
        bool Swap(int category, int index1, int index2);
        TDeviceArray<IVariableAttribute> Array { get; }
    }
    internal interface IMoleComponentAGA5 : IPivotItem, IEquationOfState
    {
        [ObjectID(610)]
        Single MolarMassGPA { get; set; }
        [ObjectID(611)]
        Single MolarMassISO { get; set; }
        [ObjectID(620)]
        Single Enthalpy { get; set; }
        /// <summary>
        /// The three arrays are get-only, so callers can't replace them but can still write their
        /// elements.
        /// </summary>
        [ObjectID(621)]
        Single[] Stoichiometrics { get; }
        [ObjectID(622)]
        Single[] HeatGas { get; }
        [ObjectID(623)]
        Single[] _2ndVirialCoefficients { get; }
        /// <summary>
        /// User1 and User2 reuse the IDs that mark Constant1 and Constant2 on
        /// IMoleComponentDictionaryItem.
        /// </summary>
        [ObjectID(1073741824)]
        Single User1 { get; set; }
        [ObjectID(1073741825)]
        Single User2 { get; set; }
    }
    /// <summary>
    /// Base for the PD, Std and TCD variants, each of which tags its own cutoff with ObjectID 124
    /// under a different name or type: LowCutoff as Single, Cutoff as Single, and Cutoff as int.
    /// PD's Sensor also reuses 374, the ID of SensorClass here, with the edbSensorSelection type.
    /// </summary>
    internal interface IMoleComponentCalItem : IDeviceObject
    {
        [ObjectID(170)]
        Byte PivotID { get; set; }
        [ObjectID(486)]
        Byte SensorIndex { get; set; }
        [ObjectID(374)]
        edbSensorClass SensorClass { get; set; }
        [ObjectID(495)]
        edbCalGasEntryUnits CalGasUnits { get; set; }
        [ObjectID(310)]
        Single FullScale { get; set; }
        [ObjectID(118)]
        Single Span { get; set; }
        [ObjectID(120)]
        Single Factor { get; set; }
        [ObjectID(121)]
        Single FactorDeviation { get; set; }
        [ObjectID(122)]
        Single B { get; set; }
        [ObjectID(123)]
        Single BDeviation { get; set; }
        [ObjectID(129)]
        bool ResponseFactorFixed { get; set; }
    }
    internal interface IMoleComponentCalItemPD : IMoleComponentCalItem
    {
        [ObjectID(124)]
        Single LowCutoff { get; set; }
        /// <summary>
        /// Coefficients is the only PD member without an ObjectID.
        /// </summary>
        Single[] Coefficients { get; set; }
        [ObjectID(374)]
        edbSensorSelection Sensor { get; set; }
    }
    internal interface IMoleComponentCalItemStd : IMoleComponentCalItem
    {
        [ObjectID(124)]
        Single Cutoff { get; set; }
    }
    internal interface IMoleComponentCalItemTCD : IMoleComponentCalItem
    {
        [ObjectID(130)]
        edbAnalyticalMethod AnalysisMethod { get; set; }
        [ObjectID(132)]
        edbBaselineMethod BaselineRemovalMethod { get; set; }
        [ObjectID(124)]
        int Cutoff { get; set; }
        /// <summary>
        /// Retention time and its deviation are strings under IDs 125 and 126. The UInt16 tick
        /// counterparts below carry no ObjectID.
        /// </summary>
        [ObjectID(125)]
        string RetentionTime { get; set; }
        [ObjectID(126)]
        string RetentionTimeDeviation { get; set; }
        [ObjectID(131)]
        edbRetentionTimeUpdate RetentionTimeUpdateMethod { get; set; }
        UInt16 RetentionTicks { get; set; }
        UInt16 RetentionTicksDeviation { get; set; }
    }
    internal interface IMoleComponentCalTable : IDeviceObject
    {
        [ObjectID(195)]
        edbStandardDiscreteState Normalize { get; set; }
        UInt16 AnalysisTicks { get; set; }
        [ObjectID(193)]
        string AnalysisTime { get; set; }
        [ObjectID(231)]
        TDeviceArray<IMoleComponentCalItem> Array { get; }
    }
    internal interface IMoleComponentCalTables : IDeviceSection
    {
        TDeviceArray<IMoleComponentCalTable> Tables { get; }
        /// <summary>
        /// GenerateCompatible accepts any IDeviceObject and returns a calibration table.
        /// </summary>
        IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj);
    }
    /// <summary>
    /// GasCalculator and Properties are untagged. IDs 269 to 272 recur on IParametersAGA5, and 269
    /// to 271 also recur on IProductStream; 284 and 285 recur on IParametersHCDP.
    /// </summary>
    internal interface IMoleComponentDictionary : IDeviceSection, IPivotTable, IColumnNaming
    {
        GasDataSet GasCalculator { get; set; }
        [ObjectID(269)]
        Single StandardTemp { get; set; }
        [ObjectID(270)]
        Single BaseTemp { get; set; }
        [ObjectID(271)]
        Single BasePress { get; set; }
        [ObjectID(272)]
        edbCalcBase BaseType { get; set; }
        [ObjectID(284)]
        Single HCDP_BasePress { get; set; }
        [ObjectID(285)]
        edbMethod HDCP_Method { get; set; }
        TDeviceArray<IMoleComponentDictionaryItem> Properties { get; }
        void GenerateDefaults();
    }
    internal interface IMoleComponentDictionaryItem : IPivotItem, IEquationOfState
    {
        [ObjectID(488)]
        Single MolarMass { get; set; }
        [ObjectID(289)]
        Single IdealGrossHV { get; set; }
        [ObjectID(290)]
        Single IdealNetHV { get; set; }
        [ObjectID(286)]
        Single ZFactor { get; set; }
        [ObjectID(296)]
        Single GPM { get; set; }
        [ObjectID(489)]
        Single GrossBTU { get; set; }
        [ObjectID(490)]
        Single NetBTU { get; set; }
        [ObjectID(287)]
        Single IdealGasRelativeDensity { get; set; }
        /// <summary>
        /// Constant1 to Constant4 use four consecutive IDs starting at 1073741824.
        /// </summary>
        [ObjectID(1073741824)]
        Single Constant1 { get; set; }
        [ObjectID(1073741825)]
        Single Constant2 { get; set; }
        [ObjectID(1073741826)]
        Single Constant3 { get; set; }
        [ObjectID(1073741827)]
        Single Constant4 { get; set; }
    }
    internal interface IMoleComponentsHybrid : IDeviceSection, IColumnNaming
    {
        TDeviceArray<IMoleComponentAGA5> Properties { get; }
    }
    internal interface IMonitoredEvents : IDeviceSection
    {
        TDeviceArray<ISystemEvent> MonitoredEvents { get; }
    }
    #region IPACAnalysisResult
    internal interface IPACAnalysisResult : IAnalysisResult
    {
        /// <summary>
        /// CreateCompatible takes a sensor class, a sensor ID and a calibration item and returns a
        /// result item. SlotID is get-only.
        /// </summary>
        IAnalysisResultItem CreateCompatible(edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem);
        byte SlotID { get; }
    }
    #endregion IPACAnalysisResult
    internal interface IParametersAGA5 : IDeviceSection
    {
        [ObjectID(269)]
        Single StandardTemperature { get; set; }
        [ObjectID(270)]
        Single BaseTemperature { get; set; }
        [ObjectID(271)]
        Single BasePressure { get; set; }
        /// <summary>
        /// These four Single values carry no ObjectID, unlike the base temperature, pressure and
        /// calculation fields.
        /// </summary>
        Single ZAirAtPbTb { get; set; }
        Single IdealMolarVolAtPbTb { get; set; }
        Single DeltaHforLiquidWater { get; set; }
        Single HeatOfVaporizationOfWater { get; set; }
        [ObjectID(272)]
        edbCalcBase BaseCalc { get; set; }
        [ObjectID(274)]
        DTSingles ComponentSplits { get; }
    }
    internal interface IParametersHCDP : IDeviceSection
    {
        [ObjectID(285)]
        edbMethod HCDPMethod { get; set; }
        [ObjectID(284)]
        Single HCDPPress { get; set; }
        TDeviceArray<IEquationOfState> EOSConsts { get; }
    }
    internal interface IParametersPD : IDeviceSection
    {
        /// <summary>
        /// The three times are held as strings, while the tape length is an int and the thresholds
        /// are Single.
        /// </summary>
        [ObjectID(197)]
        string LongTapeRunTime { get; set; }
        [ObjectID(198)]
        string MinAnalysisTime { get; set; }
        [ObjectID(203)]
        string MaxAnalysisTime { get; set; }
        [ObjectID(200)]
        int StdTapeLength { get; set; }
        [ObjectID(201)]
        Single DeltaStart { get; set; }
        [ObjectID(365)]
        Single MinMvForTape { get; set; }
        [ObjectID(494)]
        bool InhibitStreamReset { get; set; }
        [ObjectID(502)]
        bool SyncCalTableGain { get; set; }
    }
    internal interface IParametersPD_UF : IParametersPD
    {
        /// <summary>
        /// Adds the configuration arrays for burst and pump-off timers to the PD parameters.
        /// </summary>
        TDeviceArray<IBurstTimer> BurstTimers { get; }
        TDeviceArray<IPumpOffTimer> PumpOffTimers { get; }
    }
    internal interface IPeriodAnalogR : IDeviceObject
    {
        [ObjectID(13)]
        Single Current { get; }
        [ObjectID(305)]
        string CurrentTS { get; }
        [ObjectID(14)]
        Single Minimum { get; }
        [ObjectID(15)]
        string MinimumTS { get; }
        [ObjectID(16)]
        Single Maximum { get; }
        [ObjectID(17)]
        string MaximumTS { get; }
        /// <summary>
        /// Accum and Average are decimal, SampleCount is UInt64, and each reading has a string
        /// timestamp beside it.
        /// </summary>
        [ObjectID(18)]
        decimal Accum { get; }
        [ObjectID(19)]
        UInt64 SampleCount { get; }
        [ObjectID(20)]
        decimal Average { get; }
    }
    internal interface IPeriodDiscreteR : IDeviceObject
    {
        /// <summary>
        /// Shares ObjectID 13 for Current with IPeriodAnalogR but uses its own IDs 519 and up for
        /// the timestamps and tick counts.
        /// </summary>
        [ObjectID(13)]
        Single Current { get; }
        [ObjectID(519)]
        string CurrentTS { get;}
        [ObjectID(520)]
        string OffTS { get;}
        [ObjectID(521)]
        string OnTS { get;}
        [ObjectID(522)]
        UInt32 TransitionCount { get; }
        [ObjectID(523)]
        UInt64 ElapsedTicks { get; }
        [ObjectID(524)]
        UInt64 OffTicks { get; }
        [ObjectID(525)]
        UInt64 OnTicks { get; }
    }
    internal interface IPeriodSample : IDeviceObject
    {
        /// <summary>
        /// Pairs a variable with a TrapAndInterval trigger under 11 and a TrapOnly clear condition
        /// under 12.
        /// </summary>
        [ObjectID(0)]
        IVariableAttribute Variable { get; set; }
        [ObjectID(11)]
        TrapAndInterval WaitFor { get; set; }
        [ObjectID(12)]
        TrapOnly ClearOn { get; set; }
    }
    internal interface IPeriodSamples : IDeviceSection
    {
        TDeviceArray<IPeriodSample> Array { get; }
    }
    internal interface IPhysicalProperties : IDeviceSection
    {
        TDeviceArray<IPhysicalProperty> Properties { get; }
    }
    internal interface IPhysicalProperty : IDeviceObject
    {
        [ObjectID(45)]
        string Name { get; set; }
        [ObjectID(46)]
        string Description { get; set; }
        [ObjectID(209)]
        edbPivotCalTableType PivotTable { get; set; }
        [ObjectID(268)]
        edbGlobalConstantType ConstType { get; set; }
        [ObjectID(47)]
        DTSingles Constants { get; }
    }
    internal interface IPivotItem : IDeviceObject
    {
        [ObjectID(21)]
        string Name { get; set; }
        [ObjectID(22)]
        string Description { get; set; }
        [ObjectID(267)]
        edbGlobalComponentID CmpID { get; set; }
        [ObjectID(209)]
        edbPivotCalTableType CalibrationTable { get; set; }
    }
    internal interface IPivotTable : IDeviceSection
    {
        TDeviceArray<IPivotItem> PivotItems { get; }
    }
    internal interface IProductStream : IDeviceObject
    {
        [ObjectID(178)]
        string Name { get; set; }
        [ObjectID(179)]
        string PurgeTime { get; set; }
        [ObjectID(181)]
        edbProductStreamType StrType { get; set; }
        [CrossReference(SectionCode.Setup_Discrete_Output)]
        [ObjectID(182)]
        UInt64 CtrlSweep { get; set; }
        [CrossReference(SectionCode.Setup_Discrete_Output)]
        [ObjectID(183)]
        UInt64 CtrlTelem { get; set; }
        [ObjectID(185)]
        TrapAndRuncount[] WaitFor { get; set; }
        [ObjectID(186)]
        Byte ValidRunCount { get; set; }
        /// <summary>
        /// The temperature and pressure fields pass a Category to ObjectID, and PressureBase also
        /// passes a third argument, 4. The same IDs 269 to 271 appear without a Category on the
        /// dictionary and AGA5 parameter sections.
        /// </summary>
        [ObjectID(269,Category.Temperature)]
        Single TemperatureStd { get; set; }
        [ObjectID(270, Category.Temperature)]
        Single TemperatureBase { get; set; }
        [ObjectID(271,Category.Pressure,4)]
        Single PressureBase { get; set; }
        [ObjectID(510)]
        bool Normalize { get; set; }
    }
    internal interface IProductStreams : IDeviceSection
    {
        TDeviceArray<IProductStream> Array { get; }
    }
    internal interface IPumpOffTimer : IDeviceObject
    {
        [ObjectID(0)]
        IVariableAttribute Va { get; set; }
        [ObjectID(134)]
        edbAlarmSenseMode Mode { get; set; }
        /// <summary>
        /// DiscreteOutput is a UInt32 cross-referenced to the discrete output setup, while
        /// CtrlSweep and CtrlTelem on IProductStream use UInt64 for the same reference.
        /// </summary>
        [ObjectID(138), CrossReference(SectionCode.Setup_Discrete_Output)]
        UInt32 DiscreteOutput { get; set; }
        [ObjectID(135)]
        Single Setpoint { get; set; }
        [ObjectID(591)]
        Single Constant_K { get; set; }
        [ObjectID(592)]
        Single Coeff_a { get; set; }
        [ObjectID(593)]
        Single Coeff_b { get; set; }
        [ObjectID(594)]
        Single Coeff_c { get; set; }

    }
    internal interface IRegisterAlias : IDeviceObject
    {
        [ObjectID(448)]
        string Name { get; set; }
        /// <summary>
        /// BlobOffset is an untagged UInt16. Parse takes a whole DTBytes blob, and both Parse and
        /// Value return Object, so callers must cast to a concrete type.
        /// </summary>
        UInt16 BlobOffset { get; set; }
        [ObjectID(449)]
        edbDataTypeCode RegisterDataType { get; set; }
        [ObjectID(450)]
        UInt16 Alias { get; }
        [ObjectID(213)]
        edbProtocolType Protocol { get; }
        [ObjectID(451)]
        string[] DataOptions { get; }
        Object Parse(DTBytes blob);
        Object Value { get; }
    }
    internal interface IResultPumpOff : IDeviceObject
    {
        /// <summary>
        /// Both values are get-only UInt16.
        /// </summary>
        UInt16 MaxTime { get; }
        UInt16 Ticks { get; }
    }
    internal interface IRowNaming
    {
        string GetRowName(int index);
    }
    internal interface ISerialPort : IDeviceObject
    {
        [ObjectID(436)]
        string Name { get; set; }
        [ObjectID(437)]
        UInt32 BaudRate { get; set; }
        [ObjectID(438)]
        bool IsEnabled { get; set; }
        [ObjectID(439)]
        bool IsAscii { get; set; }
        [ObjectID(440)]
        bool IsRTU { get; set; }
        [ObjectID(458)]
        bool IsAppMasterTx { get; set; }
        [ObjectID(459)]
        bool IsAppMasterRx { get; set; }
        /// <summary>
        /// IsRemoteDisplay, Parity and StopBits2 carry no ObjectID. IsAscii and IsRTU are separate
        /// bools, and the interface does not tie them together.
        /// </summary>
        bool IsRemoteDisplay { get; set; }
        edbParityType Parity { get; set; }
        bool StopBits2 { get; set; }
    }
    internal interface ISerialPorts : IDeviceSection
    {
        TDeviceArray<ISerialPort> Array { get; }
    }
}
