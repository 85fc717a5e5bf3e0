/*
 * Maps device sections to display text, builds 32-bit access keys, sends control writes through
 * XPlatformInterconnect, records live chart data and formats alarm and calibration reports. A key
 * holds a 7-bit access code in bits 25 to 31 and an offset below it. For bit addressing the offset
 * is the byte offset times eight plus a bit index, with bit 24 set. The command, archive and
 * attribute helpers all build on CreateKey and CreateBitKey. Chart recording is a chain of
 * asynchronous callbacks: StartRecordingData reads the blackbox header, onRxBlackboxInit registers
 * a sample poller and a core-data listener, and each sample batch may start or end the two live
 * analysis cycles and start a results search in the analysis archive. These callbacks share
 * chartCollectionCancel and the two table-poll flags, and CancelRecordingDataPoll stops the chain
 * by setting the flag and unregistering both hooks.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.Formatting;

namespace Mibedor.Devices.Hardware.ClassE
{
    /// <summary>
    /// Device core of the class E analyzer: stream and event texts, device commands,
    /// chart recording, archive keys and reports.
    /// </summary>
    internal class DeviceCore : UICoreDevice
    {
        /// <summary>
        /// Copied from another DeviceCore instance by Sync; nothing else in this class reads or
        /// changes it.
        /// </summary>
        private uint pollIndex = 0;
        private const uint ArchiveSz = 50020352;   // 48848 * 1024 bytes
        /// <summary>
        /// Created on the first ConfigRead and reused for every later read; ConfigWrite keeps its
        /// own writer in the next field the same way.
        /// </summary>
        private ConfigReader _configReader;
        private ConfigWriter _configWriter;
        private ulong usageCode;                // Factory calibration usage code
        /// <summary>
        /// Single parse buffer reused for every blackbox record in onRxSampleData. ADCRecord is a
        /// struct, so chart.AddBlackboxRecord receives a copy, and later parses do not alter
        /// records already handed over.
        /// </summary>
        private DeviceCore.ADCRecord adcRecord;
        /// <summary>
        /// Mask of the four per-record flag bits handled in onRxSampleData: 0x01 and 0x04 start
        /// cycles 0 and 1, and 0x02 and 0x08 request their results. Any of them set (15 = 0x0F)
        /// enters the flag branch.
        /// </summary>
        private const byte IORecFlags = 15;
        /// <summary>
        /// 10 is 0x02 | 0x08, the two flag bits that call initResultsJob directly.
        /// </summary>
        private const byte IORecFlagsEnd = 10;
        /// <summary>
        /// Set when onChartSampleQuery issues a calibration table read and cleared in onRxCalTable
        /// whatever the outcome, so only one such read is outstanding at a time. StartRecordingData
        /// and CancelRecordingDataPoll also clear it.
        /// </summary>
        private bool hasPolledForCalTable = false;
        /// <summary>
        /// Same one-outstanding-request guard for the timed event table, cleared in
        /// onRxTimedEvents.
        /// </summary>
        private bool hasPolledForEventTable = false;
        /// <summary>
        /// Set by CancelRecordingDataPoll and cleared by StartRecordingData. The chart and results
        /// callbacks test it before doing any work and end the chain when it is true.
        /// </summary>
        private bool chartCollectionCancel = false;

        public ulong UsageCode
        {
            get { return usageCode; }
            set { usageCode = value; }
        }
        public void SetUsage(ulong code) { }

        /// <summary>
        /// Copies only pollIndex, and only when the other application is also a DeviceCore; any
        /// other type leaves this instance unchanged.
        /// </summary>
        public void Sync(IDeviceApplication iApp) { if (iApp is DeviceCore) this.pollIndex = ((DeviceCore)iApp).pollIndex; }

        #region String Conversion Items (contstants, streams, etc...)
        /// <summary>
        /// Looks up the pivot table held in section slot 3 and returns the name of the property at
        /// index. Any index outside 0 to Count-1 returns text 244, which AlarmArchive also uses for
        /// unknown sources.
        /// </summary>
        public string GetPivotName(int index)
        {
            IPivotTable iTbl = (IPivotTable)_lookupBySection[3];
            if (index >= 0 && index < iTbl.Properties.Count)
                return iTbl.Properties[index].Name;
            return Language.Name(244);
        }
        /// <summary>
        /// Same lookup as GetPivotName, but an out-of-range index returns null instead of fallback
        /// text, so callers must handle null.
        /// </summary>
        public string GetPivotDesc(int index)
        {
            IPivotTable iTbl = (IPivotTable)_lookupBySection[3];
            if (index >= 0 && index < iTbl.Properties.Count)
                return iTbl.Properties[index].Description;
            return null;
        }
        /// <summary>
        /// GetPivotName and GetPivotDesc accept indices from 0 up to this value minus one.
        /// </summary>
        public int PivotCount
        {
            get
            {
                IPivotTable iTbl = _lookupBySection[3] as IPivotTable;
                return iTbl.Properties.Count;
            }
        }

        /// <summary>
        /// Names the twelve columns counted by PhysicalConstCount. Columns 0 to 7 have fixed
        /// language texts, and columns 8 to 11 take their names from the dictionary's own columns 0
        /// to 3. Any other index returns null. The numbering matches the property order in
        /// GetPhysicalConstFactor.
        /// </summary>
        public string GetPhysicalConstName(int columnIndex)
        {
            IMoleComponentDictionary iDict = (IMoleComponentDictionary)_lookupBySection[3];
            switch (columnIndex)
            {

                case 0:
                    return Language.Name(488);
                case 1:
                    return Language.Name(289);
                case 2:
                    return Language.Name(290);
                case 3:
                    return Language.Name(286);
                case 4:
                    return Language.Name(296);
                case 5:
                    return Language.Name(489);
                case 6:
                    return Language.Name(490);
                case 7:
                    return Language.Name(287);

                case 8:
                    return iDict.GetColumnName(0);
                case 9:
                    return iDict.GetColumnName(1);
                case 10:
                    return iDict.GetColumnName(2);
                case 11:
                    return iDict.GetColumnName(3);
            }

            return null;
        }
        /// <summary>
        /// Returns one constant of one component, numbered as in GetPhysicalConstName; for example,
        /// column 3 of component 2 is that component's ZFactor and column 9 is Constant2. An
        /// out-of-range component or a column outside 0 to 11 returns 0, which cannot be told apart
        /// from a real zero.
        /// </summary>
        public float GetPhysicalConstFactor(int columnIndex, int componentIndex)
        {
            IMoleComponentDictionary iDict = (IMoleComponentDictionary)_lookupBySection[3];
            if (componentIndex >= 0 && componentIndex < iDict.Properties.Count)
            {
                IMoleComponentDictionaryItem iItem = iDict.Props[componentIndex];
                switch (columnIndex)
                {
                    case 0:
                        return iItem.MolarMass;
                    case 1:
                        return iItem.IdealGrossHV;
                    case 2:
                        return iItem.IdealNetHV;
                    case 3:
                        return iItem.ZFactor;
                    case 4:
                        return iItem.GPM;
                    case 5:
                        return iItem.GrossBTU;
                    case 6:
                        return iItem.NetBTU;
                    case 7:
                        return iItem.IdealGasRelativeDensity;
                    case 8:
                        return iItem.Constant1;
                    case 9:
                        return iItem.Constant2;
                    case 10:
                        return iItem.Constant3;
                    case 11:
                        return iItem.Constant4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Must match the column cases 0 to 11 handled in GetPhysicalConstName and
        /// GetPhysicalConstFactor.
        /// </summary>
        public int PhysicalConstCount { get { return 12; } }
        /// <summary>
        /// The physical constants here are not tied to a calibration table, so every column
        /// applies to every table.
        /// </summary>
        public int[] GetPhysicalConstColumns(int calibrationTableID)
        {
            // The table id is not consulted: the array has PhysicalConstCount entries and entry i
            // holds i.
            int[] columns = new int[PhysicalConstCount];
            for (int i = 0; i < columns.Length; i++)
                columns[i] = i;
            return columns;
        }

        /// <summary>
        /// Indexes the product streams held under native code 27; no range check is made here.
        /// </summary>
        public IProductStream GetStream(int index)
        {
            return ((IProductStreams)_lookupByNativeCode[27]).Array[index];
        }
        /// <summary>
        /// A null stream slot falls back to Process instead of failing.
        /// </summary>
        public edbProductStreamType GetStreamType(int index)
        {
            IProductStream iPStr = ((IProductStreams)_lookupByNativeCode[27]).Array[index];
            return (iPStr != null) ? iPStr.StrType : edbProductStreamType.Process;
        }
        /// <summary>
        /// Builds queue-entry text from the entry's stream id and event slot. Slots below
        /// WaitFor.Length name that wait-for event's class, the two slots just past the end both
        /// read Manual, and any higher slot gives the bare name. For example, with 3 wait-for
        /// events, slots 3 and 4 show [Ev:Manual] and slot 5 shows only the name. A missing
        /// analysis gives an empty string.
        /// </summary>
        public string GetStreamTextInQueue(TDeviceArray<IStreamQueueItem> streamQueue, int qIndex)
        {
            byte key = streamQueue[qIndex].StreamID;
            byte eventIndex = streamQueue[qIndex].Event;
            // The queue's stream id is passed as the analysis index, so stream and analysis
            // numbering must agree for this text.
            IHybridAnalysis iAna = _getAnalysis(key);
            if (iAna != null)
            {
                int analysisEventCount = iAna.WaitFor.Length;
                if (eventIndex < analysisEventCount)
                    return string.Format("{0} [Ev:{1}]", iAna.Name, GetEventType(iAna.WaitFor[eventIndex].EventIndex));
                else if (eventIndex == analysisEventCount)
                    return string.Format("{0} [Ev:Manual]", iAna.Name);
                else if (eventIndex == analysisEventCount + 1)
                    return string.Format("{0} [Ev:Manual]", iAna.Name);
                else // invalid event index for this stream
                    return iAna.Name;
            }
            else return string.Empty;
        }
        /// <summary>
        /// Live text for the stream under analysis. A purging stream shows the remaining purge
        /// count with a leading minus, such as (-30). Otherwise the text shows run progress, such
        /// as (2 of 5). An unknown stream gives an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(ICoreResults data)
        {
            IProductStream iStr = _getStream(data.CurrentStream);
            if (iStr != null)
            {
                string ptr = string.Format("{0} [Ev:{1}]", iStr.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
                if (data.GetStreamState(data.CurrentStream) == edbProductStreamState.Purging)
                    return string.Format("{0} (-{1})", ptr, data.PurgeTimeRemaining);  // *PURGE COUNT IS DOWNWARDS
                else
                    return string.Format("{0} ({1} of {2})", ptr, data.CurrentStreamRunCount, data.CurrentStreamRunTotal);
            }
            else return string.Empty;
        }
        /// <summary>
        /// Same text as the results-based overload without the purge case, built from explicit
        /// values; runIndex and totalRuns are printed as given.
        /// </summary>
        public string GetStreamTextOnAnalysis(byte streamIndex, byte eventType, byte runIndex, byte totalRuns)
        {
            IProductStream iStr = _getStream(streamIndex);
            if (iStr != null)
            {
                string ptr = string.Format("{0} [Ev:{1}]", iStr.Name, DeviceEvents.ToClass(eventType));
                return string.Format("{0} ({1} of {2})", ptr, runIndex, totalRuns);
            }
            else return string.Empty;
        }
        /// <summary>
        /// Result-based text has no event tag, only the stream name and run progress; a null result
        /// or an unknown stream yields an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(IAnalysisResult iRes)
        {
            if (iRes != null)
            {
                // Stream name
                IProductStream iStr = _getStream(iRes.StreamID);
                if (iStr != null)
                {
                    return string.Format("{0} ({1} of {2})", iStr.Name, iRes.RunIndex, iRes.TotalRuns);

                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Names the stream currently purging, or gives an empty string when its index resolves to
        /// no stream.
        /// </summary>
        public string GetStreamTextOnPurge(ICoreResults data)
        {
            IProductStream iStr = _getStream(data.PurgingStream);
            return iStr != null ? iStr.Name : string.Empty;
        }
        /// <summary>
        /// Two-step lookup: the analysis supplies a virtual calibration table index, which then
        /// selects a table among the archived calibration tables. Either index out of range returns
        /// null. For example, analysis 1 whose VirtualCalibrationTableIndex is 4 returns Tables[4]
        /// only when TablesCount is at least 5.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo(byte analysisID)
        {
            IHybridAnalyses iAs = (IHybridAnalyses)iApp[SectionCode.Setup_Analyses];
            if (analysisID < iAs.Array.Count)
            {
                int vtblid = iAs.Array[analysisID].VirtualCalibrationTableIndex;
                IHybridMoleComponentCalTables iCT =
                    (IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables];
                if (vtblid < iCT.TablesCount)
                    return iCT.Tables[vtblid];
            }
            return null;
        }
        /// <summary>
        /// Timed event tables are indexed directly by analysis id; ids at or beyond the table count
        /// return null.
        /// </summary>
        public ITimedEventTable GetTimedEvents(byte analysisID)
        {
            ITimedEventTables iTE = (ITimedEventTables)iApp[SectionCode.Setup_Events_Analysis];
            return analysisID < iTE.Tables.Count ? iTE.Tables[analysisID] : null;
        }
        /// <summary>
        /// Read from section slot 12, while the stream getters read native code 27; both are cast
        /// to IProductStreams.
        /// </summary>
        public int StreamCount
        {
            get { return ((IProductStreams)_lookupBySection[12]).Array.Count; }
        }
        /// <summary>
        /// Indices inside the monitored-event array give that entry's class. The next two indices
        /// past the end both mean Manual, matching the queue text in GetStreamTextInQueue. Anything
        /// higher is Invalid.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType(byte index)
        {
            IMonitoredEvents iMEs = (IMonitoredEvents)_lookupBySection[13];
            if (index < iMEs.Array.Count)
                return iMEs.Array[index].Event;
            if (index == iMEs.Array.Length)
                return DeviceEvents.edbClassification.Manual;
            if (index == iMEs.Array.Length + 1)
                return DeviceEvents.edbClassification.Manual;
            return DeviceEvents.edbClassification.Invalid;
        }

        #endregion   //String Conversion Items (contstants, streams, etc...)

        #region Device Data Properties or Utils (Class Properties, data access, atrribute info, misc...)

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
            get { return DeviceCore.ArchiveSz; }
        }

        public DeviceClass DevClass { get { return DeviceClass.ClassD; } }

        public string OperatingSystemUID { get { return "F4239A9A-B175-4ABF-BEE6-34C9B8AA47B2"; } }

        /// <summary>
        /// Virtual so a subclass can change the encoding; the base version only places the field's
        /// mapped data type in bits 11 to 15, as CreateAttribute does.
        /// </summary>
        public virtual ushort GetAttributes(FieldInfo fi)
        {
            return DeviceCore.CreateAttribute(fi);
        }
        public virtual ushort GetAttributes(edbDataTypeCode dt)
        {
            return DeviceCore.CreateAttribute(dt);
        }
        /// <summary>
        /// Reverses the type part of CreateAttribute by reading bits 11 to 15 back.
        /// </summary>
        public edbDataTypeCode GetDataType(ushort attr)
        {
            return DeviceCore.GetCast(attr);
        }

        /// <summary>
        /// Parses the text into custInfo, then lets setCustNameAndDesc override the name and
        /// description when the text has two bracketed parts. The record is then serialised into a
        /// new memory stream and written to the customer-info key at offset 0. The callback
        /// receives the device response.
        /// </summary>
        public void WriteCustomerInfo(string text, CommOnReceiveData callback)
        {
            this.custInfo.ReadCustomer(text);
            MemoryStream s = new MemoryStream();
            setCustNameAndDesc(text);
            this.custInfo.WriteCustomer(s);
            uint key = CreateKey(OSAccessCode.Device_Customer_Info, 0);
            XPlatformInterconnect.Write(this.iLink, "Customer Info.", key, s, callback);
        }
        /// <summary>
        /// Splitting on both "&lt;&lt;" and "&gt;&gt;" gives exactly five pieces only for text with
        /// two bracketed parts. For example, "&lt;&lt;Pump A&gt;&gt; &lt;&lt;North line&gt;&gt;"
        /// gives "", "Pump A", " ", "North line" and "". Piece 1 becomes the name and piece 3 the
        /// description; any other piece count leaves both unchanged.
        /// </summary>
        private void setCustNameAndDesc(string text)
        {
            string[] splitter = { "<<", ">>" };
            string[] lines = text.Split(splitter, StringSplitOptions.None);

            if (lines.Length == 5)
            {
                this.custInfo.Name = lines[1];
                this.custInfo.Desc = lines[3];
            }
        }

        /// <summary>
        /// Writes the factory calibration date code to the device.
        /// </summary>
        /// <param name="callback"></param>
        public void WriteFactoryCalCode(CommOnReceiveData callback)
        {
            // The date code comes from the local computer clock at the moment of the call.
            byte[] a = Customer.CreateCalibrationDateInfo(DateTime.Now);
            MemoryStream s = new System.IO.MemoryStream(a);
            uint key = CreateKey(OSAccessCode.HW_On_Board_CalCode, 0);
            XPlatformInterconnect.Write(this.iLink, null, key, s, callback);
        }
        /// <summary>
        /// The reader is created once from iApp and reused for every later read; Execute reports
        /// completion through the callback.
        /// </summary>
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
        /// Serialises the time as RTCData and rewinds the stream to position 0 before the write so
        /// the whole record is sent; no completion callback is passed.
        /// </summary>
        public void SyncClock(DateTime dt)
        {
            RTCData x = new RTCData(dt);
            uint key = CreateKey(OSAccessCode.HW_On_Board_RTC, 0);
            MemoryStream s = new System.IO.MemoryStream();
            x.Write(s);
            s.Seek(0, System.IO.SeekOrigin.Begin);
            XPlatformInterconnect.Write(iLink, "Clock Sync.", key, s);
        }
        #endregion  //Device Data Properties or Utils (Class Properties, data access, atrribute info, misc...)

        #region UI Communications (Formatting, routing and processing data)

        /// <summary>
        /// Holds one blackbox sample: two 28-bit values, one 16-bit value and four further 16-bit
        /// analog fields, plus flag and discrete bytes. The indexer exposes seven traces to
        /// ChartRecorder. A zero timestamp marks a record that Parse or Parse1 has not filled.
        /// </summary>
        public struct ADCRecord : ChartRecorder.IADCRecord
        {
            public const int Sz = 24;
            private uint timestamp;
            private byte adcIndex;
            private byte flags;
            private int adc32_1;
            private int adc32_2;
            private ushort adc16;
            private ushort adc14_1;
            private ushort adc14_2;
            private ushort adc14_3;
            private ushort adc14_4;
            private ushort dis;
            private ushort dos;

            /// <summary>
            /// Taken from the top four bits of the second word, so it ranges from 0 to 15;
            /// onRxSampleData tests it against IORecFlags.
            /// </summary>
            public byte Flags
            {
                get { return flags; }
            }
            /// <summary>
            /// Taken from the top four bits of the first word, so it ranges from 0 to 15.
            /// </summary>
            public uint Ordinal
            {
                get { return adcIndex; }
            }
            public uint TraceCount
            {
                get { return 7; }
            }
            /// <summary>
            /// Traces run in the order 32-bit, 32-bit, 16-bit, then the four 14-bit fields.
            /// int.MinValue is returned when the record has no timestamp or when index is outside 0
            /// to 6, so callers can treat that value as no data.
            /// </summary>
            public int this[int index]
            {
                get
                {
                    if (timestamp != 0)
                    {
                        switch (index)
                        {
                            case 0: return adc32_1;
                            case 1: return adc32_2;
                            case 2: return adc16;
                            case 3: return adc14_1;
                            case 4: return adc14_2;
                            case 5: return adc14_3;
                            case 6: return adc14_4;
                        }
                    }
                    return int.MinValue;
                }
            }
            /// <summary>
            /// Variant 15-byte layout: the same two words and three 16-bit values, then one byte
            /// into dis. The last two analog values come from ai1 and ai2 instead of the stream,
            /// and dos keeps whatever it held.
            /// </summary>
            public static void Parse1(ref DeviceCore.ADCRecord rec, Stream stream, uint ts, ushort ai1, ushort ai2)
            {
                uint word = Serialization.ReadUInt32(stream);
                // Example: word 0x30000010 gives adc32_1 = 0x10 from the low 28 bits and adcIndex
                // = 3 from bits 28 to 31.
                rec.adc32_1 = (int)word & 0x0FFFFFFF;
                rec.adcIndex = (byte)(word >> 28);
                word = Serialization.ReadUInt32(stream);
                rec.adc32_2 = (int)word & 0x0FFFFFFF;
                rec.flags = (byte)(word >> 28);
                rec.adc16 = Serialization.ReadUInt16(stream);
                rec.adc14_1 = Serialization.ReadUInt16(stream);
                rec.adc14_2 = Serialization.ReadUInt16(stream);
                rec.adc14_3 = ai1;
                rec.adc14_4 = ai2;
                rec.dis = Serialization.ReadByte(stream);
                rec.timestamp = ts;
            }
            /// <summary>
            /// Full 20-byte layout read in the order 4 + 4 + 2 + 2 + 2 + 1 + 1 + 2 + 2;
            /// onRxSampleData calls this only while at least 20 bytes remain. ts comes from the
            /// batch header, so every record of one batch gets the same timestamp.
            /// </summary>
            public static void Parse(ref DeviceCore.ADCRecord rec, Stream stream, uint ts)
            {
                uint word = Serialization.ReadUInt32(stream);
                rec.adc32_1 = (int)word & 0x0FFFFFFF;
                rec.adcIndex = (byte)(word >> 28);
                word = Serialization.ReadUInt32(stream);
                rec.adc32_2 = (int)word & 0x0FFFFFFF;
                rec.flags = (byte)(word >> 28);
                rec.adc16 = Serialization.ReadUInt16(stream);
                rec.adc14_1 = Serialization.ReadUInt16(stream);
                rec.adc14_2 = Serialization.ReadUInt16(stream);
                rec.dos = Serialization.ReadByte(stream);
                rec.dis = Serialization.ReadByte(stream);
                rec.adc14_3 = Serialization.ReadUInt16(stream);
                rec.adc14_4 = Serialization.ReadUInt16(stream);
                rec.timestamp = ts;
            }
        }

        /// <summary>
        /// Starts the recording chain by clearing the cancel and table-poll flags and reading the
        /// blackbox archive header; the rest of the setup happens in onRxBlackboxInit when that
        /// read answers.
        /// </summary>
        public void StartRecordingData(ChartRecorder chart)
        {
            chartCollectionCancel = false;
            hasPolledForCalTable = hasPolledForEventTable = false;

            // Request initial blackbox
            ArchiveRepeatReader reader = new ArchiveRepeatReader(iApp, ArchiveID.Blackbox, chart);
            // The reader carries the chart as its AsyncObject, and each later callback recovers
            // the chart from it.
            XPlatformInterconnect.Read(iLink, null, reader.InitKey, reader.InitSize, onRxBlackboxInit, reader);
        }

        /// <summary>
        /// Columns 284 and 285 are shown only when the discovered application option code contains
        /// "H"; a null or empty code hides them. Other columns defer to the base class.
        /// </summary>
        public override bool GetColumnVisibility(int dbId)
        {
            if (dbId == 284 || dbId == 285)
            {
                if (!string.IsNullOrEmpty(DiscoveryInfo.ApplicationOptionCode) && DiscoveryInfo.ApplicationOptionCode.Contains("H"))
                    return true;
                else return false;
            }
            else return base.GetColumnVisibility(dbId);
        }
        /// <summary>
        /// Stops recording: sets the cancel flag, clears the table-poll guards, unregisters the
        /// sample reader and removes the core-data listener. A reply that arrives afterwards does
        /// no chart work because its callback tests the flag first.
        /// </summary>
        public void CancelRecordingDataPoll()
        {
            chartCollectionCancel = true;
            hasPolledForCalTable = hasPolledForEventTable = false;

            XPlatformInterconnect.RegisterSampleReader(null, null);
            RemoveCoreDataListener(onCoreDataReceived);
        }

        /// <summary>
        /// On success, when not cancelled, parses the archive header into the reader. It then hooks
        /// onChartSampleQuery as the sample poller and onCoreDataReceived as the core-data
        /// listener, both sharing this reader. On failure or cancel it unregisters the sample
        /// reader so no polling starts.
        /// </summary>
        private void onRxBlackboxInit(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success && !chartCollectionCancel)
            {
                // Set up reading of both the sample data and the core results
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder chart = (ChartRecorder)reader.AsyncObject;
                reader.ParseInitResponse(stream);

                // Register sample reader
                XPlatformInterconnect.RegisterSampleReader(onChartSampleQuery, reader);
                AddCoreDataListener(onCoreDataReceived, reader);
            }
            else
            {
                XPlatformInterconnect.RegisterSampleReader(null, null);
            }
        }
        /// <summary>
        /// Registered as the sample poller. Each call requests the next blackbox batch starting at
        /// reader.ArchiveIndex. Then, for initialized live cycles still missing a calibration or
        /// event table, it issues at most one read of the whole setup section for each table. The
        /// poll guards stop a second read from being issued before the first one answers.
        /// </summary>
        private void onChartSampleQuery(object asyncObj)
        {
            if (chartCollectionCancel)
                XPlatformInterconnect.RegisterSampleReader(null, null);
            else
            {
                ushort sz;
                uint ofs;
                uint key;

                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder chart = (ChartRecorder)reader.AsyncObject;

                // Query for sample data
                key = CreateKey(OSAccessCode.OS_Sample_Data, reader.ArchiveIndex);
                // Replies go to onRxSampleData with the same reader, whose ArchiveIndex advances
                // once for each record parsed.
                XPlatformInterconnect.ReadSamples(iLink, string.Empty, key, 240, onRxSampleData, reader);

                // Query to collect tables data
                for (int i = 0; i < 4; i++)
                {
                    ChartRecorder.AnalysisCycle cycle = chart.LiveCycles[i];
                    if (cycle != null && cycle.FlagInitialized)
                    {
                        if (!hasPolledForCalTable && !cycle.FlagCalibrationTable)
                        {
                            hasPolledForCalTable = true;
                            // BitSize >> 3 converts bits to bytes, e.g. 4096 bits give 512; the
                            // cast to ushort requires a section smaller than 65536 bytes.
                            sz = (ushort)(iApp[SectionCode.Archive_Calibration_Tables].BitSize >> 3);
                            ofs = 0;
                            key = CreateKey(OSAccessCode.Device_Calibration_Setup, ofs);
                            XPlatformInterconnect.Read(iLink, "Cal. Table", key, sz, onRxCalTable, reader);
                        }
                        if (!hasPolledForEventTable && !cycle.FlagEventTable)
                        {
                            hasPolledForEventTable = true;
                            sz = (ushort)(iApp[SectionCode.Setup_Events_Analysis].BitSize >> 3);
                            ofs = 0;
                            key = CreateKey(OSAccessCode.Device_TimedEvent_Setup, ofs);
                            XPlatformInterconnect.Read(iLink, "Evt. Table", key, sz, onRxTimedEvents, reader);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Parses one sample batch: a 4-byte timestamp, then 20-byte records while at least 20
        /// bytes remain; a shorter tail is ignored. A record's flags may close or restart live
        /// cycles 0 and 1 before the record is added to the chart, all inside one BeginUpdate and
        /// EndUpdate pair.
        /// </summary>
        private void onRxSampleData(CommResponseCode code, Stream stream, uint usedKey, object asyncObj)
        {
            if (code == CommResponseCode.Success && !chartCollectionCancel)
            {
                try
                {
                    ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                    ChartRecorder chart = (ChartRecorder)reader.AsyncObject;
                    chart.BeginUpdate();
                    uint ts = Serialization.ReadUInt32(stream);
                    for (long towEnd = stream.Length - stream.Position; towEnd >= 20; towEnd = stream.Length - stream.Position)
                    {
                        ADCRecord.Parse(ref adcRecord, stream, ts);

                        try
                        {
                            if ((adcRecord.Flags & IORecFlags) != 0)
                            {
                                // Flag 0x02 ends cycle 0: initResultsJob marks the cycle ended and
                                // searches the analysis archive for its result. A null or already
                                // ended cycle is ignored there.
                                if ((adcRecord.Flags & 0x02) != 0) initResultsJob(chart.LiveCycles[0]);
                                // Flag 0x01 starts a new cycle 0. A running cycle with more than
                                // MinSampleCount samples gets its results job if it has not ended;
                                // a shorter one is force-terminated instead. A new live cycle is
                                // then opened, and any exception from that is discarded so the
                                // record is still added.
                                if ((adcRecord.Flags & 0x01) != 0)
                                {
                                    if (chart.LiveCycles[0] != null)
                                    {
                                        if (chart.LiveCycles[0].GetSampleCount() > MinSampleCount)
                                        {
                                            if (!chart.LiveCycles[0].FlagHasEnded)
                                                initResultsJob(chart.LiveCycles[0]);
                                        }
                                        else chart.ForceTerminateLiveCycle(0);
                                    }

                                    try
                                    {
                                        chart.NewLiveCycle(0);
                                    }
                                    catch { }
                                }
                                // Flags 0x08 and 0x04 repeat the same end and start handling for
                                // cycle 1.
                                if ((adcRecord.Flags & 0x08) != 0) initResultsJob(chart.LiveCycles[1]);
                                if ((adcRecord.Flags & 0x04) != 0)
                                {
                                    if (chart.LiveCycles[1] != null)
                                    {
                                        if (chart.LiveCycles[1].GetSampleCount() > MinSampleCount)
                                        {
                                            if (!chart.LiveCycles[1].FlagHasEnded)
                                                initResultsJob(chart.LiveCycles[1]);
                                        }
                                        else chart.ForceTerminateLiveCycle(1);
                                    }

                                    try
                                    {
                                        chart.NewLiveCycle(1);
                                    }
                                    catch { }
                                }
                            }

                            // An exception in the flag handling skips adding this record and
                            // advancing the index, but the loop goes on with the next record.
                            chart.AddBlackboxRecord(adcRecord);
                            // ArchiveIndex counts records modulo 150: after 149 it wraps to 0, and
                            // the next sample query starts from there.
                            reader.ArchiveIndex++;
                            if (reader.ArchiveIndex >= 150)
                                reader.ArchiveIndex = 0;
                        }
                        catch { }
                    }
                    chart.EndUpdate();
                }
                catch { }
            }
        }
        /// <summary>
        /// Runs for each core-results update and handles both analysis runtimes the same way. A
        /// MachineState above 1 with no live cycle opens one, a state of 0 with a live cycle
        /// terminates it, and state 1 changes nothing. An uninitialized live cycle takes its
        /// timestamp, channel, stream id, run counts and cycle value from this update, then is
        /// marked initialized so later updates leave it alone.
        /// </summary>
        private void onCoreDataReceived(IDeviceSection iSec, object asyncObj)
        {
            if (!chartCollectionCancel)
            {
                ICoreResultsE iCore = iSec as ICoreResultsE;
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder chart = reader.AsyncObject as ChartRecorder;

                if (chart.LiveCycles[0] == null && iCore.AnalysisRuntime1.MachineState > 1)
                    chart.NewLiveCycle(0);
                else if (chart.LiveCycles[0] != null && iCore.AnalysisRuntime1.MachineState == 0)
                    chart.TerminateCycle(0);

                if (chart.LiveCycles[0] != null && !chart.LiveCycles[0].FlagInitialized)
                {
                    // FlagInitialized also gates the table polls in onChartSampleQuery, so no
                    // table is requested for a cycle before this point.
                    chart.LiveCycles[0].Report.Results.Initialize(iCore.Timestamp, 0, iCore.AnalysisRuntime1.StreamID, iCore.AnalysisRuntime1.TargetRunCount, iCore.AnalysisRuntime1.CurrentRunCount, iCore.AnalysisRuntime1.Cycle.Value);
                    chart.LiveCycles[0].Report.Results.Initialize(iCore);
                    chart.LiveCycles[0].FlagInitialized = true;
                }

                if (chart.LiveCycles[1] == null && iCore.AnalysisRuntime2.MachineState > 1)
                    chart.NewLiveCycle(1);
                else if (chart.LiveCycles[1] != null && iCore.AnalysisRuntime2.MachineState == 0)
                    chart.TerminateCycle(1);

                if (chart.LiveCycles[1] != null && !chart.LiveCycles[1].FlagInitialized)
                {
                    chart.LiveCycles[1].Report.Results.Initialize(iCore.Timestamp, 1, iCore.AnalysisRuntime2.StreamID, iCore.AnalysisRuntime2.TargetRunCount, iCore.AnalysisRuntime2.CurrentRunCount, iCore.AnalysisRuntime2.Cycle.Value);
                    chart.LiveCycles[1].Report.Results.Initialize(iCore);
                    chart.LiveCycles[1].FlagInitialized = true;
                }
            }
        }
        /// <summary>
        /// Loads the same calibration table bytes into each live cycle, 0 and 1, that still lacks
        /// one. The stream is rewound before each load so every cycle reads from the start.
        /// </summary>
        private void onRxCalTable(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success && !chartCollectionCancel)
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder chart = (ChartRecorder)reader.AsyncObject;
                for (int i = 0; i < 2; i++)
                {
                    ChartRecorder.AnalysisCycle cycle = chart.LiveCycles[i];
                    if (cycle != null && !cycle.FlagCalibrationTable)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        cycle.UpdateCalibrationTable(stream);
                    }
                }
            }
            // Cleared on success, failure or cancel, so a failed read is issued again on the next
            // sample query.
            hasPolledForCalTable = false;
        }
        /// <summary>
        /// Event-table counterpart of onRxCalTable, with the same rewind for each cycle and the
        /// same unconditional guard reset.
        /// </summary>
        private void onRxTimedEvents(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success && !chartCollectionCancel)
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                ChartRecorder chart = (ChartRecorder)reader.AsyncObject;
                for (int i = 0; i < 2; i++)
                {
                    ChartRecorder.AnalysisCycle cycle = chart.LiveCycles[i];
                    if (cycle != null && !cycle.FlagEventTable)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        cycle.UpdateTimedEventsTable(stream);
                    }
                }
            }
            hasPolledForEventTable = false;
        }
        /// <summary>
        /// A cycle with 450 samples or fewer when the next one starts is force-terminated instead
        /// of getting a results job.
        /// </summary>
        const int MinSampleCount = 450;
        /// <summary>
        /// Marks the cycle ended before starting the read, so repeated end flags for one cycle
        /// start only one results search. The search reads the analysis archive header through
        /// ReadDelayed with delay argument 40. It continues in onRxResultsJobInit, with the cycle
        /// as the reader's AsyncObject.
        /// </summary>
        private void initResultsJob(ChartRecorder.AnalysisCycle cycle)
        {
            if (cycle != null && !cycle.FlagHasEnded)
            {
                cycle.FlagHasEnded = true;
                ArchiveRepeatReader reader = new ArchiveRepeatReader(iApp, ArchiveID.Analysis, cycle);
                XPlatformInterconnect.ReadDelayed(iLink, "Results", reader.InitKey, reader.InitSize, onRxResultsJobInit, reader, 40);
            }
        }
        /// <summary>
        /// Answer to the header read. Success resets FailCount, parses the header and fetches the
        /// first record; failure re-reads the header, up to 20 retries in a row. A cancel or the
        /// 21st failure ends the search without notice.
        /// </summary>
        private void onRxResultsJobInit(CommResponseCode code, Stream stream, object asyncObj)
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            if (!chartCollectionCancel)
            {
                if (code == CommResponseCode.Success)
                {
                    reader.FailCount = 0;
                    reader.ParseInitResponse(stream);
                    getNextAnalysis(reader);
                }
                else if (reader.FailCount < 20)
                {
                    reader.FailCount++;
                    XPlatformInterconnect.Read(iLink, "Results", reader.InitKey, reader.InitSize, onRxResultsJobInit, reader);
                }
            }
        }
        /// <summary>
        /// Fetches the archive record selected by reader.CollectedCount into reader.Stream; nothing
        /// is sent once FailCount reaches 20 or recording is cancelled.
        /// </summary>
        private void getNextAnalysis(ArchiveRepeatReader reader)
        {
            if (!chartCollectionCancel && reader.FailCount < 20)
            {
                uint key = reader.GetNextKeyAndParameters(reader.CollectedCount);
                XPlatformInterconnect.Read(iLink, "Results", key, (ushort)reader.ArchiveRecordSize, onRxResults, reader, reader.Stream);
            }
        }
        /// <summary>
        /// Scans analysis archive records for this cycle's result. A failed read adds to FailCount
        /// and retries the same CollectedCount. On success the record is read into a new compatible
        /// result object, with BeginUpdate and CancelUpdates around the read. Only records with the
        /// cycle's ProcessingSlot are compared, and a pass stops after 10 records.
        /// </summary>
        public void onRxResults(CommResponseCode code, Stream stream, object asyncObj)
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            if (chartCollectionCancel) return;
            if (code != CommResponseCode.Success)
            {
                reader.FailCount++;
                getNextAnalysis(reader);
            }
            else
            {
                reader.FailCount = 0;
                reader.CollectedCount++;

                // Incoming results
                ChartRecorder.AnalysisCycle liveCycle = reader.AsyncObject as ChartRecorder.AnalysisCycle;
                IAnalysisResults iCol = (IAnalysisResults)iApp[SectionCode.Result_Analysis];
                IHybridAnalysisResult iRes = iCol.GenerateCompatible(iCol) as IHybridAnalysisResult;
                stream.Seek(0, SeekOrigin.Begin);
                iApp.BeginUpdate();
                iRes.Read(stream);
                iApp.CancelUpdates();

                if (iRes.SlotID == liveCycle.ProcessingSlot)
                {
                    long phStarted = iRes.StartedAt.Ticks;
                    long phEnded = iRes.EndedAt.Ticks;
                    // The reference point is the cycle start plus 5 seconds. For a cycle that
                    // started at 100 s the reference is 105 s. A result from 90 s to 400 s
                    // matches, and one starting at 110 s started too late, so the next record is
                    // read. One ending at 95 s lies before the cycle.
                    long ctStarted = liveCycle.StartTime.Ticks + TimeSpan.TicksPerSecond * 5;

                    // A result that ended before the reference means the scan has passed the
                    // cycle. The first time this happens the header is re-read with size 16 and
                    // the scan restarts from CollectedCount 0; a second such record ends the
                    // search.
                    if (phEnded < ctStarted)
                    {
                        if (reader.Overshoot == 0)
                        {
                            reader.Overshoot++;
                            reader.CollectedCount = 0;
                            XPlatformInterconnect.Read(iLink, "Results", reader.InitKey, 16, onRxResultsJobInit, reader);
                        }
                    }
                    else if (phStarted <= ctStarted)
                    {
                        liveCycle.Report.Results = iRes;
                        liveCycle.FlagResults = true;
                    }
                    else if (reader.CollectedCount < 10) getNextAnalysis(reader);
                }
                else if (reader.CollectedCount < 10) getNextAnalysis(reader);
            }

        }

        #endregion //UI Communications (Formatting, routing and processing data)

        #region Archive Alarm - Devices

        /// <summary>
        /// Wraps the alarm setup section in an AlarmArchive that describes the alarm archive's
        /// 12-byte records.
        /// </summary>
        public IUserArchive GetAlarmFormat()
        {
            return new AlarmArchive(this[SectionCode.Setup_Alarms]);
        }

        /// <summary>
        /// Describes the alarm archive: 1024 records of 12 bytes each, three key attributes, and a
        /// parser that turns raw records into display text.
        /// </summary>
        private class AlarmArchive : DeviceObject, IUserArchive, IDeviceObject
        {
            public const int MaxRecs = 1024;

            [DeviceArray(typeof(DTVariableAttribute), 3, false, false, false)]
            private DTArray<IVariableAttribute> keys;

            /// <summary>
            /// The setters of Name and MaxRecordCount ignore the value; both are fixed.
            /// </summary>
            public string Name
            {
                get { return Language.Name(299, App); }
                set { }
            }
            public int MaxRecordCount
            {
                get { return MaxRecs; }
                set { }
            }
            /// <summary>
            /// 1024 * 12 = 12288 bytes.
            /// </summary>
            public long ConsumedArea
            {
                get { return MaxRecs * 12L; }
            }
            public TDeviceArray<IVariableAttribute> Array
            {
                get { return keys; }
            }
            public int SizeOfRecord
            {
                get { return 12; }
            }

            /// <summary>
            /// Reads whole 12-byte records (targetID, trigger, timestamp, value), ignoring a
            /// trailing partial record. Parsing stops at the first invalid timestamp, so records
            /// after an unused slot are never listed. Each record gets its list position as
            /// ordinal, plus the trigger and one text value.
            /// </summary>
            public void Parse(Stream stream, List<IArchiveRecord> list)
            {
                int count = (int)(stream.Length / 12);
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        ushort targetID = Serialization.ReadUInt16(stream);
                        ushort trigger = Serialization.ReadUInt16(stream);
                        uint ts = Serialization.ReadUInt32(stream);
                        float value = Serialization.ReadSingle(stream);
                        if (DTTimestamp.IsValidTimestamp(ts))
                        {
                            object[] values = new object[1];
                            values[0] = GetEventTriggerText(targetID, trigger, value, App);
                            ArchiveReader.Record rec = new ArchiveReader.Record(list.Count, ts, trigger, values);
                            list.Add(rec);
                        }
                        else break;
                    }
                }
            }

            /// <summary>
            /// Builds the three alarm key attributes from the argument pairs (0, 0), (6, 1) and
            /// (12, 2), between BeginUpdate and CancelUpdates on the owning app.
            /// </summary>
            public AlarmArchive(IDeviceObject pIObj)
                : base(pIObj, 299, 0, -4, (FieldInfo)null)
            {
                App.BeginUpdate();
                keys[0] = new DTVariableAttributeAlarm(pIObj, 0, 0);
                keys[1] = new DTVariableAttributeAlarm(pIObj, 6, 1);
                keys[2] = new DTVariableAttributeAlarm(pIObj, 12, 2);
                App.CancelUpdates();
            }

            /// <summary>
            /// The alarm archive has no wait-for events, so this returns null.
            /// </summary>
            DeviceEvents.TrapAndInterval[] IUserArchive.WaitFor
            {
                get { return null; }
            }

            /// <summary>
            /// targetID carries the source in its high byte and the channel in its low byte; 0x0103
            /// is source 1, the discrete-input formatter, channel 3. Sources 2 and 3 share the
            /// display formatter titled with text 411, and source 4 uses it with text 412. Unknown
            /// sources give text 244.
            /// </summary>
            private static string GetEventTriggerText(ushort targetID, ushort trigger, float value, IDeviceApplication iApp)
            {
                byte source = (byte)((targetID >> 8) & 0xFF);
                byte channel = (byte)(targetID & 0xFF);
                switch (source)
                {
                    case 0:
                        return _almFmt(channel, trigger, value, iApp);
                    case 1:
                        return _diFmt(channel, trigger, value, iApp);
                    case 2:
                    case 3:
                        return _lcdFmt(Language.Name(411, iApp), channel, trigger, value, iApp);
                    case 4:
                        return _lcdFmt(Language.Name(412, iApp), channel, trigger, value, iApp);
                    case 5:
                        return _modbusFmt(channel, trigger, value, iApp);
                    case 6:
                        return _uiFmt(channel, trigger, value, iApp);
                    case 7:
                        return _tmrFmt(channel, trigger, value, iApp);
                    case 8:
                        return _pwrfailFmt(channel, trigger, value);
                    default:
                        return Language.Name(244);
                }
            }
            /// <summary>
            /// Only the eight single-bit types count as discrete, and the formatters show discrete
            /// values as states instead of numbers.
            /// </summary>
            private static bool _isDiscrete(edbDataTypeCode dtc)
            {
                switch (dtc)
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
            /// Trigger 0 selects text 304; any other value selects text 303.
            /// </summary>
            private static string _codeTxt(ushort trigger, IDeviceApplication iApp)
            {
                return trigger == 0 ? Language.Name(304, iApp) : Language.Name(303, iApp);
            }
            /// <summary>
            /// Alarm text for the alarm setup at channel. A missing setup prints the 1-based
            /// channel number as description, an empty path and a numeric value. For a bit-typed
            /// alarm variable, the value prints as 0 when it equals 0 and as 1 otherwise.
            /// </summary>
            private static string _almFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IAlarm alarm = ((IAlarms)iApp[19u]).AlarmSetups[channel];
                string desc = alarm != null ? alarm.Desc : string.Format("{0}", channel + 1);
                string path = alarm != null ? alarm.IVa.ObjectPath : string.Empty;
                bool discrete = alarm != null ? _isDiscrete(DeviceCore.GetCast(alarm.IVa.Attribute)) : false;
                if (discrete)
                    return string.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), desc, _codeTxt(trigger, iApp), path, value == 0f ? 0 : 1);
                else
                    return string.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), desc, _codeTxt(trigger, iApp), path, DTSingle.Format(value));
            }
            /// <summary>
            /// Text depends on the input's mode: Bypass appends text 416 after the state,
            /// Acknowledge replaces the state with text 417, and other modes print name and state
            /// only. A missing input is named by its 1-based channel and treated as Standard.
            /// </summary>
            private static string _diFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDiscreteIn di = ((IDiscreteIns)iApp[12u]).DiscreteInputs[channel];
                string name = di != null ? di.Name : string.Format("{0}", channel + 1);
                edbInputDiscreteAction mode = di != null ? di.Mode : edbInputDiscreteAction.Standard;
                switch (mode)
                {
                    case edbInputDiscreteAction.Bypass:
                        return string.Format("{0} {1} {2} {3}", Language.Name(410, iApp), name, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    case edbInputDiscreteAction.Acknowledge:
                        return string.Format("{0} {1} {2}", Language.Name(410, iApp), name, Language.Name(417, iApp));
                }
                return string.Format("{0} {1} {2}", Language.Name(410, iApp), name, _codeTxt(trigger, iApp));
            }
            /// <summary>
            /// A channel at or beyond the display item count prints the title, the state and text
            /// 416. Otherwise a bit-typed item prints the state and path. Any other type prints
            /// text 418, the path and the formatted value, without using trigger.
            /// </summary>
            private static string _lcdFmt(string title, byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IGraphicDisplay graph = iApp[18u] as IGraphicDisplay;
                if (channel >= graph.Array.Count)
                    return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                else
                {
                    IGraphicDisplayItem item = graph.Array[channel];
                    string caption = item != null ? item.Caption : string.Format("{0}", channel + 1);
                    string path = item != null ? item.Key.ObjectPath : string.Empty;
                    bool discrete = item != null ? _isDiscrete(DeviceCore.GetCast(item.Key.Attribute)) : false;
                    if (discrete)
                        return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), path);
                    else
                        return string.Format("{0} {1} {2} = {3}", title, Language.Name(418, iApp), path, DTSingle.Format(value));
                }
            }
            /// <summary>
            /// trigger holds the register index from bit 1 up and a state in bit 0, so trigger 7 is
            /// register 3 with state 1. Channels 0 to 3 name port channel+1, and higher channels
            /// use text 420. A bit-typed register prints the bit-0 state; other types always print
            /// the state text for 1 plus the value.
            /// </summary>
            private static string _modbusFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IModbusSlave slave = iApp[17u] as IModbusSlave;
                int index = trigger >> 1;
                IVariableAttribute iVa = slave.Array[index];
                int alias = slave.GetAlias(index);
                string port = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                string register = string.Format("{0}, {1} ({2})", port, Language.Name(413, iApp), alias);
                string path = iVa != null ? iVa.ObjectPath : Language.Name(244, iApp);
                bool discrete = iVa != null ? _isDiscrete(DeviceCore.GetCast(iVa.Attribute)) : false;
                if (discrete)
                    return string.Format("{0} {1} {2}", register, _codeTxt((ushort)(trigger & 1), iApp), path);
                else
                    return string.Format("{0} {1} {2} = {3}", register, _codeTxt(1, iApp), path, DTSingle.Format(value));
            }
            /// <summary>
            /// Channel 254 maps triggers 1 to 4 to fixed texts and any other trigger to an empty
            /// string. Other channels split trigger into a state in bit 0 and a bit number from bit
            /// 1 up. For example, trigger 21 gives state 1 and bit 10, which is byte 1, Bit2, of
            /// section 33.
            /// </summary>
            private static string _uiFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                if (channel == 254)
                {
                    switch (trigger)
                    {
                        case 1: return Language.Name(577, iApp);
                        case 2: return Language.Name(578, iApp);
                        case 3: return Language.Name(581, iApp);
                        case 4: return Language.Name(582, iApp);
                        default: return string.Empty;
                    }
                }
                string port = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                string state = _codeTxt((ushort)(trigger & 1), iApp);
                uint bit = (uint)(trigger >> 1);
                ushort attr = DeviceCore.CreateBitAttribute(bit);
                DTVariableAttribute iVa = new DTVariableAttribute(iApp[33u], -1, 0, -1, bit >> 3, attr);
                return string.Format("{0}, {1} {2} {3}", port, Language.Name(414, iApp), state, iVa.ObjectPath);
            }
            /// <summary>
            /// Channel 0 selects text 416 and any other channel text 421; the state text is always
            /// the one for trigger 0.
            /// </summary>
            private static string _tmrFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                string action = channel == 0 ? Language.Name(416) : Language.Name(421);
                return string.Format("{0} {1} {2}", Language.Name(415), _codeTxt(0, iApp), action);
            }
            /// <summary>
            /// The float value is converted by Serialization.ConvertToUInt into a device timestamp
            /// and printed after text 568.
            /// </summary>
            private static string _pwrfailFmt(byte channel, ushort trigger, float value)
            {
                uint ts = Serialization.ConvertToUInt(value);
                return string.Format("{0} @ {1}", Language.Name(568), DTTimestamp.Format(ts, DeviceClass.ClassE));
            }
        }

        #endregion Archive Alarm - Devices

        #region Device Command and Control

        /// <summary>
        /// Each command is a single bit; _systemCommand turns that bit into its position within
        /// control byte 4.
        /// </summary>
        enum CommandCode : byte
        {
            AbortQueue = 0x01,
            ClearLatches = 0x02,
            Bypass = 0x04,
            Halt = 0x08,
            LongTape = 0x10, // unused
            AbortAnalysis1 = 0x20,
            AbortAnalysis2 = 0x40,
            Unused1 = 0x80
        }
        /// <summary>
        /// Bits of the per-stream control byte; SetStreamRun uses GUISelect and the 0x80 flag.
        /// </summary>
        enum StreamCode : byte
        {
            ManualSelect = 0x01,
            GUISelect = 0x02,
            PopFromQueue = 0x04,
            Continuous = 0x80
        }
        /// <summary>
        /// Writes one byte, 1 or 0, to the bit of Device_Control byte 4 that matches code. The loop
        /// finds the lowest set bit, so Halt (0x08) gives bitno 3 and key
        /// CreateBitKey(Device_Control, 4, 3). A zero code gives bit 0.
        /// </summary>
        void _systemCommand(CommandCode code, bool state)
        {
            uint bitno = 0;
            uint c = (byte)code;
            while (c != 0)
            {
                if ((c & 1) != 0) break;
                c >>= 1;
                bitno++;
            }

            MemoryStream s = new MemoryStream();
            s.WriteByte((byte)(state ? 1 : 0));
            uint key = CreateBitKey(OSAccessCode.Device_Control, 4, bitno);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }

        /// <summary>
        /// Writes one byte to Device_Control offset 8 + streamIndex: 0x02 when on, plus 0x80 when
        /// locked. On and locked gives 0x82; off and unlocked gives 0.
        /// </summary>
        public virtual void SetStreamRun(int streamIndex, bool on, bool locked)
        {
            byte x = on ? (byte)StreamCode.GUISelect : (byte)0;
            if (locked) x |= 0x80;
            MemoryStream s = new MemoryStream();
            s.WriteByte(x);
            uint key = CreateKey(OSAccessCode.Device_Control, 8 + (uint)streamIndex);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// Clears Halt first, then writes ten zero bytes starting at Device_Control offset 5; the
        /// two writes are issued in that order.
        /// </summary>
        public virtual void RunStreamSequence()
        {
            _systemCommand(CommandCode.Halt, false);
            MemoryStream s = new MemoryStream();
            for (int i = 0; i < 10; i++) s.WriteByte(0);
            uint key = CreateKey(OSAccessCode.Device_Control, 5);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// Sets the AbortQueue bit, bit 0 of control byte 4.
        /// </summary>
        public virtual void ResetStreamSequence()
        {
            _systemCommand(CommandCode.AbortQueue, true);
        }
        public virtual void AbortCurrentStream()
        {
        }
        /// <summary>
        /// The overload without arguments always targets analysis 1.
        /// </summary>
        public virtual void AbortAnalysis()
        {
            _systemCommand(CommandCode.AbortAnalysis1, true);
        }
        /// <summary>
        /// HaltAnalysis and UnhaltAnalysis set and clear the same Halt bit, which RunStreamSequence
        /// also clears.
        /// </summary>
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
        /// The timeout byte is 0 when state is false and otherwise capped at 255, so 300 becomes
        /// 255. It is written to the HW_On_Board_UID key at offset 0.
        /// </summary>
        public void SetDiagnosticsMode(bool state, uint tmout)
        {
            if (!state) tmout = 0;
            else if (tmout > 255) tmout = 255;
            MemoryStream s = new MemoryStream();
            s.WriteByte((byte)tmout);
            uint key = CreateKey(OSAccessCode.HW_On_Board_UID, 0);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// The serialised float goes to the analog output key whose offset is the channel number.
        /// </summary>
        public void SetAnalogOutput(uint channel, float value)
        {
            MemoryStream s = new MemoryStream();
            Serialization.Write(value, s);
            uint key = CreateKey(OSAccessCode.HW_On_Board_AO, channel);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// The payload is High, PRS0, PRS1, then Period, and the cast truncates: 0.333 of 720 gives
        /// 239. Bit 7 (128) is set in the key offset on top of the channel number, so channel 2
        /// becomes offset 130.
        /// </summary>
        public void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period)
        {
            // Convert % to high value out of total period, i.e.: (50% of (720 ticks)) = 360 ticks
            ushort High = (ushort)(value * Period);

            MemoryStream s = new MemoryStream();
            Serialization.Write(High, s);
            Serialization.Write(PRS0, s);
            Serialization.Write(PRS1, s);
            Serialization.Write(Period, s);
            uint key = CreateKey(OSAccessCode.HW_On_Board_FO, channel);
            key |= 128;
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// LEDs are merged into the output word from bit 13 upward, so allStates 0x5 with LEDs 0x3
        /// sends 0x6005. A second write sends a fixed message to the LCD remote-control key
        /// carrying the Application_Commander key and the low byte of LEDs.
        /// </summary>
        public void SetDiscreteOutputs(uint allStates, uint LEDs)
        {
            MemoryStream s = new MemoryStream();
            allStates |= (LEDs << 13);
            Serialization.Write(allStates, s);
            uint key = CreateKey(OSAccessCode.HW_On_Board_DO, 0);
            XPlatformInterconnect.Write(iLink, null, key, s);

            MemoryStream z = new MemoryStream();
            Serialization.Write((byte)254, z);
            Serialization.Write((byte)9, z);
            Serialization.Write(CreateKey(OSAccessCode.Application_Commander, 0), z);
            Serialization.Write((byte)0, z);
            Serialization.Write((byte)2, z);
            Serialization.Write((byte)14, z);
            Serialization.Write((byte)LEDs, z);
            uint key1 = CreateKey(OSAccessCode.OS_LCDRemoteControl, 0);
            XPlatformInterconnect.Write(iLink, null, key1, z);
        }
        /// <summary>
        /// Only outputs 0 to 31 are handled; higher ids and unknown modes send nothing. Each mode
        /// writes one forcing bit and one state bit: Auto 0/0, Off 1/0, On 0/1. The bits start at
        /// Device_Control bytes 46 and 50; doID 10 gives bit address 46*8+10 = 378, which is byte
        /// 47, bit 2.
        /// </summary>
        public void OverrideDiscreteOutput(uint doID, edbDOControlMode mode)
        {
            if (doID < 32)
            {
                MemoryStream bitForcing = new MemoryStream();
                MemoryStream bitState = new MemoryStream();
                switch (mode)
                {
                    case edbDOControlMode.Auto:
                        bitForcing.WriteByte((byte)0);
                        bitState.WriteByte((byte)0);
                        break;
                    case edbDOControlMode.Off:
                        bitForcing.WriteByte((byte)1);
                        bitState.WriteByte((byte)0);
                        break;
                    case edbDOControlMode.On:
                        bitForcing.WriteByte((byte)0);
                        bitState.WriteByte((byte)1);
                        break;
                    default:
                        return;
                }

                uint k1 = CreateBitKey(OSAccessCode.Device_Control, 46, doID);
                XPlatformInterconnect.Write(iLink, null, k1, bitForcing);
                uint k2 = CreateBitKey(OSAccessCode.Device_Control, 50, doID);
                XPlatformInterconnect.Write(iLink, null, k2, bitState);
            }
        }
        /// <summary>
        /// skipCount is truncated to 16 bits (70000 becomes 4464) and written to OS_Motor offset 4.
        /// </summary>
        public void SetMotorSpeed(int skipCount)
        {
            ushort speed = (ushort)skipCount;
            MemoryStream s = new MemoryStream();
            Serialization.Write(speed, s);
            uint key = CreateKey(OSAccessCode.OS_Motor, 4);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        /// <summary>
        /// Channel 0 aborts analysis 1; any other channel, including a negative one, aborts
        /// analysis 2.
        /// </summary>
        public void AbortAnalysis(int channel)
        {
            if (channel == 0)
                _systemCommand(CommandCode.AbortAnalysis1, true);
            else
                _systemCommand(CommandCode.AbortAnalysis2, true);
        }
        /// <summary>
        /// Sets or clears bit 2 of Device_Control byte 6.
        /// </summary>
        public void SetStreamSequencerInhibit(bool state)
        {
            MemoryStream s = new MemoryStream();
            s.WriteByte((byte)(state ? 1 : 0));
            uint key = CreateBitKey(OSAccessCode.Device_Control, 6, 2);
            XPlatformInterconnect.Write(iLink, null, key, s);
        }
        #endregion //Device Command and Control

        #region Helpers (Readers, Writers)

        /// <summary>
        /// Native codes 27 and 24 select the streams and analyses sections; no range check is made
        /// here.
        /// </summary>
        protected IProductStream _getStream(int index)
        {
            return ((IProductStreams)_lookupByNativeCode[27]).Array[index];
        }
        protected IHybridAnalysis _getAnalysis(int index)
        {
            return ((IHybridAnalyses)_lookupByNativeCode[24]).Array[index];
        }
        /// <summary>
        /// Linear search that returns the first content slot with that section id, or -1 when none
        /// matches.
        /// </summary>
        protected int _indexOf(SectionCode code)
        {
            for (int i = 0; i < _contents.Length; i++)
                if (_contents[i].SectionID == code) return i;
            return -1;
        }
        #endregion //Helpers (Readers, Writers)

        /// <summary>
        /// True only when a display section exists and its security code equals 0xA5, the value
        /// SetSecurity writes for true.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay graph = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
                return (graph != null) ? graph.SecurityCode == 0xA5 : false;
            }
        }
        /// <summary>
        /// Changes only the display section object, writing 0xA5 for on and 0xFF for off; returns
        /// false with no change when no display section is present.
        /// </summary>
        public bool SetSecurity(bool state)
        {
            IGraphicDisplay graph = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
            if (graph != null)
            {
                graph.SecurityCode = (byte)(state ? 0xA5 : 0xFF);
                return true;
            }
            return false;
        }

        #region Static Helpers

        /// <summary>
        /// The owner is looked up again by its section id instead of being used directly; offset is
        /// a byte offset, and the attribute carries only the data type.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupBySection[(int)iSecOwner.SectionID], -1, 0, -1, offset, GetAttributes(dt));
        }
        public IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupByNativeCode[(int)nativeCode], -1, 0, -1, offset, GetAttributes(dt));
        }

        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj)
        {
            return new DTVariableAttribute(iSecOwner, -1, 0, -1, obj);
        }

        /// <summary>
        /// Uses the section's native code as the access code.
        /// </summary>
        public uint CreateKey(IDeviceSection pISec, uint offset)
        {
            return CreateKey((OSAccessCode)(int)pISec.NativeCode, offset);
        }

        /// <summary>
        /// These two functions split a key built by CreateKey: bits 0 to 24 hold the offset and
        /// bits 25 to 31 the access code. Code 5 with offset 0x100 gives 0x0A000100, and that key
        /// splits back into those values.
        /// </summary>
        public static uint GetOffsetFromKey(uint key)
        {
            return key & 0x01FFFFFF;
        }
        public static OSAccessCode GetAccessCode(uint key)
        {
            return (OSAccessCode)(int)(key >> 25);
        }
        /// <summary>
        /// Attribute layout: bits 11 to 15 hold the data type code, and bits 0 to 10 hold other
        /// information, such as an archive field index from bit 2 up.
        /// </summary>
        public static edbDataTypeCode GetCast(ushort attribute)
        {
            return (edbDataTypeCode)((attribute >> 11) & 0x1F);
        }

        /// <summary>
        /// The bit address is the byte offset times 8 plus bitIndex, with bit 24 set; offset 4, bit
        /// 3 gives 0x01000023. Byte offsets must stay below 0x200000 and bitIndex below 8, or the
        /// address runs into bit 24 or into the next byte.
        /// </summary>
        public static uint CreateBitKey(OSAccessCode code, uint offset, uint bitIndex)
        {
            offset <<= 3;
            offset += bitIndex;
            offset |= 0x01000000;
            offset &= 0x01FFFFFF;

            offset |= ((uint)code << 25);
            return offset;
        }
        /// <summary>
        /// The mask cuts offsets to 25 bits, and only the low 7 bits of code survive the shift by
        /// 25.
        /// </summary>
        public static uint CreateKey(OSAccessCode code, uint offset)
        {
            offset &= 0x01FFFFFF;
            offset |= ((uint)code << 25);
            return offset;
        }

        /// <summary>
        /// Same layout with a raw native code.
        /// </summary>
        public uint CreateKey(uint nativeCode, uint offset)
        {
            offset &= 0x01FFFFFF;
            offset |= nativeCode << 25;
            return offset;
        }
        /// <summary>
        /// isAbsRecordIndex is not consulted; the record offset goes straight to
        /// ArchiveKeyCreateKey.
        /// </summary>
        public uint CreateKey(IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex)
        {
            return ArchiveKeyCreateKey(_getArchiveID(iArchive), (int)recordOffset);
        }
        /// <summary>
        /// Key for reading the archive's index, built by ArchiveKeyIndex.
        /// </summary>
        public uint CreateIndexKey(IUserArchive iArchive)
        {
            return ArchiveKeyIndex(_getArchiveID(iArchive));
        }
        /// <summary>
        /// The alarm archive, with a negative ordinal, uses 12-byte records; a user archive uses 8
        /// bytes plus 4 for each field, so 5 fields give 28.
        /// </summary>
        public int GetArchiveRecordSize(IUserArchive iArchive)
        {
            if (iArchive.Ordinal < 0)
                return 12;  // Alarm archive record size
            else
                return 8 + (iArchive.Array.Count * 4);
        }
        public static ushort CreateAttribute(FieldInfo fi)
        {
            return CreateAttribute(GetCast(fi.FieldType, 0));
        }
        /// <summary>
        /// Codes above 31 do not fit the five type bits and return 0xFFFF instead.
        /// </summary>
        public static ushort CreateAttribute(edbDataTypeCode dt)
        {
            if ((int)dt > 31)
                return ushort.MaxValue;
            else
                return (ushort)(((byte)dt) << 11);
        }
        /// <summary>
        /// Only the low three bits of the position matter, so position 10 gives Bit2.
        /// </summary>
        public static ushort CreateBitAttribute(uint bitposition)
        {
            switch (bitposition & 7)
            {
                case 0: return CreateAttribute(edbDataTypeCode.Bit0);
                case 1: return CreateAttribute(edbDataTypeCode.Bit1);
                case 2: return CreateAttribute(edbDataTypeCode.Bit2);
                case 3: return CreateAttribute(edbDataTypeCode.Bit3);
                case 4: return CreateAttribute(edbDataTypeCode.Bit4);
                case 5: return CreateAttribute(edbDataTypeCode.Bit5);
                case 6: return CreateAttribute(edbDataTypeCode.Bit6);
                case 7: return CreateAttribute(edbDataTypeCode.Bit7);
            }
            return CreateAttribute(edbDataTypeCode.Bit0);
        }

        /// <summary>
        /// Keeps bits 0 to 10 and drops the data type.
        /// </summary>
        public static ushort IsolateNonDTAttributeInfo(ushort attr)
        {
            return (ushort)(attr & (ushort)((1 << 11) - 1));
        }

        /// <summary>
        /// Maps a CLR type to a device type: enums count as Byte, char[] as String, other arrays
        /// and unlisted types as Invalid, char as SByte and decimal as Accum. For bool, i selects
        /// the bit, so i = 10 gives Bit2. A negative i gives a negative remainder, no bit case
        /// matches, and the result is Invalid.
        /// </summary>
        public static edbDataTypeCode GetCast(Type type, int i)
        {
            if (type.IsEnum)
                return edbDataTypeCode.Byte;
            else
            {
                if (type.IsArray)
                {
                    if (type.Equals(typeof(char[])))
                        return edbDataTypeCode.String;
                    return edbDataTypeCode.Invalid;
                }

                TypeCode code = Type.GetTypeCode(type);
                switch (code)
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
                    case TypeCode.Byte:
                        return edbDataTypeCode.Byte;
                    case TypeCode.SByte:
                        return edbDataTypeCode.SByte;
                    case TypeCode.Char:
                        return edbDataTypeCode.SByte;
                    case TypeCode.UInt16:
                        return edbDataTypeCode.UInt16;
                    case TypeCode.Int16:
                        return edbDataTypeCode.Int16;
                    case TypeCode.UInt32:
                        return edbDataTypeCode.UInt32;
                    case TypeCode.Int32:
                        return edbDataTypeCode.Int32;
                    case TypeCode.Single:
                        return edbDataTypeCode.Float;
                    case TypeCode.Double:
                        return edbDataTypeCode.Double;
                    case TypeCode.Decimal:
                        return edbDataTypeCode.Accum;
                    case TypeCode.UInt64:
                        return edbDataTypeCode.UInt64;
                    case TypeCode.DateTime:
                        return edbDataTypeCode.Timestamp;
                    case TypeCode.String:
                        return edbDataTypeCode.String;
                    case TypeCode.Int64:
                        return edbDataTypeCode.Int64;
                }
                return edbDataTypeCode.Invalid;
            }
        }

        /// <summary>
        /// Bit types and strings report 0 bytes; Accum takes 12 bytes and the time-like types 4.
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
                case edbDataTypeCode.Bit7: return 0;
                case edbDataTypeCode.Byte: return sizeof(byte);
                case edbDataTypeCode.SByte: return sizeof(sbyte);
                case edbDataTypeCode.UInt16: return sizeof(ushort);
                case edbDataTypeCode.Int16: return sizeof(short);
                case edbDataTypeCode.UInt32: return sizeof(uint);
                case edbDataTypeCode.Int32: return sizeof(int);
                case edbDataTypeCode.Float: return sizeof(float);
                case edbDataTypeCode.Double: return sizeof(double);
                case edbDataTypeCode.Timestamp: return 4;

                case edbDataTypeCode.Time: return 4;
                case edbDataTypeCode.Date: return 4;
                case edbDataTypeCode.DateUS: return 4;

                case edbDataTypeCode.Accum: return 12;
                case edbDataTypeCode.UInt64: return sizeof(ulong);
                case edbDataTypeCode.Average: return 4;
                case edbDataTypeCode.String: return 0;
                case edbDataTypeCode.Int64: return sizeof(long);
                case edbDataTypeCode.AnalysisTicks: return 2;
                case edbDataTypeCode.TimerTicks: return 4;
                default: return 0;
            }
        }

        #endregion //Static Helpers

        #region Archive Helpers

        /// <summary>
        /// Values 4 and 5 are not assigned; User1 to User10 are 6 to 15.
        /// </summary>
        public enum ArchiveID : byte
        {
            Alarms = 0,
            Blackbox,
            Calibration,
            Analysis,
            User1 = 0x06,
            User2,
            User3,
            User4,
            User5,
            User6,
            User7,
            User8,
            User9,
            User10
        }
        /// <summary>
        /// A negative ordinal means the alarm archive; ordinal n maps to User1 + n, so 2 gives
        /// User3 (8).
        /// </summary>
        protected static ArchiveID _getArchiveID(IUserArchive iArchive)
        {
            if (iArchive.Ordinal < 0)
                return ArchiveID.Alarms;
            else
                return (ArchiveID)((byte)ArchiveID.User1 + (byte)iArchive.Ordinal);
        }
        /// <summary>
        /// Places the archive id in bits 8 to 15 of the offset and clears the low four bits, so
        /// User1 gives offset 0x600.
        /// </summary>
        public static uint ArchiveKeyIndex(ArchiveID archiveID)
        {
            uint code;

            code = CreateKey(OSAccessCode.Device_ArchiveIndex_Func, 0);
            code |= ((uint)(byte)archiveID << 8);
            code &= 0xfffffff0;
            return code;
        }

        /// <summary>
        /// Built-in archives each have their own access code, with the record index as offset. User
        /// archives share one code and put the user number (id minus User1) at bit 20, so User3,
        /// record 5, gives offset 0x200005. A record index of 2^20 or more would run into the user
        /// number.
        /// </summary>
        public static uint ArchiveKeyCreateKey(ArchiveID archiveID, int recordIndex)
        {
            uint code = 0;

            if (archiveID == ArchiveID.Alarms)
            {
                code = CreateKey(OSAccessCode.Device_Alarm_Archive, (uint)recordIndex);
            }

            else if (archiveID == ArchiveID.Analysis)
            {
                code = CreateKey(OSAccessCode.Device_Analysis_Archive, (uint)recordIndex);
            }

            else if (archiveID == ArchiveID.Calibration)
            {
                code = CreateKey(OSAccessCode.Device_CalTable_ChangeLog, (uint)recordIndex);
            }
            else if (archiveID == ArchiveID.Blackbox)
            {
                code = CreateKey(OSAccessCode.Device_Blackbox_Archive, (uint)recordIndex);

            }
            else
            {
                code = CreateKey(OSAccessCode.Device_User_Archives, (uint)recordIndex);

                uint userArchiveIndex = ((uint)archiveID) - (uint)ArchiveID.User1;
                // Set the user archive index in the access key.
                code |= userArchiveIndex << 20;
            }
            return code;
        }
        /// <summary>
        /// Returns null for a null archive, a negative index or a record at or past MaxRecordCount.
        /// Fields 0 and 1 take dt, and later fields are always Float. The field index is stored
        /// from bit 2 of the attribute, so field 3 adds 12; it must stay below 512 to keep clear of
        /// the type bits.
        /// </summary>
        public static IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
        {
            if (aObj != null && recordIndex >= 0 && fieldIndex >= 0)
            {
                if (recordIndex < aObj.MaxRecordCount)
                {
                    uint recordOffset;
                    if (aObj is DeviceCore.AlarmArchive)
                        recordOffset = ArchiveKeyCreateKey(DeviceCore.ArchiveID.Alarms, recordIndex);
                    else
                    {
                        // 6 is the value of ArchiveID.User1, matching _getArchiveID.
                        int idx = 6 + aObj.Ordinal;
                        recordOffset = ArchiveKeyCreateKey((DeviceCore.ArchiveID)(byte)idx, recordIndex);
                    }
                    ushort dtAttr;
                    if (fieldIndex <= 1)
                    {
                        dtAttr = CreateAttribute(dt);
                    }
                    else
                    {
                        dtAttr = CreateAttribute(edbDataTypeCode.Float);
                    }
                    dtAttr |= (ushort)(fieldIndex << 2);
                    return new DTVariableAttribute(iSec, recordOffset, dtAttr);
                }
            }
            return null;
        }
        /// <summary>
        /// Reverses ArchiveKeyCreate: the offset gives the record, attribute bits 2 to 10 the field
        /// and bits 11 to 15 the type. Alarm keys name fields 0 to 3, optionally prefixed with the
        /// archive name and a colon, and give null for other fields. User-archive keys resolve the
        /// archive and give a 1-based record label. Any other area returns null.
        /// </summary>
        public string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
        {
            string typ;

            OSAccessCode area = (OSAccessCode)key.AreaCode;
            recordIndex = (int)GetOffsetFromKey(key.Locator);
            fieldIndex = DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
            fieldIndex = fieldIndex >> 2;
            dt = DeviceCore.GetCast(key.Attribute);

            switch (area)
            {
                case OSAccessCode.Device_Alarm_Archive:
                    {
                        switch (fieldIndex)
                        {
                            case 0:
                                typ = getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(300, iApp)) : Language.Name(300, iApp);
                                break;
                            case 1:
                                typ = getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(301, iApp)) : Language.Name(301, iApp);
                                break;
                            case 2:
                                typ = getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(305, iApp)) : Language.Name(305, iApp);
                                break;
                            case 3:
                                typ = getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(302, iApp)) : Language.Name(302, iApp);
                                break;
                            default: return null;
                        }

                        break;
                    }
                case OSAccessCode.Device_User_Archives:
                    {

                        // The user archive number is read from bit 20 upward, matching the
                        // userArchiveIndex << 20 set in ArchiveKeyCreateKey.
                        int aIndex = (int)(key.AreaOffset >> 20);

                        IUserArchive aObj = ((IUserArchives)_lookupByNativeCode[21]).Array[aIndex];
                        if (aObj != null)
                        {
                            // The archive number in bits 20 to 23 is cleared before the record index
                            // is taken. The index must therefore stay below 2^20 to come back unchanged.
                            recordIndex = (int)GetOffsetFromKey(key.Locator & ~(0xFu << 20));
                            fieldIndex = DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
                            fieldIndex = fieldIndex >> 2;
                            dt = DeviceCore.GetCast(key.Attribute);

                            // Shown 1-based, so stored record 0 prints as #1; the out value also
                            // carries the 1-based number.
                            recordIndex++;

                            // Field 0 is labelled by its time type (Time, Date, DateUS or a
                            // default), field 1 by text 70, and fields 2 and up by the name of
                            // archive column fieldIndex - 2.
                            if (fieldIndex < 1)
                            {
                                int n;
                                switch (dt)
                                {
                                    case edbDataTypeCode.Time: n = 63; break;
                                    case edbDataTypeCode.Date: n = 64; break;
                                    case edbDataTypeCode.DateUS: n = 65; break;
                                    default: n = 62; break;
                                }
                                typ = string.Format("{0}#{1} {2}", aObj.Name, recordIndex, Language.Name(n, iApp));
                            }
                            else if (fieldIndex < 2)
                            {
                                typ = string.Format("{0}#{1} {2}", aObj.Name, recordIndex, Language.Name(70, iApp));
                            }
                            else
                            {
                                try
                                {
                                    typ = string.Format("{0}::{1}#{2}", aObj.Name, aObj.Array[fieldIndex - 2].ObjectName, recordIndex);
                                }
                                catch (Exception ex)
                                {
                                    // Any exception while naming the column is posted through
                                    // PostException, and null is returned.
                                    XPlatformInterconnect.PostException(ex, true);
                                    typ = null;
                                }
                            }
                        }
                        else typ = null;
                        break;
                    }
                default: typ = null; break;
            }
            return typ;
        }

        #endregion Archive Helpers

        #region Specialized Reporting

        /// <summary>
        /// List reports support the analysis, raw and calibration types; any other type returns
        /// null.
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
        /// <summary>
        /// The single-group overload has no calibration case, so a calibration request returns null
        /// here.
        /// </summary>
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
        /// The title is a single line, "title : text". A null info list is replaced by an empty one
        /// so callers can append to it.
        /// </summary>
        static ReportDocument _initReport(string pTitle, int lid, List<string> info, IDeviceApplication iApp)
        {
            ReportDocument rep = new ReportDocument();
            rep.Title = new string[1];
            rep.Title[0] = string.Format("{0} : {1}", pTitle, Language.Name(lid, iApp));
            rep.Info = (info == null) ? new List<string>() : info;
            return rep;
        }
        struct analysisData
        {
            public AnalysisReportGroup RptGroup;
            public float UTotal;    // result in mol percent
            public GasDataSet.Result Results;
            public analysisData(AnalysisReportGroup rpt) { RptGroup = rpt; UTotal = 0; Results = null; }
            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;
                public float[] Physicals;

                public Record(int pvtID) { PivotID = pvtID; UValue = NValue = 0; Physicals = null; }

                /// <summary>
                /// The clone keeps only PivotID; its values reset to 0 and Physicals to null.
                /// </summary>
                public analysisData.Record Clone()
                {
                    analysisData.Record clone = new analysisData.Record(this.PivotID);
                    return clone;
                }
                /// <summary>
                /// Each physical is NValue as a percent times the component constant, so NValue 85
                /// and constant 16.04 give 0.85 * 16.04 = 13.634. phyIndicies picks the property
                /// rows, and PivotID picks the component.
                /// </summary>
                public void CollectData(int[] phyIndicies, IPhysicalProperties rows)
                {
                    this.Physicals = new float[phyIndicies.Length];
                    for (int k = 0; k < phyIndicies.Length; k++)
                    {
                        float npmn = rows.Properties[phyIndicies[k]].Constants[this.PivotID];
                        this.Physicals[k] = this.NValue * 0.01f * npmn;
                    }
                }
            }
        }
        class streamData
        {
            public int StreamID;
            public string Name;
            public Record[] Rows;
            public streamData(analysisData ad) { }
            public void Update(analysisData ad) { }
            /// <summary>
            /// Finds the entry with the group's stream id or appends a new one, so each stream
            /// appears once, in order of first appearance.
            /// </summary>
            public static streamData Get(analysisData ad, List<streamData> list)
            {
                for (int i = 0; i < list.Count; i++) if (list[i].StreamID == ad.RptGroup.Results.StreamID) return list[i];
                list.Add(new streamData(ad));
                return list[list.Count - 1];
            }
            public struct Record
            {
                public string Name;
                public List<float> Recs;
                public Record(string name) { Name = name; Recs = new List<float>(); }
            }
        }
        static List<string> _formatSingleton(analysisData ad)
        {
            List<string> lines = new List<string>();
            return lines;
        }
        /// <summary>
        /// First index of the smallest value, with ties keeping the earlier one: {3, 1, 1} gives 1.
        /// The list must not be empty.
        /// </summary>
        static int _minIndex(List<float> values)
        {
            float min = values[0]; int imin = 0;
            for (int i = 1; i < values.Count; i++) if (values[i] < min) { min = values[i]; imin = i; }
            return imin;
        }
        /// <summary>
        /// First index of the largest value: {2, 5, 5} gives 1. The same non-empty precondition
        /// applies.
        /// </summary>
        static int _maxIndex(List<float> values)
        {
            float max = values[0]; int imax = 0;
            for (int i = 1; i < values.Count; i++) if (values[i] > max) { max = values[i]; imax = i; }
            return imax;
        }
        /// <summary>
        /// Works in two passes. First, each group in _getList order becomes an analysisData entry,
        /// and its summary lines are appended. Then the entries are merged per stream, and each
        /// stream gets a separator, its name and a statistics grid with one row per record.
        /// </summary>
        protected static ReportDocument _getAnalysisReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> groups)
        {
            ReportDocument report = _initReport(pTitle, 250, null, iApp);

            // Calc.
            // 1) pick out the averages - accumulate the data
            AnalysisReportGroup[] data = _getList(groups);
            int i, k;
            List<analysisData> datum = new List<analysisData>();

            for (i = 0; i < data.Length; i++)
            {
                analysisData ad1 = new analysisData(data[i]);
                datum.Add(ad1);

                // get summary lines
                report.Info.AddRange(_formatSingleton(ad1));
            }

            List<streamData> stmdatum = new List<streamData>();
            for (i = 0; i < datum.Count; i++)
            {
                analysisData ad1 = datum[i];
                streamData ti2 = streamData.Get(ad1, stmdatum);
                ti2.Update(ad1);
            }
            for (i = 0; i < stmdatum.Count; i++)
            {
                streamData si = stmdatum[i];
                report.Info.Add("<lineof:->");
                report.Info.Add(si.Name);
                report.AddGridHeader("Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1");
                for (k = 0; k < si.Rows.Length; k++) report.Info.Add(_formatStats(si.Rows[k].Name, si.Rows[k].Recs));
                report.AddGridTerminator();
            }
            
            return report;
        }
        protected static ReportDocument _getAnalysisReport(string pTitle, AnalysisReportGroup group)
        {
            return null;
        }

        static List<string> _getRawDataSingleton( AnalysisReportGroup group)
        {
            StringBuilder sb = new StringBuilder();
            List<string> lines = new List<string>();
            return lines;
        }
        /// <summary>
        /// Appends each group's raw-data lines under a title built with text 252.
        /// </summary>
        protected static ReportDocument _getRawDataReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> list)
        {
            ReportDocument report = _initReport(pTitle, 252, null, iApp);
            AnalysisReportGroup[] data = _getList(list);

            for (int i = 0; i < data.Length; i++)
                report.Info.AddRange(_getRawDataSingleton(data[i]));

            return report;
        }
        protected static ReportDocument _getRawDataReport(string pTitle, AnalysisReportGroup item)
        {
            return null;
        }

        /// <summary>
        /// Joins the items with tabs and no trailing tab, so A, B and C give A, tab, B, tab, C; the
        /// array must have at least one element.
        /// </summary>
        private static string _formatWithTabs(string[] headers)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < headers.Length - 1; i++)
                sb.AppendFormat("{0}\t", headers[i]);
            sb.Append(headers[headers.Length - 1]);
            return sb.ToString();
        }
        /// <summary>
        /// Headers and the first data row come from the first item, and if either is null nothing
        /// is written. Otherwise a header, one tab-joined row for each item with data, and a
        /// terminator are appended.
        /// </summary>
        private static void _addSensorTypeCalResults(List<ICalibrationResultItem> list, List<string> lines)
        {
            if (list != null && list.Count > 0)
            {
                string[] headers, data;

                headers = list[0].GetRawDataHeaders();
                data = list[0].PublishRawData();

                if (headers != null && data != null)
                {
                    ReportDocument.AddGridHeader(_formatWithTabs(headers), lines);
                    for (int i = 0; i < list.Count; i++)
                    {
                        data = list[i].PublishRawData();
                        if (data != null)
                            lines.Add(_formatWithTabs(data));
                    }
                    ReportDocument.AddGridTerminator(lines);
                }
            }
        }
        /// <summary>
        /// Valid items are split into TCD and other sensors, and invalid items are left out. TCD
        /// items are sorted by NewTicks and written first; each sensor group gets its own grid.
        /// </summary>
        private static List<string> _formatCalSingleton(ICalibrationResult iCr)
        {
            List<string> lines = new List<string>();
            List<ICalibrationResultItem> lIRI = null;
            List<ICalibrationResultItem> tcd = null;

            for (int i = 0; i < iCr.Array.Length; i++)
            {
                ICalibrationResultItem iri = iCr.Array.GetAbsItem(i) as ICalibrationResultItem;
                if (iri.IsValid)
                {
                    if (iri.SensorClass == edbSensorClass.TCD)
                    {
                        if (tcd == null) tcd = new List<ICalibrationResultItem>();
                        tcd.Add(iri);
                    }
                    else
                    {
                        if (lIRI == null) lIRI = new List<ICalibrationResultItem>();
                        lIRI.Add(iri);
                    }
                }
            }

            if (tcd != null) tcd.Sort(new ICalResultSorter());
            _addSensorTypeCalResults(tcd, lines);
            _addSensorTypeCalResults(lIRI, lines);

            return lines;
        }
        /// <summary>
        /// Sorts by NewTicks.Value in ascending order.
        /// </summary>
        class ICalResultSorter : IComparer<ICalibrationResultItem>
        {
            public int Compare(ICalibrationResultItem x, ICalibrationResultItem y)
            {
                if (x.NewTicks.Value < y.NewTicks.Value) return -1;
                else if (x.NewTicks.Value > y.NewTicks.Value) return 1;
                else return 0;
            }
        }
        /// <summary>
        /// Handles each calibration group and skips groups without one. A final result first gets a
        /// composite section, built from itself and the following non-final results up to the next
        /// final one, capped at the stream's ValidRunCount entries. The composite spans from the
        /// earliest timestamp to the final's timestamp plus CycleSeconds. Then the group's own
        /// header and grid follow, with a separator between groups.
        /// </summary>
        protected static ReportDocument _getCalReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> groups)
        {
            List<string> lines;
            ReportDocument report = _initReport(pTitle, 251, null, iApp);

            for (int i = 0; i < groups.Count; i++)
            {
                ICalibrationResult iCal1 = groups[i].Results as ICalibrationResult;
                if (iCal1 != null)
                {
                    if (iCal1.IsFinal)
                    {
                        // Example: timestamp 1000 and CycleSeconds 300 give final 1300, and an
                        // intermediate result at 700 moves start to 700.
                        uint final = iCal1.Timestamp + iCal1.CycleSeconds;
                        uint start = iCal1.Timestamp;

                        // Create a composite in the case where only intermediate cal records are discoverable.
                        report.Info.Add("<areabreak>");
                        List<ICalibrationResult> list = new List<ICalibrationResult>();
                        list.Add(iCal1);

                        IProductStream stream = iCal1.App.GetStream(iCal1.StreamID);
                        if (stream != null)
                        {
                            int runTotal = stream.ValidRunCount;
                            for (int j = i + 1; j < groups.Count; j++)
                            {
                                ICalibrationResult rm1 = groups[j].Results as ICalibrationResult;
                                if (rm1 == null) continue;
                                if (rm1.IsFinal)
                                {
                                    break;
                                }
                                else
                                {
                                    start = Math.Min(rm1.Timestamp, start);
                                    // Never exceed the run count
                                    if (list.Count < runTotal) list.Add(rm1);
                                }
                            }
                            // Without a stream no composite is built, and iCal1 stays the final
                            // result itself.
                            iCal1 = Hybrid.CreateFinalReport(list, start, final, iApp);
                        }
                        float cycle = (float)iCal1.CycleSeconds, runs = ((float)cycle) * iCal1.TotalRuns;

                        string sensType, stmName = _fmtStreamName(iApp, iCal1.StreamID);
                        sensType = DeviceEvents.ToClass(iCal1.RunEvent).ToString();

                        report.Info.Add(string.Format("Stream: ({0}) {1}\t\tTrigger: {2}\tFinal Report", iCal1.StreamID + 1, stmName, sensType));
                        report.Info.Add(_fmtTimeInfo(iCal1.StartedAt, iCal1.EndedAt));
                        report.Info.Add(DTAnalysisTicks15.Format(iApp.Context, 372, ((ushort)iCal1.CycleSeconds) * 15));

                        lines = _formatCalSingleton(iCal1);
                        report.Info.AddRange(lines);

                        if (iCal1.Pass) report.Info.Add("Calibration: Pass");
                        else report.Info.Add("Calibration: Fail");

                        // Restores the group's own result so the header and grid below describe
                        // it, not the composite.
                        iCal1 = groups[i].Results as ICalibrationResult;
                    }
                    // CycleSeconds * 15 is cast to ushort, so only cycles of up to 4369 seconds
                    // keep their value.
                    _getCalibrationHeader(groups[i], (ushort)(iCal1.CycleSeconds * 15), report);

                    lines = _formatCalSingleton(iCal1);
                    report.Info.AddRange(lines);

                    if (i < groups.Count - 1)
                        report.Info.Add("<lineof:->");
                }
            }
            return report;
        }

        #endregion //Specialized Reporting
    }
}
