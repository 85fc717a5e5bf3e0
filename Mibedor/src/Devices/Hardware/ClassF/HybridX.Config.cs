/*
 * Holds configuration sections of the HybridX device: application parameters, the five kinds of IO
 * channel lists, alarm setups, periodic samples and user archives. Each section derives from
 * DeviceSection and passes its object id, section code and section number to the base constructor.
 * Sections resolve links to other sections in XRef, prepare and serialize their fields in Write,
 * and report their byte size through Sz and AccessSize. The IO list sections hold no channels of
 * their own. Their XRef rebuilds each list from the Setup_IOChannels section, filtered by channel
 * type and direction. Parameters and the IO lists both force every virtual channel's card type to
 * Controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using static Mibedor.Devices.Calculations.HCDP;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
    internal partial class HybridX
    {
        #region ParametersSection

        public partial class Parameters : DeviceSection
        {
            /// <summary>
            /// RolloverHour, RolloverDOW and RolloverDOM pass straight through to the backing
            /// field's Value, with no range check here.
            /// </summary>
            public byte RolloverHour { get { return rolloverHour.Value; } set { rolloverHour.Value = value; } }

            public byte RolloverDOW { get { return rolloverDOW.Value; } set { rolloverDOW.Value = value; } }

            public byte RolloverDOM { get { return rolloverDOM.Value; } set { rolloverDOM.Value = value; } }

            public edbMethod EOS_Method { get { return eosMethod.Value; } set { eosMethod.Value = value; } }

            public IDeviceArray VirtualDIs { get { return virtualDIs; } }
            public IDeviceArray VirtualDOs { get { return virtualDOs; } }
            public IDeviceArray VirtualAIs { get { return virtualAIs; } }

            /// <summary>
            /// The shared flags field packs several booleans. Bit 0 is InhibitStreamReset, bit 1 is
            /// cleared on every Write, bits 2 and 3 belong to port 1, and bits 4 and 5 belong to
            /// port 2.
            /// </summary>
            public bool ETHPort1Enabled { get { return flags[2]; } set { flags[2] = value; } }
            public bool ETHPort1FixedAddress { get { return flags[3]; } set { flags[3] = value; } }
            /// <summary>
            /// Address properties read through the field's ToArray and write through Translate, so
            /// any length or format rule on the incoming bytes lives in that field type.
            /// </summary>
            public byte[] ETHPort1IPv6Address { get { return eth1FixedIPv6.ToArray(); } set { eth1FixedIPv6.Translate(value); } }
            public byte[] ETHPort1IPv4Address { get { return eth1FixedIPv4.ToArray(); } set { eth1FixedIPv4.Translate(value); } }
            public byte[] ETHPort1IPv4Mask { get { return eth1IPMask.ToArray(); } set { eth1IPMask.Translate(value); } }
            public byte[] ETHPort1IPv4Gateway { get { return eth1Gateway.ToArray(); } set { eth1Gateway.Translate(value); } }
            public string ETHPort1HostName { get { return eth1HostName.Text; } set { eth1HostName.Translate(value); } }

            /// <summary>
            /// Port 2 mirrors port 1, using flag bits 4 and 5 and its own eth2 fields.
            /// </summary>
            public bool ETHPort2Enabled { get { return flags[4]; } set { flags[4] = value; } }
            public bool ETHPort2FixedAddress { get { return flags[5]; } set { flags[5] = value; } }
            public byte[] ETHPort2IPv6Address { get { return eth2FixedIPv6.ToArray(); } set { eth2FixedIPv6.Translate(value); } }
            public byte[] ETHPort2IPv4Address { get { return eth2FixedIPv4.ToArray(); } set { eth2FixedIPv4.Translate(value); } }
            public byte[] ETHPort2IPv4Mask { get { return eth2IPMask.ToArray(); } set { eth2IPMask.Translate(value); } }
            public byte[] ETHPort2IPv4Gateway { get { return eth2Gateway.ToArray(); } set { eth2Gateway.Translate(value); } }
            public string ETHPort2HostName { get { return eth2HostName.Text; } set { eth2HostName.Translate(value); } }

            public bool InhibitStreamReset { get { return flags[0]; } set { flags[0] = value; } }

            public bool SyncCalTableGain { get { return false; } set { } }

            /// <summary>
            /// Sets up defaults for a new parameter block: stream reset inhibited, both analysis
            /// sequences emptied, channel names assigned and analog scaling set.
            /// </summary>
            public Parameters(IDeviceApplication pIApp)
                : base(pIApp, 0xd7, SectionCode.Setup_Application, 9, 0)
            {
                // Sets flag bit 0, so a fresh configuration starts with stream reset inhibited.
                InhibitStreamReset = true;

                // 255 marks an unused slot in both sequences. XRef skips that value when it checks
                // indexes against the analyses count.
                stdAnalysisSequence.Initialize(255);
                auxAnalysisSequence.Initialize(255);

                for (int i = 0; i < virtualDIs.Length; i++)
                    virtualDIs.GetAbsItem(i).Name = String.Format("Virtual DI #{0}", i + 1);
                // The first eight virtual outputs are named as LEDs, and numbering of the
                // remaining outputs starts again at 1. For example, absolute index 8 becomes
                // "Virtual DO #1" and index 9 becomes "Virtual DO #2".
                for (int i = 0; i < 8; i++)
                    virtualDOs.GetAbsItem(i).Name = String.Format("LED #{0}", i + 1);
                for (int i = 8; i < virtualDOs.Length; i++)
                    virtualDOs.GetAbsItem(i).Name = String.Format("Virtual DO #{0}", i - 8 + 1);

                // Each virtual analog input maps the raw range 0..MAX_MASTER_POLL_REGISTERS onto
                // 0..100 engineering units. The constant comes from the static HCDP import.
                for(int i=0;i<virtualAIs.Length;i++)
                {
                    ChannelCfg_AI chP1 = virtualAIs.GetAbsItem(i);
                    chP1.Name = String.Format("Virtual AI #{0}", i + 1);
                    chP1.InputZeroI = 0;
                    chP1.InputSpanI = MAX_MASTER_POLL_REGISTERS;
                    chP1.OutputZero = 0.0f;
                    chP1.OutputSpan = 100.0f;
                }
                // Stamps the Controller card type on every channel, so freshly built channels
                // already carry it before any Validate or Write.
                fixChannels();
            }

            /// <summary>
            /// Runs the base validation, then reassigns every virtual DI, DO and AI. Each gets card
            /// type Controller, an IO ordinal equal to its index in its own array, and thread id 0.
            /// Ordinals restart at 0 for each of the three arrays.
            /// </summary>
            public override void Validate()
            {
                // The App update calls bracket the base validation and the channel reassignment
                // loops.
                App.BeginUpdate();
                base.Validate();

                for (int i = 0; i < virtualDIs.Length; i++)
                {
                    virtualDIs[i].SetParam(edbCardType.Controller);
                    virtualDIs[i].SetIOOrdinal(i);
                    virtualDIs[i].SetThreadID(0);
                }
                for (int i = 0; i < virtualDOs.Length; i++)
                {
                    virtualDOs[i].SetParam(edbCardType.Controller);
                    virtualDOs[i].SetIOOrdinal(i);
                    virtualDOs[i].SetThreadID(0);
                }
                for (int i = 0; i < virtualAIs.Length; i++)
                {
                    virtualAIs[i].SetParam(edbCardType.Controller);
                    virtualAIs[i].SetIOOrdinal(i);
                    virtualAIs[i].SetThreadID(0);
                }

                App.CancelAppUpdate();
            }

            /// <summary>
            /// Checks both analysis sequences against the current number of analyses in the
            /// Setup_Analyses section. Any sequence that refers to a missing analysis is emptied as
            /// a whole.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                base.XRef(pIObj);

                // The cast assumes the Setup_Analyses section implements IHybridAnalyses; any
                // other type makes this cast throw.
                IHybridAnalyses rel = (IHybridAnalyses)App[SectionCode.Setup_Analyses];
                int C = rel.Array.Count;
                bool rem;

                // rem stays true only while every non-255 entry is below C. For example, with C =
                // 3 and entries {0, 2, 5, 255, ...}, the 5 clears rem and the whole sequence is
                // reset to 255. The entries that were valid are lost as well.
                rem = true;
                for (int i = 0; i < stdAnalysisSequence.Length; i++ )
                    if (stdAnalysisSequence[i] != 255 && stdAnalysisSequence[i] >= C)
                        rem = false;
                if (!rem) stdAnalysisSequence.Initialize(255);

                // The aux sequence is checked on its own, so an invalid entry in one sequence does
                // not clear the other.
                rem = true;
                for (int i = 0; i < auxAnalysisSequence.Length; i++)
                    if (auxAnalysisSequence[i] != 255 && auxAnalysisSequence[i] >= C)
                        rem = false;
                if (!rem) auxAnalysisSequence.Initialize(255);

                var C1 = App.StreamCount;
            }

            /// <summary>
            /// Returns the fixed section size Sz and ignores recordCount, because this section is a
            /// single block rather than a list of records.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// Normalizes fields before serialization, so the stream always carries these values
            /// whatever the in-memory state was.
            /// </summary>
            public override void Write(System.IO.Stream stream)
            {
                // Reapplies the Controller card type in case channels changed after construction
                // or Validate.
                fixChannels();

                // Flag bit 1 and the aux stream event id are always written as zero.
                flags[1] = false;
                auxStreamEventID.Value = 0;

                paddingVariable.Value = 0;

                // Both ports are written as fixed-address, overriding any false value set through
                // the properties.
                ETHPort1FixedAddress = true;
                ETHPort2FixedAddress = true;
                
                base.Write(stream);
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }

            /// <summary>
            /// Uses GetAbsItem to reach every slot by absolute index and set its card type to
            /// Controller.
            /// </summary>
            private void fixChannels()
            {
                for (int i = 0; i < virtualDIs.Length; i++)
                    virtualDIs.GetAbsItem(i).SetParam(edbCardType.Controller);
                for (int i = 0; i < virtualDOs.Length; i++)
                    virtualDOs.GetAbsItem(i).SetParam(edbCardType.Controller);
                for (int i = 0; i < virtualAIs.Length; i++)
                    virtualAIs.GetAbsItem(i).SetParam(edbCardType.Controller);
            }
        }

        #endregion

        #region IO adjustment section

        /// <summary>
        /// Analog input list. pgm holds up to 32 variable attributes and is what reaches the
        /// stream. items holds references to channel configs from the IO channels section and is
        /// marked NonDeviceInfo. Sz is 4 + 6 * 32 = 196 bytes.
        /// </summary>
        [InhibitEditorPage]
        private class AnalogIns : DeviceSection, IAnalogIns
        {
            internal const int Sz = 4 + 6 * 32;
            [DeviceArray(typeof(DTVariableAttribute), 32, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xd8)]
            [DeviceArray(typeof(ChannelCfg_AI), 32, true, true, true)]
            [InheritLvlUp]
            DTArray<IAnalogIn> items;

            public TDeviceArray<IAnalogIn> AnalogInputs { get { return items; } }

            public AnalogIns(IDeviceApplication pIApp)
                : base(pIApp, 0xd8, SectionCode.Setup_Analog_Input, 10, 0)
            {
            }

            /// <summary>
            /// Rebuilds the list only on a full cross-reference (null) or when the change came from
            /// the IO channels section. Changes from any other section leave the list untouched.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    // Wiping first means the list always matches the current analog input channels
                    // exactly, with no leftovers from an earlier pass.
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    // The fourth GetChannels argument is passed as false; the first argument,
                    // null, applies no channel selection of that kind here.
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Analog, edbDataDirection.Input, false);

                    for (int i = 0; i < al.Count; i++)
                        items.AddItemRef(al[i] as IAnalogIn);
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            /// <summary>
            /// PrepareWrite fills pgm from items, and only pgm is written. The items list reaches
            /// the stream only through that step.
            /// </summary>
            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            /// <summary>
            /// Returns 0 whatever recordCount is.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        /// <summary>
        /// Analog output list, built the same way as the analog inputs but from analog output
        /// channels. Sz is 196 bytes for 32 entries.
        /// </summary>
        [InhibitEditorPage]
        private class AnalogOuts : DeviceSection, IAnalogOuts
        {
            internal const int Sz = 4 + 6 * 32;
            [DeviceArray(typeof(DTVariableAttribute), 32, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xd9)]
            [DeviceArray(typeof(ChannelCfg_AO), 32, true, true, true)]
            [InheritLvlUp]
            DTArray<IAnalogOut> items;

            public TDeviceArray<IAnalogOut> AnalogOutputs { get { return items; } }

            public AnalogOuts(IDeviceApplication pIApp)
                : base(pIApp, 0xd9, SectionCode.Setup_Analog_Output, 11, 0)
            {
            }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Analog, edbDataDirection.Output, false);
                    for (int i = 0; i < al.Count; i++)
                        items.AddItemRef(al[i] as IAnalogOut);
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        /// <summary>
        /// Discrete input list, with room for 64 entries. Sz is 4 + 6 * 64 = 388 bytes.
        /// </summary>
        [InhibitEditorPage]
        private class DiscreteIns : DeviceSection, IDiscreteIns
        {
            internal const int Sz = 4 + 6 * 64;
            [DeviceArray(typeof(DTVariableAttribute), 64, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xda)]
            [DeviceArray(typeof(IDiscreteIn), 64, true, true, true)]
            [InheritLvlUp]
            DTArray<IDiscreteIn> items;

            public TDeviceArray<IDiscreteIn> DiscreteInputs { get { return items; } }

            public DiscreteIns(IDeviceApplication pIApp)
                : base(pIApp, 0xda, SectionCode.Setup_Discrete_Input, 12, 0)
            {
            }

            /// <summary>
            /// The same rebuild as the other IO lists, but wrapped in App.BeginUpdate and
            /// App.EndUpdate. If GetChannels or AddItemRef throws, EndUpdate is not reached.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    App.BeginUpdate();
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Discrete, edbDataDirection.Input, false);
                    for (int i = 0; i < al.Count; i++)
                        items.AddItemRef(al[i] as IDiscreteIn);
                    App.EndUpdate();
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        /// <summary>
        /// Discrete output list of up to 64 channel references. Sz is 388 bytes.
        /// </summary>
        [InhibitEditorPage]
        private class DiscreteOuts : DeviceSection, IDiscreteOuts
        {
            internal const int Sz = 4 + 6 * 64;
            [DeviceArray(typeof(DTVariableAttribute), 64, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xdb)]
            [DeviceArray(typeof(ChannelCfg_DO), 64, true, true, true)]
            [InheritLvlUp]
            DTArray<IDiscreteOut> items;

            public TDeviceArray<IDiscreteOut> DiscreteOutputs { get { return items; } }

            public DiscreteOuts(IDeviceApplication pIApp)
                : base(pIApp, 0xdb, SectionCode.Setup_Discrete_Output, 13, 0)
            {
            }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Discrete, edbDataDirection.Output, false);
                    for (int i = 0; i < al.Count; i++)
                        items.AddItemRef(al[i] as IDiscreteOut);
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        /// <summary>
        /// Frequency input list of up to 16 channel references. Sz is 4 + 6 * 16 = 100 bytes.
        /// </summary>
        [InhibitEditorPage]
        private class FrequencyIns : DeviceSection, IFrequencyIns
        {
            internal const int Sz = 4 + 6 * 16;
            [DeviceArray(typeof(DTVariableAttribute), 16, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xdc)]
            [DeviceArray(typeof(ChannelCfg_FI), 16, true, true, true)]
            [InheritLvlUp]
            DTArray<IFrequencyIn> items;

            public TDeviceArray<IFrequencyIn> FrequencyInputs { get { return items; } }

            public FrequencyIns(IDeviceApplication pIApp)
                : base(pIApp, 0xdc, SectionCode.Setup_Frequency_Input, 14, 0)
            {
            }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Frequency, edbDataDirection.Input, false);
                    for (int i = 0; i < al.Count; i++)
                        items.AddItemRef(al[i] as IFrequencyIn);
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        /// <summary>
        /// Frequency output list of up to 16 channel references. Sz is 100 bytes.
        /// </summary>
        [InhibitEditorPage]
        private class FrequencyOuts : DeviceSection, IFrequencyOuts
        {
            internal const int Sz = 4 + 6 * 16;
            [DeviceArray(typeof(DTVariableAttribute), 16, CountSerializationType.Count, true, true)]
            DTArray<DTVariableAttribute> pgm;
            [NonDeviceInfo]
            [ObjectID(0xdd)]
            [DeviceArray(typeof(ChannelCfg_FO), 16, true, true, true)]
            [InheritLvlUp]
            DTArray<IFrequencyOut> items;

            public TDeviceArray<IFrequencyOut> FrequencyOutputs { get { return items; } }

            public FrequencyOuts(IDeviceApplication pIApp)
                : base(pIApp, 0xdd, SectionCode.Setup_Frequency_Output, 15, 0)
            {
            }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    items.Wipe();
                    IOCards ios = (IOCards)App[SectionCode.Setup_IOChannels];
                    List<IAcanthaIOChannelCfg> al = ios.GetChannels(null, edbChannelType.Frequency, edbDataDirection.Output, false);
                    // Unlike the other lists, channels on OvenController cards are skipped, so
                    // they never appear among the frequency outputs.
                    for (int i = 0; i < al.Count; i++)
                        if (al[i].CardType != edbCardType.OvenController)
                            items.AddItemRef(al[i] as IFrequencyOut);
                }
            }

            public override void Read(System.IO.Stream stream)
            {
            }

            public override void Write(System.IO.Stream stream)
            {
                AcanthaLib.PrepareWrite(this, pgm, items);
                pgm.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return 0;
            }

            public override IDeviceObject[] GetActiveChildren()
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Alarm setups: up to 64 fixed-size records of Record.Sz (56) bytes each. Sz is 4 + 64 *
        /// 56 = 3588 bytes.
        /// </summary>
        private class Alarms : DeviceSection, IAlarms
        {
            internal new const int Sz = 4 + 64 * (Record.Sz);

            [ObjectID(0xE1)]
            [DeviceArray(typeof(Record), 64, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<IAlarm> items;

            public TDeviceArray<IAlarm> AlarmSetups { get { return items; } }

            public Alarms(IDeviceApplication pIApp)
                : base(pIApp, 0xe1, SectionCode.Setup_Alarms, 19, 0)
            {
            }

            /// <summary>
            /// Size for recordCount records: a 4-byte header plus 56 bytes per record. For example,
            /// 3 records give 4 + 168 = 172. The full 64 give 3588, which fits the ushort.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            public override void XRef(IDeviceObject pIObj)
            {
                base.XRef(pIObj);
            }

            /// <summary>
            /// One alarm. The setpoint and hysteresis fields also give the derived Reset value, and
            /// the flags field packs the LED, AO, direction, latch and color settings.
            /// </summary>
            private class Record : DeviceObject, IAlarm
            {
                /// <summary>
                /// Indexes into the flags bit field. Per the BitField widths, fields 0 to 5 are one
                /// bit each, field 6 is two bits and field 7 (color) is eight bits, for 16 bits in
                /// total.
                /// </summary>
                const int flagField_alm1 = 0;
                const int flagField_alm2 = 1;
                const int flagField_fail = 2;
                const int flagField_aoLo = 3;
                const int flagField_ascending = 4;
                const int flagField_latch = 5;
                const int flagField_reserved = 6;
                const int flagField_color = 7;

                internal new const int Sz = 56;

                DTVariableAttribute va;
                [BitField(1, 1, 1, 1, 1, 1, 2, 8)]
                DTBitFields<ushort> flags;
                DTUInt32 affectedAOs;                
                [ObjectID(135)]
                DTSingle setpoint;
                [ObjectID(136)]
                DTSingle hysteresis;
                [FieldSize(2, 12)]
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

                public IVariableAttribute IVa { get { return va; } set { va.Translate(value); } }

                [StringLength(12)]
                public string Desc { get { return description.Value; } set { description.Value = value; } }
                /// <summary>
                /// Mode is stored in the ascending flag bit: 0 means Descending and 1 means
                /// Ascending.
                /// </summary>
                public edbAlarmSenseMode Mode { get { return flags[flagField_ascending] == 0 ? edbAlarmSenseMode.Descending : edbAlarmSenseMode.Ascending; } set { flags[flagField_ascending] = (uint)(value == edbAlarmSenseMode.Descending ? 0 : 1); } }
                public float Setpoint { get { return setpoint.Value; } set { setpoint.Value = (float)value; } }

                /// <summary>
                /// Reset is not stored. It is computed from setpoint, hysteresis and Mode, and
                /// setting it rewrites hysteresis and Mode.
                /// </summary>
                public float Reset { get { return _getReset(this); } set { _setReset(this, value); } }
                public float Hysteresis { get { return hysteresis.Value; } set { hysteresis.Value = (float)value; } }
                public bool Latch { get { return flags[flagField_latch] != 0; } set { flags[flagField_latch] = (uint)(value == false ? 0 : 1); } }
                [
                ObjectID(0x39f),
                DictionaryEntryAttribute(14)
                ]
                public byte ColorCode { get { return (byte)flags[flagField_color]; } set { flags[flagField_color] = value; } }
                public ulong Ctrl { get { return ctrl.Value; } set { ctrl.Value = value; } }

                public string AlarmOnDelayTm { get { return almOnDelay.Text; } set { almOnDelay.Translate(value); } }
                [
                ObjectID(627)
                ]
                public string AlarmOffDelayTm { get { return almOffDelay.Text; } set { almOffDelay.Translate(value); } }

                [ObjectID(0xa2)]
                public bool Alm1LED { get { return flags[flagField_alm1] != 0; } set { flags[flagField_alm1] = (uint)(value == false ? 0 : 1); } }
                [ObjectID(0xa3)]
                public bool Alm2LED { get { return flags[flagField_alm2] != 0; } set { flags[flagField_alm2] = (uint)(value == false ? 0 : 1); } }
                [ObjectID(0xa4)]
                public bool FailLED { get { return flags[flagField_fail] != 0; } set { flags[flagField_fail] = (uint)(value == false ? 0 : 1); } }
                /// <summary>
                /// The stored bit is 1 for Low. Setting any value other than Low stores 0, which
                /// reads back as High.
                /// </summary>
                [ObjectID(0x38d)]
                public edbAlarmAOState SetAOLowOnActive { get { return flags[flagField_aoLo] != 0 ? edbAlarmAOState.Low : edbAlarmAOState.High; } set { flags[flagField_aoLo] = (uint)(value == edbAlarmAOState.Low ? 1 : 0); } }
                [
                ObjectID(0x39c),
                DictionaryEntryAttribute(2)
                ]
                public uint AffectedAOs { get { return affectedAOs.Value; } set { affectedAOs.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // New records start with the code of the last entry in ColoringBox.
                    ColorCode = HybridX.ColoringBox[HybridX.ColoringBox.Length - 1].Code;
                }

                /// <summary>
                /// Descending alarms reset above the setpoint and ascending alarms reset below it.
                /// For example, with setpoint 50 and hysteresis 5, Descending gives 55 and
                /// Ascending gives 45.
                /// </summary>
                static float _getReset(Alarms.Record alm)
                {
                    float setpoint = alm.setpoint.Value;

                    return alm.Mode == edbAlarmSenseMode.Descending ? setpoint + alm.hysteresis.Value : setpoint - alm.hysteresis.Value;
                }
                /// <summary>
                /// The side of the setpoint that the reset value falls on picks the mode, and the
                /// distance becomes the hysteresis. For example, with setpoint 50, a reset of 55
                /// gives delta 5, so Mode is Descending and hysteresis is 5. A reset of 45 gives
                /// Ascending and hysteresis 5. A reset equal to the setpoint gives Ascending and
                /// hysteresis 0.
                /// </summary>
                static void _setReset(Alarms.Record alm, float value)
                {
                    float delta = value - alm.setpoint.Value;

                    if (delta > 0)
                    {
                        alm.Mode = edbAlarmSenseMode.Descending;
                        alm.hysteresis.Value = delta;
                    }
                    else
                    {
                        alm.Mode = edbAlarmSenseMode.Ascending;
                        alm.hysteresis.Value = -delta;
                    }
                }

                /// <summary>
                /// Uses the description when it is non-empty. Otherwise it builds a localized name
                /// with a one-based number; for example, ordinal 0 yields "... #1".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string r = Desc;

                        return r != null && r.Length > 0 ? r : String.Format("{0} #{1}", Language.Name(0x45, App), Ordinal + 1);
                    }
                }

                /// <summary>
                /// The matching is by substring of the property name, so every property whose name
                /// contains one of these words follows the rule. Setpoint, Reset and Hysteresis are
                /// hidden for bit variables. The AOFS1 and AOFS2 properties show only when the
                /// matching track mode is Signal.
                /// </summary>
                public override PropertyState GetPropertyState(System.Reflection.PropertyInfo property)
                {
                    if ((property.Name.Contains("Setpoint") || property.Name.Contains("Reset") || property.Name.Contains("Hysteresis")))
                        return (!va.IsBit) ? PropertyState.Ok : PropertyState.Hidden;
                    else if ((property.Name.Contains("AOFS1")))
                        return tmAO1 == edbAOTrackMode.Signal ? PropertyState.Ok : PropertyState.Hidden;
                    else if ((property.Name.Contains("AOFS2")))
                        return tmAO2 == edbAOTrackMode.Signal ? PropertyState.Ok : PropertyState.Hidden;
                    else return PropertyState.Ok;
                }

                /// <summary>
                /// Returns a new array on each call, listing the five sub-objects that carry their
                /// own object ids: setpoint, hysteresis, ctrl and the two delay timers.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> lc = new List<IDeviceObject>();
                    lc.Add(setpoint);
                    lc.Add(hysteresis);
                    lc.Add(ctrl);
                    lc.Add(almOnDelay);
                    lc.Add(almOffDelay);
                    return lc.ToArray();
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }            
        }

        /// <summary>
        /// Periodic sample setups: up to 64 records of 10 bytes each. Sz is 4 + 640 = 644 bytes.
        /// </summary>
        private class Periodics : DeviceSection, IPeriodSamples
        {
            internal new const int Sz = 4 + 64 * (Record.Sz);

            [ObjectID(0xE2)]
            [DeviceArray(typeof(Record), 64, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<IPeriodSample> items;

            public TDeviceArray<IPeriodSample> Array { get { return items; } }

            public Periodics(IDeviceApplication pIApp)
                : base(pIApp, 0xE2, SectionCode.Setup_Periodic_Sampling, 20, 0)
            {
            }

            /// <summary>
            /// 4-byte header plus 10 bytes per record. For example, 5 records give 54.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            private class Record : DeviceObject, IPeriodSample
            {
                /// <summary>
                /// Sz is 2 + 2 + 2 + 4 = 10 bytes per record.
                /// </summary>
                internal new const int Sz = 2 + 2 + 2 + 4;
                DTVariableAttribute va;
                DeviceEvents.TrapAndInterval trigger;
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
                /// Named after the sampled variable when one is set, otherwise a localized name
                /// with a one-based number.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        if (va != null)
                            return va.ObjectName;
                        else return String.Format("{0} #{1}", Language.Name(0x144, App), Ordinal + 1);
                    }
                }
                /// <summary>
                /// When a variable is set, the path is the section name followed by the variable's
                /// own path, joined with PathSeparator.
                /// </summary>
                public override string ObjectPath
                {
                    get
                    {
                        if (va != null)
                            return String.Format("{0}{1}{2}", Section.ObjectName, PathSeparator, va.ObjectPath);
                        else return base.ObjectPath;
                    }
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }
        }

        private partial class Archives : DeviceSection, IUserArchives
        {
            /// <summary>
            /// User archive definitions: 20 fixed records of Record.Sz (60) bytes each after a
            /// 4-byte header. Sz is 4 + 20 * 60 = 1204.
            /// </summary>
            internal const int max_vas = 512;
            internal new const int Sz = 4 + 20 * (Record.Sz);

            DTInt32 count;

            [ObjectID(227)]
            [DeviceArray(typeof(Record), 20, false, false, false)]
            DTArray<IUserArchive> records;

            public TDeviceArray<IUserArchive> Array
            {
                get { return (records); }
            }

            public long AreaSize
            {
                get
                {
                    return App.ArchiveSize;
                }
            }

            public Archives(IDeviceApplication pIApp)
                : base(pIApp, 227, SectionCode.Setup_Archives_User, 21, 0)
            {
            }

            /// <summary>
            /// The layout must match Write: a 32-bit header, then the fixed part of all 20 records,
            /// then each record's Consume in the same order. The header value is read to advance
            /// the stream.
            /// </summary>
            public override void Read(System.IO.Stream stream)
            {
                int tAreaSize = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
                for (int i = 0; i < 20; i++)
                    records[i].Read(stream);
                for (int i = 0; i < 20; i++)
                    ((Record)records[i]).Consume(stream);
            }

            /// <summary>
            /// First pass: each record's Align receives the running total of space already taken
            /// and returns its own share. The total is written as the header, followed by the fixed
            /// records, then each record's Publish, in the same order Read expects.
            /// </summary>
            public override void Write(System.IO.Stream stream)
            {
                ushort available = 0;
                // The increment clause adds each record's Align result to available, then moves i
                // forward.
                for (int i = 0;
                     i < 20;
                     available += ((Record)records[i++]).Align(available));

                Mibedor.Devices.Utilities.Serialization.Write((int)available, stream);

                for (int i = 0; i < 20; i++)
                    records[i].Write(stream);
                for (int i = 0; i < 20; i++)
                    ((Record)records[i]).Publish(stream);
            }

            /// <summary>
            /// Size is the fixed block plus 6 bytes per record. For example, 10 records give 1204 +
            /// 60 = 1264.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(Sz + recordCount * 6);
            }

            public partial class Record : DeviceObject, IUserArchive
            {
                const int _maxItems = 100;
                const int _nameLen = 20;
                const int _maxTriggers = 4;

                internal new const int Sz = 60;
                DTUInt16 firstItem;
                DTUInt16 countItems;

                DTUInt32 size;
                DTInt32 maxRecords;
                [FieldSize(2, _nameLen)]
                DTANSIString name;
                [DeviceArray(_maxTriggers, false, false, false)]
                DTArray<DeviceEvents.TrapAndInterval> triggers;
                [NonDeviceInfo]
                [DeviceArray(typeof(DTVariableAttribute), _maxItems, false, true, true)]
                DTArray<IVariableAttribute> items;

                public TDeviceArray<IVariableAttribute> Array { get { return items; } }

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public int MaxRecordCount { get { return maxRecords.Value; } set { maxRecords.Value = value; } }
                
                public DeviceEvents.TrapAndInterval[] WaitFor { get { return triggers.ToArray(); } }

                /// <summary>
                /// Storage needed is size * maxRecords, rounded up to whole 1024-byte blocks.
                /// Reading this property also stores the recomputed record size in size. For
                /// example, size 30 and 100 records give 3000 bytes. 3000 &gt;&gt; 10 is 2, and the
                /// remainder 952 adds a block, so the result is 3 * 1024 = 3072. An archive with no
                /// items returns 0 and leaves size unchanged.
                /// </summary>
                [Browsable(false)]
                public long ConsumedArea
                {
                    get
                    {
                        if (0 < items.Count)
                        {
                            size.Value = _getSize(this);
                            // uint times int is evaluated as long here, so the product does not
                            // wrap at 32 bits.
                            long required = size.Value * maxRecords.Value;
                            long blocks = required >> 10;
                            if (required % 1024 != 0)
                                blocks++;
                            return (blocks * 1024);
                        }
                        else return 0;
                    }
                }
                /// <summary>
                /// Returns the value last stored in size; ConsumedArea is one place that refreshes
                /// it.
                /// </summary>
                public int SizeOfRecord { get { return (int)size.Value; } }
            }
        }
    }
}
