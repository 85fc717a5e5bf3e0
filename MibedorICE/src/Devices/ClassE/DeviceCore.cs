/*
 * Drives one class of controller over a CommAPI link. It builds 32-bit access keys, with the
 * access code in the top seven bits and the offset below, sends control writes, and turns alarm
 * and user archive records into display text. Live charting is a chain of asynchronous callbacks:
 * StartRecordingData reads the blackbox archive header, a registered sample reader then polls
 * sample blocks and parses 20-byte ADC records, and cycle flags start a results job that reads
 * analysis archive records until one falls inside the cycle's time window. Every charting callback
 * checks the shared chartCollectionCancel flag, and CancelRecordingDataPoll stops the chain. The
 * remaining methods build analysis, raw data and calibration reports from groups of results.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Utilities.Formatting;
using Mibedor.ICE.Calculations;

namespace Mibedor.ICE.Devices.ClassE
{
    /// <summary>
    /// Holds the live-charting state (the cancel flag, one-shot poll guards and a reused ADC
    /// record) next to static key and attribute helpers. Most instance methods reach device
    /// sections through the inherited _lookupBySection, _lookupByNativeCode and iApp members, and
    /// they send through myLink.
    /// </summary>
    internal class DeviceCore : UICoreDevice
    {
        /// <summary>
        /// Byte size reported by ArchiveSize; the value is used as given.
        /// </summary>
        private const uint ArchiveSz = 50020352;

        /// <summary>
        /// User archives start at 6. _getArchiveID maps an archive's Ordinal n to 6 + n, and
        /// ArchiveKeyCreateKey subtracts 6 again to place the archive number in the key. For
        /// example, Ordinal 2 gives User3 (8) and archive number 2.
        /// </summary>
        public enum ArchiveID : byte
        {
            Alarms = 0,
            Blackbox = 1,
            Calibration = 2,
            Analysis = 3,
            User1 = 6,
            User2 = 7,
            User3 = 8,
            User4 = 9,
            User5 = 10,
            User6 = 11,
            User7 = 12,
            User8 = 13,
            User9 = 14,
            User10 = 15
        }

        /// <summary>
        /// Each code is a single bit. _systemCommand turns the code into its bit position, so 0x08
        /// becomes bit 3, and writes one byte to that bit of the control area.
        /// </summary>
        private enum CommandCode : byte
        {
            AbortQueue = 0x01,
            ClearLatches = 0x02,
            Bypass = 0x04,
            Halt = 0x08,
            LongTape = 0x10,
            AbortAnalysis1 = 0x20,
            AbortAnalysis2 = 0x40,
            Unused1 = 0x80
        }

        private enum StreamCode : byte
        {
            ManualSelect = 0x01,
            GUISelect = 0x02,
            PopFromQueue = 0x04,
            Continuous = 0x80,
        }

        /// <summary>
        /// One blackbox sample. The two 28-bit readings share their 32-bit words with a 4-bit index
        /// and 4-bit flags in the top nibble. The timestamp is not read from the record; the caller
        /// supplies it.
        /// </summary>
        public struct ADCRecord : MultiChannelChartRecorder.IADCRecord
        {
            public const int Sz = 24;

            private UInt32 timestamp;
            private Byte adcIndex;
            private Byte flags;

            private Int32 adc32_1;
            private Int32 adc32_2;

            private UInt16 adc16;

            private UInt16 adc14_1;
            private UInt16 adc14_2;
            private UInt16 adc14_3;
            private UInt16 adc14_4;

            private UInt16 dis;

            private UInt16 dos;

            public UInt32 Timestamp
            {
                get { return timestamp; }
            }

            public Byte ADCIndex
            {
                get { return adcIndex; }
            }

            public Byte Flags
            {
                get { return flags; }
            }

            public Int32 ADC32_1
            {
                get { return adc32_1; }
            }

            public Int32 ADC32_2
            {
                get { return adc32_2; }
            }

            public UInt16 ADC16
            {
                get { return adc16; }
            }

            public UInt16 ADC14_1
            {
                get { return adc14_1; }
            }

            public UInt16 ADC14_2
            {
                get { return adc14_2; }
            }

            public UInt16 ADC14_3
            {
                get { return adc14_3; }
            }

            public UInt16 ADC14_4
            {
                get { return adc14_4; }
            }

            public UInt16 Dis
            {
                get { return dis; }
            }

            /// <summary>
            /// Reads a shorter 15-byte layout: two packed words, three 16-bit readings and one byte
            /// for dis. The last two 14-bit readings come from ai1 and ai2 instead of the stream,
            /// and dos keeps whatever value rec already held.
            /// </summary>
            public static void Parse1(ref ADCRecord rec, Stream stream, UInt32 ts, UInt16 ai1, UInt16 ai2)
            {
                UInt32 temp = Serialization.ReadUInt32(stream);
                // The low 28 bits are the reading and the top 4 bits are the index. For the word
                // 0x30000123, adc32_1 is 0x123 and adcIndex is 3. The mask keeps the reading
                // non-negative after the cast to Int32.
                rec.adc32_1 = (Int32)(temp & 0x0FFFFFFF);
                rec.adcIndex = (Byte)(temp >> 28);

                temp = Serialization.ReadUInt32(stream);
                rec.adc32_2 = (Int32)(temp & 0x0FFFFFFF);
                // The second word is split the same way. Its top nibble becomes the flags that
                // onRxSampleData tests with 0x01, 0x02, 0x04 and 0x08.
                rec.flags = (Byte)(temp >> 28);

                rec.adc16 = Serialization.ReadUInt16(stream);

                rec.adc14_1 = Serialization.ReadUInt16(stream);
                rec.adc14_2 = Serialization.ReadUInt16(stream);

                rec.adc14_3 = ai1;
                rec.adc14_4 = ai2;

                rec.dis = Serialization.ReadByte(stream);

                rec.timestamp = ts;
            }

            /// <summary>
            /// Reads the full 20-byte layout (4+4+2+2+2+1+1+2+2), which is why onRxSampleData only
            /// parses while at least 20 bytes remain. The fields are filled in place through ref,
            /// so one struct can be reused for every record.
            /// </summary>
            public static void Parse(ref ADCRecord rec, Stream stream, UInt32 ts)
            {
                UInt32 temp = Serialization.ReadUInt32(stream);
                rec.adc32_1 = (Int32)(temp & 0x0FFFFFFF);
                rec.adcIndex = (Byte)(temp >> 28);

                temp = Serialization.ReadUInt32(stream);
                rec.adc32_2 = (Int32)(temp & 0x0FFFFFFF);
                rec.flags = (Byte)(temp >> 28);

                rec.adc16 = Serialization.ReadUInt16(stream);

                rec.adc14_1 = Serialization.ReadUInt16(stream);
                rec.adc14_2 = Serialization.ReadUInt16(stream);

                // In this layout dos comes before dis, and each is a single byte widened to
                // UInt16.
                rec.dos = Serialization.ReadByte(stream);
                rec.dis = Serialization.ReadByte(stream);

                rec.adc14_3 = Serialization.ReadUInt16(stream);
                rec.adc14_4 = Serialization.ReadUInt16(stream);

                // Every record of one sample block gets the same base time from the caller.
                rec.timestamp = ts;
            }
        }

        /// <summary>
        /// Describes the alarm archive as an IUserArchive with fixed 12-byte records, up to MaxRecs
        /// of them, and three alarm key columns. It turns each record into a readable event line.
        /// </summary>
        private class AlarmArchive : DeviceObject, IUserArchive
        {
            public const int MaxRecs = 1024;

            [DeviceArray(typeof(DTVariableAttribute), 3, false, false, false)]
            private DTArray<IVariableAttribute> keys;

            public string Name
            {
                // The name comes from language entry 299. Writes to Name are ignored, as are
                // writes to MaxRecordCount.
                get { return Language.Name(299, App); }
                set { }
            }

            public int MaxRecordCount
            {
                get { return MaxRecs; }
                set { }
            }

            public long ConsumedArea
            {
                // Three 4-byte words per record times MaxRecs: 1024 * 3 * 4 = 12288 bytes.
                get { return MaxRecs * 3 * 4; }
            }

            public TDeviceArray<IVariableAttribute> Array
            {
                get { return keys; }
            }

            /// <summary>
            /// Matches the Parse layout: source (2) + trigger (2) + timestamp (4) + value (4) = 12
            /// bytes. GetArchiveRecordSize returns the same 12 for archives with a negative
            /// Ordinal.
            /// </summary>
            public int SizeOfRecord
            {
                get { return 12; }
            }


            /// <summary>
            /// Reads whole 12-byte records from the stream's current position and ignores a
            /// trailing partial record. Reading stops at the first record whose timestamp fails
            /// validation, so the list only receives the leading run of valid entries.
            /// </summary>
            public void Parse(MemoryStream stream, List<IArchiveRecord> list)
            {
                // Integer division drops any remainder, so a 30-byte stream yields 2 records.
                int numRecs = (int)(stream.Length / 12);

                if (numRecs > 0)
                {
                    for (int i = 0; i < numRecs; i++)
                    {
                        ushort alarmSource = Serialization.ReadUInt16(stream);
                        ushort alarmTrigger = Serialization.ReadUInt16(stream);

                        uint ts = Serialization.ReadUInt32(stream);
                        float maxValue = Serialization.ReadSingle(stream);

                        if (DTTimestamp.IsValidTimestamp(ts))
                        {
                            string eventTrapText = GetEventTriggerText(alarmSource, alarmTrigger, maxValue, App);
                            // The record number is the list's current count, so numbering
                            // continues from whatever the caller already put in the list. The raw
                            // trigger is stored alongside the formatted text.
                            ArchiveReader.Record rec = new ArchiveReader.Record(list.Count, ts, alarmTrigger, new object[] { eventTrapText });
                            list.Add(rec);
                        }
                        else
                        {
                            // An invalid timestamp ends the read; the record is not skipped and
                            // later records are not examined.
                            break;
                        }
                    }
                }
            }


            /// <summary>
            /// Binds the three key columns at offsets 0x00, 0x06 and 0x0C. The assignments are
            /// wrapped in BeginUpdate and CancelUpdates on App.
            /// </summary>
            public AlarmArchive(IDeviceObject pIObj)
                : base(pIObj, 299, 0, -4, null)
            {
                App.BeginUpdate();
                keys[0] = new DTVariableAttributeAlarm(pIObj, 0x00, 0);
                keys[1] = new DTVariableAttributeAlarm(pIObj, 0x06, 1);
                keys[2] = new DTVariableAttributeAlarm(pIObj, 0x0C, 2);
                App.CancelUpdates();
            }

            /// <summary>
            /// Splits the 16-bit source ID into a category (high byte) and a channel (low byte) and
            /// passes both to the matching formatter. For 0x0103 the category is 1, the discrete
            /// inputs, and the channel is 3, which is shown as 4 when no input setup exists.
            /// Unknown categories give one fixed text.
            /// </summary>
            static private string GetEventTriggerText(ushort targetID, ushort trigger, float value, IDeviceApplication iApp)
            {
                byte category = (byte)((targetID >> 8) & 0xFF);
                byte channel = (byte)(targetID & 0xFF);

                switch (category)
                {
                    case 0x00: // Analog Alarms
                        return _almFmt(channel, trigger, value, iApp);

                    case 0x01: // Discrete Inputs
                        return _diFmt(channel, trigger, value, iApp);

                    case 0x02: // GraphicDisplay 1
                    // Category 0x03 falls through to 0x02 and shares the first display's title.
                    case 0x03:
                        return _lcdFmt(Language.Name(411, iApp), channel, trigger, value, iApp);

                    case 0x04: // GraphicDisplay 2
                        return _lcdFmt(Language.Name(412, iApp), channel, trigger, value, iApp);

                    case 0x05: // Modbus Request
                        return _modbusFmt(channel, trigger, value, iApp);

                    case 0x06: // User Interface
                        return _uiFmt(channel, trigger, value, iApp);

                    case 0x07: // Timer Event
                        return _tmrFmt(channel, trigger, value, iApp);

                    case 0x08: // Power Failure
                        // The power failure formatter ignores channel and trigger and uses only
                        // the value.
                        return _pwrfailFmt(channel, trigger, value);

                    default:
                        return Language.Name(244);
                }
            }

            /// <summary>
            /// Returns true only for the eight single-bit types. The formatters use it to print
            /// discrete values as 0 or 1 instead of as a number.
            /// </summary>
            static private bool _isDiscrete(edbDataTypeCode dtc)
            {
                switch(dtc)
                {
                    case edbDataTypeCode.Bit0:
                    case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2:
                    case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4:
                    case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6:
                    case edbDataTypeCode.Bit7:
                        return true;
                }

                return false;
            }


            /// <summary>
            /// A zero trigger picks one text and every non-zero trigger picks the other.
            /// </summary>
            static private string _codeTxt(ushort trigger, IDeviceApplication iApp)
            { return trigger == 0 ? Language.Name(304, iApp) : Language.Name(303, iApp); }

            /// <summary>
            /// Looks up the alarm setup for the channel in section 19. Without one, the description
            /// falls back to the 1-based channel number and the key path is empty. For a discrete
            /// key a value of 0 prints 0 and any other value prints 1; otherwise the value goes
            /// through DTSingle.Format.
            /// </summary>
            static private string _almFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IAlarm iAlm = (iApp[19u] as IAlarms).AlarmSetups[channel];

                string desc = iAlm != null ? iAlm.Desc : string.Format("{0}", channel + 1);
                string key = iAlm != null ? iAlm.Key.ObjectPath : string.Empty;
                // With no setup there is no key to cast, so the value is printed as analog.
                bool isD = iAlm != null ? _isDiscrete((DeviceCore.GetCast(iAlm.Key.Attribute))) : false;

                if (isD)
                    return string.Format("{0} - {1} {2}, {3} = {4}"
                            , Language.Name(409, iApp)
                            , desc
                            , _codeTxt(trigger, iApp)
                            , key
                            , value == 0 ? 0 : 1);
                else
                    return string.Format("{0} - {1} {2}, {3} = {4}"
                            , Language.Name(409, iApp)
                            , desc
                            , _codeTxt(trigger, iApp)
                            , key
                            , DTSingle.Format(value));
            }

            /// <summary>
            /// Looks up the discrete input in section 12. A missing input is named by its 1-based
            /// channel number and handled as Standard mode.
            /// </summary>
            static private string _diFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDiscreteIn iDi = (iApp[12u] as IDiscreteIns).DiscreteInputs[channel];

                string text = iDi != null ? iDi.Name : string.Format("{0}", channel + 1);
                switch(iDi != null ? iDi.Mode : edbInputDiscreteAction.Standard)
                {
                    // Bypass inputs add the trigger text and a second fixed label. Acknowledge
                    // inputs print no trigger text at all. Every other mode prints the label, the
                    // name and the trigger text.
                    case edbInputDiscreteAction.Bypass:
                        return string.Format("{0} {1} {2} {3}", Language.Name(410, iApp), text, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    case edbInputDiscreteAction.Acknowledge:
                        return string.Format("{0} {1} {2}", Language.Name(410, iApp), text, Language.Name(417, iApp));
                }

                return string.Format("{0} {1} {2}", Language.Name(410, iApp), text, _codeTxt(trigger, iApp));
            }

            /// <summary>
            /// Formats an event from a display item in section 18. A channel at or beyond the
            /// display's item count prints only the title, the trigger text and a fixed label,
            /// without indexing the array.
            /// </summary>
            static private string _lcdFmt(string title, byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IGraphicDisplay iG = iApp[18u] as IGraphicDisplay;

                if (channel >= iG.Array.Count)
                    return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), Language.Name(416, iApp));

                IGraphicDisplayItem iS = iG.Array[channel];

                string text = iS != null ? iS.Caption : string.Format("{0}", channel + 1);
                string key = iS != null ? iS.Key.ObjectPath : string.Empty;
                bool isD = iS != null ? _isDiscrete((DeviceCore.GetCast(iS.Key.Attribute))) : false;

                // Discrete items print the on/off text and the key path. Analog items print a
                // fixed label, the key path and the value.
                if (isD)
                    return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), key);

                return string.Format("{0} {1} {2} = {3}", title, Language.Name(418, iApp), key, DTSingle.Format(value));
            }

            /// <summary>
            /// The trigger packs two fields: bits 1 and up are the slave register index and bit 0
            /// is the discrete state. For trigger 7 the index is 3 and the state bit is 1, which
            /// prints the non-zero text.
            /// </summary>
            static private string _modbusFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IModbusSlave iM = iApp[17u] as IModbusSlave;

                int index = trigger >> 1;

                IVariableAttribute iV = iM.Array[index];
                int alias = iM.GetAlias(index);

                // Channels 0 to 3 get a numbered title, so channel 2 shows as 3. Any higher
                // channel uses one shared label.
                string titleA = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                string titleB = string.Format("{0}, {1} ({2})", titleA, Language.Name(413, iApp), alias);

                string key = iV != null ? iV.ObjectPath : Language.Name(244, iApp);
                bool isD = iV != null ? _isDiscrete((DeviceCore.GetCast(iV.Attribute))) : false;

                if (isD)
                    return string.Format("{0} {1} {2}", titleB, _codeTxt((ushort)(trigger & 1), iApp), key);

                // Analog registers always use the non-zero trigger text, whatever bit 0 holds.
                return string.Format("{0} {1} {2} = {3}", titleB, _codeTxt(1, iApp), key, DTSingle.Format(value));
            }

            /// <summary>
            /// On channel 254, triggers 1 to 4 map to fixed messages and any other trigger gives an
            /// empty string. On other channels the trigger holds a state in bit 0 and a bit offset
            /// above it. Trigger 21 gives state 1 and bit offset 10, which is byte 1, bit 2 of
            /// section 33, and that location is turned into a variable path.
            /// </summary>
            static private string _uiFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                if (channel == 254)
                {
                    switch (trigger)
                    {
                        case 1: return Language.Name(577, iApp);
                        case 2: return Language.Name(578, iApp);
                        case 3: return Language.Name(581, iApp);
                        case 4: return Language.Name(582, iApp);
                    }
                }
                else
                {
                    string title = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                    string text = _codeTxt((ushort)(trigger & 1), iApp);

                    uint offset = (uint)(trigger >> 1);
                    ushort attr = DeviceCore.CreateBitAttribute(offset);

                    // The byte offset is the bit offset divided by 8; the bit within that byte is
                    // carried in attr.
                    DTVariableAttribute iVA = new DTVariableAttribute(iApp[33u], -1, 0, -1, offset >> 3, attr);
                    return string.Format("{0}, {1} {2} {3}", title, Language.Name(414, iApp), text, iVA.ObjectPath);
                }

                return string.Empty;
            }

            /// <summary>
            /// Channel 0 selects one fixed suffix and any other channel selects another. The
            /// trigger text is always the zero-trigger text.
            /// </summary>
            static private string _tmrFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                string text = channel == 0 ? Language.Name(416) : Language.Name(421);
                return string.Format("{0} {1} {2}", Language.Name(415), _codeTxt(0, iApp), text);
            }

            static private string _pwrfailFmt(byte channel, ushort trigger, float value)
            {
                // The float value field carries the failure time, which is converted back to a
                // uint before being formatted as a timestamp.
                uint ts = Serialization.ConvertToUInt(value);
                return string.Format("{0} @ {1}", Language.Name(568), DTTimestamp.Format(ts));
            }
        }

        /// <summary>
        /// Working data for one group in the analysis report: the source group, a running total and
        /// a slot for results.
        /// </summary>
        private struct analysisData
        {
            public AnalysisReportGroup RptGroup;

            public float UTotal;

            public GasDataSet.Result Results;

            public analysisData(AnalysisReportGroup rpt)
            {
                RptGroup = rpt;
                UTotal = 0;
                Results = null;
            }

            /// <summary>
            /// One component row keyed by PivotID, holding a raw value, a normalized value and the
            /// derived physical figures.
            /// </summary>
            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;

                public float[] Physicals;

                public Record(int pvtID)
                {
                    PivotID = pvtID;
                    UValue = NValue = 0;
                    Physicals = null;
                }

                /// <summary>
                /// The clone keeps only PivotID. Its UValue and NValue are zero and Physicals is
                /// null.
                /// </summary>
                public Record Clone()
                {
                    Record rec = new Record(PivotID);
                    return rec;
                }


                /// <summary>
                /// Builds one physical figure per requested property index as NValue × 0.01 × that
                /// property's constant for this pivot. With NValue 85 and a constant of 16.04, the
                /// figure is 0.85 × 16.04 = 13.634. Each call replaces Physicals with a new array.
                /// </summary>
                public void CollectData(int[] phyIndicies, IPhysicalProperties rows)
                {
                    Physicals = new float[phyIndicies.Length];
                    for (int i = 0; i < phyIndicies.Length; i++)
                    {
                        float c = rows.Properties[phyIndicies[i]].Constants[PivotID];
                        Physicals[i] = NValue * .01f * c;
                    }
                }
            }
        }

        /// <summary>
        /// Groups report data by stream; Get keeps one entry per stream ID in the caller's list.
        /// </summary>
        private class streamData
        {
            public int StreamID;
            public string Name;
            public Record[] Rows;

            public streamData(analysisData ad)
            {
            }

            public void Update(analysisData ad)
            {

            }

            /// <summary>
            /// One named report row with its collected values, which are later passed to
            /// _formatStats.
            /// </summary>
            public struct Record
            {
                public string Name;
                public List<float> Recs;

                public Record(string name)
                {
                    Name = name;
                    Recs = new List<float>();
                }
            }

            /// <summary>
            /// Searches the list linearly for an entry whose StreamID equals the group's result
            /// stream ID. On a miss, a new entry is built from ad, appended and returned.
            /// </summary>
            public static streamData Get(analysisData ad, List<streamData> list)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].StreamID == ad.RptGroup.Results.StreamID) return list[i];

                list.Add(new streamData(ad));
                return list[list.Count - 1];
            }

        }


        /// <summary>
        /// Poll position that Sync can copy between instances.
        /// </summary>
        private UInt32 pollIndex = 0;
        /// <summary>
        /// One-shot guards, each set just before its table request is sent. The response handlers
        /// clear them whatever the outcome, and starting or cancelling a session resets them.
        /// </summary>
        private bool hasPolledForCalTable = false;
        private bool hasPolledForEventTable = false;

        private int sampleQuerySkip = 10;
        /// <summary>
        /// Set by CancelRecordingDataPoll and cleared by StartRecordingData. Every charting
        /// callback checks it before doing any work, and that check is what stops the asynchronous
        /// chain.
        /// </summary>
        private bool chartCollectionCancel = false;


        /// <summary>
        /// Copies the poll position only from another DeviceCore; any other application object
        /// leaves it unchanged.
        /// </summary>
        public void Sync(IDeviceApplication iApp)
        {
            if (iApp is DeviceCore) pollIndex = (iApp as DeviceCore).pollIndex;
        }

        #region Report Formatting



        /// <summary>
        /// Returns null for an index outside the pivot section's property list; GetPivotDesc does
        /// the same.
        /// </summary>
        public string GetPivotName(int index)
        {
            IMoleComponentsHybrid iSec = _lookupBySection[(int)SectionCode.Result_Analysis_Pivots] as IMoleComponentsHybrid;

            if (index >= 0 && index < iSec.Properties.Count)
                return iSec.Properties[index].Name;

            return null;
        }

        public string GetPivotDesc(int index)
        {
            IMoleComponentsHybrid iSec = _lookupBySection[(int)SectionCode.Result_Analysis_Pivots] as IMoleComponentsHybrid;

            if (index >= 0 && index < iSec.Properties.Count)
                return iSec.Properties[index].Description;

            return null;
        }

        /// <summary>
        /// Reads the same pivot section through the dictionary interface to get its count.
        /// </summary>
        public int GetPivotCount
        {
            get
            {
                IMoleComponentDictionary iSec = _lookupBySection[(int)SectionCode.Result_Analysis_Pivots] as IMoleComponentDictionary;
                return iSec.Properties.Count;
            }
        }

        /// <summary>
        /// Columns 0 to 7 are fixed labels and columns 8 to 11 are the section's own column names 0
        /// to 3. This matches the twelve columns of GetPhysicalConstFactor and PhysicalConstCount.
        /// Any other column gives null.
        /// </summary>
        public string GetPhysicalConstName(int columnIndex)
        {
            IMoleComponentDictionary iSec = _lookupBySection[(int)SectionCode.Result_Analysis_Pivots] as IMoleComponentDictionary;

            switch (columnIndex)
            {
                case 0: return Language.Name(488);
                case 1: return Language.Name(289);
                case 2: return Language.Name(290);
                case 3: return Language.Name(286);
                case 4: return Language.Name(296);
                case 5: return Language.Name(489);
                case 6: return Language.Name(490);
                case 7: return Language.Name(287);
                case 8: return iSec.GetColumnName(0);
                case 9: return iSec.GetColumnName(1);
                case 10: return iSec.GetColumnName(2);
                case 11: return iSec.GetColumnName(3);
            }
            return null;
        }

        /// <summary>
        /// Returns the component's property for the same column numbering as GetPhysicalConstName.
        /// An out-of-range component or column gives 0.
        /// </summary>
        public float GetPhysicalConstFactor(int columnIndex, int componentIndex)
        {
            IMoleComponentDictionary iSec = _lookupBySection[(int)SectionCode.Result_Analysis_Pivots] as IMoleComponentDictionary;

            if (componentIndex >= 0 && componentIndex < iSec.Properties.Count)
            {
                IMoleComponentDictionaryItem iItem = iSec.Properties[componentIndex];
                switch (columnIndex)
                {
                    case 0: return iItem.MolarMass;
                    case 1: return iItem.IdealGrossHV;
                    case 2: return iItem.IdealNetHV;
                    case 3: return iItem.ZFactor;
                    case 4: return iItem.GPM;
                    case 5: return iItem.GrossBTU;
                    case 6: return iItem.NetBTU;
                    case 7: return iItem.IdealGasRelativeDensity;
                    case 8: return iItem.Constant1;
                    case 9: return iItem.Constant2;
                    case 10: return iItem.Constant3;
                    case 11: return iItem.Constant4;
                }
            }

            return 0;
        }


        public int PhysicalConstCount
        {
            get { return 12; }
        }

        public IProductStream GetStream(int index)
        {
            return ((IProductStreams)_lookupByNativeCode[(int)NativeCode.Streams]).Array[index];
        }

        /// <summary>
        /// Falls back to Process when the stream slot is empty.
        /// </summary>
        public edbProductStreamType GetStreamType(int index)
        {
            IProductStream iStream = ((IProductStreams)_lookupByNativeCode[(int)NativeCode.Streams]).Array[index];
            if (iStream != null) return iStream.StrType;
            return edbProductStreamType.Process;
        }

        /// <summary>
        /// Builds a label for a queue entry from the analysis of the queued stream. Event numbers
        /// below the analysis's WaitFor count name the configured event. The next two numbers both
        /// read as Manual, and anything higher prints the name alone. With three WaitFor entries,
        /// event 3 or 4 prints "Name [Ev:Manual]". An empty analysis slot gives an empty string.
        /// </summary>
        public string GetStreamTextInQueue(ICoreResults data, int qIndex)
        {
            byte sID = data.StreamQueue[qIndex].StreamID;
            byte evt = data.StreamQueue[qIndex].Event;

            IHybridAnalysis pAnal = _getAnalysis(sID);

            if (pAnal != null)
            {
                int count = pAnal.WaitFor.Length;
                if (evt < count)
                    return string.Format("{0} [Ev:{1}]", pAnal.Name, GetEventType(pAnal.WaitFor[evt].EventIndex));
                else
                    if (evt == count)
                        return string.Format("{0} [Ev:Manual]", pAnal.Name);
                    else
                        if (evt == count + 1)
                            return string.Format("{0} [Ev:Manual]", pAnal.Name);
                        else
                            return pAnal.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// While the current stream is purging, the suffix is the remaining purge time with a minus
        /// sign; otherwise the suffix is "run of total".
        /// </summary>
        public string GetStreamTextOnAnalysis(ICoreResults data)
        {
            IProductStream iStr = this._getStream(data.CurrentStream);

            if (iStr != null)
            {
                string evt = string.Format("{0} [Ev:{1}]", iStr.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
                if (data.GetStreamState(data.CurrentStream) == edbProductStreamState.Purging)
                    return string.Format("{0} (-{1})", evt, data.PurgeTimeRemaining);
                else
                    return string.Format("{0} ({1} of {2})", evt, data.CurrentStreamRunCount, data.CurrentStreamRunTotal);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the same label from raw values, without the purge case.
        /// </summary>
        public string GetStreamTextOnAnalysis(byte streamIndex, byte eventType, byte runIndex, byte totalRuns)
        {
            IProductStream iStr = this._getStream(streamIndex);

            if (iStr != null)
            {
                string evt = string.Format("{0} [Ev:{1}]", iStr.Name, DeviceEvents.ToClass(eventType));
                return string.Format("{0} ({1} of {2})", evt, runIndex, totalRuns);
            }

            return string.Empty;
        }

        public string GetStreamTextOnAnalysis(IAnalysisResult iRes)
        {
            if (iRes != null)
            {
                IProductStream iStr = _getStream(iRes.StreamID);
                if (iStr != null)
                    return string.Format("{0} ({1} of {2})", iStr.Name, iRes.RunIndex, iRes.TotalRuns);
            }

            return string.Empty;
        }

        public string GetStreamTextOnPurge(ICoreResults data)
        {
            IProductStream iStr = _getStream(data.PurgingStream);
            return iStr != null ? iStr.Name : string.Empty;
        }

        /// <summary>
        /// Reads the table for the analysis from the calibration tables section.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo(byte analysisID)
        {
            IHybridMoleComponentCalTables iCal = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            return iCal.GetTable((int)analysisID);
        }

        /// <summary>
        /// Returns null when analysisID is past the end of the table list.
        /// </summary>
        public ITimedEventTable GetTimedEvents(byte analysisID)
        {
            ITimedEventTables iTES = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            return analysisID < iTES.Array.Count ? iTES.Array[analysisID] : null;
        }

        public int StreamCount
        {
            get { return (_lookupBySection[(int)SectionCode.Inputs_ProdStream] as IProductStreams).Array.Count; }
        }

        /// <summary>
        /// Maps indexes the same way as GetStreamTextInQueue: configured events first, then two
        /// indexes that both mean Manual, then Invalid.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType(byte index)
        {
            IMonitoredEvents iPevt = _lookupBySection[(int)SectionCode.Setup_Events_ProdEvents] as IMonitoredEvents;
            if (index < iPevt.MonitoredEvents.Count) return iPevt.MonitoredEvents[index].Event;
            else
                if (index == iPevt.MonitoredEvents.Length) return DeviceEvents.edbClassification.Manual;
                else
                    if (index == iPevt.MonitoredEvents.Length + 1) return DeviceEvents.edbClassification.Manual;
                    else return DeviceEvents.edbClassification.Invalid;
        }


        /// <summary>
        /// Parses the text into the customer info object, serializes it into a new stream and
        /// writes it at offset 0 of the customer info area. The result is reported through
        /// callback.
        /// </summary>
        public void WriteCustomerInfo(string text, CommAPI.OnReceiveData callback)
        {
            custInfo.ReadCustomer(text);
            MemoryStream stream = new MemoryStream();
            custInfo.WriteCustomer(stream);
            uint key = CreateKey(OSAccessCode.Device_Customer_Info, 0);
            CommAPI.Write(myLink, "Customer Info.", key, stream, callback);
        }

        /// <summary>
        /// Encodes the current local time as calibration date info and writes it to the on-board
        /// cal code area.
        /// </summary>
        public void WriteFactoryCalCode(CommAPI.OnReceiveData callback)
        {
            byte[] data = Customer.CreateCalibrationDateInfo(DateTime.Now);
            MemoryStream stream = new MemoryStream(data);
            uint key = CreateKey(OSAccessCode.HW_On_Board_CalCode, 0);
            CommAPI.Write(myLink, null, key, stream, callback);
        }

        public bool SupportsFactoryCal
        {
            get { return true; }
        }

        public bool SupportsCustomerInfo
        {
            get { return true; }
        }

        public uint ArchiveSize
        {
            get { return ArchiveSz; }
        }

        public DeviceClass DevClass
        {
            get { return DeviceClass.ClassD; }
        }

        public string OperatingSystemUID
        {
            get { return "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2"; }
        }


        #region Controller Configuration
        /// <summary>
        /// Each is created on first use and reused by later reads or writes.
        /// </summary>
        private ConfigReader _configReader;
        private ConfigWriter _configWriter;

        public virtual ushort GetAttributes(FieldInfo fi) { return CreateAttribute(fi); }

        public virtual ushort GetAttributes(edbDataTypeCode dt) { return CreateAttribute(dt); }

        /// <summary>
        /// The type code is taken from bits 11 to 15 of the attribute.
        /// </summary>
        public edbDataTypeCode GetDataType(ushort attr) { return DeviceCore.GetCast(attr); }

        public void ConfigRead(OnConfigActionComplete callback)
        {
            if (_configReader == null) _configReader = new ConfigReader(iApp);
            _configReader.Execute(callback);
        }


        public void ConfigWrite(OnConfigActionComplete callback)
        {
            if (_configWriter == null) _configWriter = new ConfigWriter(iApp);
            _configWriter.Execute(callback);
        }

        /// <summary>
        /// Serializes the given time into a new stream and writes it to the on-board clock with no
        /// completion callback.
        /// </summary>
        public void SyncClock(DateTime dt)
        {
            RTCData rtc = new RTCData(dt);

            uint key = CreateKey(OSAccessCode.HW_On_Board_RTC, 0);
            MemoryStream stream = new MemoryStream();

            rtc.Write(stream);

            // Rewinds after writing so that the stream's position is at the start of the clock
            // payload when it is handed over.
            stream.Seek(0, SeekOrigin.Begin);

            CommAPI.Write(myLink, "Clock Sync.", key, stream, null);
        }
        
        /// <summary>
        /// Starts a charting session. It clears the cancel flag and the poll guards, then reads the
        /// header of the blackbox archive (ID 1). onRxBlackboxInit continues the chain with the
        /// same reader and chart.
        /// </summary>
        public void StartRecordingData(OnRecieveSamples rxSamples, MultiChannelChartRecorder chart)
        {
            chartCollectionCancel = false;
            hasPolledForCalTable = hasPolledForEventTable = false;
            ArchiveRepeatReader repeatInit = new ArchiveRepeatReader(iApp, (ArchiveID)(byte)1, chart, rxSamples);
            CommAPI.Read(myLink, null, repeatInit.InitKey, repeatInit.InitSize, onRxBlackboxInit, repeatInit);
        }

        /// <summary>
        /// Columns 284 and 285 are shown only when the discovered option code contains "H"; all
        /// other columns follow the base rule.
        /// </summary>
        public override bool GetColumnVisibility(int dbId) 
        {
            if (dbId == 284 || dbId == 285)
            {
                if (!string.IsNullOrEmpty(DiscoveryInfo.ApplicationOptionCode) && DiscoveryInfo.ApplicationOptionCode.Contains("H"))
                    return true;

                return false;
            }
            else
                return base.GetColumnVisibility(dbId);
        }

        /// <summary>
        /// Stops a session. The cancel flag makes in-flight callbacks return, the guards are
        /// cleared, and the sample reader and core data listener are unregistered.
        /// </summary>
        public void CancelRecordingDataPoll()
        {
            chartCollectionCancel = true;
            hasPolledForCalTable = hasPolledForEventTable = false;
            CommAPI.RegisterSampleReader(null, null);
            RemoveCoreDataListener(onCoreDataReceived);
        }

        /// <summary>
        /// On success, parses the archive header into the reader. It then registers
        /// onChartSampleQuery as the sample reader and onCoreDataReceived as the core data
        /// listener, both with this reader. A failed read or a cancelled session unregisters the
        /// sample reader instead.
        /// </summary>
        private void onRxBlackboxInit(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && !chartCollectionCancel)
            {
                ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;
                arr.ParseInitResponse(stream);
                CommAPI.RegisterSampleReader(onChartSampleQuery, arr);
                AddCoreDataListener(onCoreDataReceived, arr);
            }
            else
                CommAPI.RegisterSampleReader(null, null);
        }

        /// <summary>
        /// Runs on each sample poll. It requests up to 254 bytes of samples at the reader's current
        /// ArchiveIndex. Then, for each initialized live cycle, it asks once for the calibration
        /// table and once for the timed event table if the cycle lacks them.
        /// </summary>
        private void onChartSampleQuery(object asyncObj)
        {
            if (chartCollectionCancel)
            {
                CommAPI.RegisterSampleReader(null, null);
            }
            else
            {
                ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;
                const byte pollSize = 254;

                uint key = CreateKey(OSAccessCode.OS_Sample_Data, arr.ArchiveIndex);

                // The reader travels with the request so that onRxSampleData can advance its
                // ArchiveIndex.
                CommAPI.ReadSamples(myLink, string.Empty, key, pollSize, onRxSampleData, arr);


                for (int i = 0; i < chart.ChannelCount; i++)
                {
                    MultiChannelChartRecorder.Channel.Cycle cycle = chart[i].LiveCycle;

                    if (cycle != null && cycle.FlagInitialized)
                    {
                        // The guard is set before the request so later polls do not send a
                        // duplicate while the response is pending; onRxCalTable clears it.
                        if (!hasPolledForCalTable && !cycle.FlagCalibrationTable)
                        {
                            hasPolledForCalTable = true;
                            IDeviceSection iSec = iApp[SectionCode.Archive_Calibration_Tables];
                            // BitSize is in bits, so shifting right by 3 gives the byte count of
                            // the whole section, which is read from offset 0.
                            ushort quanity = (ushort)(iSec.BitSize >> 3);
                            uint offse = 0;
                            key = CreateKey(OSAccessCode.Device_Calibration_Setup, offse);
                            CommAPI.Read(myLink, "Cal. Table", key, quanity, onRxCalTable, arr);
                        }

                        if (!hasPolledForEventTable && !cycle.FlagEventTable)
                        {
                            hasPolledForEventTable = true;
                            IDeviceSection iSec = iApp[SectionCode.Setup_Events_Analysis];
                            ushort quanity = (ushort)(iSec.BitSize >> 3);
                            uint offse = 0;
                            key = CreateKey(OSAccessCode.Device_TimedEvent_Setup, offse);
                            CommAPI.Read(myLink, "Evt. Table", key, quanity, onRxTimedEvents, arr);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Reused for every parsed record. Passing the struct to AddBlackboxRecord copies it, so
        /// later parses do not change records already added.
        /// </summary>
        private ADCRecord adcRecord;
        /// <summary>
        /// Mask covering the four flag bits that mark cycle events in a record.
        /// </summary>
        private const byte IORecFlags = 0x0F;
        private const byte IORecFlagsEnd = 0xa;
        /// <summary>
        /// A cycle must have more than this many samples to be kept when its end flag arrives; a
        /// shorter cycle is reset.
        /// </summary>
        private const int MinSampleCount = 450;

        /// <summary>
        /// Parses a sample block: a 4-byte base time followed by 20-byte ADC records. For each
        /// record, flag 0x02 starts a results job for channel 0 and flag 0x01 ends its cycle. Flags
        /// 0x08 and 0x04 do the same for channel 1 when the chart has two or more channels. The
        /// record is then added to the chart, ArchiveIndex advances and the sample callback runs.
        /// Exceptions are caught per record and per block.
        /// </summary>
        private void onRxSampleData(CommAPI.ResponseCode code, MemoryStream stream, uint usedKey, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && !chartCollectionCancel)
            {
                try
                {
                    ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                    MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;
                    bool invokeResultsJobRequest = false;

                    uint basetime = Serialization.ReadUInt32(stream);

                    // Loops while a full 20-byte record remains; a shorter tail is left unread.
                    for (long n = stream.Length - stream.Position; n >= 20; n = stream.Length - stream.Position)
                    {
                        ADCRecord.Parse(ref adcRecord, stream, basetime);

                        try
                        {
                            if ((adcRecord.Flags & IORecFlags) != 0)
                            {
                                if ((adcRecord.Flags & 0x02) != 0) initResultsJob(arr.SampleCallback, chart[0].LiveCycle);
                                if ((adcRecord.Flags & 0x01) != 0)
                                {
                                    // With 451 samples the cycle is finished and a new one starts;
                                    // with 450 or fewer the cycle is reset and reused.
                                    if (chart[0].LiveCycle.SampleCount > MinSampleCount)
                                    {
                                        // Starts the results job only if none has started for this
                                        // cycle yet; initResultsJob checks the same flag.
                                        if (!chart[0].LiveCycle.FlagHasEnded) initResultsJob(arr.SampleCallback, chart[0].LiveCycle);
                                        chart[0].NewCycle();
                                    }
                                    else
                                        chart[0].LiveCycle.Reset();

                                    // Once set, the flag stays set, so this record and every
                                    // remaining record in the block report Results instead of
                                    // Sample to the callback.
                                    invokeResultsJobRequest = true;
                                }

                                if (chart.ChannelCount > 1)
                                {
                                    if ((adcRecord.Flags & 0x08) != 0) initResultsJob(arr.SampleCallback, chart[1].LiveCycle);
                                    if ((adcRecord.Flags & 0x04) != 0)
                                    {
                                        if (chart[1].LiveCycle.SampleCount > MinSampleCount)
                                        {
                                            if (!chart[1].LiveCycle.FlagHasEnded) initResultsJob(arr.SampleCallback, chart[1].LiveCycle);
                                            chart[1].NewCycle();
                                        }
                                        else
                                            chart[1].LiveCycle.Reset();

                                        invokeResultsJobRequest = true;
                                    }
                                }
                            }

                            chart.AddBlackboxRecord(adcRecord);

                            // The next poll reads from the slot after the last parsed record.
                            arr.ArchiveIndex++;
                            if (arr.ArchiveIndex >= 150) arr.ArchiveIndex = 0; // Assume max 150

                            try
                            {
                                // Exceptions from the caller's callback are caught so that the
                                // remaining records are still parsed.
                                arr.SampleCallback(invokeResultsJobRequest ? SampleEventType.Results : SampleEventType.Sample, chart);
                            }
                            catch { }
                        }
                        catch { } // protect in case of an issue
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// For each live cycle that is not yet initialized, fills its results header from the
        /// incoming core results. The first chart channel uses device channel 0 and all others use
        /// channel 1. The cycle is then marked initialized, so this happens only once per cycle.
        /// </summary>
        private void onCoreDataReceived(IDeviceSection iSec, object asyncObj)
        {
            if (!chartCollectionCancel)
            {
                ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;
                for (int i = 0; i < chart.ChannelCount; i++)
                {
                    MultiChannelChartRecorder.Channel.Cycle cycle = chart[i].LiveCycle;

                    if (cycle != null && !cycle.FlagInitialized)
                    {
                        ICoreResults iCore = iSec as ICoreResults;
                        byte channel = (byte)(i < 1 ? 0 : 1);
                        cycle.DeviceReport.Results.Initialize(iCore.Timestamp, channel, 0, 0, 0, 0);
                        cycle.DeviceReport.Results.Initialize(iCore);
                        cycle.FlagInitialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the calibration table into each live cycle that still lacks one and reports each
        /// with the CalibraionTable event. The shared stream is rewound before each read so that
        /// every cycle reads the same bytes.
        /// </summary>
        private void onRxCalTable(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && !chartCollectionCancel)
            {
                ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;

                for (int i = 0; i < chart.ChannelCount; i++)
                {
                    MultiChannelChartRecorder.Channel.Cycle cycle = chart[i].LiveCycle;
                    if (!cycle.FlagCalibrationTable)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        cycle.DeviceReport.CalibrationTable.App.BeginUpdate();
                        cycle.DeviceReport.CalibrationTable.Read(stream);
                        cycle.DeviceReport.CalibrationTable.App.CancelUpdates();
                        cycle.FlagCalibrationTable = true;

                        arr.SampleCallback(SampleEventType.CalibraionTable, cycle);
                    }
                }
            }

            // Cleared even on failure or cancel, so the next sample poll can ask again.
            hasPolledForCalTable = false;
        }

        /// <summary>
        /// Works like onRxCalTable for the timed event table, and also puts the cycle's report into
        /// list mode before reporting.
        /// </summary>
        private void onRxTimedEvents(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && !chartCollectionCancel)
            {
                ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;
                MultiChannelChartRecorder chart = arr.AsyncObject as MultiChannelChartRecorder;

                for (int i = 0; i < chart.ChannelCount; i++)
                {
                    MultiChannelChartRecorder.Channel.Cycle cycle = chart[i].LiveCycle;
                    if (!cycle.FlagEventTable)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        cycle.DeviceReport.TimedEventTable.App.BeginUpdate();
                        cycle.DeviceReport.TimedEventTable.Read(stream);
                        cycle.DeviceReport.TimedEventTable.App.CancelUpdates();
                        cycle.FlagEventTable = true;
                        cycle.DeviceReport.SetListMode(true);
                        arr.SampleCallback(SampleEventType.TimedEvents, cycle);
                    }
                }
            }

            // Cleared whatever the outcome, so a later poll can retry.
            hasPolledForEventTable = false;
        }

        /// <summary>
        /// Marks the cycle as ended first, which prevents a second job for the same cycle. It then
        /// sends a delayed read, passing 40 to ReadDelayed, for the header of the analysis archive
        /// (ID 3), with the cycle as the reader's target.
        /// </summary>
        private void initResultsJob(OnRecieveSamples rxSamplesCallback, MultiChannelChartRecorder.Channel.Cycle cycle)
        {
            if (cycle != null && !cycle.FlagHasEnded)
            {
                cycle.FlagHasEnded = true;
                ArchiveRepeatReader repeatInit = new ArchiveRepeatReader(iApp, (ArchiveID)(byte)3, cycle, rxSamplesCallback);

                CommAPI.ReadDelayed(myLink, "Results", repeatInit.InitKey, repeatInit.InitSize, onRxResultsJobInit, repeatInit, 40);
            }
        }

        /// <summary>
        /// On success, resets the failure count, parses the header and starts reading records from
        /// CollectedCount. On failure, re-reads the header right away, up to 20 attempts; after
        /// that, or once cancelled, the job stops without notice.
        /// </summary>
        private void onRxResultsJobInit(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;

            if (!chartCollectionCancel)
            {
                if (code == CommAPI.ResponseCode.Success)
                {
                    arr.FailCount = 0;
                    arr.ParseInitResponse(stream);
                    getNextAnalysis(arr);
                }
                else
                if (arr.FailCount < 20)
                {
                    arr.FailCount++;
                    CommAPI.Read(myLink, "Results", arr.InitKey, arr.InitSize, onRxResultsJobInit, arr);
                }
            }
        }

        /// <summary>
        /// Reads the record at index CollectedCount into the reader's stream. Does nothing once the
        /// session is cancelled or after 20 failures in a row.
        /// </summary>
        private void getNextAnalysis(ArchiveRepeatReader reader)
        {
            if (!chartCollectionCancel && reader.FailCount < 20)
            {
                uint key = reader.GetNextKeyAndParameters(reader.CollectedCount);
                CommAPI.Read(myLink, "Results", key, (ushort)reader.ArchiveRecordSize, onRxResults, reader, reader.Stream);
            }
        }

        /// <summary>
        /// Matches analysis records to the cycle. A successful read is decoded into a new
        /// compatible result. Records for another slot, or records that start after the time
        /// window, move on to the next record, and the search gives up after 10 records. A record
        /// that ended before the window triggers one restart from the header. A record inside the
        /// window is attached to the cycle and reported.
        /// </summary>
        public void onRxResults(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            ArchiveRepeatReader arr = asyncObj as ArchiveRepeatReader;

            if (chartCollectionCancel) return;

            if (code != CommAPI.ResponseCode.Success)
            {
                // The index is not advanced, so the same record is requested again until
                // getNextAnalysis sees 20 failures.
                arr.FailCount++;
                getNextAnalysis(arr);
            }
            else
            {
                arr.FailCount = 0;
                // Incremented before the checks, so the next getNextAnalysis reads the following
                // record and the limit of 10 counts records read.
                arr.CollectedCount++;

                MultiChannelChartRecorder.Channel.Cycle cycle = arr.AsyncObject as MultiChannelChartRecorder.Channel.Cycle;
                IAnalysisResults rs_1 = iApp[SectionCode.Result_Analysis] as IAnalysisResults;
                IPACAnalysisResult iRes = (rs_1.GenerateCompatible(rs_1) as IPACAnalysisResult);

                stream.Seek(0, SeekOrigin.Begin);
                iApp.BeginUpdate();
                iRes.Read(stream);
                iApp.CancelUpdates();

                // Only results from the cycle's chart slot are considered.
                if (iRes.SlotID == cycle.Chart.Ordinal)
                {
                    long starts = iRes.StartedAt.Ticks;
                    long ends = iRes.EndedAt.Ticks;
                    // The window edge lies 50,000,000 ticks after the cycle start. A result ending
                    // before the edge is too early; a result starting after it is too late.
                    long max = cycle.StartTime.Ticks + 50000000;

                    if (ends < max)
                    {
                        // Only the first early result restarts the job from the header (16 bytes)
                        // with CollectedCount reset to 0; a second one ends the job.
                        if (arr.Overshoot == 0)
                        {
                            arr.Overshoot++;
                            arr.CollectedCount = 0;
                            CommAPI.Read(myLink, "Results", arr.InitKey, 16, onRxResultsJobInit, arr);
                        }
                        return;
                    }

                    if (starts > max)
                    {
                        if (arr.CollectedCount >= 10) return;
                        getNextAnalysis(arr);
                        return;
                    }

                    // A result that starts at or before the edge and ends at or after it becomes
                    // this cycle's results.
                    cycle.DeviceReport.Results = iRes;
                    cycle.FlagResults = true;

                    arr.SampleCallback(SampleEventType.Results, cycle);
                }
                else
                {
                    if (arr.CollectedCount >= 10) return;
                    getNextAnalysis(arr);
                }
            }
        }

        #endregion
        #region Formatting

        /// <summary>
        /// Builds a new alarm archive description, bound to the alarm setup section, on each call.
        /// </summary>
        public IUserArchive GetAlarmFormat() { return new AlarmArchive(this[SectionCode.Setup_Alarms]); }

        #region System Commands
        /// <summary>
        /// Finds the position of the lowest set bit of the code (0x40 gives 6). It then writes a
        /// single byte, 1 or 0, through a bit key to that bit of control byte 4.
        /// </summary>
        private void _systemCommand(CommandCode code, bool state)
        {
            uint bitIndex = 0;
            uint tmp = (byte)code;

            while (tmp != 0)
            {
                if ((tmp & 1) != 0)
                {
                    break;
                }
                else
                {
                    tmp = tmp >> 1;
                    bitIndex++;
                }
            }

            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)(state ? 1 : 0));

            // For Halt (bit 3) the offset is (4 << 3) + 3 = 35, with the bit-key flag 0x01000000
            // set.
            uint key = CreateBitKey(OSAccessCode.Device_Control, 4, bitIndex);
            CommAPI.Write(myLink, null, key, stream, null);
        }

        /// <summary>
        /// Writes one byte to control byte 8 + streamIndex: 2 for on or 0 for off, plus 0x80 when
        /// locked. Turning stream 2 on and locked writes 0x82 to byte 10.
        /// </summary>
        public virtual void SetStreamRun(int streamIndex, bool on, bool locked)
        {
            byte state = (on) ? (byte)2 : (byte)0;
            if (locked) state |= 0x80;

            MemoryStream stream = new MemoryStream();
            stream.WriteByte(state);

            uint key = CreateKey(OSAccessCode.Device_Control, (uint)(8 + streamIndex));
            CommAPI.Write(myLink, null, key, stream, null);
        }


        /// <summary>
        /// Clears the halt bit first, then writes ten zero bytes at control byte 5.
        /// </summary>
        public virtual void RunStreamSequence()
        {
            _systemCommand(CommandCode.Halt, false);

            MemoryStream empty = new MemoryStream();
            const ushort j = 10;

            for (int i = 0; i < j; i++) empty.WriteByte((byte)0);

            uint key = CreateKey(OSAccessCode.Device_Control, 5);
            CommAPI.Write(myLink, null, key, empty, null);
        }

        public virtual void ResetStreamSequence()
        {
            _systemCommand(CommandCode.AbortQueue, true);
        }

        public virtual void AbortCurrentStream()
        {
        }

        public virtual void AbortAnalysis()
        {
            _systemCommand(CommandCode.AbortAnalysis1, true);
        }

        public virtual void HaltAnalysis()
        {
            _systemCommand(CommandCode.Halt, true);
        }

        public virtual void UnhaltAnalysis()
        {
            _systemCommand(CommandCode.Halt, false);
        }

        public virtual void ClearLatches()
        {
            _systemCommand(CommandCode.ClearLatches, true);
        }

        /// <summary>
        /// The timeout byte is 0 when turning off and is capped at 255 when on, so a request of 300
        /// writes 255.
        /// </summary>
        public void SetDiagnosticsMode(bool state, uint tmout)
        {
            if (!state)
                tmout = 0;
            else
                if (tmout > 0xFF)
                    tmout = 0xFF;

            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)tmout);

            uint key = CreateKey(OSAccessCode.HW_On_Board_UID, 0);
            CommAPI.Write(myLink, null, key, stream, null);
        }

        /// <summary>
        /// Writes the float to the on-board analog output, using channel as the key offset.
        /// </summary>
        public void SetAnalogOutput(uint channel, float value)
        {
            MemoryStream stream = new MemoryStream();
            Serialization.Write(value, stream);

            uint key = CreateKey(OSAccessCode.HW_On_Board_AO, channel);
            CommAPI.Write(myLink, null, key, stream, null);
        }

        /// <summary>
        /// The count written is value × Period, truncated to 16 bits; value 0.25 with Period 1000
        /// gives 250. Bit 7 of the key offset is then set on top of the channel.
        /// </summary>
        public void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period)
        {
            ushort val = (ushort)(value * Period);

            MemoryStream stream = new MemoryStream();
            Serialization.Write(val, stream);
            Serialization.Write(PRS0, stream);
            Serialization.Write(PRS1, stream);
            Serialization.Write(Period, stream);

            uint key = CreateKey(OSAccessCode.HW_On_Board_FO, channel);
            key |= 0x80;
            CommAPI.Write(myLink, null, key, stream, null);
        }

        /// <summary>
        /// Merges the LED bits into the output word starting at bit 13 and writes the word to the
        /// on-board outputs; LEDs 0b101 add 0xA000. A second write sends a fixed frame to the
        /// remote LCD control area, carrying an application commander key and the low byte of LEDs.
        /// </summary>
        public void SetDiscreteOutputs(uint allStates, uint LEDs)
        {
            MemoryStream stream = new MemoryStream();

            allStates |= (LEDs << 13);

            Serialization.Write(allStates, stream);

            uint key = CreateKey(OSAccessCode.HW_On_Board_DO, 0);
            CommAPI.Write(myLink, null, key, stream, null);


            MemoryStream commanderStream = new MemoryStream();

            Serialization.Write((byte)0xFE, commanderStream);
            Serialization.Write((byte)0x09, commanderStream);

            Serialization.Write(CreateKey(OSAccessCode.Application_Commander, 0), commanderStream);
            Serialization.Write((byte)0x00, commanderStream);
            Serialization.Write((byte)0x02, commanderStream);
            Serialization.Write((byte)0x0E, commanderStream);
            Serialization.Write((byte)LEDs, commanderStream);

            uint commanderKey = CreateKey(OSAccessCode.OS_LCDRemoteControl, 0);
            CommAPI.Write(myLink, null, commanderKey, commanderStream, null);
        }

        /// <summary>
        /// Applies only to outputs 0 to 31. Two bit masks, at control bytes 46 and 50, are written
        /// for the output's bit: Auto clears both, Off sets the bit at 46 and On sets the bit at
        /// 50. Any other mode writes nothing, and so does an out-of-range ID. For output 9 the bit
        /// offset at byte 46 is (46 &lt;&lt; 3) + 9 = 377.
        /// </summary>
        public void OverrideDiscreteOutput(uint doID, edbDOControlMode mode)
        {
            if (doID < 32)
            {
                MemoryStream on = new MemoryStream();
                MemoryStream off = new MemoryStream();
                switch (mode)
                {
                    case edbDOControlMode.Auto: on.WriteByte(0x00); off.WriteByte(0x00); break;
                    case edbDOControlMode.Off: on.WriteByte(0x01); off.WriteByte(0x00); break;
                    case edbDOControlMode.On: on.WriteByte(0x00); off.WriteByte(0x01); break;
                    default: return;
                }

                uint onKey = CreateBitKey(OSAccessCode.Device_Control, 46, doID);
                uint offKey = CreateBitKey(OSAccessCode.Device_Control, 50, doID);

                CommAPI.Write(myLink, null, onKey, on, null);
                CommAPI.Write(myLink, null, offKey, off, null);
            }
        }

        /// <summary>
        /// The skip count is truncated to 16 bits and written at motor offset 4, so 70000 becomes
        /// 4464.
        /// </summary>
        public void SetMotorSpeed(int skipCount)
        {
            ushort skips = (ushort)skipCount;

            MemoryStream stream = new MemoryStream();
            Serialization.Write(skips, stream);

            uint key = CreateKey(OSAccessCode.OS_Motor, 4);
            CommAPI.Write(myLink, null, key, stream, null);
        } 


        #endregion



        /// <summary>
        /// Channel 0 aborts analysis 1 and any other channel aborts analysis 2.
        /// </summary>
        public void AbortAnalysis(int channel)
        {
            if (channel == 0) _systemCommand(CommandCode.AbortAnalysis1, true);
            else _systemCommand(CommandCode.AbortAnalysis2, true);
        }

        protected IProductStream _getStream(int index) { return ((IProductStreams)_lookupByNativeCode[(int)NativeCode.Streams]).Array[index]; }
        protected IHybridAnalysis _getAnalysis(int index) { return ((IHybridAnalyses)_lookupByNativeCode[(int)NativeCode.Analyses]).Array[index]; }
        /// <summary>
        /// Searches the section table linearly and returns -1 when the code is absent.
        /// </summary>
        protected int _indexOf(SectionCode code)
        {
            for (int i = 0; i < _contents.Length; i++) if (_contents[i].SectionID == code) return i;
            return -1;
        }


        #endregion

        #region Security

        /// <summary>
        /// True only when the display section exists and its security code equals 0xA5.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay iG = iApp[SectionCode.Setup_Display] as IGraphicDisplay;

                return iG != null ? iG.SecurityCode == 0xA5 : false;
            }
        }

        /// <summary>
        /// Sets the code to 0xA5 or 0xFF on the display section. Returns false, changing nothing,
        /// when the section is missing.
        /// </summary>
        public bool SetSecurity(bool state)
        {
            IGraphicDisplay iG = iApp[SectionCode.Setup_Display] as IGraphicDisplay;

            if (iG != null)
            {
                iG.SecurityCode = (byte)(state ? 0xA5 : 0xFF);
                return true;
            }

            return false;
        }


        #endregion


        #region File Info

        /// <summary>
        /// Creates an attribute in the owner's section, found by its section ID, with the type
        /// encoded by GetAttributes.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(this._lookupBySection[(int)iSecOwner.SectionID], -1, 0, -1, offset, GetAttributes(dt));
        }

        public IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(this._lookupByNativeCode[(int)nativeCode], -1, 0, -1, offset, GetAttributes(dt));
        }

        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj)
        {
            return new DTVariableAttribute(iSecOwner, -1, 0, -1, obj);
        }

        /// <summary>
        /// The section's native code is used as the access code.
        /// </summary>
        public uint CreateKey(IDeviceSection pISec, uint offset)
        {
            return CreateKey((OSAccessCode)pISec.NativeCode, offset);
        }

        /// <summary>
        /// The offset is the low 25 bits of a key.
        /// </summary>
        public static uint GetOffsetFromKey(uint key)
        {
            return key & 0x1FFFFFF;
        }

        /// <summary>
        /// The access code sits in bits 25 to 31.
        /// </summary>
        public static OSAccessCode GetAccessCode(uint key)
        {
            return (OSAccessCode)(key >> 25);
        }

        public static edbDataTypeCode GetCast(ushort attribute)
        {
            return (edbDataTypeCode)((attribute >> 11) & 0x1F);
        }

        /// <summary>
        /// Builds a bit address from the byte offset × 8 plus the bit index. Flag bit 24 is set,
        /// the result is kept to 25 bits, and the access code goes above it. Byte 4, bit 3 gives
        /// 0x01000023 plus the code.
        /// </summary>
        public static uint CreateBitKey(OSAccessCode code, uint offset, uint bitIndex)
        {
            offset = (offset << 3) + bitIndex;
            offset |= 0x01000000;
            offset &= 0x1FFFFFF;
            offset |= ((uint)code) << 25;

            return offset;
        }

        /// <summary>
        /// Offsets wider than 25 bits are cut; code 3 with offset 0x10 gives 0x06000010.
        /// </summary>
        public static uint CreateKey(OSAccessCode code, uint offset)
        {
            offset &= 0x1FFFFFF;
            offset |= ((uint)code) << 25;

            return offset;
        }

        /// <summary>
        /// Same layout, using a raw native code instead of an access code.
        /// </summary>
        public uint CreateKey(uint nativeCode, uint offset)
        {
            offset &= 0x1FFFFFF;
            offset |= nativeCode << 25;

            return offset;
        }

        /// <summary>
        /// Resolves the archive ID from the archive's ordinal and builds the record key from
        /// recordOffset.
        /// </summary>
        public uint CreateKey(IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex)
        {
            return ArchiveKeyCreateKey(_getArchiveID(iArchive), (int)recordOffset);
        }

        public uint CreateIndexKey(IUserArchive iArchive)
        {
            return ArchiveKeyIndex(_getArchiveID(iArchive));
        }

        /// <summary>
        /// The alarm archive (negative Ordinal) has 12-byte records. Other archives have 8 bytes
        /// plus 4 per column, so three columns give 20 bytes.
        /// </summary>
        public int GetArchiveRecordSize(IUserArchive iArchive)
        {
            if (iArchive.Ordinal < 0)
                return 12;

            return 8 + iArchive.Array.Count * 4;
        }

        public static ushort CreateAttribute(FieldInfo fi) { return CreateAttribute(GetCast(fi.FieldType, 0)); }
        /// <summary>
        /// The type code goes into bits 11 to 15; codes of 31 or more give 0xFFFF.
        /// </summary>
        public static ushort CreateAttribute(edbDataTypeCode dt)
        {
            return (int)dt >= 31 ? (ushort)0xFFFF : (ushort)(((byte)dt) << 11);
        }

        /// <summary>
        /// Only the low three bits of the position matter, so position 10 gives the Bit2 attribute.
        /// </summary>
        public static ushort CreateBitAttribute(uint bitposition)
        {
            switch (bitposition & 0x7)
            {
                case 0: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit0);
                case 1: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit1);
                case 2: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit2);
                case 3: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit3);
                case 4: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit4);
                case 5: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit5);
                case 6: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit6);
                case 7: return DeviceCore.CreateAttribute(edbDataTypeCode.Bit7);
            }

            return DeviceCore.CreateAttribute(edbDataTypeCode.Bit0);
        }

        /// <summary>
        /// Keeps the low 11 bits, which hold everything except the type, including the field index
        /// in bits 2 and up.
        /// </summary>
        public static ushort IsolateNonDTAttributeInfo(ushort attr)
        {
            return (ushort)(attr & 0x7FF);
        }


        /// <summary>
        /// Maps a CLR type to a device type. Enums become Byte, char arrays become String and other
        /// arrays become Invalid. Booleans become one of the eight bit types chosen by i % 8, so i
        /// = 10 gives Bit2, and a negative i falls through to Invalid. Char maps to SByte.
        /// </summary>
        public static edbDataTypeCode GetCast(Type type, int i)
        {
            if (type.IsEnum) return edbDataTypeCode.Byte;
            if (type.IsArray)
            {
                if (type.Equals(typeof(char[]))) return edbDataTypeCode.String;
                return edbDataTypeCode.Invalid;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    switch (i % 8)
                    {
                        case 0: return edbDataTypeCode.Bit0;
                        case 1: return edbDataTypeCode.Bit1;
                        case 2: return edbDataTypeCode.Bit2;
                        case 3: return edbDataTypeCode.Bit3;
                        case 4: return edbDataTypeCode.Bit4;
                        case 5: return edbDataTypeCode.Bit5;
                        case 6: return edbDataTypeCode.Bit6;
                        case 7: return edbDataTypeCode.Bit7;
                    }
                    break;

                case TypeCode.Byte: return edbDataTypeCode.Byte;
                case TypeCode.SByte: return edbDataTypeCode.SByte;
                case TypeCode.Char: return edbDataTypeCode.SByte;
                case TypeCode.UInt16: return edbDataTypeCode.UInt16;
                case TypeCode.Int16: return edbDataTypeCode.Int16;
                case TypeCode.UInt32: return edbDataTypeCode.UInt32;
                case TypeCode.Int32: return edbDataTypeCode.Int32;
                case TypeCode.Single: return edbDataTypeCode.Float;
                case TypeCode.Double: return edbDataTypeCode.Double;
                case TypeCode.Decimal: return edbDataTypeCode.Accum;
                case TypeCode.UInt64: return edbDataTypeCode.UInt64;
                case TypeCode.DateTime: return edbDataTypeCode.Timestamp;
                case TypeCode.String: return edbDataTypeCode.String;
                case TypeCode.Int64: return edbDataTypeCode.Int64;

            }
            return edbDataTypeCode.Invalid;
        }

        /// <summary>
        /// Byte size for each type; bit types and strings report 0.
        /// </summary>
        public static int TypeSize(edbDataTypeCode dt)
        {
            switch (dt)
            {
                case edbDataTypeCode.Bit0:
                case edbDataTypeCode.Bit1:
                case edbDataTypeCode.Bit2:
                case edbDataTypeCode.Bit3:
                case edbDataTypeCode.Bit4:
                case edbDataTypeCode.Bit5:
                case edbDataTypeCode.Bit6:
                case edbDataTypeCode.Bit7:
                    return 0;

                case edbDataTypeCode.Byte: return 1;
                case edbDataTypeCode.SByte: return 1;
                case edbDataTypeCode.UInt16: return 2;
                case edbDataTypeCode.Int16: return 2;
                case edbDataTypeCode.UInt32: return 4;
                case edbDataTypeCode.Int32: return 4;
                case edbDataTypeCode.Float: return 4;
                case edbDataTypeCode.Double: return 8;
                case edbDataTypeCode.Timestamp: return 4;
                case edbDataTypeCode.Time: return 4;
                case edbDataTypeCode.Date: return 4;
                case edbDataTypeCode.DateUS: return 4;

                case edbDataTypeCode.Accum: return 12;
                case edbDataTypeCode.UInt64: return 8;

                case edbDataTypeCode.Average: return 4;

                case edbDataTypeCode.String: return 0;

                case edbDataTypeCode.Int64: return 8;

                case edbDataTypeCode.AnalysisTicks: return 2;

            }

            return 0;
        }

        /// <summary>
        /// A negative ordinal means the alarm archive; other ordinals map to 6 + Ordinal.
        /// </summary>
        protected static ArchiveID _getArchiveID(IUserArchive iArchive)
        {
            if (iArchive.Ordinal < 0) return ArchiveID.Alarms;
            return (ArchiveID)((byte)(6 + iArchive.Ordinal));
        }

        /// <summary>
        /// Puts the archive ID in bits 8 to 15 of the index function key and clears the low four
        /// bits; User1 (6) gives offset 0x600.
        /// </summary>
        public static uint ArchiveKeyIndex(ArchiveID archiveID)
        {
            uint key = CreateKey(OSAccessCode.Device_ArchiveIndex_Func, 0);
            key |= ((uint)(byte)archiveID) << 8;
            key &= 0xFFFFFFF0;
            return key;
        }

        /// <summary>
        /// Alarm, analysis, calibration change log and blackbox archives each have their own access
        /// code, with the record index as offset. Every other ID is a user archive: its number (ID
        /// minus 6) is ORed in at bit 20 on top of the record index, so User3 record 5 gives offset
        /// 0x200005.
        /// </summary>
        public static uint ArchiveKeyCreateKey(ArchiveID archiveID, int recordIndex)
        {
            uint key = 0;

            if (archiveID == ArchiveID.Alarms)
                key = CreateKey(OSAccessCode.Device_Alarm_Archive, (uint)recordIndex);
            else
                if (archiveID == ArchiveID.Analysis)
                    key = CreateKey(OSAccessCode.Device_Analysis_Archive, (uint)recordIndex);
                else
                    if (archiveID == ArchiveID.Calibration)
                        key = CreateKey(OSAccessCode.Device_CalTable_ChangeLog, (uint)recordIndex);
                    else
                        if (archiveID == ArchiveID.Blackbox)
                            key = CreateKey(OSAccessCode.Device_Blackbox_Archive, (uint)recordIndex);
                        else
                        {
                            key = CreateKey(OSAccessCode.Device_User_Archives, (uint)recordIndex);
                            uint baseByte = ((byte)archiveID) - 6u;
                            key |= (baseByte << 20);
                        }

            return key;
        }

        /// <summary>
        /// Builds the attribute for one archive cell. Returns null when the archive is missing, an
        /// index is negative or the record is past MaxRecordCount. Fields 0 and 1 use the given
        /// type and later fields use Float. The field index goes into bits 2 and up, so field 3
        /// adds 12.
        /// </summary>
        public static IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
        {

            if (aObj != null)
            {
                if (recordIndex >= 0)
                {
                    if (fieldIndex >= 0)
                    {
                        if (recordIndex < aObj.MaxRecordCount)
                        {
                            int fidx = fieldIndex - 2;

                            uint lctr;

                            if (aObj is DeviceCore.AlarmArchive)
                                lctr = DeviceCore.ArchiveKeyCreateKey(DeviceCore.ArchiveID.Alarms, recordIndex);
                            else
                            {
                                int arch_id = 6 + aObj.Ordinal;
                                lctr = DeviceCore.ArchiveKeyCreateKey((DeviceCore.ArchiveID)((byte)arch_id), recordIndex);
                            }

                            ushort attr = fieldIndex <= 1 ? DeviceCore.CreateAttribute(dt) : DeviceCore.CreateAttribute(edbDataTypeCode.Float);
                            attr |= (ushort)(fieldIndex << 2);

                            return new DTVariableAttribute(iSec, lctr, attr);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reverses ArchiveKeyCreate: the record comes from the key offset, the field from
        /// attribute bits 2 to 10 and the type from bits 11 to 15. Alarm archive fields 0 to 3 map
        /// to fixed column names. For user archives, field 0 gives a date or time label, field 1 a
        /// fixed label and any higher field the column name from Array[field - 2]. Other codes or
        /// fields give null.
        /// </summary>
        public string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
        {
            OSAccessCode aid = (OSAccessCode)key.AreaCode;

            recordIndex = (int)GetOffsetFromKey(key.Locator);
            fieldIndex = IsolateNonDTAttributeInfo(key.Attribute);
            fieldIndex = fieldIndex >> 2;
            dt = GetCast(key.Attribute);

            switch (aid)
            {
                case OSAccessCode.Device_Alarm_Archive:
                    {
                        switch (fieldIndex)
                        {
                            case 0: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(300, iApp)) : Language.Name(300, iApp);
                            case 1: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(301, iApp)) : Language.Name(301, iApp);
                            case 2: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(305, iApp)) : Language.Name(305, iApp);
                            case 3: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(302, iApp)) : Language.Name(302, iApp);
                        }
                    }
                    break;
                case OSAccessCode.Device_User_Archives:
                    // The archive number sits at bit 20 of the area offset.
                    int uIdx = (int)((uint)key.AreaOffset >> 20);
                    IUserArchive iArh = (_lookupByNativeCode[(int)SectionCode.Session_UserArchiveCollection] as IUserArchives).UserArchives[uIdx];
                    if (iArh != null)
                    {
                        // The archive number in bits 20 to 23 is cleared before the record offset is taken.
                        recordIndex = (int)GetOffsetFromKey(key.Locator & 0xFF0FFFFF);
                        fieldIndex = IsolateNonDTAttributeInfo(key.Attribute);
                        fieldIndex = fieldIndex >> 2;
                        dt = GetCast(key.Attribute);
                        // Displayed record numbers are 1-based.
                        recordIndex++;

                        if (fieldIndex < 1)
                        {
                            int iid;
                            switch (dt)
                            {
                                case edbDataTypeCode.Time: iid = 63; break;
                                case edbDataTypeCode.Date: iid = 64; break;
                                case edbDataTypeCode.DateUS: iid = 65; break;
                                default: iid = 62; break;
                            }
                            return string.Format("{0}#{1} {2}", iArh.Name, recordIndex, Language.Name(iid, iApp));
                        }
                        else
                            if (fieldIndex < 2)
                            {
                                return string.Format("{0}#{1} {2}", iArh.Name, recordIndex, Language.Name(70, iApp));
                            }
                            else
                            {
                                // An out-of-range column index is caught and posted, leaving null
                                // as the result.
                                try { return string.Format("{0}::{1}#{2}", iArh.Name, iArh.Array[fieldIndex - 2].ObjectName, recordIndex); }
                                catch (Exception z) { Core.Program.PostException(z, true); }
                            }
                    }
                    break;
            }

            return null;
        }

        #endregion
        /// <summary>
        /// Dispatches on the report type; any type without a builder here gives null.
        /// </summary>
        public ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list)
        {
            switch (typ)
            {
                case ReportDocumentType.Analysis:
                    return _getAnalysisReport(iApp, title, list);
                case ReportDocumentType.RawAnalysis:
                    return _getRawDataReport(iApp, title, list);
                case ReportDocumentType.Calibration:
                    return _getCalReport(iApp, title, list);
            }

            return null;
        }
        public ReportDocument FormatReport(ReportDocumentType typ, string title, AnalysisReportGroup item)
        {
            switch (typ)
            {
                case ReportDocumentType.Analysis:
                    return _getAnalysisReport(title, item);
                case ReportDocumentType.RawAnalysis:
                    return _getRawDataReport(title, item);
            }

            return null;
        }


        /// <summary>
        /// The title is "title : label". A null info list is replaced by a new empty list, so
        /// callers can always add lines.
        /// </summary>
        private static ReportDocument _initReport(string pTitle, int lid, List<string> info, IDeviceApplication iApp)
        {
            ReportDocument rpt = new ReportDocument();
            rpt.Title = new string[] { string.Format("{0} : {1}", pTitle, Language.Name(lid, iApp)) };
            rpt.Info = info == null ? new List<string>() : info;
            return rpt;
        }

        #region Analysis
        private static List<string> _formatSingleton(analysisData ad)
        {
            List<string> list = new List<string>();
            return list;
        }
        /// <summary>
        /// Returns the first index of the smallest value; ties keep the earlier index, so [3, 1, 1]
        /// gives 1. An empty list throws on values[0].
        /// </summary>
        private static int _minIndex(List<float> values)
        {
            float min = values[0];
            int idx = 0;

            for (int i = 1; i < values.Count; i++)
                if (values[i] < min)
                {
                    min = values[i];
                    idx = i;
                }

            return idx;
        }
        /// <summary>
        /// Works like _minIndex, for the largest value.
        /// </summary>
        private static int _maxIndex(List<float> values)
        {
            float max = values[0];
            int idx = 0;

            for (int i = 1; i < values.Count; i++)
                if (values[i] > max)
                {
                    max = values[i];
                    idx = i;
                }

            return idx;
        }

        /// <summary>
        /// Sorts the groups, wraps each in analysisData, appends its singleton lines and folds it
        /// into the entry for its stream. It then writes one section per stream: a separator, the
        /// stream name, a grid header and one stats row per recorded row.
        /// </summary>
        protected static ReportDocument _getAnalysisReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> groups)
        {
            ReportDocument info = _initReport(pTitle, 250, null, iApp);

            AnalysisReportGroup[] sorted = _getList(groups);

            List<analysisData> datas = new List<analysisData>();
            List<streamData> streams = new List<streamData>();

            for (int i = 0; i < sorted.Length; i++)
            {
                analysisData ad = new analysisData(sorted[i]);
                datas.Add(ad);


                info.Info.AddRange(_formatSingleton(ad));

                streamData sd = streamData.Get(ad, streams);
                sd.Update(ad);
            }

            foreach (streamData str in streams)
            {
                info.Info.Add("<lineof:->");
                info.Info.Add(str.Name);
                info.AddGridHeader("Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1");
                for (int i = 0; i < str.Rows.Length; i++)
                    info.Info.Add(_formatStats(str.Rows[i].Name, str.Rows[i].Recs));

                info.AddGridTerminator();
            }

            return info;
        }

        protected static ReportDocument _getAnalysisReport(string pTitle, AnalysisReportGroup group)
        {
            return null;
        }

        #endregion

        

        #region Raw Data

        private static List<string> _getRawDataSingleton(AnalysisReportGroup group)
        {
            StringBuilder str = new StringBuilder();
            List<string> list = new List<string>();
            return list;
        }

        /// <summary>
        /// Sorts the groups and appends each group's raw data lines in order.
        /// </summary>
        protected static ReportDocument _getRawDataReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> list)
        {
            ReportDocument info = _initReport(pTitle, 252, null, iApp);

            AnalysisReportGroup[] sorted = _getList(list);

            foreach (AnalysisReportGroup cg in sorted)
            {
                info.Info.AddRange(_getRawDataSingleton(cg));
            }


            return info;
        }

        protected static ReportDocument _getRawDataReport(string pTitle, AnalysisReportGroup item)
        {
            return null;
        }

        #endregion

        #region Calibration Report

        /// <summary>
        /// Joins the items with tabs and adds no trailing tab, so ["A","B","C"] gives A, B and C
        /// separated by two tabs. An empty array throws when the last element is read.
        /// </summary>
        private static string _formatWithTabs(string[] headers)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < headers.Length - 1; i++) builder.AppendFormat("{0}\t", headers[i]);
            builder.Append(headers[headers.Length - 1]);

            return builder.ToString();
        }

        /// <summary>
        /// Headers come from the first item only. If that item has both headers and raw data, a
        /// grid is written with one row per item; otherwise nothing is written.
        /// </summary>
        private static void _addSensorTypeCalResults(List<ICalibrationResultItem> list, List<string> lines)
        {
            if (list != null && list.Count > 0)
            {
                string[] headers = list[0].GetRawDataHeaders();
                string[] rawData = list[0].PublishRawData();
                
                if (headers != null && rawData != null)
                {
                    ReportDocument.AddGridHeader(_formatWithTabs(headers), lines);
                    for (int i = 0; i < list.Count; i++)
                    {
                        rawData = list[i].PublishRawData();
                        lines.Add(_formatWithTabs(rawData));
                    }

                    ReportDocument.AddGridTerminator(lines);
                }
            }
        }

        /// <summary>
        /// Keeps only valid items, split into TCD sensors and all others; the TCD grid is written
        /// first.
        /// </summary>
        private static List<string> _formatCalSingleton(ICalibrationResult iCr)
        {
            List<string> lines = new List<string>();

            List<ICalibrationResultItem> tcd_r = null;
            List<ICalibrationResultItem> non_r = null;

            for (int i = 0; i < iCr.Array.Length; i++)
            {
                ICalibrationResultItem cri = iCr.Array.GetAbsItem(i) as ICalibrationResultItem;

                if (cri.IsValid)
                {
                    if (cri.SensorClass == edbSensorClass.TCD)
                    {
                        if (tcd_r == null) tcd_r = new List<ICalibrationResultItem>();
                        tcd_r.Add(cri);
                    }
                    else
                    {
                        if (non_r == null) non_r = new List<ICalibrationResultItem>();
                        non_r.Add(cri);
                    }
                }
            }

            _addSensorTypeCalResults(tcd_r, lines);
            _addSensorTypeCalResults(non_r, lines);

            return lines;
        }

        /// <summary>
        /// Walks the groups in order. A final calibration result opens a new area and is combined
        /// with the non-final results after it, up to the next final result and the stream's
        /// ValidRunCount, into a summary ending with a pass or fail line. Every calibration result,
        /// final or not, then gets its own header and item grid. Groups that are not calibration
        /// results are skipped.
        /// </summary>
        protected static ReportDocument _getCalReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> groups)
        {
            List<string> lines;
            ReportDocument info = _initReport(pTitle, 251, null, iApp);

            for (int i = 0; i < groups.Count; i++)
            {
                ICalibrationResult icr = groups[i].Results as ICalibrationResult;

                if (icr != null)
                {
                    if (icr.IsFinal)
                    {
                        // The end time is the final result's timestamp plus its run length in
                        // seconds. The start time is moved back to the earliest timestamp among
                        // the following non-final results.
                        uint e = icr.Timestamp + icr.TotalTicks.UInt16Seconds;
                        uint b = icr.Timestamp;

                        info.Info.Add("<areabreak>");

                        List<ICalibrationResult> recs = new List<ICalibrationResult>();
                        recs.Add(icr);


                        // Combining needs the stream's ValidRunCount; without a stream the final
                        // result is summarized alone.
                        IProductStream iPr = icr.App.GetStream(icr.StreamID);

                        if (iPr != null)
                        {

                            int validRunCount = iPr.ValidRunCount;


                            // Scans forward from the next group, skipping groups that are not
                            // calibration results; the next final result ends the scan.
                            for (int x = i + 1; x < groups.Count; x++)
                            {
                                ICalibrationResult iCr_2 = groups[x].Results as ICalibrationResult;

                                if (iCr_2 == null) continue;

                                if (iCr_2.IsFinal)
                                {
                                    break;
                                }
                                else
                                {
                                    // The start time follows every later non-final result,
                                    // including those beyond ValidRunCount that are not added.
                                    b = Math.Min(iCr_2.Timestamp, b);

                                    if (recs.Count < validRunCount)
                                        recs.Add(iCr_2);
                                }
                            }


                            // Replaces icr with the combined report, for the summary block only.
                            icr = Hybrid.Hybrid.CreateFinalReport(recs, b, e);
                        }

                        float totalSecs = DTAnalysisTicks.ConvertToSeconds(icr.TotalTicks.Value);
                        float totalRunTime = totalSecs * icr.TotalRuns;

                        string sn = UICoreDevice._fmtStreamName(iApp, icr.StreamID);
                        string cause = DeviceEvents.ToClass(icr.RunEvent).ToString();



                        info.PushFont(UICoreDevice.subTitleFont);
                        info.Info.Add(string.Format("Stream: ({0}) {1}\t\tTrigger: {2}\tFinal Report"
                                , icr.StreamID + 1, sn, cause));
                        info.PopFont();

                        info.Info.Add(_fmtTimeInfo(icr.StartedAt, icr.EndedAt));
                        info.Info.Add(DTAnalysisTicks.Format(iApp.Context, 372, (int)icr.TotalTicks.Value));

                        lines = _formatCalSingleton(icr);
                        info.Info.AddRange(lines);
                        if (icr.Pass) info.Info.Add("Calibration: Pass"); else info.Info.Add("Calibration: Fail");

                        // Restores the group's own result, so the per-run block below shows it
                        // instead of the combined report.
                        icr = groups[i].Results as ICalibrationResult;
                    }

                    info.Info.Add("<lineof:->");
                    // The header uses the tick count of the group's own result, which icr holds at
                    // this point.
                    UICoreDevice._getCalibrationHeader(groups[i], icr.TotalTicks.Value, info);
                   

                    lines = _formatCalSingleton(icr);
                    info.Info.AddRange(lines);
                }
            }

            return info;
        }

        #endregion

        #endregion
    }
}
