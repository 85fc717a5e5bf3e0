/*
 * Device sections of the Hybrid application, each mapping typed fields onto a fixed-size record
 * block that is read from and written to a stream. Frequency outputs convert between a PWM
 * frequency and three hardware divider settings, and keep a scaling factor in step with their zero
 * and span values. Serial ports, alarms and application parameters pack several settings into
 * shared bit words, and their setters keep related flags consistent. Cross-reference passes pull
 * state from other sections, such as the analog output modes and the analysis count, so XRef must
 * run before property states or sequence checks rely on it.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using System.ComponentModel;
using System.Reflection;
using System.IO.Ports;
using System.IO;
using System.Drawing.Design;
using System.Management;
using Mibedor.Devices.Utilities;
using System.Collections;

namespace Mibedor.Devices.Hardware.ClassE
{
internal partial class Hybrid
    {
        #region Device Sections

        partial class FrequencyOuts : DeviceSection, IFrequencyOuts
        {
            #region Device Records
            partial class Record : DeviceObject, IFrequencyOut
            {
                #region IFrequencyOut Members
                /// <summary>
                /// Each of the four scaling setters recomputes the stored factor at once, so the
                /// factor never lags behind a single edit to a zero or span.
                /// </summary>
                public float InputZero
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Value = value;
                        calcFactor(this);
                    }
                }
                public float InputSpan
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Value = value;
                        calcFactor(this);
                    }
                }
                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set
                    {
                        outputZero.Value = value;
                        calcFactor(this);
                    }
                }
                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set
                    {
                        outputSpan.Value = value;
                        calcFactor(this);
                    }
                }
                /// <summary>
                /// The frequency is not stored as a float. The getter rebuilds it from prs0, prs1
                /// and period, and the setter picks the closest divider settings, so reading back
                /// after a set gives the nearest reachable frequency within the range _limitFreq
                /// allows.
                /// </summary>
                public float PWMFrequency
                {
                    get { return _calcFreq(this); }
                    set { _parseFreq(this, value); }
                }
                public IVariableAttribute Va
                {
                    get { return va; }
                    set { va.Translate(value); }
                }
                /// <summary>
                /// Works only on the out parameters and leaves the record untouched. The return
                /// value is the frequency the chosen settings actually give, so a target that
                /// divides unevenly comes back slightly off.
                /// </summary>
                public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
                {
                    _parseFreq(out PRS0, out PRS1, out Period, targetFrequency);
                    return _calcFreq(PRS0, PRS1, Period);
                }
                #endregion

                /// <summary>
                /// The defaults map an input of 0..100 onto an output of 0..1. The factor is
                /// computed here because assigning the fields directly bypasses the property
                /// setters.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                    name.Value = ApplicationIO.GetDefaultName(idx, edbChannelType.Frequency, edbDataDirection.Output);
                    inputZero.Value = 0;
                    inputSpan.Value = 100;
                    outputZero.Value = 0;
                    outputSpan.Value = 1;
                    calcFactor(this);
                }

                #region Device Overrides
                /// <summary>
                /// The factor is recomputed after base validation and again before every write, so
                /// a factor that was loaded or edited out of step with the zero and span fields is
                /// replaced by the derived value.
                /// </summary>
                public override void Validate()
                {
                    base.Validate();
                    calcFactor(this);
                }
                public override void Write(Stream stream)
                {
                    calcFactor(this);
                    base.Write(stream);
                }
                public override string ObjectName
                {
                    get
                    {
                        string n = Name;
                        // Falls back to the localized text plus a one-based number when no name is
                        // set, so the first record gets "#1".
                        return !string.IsNullOrEmpty(n) ? n : string.Format("{0} #{1}", Language.Name(78, App), Ordinal + 1);
                    }
                }
                #endregion

                #region Private Methods
                /// <summary>
                /// The factor depends on all four scaling values. Every path here that can change
                /// them, or that persists the record, calls this method.
                /// </summary>
                private static void calcFactor(Record rec)
                {
                    rec.factor.Value = Miscellaneous.CalculateFactor(
                        rec.inputZero.Value, rec.inputSpan.Value,
                        rec.outputZero.Value, rec.outputSpan.Value);
                }
                private static float _calcFreq(Record rec)
                {
                    return _calcFreq(rec.prs0.Value, rec.prs1.Value, rec.period.Value);
                }
                /// <summary>
                /// Stores the three derived settings in the record fields. The requested float
                /// itself is not kept.
                /// </summary>
                private static void _parseFreq(Record rec, float frequency)
                {
                    byte prs0, prs1;
                    ushort period;
                    _parseFreq(out prs0, out prs1, out period, frequency);
                    rec.prs0.Value = prs0;
                    rec.prs1.Value = prs1;
                    rec.period.Value = period;
                }

                /// <summary>
                /// The total divider is 2^PRS0 × (PRS1 + 1) × (Period + 1). For PRS0 = 2, PRS1 = 4
                /// and Period = 99 that is 4 × 5 × 100 = 2000, giving MCLK / 2000, which _limitFreq
                /// then clamps.
                /// </summary>
                internal static float _calcFreq(byte PRS0, byte PRS1, ushort Period)
                {
                    float d0 = 1 << PRS0;
                    float d1 = PRS1 + 1;
                    float d2 = Period + 1;
                    float div = d0 * d1 * d2;
                    float F = MCLK / div;
                    return _limitFreq(F);
                }

                /// <summary>
                /// Clamps the target and rounds MCLK / frequency to a whole divider. It then
                /// searches every PRS0 (0..7) and PRS1 (0..31) pair for the Period whose product
                /// comes closest to that divider.
                /// </summary>
                internal static void _parseFreq(out byte PRS0, out byte PRS1, out ushort Period, float frequency)
                {
                    frequency = _limitFreq(frequency);
                    // Adding 0.5 before truncating rounds to the nearest whole number: a quotient
                    // of 12.6 gives 13 and a quotient of 12.4 gives 12.
                    int wholePart = (int)(MCLK / frequency + 0.5f);
                    // A zero divider selects all-zero settings. A divider at or above MaxDivider
                    // skips the search and takes the largest settings, 7, 31 and 65535.
                    if (wholePart == 0)
                    {
                        PRS0 = 0;
                        PRS1 = 0;
                        Period = 0;
                    }
                    else if (wholePart >= MaxDivider)
                    {
                        PRS0 = 7;
                        PRS1 = 31;
                        Period = 65535;
                    }
                    else
                    {
                        byte bestPRS0 = 0, bestPRS1 = 0;
                        ushort bestPeriod = 0;
                        int minDeviation = int.MaxValue;
                        // An exhaustive 8 × 32 search. For each pair, Period is the truncated
                        // quotient minus one, clamped to 0..65535, so an unclamped product never
                        // exceeds wholePart. For wholePart = 1000, P0 = 0 and P1 = 0 give P = 999
                        // and a product of 1000, which is deviation 0.
                        for (int P0 = 0; P0 < 8; P0++)
                        {
                            int division = wholePart / (1 << P0);
                            for (int P1 = 0; P1 < 32; P1++)
                            {
                                int P = Math.Max(Math.Min(division / (P1 + 1) - 1, 65535), 0);
                                int factors = (1 << P0) * (1 + P1) * (1 + P);
                                int deviation = Math.Abs(wholePart - factors);
                                // The strict less-than keeps the first pair found at a given
                                // deviation, so smaller prescalers win ties. In the 1000 example,
                                // the later exact match 2 × 1 × 500 does not replace 1 × 1 × 1000.
                                if (deviation < minDeviation)
                                {
                                    minDeviation = deviation;
                                    bestPRS0 = (byte)P0;
                                    bestPRS1 = (byte)P1;
                                    bestPeriod = (ushort)P;
                                }
                            }
                        }
                        PRS0 = bestPRS0;
                        PRS1 = bestPRS1;
                        Period = bestPeriod;
                    }
                }

                /// <summary>
                /// Keeps the frequency between 0.2 and MCLK, so a zero or negative request never
                /// reaches the division in _parseFreq.
                /// </summary>
                private static float _limitFreq(float frequency)
                {
                    if (frequency < 0.2f) return 0.2f;
                    else if (frequency > MCLK) return MCLK;
                    else return frequency;
                }

                #endregion

                #region Basic Variables
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Three serial port records in a fixed block. Absolute port 1 is pinned to a fixed
        /// configuration every time the section is built, loaded or validated.
        /// </summary>
        [InhibitEditorPage]
        class SerialPorts : DeviceSection, ISerialPorts
        {
            #region Device Records
            /// <summary>
            /// One 32-byte port record (Sz). The protocol, role, parity and stop-bit options share
            /// one 16-bit flag word, addressed by the bit positions below.
            /// </summary>
            class Record : DeviceObject, ISerialPort
            {
                internal const int Sz = 32;
                private const int flag_enable = 0;
                private const int flag_ascii = 1;
                private const int flag_rtu = 2;
                private const int flag_masterTx = 3;
                private const int flag_masterRx = 4;
                private const int flag_remoteDisplay = 5;
                private const int flag_parityodd = 6;
                private const int flag_parityeven = 7;
                private const int flag_stopbits2 = 8;
                private const int flag_newprotocol = 9;
                private const int flag_sim2251 = 10;
                /// <summary>
                /// Validate ANDs the flag word with this mask, so every bit not listed is cleared.
                /// flag_newprotocol (bit 9) is not in the list, so a record-level Validate drops
                /// it, and only code that sets NewProtocol afterwards restores it.
                /// </summary>
                private const ushort flag_mask = (1 << flag_enable) | (1 << flag_ascii) | (1 << flag_rtu)
                    | (1 << flag_masterTx) | (1 << flag_masterRx) | (1 << flag_remoteDisplay) | (1 << flag_parityodd)
                    | (1 << flag_parityeven) | (1 << flag_stopbits2) | (1 << flag_sim2251);

                #region IL Variables
                //..............................................................
                [FieldSize(2, 12)]
                private DTANSIString name;
                private DTUInt32 baudRate;
                private DTBits<ushort> flags;
                private DTUInt16 address;
                //..............................................................

                #endregion

                #region ISerialPort Members
                [StringLength(12)]
                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }
                public uint BaudRate
                {
                    get { return baudRate.Value; }
                    set { baudRate.Value = value; }
                }
                public bool IsEnabled
                {
                    get { return flags[flag_enable]; }
                    set { flags[flag_enable] = value; }
                }
                /// <summary>
                /// ASCII and RTU are kept exclusive: turning one on turns the other off. Turning
                /// one off leaves the other as it was, so both can end up false.
                /// </summary>
                public bool IsAscii
                {
                    get { return flags[flag_ascii]; }
                    set
                    {
                        if (value)
                        {
                            flags[flag_rtu] = false;
                            flags[flag_ascii] = true;
                        }
                        else flags[flag_ascii] = false;
                    }
                }
                public bool IsRTU
                {
                    get { return flags[flag_rtu]; }
                    set
                    {
                        if (value)
                        {
                            flags[flag_ascii] = false;
                            flags[flag_rtu] = true;
                        }
                        else flags[flag_rtu] = false;
                    }
                }
                /// <summary>
                /// Enabling either master role clears remote display. This mirrors IsRemoteDisplay,
                /// which clears both master flags.
                /// </summary>
                public bool IsAppMasterRx
                {
                    get { return flags[flag_masterRx]; }
                    set
                    {
                        flags[flag_masterRx] = value;
                        if (value) flags[flag_remoteDisplay] = false;
                    }
                }
                public bool IsAppMasterTx
                {
                    get { return flags[flag_masterTx]; }
                    set
                    {
                        flags[flag_masterTx] = value;
                        if (value) flags[flag_remoteDisplay] = false;
                    }
                }
                /// <summary>
                /// Turning remote display on forces a fixed setup: RTU framing (which clears ASCII
                /// through IsRTU), 57600 baud, the port enabled and both master roles off. Turning
                /// it off touches no other setting.
                /// </summary>
                public bool IsRemoteDisplay
                {
                    get { return flags[flag_remoteDisplay]; }
                    set
                    {
                        if (value)
                        {
                            IsRTU = true;
                            baudRate.Value = 57600;
                            flags[flag_enable] = true;
                            flags[flag_masterRx] = false;
                            flags[flag_masterTx] = false;
                            flags[flag_remoteDisplay] = true;
                        }
                        else flags[flag_remoteDisplay] = false;
                    }
                }
                /// <summary>
                /// Odd is checked first, so a word with both parity bits set reads as Odd. The
                /// setter leaves at most one parity bit set, and a value outside the three cases
                /// changes nothing.
                /// </summary>
                public edbParityType Parity
                {
                    get
                    {
                        if (flags[flag_parityodd]) return edbParityType.Odd;
                        else if (flags[flag_parityeven]) return edbParityType.Even;
                        else return edbParityType.None;
                    }
                    set
                    {
                        switch (value)
                        {
                            case edbParityType.None:
                                flags[flag_parityodd] = false;
                                flags[flag_parityeven] = false;
                                break;
                            case edbParityType.Odd:
                                flags[flag_parityodd] = true;
                                flags[flag_parityeven] = false;
                                break;
                            case edbParityType.Even:
                                flags[flag_parityodd] = false;
                                flags[flag_parityeven] = true;
                                break;
                        }
                    }
                }
                public bool StopBits2
                {
                    get { return flags[flag_stopbits2]; }
                    set { flags[flag_stopbits2] = value; }
                }
                internal bool NewProtocol
                {
                    get { return flags[flag_newprotocol]; }
                    set { flags[flag_newprotocol] = value; }
                }
                public bool IsSim2251 { get => flags[flag_sim2251]; set => flags[flag_sim2251] = value; }
                public ushort SlaveAddress { get => address.Value; set => address.Translate(value); }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Device Overrides
                public override void Validate()
                {
                    base.Validate();
                    flags.Value &= flag_mask;
                }
                public override void Read(Stream stream)
                {
                    base.Read(stream);
                }
                public override void Write(Stream stream)
                {
                    base.Write(stream);
                }
                public override string ObjectName
                {
                    get
                    {
                        return string.Format("Serial Port:{0} @ {1} - {2}", Name, baudRate, IsEnabled ? "Enabled" : "Disabled");
                    }
                }
                #endregion

                #region Basic Variables
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            #endregion

            /// <summary>
            /// The fixed size of 100 equals 4 + 3 × Record.Sz (32). AccessSize returns it whatever
            /// recordCount is.
            /// </summary>
            internal const int Sz = 100;
            #region Device Arrays
            /// <summary>
            /// Three port records. The constructor and _prefixConfigPort address them by absolute
            /// index.
            /// </summary>
            [DeviceArray(typeof(Record), 3, true, false, false)]
            [InheritLvlUp]
            DTArray<ISerialPort> items;
            #endregion

            public TDeviceArray<ISerialPort> Array { get { return items; } }

            /// <summary>
            /// The default names are set inside BeginUpdate/CancelUpdates, and the fixed port-1
            /// setup is applied afterwards.
            /// </summary>
            public SerialPorts(IDeviceApplication pIApp) : base(pIApp, 435, SectionCode.Setup_Serial_Port, 30, 0)
            {
                App.BeginUpdate();
                items.GetAbsItem(0).Name = "P1 (RS485)";
                items.GetAbsItem(1).Name = "P2 (RS232)";
                items.GetAbsItem(2).Name = "P2 (RS485)";
                App.CancelUpdates();
                _prefixConfigPort();
            }
            /// <summary>
            /// The fixed setup is applied again after loading and after validation, so values
            /// loaded for or edited into absolute item 1 are replaced each time.
            /// </summary>
            public override void OnLoadComplete()
            {
                _prefixConfigPort();
            }
            public override void Validate()
            {
                base.Validate();
                _prefixConfigPort();
            }
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// Passes absolute indices 0 and 2 to the flex map, leaving item 1 out. It then forces
            /// item 1 to 115200 baud, enabled, RTU, no master roles, NewProtocol on and Sim2251
            /// off. The casts require item 1 to be this file's Record type.
            /// </summary>
            void _prefixConfigPort()
            {
                items.SetFlexMap(new List<int>(new int[] { 0, 2 }));
                ISerialPort p1 = items.GetAbsItem(1);
                App.BeginUpdate();
                p1.BaudRate = 115200;
                p1.IsEnabled = true;
                p1.IsRTU = true;
                p1.IsAppMasterRx = false;
                p1.IsAppMasterTx = false;
                ((Record)p1).NewProtocol = true;
                ((Record)p1).IsSim2251 = false;
                App.CancelUpdates();
            }
        }
        #endregion

        #region Device Arrays

        /// <summary>
        /// Up to 32 alarm records. Unlike the serial ports, the access size grows with the record
        /// count.
        /// </summary>
        class Alarms : DeviceSection, IAlarms
        {
            #region Device Records

            /// <summary>
            /// One 44-byte alarm (Sz). Alarms.XRef fills tmAO1 and tmAO2 from the analog output
            /// modes, and they decide whether the AOFS properties are shown.
            /// </summary>
            class Record : DeviceObject, IAlarm
            {
                internal const int Sz = 44;
                #region IL Variables
                //..............................................................
                DTVariableAttribute va;
                /// <summary>
                /// The flag byte holds AOFS1 in bits 0-1, AOFS2 in bits 2-3 and Latch in bit 5. The
                /// Bits4.BitSense position holds the sense bit that Mode and Reset share.
                /// </summary>
                DTBits<byte> flags;
                DTByte spare;
                [ObjectID(135)]
                DTSingle setpoint;
                [ObjectID(136)]
                DTSingle hysteresis;
                [FieldSize(2, 8)]
                DTANSIString description;
                [ObjectID(138)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                DTUInt64 ctrl;
                [ObjectID(344)]
                DTUInt16TimerSeconds almOnDelay;
                [ObjectID(627)]
                DTUInt16TimerSeconds almOffDelay;
                internal edbAOTrackMode tmAO1;
                internal edbAOTrackMode tmAO2;
                //..............................................................

                #endregion

                #region IAlarm Members

                public IVariableAttribute IVa
                {
                    get { return va; }
                    set { va.Translate(value); }
                }
                [StringLength(8)]
                public string Desc
                {
                    get { return description.Value; }
                    set { description.Value = value; }
                }
                /// <summary>
                /// Mode and the sign Reset uses read the same bit. Changing Mode therefore moves
                /// Reset to the other side of the setpoint while hysteresis stays: with setpoint 50
                /// and hysteresis 5, Ascending gives 45 and Descending gives 55.
                /// </summary>
                public edbAlarmSenseMode Mode
                {
                    get { return _getMode(flags); }
                    set { _setMode(flags, value); }
                }
                public float Setpoint
                {
                    get { return setpoint.Value; }
                    set { setpoint.Value = value; }
                }
                /// <summary>
                /// Reset is not stored. It is derived from the setpoint, the hysteresis and the
                /// sense bit, and setting it rewrites the hysteresis and the sense bit, which
                /// changes Mode as well.
                /// </summary>
                public float Reset
                {
                    get { return _getReset(this); }
                    set { _setReset(this, value); }
                }
                public float Hysteresis
                {
                    get { return hysteresis.Value; }
                    set { hysteresis.Value = value; }
                }
                public bool Latch
                {
                    get { return flags[5]; }
                    set { flags[5] = value; }
                }
                public ulong Ctrl
                {
                    get { return ctrl.Value; }
                    set { ctrl.Value = value; }
                }
                public string AlarmOnDelayTm
                {
                    get { return almOnDelay.Text; }
                    set { this.almOnDelay.Translate(value); }
                }
                [ObjectID(627)]
                public string AlarmOffDelayTm
                {
                    get { return almOffDelay.Text; }
                    set { almOffDelay.Translate(value); }
                }

                [ObjectID(159)]
                [DictionaryEntry(2)]
                public int AOFS1
                {
                    get { return _getFromFlags(0); }
                    set { _setToFlags(0, value); }
                }
                [ObjectID(160)]
                [DictionaryEntry(2)]
                public int AOFS2
                {
                    get { return _getFromFlags(2); }
                    set { _setToFlags(2, value); }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Private Methods
                /// <summary>
                /// A set sense bit (Ascending) gives setpoint - hysteresis and a clear bit gives
                /// setpoint + hysteresis. Setpoint 50 with hysteresis 5 gives 45 or 55.
                /// </summary>
                private static float _getReset(Record alm)
                {
                    float sp = alm.setpoint.Value;
                    return alm.flags[(byte)Bits4.BitSense] ? sp - alm.hysteresis.Value : sp + alm.hysteresis.Value;
                }
                /// <summary>
                /// The sign of the offset picks the sense. With setpoint 50, a value of 55 gives
                /// delta 5, clears the sense (Descending) and sets hysteresis 5, while 45 gives
                /// delta -5, sets the sense (Ascending) and sets hysteresis 5. A value equal to the
                /// setpoint takes the else branch. Hysteresis stays non-negative.
                /// </summary>
                private static void _setReset(Record alm, float value)
                {
                    float delta = value - alm.setpoint.Value;
                    if (delta > 0)
                    {
                        alm.flags[(byte)Bits4.BitSense] = false;
                        alm.hysteresis.Value = delta;
                    }
                    else
                    {
                        alm.flags[(byte)Bits4.BitSense] = true;
                        alm.hysteresis.Value = -delta;
                    }
                }
                /// <summary>
                /// Reads two adjacent bits as a number 0..3, low bit first. Bit 0 set and bit 1
                /// clear gives 1.
                /// </summary>
                private int _getFromFlags(int firstPosition)
                {
                    int result = flags[firstPosition] ? 1 : 0;
                    result += flags[firstPosition + 1] ? 2 : 0;
                    return result;
                }
                /// <summary>
                /// Only the low two bits of the value are kept, so 6 is stored and read back as 2,
                /// and -1 reads back as 3.
                /// </summary>
                private void _setToFlags(int firstPosition, int value)
                {
                    flags[firstPosition] = (value & 1) != 0;
                    flags[firstPosition + 1] = (value & 2) != 0;
                }

                private edbAlarmSenseMode _getMode(DTBits<byte> flags)
                {
                    return flags[(byte)Bits4.BitSense] ? edbAlarmSenseMode.Ascending : edbAlarmSenseMode.Descending;
                }
                private void _setMode(DTBits<byte> flags, edbAlarmSenseMode mode)
                {
                    flags[(byte)Bits4.BitSense] = mode == edbAlarmSenseMode.Ascending ? true : false;
                }
                #endregion
                #region Device Overrides
                public override string ObjectName
                {
                    get
                    {
                        string n = Desc;
                        return !string.IsNullOrEmpty(n) ? n : string.Format("{0} #{1}", Language.Name(69, App), Ordinal + 1);
                    }
                }
                /// <summary>
                /// Matches on substrings of the property name, so any property whose name contains
                /// one of these words gets the same state. Setpoint, Reset and Hysteresis are
                /// unused for bit variables. AOFS1 and AOFS2 are shown only while the matching
                /// analog output tracks Signal, which depends on XRef having filled tmAO1 and
                /// tmAO2.
                /// </summary>
                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    if (property.Name.Contains("Setpoint") || property.Name.Contains("Reset") || property.Name.Contains("Hysteresis"))
                    {
                        return va.IsBit ? PropertyState.Unused : PropertyState.Ok;
                    }
                    else if (property.Name.Contains("AOFS1"))
                        return tmAO1 == edbAOTrackMode.Signal ? PropertyState.Ok : PropertyState.Unused;
                    else if (property.Name.Contains("AOFS2"))
                        return tmAO2 == edbAOTrackMode.Signal ? PropertyState.Ok : PropertyState.Unused;
                    //..............................................................
                    return PropertyState.Ok;
                }

                /// <summary>
                /// Lists only setpoint, hysteresis, ctrl and the two delay timers as active
                /// children; va, flags and description are left out.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> al = new List<IDeviceObject>();
                    al.Add(setpoint);
                    al.Add(hysteresis);
                    al.Add(ctrl);
                    al.Add(almOnDelay);
                    al.Add(almOffDelay);
                    return al.ToArray();
                }
                #endregion

                #region Basic Variables
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            #endregion
            /// <summary>
            /// 1412 equals 4 + 32 × Record.Sz (44), the value AccessSize gives for a full array of
            /// 32 records.
            /// </summary>
            internal const int Sz = 1412;
            #region Device Arrays
            [ObjectID(225)]
            [DeviceArray(typeof(Record), 32, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<IAlarm> items;
            #endregion

            public TDeviceArray<IAlarm> AlarmSetups
            {
                get { return items; }
            }

            public Alarms(IDeviceApplication pIApp) : base(pIApp, 225, SectionCode.Setup_Alarms, 19, 0)
            {
            }
            /// <summary>
            /// Four bytes plus 44 per alarm, so 10 alarms give 444.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            /// <summary>
            /// Copies the modes of analog outputs 0 and 1 into every alarm before the base pass, so
            /// GetPropertyState sees current modes. This needs the analog output section present as
            /// IAnalogOuts with at least two outputs, and every item must be this file's Record.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                IAnalogOuts aouts = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
                edbAOTrackMode ao1 = aouts.AnalogOutputs[0].Mode;
                edbAOTrackMode ao2 = aouts.AnalogOutputs[1].Mode;
                for (int i = 0; i < items.Count; i++)
                {
                    var alm = items[i] as Record;
                    alm.tmAO1 = ao1;
                    alm.tmAO2 = ao2;
                }
                base.XRef(pIObj);
            }
        }
        /// <summary>
        /// Up to 32 monitored event generators, each taking 4 bytes of the access size.
        /// </summary>
        class EventMonitors : DeviceSection, IMonitoredEvents
        {
            internal const int Sz = 132;
            #region Device Arrays
            [DeviceArray(typeof(DeviceEvents.Generator), 32, true, true, true)]
            [ObjectID(222)]
            DTArray<ISystemEvent> items;
            #endregion

            public TDeviceArray<ISystemEvent> Array { get { return items; } }

            /// <summary>
            /// Creates a new generator tied to this array. It is returned to the caller and not
            /// added to items.
            /// </summary>
            public ISystemEvent CreateCompatible()
            {
                return new DeviceEvents.Generator(items, -1, 0, -1, null);
            }

            public EventMonitors(IDeviceApplication pIApp) : base(pIApp, 222, SectionCode.Setup_Monitored_Events, 16, 0)
            {
            }
            /// <summary>
            /// Four bytes plus 4 per event, so 32 events give 132, matching Sz.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * 4);
            }
        }
        #endregion

        #region Device Sections

        /// <summary>
        /// Application-wide settings in a fixed 60-byte block. Several interface members here are
        /// stubs with no backing field.
        /// </summary>
        class Parameters : DeviceSection, IParametersHybrid, IParametersPD
        {
            const int Sz = 60;
            #region IL Variables
            //..............................................................
            [ObjectID(197)]
            DTAnalysisTicks15 longTapeRunTicks;
            [ObjectID(198)]
            DTAnalysisTicks15 absMinAnalysisTicks;
            [ObjectID(203)]
            DTAnalysisTicks15 absMaxAnalysisTicks;
            /// <summary>
            /// Packs the rollover schedule: bits 0-4 hold the hour, bits 5-7 the day of week, and
            /// bits 8-12 the day of month minus one.
            /// </summary>
            DTUInt16 secretCode;
            [ObjectID(200)]
            DTInt32 tapeLengthMM;
            [ObjectID(201)]
            DTSingle mVDeltaOnRra;
            [ObjectID(365)]
            DTSingle minMvForTape;
            [ObjectID(494)]
            DTBoolean inhibitStreamResetOnLongTapeRun;
            DTBoolean useRRA2;
            DTEnum<Devices.Calculations.HCDP.edbMethod> eosMethod;
            DTByte auxSeqEventID;
            DTVariableAttribute externVarTDC;
            DTVariableAttribute externVarPD;
            [ObjectID(656)]
            DTUInt32 paddingVariable;
            [FieldSize(1, 10, false)]
            DTBytes stdAnalysisSequence;
            [FieldSize(1, 10, false)]
            DTBytes auxAnalysisSequence;
            #endregion
            /// <summary>
            /// Only bits 0-4 are replaced, and the hour is masked to 0..31, so 40 is stored as 8.
            /// </summary>
            public byte RolloverHour
            {
                get
                {
                    return (byte)(secretCode.Value & 0x1f);
                }
                set
                {
                    ushort c = (ushort)(secretCode.Value & ~(uint)0x1f);
                    value &= 0x1f;
                    c |= value;
                    secretCode.Value = c;
                }
            }
            /// <summary>
            /// Day of week uses bits 5-7 (0..7), and the other bits are kept.
            /// </summary>
            public byte RolloverDOW
            {
                get
                {
                    return (byte)(((uint)secretCode.Value & 0xe0) >> 5);
                }
                set
                {
                    ushort c = (ushort)(secretCode.Value & ~(uint)0xe0);
                    ushort t = (ushort)(value & 7);
                    c |= (ushort)(t << 5);
                    secretCode.Value = c;
                }
            }
            /// <summary>
            /// Stored one lower than shown: setting 15 stores 14 and reads back 15. Zero is stored
            /// as 0 and reads back 1. Values above 32 wrap through the 5-bit mask, so 33 stores 32
            /// &amp; 0x1f = 0 and reads back 1.
            /// </summary>
            public byte RolloverDOM
            {
                get
                {
                    return (byte)((((uint)secretCode.Value & 0x1f00) >> 8) + 1);
                }
                set
                {
                    if (value > 0) value--;
                    ushort c = (ushort)(secretCode.Value & ~(uint)0x1f00);
                    ushort t = (ushort)(value & 0x1f);
                    c |= (ushort)(t << 8);
                    secretCode.Value = c;
                }
            }

            public Devices.Calculations.HCDP.edbMethod EOS_Method
            {
                get { return eosMethod.Value; }
                set { eosMethod.Value = value; }
            }

            #region IParametersHybrid Members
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
            public string MaxAnalysisTime
            {
                get { return absMaxAnalysisTicks.Text; }
                set { absMaxAnalysisTicks.Translate(value); }
            }
            public int StdTapeLength
            {
                get { return tapeLengthMM.Value; }
                set { tapeLengthMM.Value = value; }
            }
            #region IParametersPD Members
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
            #endregion
            #endregion
            #region IParametersPd Members
            #region IParametersPd Members
            /// <summary>
            /// Fixed stubs: these properties always read false or 0 and ignore writes.
            /// </summary>
            public bool SyncCalTableGain { get => false; set { } }
            #endregion
            #endregion
            #region ::: NEW DCL DEVICE PARAMETERS
            public uint PlugID { get => 0; set { } }

            public ushort NetPortAddress { get => 0; set { } }

            public ushort NetPortUsage { get => 0; set { } }
            #endregion
            /// <summary>
            /// The tick fields take raw tick counts. Both analysis sequences start filled with
            /// 0xff, the empty-slot marker that XRef skips.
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
                for (int i = 0; i < 10; i++)
                {
                    stdAnalysisSequence[i] = 0xff;
                    auxAnalysisSequence[i] = 0xff;
                }
            }

            /// <summary>
            /// Runs the base pass first, then checks both ten-slot sequences against the current
            /// analysis count. With 4 analyses, the sequence 0, 2, 5, 0xff... has 5 &gt;= 4 and is
            /// cleared to all 0xff, while 0, 3, 0xff... is kept.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                base.XRef(pIObj);
                IHybridAnalyses sh = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                int max = sh.Array.Count;
                bool reset = true;
                int streamCount = App.StreamCount;
                // The reset flag ends up false when any slot other than a 0xff empty slot is at
                // or above the analysis count; in that case the whole sequence is refilled with
                // 0xff.
                for (int i = 0; i < 10; i++) if (stdAnalysisSequence[i] != 0xff && stdAnalysisSequence[i] >= max) reset = false;
                if (!reset)
                {
                    for (int i = 0; i < 10; i++) stdAnalysisSequence[i] = 0xff;
                }
                // The reused flag must start true again, otherwise a bad standard sequence would
                // also wipe the auxiliary one.
                reset = true;
                for (int i = 0; i < 10; i++) if (auxAnalysisSequence[i] != 0xff && auxAnalysisSequence[i] >= max) reset = false;
                if (!reset)
                {
                    for (int i = 0; i < 10; i++) auxAnalysisSequence[i] = 0xff;
                }
            }
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// These three fields are zeroed before every write, so the stream always carries zero
            /// there, whatever was read or set.
            /// </summary>
            public override void Write(Stream stream)
            {
                useRRA2.Value = false;
                auxSeqEventID.Value = 0;
                paddingVariable.Value = 0;
                base.Write(stream);
            }
        }

        /// <summary>
        /// Three fixed records, two states and one accessories record; only the first two are
        /// reported as active children.
        /// </summary>
        class StateMonitors : DeviceSection, IAdvancedControls, IRowNaming
        {
            private const int maxRecords = 3;    //states 2, accessories 1

            #region Device Records
            /// <summary>
            /// One 14-byte record with four event slots, a timeout and a control mask. The third
            /// record (ordinal 2) uses only the events.
            /// </summary>
            class Record : DeviceObject, IAdvancedControl
            {
                private const int max_events = 4;
                internal const int Sz = 14;
                #region IL Variables
                //..............................................................
                [DeviceArray(4, false, false, false)]
                DTArray<DeviceEvents.TrapOnly> events;
                [ObjectID(476)]
                DTUInt16TimerSeconds timeout;
                [ObjectID(477)]
                DTUInt64 ctrl;
                //..............................................................

                #endregion
                #region IAdvancedControl Members
                [DictionaryEntry(3)]
                public DeviceEvents.TrapOnly[] Events
                {
                    get { return events.ToArray(); }
                    set { _setValues(events, value); }
                }
                [ObjectID(476, Units.Category.Time, 8)]
                public string Timeout
                {
                    get { return timeout.Text; }
                    set { timeout.Translate(value); }
                }
                /// <summary>
                /// Always reads 0 and ignores writes; Controls carries the real mask.
                /// </summary>
                [System.ComponentModel.Browsable(false)]
                public uint Control
                {
                    get { return 0; }
                    set { }
                }
                [ObjectID(477)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                public ulong Controls
                {
                    get { return ctrl.Value; }
                    set { ctrl.Value = value; }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Device Overrides
                /// <summary>
                /// Stops at the first slot whose index is 32 or more, then marks that slot and
                /// every later one 0xff, even if later slots held valid indices. For example, 3,
                /// 40, 5, 7 becomes 3, 0xff, 0xff, 0xff.
                /// </summary>
                public override void Validate()
                {
                    //..............................................
                    //clear the events that have a value out of range
                    int eventLength = events.Length;
                    int i;
                    for (i = 0; i < eventLength; i++) if (events[i].EventIndex >= 32) break;
                    for (; i < eventLength; i++) events[i].EventIndex = 0xff;
                    //..............................................
                }

                /// <summary>
                /// Ordinals 0..2 get fixed localized names; any other ordinal falls back to the
                /// base name.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        switch (Ordinal)
                        {
                            case 0: return Mibedor.Devices.Language.Name(478);
                            case 1: return Mibedor.Devices.Language.Name(479);
                            case 2: return Mibedor.Devices.Language.Name(480);
                            default: return base.ObjectName;
                        }
                    }
                }
                /// <summary>
                /// contains specific code to handle the third record in this array
                /// it's actually an accessories record, and doesnt have a time out or
                /// control output fields
                /// </summary>
                /// <param name="property">Property being queried</param>
                /// <returns>State of property</returns>
                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    //accessories record does not have timeout or control output pad
                    if (Ordinal == 2)
                    {
                        if (property.Name.Contains("Timeout")) return PropertyState.Unused;
                        else if (property.Name.Contains("Controls")) return PropertyState.Unused;
                        else return PropertyState.Ok;
                    }
                    else return PropertyState.Ok;
                }
                #endregion

                private static DeviceEvents.TrapOnly[] _getValues(DTArray<DeviceEvents.TrapOnly> items)
                {
                    DeviceEvents.TrapOnly[] result = new DeviceEvents.TrapOnly[items.Length];
                    for (int i = 0; i < result.Length; i++) result[i] = items[i];
                    return result;
                }
                /// <summary>
                /// Copies only the overlapping length. A longer array has its extra entries
                /// ignored, and a shorter one leaves the remaining slots as they were.
                /// </summary>
                private static void _setValues(DTArray<DeviceEvents.TrapOnly> items, DeviceEvents.TrapOnly[] array)
                {
                    int length = Math.Min(items.Length, array.Length);
                    for (int i = 0; i < length; i++) items[i].Translate(array[i]);
                }
                #region Basic Variables
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            #endregion
            #region IL Variables
            //..............................................................
            DTInt32 version;
            [ObjectID(230)]
            [DeviceArray(typeof(Record), maxRecords, false, false, false)]
            [InheritLvlUp]
            DTArray<IAdvancedControl> items;
            //..............................................................

            #endregion

            #region Public members
            /// <summary>
            /// Return the first three states records
            /// </summary>
            public TDeviceArray<IAdvancedControl> Array { get { return items; } }
            /// <summary>
            /// Construct a new object. Called from the applications factory.
            /// </summary>
            /// <param name="pIApp"></param>
            public StateMonitors(IDeviceApplication pIApp) : base(pIApp, 230, SectionCode.Setup_Basic, 28, 0)
            {
            }
            /// <summary>
            /// Returns only the first two records, leaving out the accessories record at index 2.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                IDeviceObject[] id = new IDeviceObject[2];
                id[0] = items[0];
                id[1] = items[1];
                return id;
            }
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }
            /// <summary>
            /// 46 equals 4 + 3 × Record.Sz (14).
            /// </summary>
            internal static int Sz = 46;
            #region IRowNaming Members
            /// <summary>
            /// Gives the same names as Record.ObjectName for rows 0..2; any other row gets a
            /// generic name.
            /// </summary>
            public string GetRowName(int index)
            {
                switch (index)
                {
                    case 0: return Mibedor.Devices.Language.Name(478);
                    case 1: return Mibedor.Devices.Language.Name(479);
                    case 2: return Mibedor.Devices.Language.Name(480);
                    default: return Mibedor.Devices.Language.Name(244);
                }
            }
            #endregion
            #endregion
        }        
        #endregion

        /// <summary>
        /// Component properties setup section. Applicatinog extends the base class to provide the properties that can be used
        /// by the modelling process or modelling expressions
        /// </summary>
        [InhibitEditorPage]
        new partial class ComponentPropertiesGPA : DeviceSection, IPivotTable
        {
            /// <summary>
            /// Fixed access size for the whole table, whatever recordCount is.
            /// </summary>
            internal const int Sz = 4560;
            #region Device Arrays
            [ObjectID(233)]
            [InheritLvlUp]
            [DeviceArray(typeof(Record), 30, CountSerializationType.None, false, false)]
            DTArray<IPivotItem> items;
            #endregion

            private const double _r = 8.314472;
            private const double _r2 = _r * _r;

            public ComponentPropertiesGPA(IDeviceApplication pIApp) : base(pIApp, 233, SectionCode.Setup_Pivot_Table, 23, 0)
            {
            }

            public TDeviceArray<IPivotItem> Properties { get { return items; } }

            /// <summary>
            /// The count in the stream is read, which moves the stream past it. The count is then
            /// set to MAX_CMP_PIVOTS before the records are read.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Count = Serialization.ReadInt32(stream);
                items.Count = MAX_CMP_PIVOTS;
                base.Read(stream);
            }
            /// <summary>
            /// Requires the Setup_Application section to be this file's Parameters class, whose EOS
            /// method feeds _updateTableInformation. The count is fixed and the table refreshed
            /// before the count and records are written, so the written count matches the records
            /// that follow.
            /// </summary>
            public override void Write(Stream stream)
            {
                Parameters pr = App[SectionCode.Setup_Application] as Parameters;
                items.Count = MAX_CMP_PIVOTS;
                _updateTableInformation(items, pr.EOS_Method);
                Serialization.Write(items.Count, stream);
                base.Write(stream);
            }
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }
        }
	}
}
