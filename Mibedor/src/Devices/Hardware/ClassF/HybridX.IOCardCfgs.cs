/*
 * Builds and maintains configuration objects for the I/O cards of a HybridX device, plus runtime
 * data objects that read back card and sensor values. The IOCardCfg base supplies helpers that
 * walk the device tree, filter channels and stamp card address and type onto channels, and each
 * card class overrides the same steps. Initialize sets default names, IO ordinals and thread IDs;
 * Validate reasserts ordinals and thread IDs inside an App update batch; XRef rebuilds the shared
 * allChannels and sensors arrays; and most Write overrides zero a signature field first. The H2S
 * classes form a chain: a retrofit card embeds an H2S module, the module holds two H2S sensor
 * sub-cards, and toggling a detector on the module re-runs the retrofit card's XRef so its valve
 * outputs are hidden or shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mibedor;

namespace Mibedor.Devices.Hardware.ClassF
{
    partial class HybridX
    {
        #region IOCardCfg

        public partial class IOCardCfg : DeviceObject, IAcanthaIOCard
        {
            /// <summary>
            /// Walks the device tree collecting I/O cards; a card found is added without searching
            /// inside it.
            /// </summary>
            private static void _getIOCards(IDeviceObject iObj, List<IOCardCfg> list)
            {
                // A null node adds nothing, so callers can pass an unset child or a failed array
                // lookup straight in.
                if (iObj != null)
                {
                    if (iObj is IOCardCfg) list.Add(iObj as IOCardCfg);
                    else if (iObj.IsArray)
                    {
                        // An empty array is skipped without visiting any of its items.
                        if (((IDeviceArray)iObj).Count > 0)
                        {
                            IDeviceArray ary = iObj as IDeviceArray;
                            for (int index = 0; index < ary.Count; index++)
                            {
                                // Items are fetched by absolute index; an item that is not an
                                // IDeviceObject becomes null through the as-cast and is then
                                // ignored by the null check in the recursive call.
                                IDeviceObject absItem = ary.GetAbsObject(index) as IDeviceObject;
                                _getIOCards(absItem, list);
                            }
                        }
                    }
                    else if (iObj.Children != null && iObj.Children.Length > 0)
                    {
                        // Arrays are tested before children, so a node that is an array is
                        // searched only through its items. Results come out depth-first in tree
                        // order; for example, a node whose children are card A and then an array
                        // holding card B yields A, B.
                        for (int childIdx = 0; childIdx < iObj.Children.Length; childIdx++)
                            _getIOCards(iObj.Children[childIdx], list);
                    }
                }
            }

            /// <summary>
            /// Returns the card's channels matching both type and direction, in channel order; an
            /// empty array when none match.
            /// </summary>
            private static ChannelCfg[] _getChannelsOfType(IOCardCfg ioCard, edbChannelType typ, edbDataDirection dir)
            {
                // A fresh list is built on every call, so the returned array is never shared with
                // the card.
                List<ChannelCfg> list = new List<ChannelCfg>();

                // Both tests must pass: asking for Discrete/Input on a card whose channels are DI,
                // DO, DI returns the two DI channels in that order.
                for (int ch = 0; ch < ioCard.allChannels.Length; ch++)
                    if (ioCard.allChannels[ch].IODirection == dir && ioCard.allChannels[ch].IOType == typ) list.Add(ioCard.allChannels[ch]);

                return list.ToArray();
            }

            /// <summary>
            /// Stamps every channel with the card address and type.
            /// </summary>
            protected void _alignChannels(int cardAddress, edbCardType tCard)
            {
                // Every entry in allChannels receives both values through SetParam overloads
                // chosen by argument type, one taking the int address and one taking the card
                // type; H2SSensor.MoveTo relies on this to follow its parent card.
                for (int index = 0; index < allChannels.Length; index++)
                {
                    allChannels[index].SetParam(cardAddress);
                    allChannels[index].SetParam(tCard);
                }
            }

            /// <summary>
            /// Shows the card type followed by its ordinal; a retrofit card at ordinal 1 shows as
            /// "Retrofit @ 1".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} @ {1}", CardType, Ordinal);
            }
        }

        /// <summary>
        /// Valve driver card with six discrete outputs, named "Valve #1" to "Valve #6" and numbered
        /// 0 to 5 in array order.
        /// </summary>
        public class IOCardCfg_ValveDriver : IOCardCfg, IAcanthaIOCardValveDriver
        {
            /// <summary>
            /// Sets the length of the discreteOuts array, and so the number of valves named and
            /// numbered.
            /// </summary>
            public const int VALVEDRIVER_DO_CHANNEL_MAX = 6;
            public const int Sz = 308;

            /// <summary>
            /// Zeroed during Validate rather than in Write on this card.
            /// </summary>
            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            [DeviceArray(typeof(ChannelCfg_DO), VALVEDRIVER_DO_CHANNEL_MAX, false, false, false)]
            private DTArray<ChannelCfg_DO> discreteOuts;

            /// <summary>
            /// The setter passes the text through Translate rather than assigning Value.
            /// </summary>
            public override string Name
            {
                get { return name.Value; }
                set { name.Translate(value); }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.ValveDriver; }
            }

            /// <summary>
            /// Forwards all five placement arguments unchanged to the base constructor.
            /// </summary>
            public IOCardCfg_ValveDriver(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                // The base initialisation runs before the outputs are named and numbered.
                base.Initialize();

                for (int index = 0; index < discreteOuts.Count; index++)
                {
                    // Names are numbered from 1 while ordinals start at 0; index 0 becomes "Valve
                    // #1" with IO ordinal 0.
                    discreteOuts[index].Name = string.Format("Valve #{0}", index + 1);
                    discreteOuts[index].SetIOOrdinal(index);
                    // Thread ID 2 is the value given to the plain channels of every card in this
                    // file except the H2S sub-card inputs.
                    discreteOuts[index].SetThreadID(2);
                }
            }

            public override void Validate()
            {
                // Here base.Validate runs before the update batch opens, so any changes it makes
                // are not covered by CancelUpdates.
                base.Validate();

                // CancelUpdates closes the batch, so the ordinal and thread changes made during
                // validation raise no update notices.
                App.BeginUpdate();
                // Only ordinals and thread IDs are reasserted, so names the user has edited
                // survive validation.
                for (int index = 0; index < discreteOuts.Count; index++)
                {
                    discreteOuts[index].SetIOOrdinal(index);
                    discreteOuts[index].SetThreadID(2);
                }
                signature.Value = 0;
                App.CancelUpdates();
            }

            /// <summary>
            /// Adds nothing to the base write; the signature was already set to 0 in Validate.
            /// </summary>
            public override void Write(Stream stream)
            {
                base.Write(stream);
            }

            #endregion
        }

        #region IOCardCfg_TCDSensor

        /// <summary>
        /// TCD sensor card with three analog inputs, each also listed as a sensor, plus three
        /// multiplexer settings.
        /// </summary>
        public class IOCardCfg_TCDSensor : IOCardCfg, IAcanthaIOCardTCDSensor
        {
            public const int Sz = 228;

            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            /// <summary>
            /// The three mux settings are stored as separate enum fields and exposed one-for-one
            /// through Mux0 to Mux2.
            /// </summary>
            private DTEnum<edbMuxSetting> mux0;
            private DTEnum<edbMuxSetting> mux1;
            private DTEnum<edbMuxSetting> mux2;
            /// <summary>
            /// Single spare byte kept in the layout between the mux fields and the input array.
            /// </summary>
            private DTByte spare;
            [DeviceArray(typeof(ChannelCfg_AI), 3, false, false, false)]
            private DTArray<ChannelCfg_AI> analogInputs;

            public override string Name
            {
                get { return name.Value; }
                set { name.Translate(value); }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.TCDSensor; }
            }

            /// <summary>
            /// Reads and writes go straight to the stored enum value with no range check.
            /// </summary>
            public edbMuxSetting Mux0
            {
                get { return mux0.Value; }
                set { mux0.Value = value; }
            }

            public edbMuxSetting Mux1
            {
                get { return mux1.Value; }
                set { mux1.Value = value; }
            }

            public edbMuxSetting Mux2
            {
                get { return mux2.Value; }
                set { mux2.Value = value; }
            }

            public IOCardCfg_TCDSensor(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                base.Initialize();

                // Every TCD input is a sensor, so the sensor list matches the analog inputs one
                // for one.
                sensors = new ChannelCfg[analogInputs.Count];

                // Each index is handled in one pass: name, spans, sensor entry, IO ordinal, thread
                // ID and sensor class.
                for (int i = 0; i < analogInputs.Count; i++)
                {
                    // Names count from 1, so input 0 is "TCD #1".
                    analogInputs[i].Name = string.Format("TCD #{0}", i + 1);
                    // The TCD input span is 0x00FFFFFF raw counts, scaled to an output span of
                    // 2500.
                    analogInputs[i].InputSpanI = 0x00FFFFFF;
                    analogInputs[i].OutputSpan = 2500;
                    // The sensor entry is the same object as the analog input, so later changes to
                    // the input show through the sensor list.
                    sensors[i] = analogInputs[i];
                    analogInputs[i].SetIOOrdinal(i);
                    analogInputs[i].SetThreadID(2);
                    // Marks the input as a TCD-class sensor; Validate reapplies the same class.
                    analogInputs[i].SetParam(edbSensorClass.TCD);
                }
            }

            public override void Validate()
            {
                // base.Validate runs before the batch opens, as on the valve driver card.
                base.Validate();
                App.BeginUpdate();

                // Ordinal, thread ID and sensor class are reasserted but names and spans are not,
                // so user edits to those are kept.
                for (int ai = 0; ai < analogInputs.Count; ai++) {
                    analogInputs[ai].SetIOOrdinal(ai);
                    analogInputs[ai].SetThreadID(2);
                    analogInputs[ai].SetParam(edbSensorClass.TCD);
                }

                App.CancelUpdates();
            }

            public override void Write(Stream stream)
            {
                // Zeroing the signature before base.Write means every written record carries 0 in
                // that field.
                signature.Value = 0;
                base.Write(stream);
            }

            #endregion
        }

        #endregion

        #region IOCardCfg_H2SSensor

        /// <summary>
        /// Sub-card held inside an H2S module, with three analog inputs in fixed roles: photodiode,
        /// VRef and LED. It has no name field and takes its card address from the nearest enclosing
        /// card.
        /// </summary>
        public class IOCardCfg_H2SSensor : IOCardCfg, IAcanthaIOCardH2SSensor
        {
            /// <summary>
            /// The command codes run consecutively from 0x0D to 0x18, one value per constant.
            /// </summary>
            public const byte H2SSENSOR_CMD_TEST = 0x0D;
            public const byte H2SSENSOR_CMD_READDIAGS = 0x0E;
            public const byte H2SSENSOR_CMD_FORCEDAC = 0x0F;
            public const byte H2SSENSOR_CMD_MOTORSTART = 0x10;
            public const byte H2SSENSOR_CMD_MOTORSTOP = 0x11;
            public const byte H2SSENSOR_CMD_MOTORDAMPING = 0x12;
            public const byte H2SSENSOR_CMD_LONTTAPESTART = 0x13;
            public const byte H2SSENSOR_CMD_LONGTAPE = 0x14;
            public const byte H2SSENSOR_CMD_BEGINDARK = 0x15;
            public const byte H2SSENSOR_CMD_IDLE = 0x16;
            public const byte H2SSENSOR_CMD_TAPECHECK = 0x17;
            public const byte H2SSENSOR_CMD_CYCLEUPDATE = 0x18;
            public const int Sz = 184;

            /// <summary>
            /// Plain int rather than a DT field; it starts at 0 and is set only in MoveTo.
            /// </summary>
            private int parentAddress;
            private DTUInt32 signature;
            [ObjectID(216)] [DeviceArray(typeof(ChannelCfg_AI), 3, false, false, false)]
            private DTArray<ChannelCfg_AI> ais;

            /// <summary>
            /// Until MoveTo has run this returns 0, the int default.
            /// </summary>
            public override int CardAddress
            {
                get { return parentAddress; }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.H2SSensor; }
            }

            public bool Enable
            {
                get
                {
                    // Enable reads true only for Control mode, matching what the setter writes
                    // when set true.
                    return (ais[0].Mode == edbAOTrackMode.Control);
                }
                set
                {
                    // Uses the object's own BeginUpdate/EndUpdate pair, not the App-wide batch, so
                    // the mode changes are grouped for this card.
                    BeginUpdate();
                    // Every input on the sub-card is switched together; the first input alone
                    // decides what the getter reports.
                    edbAOTrackMode mode = (value ? edbAOTrackMode.Control : edbAOTrackMode.Disabled);
                    for (int index = 0; index < ais.Count; index++) ais[index].Mode = mode;
                    EndUpdate();
                }
            }

            /// <summary>
            /// Exposes the three inputs through the IDeviceArray interface only.
            /// </summary>
            public IDeviceArray AIs
            {
                get { return ais; }
            }

            public IOCardCfg_H2SSensor(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                base.Initialize();

                int index = 0;
                // The index variable is declared outside the loop because it is reused below to
                // hold the card's ordinal.
                for (index = 0; index < ais.Count; index++) ais[index].SetIOOrdinal(index);
                // Inputs 0 to 2 are addressed directly, which requires the array to hold at least
                // the three entries its attribute declares.
                ais[0].SetParam(edbSensorClass.H2S);    /*PhotoDiode*/
                // Each input gets its own span pair: photodiode 0x00FFFFFF to 2500, VRef
                // 0x0000FFFF to 100, LED 200 to 500.
                ais[0].InputSpanI = 0x00FFFFFF;
                ais[0].OutputSpan = 2500;
                ais[1].SetParam(edbSensorClass.Normal);    /*VRef*/
                ais[1].InputSpanI = 0x0000FFFF;
                ais[1].OutputSpan = 100;
                ais[2].SetParam(edbSensorClass.Normal);    /*LED*/
                ais[2].InputSpanI = 200;
                ais[2].OutputSpan = 500;
                // Enable is set after the spans so all three inputs start in Control mode.
                Enable = true;

                // allChannels is rebuilt here because the sub-card's input set is fixed at three
                // and the sensor list below refers to the first one only.
                allChannels = _getAllChannels(this);

                // Only the photodiode input counts as a sensor; VRef and LED stay out of the
                // sensor list.
                sensors = new ChannelCfg[1];
                sensors[0] = ais[0];

                // Names use the sub-card's ordinal, so the two sensors of a module get "#1" and
                // "#2" suffixes while the input IO ordinals stay 0 to 2.
                index = Ordinal;
                // With Ordinal 1 the names become "Photo Diode #2", "VRef #2" and "LED #2".
                ais[0].Name = string.Format("Photo Diode #{0}", index + 1);
                ais[1].Name = string.Format("VRef #{0}", index + 1);
                ais[2].Name = string.Format("LED #{0}", index + 1);
            }

            public override void MoveTo(int index, uint byteOffset)
            {
                base.MoveTo(index, byteOffset);
                // 31 is kept as the address when no IOCardCfg ancestor is found; otherwise the
                // sub-card takes the card address of the nearest enclosing card.
                parentAddress = 31;
                // The walk starts at the direct parent and climbs until it meets a card, so the
                // H2S module between this sub-card and a retrofit card supplies the address if it
                // is the first IOCardCfg found.
                for (IDeviceObject pIObj = Parent; pIObj != null; pIObj = pIObj.Parent)
                    if (pIObj is IOCardCfg) { parentAddress = (pIObj as IOCardCfg).CardAddress; break; }
                // Channels are realigned on every move so their card address and card type follow
                // the new parent.
                _alignChannels(parentAddress, edbCardType.H2SSensor);
            }

            public override void Validate()
            {
                // The batch opens before base.Validate, so base changes are cancelled along with
                // the input changes.
                App.BeginUpdate();

                base.Validate();

                // Ordinal is read once and reused for all three thread IDs, so the three inputs
                // always share a thread.
                int ordinal = Ordinal;
                // Each sensor gets its own thread ID, ordinal plus 4, so sensor 0 uses 4 and
                // sensor 1 uses 5, while other cards here use 2.
                ais[0].SetThreadID(ordinal + 4);
                // Sensor class and IO ordinal are rewritten in the same fixed pattern Initialize
                // uses: H2S for input 0, Normal for inputs 1 and 2.
                ais[0].SetParam(edbSensorClass.H2S);
                ais[0].SetIOOrdinal(0);
                ais[1].SetThreadID(ordinal + 4);
                ais[1].SetParam(edbSensorClass.Normal);
                ais[1].SetIOOrdinal(1);
                ais[2].SetThreadID(ordinal + 4);
                ais[2].SetParam(edbSensorClass.Normal);
                ais[2].SetIOOrdinal(2);

                App.CancelUpdates();
            }

            /// <summary>
            /// Reading adds nothing beyond the base behaviour; the module's Read normalises the
            /// photodiode mode afterwards.
            /// </summary>
            public override void Read(Stream stream)
            {
                base.Read(stream);
            }

            public override void Write(Stream stream)
            {
                // IO ordinals are reasserted before writing so the stream always carries 0, 1 and
                // 2 in array order.
                for (int index = 0; index < ais.Count; index++) ais[index].SetIOOrdinal(index);
                base.Write(stream);
            }

            #endregion
        }

        #endregion
        #region IOCardCfg_H2SModule

        /// <summary>
        /// H2S module holding two sensor sub-cards, analysis tick bounds and option flags; it can
        /// sit inside a retrofit card, whose channel map follows the detector enable states.
        /// </summary>
        public class IOCardCfg_H2SModule : IOCardCfg, IAcanthaIOCardH2SModule
        {
            public const int Sz = 428;

            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            /// <summary>
            /// Tick bounds are stored as unsigned 32-bit values and exposed as text through Text
            /// and Translate.
            /// </summary>
            private DTUInt32 absMinAnalysisTicks;
            private DTUInt32 absMaxAnalysisTicks;
            /// <summary>
            /// Twelve fields packed into one uint: eight one-bit flags, two four-bit fields and two
            /// eight-bit fields, 8 + 8 + 16 = 32 bits. Only fields 0 to 2 are exposed here.
            /// </summary>
            [BitField(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 4, 4, 8, 8 })]
            private DTBitFields<uint> flags;
            private DTUInt32 reserved;
            /// <summary>
            /// Two sub-cards; index 0 is detector 1 and index 1 is detector 2 throughout this
            /// class.
            /// </summary>
            [ObjectID(885)] [DeviceArray(typeof(IOCardCfg_H2SSensor), 2, false, false, false)]
            private DTArray<IOCardCfg_H2SSensor> h2sSensors;

            public override string Name
            {
                get { return name.Value; }
                // Unlike the other cards, the setter assigns Value directly instead of going
                // through Translate.
                set { name.Value = value; }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.H2SModule; }
            }

            public bool Detector1Enable
            {
                // A detector counts as enabled when its photodiode input mode is any non-zero
                // value, not only Control.
                get { return (byte)h2sSensors[0].Sensors[0].Mode != 0; }
                // The setter does more than flip a flag: it also updates the photodiode mode and
                // refreshes an enclosing retrofit card.
                set { enableDetector(0, value); }
            }

            public bool Detector2Enable
            {
                // Reads the photodiode of sub-card 1, which is Sensors[0] because the sub-card's
                // sensor list holds only its first input.
                get { return (byte)h2sSensors[1].Sensors[0].Mode != 0; }
                set { enableDetector(1, value); }
            }

            public string AbsMinAnalysisTicks
            {
                get { return absMinAnalysisTicks.Text; }
                // Text from the caller is handed to Translate; no check against
                // AbsMaxAnalysisTicks is made here.
                set { absMinAnalysisTicks.Translate(value); }
            }

            public string AbsMaxAnalysisTicks
            {
                get { return absMaxAnalysisTicks.Text; }
                set { absMaxAnalysisTicks.Translate(value); }
            }

            public bool LowTapeIsAnalog
            {
                get { return flags[0] != 0;}
                // True is stored as 1 and false as 0 in the one-bit field 0; the getter treats any
                // non-zero value as true.
                set { flags[0] = (uint)(value ? 1 : 0); }
            }

            public bool Detector1ForceTapeMove
            {
                get { return flags[1] != 0; }
                // Detector 1 maps to bit field 1 and detector 2 to bit field 2.
                set { flags[1] = (uint)(value ? 1 : 0); }
            }

            public bool Detector2ForceTapeMove
            {
                get { return flags[2] != 0; }
                set { flags[2] = (uint)(value ? 1 : 0); }
            }

            public IDeviceArray H2SSensors
            {
                get { return h2sSensors; }
            }

            /// <summary>
            /// Index 0 or 1 selects a detector's sub-card; no bounds check is made here.
            /// </summary>
            public IOCardCfg_H2SSensor GetSubCard(int index)
            {
                return h2sSensors[index];
            }

            public IOCardCfg_H2SModule(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                base.Initialize();
                // Default analysis time bounds in ticks: 120 minimum, 400 maximum.
                absMinAnalysisTicks.Value = 120;
                absMaxAnalysisTicks.Value = 400;
            }

            public override void XRef()
            {
                List<ChannelCfg> list = new List<ChannelCfg>();
                // Collects this module's channels, including those of both sub-cards, into the
                // working list.
                _getChannels(this, list);
                // Channels of a disabled detector are removed from the working list; the list
                // itself is not stored.
                if (!Detector1Enable) trimList(list, h2sSensors[0].AllChannels);
                if (!Detector2Enable) trimList(list, h2sSensors[1].AllChannels);
            }

            public override void Write(Stream stream)
            {
                // Signature is zeroed before the base write, as on the other cards.
                signature.Value = 0;
                base.Write(stream);
            }

            public override void Read(Stream stream)
            {
                // The base read loads the modes first, so the enable getters used below see the
                // stored values.
                base.Read(stream);
                // After reading, the photodiode mode is normalised to Control or Disabled from the
                // enable state just loaded.
                h2sSensors[0].Sensors[0].Mode = (Detector1Enable ? edbAOTrackMode.Control : edbAOTrackMode.Disabled);
                // A loaded mode of any non-zero value becomes Control, and zero becomes Disabled,
                // so the mode ends up as one of the two values the setters use.
                h2sSensors[1].Sensors[0].Mode = (Detector2Enable ? edbAOTrackMode.Control : edbAOTrackMode.Disabled);
            }
            #endregion

            /// <summary>
            /// Removes from list every entry that is the same object as one in channels; null for
            /// either argument does nothing.
            /// </summary>
            private static void trimList(List<ChannelCfg> list, ChannelCfg[] channels)
            {
                // The outer loop indexes the list directly because entries are removed while it
                // runs.
                if (list != null && channels != null)
                {
                    for (int ch = 0; ch < list.Count; ch++)
                    {
                        for (int i = 0; i < channels.Length; i++)
                        {
                            // Given list [a, b, c] and channels [b], b is removed at slot 1, ch
                            // steps back to 0, and the next pass checks c in slot 1.
                            if (list[ch] == channels[i])
                            {
                                list.RemoveAt(ch);
                                // Stepping back keeps the scan on the element shifted into the
                                // removed slot.
                                ch--;
                                // Once an entry has been removed it must not be compared again, so
                                // the inner scan stops.
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the sub-card enable and photodiode mode together, then rebuilds the parent
            /// retrofit card's channel map so its valve outputs are shown or hidden to match.
            /// </summary>
            private void enableDetector(int index, bool value)
            {
                // The App batch groups the sub-card change and any retrofit refresh into one
                // update.
                App.BeginUpdate();
                // The sub-card's Enable switches all three of its inputs to the same mode.
                h2sSensors[index].Enable = (value);
                // Sets the photodiode mode to the same value the sub-card setter chose, so the
                // detector getter agrees with it straight away.
                h2sSensors[index].Sensors[0].Mode = (value ? edbAOTrackMode.Control : edbAOTrackMode.Disabled);
                // Only a module whose direct parent is a retrofit card triggers a refresh; a
                // standalone module skips this step.
                if (Parent is IOCardCfg_Retrofit) (Parent as IOCardCfg_Retrofit).XRef();
                App.EndUpdate();
                // The update is pushed after EndUpdate so listeners see the final state once.
                App.Update(this);
            }
        }

        #endregion

        #region Retrofit

        /// <summary>
        /// Retrofit card with discrete inputs, analog outputs, twelve discrete outputs, frequency
        /// outputs and an embedded H2S module whose detector state decides whether the valve
        /// outputs are visible.
        /// </summary>
        public class IOCardCfg_Retrofit : IOCardCfg, IAcanthaIOCardRetrofit, IAcanthaIOCardRetrofitH2S
        {
            /// <summary>
            /// Each count below sets the length of one channel array; the three output groups share
            /// a single discrete-output array.
            /// </summary>
            private const int RETROFIT_DI_CHANNEL_MAX = 5;
            private const int RETROFIT_DO_VALVE_CHANNEL_MAX = 4;
            private const int RETROFIT_DO_RELAY_CHANNEL_MAX = 4;
            private const int RETROFIT_DO_SOLENOID_CHANNEL_MAX = 4;
            private const int RETROFIT_AO_CHANNEL_MAX = 2;
            private const int RETROFIT_FO_CHANNEL_MAX = 2;
            /// <summary>
            /// 4 valves + 4 relays + 4 solenoids = 12 discrete outputs.
            /// </summary>
            private const int RETROFIT_DO_CHANNEL_MAX = RETROFIT_DO_VALVE_CHANNEL_MAX + RETROFIT_DO_RELAY_CHANNEL_MAX + RETROFIT_DO_SOLENOID_CHANNEL_MAX;
            public const int Sz = 1508;

            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            [ObjectID(218)] [DeviceArray(typeof(ChannelCfg_DI), RETROFIT_DI_CHANNEL_MAX, false, false, false)]
            private DTArray<ChannelCfg_DI> discreteInputs;
            [ObjectID(217)] [DeviceArray(typeof(ChannelCfg_AO), RETROFIT_AO_CHANNEL_MAX, false, false, false)]
            private DTArray<ChannelCfg_AO> analogOutputs;
            [ObjectID(219)] [DeviceArray(typeof(ChannelCfg_DO), RETROFIT_DO_CHANNEL_MAX, false, false, false)]
            private DTArray<ChannelCfg_DO> discreteOutputs;
            [ObjectID(221)] [DeviceArray(typeof(ChannelCfg_FO), RETROFIT_FO_CHANNEL_MAX, false, false, false)] 
            private DTArray<ChannelCfg_FO> frequencyOutputs;
            /// <summary>
            /// Embedded module held as a direct field rather than in an array; H2SCard exposes it
            /// as an interface.
            /// </summary>
            private IOCardCfg_H2SModule h2sModule;

            public override string Name
            {
                get { return name.Value; }
                set { name.Translate(value); }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.Retrofit; }
            }

            public IAcanthaIOCardH2SModule H2SCard
            {
                get { return h2sModule; }
            }

            public IOCardCfg_Retrofit(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                // The card's own base initialisation runs before the module and the channel arrays
                // are set up.
                base.Initialize();

                // The embedded H2S module is initialised explicitly along with this card.
                h2sModule.Initialize();
                
                for (int index = 0; index < discreteInputs.Count; index++)
                {
                    // Default names come from App.GetDefaultName using the array index, type and
                    // direction.
                    discreteInputs[index].Name = App.GetDefaultName(index, edbChannelType.Discrete, edbDataDirection.Input);
                    discreteInputs[index].SetIOOrdinal(index);
                    discreteInputs[index].SetThreadID(2);
                }

                for (int index = 0; index < analogOutputs.Count; index++)
                {
                    analogOutputs[index].Name = App.GetDefaultName(index, edbChannelType.Analog, edbDataDirection.Output);
                    analogOutputs[index].SetIOOrdinal(index);
                    analogOutputs[index].SetThreadID(2);
                }

                // nameIL walks one shared array: indexes 0 to 3 are valves, 4 to 7 relays, 8 to 11
                // solenoids, each group numbered from 1.
                int nameIL = 0;
                // With nameIL at 4 after the valves, the first relay loop writes "Relay #1" into
                // slot 4, and the solenoids start at slot 8.
                for (int index = 0; index < RETROFIT_DO_VALVE_CHANNEL_MAX; index++) discreteOutputs[nameIL++].Name = string.Format("Valve #{0}", index + 1);
                for (int index = 0; index < RETROFIT_DO_RELAY_CHANNEL_MAX; index++) discreteOutputs[nameIL++].Name = string.Format("Relay #{0}", index + 1);
                for (int index = 0; index < RETROFIT_DO_SOLENOID_CHANNEL_MAX; index++) discreteOutputs[nameIL++].Name = string.Format("Solenoid #{0}", index + 1);
                for (int chIdx = 0; chIdx < RETROFIT_DO_CHANNEL_MAX; chIdx++) {
                    // GetAbsItem is used so numbering covers all twelve outputs even when a flex
                    // map hides the valve channels.
                    ChannelCfg_DO ch = discreteOutputs.GetAbsItem(chIdx);
                    ch.SetIOOrdinal(chIdx);
                    ch.SetThreadID(2);
                }

                // Frequency outputs are numbered from 0 independently of the other channel arrays.
                for (int index = 0; index < frequencyOutputs.Count; index++)
                {
                    frequencyOutputs[index].Name = App.GetDefaultName(index, edbChannelType.Frequency, edbDataDirection.Output);
                    frequencyOutputs[index].SetIOOrdinal(index);
                    frequencyOutputs[index].SetThreadID(2);
                }
            }

            public override void Validate()
            {
                // The batch covers base.Validate and every channel change below.
                App.BeginUpdate();

                base.Validate();

                for (int index = 0; index < discreteInputs.Count; index++)
                {
                    discreteInputs[index].SetIOOrdinal(index);
                    discreteInputs[index].SetThreadID(2);
                }

                for (int index = 0; index < analogOutputs.Count; index++)
                {
                    analogOutputs[index].SetIOOrdinal(index);
                    analogOutputs[index].SetThreadID(2);
                }

                // GetAbsItem again ignores any flex map, so all twelve outputs keep ordinals 0 to
                // 11 even while valves are hidden.
                for (int chIdx = 0; chIdx < RETROFIT_DO_CHANNEL_MAX; chIdx++) {
                    ChannelCfg_DO ch = discreteOutputs.GetAbsItem(chIdx);
                    ch.SetIOOrdinal(chIdx);
                    ch.SetThreadID(2);
                }

                for (int index = 0; index < frequencyOutputs.Count; index++)
                {
                    frequencyOutputs[index].SetIOOrdinal(index);
                    frequencyOutputs[index].SetThreadID(2);
                }

                // CancelUpdates closes the batch without raising update notices for the reasserted
                // values.
                App.CancelUpdates();
            }

            public override void XRef()
            {
                // The module's XRef runs first so its detector-enable state is settled before this
                // card's channel list and flex map are built from it.
                h2sModule.XRef();
                // Builds a fresh channel list on every call rather than editing the previous
                // allChannels.
                List<ChannelCfg> list = new List<ChannelCfg>();
                _getChannels(this, list);
                
                // When neither detector is enabled the full discrete-output set is shown;
                // otherwise a flex map limits it to the relay and solenoid channels, indexes 4 to
                // 11, and the valve channels are dropped from the channel list.
                if(!h2sModule.Detector1Enable && !h2sModule.Detector2Enable) 
                    discreteOutputs.SetFlexMap(null);   //relay & solenoid are enabled
                else
                {
                    // if at least one detector is enabled, then the valve driver is enabled. We do not want to show
                    // the channels for the valve driver in Run View.
                    List<int> map = new List<int>();
                    // The map lists absolute indexes 4 to 11, eight entries, so only relays and
                    // solenoids stay visible.
                    for(int idx=RETROFIT_DO_VALVE_CHANNEL_MAX; idx<RETROFIT_DO_CHANNEL_MAX; idx++) 
                        map.Add(idx);
                    discreteOutputs.SetFlexMap(map);
                    for(int index=0; index<list.Count; index++)
                    {
                        // Valve outputs are the first RETROFIT_DO_VALVE_CHANNEL_MAX discrete
                        // outputs, so an IOOrdinal below 4 identifies them; this depends on
                        // Initialize and Validate numbering the outputs 0 to 11 in array order.
                        if (list[index].IOType == edbChannelType.Discrete && list[index].IODirection == edbDataDirection.Output && list[index].IOOrdinal < RETROFIT_DO_VALVE_CHANNEL_MAX) {
                            // The index is stepped back after RemoveAt so the item that slides
                            // into this slot is still checked.
                            list.RemoveAt(index);
                            index--;
                        }
                    }
                }
                // allChannels is replaced on every XRef, so anything holding the previous array
                // keeps a stale list.
                allChannels = list.ToArray();
            }

            /// <summary>
            /// Signature is zeroed before writing, as on the other cards.
            /// </summary>
            public override void Write(Stream stream)
            {
                signature.Value = 0;
                base.Write(stream);
            }

            #endregion
        }

        #endregion

        #region IOCardCfg_OvenController

        /// <summary>
        /// Oven controller card with two PID blocks and two frequency outputs; its two one-bit
        /// flags are not exposed by any member here.
        /// </summary>
        public class IOCardCfg_OvenController : IOCardCfg, IAcanthaIOCardOvenController
        {
            /// <summary>
            /// Five single-precision PID settings, each exposed as text through Text and Translate.
            /// </summary>
            public class PID : DeviceObject, IAcanthaIOPID
            {
                /// <summary>
                /// Five single-precision values, 5 × 4 = 20 bytes.
                /// </summary>
                public const int Sz = 5 * sizeof(float);   //PID
                private DTSingle setpoint;
                private DTSingle pGain;
                private DTSingle iGain;
                private DTSingle dGain;
                private DTSingle windUp;

                /// <summary>
                /// Each setting carries its own ObjectID, 96 to 100 in declaration order.
                /// </summary>
                [ObjectID(96)] public string Setpoint { get { return setpoint.Text; } set { setpoint.Translate(value); } }
                [ObjectID(97)] public string ProportionalGain { get { return pGain.Text; } set { pGain.Translate(value); } }
                [ObjectID(98)] public string IntegralGain { get { return iGain.Text; } set { iGain.Translate(value); } }
                [ObjectID(99)] public string DerivativeGain { get { return dGain.Text; } set { dGain.Translate(value); } }
                [ObjectID(100)] public string Windup { get { return windUp.Text; } set { windUp.Translate(value); } }

                public PID(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
            }

            public const int Sz = 240;

            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            /// <summary>
            /// Two one-bit fields packed into a uint.
            /// </summary>
            [BitField(new int[] { 1,1 })] private DTBitFields<uint> flags;
            /// <summary>
            /// Two separate PID blocks declared in turn, exposed as PID1 and PID2.
            /// </summary>
            private PID pid1;
            private PID pid2;
            [ObjectID(221)] [DeviceArray(typeof(ChannelCfg_FO), 2, false, false, false)]
            private DTArray<ChannelCfg_FO> frequencyOutputs;

            public override string Name
            {
                get { return name.Value; }
                set { name.Translate(value); }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.OvenController; }
            }

            /// <summary>
            /// Returned as the IAcanthaIOPID interface so callers see only the text properties.
            /// </summary>
            public IAcanthaIOPID PID1
            {
                get { return pid1; }
            }

            public IAcanthaIOPID PID2
            {
                get { return pid2; }
            }

            public IOCardCfg_OvenController(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                base.Initialize();

                // Only the frequency outputs need names and ordinals; the PID blocks get no extra
                // setup here.
                for (int index = 0; index < frequencyOutputs.Count; index++)
                {
                    frequencyOutputs[index].Name = App.GetDefaultName(index, edbChannelType.Frequency, edbDataDirection.Output);
                    frequencyOutputs[index].SetIOOrdinal(index);
                    frequencyOutputs[index].SetThreadID(2);
                }
            }

            public override void Validate()
            {
                App.BeginUpdate();

                // base.Validate runs inside the batch, so its changes are cancelled with the
                // output updates.
                base.Validate();

                for (int index = 0; index < frequencyOutputs.Count; index++)
                {
                    frequencyOutputs[index].SetIOOrdinal(index);
                    frequencyOutputs[index].SetThreadID(2);
                }

                App.CancelUpdates();
            }

            public override void Write(Stream stream)
            {
                // Signature is zeroed before writing.
                signature.Value = 0;
                base.Write(stream);
            }

            #endregion
        }

        #endregion

        #region IOCardCfg_ADFIO

        /// <summary>
        /// ADFIO card with four individually declared channels whose IO ordinals are counted per
        /// internal type, not per card.
        /// </summary>
        public class IOCardCfg_ADFIO : IOCardCfg, IAcanthaIOCardADFIO
        {
            public const int Sz = 356;

            private DTUInt32 signature;
            [FieldSize(2, 20)] private DTANSIString name;
            /// <summary>
            /// Four separate fields rather than an array, so each helper below touches them one by
            /// one in the order ch1 to ch4.
            /// </summary>
            private ChannelCfg_ADFIO ch1;
            private ChannelCfg_ADFIO ch2;
            private ChannelCfg_ADFIO ch3;
            private ChannelCfg_ADFIO ch4;

            public override string Name
            {
                get { return name.Value; }
                set { name.Translate(value); }
            }

            public override edbCardType CardType
            {
                get { return edbCardType.ADFIO; }
            }

            /// <summary>
            /// Each channel is returned as the IAcanthaADFIOChannelCfg interface.
            /// </summary>
            public IAcanthaADFIOChannelCfg Channel1
            {
                get { return ch1; }
            }

            public IAcanthaADFIOChannelCfg Channel2
            {
                get { return ch2; }
            }

            public IAcanthaADFIOChannelCfg Channel3
            {
                get { return ch3; }
            }

            public IAcanthaADFIOChannelCfg Channel4
            {
                get { return ch4; }
            }

            public IOCardCfg_ADFIO(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            #region overrides

            public override void Initialize()
            {
                // Ordinals are assigned before default names because the names are built from
                // IOOrdinal, type and direction.
                _align(this);
                // Default names reflect the per-type ordinals just assigned; two channels of one
                // type get ordinals 0 and 1 and so different names.
                ch1.Name = App.GetDefaultName(ch1.IOOrdinal, ch1.IOType, ch1.IODirection);
                ch2.Name = App.GetDefaultName(ch2.IOOrdinal, ch2.IOType, ch2.IODirection);
                ch3.Name = App.GetDefaultName(ch3.IOOrdinal, ch3.IOType, ch3.IODirection);
                ch4.Name = App.GetDefaultName(ch4.IOOrdinal, ch4.IOType, ch4.IODirection);
                // base.Initialize runs last here, after the names are set, whereas the other cards
                // call it first.
                base.Initialize();
            }

            public override void Validate()
            {
                App.BeginUpdate();
                // Ordinals are recomputed on each validation because a channel's internal type may
                // have changed since the last pass.
                _align(this);
                base.Validate();
                App.CancelUpdates();
            }

            public override void XRef()
            {
                List<ChannelCfg> list = new List<ChannelCfg>();
                _getChannels(this, list);
                // ToArray copies the list, so clearing it next leaves allChannels intact.
                allChannels = list.ToArray();
                // The same list is reused to collect the sensor subset.
                list.Clear();
                // Only channels configured as sensors go into the sensor list; allChannels keeps
                // all four.
                if (ch1.IsSensor) list.Add(ch1);
                if (ch2.IsSensor) list.Add(ch2);
                if (ch3.IsSensor) list.Add(ch3);
                if (ch4.IsSensor) list.Add(ch4);
                // If no channel is a sensor, sensors becomes an empty array rather than null.
                sensors = list.ToArray();
            }

            public override void Write(Stream stream)
            {
                signature.Value = 0;
                base.Write(stream);
            }
            #endregion

            /// <summary>
            /// Each channel's IO ordinal counts only earlier channels of the same internal type, so
            /// for types A, B, A, A the ordinals are 0, 0, 1, 2.
            /// </summary>
            private static void _align(IOCardCfg_ADFIO card)
            {
                // One counter per InternalIOType value; the cast in initChannel assumes the enum
                // values run from 0 without gaps.
                int[] ioOrdinals = new int[Enum.GetValues(typeof(InternalIOType)).Length];
                for (int i = 0; i < ioOrdinals.Length; i++) ioOrdinals[i] = 0;

                // Call order fixes the numbering: ch1 always takes ordinal 0 of its type.
                initChannel(card.ch1, ioOrdinals);
                initChannel(card.ch2, ioOrdinals);
                initChannel(card.ch3, ioOrdinals);
                initChannel(card.ch4, ioOrdinals);
            }

            private static void initChannel(ChannelCfg ch, int[] ioOrdinals)
            {
                // The internal type value is used directly as the counter index.
                int ioType = (int)ch.InternalType;
                ch.SetIOOrdinal(ioOrdinals[ioType]);
                ch.SetThreadID(2);
                // The counter advances after use: for two channels of type value 1, the first gets
                // ordinal 0 and the second ordinal 1.
                ioOrdinals[ioType]++;
            }
        }

        #endregion
        #endregion
        #region IOCardData

        /// <summary>
        /// Runtime data object for a card, linked to the configuration card it describes.
        /// </summary>
        public class IOCardDat : DeviceObject
        {
            /// <summary>
            /// Set by the constructor that takes a card, or resolved later by a subclass.
            /// </summary>
            protected IOCardCfg configReference;

            /// <summary>
            /// Stays Unknown unless a subclass overrides it.
            /// </summary>
            public virtual edbCardType CardType
            {
                get { return edbCardType.Unknown; }
            }

            public virtual IOCardCfg Config
            {
                get { return configReference; }
            }

            /// <summary>
            /// The FieldInfo is passed as null; if the card is not an IOCardCfg the as-cast leaves
            /// the link null.
            /// </summary>
            public IOCardDat(IDeviceObject pIObj, int id, uint offset, int index, IAcanthaIOCard hCfg) : base(pIObj, id, offset, index, null)
            {
                this.configReference = hCfg as IOCardCfg;
            }

            /// <summary>
            /// This constructor leaves the config link null; IOCardDat_H2SSensor resolves it on
            /// first access.
            /// </summary>
            public IOCardDat(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) {}
        }

        #region IOCardData_SensorStats

        /// <summary>
        /// Per-sensor statistics block read from the device; it derives from DeviceObject directly
        /// and exposes read-only values.
        /// </summary>
        public class IOCardDat_SensorStats : DeviceObject
        {
            #region fields

            /// <summary>
            /// Indexes 0 to 11 match flags' twelve widths: 0 to 7 are one-bit, SlopeWd and ReadCode
            /// four bits, AvLag and Gain eight bits each.
            /// </summary>
            private const int bfHasLoaded = 0;
            private const int bfCalComplete = 1;
            private const int bfUpdated = 2;
            private const int bfFail = 3;
            private const int bfInhibit = 4;
            private const int bfSummation = 5;
            private const int bfPkNegative = 6;
            private const int bfPkTerminateOnWd = 7;
            private const int bfSlopeWd = 8;
            private const int bfReadCode = 9;
            private const int bfAvLag = 10;
            private const int bfGain = 11;
            public const int Sz = 24;

            [ObjectID(48)] private DTAnalysisTicks1000 elapsedTime;
            private DTUInt32 cycleIndex;
            [ObjectID(13)] private DTSingle scaledReading;
            private DTUInt32 sampleCount;
            /// <summary>
            /// One byte split into a 3-bit field and a 5-bit field, so MachineID ranges over 0 to 7
            /// and AnalysisID over 0 to 31.
            /// </summary>
            [BitField(new int[] { 3, 5 })] private DTBitFields<byte> ids;
            private DTByte sampleInterval;
            private DTByte sensorClass;
            [ObjectID(929)] private DTByte failCode;
            [BitField(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 4, 4, 8, 8 })]
            private DTBitFields<uint> flags;

            #endregion

            public uint ElapsedMilliseconds
            {
                // Returns the raw stored value of the ticks field; ElapsedTime gives the field's
                // text form instead.
                get { return elapsedTime.Value; }
            }

            public String ElapsedTime
            {
                get { return elapsedTime.Text; }
            }

            public float Reading
            {
                get { return scaledReading.Value; }
            }

            public uint MachineID
            {
                // Field 0 of ids, the 3-bit part.
                get { return ids[0]; }
            }

            public uint AnalysisID
            {
                get { return ids[1]; }
            }

            public byte FailCode
            {
                get { return failCode.Value; }
            }

            public bool Online
            {
                // A machine ID below NotInstalled is treated as online.
                get { return ((ids[0] < (int)edbMachineID.NotInstalled) ? true : false); }
            }

            /// <summary>
            /// Placement-only constructor; all values come from the stored fields.
            /// </summary>
            public IOCardDat_SensorStats(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) {}
        }

        #endregion

        public partial class IOCardDat_H2SSensor : IOCardDat
        {
            #region  fields

            public const int Sz = 140;

            private bool isSensor1;
            /// <summary>
            /// Raw status word exposed unchanged through CardStatus.
            /// </summary>
            private DTUInt32 cardStatus;
            [ObjectID(72)] private DTSingle degreesC;
            [ObjectID(925)] private DTSingle vRefMv;
            /// <summary>
            /// Nested statistics block; its Online and FailCode values drive the State text.
            /// </summary>
            [ObjectID(920)] private IOCardDat_SensorStats stats;
            private DTByte state;
            [FieldSize(1, 3)] private DTBytes spare;
            [ObjectID(921)] private DTSingle dac16;
            private DTSingle vRef;
            [ObjectID(922)] private DTSingle iLED;
            /// <summary>
            /// The live readings and tick stamps below are followed by latched_ copies in the same
            /// order that reuse the same ObjectID values.
            /// </summary>
            [ObjectID(356)] private DTSingle mVOnLongTapeRun;
            [ObjectID(376)] private DTSingle mVOnMotorStart;
            private DTAnalysisTicks1000 tkOnMotorStart;
            [ObjectID(377)] private DTSingle mVOnMotorStop;
            private DTAnalysisTicks1000 tkOnMotorStop;
            private DTSingle mVOnZero;
            private DTAnalysisTicks1000 tKOnZero;
            [ObjectID(358)] private DTSingle mVOnStart;
            private DTAnalysisTicks1000 tKOnStart;
            [ObjectID(360)] private DTSingle mVOnEnd;
            private DTAnalysisTicks1000 tKOnEnd;
            [ObjectID(338)] private DTSingle rra;
            [ObjectID(376)] private DTSingle latched_mVOnMotorStart;
            private DTAnalysisTicks1000 latched_tkOnMotorStart;
            [ObjectID(377)] private DTSingle latched_mVOnMotorStop;
            private DTAnalysisTicks1000 latched_tkOnMotorStop;
            private DTSingle latched_mVOnZero;
            private DTAnalysisTicks1000 latched_tKOnZero;
            [ObjectID(358)] private DTSingle latched_mVOnStart;
            private DTAnalysisTicks1000 latched_tKOnStart;
            [ObjectID(360)] private DTSingle latched_mVOnEnd;
            private DTAnalysisTicks1000 latched_tKOnEnd;

            #endregion

            public override edbCardType CardType
            {
                // Reports the same card type as the H2S sensor configuration sub-card.
                get { return edbCardType.H2SSensor; }
            }

            public override IOCardCfg Config
            {
                // The config link is looked up on first use and cached.
                get { if (configReference == null) configReference = _getConfig(); return configReference; }
            }

            public uint CardStatus
            {
                get { return cardStatus.Value; }
            }

            public float CardTemperature
            {
                get { return degreesC.Value; }
            }

            /// <summary>
            /// The same stats object is returned each time, so callers see its current values.
            /// </summary>
            public IOCardDat_SensorStats Stats
            {
                get { return stats; }
            }

            public string State
            {
                get
                {
                    // State values past the name table fall back to its last entry.
                    string ret = states[state.Value < states.Length ? state.Value : states.Length - 1];
                    // Offline and fail-code suffixes are exclusive: a fail code is added only when
                    // online and only for codes 1 to 3, so code 2 online appends failCodeText[2]
                    // while any code offline appends "(Offline)".
                    if (!stats.Online) ret += "(Offline)";
                    else if (stats.FailCode >= 1 && stats.FailCode <= 3) ret += failCodeText[stats.FailCode];
                    return ret;
                }
            }
        }

        #endregion
    }
}
