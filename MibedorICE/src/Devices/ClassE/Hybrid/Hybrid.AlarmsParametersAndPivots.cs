/*
 * Defines the Hybrid device's setup sections: serial port records, alarms, system event monitors,
 * application parameters, state monitors and a molecular component pivot table. Each section is a
 * DeviceSection, and each record is a DeviceObject whose private DT fields follow the binary
 * layout while its public properties convert to and from user values. Sections read one another in
 * XRef and Write. Alarms copy the first two analog output tracking modes into every record.
 * Parameters clears analysis sequences that point past the analyses count. MolecularPivots
 * rebuilds its whole table using the equation-of-state method chosen in Parameters before
 * serializing.
 */
#region U S I N G S

using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.ComponentModel;

using Mibedor.ICE.Utilities;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes.DeviceEvents;

using Mibedor.ICE.Helpers;
using Mibedor.ICE.Services;
using Mibedor.ICE.Services.Units;

using Mibedor.ICE.Calculations;
using Mibedor.ICE.Calculations.HCDP;

#endregion

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	internal partial class Hybrid
	{
        #region S E R I A L   P O R T S
        partial class SerialPorts : DeviceSection, ISerialPorts
        {
            partial class Record : DeviceObject, ISerialPort
            {
                /// <summary>
                /// Runs the base validation first, then clears every bit of flags that is not in
                /// flag_mask, so only the masked bits are kept.
                /// </summary>
                public override void Validate() { base.Validate(); flags.Value &= flag_mask; }
                public override void Read(Stream stream) { base.Read(stream); }
                public override void Write(Stream stream) { base.Write(stream); }
                public override string ObjectName { get { return string.Format("Serial Port:{0} @ {1} - {2}", Name, baudRate, IsEnabled ? "Enabled" : "Disabled"); } }
                public override string ToString() { return ObjectName; }
            }
        }
        #endregion
        #region A L A R M S
        class Alarms : DeviceSection, IAlarms
        {
            /// <summary>
            /// Matches AccessSize for a full array: 4 + 32 * 44 = 1412.
            /// </summary>
            internal const int Sz = 1412;

            #region R E C O R D
            /// <summary>
            /// One 44-byte alarm record. Mode, Reset, Latch and the two AOFS values are all packed
            /// into the single flags byte.
            /// </summary>
            class Record : DeviceObject, IAlarm
            {
                internal const int Sz = 44;

                DTVariableAttribute va;
                /// <summary>
                /// Bits 0-1 hold AOFS1, bits 2-3 hold AOFS2, bit 4 sets the sense direction (set
                /// means Ascending) and bit 5 is Latch. Mode and Reset both read and write bit 4.
                /// </summary>
                DTBits<byte> flags;
                DTByte spare;
                [ObjectID(135)] DTSingle setpoint;
                [ObjectID(136)] DTSingle hysteresis;
                [FieldSize(2, 8)] DTANSIString description;
                [ObjectID(138)][CrossReference(SectionCode.Setup_Discrete_Output)] DTUInt64 ctrl;
                [ObjectID(344)] DTUInt16TimerSeconds almOnDelay;
                [ObjectID(627)] DTUInt16TimerSeconds almOffDelay;

                /// <summary>
                /// Not serialized. Alarms.XRef fills these from the analog output section, and they
                /// are used only by GetPropertyState.
                /// </summary>
                internal edbAOTrackMode tmAO1, tmAO2;

                public IVariableAttribute Key { get { return va; } set { va.Translate(value); } }
                [StringLength(8)] public string Desc { get { return description.Value; } set { description.Value = value; } }

                public edbAlarmSenseMode Mode { get { return _getMode(flags); } set { _setMode(flags, value); } }
                public float Setpoint { get { return setpoint.Value; } set { setpoint.Value = value; } }
                /// <summary>
                /// Reset is not stored. It is derived from setpoint, hysteresis and bit 4, and
                /// setting it also changes Mode. If Mode and Reset are both assigned, the one
                /// assigned last decides bit 4.
                /// </summary>
                public float Reset { get { return _getReset(this); } set { _setReset(this, value); } }
                public float Hysteresis { get { return hysteresis.Value; } set { hysteresis.Value = value; } }
                public bool Latch { get { return flags[5]; } set { flags[5] = value; } }
                public ulong Ctrl { get { return ctrl.Value; } set { ctrl.Value = value; } }
                public string AlarmOnDelayTm { get { return almOnDelay.Text; } set { almOnDelay.Translate(value); } }
                [ObjectID(627)] public string AlarmOffDelayTm { get { return almOffDelay.Text; } set { almOffDelay.Translate(value); } }

                /// <summary>
                /// A two-bit value from 0 to 3, kept in flag bits 0 and 1. AOFS2 uses bits 2 and 3
                /// in the same way.
                /// </summary>
                [ObjectID(159)][DictionaryEntry(2)] public int AOFS1 { get { return _getFromFlags(0); } set { _setToFlags(0, value); } }
                [ObjectID(160)][DictionaryEntry(2)] public int AOFS2 { get { return _getFromFlags(2); } set { _setToFlags(2, value); } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                /// <summary>
                /// Ascending puts the reset below the setpoint, and Descending puts it above. For
                /// example, setpoint 50 and hysteresis 5 give 45 when Ascending and 55 when
                /// Descending.
                /// </summary>
                static float _getReset(Record alm)
                {
                    float setpoint = alm.setpoint.Value;
                    return alm.flags[4] ? setpoint - alm.hysteresis.Value : setpoint + alm.hysteresis.Value;
                }
                /// <summary>
                /// The side of the setpoint that value falls on picks the direction, and the
                /// distance becomes the hysteresis. For setpoint 50 and value 45, diff is -5, so
                /// bit 4 is set and hysteresis is 5. A value equal to the setpoint counts as
                /// Ascending with hysteresis 0.
                /// </summary>
                static void _setReset(Record alm, float value)
                {
                    float diff = value - alm.setpoint.Value;

                    if (diff > 0.0f)
                    {
                        alm.flags[4] = false;
                        alm.hysteresis.Value = diff;
                    }
                    else
                    {
                        alm.flags[4] = true;
                        alm.hysteresis.Value = -diff;
                    }
                }
                /// <summary>
                /// Bit firstPosition adds 1 and the next bit adds 2. For example, bit 2 set and bit
                /// 3 clear give AOFS2 = 1.
                /// </summary>
                int _getFromFlags(int firstPosition)
                {
                    int value = flags[firstPosition] ? 1 : 0;
                    value += flags[firstPosition + 1] ? 2 : 0;

                    return value;
                }
                /// <summary>
                /// Only the low two bits of value are kept. For example, 5 is stored as 1 and 4 is
                /// stored as 0.
                /// </summary>
                void _setToFlags(int firstPosition, int value)
                {
                    flags[firstPosition    ] = (value & 1) != 0;
                    flags[firstPosition + 1] = (value & 2) != 0;
                }
                edbAlarmSenseMode _getMode(DTBits<byte> flags)
                {
                    return flags[4] ? edbAlarmSenseMode.Ascending : edbAlarmSenseMode.Descending;
                }
                void _setMode(DTBits<byte> flags, edbAlarmSenseMode mode)
                {
                    flags[4] = mode == edbAlarmSenseMode.Ascending;
                }
                /// <summary>
                /// With an empty description, the name is the localized alarm name plus a 1-based
                /// number, so ordinal 0 shows as "#1".
                /// </summary>
                public override string ObjectName { get { var s = Desc; return !string.IsNullOrEmpty(s) ? s : string.Format("{0} #{1}", Language.Name(edbLanguageItem.iiAlarm, App), Ordinal + 1); } }
                /// <summary>
                /// Setpoint, Reset and Hysteresis get state 1 when the key variable is a bit, and 0
                /// otherwise. AOFS1 and AOFS2 get 0 only when their analog output tracks Signal.
                /// Matching is by substring, so any property whose name contains these words is
                /// affected.
                /// </summary>
                public override PropertyState GetPropertyState(PropertyInfo property) { if (property.Name.Contains("Setpoint") || property.Name.Contains("Reset") || property.Name.Contains("Hysteresis")) return (PropertyState)(va.IsBit ? 1 : 0); if (property.Name.Contains("AOFS1")) return (PropertyState)(tmAO1 == edbAOTrackMode.Signal ? 0 : 1); if (property.Name.Contains("AOFS2")) return (PropertyState)(tmAO2 == edbAOTrackMode.Signal ? 0 : 1); return PropertyState.Ok; }
                public override string ToString() { return ObjectName; }
            }
            #endregion

            #region P R O P E R T I E S
            [ObjectID(225)]
            [DeviceArray(typeof(Record), 32, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<IAlarm> items;
            #endregion

            #region I A L A R M S
            public TDeviceArray<IAlarm> AlarmSetups { get { return items; } }
            #endregion

            #region D E V I C E  S E C T I O N
            public Alarms(IDeviceApplication pIApp) : base(pIApp, 225, SectionCode.Setup_Alarms, 0x13, 0) { }
            /// <summary>
            /// A 4-byte header plus 44 bytes per record.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * Record.Sz); }
            /// <summary>
            /// Needs the analog output section to exist and to hold at least two outputs. Each
            /// alarm record gets copies of their modes before the base cross-reference runs.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                var pAgaOut = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
                var AO1_track = pAgaOut.AnalogOutputs[0].Mode;
                var AO2_track = pAgaOut.AnalogOutputs[1].Mode;
                for (int i = 0; i < items.Count; i++)
                {
                    Record item = items[i] as Record;

                    item.tmAO1 = AO1_track;
                    item.tmAO2 = AO2_track;
                }

                base.XRef(pIObj);
            }
            #endregion
        }
        #endregion
        #region E V E N T   M O N I T O R S
        class EventMonitors : DeviceSection, IMonitoredEvents
        {
            /// <summary>
            /// Equals 4 + 32 * 4, which is AccessSize for 32 records.
            /// </summary>
            internal const int Sz = 132;
            [DeviceArray(typeof(Generator), 32, true, true, true)]
            DTArray<ISystemEvent> items;

            public TDeviceArray<ISystemEvent> MonitoredEvents { get { return items; } }

            public EventMonitors(IDeviceApplication pIApp) : base(pIApp, 222, SectionCode.Setup_Events_System, 0x10, 0) { }
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * 4); }
        }
        #endregion
        #region P A R A M E T E R S
        class Parameters : DeviceSection, IParametersPD
        {
            const int Sz = 60;
            [ObjectID(197)] DTAnalysisTicks longTapeRunTicks;
            [ObjectID(198)] DTAnalysisTicks absMinAnalysisTicks;
            [ObjectID(203)] DTAnalysisTicks absMaxAnalysisTicks;

            /// <summary>
            /// This field, padding2, paddingVariable and useRRA2 are not exposed, and Write sets
            /// all of them to zero or false.
            /// </summary>
            DTUInt16 padding1;
            [ObjectID(200)] DTInt32 tapeLengthMM;
            [ObjectID(201)] DTSingle mVDeltaOnRra;
            [ObjectID(365)] DTSingle minMvForTape;
            [ObjectID(494)] DTBoolean inhibitStreamResetOnLongTapeRun;
            DTBoolean useRRA2;

            DTEnum<edbMethod> eosMethod;

            DTByte padding2;
            DTVariableAttribute externVarTDC;
            DTVariableAttribute externVarPD;
            [ObjectID(656)] DTUInt32 paddingVariable;

            /// <summary>
            /// Ten analysis indices per sequence, where 0xFF marks an empty slot. XRef resets a
            /// whole sequence to 0xFF when any index is out of range.
            /// </summary>
            [FieldSize(1, 10, false)] DTBytes stdAnalysisSequence;
            [FieldSize(1, 10, false)] DTBytes auxAnalysisSequence;

            public edbMethod EOS_Method { get { return eosMethod.Value; } set { eosMethod.Value = value; } }

            public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
            public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
            public string MaxAnalysisTime { get { return absMaxAnalysisTicks.Text; } set { absMaxAnalysisTicks.Translate(value); } }
            public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }

            public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
            public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
            public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }

            /// <summary>
            /// Always reads false, and the setter discards its value.
            /// </summary>
            public bool SyncCalTableGain { get { return false; } set { } }

            /// <summary>
            /// Sets the defaults and marks all 20 sequence slots as empty with 0xFF.
            /// </summary>
            public Parameters(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
            {
                longTapeRunTicks.Value = 300;
                absMinAnalysisTicks.Value = 300;
                absMaxAnalysisTicks.Value = 9000;
                tapeLengthMM.Value = 91440;
                mVDeltaOnRra.Value = 100;
                minMvForTape.Value = 600;
                inhibitStreamResetOnLongTapeRun.Value = true;

                for (int i = 0; i < 10; i++) stdAnalysisSequence[i] = auxAnalysisSequence[i] = 0xFF;
            }
            /// <summary>
            /// Each analysis sequence is checked against the current number of analyses. If any one
            /// entry other than an empty 0xFF slot is not below that count, the whole sequence is
            /// set to 0xFF, not just the bad entry.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // The base cross-reference runs first, then the sequences are checked against the
                // number of analyses.
                base.XRef(pIObj);

                IHybridAnalyses pAnlss = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                int n = pAnlss.Array.Count;
                bool s1_ok = true;
                // For example, with 4 analyses, the entries 0, 3 and 0xFF pass, but an entry of 4
                // makes the whole standard sequence 0xFF.
                for (int i = 0; i < 10; i++) if (stdAnalysisSequence[i] != 0xFF && stdAnalysisSequence[i] >= n) s1_ok = false;
                if (!s1_ok) for (int i = 0; i < 10; i++) stdAnalysisSequence[i] = 0xFF;
                bool s2_ok = true;
                for (int i = 0; i < 10; i++) if (auxAnalysisSequence[i] != 0xFF && auxAnalysisSequence[i] >= n) s2_ok = false;
                if (!s2_ok) for (int i = 0; i < 10; i++) auxAnalysisSequence[i] = 0xFF;

                int ns = App.StreamCount;
            }
            /// <summary>
            /// The section has a fixed size, so recordCount is ignored.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// Fields that are not exposed are forced to zero or false right before serializing.
            /// Values loaded by Read are therefore never written back.
            /// </summary>
            public override void Write(Stream stream)
            {
                padding1.Value = 0;
                useRRA2.Value = false;
                padding2.Value = 0;
                paddingVariable.Value = 0;

                base.Write(stream);
            }
        }
        #endregion
        #region S T A T E   M O N I T O R S
        class StateMonitors : DeviceSection, IAdvancedControls, IRowNaming
        {
            /// <summary>
            /// Equals the 4-byte version field plus 3 records of 14 bytes each.
            /// </summary>
            internal static int Sz = 46;

            #region R E C O R D
            class Record : DeviceObject, IAdvancedControl
            {
                const int max_events = 4;

                internal const int Sz = 14;
                [DeviceArray(max_events)] DTArray<TrapOnly> events;
                [ObjectID(476)] DTUInt16TimerSeconds timeout;
                [ObjectID(477)] DTUInt64 ctrl;

                /// <summary>
                /// The setter copies min(current length, array length) entries. Extra input is
                /// ignored, and a shorter array leaves the later entries unchanged.
                /// </summary>
                [DictionaryEntry(3)] public TrapOnly[] Events { get { return events.ToArray(); } set { _setValues(events, value); } }
                [ObjectID(476, Category.Time, 8)] public string Timeout { get { return timeout.Text; } set { timeout.Translate(value); } }
                /// <summary>
                /// Hidden. Always reads 0 and ignores writes, while the real output bits are in
                /// Controls.
                /// </summary>
                [Browsable(false)] public uint Control { get { return 0; } set { } }
                [ObjectID(477)][CrossReference(SectionCode.Setup_Discrete_Output)] public ulong Controls { get { return ctrl.Value; } set { ctrl.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                /// <summary>
                /// Finds the first event whose index is 32 or more, then sets it and every later
                /// entry to 0xFF. For example, indices {3, 40, 5, 7} become {3, 0xFF, 0xFF, 0xFF}.
                /// </summary>
                public override void Validate()
                {
                    int k = 0;
                    for (; k < events.Length; k++) if (events[k].EventIndex >= 32) break;
                    for (; k < events.Length; k++) events[k].EventIndex = 0xFF;
                }
                /// <summary>
                /// The first three rows have fixed localized names, which match GetRowName.
                /// </summary>
                public override string ObjectName { get { switch (Ordinal) { case 0: return Language.Name(edbLanguageItem.iiValveFlow); case 1: return Language.Name(edbLanguageItem.ii3wayFlow); case 2: return Language.Name(edbLanguageItem.iiGasFlow); default: return base.ObjectName; } } }
                /// <summary>
                /// The third record (gas flow) marks Timeout and Controls as unused.
                /// </summary>
                public override PropertyState GetPropertyState(PropertyInfo property) { if (Ordinal == 2) { if (property.Name.Contains("Timeout")) return PropertyState.Unused; if (property.Name.Contains("Controls")) return PropertyState.Unused; } return PropertyState.Ok; }
                static private TrapOnly[] _getValues(DTArray<TrapOnly> items) { var values = new TrapOnly[items.Length]; for (int i = 0; i < values.Length; i++) values[i] = items[i]; return values; }
                static private void _setValues(DTArray<TrapOnly> items, TrapOnly[] array) { for (int i = Math.Min(items.Length, array.Length), k = 0; k < i; k++) items[k].Translate(array[k]); }
                public override string ToString() { return ObjectName; }
            }
            #endregion

            #region P R O P E R T I E S
            const int maxRecords = 3;
            DTInt32 version;
            [ObjectID(230)]
            [DeviceArray(typeof(Record), maxRecords, false, false, false)]
            [InheritLvlUp]
            DTArray<IAdvancedControl> items;
            #endregion

            #region I A D V A N C E D   C O N T R O L S
            public TDeviceArray<IAdvancedControl> Array { get { return items; } }
            #endregion

            #region D E V I C E  S E C T I O N
            public StateMonitors(IDeviceApplication pIApp) : base(pIApp, 230, SectionCode.Setup_Basic, 28, 0) { }
            public override ushort AccessSize(int recordCount) { return (ushort) Sz; }
            /// <summary>
            /// Indices outside 0 to 2 get the default row name.
            /// </summary>
            public string GetRowName(int index) { switch (index) { case 0: return Language.Name(edbLanguageItem.iiValveFlow); case 1: return Language.Name(edbLanguageItem.ii3wayFlow); case 2: return Language.Name(edbLanguageItem.iiGasFlow); default: return Language.Name(edbLanguageItem.iiDefaultRowName); } }
            #endregion
        }
        #endregion
        #region M O L E C U L A R  P I V O T S
        [InhibitEditorPage]
        partial class MolecularPivots : DeviceSection, IMoleComponentsHybrid, IColumnNaming
        {
            internal const int Sz = 4592;
            [FieldSize(2, 8)] DTANSIString colName1;
            [FieldSize(2, 8)] DTANSIString colName2;

            [ObjectID(233)]
            [InheritLvlUp]
            [DeviceArray(typeof(Record), 30, CountSerializationType.None, false, false)]
            DTArray<IMoleComponentAGA5> items;

            #region I M O L E   C O N S T A N T S
            /// <summary>
            /// The molar gas constant, used with its square to compute A and B for each component.
            /// </summary>
            const double _r = 8.314472;
            const double _r2 = _r * _r;
            #endregion

            #region I M O L E   C O M P O N E N T S
            public TDeviceArray<IMoleComponentAGA5> Properties { get { return items; } }
            #endregion
            #region I C O L U M N   N A M I N G
            /// <summary>
            /// Indices other than 0 and 1 return null in GetColumnName and are ignored by
            /// SetColumnName.
            /// </summary>
            public string GetColumnName(int index) { switch (index) { case 0: return colName1.Value; case 1: return colName2.Value; } return null; }
            public void SetColumnName(int index, string str) { switch (index) { case 0: colName1.Value = str; break; case 1: colName2.Value = str; break; } }
            #endregion

            #region D E V I C E  S E C T I O N
            /// <summary>
            /// The table starts with Peng-Robinson coefficients. Write recomputes them with
            /// whatever method Parameters holds at that time.
            /// </summary>
            public MolecularPivots(IDeviceApplication pIApp) : base(pIApp, 233, SectionCode.Setup_Pivot_Table, 0x17, 0)
            {
                App.BeginUpdate();
                colName1.Value = "Undefined";
                colName2.Value = "Undefined";
                App.CancelUpdates();

                _updateTableInformation(items, edbMethod.Peng_Robinson);
            }
            /// <summary>
            /// The count stored in the stream is read to move past it, and then it is overwritten,
            /// so the table always holds MAX_CMP_PIVOTS records.
            /// </summary>
            public override void Read(Stream stream) { items.Count = Serialization.ReadInt32(stream); items.Count = MAX_CMP_PIVOTS; base.Read(stream); }
            /// <summary>
            /// Requires the Setup_Application section to be a Parameters instance. Every write
            /// rebuilds names, IDs, gas data and coefficients from the tables, so edits to those
            /// fields do not survive. The count is written as an int before the records.
            /// </summary>
            public override void Write(Stream stream) { var pAppSect = App[SectionCode.Setup_Application] as Parameters; items.Count = MAX_CMP_PIVOTS; _updateTableInformation(items, pAppSect.EOS_Method); Serialization.Write(items.Count, stream); base.Write(stream); }
            public override ushort AccessSize(int recordCount) { return Sz; }
            #endregion

            #region S T A T I C
            static uint _offset(int index) { return (uint)(4 + index * Record.Sz); }
            /// <summary>
            /// Row i of each gas data table and entry i of AGA5.ComponentDefaults fill component i.
            /// Every table must have at least as many rows as the GPA molar mass table uses here.
            /// </summary>
            private static void _updateTableInformation(TDeviceArray<IMoleComponentAGA5> properties, edbMethod eosMethod)
            {
                properties.App.BeginUpdate();

                var molarMassGpa = GasDataSet.GetTable(GasDataSet.TableID.MolarMassGPA2145);
                var molarMassIso = GasDataSet.GetTable(GasDataSet.TableID.MolarMassISO6976);
                var enthalpies = GasDataSet.GetTable(GasDataSet.TableID.Enthalpies);
                var stoichiometrics = GasDataSet.GetTable(GasDataSet.TableID.Stoichiometrics);
                var heatGas = GasDataSet.GetTable(GasDataSet.TableID.HeatGas);
                var secondVirials = GasDataSet.GetTable(GasDataSet.TableID._2ndVirialCoeff);
                var criticals = GasDataSet.GetTable(GasDataSet.TableID.Criticals);

                // For example, 30 components and a 21-row GPA table fill the first 21 components
                // and leave the other 9 unchanged.
                int n = Math.Min(properties.Count, molarMassGpa.Rows.Count);
                for (int i = 0; i < n; i++)
                {
                    IMoleComponentAGA5 iCmp = properties[i];

                    iCmp.Name = AGA5.ComponentDefaults[i].Name;
                    iCmp.Description = AGA5.ComponentDefaults[i].Desc;
                    iCmp.CmpID = AGA5.ComponentDefaults[i].CmpID;
                    iCmp.MolarMassGPA = Convert.ToSingle(molarMassGpa.Rows[i][0]);
                    iCmp.MolarMassISO = Convert.ToSingle(molarMassIso.Rows[i][0]);
                    iCmp.Enthalpy = Convert.ToSingle(enthalpies.Rows[i][0]);

                    iCmp.Stoichiometrics[0] = Convert.ToSingle(stoichiometrics.Rows[i][0]);
                    iCmp.Stoichiometrics[1] = Convert.ToSingle(stoichiometrics.Rows[i][1]);
                    iCmp.Stoichiometrics[2] = Convert.ToSingle(stoichiometrics.Rows[i][2]);
                    iCmp.Stoichiometrics[3] = Convert.ToSingle(stoichiometrics.Rows[i][3]);
                    iCmp.HeatGas[0] = Convert.ToSingle(heatGas.Rows[i][0]);
                    iCmp.HeatGas[1] = Convert.ToSingle(heatGas.Rows[i][1]);
                    iCmp.HeatGas[2] = Convert.ToSingle(heatGas.Rows[i][2]);
                    iCmp._2ndVirialCoefficients[0] = Convert.ToSingle(secondVirials.Rows[i][0]);
                    iCmp._2ndVirialCoefficients[1] = Convert.ToSingle(secondVirials.Rows[i][1]);
                    iCmp._2ndVirialCoefficients[2] = Convert.ToSingle(secondVirials.Rows[i][2]);
                    iCmp._2ndVirialCoefficients[3] = Convert.ToSingle(secondVirials.Rows[i][3]);

                    _hcdp_base(criticals, iCmp, eosMethod);
                }

                properties.App.CancelUpdates();
            }

            /// <summary>
            /// The criticals row is chosen by the component's Ordinal, and its columns are critical
            /// temperature, critical pressure and acentric factor. Peng_Robinson uses the
            /// Peng-Robinson constants. Every other method uses the Soave-Redlich-Kwong form. For
            /// example, an acentric factor of 0 gives K = 0.37464 or 0.48508.
            /// </summary>
            private static void _hcdp_base(DataTable tSrc, IMoleComponentAGA5 iCmp, edbMethod method)
            {
                double crittemp = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][0]);
                double critpress = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][1]);
                double accentric = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][2]);

                iCmp.CriticalT = crittemp;
                iCmp.CriticalP = critpress;

                if (method == edbMethod.Peng_Robinson)
                {
                    // A and B are computed from the double table values, while CriticalT and
                    // CriticalP are stored narrowed to float.
                    iCmp.A = 0.457235529 * _r2 * (crittemp * crittemp) / critpress;
                    iCmp.B = 0.0777961 * _r * crittemp / critpress;
                    iCmp.K = 0.37464 + 1.54226 * accentric - 0.26993 * (accentric * accentric);
                }
                else
                {
                    iCmp.A = 0.42748 * _r2 * (crittemp * crittemp) / critpress;
                    iCmp.B = 0.08664 * _r * crittemp / critpress;
                    iCmp.K = 0.48508 + 1.55171 * accentric - 0.15613 * (accentric * accentric);
                }
            }
            #endregion

            partial class Record : DeviceObject, IMoleComponentAGA5
            {
                internal const int maxProperties = 12;

                /// <summary>
                /// Serialized size of one component record.
                /// </summary>
                internal const int Sz = 152;
                [FieldSize(2, 8)] DTANSIString name;
                [FieldSize(2, 19)] DTANSIString desc;
                DTEnum<edbGlobalComponentID> cmpID;

                DTByte spare;
                DTSingle molarMassGPA;
                DTSingle molarMassISO;
                DTSingle enthalpy;
                [FieldSize(4, 4)] DTSingles stoichiometrics;
                [FieldSize(4, 3)] DTSingles heatGas;
                [FieldSize(4, 4)] DTSingles _2ndVirialCoeff;
                DTSingle constant1;
                DTSingle constant2;
                DTSingle criticalT;
                DTSingle criticalP;
                DTDouble a;
                DTDouble b;
                DTDouble k;

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public string Description { get { return desc.Value; } set { desc.Value = value; } }
                public edbGlobalComponentID CmpID { get { return cmpID.Value; } set { cmpID.Value = value; } }
                public float MolarMassGPA { get { return molarMassGPA.Value; } set { molarMassGPA.Value = value; } }
                public float MolarMassISO { get { return molarMassISO.Value; } set { molarMassISO.Value = value; } }
                public float Enthalpy { get { return enthalpy.Value; } set { enthalpy.Value = value; } }
                public float[] Stoichiometrics { get { return stoichiometrics.ToArray(); } }
                public float[] HeatGas { get { return heatGas.ToArray(); } }
                public float[] _2ndVirialCoefficients { get { return _2ndVirialCoeff.ToArray(); } }
                /// <summary>
                /// Not set by _updateTableInformation, so user constants survive the rebuild in
                /// Write.
                /// </summary>
                public float User1 { get { return constant1.Value; } set { constant1.Value = value; } }
                public float User2 { get { return constant2.Value; } set { constant2.Value = value; } }

                /// <summary>
                /// Stored as a float, so the setter loses any precision beyond single precision.
                /// </summary>
                [Browsable(false)] public double CriticalT { get { return criticalT.Value; } set { criticalT.Value = (float)value; } }
                [Browsable(false)] public double CriticalP { get { return criticalP.Value; } set { criticalP.Value = (float)value; } }
                [Browsable(false)] public double A { get { return a.Value; } set { a.Value = value; } }
                [Browsable(false)] public double B { get { return b.Value; } set { b.Value = value; } }
                [Browsable(false)] public double K { get { return k.Value; } set { k.Value = value; } }
                /// <summary>
                /// Always reads None, and the setter discards its value.
                /// </summary>
                [Browsable(false)] public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.None; } set { } }
            }
        }
        #endregion
    }
}
