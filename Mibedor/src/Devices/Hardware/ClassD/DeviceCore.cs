/*
 * Supplies the class D device's side of the application interface: it resolves configuration
 * sections by index, formats stream, alarm and archive text, and turns control requests into keyed
 * reads and writes sent through XPlatformInterconnect. Device addresses are 32-bit keys built by
 * CreateKey, with an access code shifted left by 25 and an offset kept to the low 25 bits, while
 * variable attributes carry a 5-bit data type in bits 11 to 15. Live sampling is a callback chain:
 * StartRecordingData registers onRxSampleQuery, each reply is parsed by ParseSampleStream, and a
 * finished cycle starts a two-step read of the newest analysis record. The fields pollIndex,
 * pollKey, sampleChart and updateGroup carry state between these asynchronous callbacks, so
 * replies are checked against them before use.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.Formatting;

namespace Mibedor.Devices.Hardware.ClassD
{
    internal class DeviceCore : UICoreDevice
    {
        private const string niExTxt = "Cannot modify contents of a created application";
        /// <summary>
        /// Number of zero bytes RunStreamSequence writes to the stream-event area of the control
        /// block.
        /// </summary>
        internal const int MAX_STREAM_EVENTS = 8;
        /// <summary>
        /// Fixed archive size reported through the ArchiveSize property.
        /// </summary>
        internal const uint ArchiveSz = 65007616u;

        /// <summary>
        /// Created on the first ConfigRead call and reused by later calls, so one reader instance
        /// serves every read of this device object.
        /// </summary>
        private ConfigReader _configReader;
        /// <summary>
        /// Created on the first ConfigWrite call and reused afterwards, the same way as
        /// _configReader.
        /// </summary>
        private ConfigWriter _configWriter;

        #region Table of UI Terminals and IO Indicies
        /// <summary>
        /// Pairs the label printed next to a board terminal with the IO index it drives or reads;
        /// -1 marks terminals such as COM, PWR and serial lines that have no IO point.
        /// </summary>
        private struct terminalData
        {
            public string Name;
            public int IOIndex;
            public terminalData(string name, int ioIndex) { Name = name; IOIndex = ioIndex; }
        }
        /// <summary>
        /// Ordered as the terminals sit on the board, so a position in this array is what
        /// GetIOIndexViaTerminalName returns. Both poles of a differential pair and all contacts of
        /// one relay share an IO index, and labels such as COM, PWR, S1 and F1 appear more than
        /// once, so a name search reaches only the first of the duplicates.
        /// </summary>
        private static terminalData[] tData = new terminalData[] {
            new terminalData("DI-1+", 7),
            new terminalData("DI-1-", 7),
            new terminalData("DI-2+", 8),
            new terminalData("DI-2-", 8),
            new terminalData("DI-3+", 9),
            new terminalData("DI-3-", 9),
            new terminalData("DI-4+", 10),
            new terminalData("DI-4-", 10),
            new terminalData("SEN3-", 2),
            new terminalData("SEN3+", 2),
            new terminalData("COM", -1),
            new terminalData("SEN2-", 1),
            new terminalData("SEN2+", 1),
            new terminalData("SEN1-", 0),
            new terminalData("SEN1+", 0),
            new terminalData("PWR", -1),
            new terminalData("RS-485-2, B", -1),
            new terminalData("RS-485-2, A", -1),
            new terminalData("COM", -1),
            new terminalData("RS-485-1, B", -1),
            new terminalData("RS-485-1, A", -1),
            new terminalData("COM", -1),
            new terminalData("RS-232-0, TX", -1),
            new terminalData("RS-232-0, RX", -1),
            new terminalData("COM", -1),
            new terminalData("SCL", -1),
            new terminalData("SDA", -1),
            new terminalData("VCC", -1),
            new terminalData("WHT", 33), // logic inputs
            new terminalData("BLK", 34),
            new terminalData("BLU", 35),
            new terminalData("RED", 36),
            new terminalData("PWR", -1), // logic outputs
            new terminalData("AO-2-", 23),
            new terminalData("AO-2+", 23),
            new terminalData("AO-1-", 24),
            new terminalData("AO-1+", 24),
            new terminalData("RLY-1 NO", 39),
            new terminalData("RLY-1 COM", 39),
            new terminalData("RLY-1 NC", 39),
            new terminalData("RLY-2 NO", 40),
            new terminalData("RLY-2 COM", 40),
            new terminalData("RLY-2 NC", 40),
            new terminalData("RLY-3 NO", 41),
            new terminalData("RLY-3 COM", 41),
            new terminalData("RLY-3 NC", 41),
            new terminalData("RLY-4 NO", 42),
            new terminalData("RLY-4 COM", 42),
            new terminalData("RLY-4 NC", 42),
            new terminalData("S1", 34), // solenoid outputs
            new terminalData("S1", 34),
            new terminalData("S2", 35),
            new terminalData("S2", 35),
            new terminalData("S3", 36),
            new terminalData("S3", 36),
            new terminalData("S4", 37),
            new terminalData("S4", 37),
            new terminalData("F1", 38), // filter output socket
            new terminalData("F1", 38),
            new terminalData("FG", -1),
            new terminalData("F-H", -1),
            new terminalData("F-N", -1),
            new terminalData("L-N", -1), // power socket
            new terminalData("L-H", -1)
        };
        #endregion

        /// <summary>
        /// Sample-word position used to build the next OS_Sample_Data read key; ParseSampleStream
        /// advances it by the number of words received, and as a ushort it wraps from 65535 back to
        /// 0.
        /// </summary>
        ushort pollIndex = 0;
        #region _Terminal Namee Resolution

        /// <summary>
        /// Returns the array position of the first entry whose label starts with the given text,
        /// not the entry's IOIndex field. The match is a prefix test in table order, so "DI-1"
        /// finds "DI-1+" at 0, "COM" finds position 10, "S1" skips "SEN1-" and finds position 49,
        /// and "S" alone stops at "SEN3-" at 8. Null, empty or unmatched names give -1.
        /// </summary>
        public int GetIOIndexViaTerminalName(string nameOnBoard)
        {
            if (!string.IsNullOrEmpty(nameOnBoard))
            {
                for (int scan = 0; scan < tData.Length; scan++)
                    if (tData[scan].Name.StartsWith(nameOnBoard)) return scan;
            }
            return -1;
        }

        #endregion

        #region Imp: IDeviceApplication Members Customizations

        private static ulong usageCode = 0;
        public ulong UsageCode
        {
            get { return DeviceCore.usageCode; }
            set { }
        }

        public void SetUsage(ulong code)
        {
        }

        /// <summary>
        /// Copies the sample poll position from another DeviceCore so that sampling can continue
        /// where that instance stopped; any other application type leaves pollIndex unchanged.
        /// </summary>
        public void Sync(IDeviceApplication iApp)
        {
            if (iApp is DeviceCore) pollIndex = ((DeviceCore)iApp).pollIndex;
        }

        /// <summary>
        /// The owner section is looked up by its SectionID in _lookupBySection, and the attribute
        /// word comes from GetAttributes, which stores AnalysisTicks as UInt16.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupBySection[(int)iSecOwner.SectionID], -1, 0, -1, offset, GetAttributes(dt));
        }

        /// <summary>
        /// Same as the section overload, but finds the owner through _lookupByNativeCode using the
        /// native access code.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupByNativeCode[(int)nativeCode], -1, 0, -1, offset, GetAttributes(dt));
        }

        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj)
        {
            return new DTVariableAttribute(iSecOwner, -1, 0, -1, obj);
        }

        /// <summary>
        /// Uses the section's NativeCode as the access code, so the key addresses offset inside
        /// that section's device area.
        /// </summary>
        public uint CreateKey(IDeviceSection pISec, uint offset)
        {
            return CreateKey((OSAccessCode)pISec.NativeCode, offset);
        }

        /// <summary>
        /// Section slot 3 is read as the pivot table; an index outside 0..Count-1 gives null
        /// instead of throwing.
        /// </summary>
        public string GetPivotName(int index)
        {
            IPivotTable pt = _lookupBySection[3] as IPivotTable;
            return index >= 0 && index < pt.Properties.Count ? pt.Properties[index].Name : null;
        }

        public string GetPivotDesc(int index)
        {
            IPivotTable pt = _lookupBySection[3] as IPivotTable;
            return index >= 0 && index < pt.Properties.Count ? pt.Properties[index].Description : null;
        }

        public int PivotCount
        {
            get { return ((IPivotTable)_lookupBySection[3]).Properties.Count; }
        }

        /// <summary>
        /// Section slot 5 holds the physical property columns; an out-of-range column yields the
        /// language text with ID 244 instead of a name.
        /// </summary>
        public string GetPhysicalConstName(int columnIndex)
        {
            IPhysicalProperties p = _lookupBySection[5] as IPhysicalProperties;
            return columnIndex >= 0 && columnIndex < p.Properties.Count ? p.Properties[columnIndex].Name : Language.Name(244, iApp);
        }
        
        /// <summary>
        /// Both indexes are range-checked; a bad column or a component index past the constants
        /// array returns 0 rather than throwing.
        /// </summary>
        public float GetPhysicalConstFactor(int columnIndex, int componentIndex)
        {
            IPhysicalProperties pp = _lookupBySection[5] as IPhysicalProperties;
            if (columnIndex >= 0 && columnIndex < pp.Properties.Count)
            {
                IPhysicalProperty p = pp.Properties[columnIndex];
                return componentIndex >= 0 && componentIndex < p.Constants.Length ? p.Constants[componentIndex] : (float)0;
            }
            return (float)0;
        }

        public int PhysicalConstCount
        {
            get { return ((IPhysicalProperties)_lookupBySection[5]).Properties.Count; }
        }

        /// <summary>
        /// Collects the physical-property columns that apply to one calibration table. AllTables
        /// columns are always kept, Table1 columns only when the ID is 0, Table2 columns only when
        /// the ID is positive. With columns [AllTables, Table1, Table2], ID 0 gives [0,1], ID 2
        /// gives [0,2], and ID -1 gives only [0].
        /// </summary>
        public int[] GetPhysicalConstColumns(int calibrationTableID)
        {
            IPhysicalProperties pp = _lookupBySection[5] as IPhysicalProperties;
            List<int> ls = new List<int>();
            for (int i = 0; i < pp.Properties.Count; i++)
            {
                switch (pp.Properties[i].PivotTable)
                {
                    case edbPivotCalTableType.AllTables: ls.Add(i); break;
                    case edbPivotCalTableType.Table1: if (calibrationTableID == 0) ls.Add(i); break;
                    case edbPivotCalTableType.Table2: if (calibrationTableID > 0) ls.Add(i); break;
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Product streams live under native code 27; the index is not range-checked here, so it
        /// must be within the stream array.
        /// </summary>
        public IProductStream GetStream(int index)
        {
            return ((IProductStreams)_lookupByNativeCode[27]).Array[index];
        }

        /// <summary>
        /// An empty stream slot is reported as a Process stream.
        /// </summary>
        public edbProductStreamType GetStreamType(int index)
        {
            IProductStream prodStr = ((IProductStreams)_lookupByNativeCode[27]).Array[index];
            return prodStr != null ? prodStr.StrType : edbProductStreamType.Process;
        }

        public string GetStreamTextInQueue(TDeviceArray<IStreamQueueItem> streamQueue, int qIndex)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds "name [Ev:class]" and then appends either the remaining purge time as "(-n)"
        /// while the current stream is purging, or the run position, so stream "Line A" on run 2 of
        /// 5 reads "Line A [Ev:...] (2 of 5)". An empty slot yields an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(ICoreResults data)
        {
            IProductStream prodStr = ((IProductStreams)_lookupByNativeCode[27]).Array[data.CurrentStream];
            if (prodStr != null)
            {
                string evtTxt = string.Format("{0} [Ev:{1}]", prodStr.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
                if (data.GetStreamState(data.CurrentStream) == edbProductStreamState.Purging)
                    return string.Format("{0} (-{1})", evtTxt, data.PurgeTimeRemaining);
                else return string.Format("{0} ({1} of {2})", evtTxt, data.CurrentStreamRunCount, data.CurrentStreamRunTotal);
            }
            return string.Empty;
        }

        /// <summary>
        /// Same text as the results overload but from raw byte fields, without the purge case.
        /// </summary>
        public string GetStreamTextOnAnalysis(byte streamIndex, byte eventType, byte runIndex, byte totalRuns)
        {
            IProductStream prodStr = ((IProductStreams)_lookupByNativeCode[27]).Array[streamIndex];
            if (prodStr != null)
            {
                string evtTxt = string.Format("{0} [Ev:{1}]", prodStr.Name, DeviceEvents.ToClass(eventType));
                return string.Format("{0} ({1} of {2})", evtTxt, runIndex, totalRuns);
            }
            return string.Empty;
        }

        /// <summary>
        /// Null results or an empty stream slot give an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(IAnalysisResult iRes)
        {
            if (iRes != null)
            {
                IProductStream prodStr = ((IProductStreams)_lookupByNativeCode[27]).Array[iRes.StreamID];
                if (prodStr != null)
                {
                    string evtTxt = string.Format("{0} [Ev:{1}]", prodStr.Name, DeviceEvents.ToClass(iRes.RunEvent));
                    return string.Format("{0} ({1} of {2})", evtTxt, iRes.RunIndex, iRes.TotalRuns);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// When the stream at the head of the queue is purging, the text comes from
        /// GetStreamTextInQueue for queue slot 0, which in this class is an empty string; otherwise
        /// the current stream's name and event class are shown without a run count. StreamQueue
        /// must have at least one item.
        /// </summary>
        public string GetStreamTextOnPurge(ICoreResults data)
        {
            if (data.GetStreamState(data.StreamQueue[0].StreamID) == edbProductStreamState.Purging)
                return GetStreamTextInQueue(data.StreamQueue, 0);
            else
            {
                IProductStream prodStr = ((IProductStreams)_lookupByNativeCode[27]).Array[data.CurrentStream];
                if (prodStr != null)
                    return string.Format("{0} [Ev:{1}]", prodStr.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the analysis events section is missing or not a timed event table
        /// collection.
        /// </summary>
        public ITimedEventTable GetTimedEvents(byte tableID)
        {
            ITimedEventTables tevts = this[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            return tevts != null ? tevts.Tables[tableID] : null;
        }

        /// <summary>
        /// Returns null when the calibration tables section is missing or of another type.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo(byte tableID)
        {
            IMoleComponentCalTables tables = this[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            return tables != null ? tables.Tables[tableID] : null;
        }

        public int StreamCount
        {
            get { return ((IProductStreams)_lookupByNativeCode[27]).Array.Count; }
        }

        /// <summary>
        /// Reads the classification of monitored event slot index from section slot 13. Indexes
        /// past the monitored list map 8 and 9 to Manual and anything else to Invalid; 8 or 9 only
        /// reach that branch when fewer than that many events are configured.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType(byte index)
        {

            IMonitoredEvents me = _lookupBySection[13] as IMonitoredEvents;
            if (index < me.Array.Count) return me.Array[index].Event;
            else if (index == 8 || index == 9) return DeviceEvents.edbClassification.Manual;
            else return DeviceEvents.edbClassification.Invalid;
        }

        public bool SupportsFactoryCal { get { return true; } }

        public bool SupportsCustomerInfo { get { return true; } }

        public uint ArchiveSize
        {
            get { return ArchiveSz; }
        }

        public DeviceClass DevClass
        {
            get { return DeviceClass.ClassD; }
        }

        /// <summary>
        /// Fixed identifier string for this device's operating system, returned as given.
        /// </summary>
        public string OSCode
        {
            get { return "38F1295D-5D51-46E3-8333-8B0B9CD2F69B"; }
        }
        #endregion

        #region - static members: offset, cast, type, key logic, variable attribute information
        /// <summary>
        /// Derives the data type from the reflected field's CLR type with bit position 0, then
        /// packs it into an attribute word.
        /// </summary>
        public virtual ushort GetAttributes(System.Reflection.FieldInfo fi)
        {
            return DeviceCore.CreateAttribute(DeviceCore.GetCast(fi.FieldType, 0));
        }

        /// <summary>
        /// AnalysisTicks values are stored as UInt16 on the device, so that type is substituted
        /// before packing.
        /// </summary>
        public virtual ushort GetAttributes(edbDataTypeCode dt)
        {
            if (dt == edbDataTypeCode.AnalysisTicks) dt = edbDataTypeCode.UInt16;
            return DeviceCore.CreateAttribute(dt);
        }

        public edbDataTypeCode GetDataType(ushort attr)
        {
            return DeviceCore.GetCast(attr);
        }

        /// <summary>
        /// Parses the text into custInfo, serializes it into a memory stream and writes it under
        /// Device_Customer_Info at offset 0 with the caller's callback for the reply.
        /// </summary>
        public void WriteCustomerInfo(string text, CommOnReceiveData callback)
        {
            custInfo.ReadCustomer(text);
            MemoryStream stream = new MemoryStream();
            custInfo.WriteCustomer(stream);
            uint key = CreateKey(OSAccessCode.Device_Customer_Info, 0);
            XPlatformInterconnect.Write(iLink, "Customer Info.", key, stream, callback);
        }

        /// <summary>
        /// Encodes the current local time as calibration date info and writes it to the on-board
        /// calibration code area.
        /// </summary>
        public void WriteFactoryCalCode(CommOnReceiveData callback)
        {
            byte[] data = Customer.CreateCalibrationDateInfo(DateTime.Now);
            MemoryStream stream = new MemoryStream(data);
            uint key = CreateKey(OSAccessCode.HW_On_Board_CalCode, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, callback);
        }

        #endregion

        #region Graphic Sample stream collection

        ChartRecorder sampleChart = null;

        /// <summary>
        /// A non-null chart registers onRxSampleQuery as the sample reader; passing null
        /// unregisters it, the same as CancelRecordingDataPoll.
        /// </summary>
        public void StartRecordingData(ChartRecorder chart)
        {
            sampleChart = chart;
            if (sampleChart != null)
                XPlatformInterconnect.RegisterSampleReader(onRxSampleQuery, null);
            else XPlatformInterconnect.RegisterSampleReader(null, null);
        }

        public void CancelRecordingDataPoll()
        {
            sampleChart = null;
            XPlatformInterconnect.RegisterSampleReader(null, null);
        }

        /// <summary>
        /// Runs when the link is ready for a sample query. Each call stores the key in pollKey so
        /// onRxSampleData can drop replies to older requests, and asks for up to 60 words of 4
        /// bytes (240 bytes) starting at pollIndex. If recording was stopped meanwhile, the reader
        /// unregisters itself.
        /// </summary>
        private void onRxSampleQuery(object asyncObj)
        {
            if (sampleChart != null)
            {
                pollKey = CreateKey(OSAccessCode.OS_Sample_Data, pollIndex);
                XPlatformInterconnect.ReadSamples(iLink, string.Empty, pollKey, (ushort)(60 * sizeof(uint)), onRxSampleData);
            }
            else XPlatformInterconnect.RegisterSampleReader(null, null);
        }

        uint pollKey;

        /// <summary>
        /// Accepts a reply only when it succeeded, a chart is still attached and the key matches
        /// the latest request, so late answers for a previous poll index are ignored.
        /// </summary>
        private void onRxSampleData(CommResponseCode code, Stream stream, uint usedKey, object asyncObj)
        {
            if (code == CommResponseCode.Success && sampleChart != null && usedKey == pollKey)
            {
                if (sampleChart != null)
                {
                    // Taken before parsing so that, if the batch closes the cycle and starts a new
                    // one, the analysis report that gets filled belongs to the cycle that just
                    // finished.
                    var cycle = sampleChart.LiveCycles[0];

                    bool newCycle;
                    pollIndex = ParseSampleStream(stream, sampleChart, pollIndex, out newCycle);

                    if (newCycle) retrieveLastAnalysis(cycle.Report);
                }
            }
        }
        
        /// <summary>
        /// Target of the pending last-analysis read; set by retrieveLastAnalysis and read by the
        /// reply callbacks that follow it.
        /// </summary>
        AnalysisReportGroup updateGroup;

        /// <summary>
        /// First step of fetching the newest analysis record: reads one 4-byte word at offset
        /// 0x01000000 of the analysis archive area, which onAnaLastRxData1 uses as the last record
        /// index.
        /// </summary>
        private void retrieveLastAnalysis(AnalysisReportGroup arg)
        {
            updateGroup = arg;

            uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, 0x01000000u);
            XPlatformInterconnect.Read(iLink, string.Empty, key,
                (ushort)sizeof(uint), onAnaLastRxData1);
        }

        /// <summary>
        /// A failed read clears updateGroup, so the second step does nothing. The index value
        /// 0xffffffff is treated as record 0. The record size is the results' bit size in bytes, so
        /// with BitSize 640 each record is 80 bytes and index 3 is read from offset 240.
        /// </summary>
        private void onAnaLastRxData1(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code != CommResponseCode.Success)
            {
                updateGroup = null;
                return;
            }
            stream.Seek(0, SeekOrigin.Begin);
            uint lastIndex = Serialization.ReadUInt32(stream);
            if (lastIndex == 0xffffffff) lastIndex = (uint)0;
            ushort recsz = (ushort)(updateGroup.Results.BitSize >> 3);
            // now get the analysis data index record
            uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, lastIndex * recsz);
            // The offset is the product of index and size; CreateKey keeps only its low 25 bits.
            XPlatformInterconnect.Read(iLink, "Analysis Data", key, recsz, onAnaLastRxData2);
        }

        /// <summary>
        /// Loads the record into the group's results and then copies the timed events of the
        /// calibration table named by the record into the group's event list, so the timed events
        /// section must have a table at that ID.
        /// </summary>
        private void onAnaLastRxData2(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success && updateGroup != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                updateGroup.Results.Read(stream);
                int tableID = updateGroup.Results.CalibrationTableID;
                var tev = this[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                updateGroup.TimedEventTable.Events.AddRange(tev.Tables[tableID].Events.ToArray());
            }
        }

        /// <summary>
        /// Loads a calibration table into the pending group and clears updateGroup whether or not
        /// the read succeeded.
        /// </summary>
        private void onAnaLastRxCalTable(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success && updateGroup != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                updateGroup.CalibrationTable.Read(stream);
            }
            updateGroup = null;
        }

        /// <summary>
        /// Decodes 4-byte sample words, ignoring trailing bytes that do not make a full word. The
        /// returned poll position is advanced by the word count before decoding. In each word the
        /// low 2 bits are flags and the rest is the sample; for 0x00000105 the flag is 1 and the
        /// sample 65.
        /// </summary>
        protected virtual ushort ParseSampleStream(Stream stream, ChartRecorder recorder, ushort pollIdx, out bool newCycle)
        {
            int count = (int)stream.Length / sizeof(uint);
            ChartRecorder.AnalysisCycle record = recorder.LiveCycles[0];
            ChartRecorder.ADCRecord adcRec = default(ChartRecorder.ADCRecord);
            newCycle = false;

            stream.Seek(0, SeekOrigin.Begin);
            pollIdx += (ushort)count;

            // Updates are batched between BeginUpdate and EndUpdate, so the recorder sees the
            // whole batch as one change.
            recorder.BeginUpdate();
            while (count > 0)
            {
                uint u = Serialization.ReadUInt32(stream);
                byte sflags = (byte)(u & 0x03);
                // The shift is done on a signed int, so a word with bit 31 set yields a negative
                // sample.
                int i = (int)u >> 2;

                ChartRecorder.ADCRecord.Parse(ref adcRec, i, 0);

                // Flag 1 closes the current cycle and opens a new live cycle; flag 2 only closes
                // it; flags 0 and 3 change no cycle state. The sample is added after this
                // handling.
                if (sflags == 0x01)
                {
                    record.FlagHasEnded = true;
                    record = recorder.NewLiveCycle(0);
                    newCycle = true;
                }
                else if (sflags == 0x02)
                    record.FlagHasEnded = true;

                recorder.AddBlackboxRecord(adcRec);
                count--;
            }
            recorder.EndUpdate();
            return pollIdx;
        }
        #endregion

        #region Imp: IUserArchive CreateFormat
        private void _parseUserArchive(MemoryStream stream, ArchiveReader reader)
        { 
        }

        /// <summary>
        /// Builds a new alarm archive description over the alarm setup section on every call.
        /// </summary>
        public IUserArchive GetAlarmFormat()
        {
            return new AlarmArchive(this[SectionCode.Setup_Alarms]);
        }
        #endregion

        #region Configuration transfer and clock

        /// <summary>
        /// The reader is built with iApp the first time and its Execute reports completion through
        /// the callback.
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
        /// Serializes the given time as RTC data and rewinds the stream before writing, so the
        /// write starts at the first byte; no reply callback is attached.
        /// </summary>
        public void SyncClock(DateTime dt)
        {
            RTCData rtc = new RTCData(dt);
            uint key = CreateKey(OSAccessCode.HW_On_Board_RTC, 0);
            MemoryStream stream = new MemoryStream();
            rtc.Write(stream);
            stream.Seek(0, SeekOrigin.Begin);
            XPlatformInterconnect.Write(iLink, "Clock Sync.", key, stream, null);
        }
        #endregion

        #region - Alarm archive format based on IUserArchive
        /// <summary>
        /// Describes the alarm archive: fixed 12-byte records of target, trigger, timestamp and
        /// value, up to 1024 of them, and turns each record into a log line.
        /// </summary>
        private class AlarmArchive : DeviceObject, IUserArchive
        {
            /// <summary>
            /// With 12-byte records this gives a ConsumedArea of 12288 bytes.
            /// </summary>
            public const int MaxRecs = 1024;

            /// <summary>
            /// Three column attributes, filled in by the constructor.
            /// </summary>
            [ObjectID(299)]
            [DeviceArray(typeof(DTVariableAttributeAlarm), 3, false, false, false)]
            private DTArray<IVariableAttribute> items;

            #region Imp:IUserArchive Members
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

            public long ConsumedArea
            {
                get { return MaxRecordCount * SizeOfRecord; }
            }

            DeviceEvents.TrapAndInterval[] IUserArchive.WaitFor
            {
                get { return null; }
            }

            public TDeviceArray<IVariableAttribute> Array
            {
                get { return items; }
            }

            public int SizeOfRecord
            {
                // Two ushort fields, one uint timestamp and one float, 12 bytes per record.
                get { return sizeof(uint) + 2 * sizeof(ushort) + sizeof(float); }
            }

            /// <summary>
            /// Reads whole records in stream order and stops at the first one whose timestamp is
            /// not valid, so unused space at the end is skipped. Each added record is numbered with
            /// the list's current count, so numbering continues after entries already in the list.
            /// </summary>
            public void Parse(System.IO.Stream stream, List<IArchiveRecord> list)
            {
                int count = (int)stream.Length / SizeOfRecord;
                if (count > 0)
                {
                    for (int index = 0; index < count; index++)
                    {
                        // Field order in the record is target, trigger, timestamp, value; changing
                        // the read order misaligns every later field.
                        AlarmEventTarget evtTarget = (AlarmEventTarget)Serialization.ReadUInt16(stream);
                        AlarmEventTrigger evtTrigger = (AlarmEventTrigger)Serialization.ReadUInt16(stream);

                        uint stamp = Serialization.ReadUInt32(stream);
                        float data = Serialization.ReadSingle(stream);

                        if (DTTimestamp.IsValidTimestamp(stamp))
                        {
                            list.Add(new ArchiveReader.Record(list.Count, stamp, (ushort)evtTrigger, new object[] { GetEventTriggerText((ushort)evtTarget, (ushort)evtTrigger, data, App) }));
                        }
                        else break;
                    }
                }
            }
            #endregion

            /// <summary>
            /// Fills the three column attributes at positions 0, 1 and 2 with offsets 0, 6 and 12,
            /// between App.BeginUpdate and App.CancelUpdates.
            /// </summary>
            public AlarmArchive(IDeviceSection pISec)
                : base(pISec, 299, 0, -1, null)
            {
                App.BeginUpdate();
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 0, 0), 0);
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 6, 1), 1);
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 12, 2), 2);
                App.CancelUpdates();
            }

            #region Imp: Text for Log
            public override string ToString()
            {
                return Language.Name(299, App);
            }

            /// <summary>
            /// The target word carries the area in its high byte and the channel in its low byte,
            /// so 0x0203 means area 2, channel 3. Area value 3 is formatted the same as an on-board
            /// display row; unknown areas give text 244.
            /// </summary>
            private static string GetEventTriggerText(ushort targetID, ushort trigger, float value, IDeviceApplication iApp)
            {
                byte area = (byte)((targetID >> 8) & 0xFF);
                byte index = (byte)(targetID & 0xFF);
                switch (area)
                {
                    case (byte)AlarmEventTarget.Alarm: return _almFmt(index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.DI: return _diFmt(index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.OnBoardDisplayRow:
                    case 3: return _lcdFmt(Language.Name(411, iApp), index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.RemoteDisplayRow: return _lcdFmt(Language.Name(412, iApp), index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.ModBUS: return _modbusFmt(index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.HMI: return _uiFmt(index, trigger, value, iApp);
                    case (byte)AlarmEventTarget.TimerEvent: return _tmrFmt(index, trigger, value, iApp);
                    default: return Language.Name(244);
                }
            }
            
            /// <summary>
            /// True only for the single-bit types Bit0 to Bit7; values of these types are shown as
            /// 0 or 1 by the formatters.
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
                    case edbDataTypeCode.Bit7: return true;
                    default: break;
                }
                return false;
            }

            /// <summary>
            /// A zero trigger picks text 304, any other value text 303.
            /// </summary>
            private static string _codeTxt(ushort trigger, IDeviceApplication iApp)
            {
                return trigger == (ushort)0 ? Language.Name(304, iApp) : Language.Name(303, iApp);
            }

            /// <summary>
            /// Alarm setups come from section 19. A missing setup shows the channel as a 1-based
            /// number with an empty path and is treated as analog. For a discrete alarm any nonzero
            /// value prints as 1, so 0.5 prints 1.
            /// </summary>
            private static string _almFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IAlarm setup = ((IAlarms)iApp[19u]).AlarmSetups[channel];
                string title = setup != null ? setup.Desc : string.Format("{0}", channel + 1);
                string targetPath = setup != null ? setup.IVa.ObjectPath : string.Empty;
                bool isDiscrete = setup != null ? _isDiscrete(GetCast(setup.IVa.Attribute)) : false;
                
                if (isDiscrete)
                    return string.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), title, _codeTxt(trigger, iApp), targetPath, value == (float)0 ? 0 : 1);
                else return string.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), title, _codeTxt(trigger, iApp), targetPath, DTSingle.Format(value));
            }

            /// <summary>
            /// Discrete inputs come from section 12; a missing input uses its 1-based number and
            /// the Standard mode. Bypass inputs add text 416 after the trigger text, and
            /// Acknowledge inputs replace the trigger text with text 417.
            /// </summary>
            private static string _diFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDiscreteIn d = ((IDiscreteIns)iApp[12u]).DiscreteInputs[channel];
                string title = d != null ? d.Name : string.Format("{0}", channel + 1);
                edbInputDiscreteAction mode = d != null ? d.Mode : edbInputDiscreteAction.Standard;

                switch (mode)
                {
                    case edbInputDiscreteAction.Bypass: return string.Format("{0} {1} {2} {3}", Language.Name(410, iApp), title, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    case edbInputDiscreteAction.Acknowledge: return string.Format("{0} {1} {2}", Language.Name(410, iApp), title, Language.Name(417, iApp));
                    default: break;
                }
                return string.Format("{0} {1} {2}", Language.Name(410, iApp), title, _codeTxt(trigger, iApp));
            }

            /// <summary>
            /// Channels beyond the display item count produce the title, trigger text and text 416
            /// without a lookup. Discrete items show the trigger text and path; analog items show
            /// text 418, the path and the formatted value.
            /// </summary>
            private static string _lcdFmt(string title, byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDisplayItems displays = iApp[18u] as IDisplayItems;
                if (channel >= displays.Array.Length)
                {
                    return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                }

                IDisplayItem d = displays.Array[channel];
                string title2 = d != null ? d.Caption : string.Format("{0}", channel + 1);
                string targetPath = d != null ? d.Key.ObjectPath : string.Empty;
                bool isDiscrete = d != null ? _isDiscrete(GetCast(d.Key.Attribute)) : false;

                if (isDiscrete)
                    return string.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), targetPath);
                else return string.Format("{0} {1} {2} = {3}", title, Language.Name(418, iApp), targetPath, DTSingle.Format(value));
            }

            /// <summary>
            /// The trigger packs the register index in its upper bits and the state in bit 0, so
            /// trigger 7 means index 3, state 1. Channels below 4 are named with text 419 and a
            /// 1-based number, others with text 420. Analog targets always use the nonzero trigger
            /// text.
            /// </summary>
            private static string _modbusFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IModbusSlave mb = iApp[SectionCode.Setup_Communications] as IModbusSlave;
                int indx = ((int)trigger) >> 1;
                IVariableAttribute iVa = mb.Array[indx];
                int alias = mb.GetAlias(indx);

                string title = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                string prefix = string.Format("{0}, {1} ({2})", title, Language.Name(413, iApp), alias);

                string targetPath = iVa != null ? iVa.ObjectPath : Language.Name(244, iApp);
                bool isDiscrete = iVa != null ? _isDiscrete(GetCast(iVa.Attribute)) : false;
                if (isDiscrete)
                    return string.Format("{0} {1} {2}", prefix, _codeTxt((ushort)((int)trigger & 0x01), iApp), targetPath);
                else return string.Format("{0} {1} {2} = {3}", prefix, _codeTxt(1, iApp), targetPath, DTSingle.Format(value));
            }

            /// <summary>
            /// Splits the trigger the same way as the ModBUS case; trigger 21 gives bit index 10,
            /// state 1, byte offset 1 and attribute Bit2. The text returned is empty.
            /// </summary>
            private static string _uiFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDeviceSection sec = iApp[SectionCode.Device_Control];
                string title = channel < 4 ? string.Format("{0} {1}", Language.Name(419, iApp), channel + 1) : Language.Name(420, iApp);
                string act = _codeTxt((ushort)((int)trigger & 0x01), iApp);
                uint index = (uint)((int)trigger) >> 1;
                ushort attr = DeviceCore.CreateBitAttribute(index);
                DTVariableAttribute uic = new DTVariableAttribute(sec, 0, 0, OSAccessCode.Device_Control, index >> 3, attr, false, -1);

                return string.Empty;
            }

            /// <summary>
            /// Channel 0 uses text 4126 and any other channel text 421; the trigger text is fixed
            /// to the zero-trigger wording.
            /// </summary>
            private static string _tmrFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                string title = channel == 0 ? Language.Name(4126, iApp) : Language.Name(421, iApp);
                return string.Format("{0} {1} {2}", Language.Name(415, iApp), _codeTxt(0, iApp), title);
            }
            #endregion
        }
        #endregion

        #region Extensions to Support Analysis Statistics

        /// <summary>
        /// Working set for one analysis report: one Record per calibration table entry, the
        /// property columns to total, and the raw and normalized totals.
        /// </summary>
        protected struct AnalysisData
        {
            public AnalysisReportGroup RptGroup;
            public int[] CstIndexes;
            public Record[] Rows;
            public float UTotal;
            public float NTotal;

            public AnalysisData(AnalysisReportGroup grp)
            {
                RptGroup = grp;
                CstIndexes = new int[0];
                Rows = _initRows(grp);
                UTotal = NTotal = (float)0.0;
            }

            /// <summary>
            /// Sums column col of Physicals over all rows; a column outside CstIndexes gives 0.
            /// CollectData must have run on every row first, since Physicals starts out null.
            /// </summary>
            public float GetPhyTotal(int col)
            {
                float accHit = (float)0.0;
                if (col >= 0 && col < CstIndexes.Length)
                {
                    for (int scan = 0; scan < Rows.Length; scan++)
                        accHit += Rows[scan].Physicals[col];
                }
                return accHit;
            }

            /// <summary>
            /// Rows follow the calibration table order and take their PivotID from each entry, with
            /// all values zero.
            /// </summary>
            private static Record[] _initRows(AnalysisReportGroup grp)
            {
                Record[] records = new Record[grp.CalibrationTable.Array.Count];

                for (int i = 0; i < records.Length; i++)
                    records[i] = new Record(grp.CalibrationTable.Array[i].PivotID);

                return records;
            }

            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;
                public float[] Physicals;
                public float Gain;
                public float CalGas;
                public float FullScale;

                public Record(int pvtID)
                {
                    PivotID = pvtID;
                    Physicals = null;
                    FullScale = CalGas = Gain = NValue = UValue = (float)0;
                }

                /// <summary>
                /// Produces a row with the same PivotID and all values reset to zero, not a copy of
                /// the data.
                /// </summary>
                public Record Clone()
                {
                    return new Record(PivotID);
                }

                /// <summary>
                /// Each physical value is NValue scaled by 0.01 and the property's constant for
                /// this row's PivotID, so NValue 50 with constant 2 gives 1. Rows is an array of
                /// structs, so calling this on Rows[i] updates the stored element.
                /// </summary>
                public void CollectData(int[] phyIndicies, IPhysicalProperties rows)
                {
                    Physicals = new float[phyIndicies.Length];
                    for (int i = 0; i < phyIndicies.Length; i++)
                    {
                        float cst = rows.Properties[phyIndicies[i]].Constants[PivotID];
                        Physicals[i] = NValue * (float).01 * cst;
                    }
                }
            }
        }

        /// <summary>
        /// Collects per-stream value series with one row per calibration component, then a UTOTAL
        /// row, then one row per physical property total, in that fixed order.
        /// </summary>
        protected class StreamStatisitics
        {
            public int StreamID;
            public string Name;
            public ComponentRecord[] Rows;

            /// <summary>
            /// Sizes rows as components plus constants plus one, so 5 components and 2 property
            /// columns give 8 rows, each with its own value list. Names are taken in the same order
            /// Update appends values.
            /// </summary>
            public StreamStatisitics(AnalysisData ad)
            {
                StreamID = ad.RptGroup.Results.StreamID;
                Name = _fmtStreamName(ad.RptGroup.Results.Section.App, StreamID);
                
                int cols = ad.Rows.Length + ad.CstIndexes.Length;
                Rows = new ComponentRecord[cols + 1];
                for (int scan = 0; scan < Rows.Length; scan++)
                    Rows[scan].ComponentValues = new List<float>();

                // get the row names
                int rowIndex = 0;

                IPivotTable pt = ad.RptGroup.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                for (int scan = 0; scan < ad.Rows.Length; scan++)
                {
                    Rows[rowIndex++].Name = pt.Properties[ad.Rows[scan].PivotID].ObjectName;
                }

                Rows[rowIndex++].Name = Language.Name(298); /* UTOTAL */

                IPhysicalProperties p = ad.RptGroup.Results.Section.App[SectionCode.Setup_Properties] as IPhysicalProperties;
                for (int scan = 0; scan < ad.CstIndexes.Length; scan++)
                {
                    IPhysicalProperty phy = p.Properties[ad.CstIndexes[scan]];
                    Rows[rowIndex++].Name = phy.ObjectName;
                }
            }

            /// <summary>
            /// Appends one value to each row in row order: normalized or raw component values, then
            /// UTotal in either mode, then each property total. A failure is reported through
            /// PostException instead of thrown, and rows filled before it keep their extra value.
            /// </summary>
            public void Update(AnalysisData ad, bool isNormalized)
            {
                try
                {
                    int rowIndex = 0;
                    if (isNormalized)
                    {
                        for (int scan = 0; scan < ad.Rows.Length; scan++)
                            Rows[rowIndex++].ComponentValues.Add(ad.Rows[scan].NValue);
                    }
                    else
                    {
                        for (int scan = 0; scan < ad.Rows.Length; scan++)
                            Rows[rowIndex++].ComponentValues.Add(ad.Rows[scan].UValue);
                    }

                    // aggregate totals
                    Rows[rowIndex++].ComponentValues.Add(ad.UTotal);
                    for (int scan = 0; scan < ad.CstIndexes.Length; scan++)
                        Rows[rowIndex++].ComponentValues.Add(ad.GetPhyTotal(scan));
                }
                catch (Exception e)
                {
                    XPlatformInterconnect.PostException(e, true);
                }
            }

            public struct ComponentRecord
            {
                public string Name;
                public List<float> ComponentValues;
                public List<float> ComponentsRF;
                public float CalGas;
                public float FullScale;
            }

            /// <summary>
            /// Finds the entry for the report's stream by linear search; if none exists a new one
            /// is created from this report and appended, so each stream ID has one entry per list.
            /// </summary>
            public static StreamStatisitics Get(AnalysisData ad, List<StreamStatisitics> list)
            {
                for (int scan = 0; scan < list.Count; scan++)
                    if (list[scan].StreamID == ad.RptGroup.Results.StreamID) return list[scan];
                list.Add(new StreamStatisitics(ad));
                return list[list.Count - 1];
            }
        }
        #endregion

        #region cmd enum
        /// <summary>
        /// Each command value is the offset of its flag inside the control block, combined with
        /// 0x01000000 by _systemCommand.
        /// </summary>
        private enum CommandCode : byte
        {
            AbortAnalysis = 0,
            AbortStream,
            AbortQueue,
            ClearLatches,
            Bypass,
            Halt,
            Unused1,
            LongTape           
        }
        #endregion

        #region Implementation of Stream Commands
        /// <summary>
        /// Stream selection codes written as a single byte; Continuous is a flag ORed onto a
        /// selection code.
        /// </summary>
        private enum StreamCode : byte
        {
            ManualSelect = 1,
            GUISelect = 2,
            PopFromQueue = 4,

            Continuous = 128,
        }

        public void SetStreamSequencerInhibit(bool state)
        {
        }
        /// <summary>
        /// Writes one code byte at control offset 2 plus the stream index: GUISelect to run or 0 to
        /// stop, with 128 added when locked. Stream 3 switched on and locked writes byte 130 at
        /// offset 5.
        /// </summary>
        public virtual void SetStreamRun(int streamIndex, bool on, bool locked)
        {
            byte code = on ? (byte)StreamCode.GUISelect : (byte)0;
            if (locked) code |= (byte)StreamCode.Continuous;

            MemoryStream stream = new MemoryStream();
            stream.WriteByte(code);
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)((byte)StreamCode.GUISelect + streamIndex));
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// Clears the halt first, then writes eight zero bytes at control offset 1 to reset the
        /// stream event slots.
        /// </summary>
        public virtual void RunStreamSequence()
        {
            this._systemCommand(CommandCode.Halt, false);
            MemoryStream stream = new MemoryStream();
            for (int scan = 0; scan < DeviceCore.MAX_STREAM_EVENTS; scan++)
                stream.WriteByte(0);
            uint key = CreateKey(OSAccessCode.Device_Control, 1u);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        public virtual void ResetStreamSequence()
        {
            this._systemCommand(CommandCode.AbortQueue, true);
        }

        public virtual void AbortCurrentStream()
        {
            this._systemCommand(CommandCode.AbortStream, true);
        }

        public virtual void AbortAnalysis()
        {
            this._systemCommand(CommandCode.AbortAnalysis, true);
        }

        public virtual void HaltAnalysis()
        {
            this._systemCommand(CommandCode.Halt, true);
        }

        public virtual void UnhaltAnalysis()
        {
            this._systemCommand(CommandCode.Halt, false);
        }

        public virtual void ClearLatches()
        {
            this._systemCommand(CommandCode.ClearLatches, true);
        }

        /// <summary>
        /// Writes a single 1 or 0 byte. The command value is the offset because AbortAnalysis is 0,
        /// and 0x01000000 is ORed in after the key is built; ClearLatches set to true writes byte 1
        /// at offset 0x01000003.
        /// </summary>
        private void _systemCommand(CommandCode code, bool state)
        {
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)(state ? 1 : 0));
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)(CommandCode.AbortAnalysis + (byte)code)) | 0x01000000u;
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// The timeout is sent as one byte: turning the mode off sends 0, and on clamps it to 255,
        /// so 300 becomes 255. Turning on with a timeout of 0 also sends 0.
        /// </summary>
        public void SetDiagnosticsMode(bool state, uint tmout)
        {
            if (!state) tmout = 0;
            else if (tmout > 0xff) tmout = 0xff;
                MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)tmout);

            uint key = CreateKey(OSAccessCode.HW_On_Board_UID, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }
        #endregion

        #region Controls for Analog Outputs

        /// <summary>
        /// The channel number is the offset inside the analog output area, and the value goes out
        /// as a 4-byte float.
        /// </summary>
        public void SetAnalogOutput(uint channel, float value)
        {
            MemoryStream stream = new MemoryStream();
            Serialization.Write(value, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_AO, channel);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// Writes the float value at the channel's offset in the frequency output area.
        /// </summary>
        public void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period)
        {
            MemoryStream stream = new MemoryStream();
            Serialization.Write(value, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_FO, channel);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        #endregion

        #region Device Control - LCD

        /// <summary>
        /// LED bits are placed in bits 24 to 31 of the output word, so states 0x05 with LEDs 0x3
        /// send 0x03000005. A second write sends a zero word, the byte 14 and the low byte of LEDs
        /// to the remote LCD control area.
        /// </summary>
        public void SetDiscreteOutputs(uint allStates, uint LEDs)
        {
            MemoryStream stream = new MemoryStream();
            
            allStates |= (LEDs << 24);
            
            Serialization.Write(allStates, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_DO, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);

            MemoryStream rcon = new MemoryStream();
            Serialization.Write((uint)0,rcon);
            Serialization.Write((byte)14, rcon);
            Serialization.Write((byte)LEDs, rcon); 
            uint key2 = CreateKey(OSAccessCode.OS_LCDRemoteControl, 0);
            XPlatformInterconnect.Write(iLink, null, key2, rcon, null);
        }

        /// <summary>
        /// The skip count is cut to 16 bits, so 70000 is sent as 4464 and -1 as 65535, and written
        /// at offset 4 of the motor area.
        /// </summary>
        public void SetMotorSpeed(int skipCount)
        {
            ushort count = (ushort)skipCount;

            MemoryStream comm32 = new MemoryStream();
            Serialization.Write(count, comm32);
            uint key = CreateKey(OSAccessCode.OS_Motor, 0x04);
            XPlatformInterconnect.Write(iLink, null, key, comm32, null);
        }

        public void OverrideDiscreteOutput(uint doID, edbDOControlMode mode)
        {
        }
        #endregion

        #region Secured setup api

        /// <summary>
        /// True only when the display section exists and its security code equals 165.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay gd = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
                return gd != null ? gd.SecurityCode == 165 : false;
            }
        }

        /// <summary>
        /// Sets the display's security code to 165 when enabled and 255 when disabled; returns
        /// false without change when the display section is missing.
        /// </summary>
        public bool SetSecurity(bool state)
        {
            IGraphicDisplay gd = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
            if (gd != null)
            {
                gd.SecurityCode = state ? (byte)165 : (byte)255;
                return true;
            }
            return false;
        }
        #endregion

        #region key, bit attribute and variable type semantics

        /// <summary>
        /// Keeps the low 25 bits of the key, the inverse of the offset part of CreateKey.
        /// </summary>
        public static uint GetOffsetFromKey(uint key)
        {
            return key & DTIntrinsic.mask25bits;
        }

        /// <summary>
        /// The top 7 bits above the offset hold the access code.
        /// </summary>
        public static OSAccessCode GetAccessCode(uint key)
        {
            return (OSAccessCode)(key >> 25);
        }

        /// <summary>
        /// The data type sits in bits 11 to 15 of the attribute, so attribute 0x2800 gives type 5.
        /// </summary>
        public static edbDataTypeCode GetCast(ushort attribute)
        {
            return (edbDataTypeCode)((attribute >> 11) & 0x1f);
        }

        /// <summary>
        /// The offset is masked to 25 bits before the code is shifted above it, so a too-large
        /// offset cannot spill into the code bits. Code 3 with offset 0x10 gives 0x06000010.
        /// </summary>
        public static uint CreateKey(OSAccessCode code, uint offset)
        {
            offset &= DTIntrinsic.mask25bits;
            offset |= (uint)code << 25;
            return offset;
        }

        /// <summary>
        /// Same layout for a numeric code; code bits above the seventh are shifted out of the
        /// 32-bit result.
        /// </summary>
        public uint CreateKey(uint code, uint offset)
        {
            offset &= DTIntrinsic.mask25bits;
            offset |= code << 25;
            return offset;
        }

        /// <summary>
        /// Converts the archive to its archive ID and builds the record key through
        /// _archiveKeyCreateKey.
        /// </summary>
        public uint CreateKey(IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex)
        {
            return _archiveKeyCreateKey(_getArchiveID(iArchive), (int)recordOffset);
        }

        public uint CreateIndexKey(IUserArchive iArchive)
        {
            return _archiveKeyIndex(_getArchiveID(iArchive));
        }

        /// <summary>
        /// The alarm archive, with a negative Ordinal, has 12-byte records; other archives have two
        /// 4-byte header fields plus 4 bytes per column, so 3 columns give 20 bytes.
        /// </summary>
        public int GetArchiveRecordSize(IUserArchive iArchive)
        {
            return iArchive.Ordinal < 0 ? (2 + 1) * 4 : (2 + iArchive.Array.Count) * 4;
        }

        /// <summary>
        /// Types at 0x20 or above do not fit the 5-bit type field and give 0xffff; others land in
        /// bits 11 to 15, so type 5 becomes 0x2800.
        /// </summary>
        public static ushort CreateAttribute(edbDataTypeCode dt)
        {
            return ((int)dt) >= 0x20 ? (ushort)0xffff : (ushort)(((byte)dt) << 11);
        }

        /// <summary>
        /// Only the bit position within a byte counts, so position 10 gives Bit2.
        /// </summary>
        public static ushort CreateBitAttribute(uint bitposition)
        {
            switch (bitposition & 0x07)
            {
                case 0x00: return CreateAttribute(edbDataTypeCode.Bit0);
                case 0x01: return CreateAttribute(edbDataTypeCode.Bit1);
                case 0x02: return CreateAttribute(edbDataTypeCode.Bit2);
                case 0x03: return CreateAttribute(edbDataTypeCode.Bit3);
                case 0x04: return CreateAttribute(edbDataTypeCode.Bit4);
                case 0x05: return CreateAttribute(edbDataTypeCode.Bit5);
                case 0x06: return CreateAttribute(edbDataTypeCode.Bit6);
                case 0x07: return CreateAttribute(edbDataTypeCode.Bit7);
                default: break;
            }
            return CreateAttribute(edbDataTypeCode.Bit0);
        }

        /// <summary>
        /// Drops the type bits and keeps the low 11 bits, where archive attributes store the field
        /// index shifted left by 2.
        /// </summary>
        public static ushort IsolateNonDTAttributeInfo(ushort attr)
        {
            return (ushort)(attr & 0x07ff);
        }

        /// <summary>
        /// Enums map to Byte and char arrays to String; other arrays are Invalid. A bool's type
        /// depends on its position i modulo 8, so i = 9 gives Bit1, while a negative i falls
        /// through to Invalid. Char maps to SByte.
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
                        default: break;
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
                default: break;
            }
            return edbDataTypeCode.Invalid;
        }

        /// <summary>
        /// Byte size of each type on the device; bit types and strings report 0, Accum takes 12
        /// bytes, and any type not listed reports 0.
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

                case edbDataTypeCode.Byte: return sizeof(Byte);
                case edbDataTypeCode.SByte: return sizeof(SByte);
                case edbDataTypeCode.UInt16: return sizeof(UInt16);
                case edbDataTypeCode.Int16: return sizeof(Int16);
                case edbDataTypeCode.UInt32: return sizeof(UInt32);
                case edbDataTypeCode.Int32: return sizeof(Int32);
                case edbDataTypeCode.Float: return sizeof(float);
                case edbDataTypeCode.Double: return sizeof(double);
                case edbDataTypeCode.Timestamp: return sizeof(UInt32);
                case edbDataTypeCode.Time: return sizeof(UInt32);
                case edbDataTypeCode.Date: return sizeof(UInt32);
                case edbDataTypeCode.DateUS: return sizeof(UInt32);
                case edbDataTypeCode.Accum: return 12;
                case edbDataTypeCode.UInt64: return sizeof(UInt64);
                case edbDataTypeCode.Average: return sizeof(Int32);
                case edbDataTypeCode.String: return 0;
                case edbDataTypeCode.Int64: return sizeof(Int64);
                case edbDataTypeCode.AnalysisTicks: return sizeof(UInt16);
                default: break;
            }
            return 0;
        }

        #region - archive helpers: key helper, variable attribute helper

        /// <summary>
        /// Archive ID of the display data entry in _archiveKeyCreateKey.
        /// </summary>
        const int _DisplayTableOffset = 12;
        /// <summary>
        /// User archive IDs begin here; user archive n has ID 14 + n.
        /// </summary>
        const int _UserArchiveOffset = 14;

        /// <summary>
        /// Places the archive ID in bits 8 and up of the index function's offset and clears the low
        /// 4 bits, so ID 15 gives offset 0xF00.
        /// </summary>
        protected static uint _archiveKeyIndex(int archiveID)
        {
            uint key = CreateKey(OSAccessCode.Device_ArchiveIndex_Func, 0x00);
            key |= ((uint)archiveID << 8);
            key &= 0xfffffff0;
            return key;
        }

        /// <summary>
        /// The alarm archive, marked by a negative Ordinal, is ID 0; user archives follow the
        /// offset, so Ordinal 2 is ID 16.
        /// </summary>
        protected static int _getArchiveID(IUserArchive iArchive)
        {
            return iArchive.Ordinal < 0 ? 0 : _UserArchiveOffset + iArchive.Ordinal;
        }

        /// <summary>
        /// Maps an archive ID to its area: 0 alarms, 1 analysis, 8 to 11 calibration change logs
        /// with the table number in bits 20 and up, and 14 to 33 user archives with their ordinal
        /// in bits 20 and up. ID 16, record 5 gives a user archive offset of 0x200005. The display
        /// ID and any other ID leave the key at 0.
        /// </summary>
        protected static uint _archiveKeyCreateKey(int archiveID, int recordIndex)
        {
            uint key = 0;
            if (archiveID == 0) key = CreateKey(OSAccessCode.Device_Alarm_Archive, (uint)recordIndex);
            else if (archiveID == 1) key = CreateKey(OSAccessCode.Device_Analysis_Archive, (uint)recordIndex);
            else if (archiveID >= 8 && archiveID <= 11)
            {
                key = CreateKey(OSAccessCode.Device_CalTable_ChangeLog, (uint)recordIndex);
                uint id = (uint)(archiveID - 8);
                key |= (id << 20);
            }
            else if (archiveID == _DisplayTableOffset) { /* Display Data Immediate */ }
            else if (archiveID >= _UserArchiveOffset && archiveID <= 33)
            {
                key = CreateKey(OSAccessCode.Device_User_Archives, (uint)recordIndex);
                uint id = (uint)(archiveID - _UserArchiveOffset);
                key |= (id << 20);
            }
            return key;
        }

        /// <summary>
        /// Returns null for a missing archive, a negative index, or a record at or beyond
        /// MaxRecordCount. Fields 0 and 1 are header fields using the given type; field 2 onward
        /// maps to column fieldIndex - 2 and is stored as Float. The field index goes into
        /// attribute bits 2 and up, so field 3 adds 12 to the Float attribute.
        /// </summary>
        protected static IVariableAttribute _archiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
        {
            if (aObj != null && recordIndex >= 0 && fieldIndex >= 0)
            {
                if (recordIndex < aObj.MaxRecordCount)
                {
                    int columnIndex = fieldIndex - 2;
                    int getObjID = columnIndex >= 0 && columnIndex < aObj.Array.Count  ? aObj.Array[columnIndex].ObjectID : -1;

                    OSAccessCode code  = (OSAccessCode)(aObj.Ordinal + 72);
                    ushort attr = 0;
                    if (fieldIndex <= 1) attr = CreateAttribute(dt);
                    else attr = CreateAttribute(edbDataTypeCode.Float);
                    attr |= (ushort)(fieldIndex << 2);

                    return new DTVariableAttribute(iSec, 0, -1, code, (uint)recordIndex, attr, true, getObjID);
                }
            }
            return null;
        }

        /// <summary>
        /// Reverses the archive key encoding into record, field and type and returns display text,
        /// or null for an unknown area or field. Alarm fields 0 to 3 map to texts 300, 301, 305 and
        /// 302, prefixed with text 299 when a path is asked for.
        /// </summary>
        protected static string _archiveKeyResolve(IDeviceApplication iApp, IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
        {
            OSAccessCode code = (OSAccessCode)key.AreaCode;
            recordIndex = (int)DeviceCore.GetOffsetFromKey(key.Locator);
            fieldIndex = (int)DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
            fieldIndex = fieldIndex >> 2;
            dt = DeviceCore.GetCast(key.Attribute);

            switch (code)
            {
                case OSAccessCode.Device_Alarm_Archive:
                    switch (fieldIndex)
                    {
                        case 0: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(300, iApp)) : Language.Name(300, iApp);
                        case 1: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(301, iApp)) : Language.Name(301, iApp);
                        case 2: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(305, iApp)) : Language.Name(305, iApp);
                        case 3: return getPath ? string.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(302, iApp)) : Language.Name(302, iApp);
                        default: break;
                    }
                    break;
                case OSAccessCode.Device_User_Archives:
                    // The user archive number is read from bits 20 and up of the area offset,
                    // matching the id << 20 placement in _archiveKeyCreateKey.
                    int archiveIndex = (int)(key.AreaOffset >> 20);
                    IUserArchives archives = iApp[SectionCode.Setup_Archives_User] as IUserArchives;
                    IUserArchive o = archives.Array[archiveIndex];
                    if (o != null)
                    {
                        // Bit 23 of the locator is cleared before the 25-bit offset is taken.
                        recordIndex = (int)DeviceCore.GetOffsetFromKey(key.Locator & 0xff7fffff);
                        fieldIndex = (int)DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
                        fieldIndex = fieldIndex >> 2;
                        dt = DeviceCore.GetCast(key.Attribute);

                        // Record numbers are shown 1-based, so offset 5 displays as #6.
                        recordIndex += 1;// is absolute value of reader record count

                        // Field 0 is the time column, labeled by its type: Time 63, Date 64,
                        // DateUS 65, any other type 62. Field 1 uses text 70.
                        if (fieldIndex < 1)
                        {
                            int tix;
                            switch (dt)
                            {
                                default: tix = 62; break;
                                case edbDataTypeCode.Time: tix = 63; break;
                                case edbDataTypeCode.Date: tix = 64; break;
                                case edbDataTypeCode.DateUS: tix = 65; break;
                            }
                            return string.Format("{0}#{1} {2}", o.Name, recordIndex, Language.Name(tix, iApp));
                        }
                        else if (fieldIndex < 2)
                            return string.Format("{0}#{1} {2}", o.Name, recordIndex, Language.Name(70, iApp));
                        // Fields from 2 on name the archive column fieldIndex - 2; a column index
                        // outside the array is reported through PostException and the method then
                        // returns null.
                        try
                        {
                            return string.Format("{0}::{1}#{2}", o.Name, o.Array[fieldIndex - 2].ObjectName, recordIndex);
                        }
                        catch (Exception e)
                        {
                            XPlatformInterconnect.PostException(e, true);
                        }
                    }
                    break;
                default: break;
            }
            return null;
        }
        #endregion
        #endregion
    }
}
