/*
 * Acts as the device-specific core for class C instruments, and every exchange with the instrument
 * goes through XPlatformInterconnect reads and writes addressed by 32-bit keys. A key holds an
 * access code in its top 7 bits and an offset in its low 25 bits, and a few offset bits act as
 * flags. Most public members read the configuration sections held in _lookupBySection,
 * _lookupByNativeCode or iApp to build stream, pivot, property and event text. Others send short
 * control packets for streams, the analysis, outputs, the clock and security. Live charting links
 * StartRecordingData, the sample and core-data callbacks, and the chained archive reads through
 * shared fields such as chartRecorder, pollIndex, tsFromCoreData and the hasPolled flags. The
 * nested types decode alarm archive records and collect per-stream analysis statistics.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.Formatting;

namespace Mibedor.Devices.Hardware.ClassC
{
    partial class DeviceCore : UICoreDevice
    {
        /// <summary>
        /// Each member's numeric value (AbortAnalysis 0 up to LongTape 7) is the Device_Control
        /// offset that _systemCommand writes to, so reordering or inserting members changes which
        /// command the instrument receives.
        /// </summary>
        private enum CommandCode : byte
        {
            AbortAnalysis,
            AbortStream,
            AbortQueue,
            ClearLatches,
            Bypass,
            Halt,
            Unused1,
            LongTape,
        }

        /// <summary>
        /// Flag bits combined into the single mode byte that SetStreamRun writes. Continuous (128)
        /// is ORed onto the selection value, so GUISelect with Continuous gives 130.
        /// </summary>
        private enum StreamCode : byte
        {
            ManualSelect = 1,
            GUISelect = 2,
            PopFromQueue = 4,
            Continuous = 128,
        }

        /// <summary>
        /// Internal limits exposed to the rest of the assembly; AlarmArchive uses its own MaxRecs
        /// of the same value for record counts.
        /// </summary>
        internal const int MAX_STREAM_EVENTS = 8;
        internal const int MAX_ALARM_LOGS = 1024;
        private const uint calArchiveSz = 262144;
        private const uint ArchiveSz = 3670016;
        /// <summary>
        /// Created on first use by ConfigRead and ConfigWrite and then reused for every later call.
        /// </summary>
        private ConfigReader _configReader;
        private ConfigWriter _configWriter;
        /// <summary>
        /// Sample offset for the next chart poll. onRxSampleData adds one for every parsed sample,
        /// so the next poll continues where the last batch ended, and the value wraps at 65536 as a
        /// ushort.
        /// </summary>
        private ushort pollIndex = 0;
        /// <summary>
        /// Key of the most recent sample poll; onRxSampleData drops any response whose key differs,
        /// so replies to older polls are ignored.
        /// </summary>
        private uint pollKey;
        /// <summary>
        /// Non-null only while chart recording is active; every chart callback checks it first and
        /// returns without effect after CancelRecordingDataPoll clears it.
        /// </summary>
        private ChartRecorder chartRecorder = null;
        /// <summary>
        /// Each of these flags is set when its table read is issued and cleared in the matching
        /// response handler, so at most one read of each table is in flight, and a failed read is
        /// retried on the next sample query because the cycle flag stays unset.
        /// </summary>
        private bool hasPolledForCalTable = false;
        private bool hasPolledForEventTable = false;
        private bool hasPolledForResults = false;
        /// <summary>
        /// Timestamp and Dis of the latest core-data snapshot, copied into every parsed sample.
        /// Samples are not parsed while tsFromCoreData is still 0, so charting waits for the first
        /// snapshot.
        /// </summary>
        private uint tsFromCoreData = 0;
        private ushort disFromCoreData = 0;
        /// <summary>
        /// Chooses the 4-byte (V1) or 6-byte (V2) sample layout; set in StartRecordingData from the
        /// device context and discovery version.
        /// </summary>
        private bool isV1Sampler = false;
        /// <summary>
        /// Reused for every sample: the Parse methods overwrite all of its fields through ref
        /// before the record is handed to the chart.
        /// </summary>
        private ADCRecord adcRecord;
        /// <summary>
        /// Callback and collection for RetrieveCalibrationResults; they hold the state of the
        /// record-by-record read chain between responses.
        /// </summary>
        private CommOnRecieveAnalysisReportInfo resCalCallback = null;
        private IAnalysisResults resCal = null;

        /// <summary>
        /// Add additional information to this object from another device in another thread.
        /// </summary>
        /// <param name="iApp">Device in another thread to copy from.</param>
        public new void Sync(IDeviceApplication iApp)
        {
            // Only pollIndex is copied from the other instance, so a copy carries on sample
            // polling from the same offset.
            if (iApp is DeviceCore)
            {
                pollIndex = (iApp as DeviceCore).pollIndex;
            }
        }

        /// <summary>
        /// Resolves the owning section by its SectionID in _lookupBySection and returns null when
        /// that slot is empty; the data type becomes the attribute word through GetAttributes.
        /// </summary>
        public new IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt)
        {
            IDeviceSection sec = _lookupBySection[(int)iSecOwner.SectionID];
            if (sec != null)
            {
                return new DTVariableAttribute(sec, -1, 0, -1, offset, GetAttributes(dt));
            }
            return null;
        }

        /// <summary>
        /// Same as the section overload, but the section is found by its native access code in
        /// _lookupByNativeCode.
        /// </summary>
        public new IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt)
        {
            IDeviceSection sec = _lookupByNativeCode[(int)nativeCode];
            if (sec != null)
            {
                return new DTVariableAttribute(sec, -1, 0, -1, offset, GetAttributes(dt));
            }
            return null;
        }

        public new IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj)
        {
            return new DTVariableAttribute(iSecOwner, -1, 0, -1, obj);
        }

        /// <summary>
        /// The section's NativeCode is used as the access code, so the key addresses the offset
        /// inside that section on the device.
        /// </summary>
        public uint CreateKey(IDeviceSection pISec, uint offset)
        {
            return CreateKey((OSAccessCode)pISec.NativeCode, offset);
        }

        /// <summary>
        /// Returns null for an index outside 0..Count-1 instead of throwing; GetPivotDesc follows
        /// the same rule.
        /// </summary>
        public string GetPivotName(int index)
        {
            IPivotTable pivot = _lookupBySection[(int)SectionCode.Setup_Pivot_Table] as IPivotTable;
            return ((index < 0) || (index >= pivot.Properties.Count)) ? null : pivot.Properties[index].Name;
        }

        public string GetPivotDesc(int index)
        {
            IPivotTable pivot = _lookupBySection[(int)SectionCode.Setup_Pivot_Table] as IPivotTable;
            return ((index < 0) || (index >= pivot.Properties.Count)) ? null : pivot.Properties[index].Description;
        }

        public int PivotCount
        {
            get { return ((IPivotTable)_lookupBySection[(int)SectionCode.Setup_Pivot_Table]).Properties.Count; }
        }

        /// <summary>
        /// Out-of-range columns give the localized text 244 instead of null, unlike GetPivotName.
        /// </summary>
        public string GetPhysicalConstName(int columnIndex)
        {
            IPhysicalProperties prop = _lookupBySection[(int)SectionCode.Setup_Properties] as IPhysicalProperties;
            return ((columnIndex < 0) || (columnIndex >= prop.Properties.Count)) ? Language.Name(244, iApp) : prop.Properties[columnIndex].Name;
        }

        /// <summary>
        /// Returns 0f when either the column or the component index is out of range, so callers
        /// cannot tell a missing constant from a real zero.
        /// </summary>
        public float GetPhysicalConstFactor(int columnIndex, int componentIndex)
        {
            IPhysicalProperties prop = _lookupBySection[(int)SectionCode.Setup_Properties] as IPhysicalProperties;
            if ((columnIndex >= 0) && (columnIndex < prop.Properties.Count))
            {
                IPhysicalProperty item = prop.Properties[columnIndex];
                return ((componentIndex < 0) || (componentIndex >= item.Constants.Length)) ? 0f : item.Constants[componentIndex];
            }
            return 0f;
        }

        public int PhysicalConstCount
        {
            get { return ((IPhysicalProperties)_lookupBySection[(int)SectionCode.Setup_Properties]).Properties.Count; }
        }

        /// <summary>
        /// Indexes the stream setup array directly with no range check; GetStreamType treats a null
        /// entry as a Process stream.
        /// </summary>
        public IProductStream GetStream(int index)
        {
            return (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[index];
        }

        public edbProductStreamType GetStreamType(int index)
        {
            IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[index];
            return (prodStream == null) ? edbProductStreamType.Process : prodStream.StrType;
        }

        /// <summary>
        /// Builds the caption for a queued stream from its event slot. Slots below WaitFor.Length
        /// name the event's class, and the next two slots both show Manual. Any higher slot shows
        /// the bare stream name, and an empty setup entry gives an empty string.
        /// </summary>
        public string GetStreamTextInQueue(TDeviceArray<IStreamQueueItem> streamQueue, int qIndex)
        {
            byte streamId = streamQueue[qIndex].StreamID;
            byte evt = streamQueue[qIndex].Event;
            IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[streamId];
            if (prodStream != null)
            {
                // For example, with WaitFor.Length 3, evt 0..2 show event classes, 3 and 4 show
                // "[Ev:Manual]", and 5 or more show only the name.
                if (evt < prodStream.WaitFor.Length)
                {
                    return String.Format("{0} [Ev:{1}]", prodStream.Name, GetEventType(prodStream.WaitFor[evt].EventIndex));
                }
                else if (evt == prodStream.WaitFor.Length)
                {
                    return String.Format("{0} [Ev:Manual]", prodStream.Name);
                }
                else if (evt == prodStream.WaitFor.Length + 1)
                {
                    return String.Format("{0} [Ev:Manual]", prodStream.Name);
                }
                else return prodStream.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// The caption shows the purge time remaining when the current stream is purging, and run
        /// progress otherwise, for example "Name [Ev:X] (2 of 3)".
        /// </summary>
        public string GetStreamTextOnAnalysis(ICoreResults data)
        {
            IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[data.CurrentStream];
            if (prodStream != null)
            {
                string cap = String.Format("{0} [Ev:{1}]", prodStream.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
                if (data.GetStreamState(data.CurrentStream) == edbProductStreamState.Purging)
                {
                    return String.Format("{0} (-{1})", cap, data.PurgeTimeRemaining);
                }
                else
                {
                    return String.Format("{0} ({1} of {2})", cap, data.CurrentStreamRunCount, data.CurrentStreamRunTotal);
                }
            }
            else return string.Empty;
        }

        /// <summary>
        /// Same caption as the ICoreResults overload but from explicit values and always with run
        /// progress, never the purge time.
        /// </summary>
        public string GetStreamTextOnAnalysis(byte streamIndex, byte eventType, byte runIndex, byte totalRuns)
        {
            IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[streamIndex];
            if (prodStream != null)
            {
                string cap = String.Format("{0} [Ev:{1}]", prodStream.Name, DeviceEvents.ToClass(eventType));
                return String.Format("{0} ({1} of {2})", cap, runIndex, totalRuns);
            }
            else return string.Empty;
        }

        /// <summary>
        /// A null result or an empty stream slot both give an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(IAnalysisResult iRes)
        {
            if (iRes != null)
            {
                IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[iRes.StreamID];
                if (prodStream != null)
                {
                    string cap = String.Format("{0} [Ev:{1}]", prodStream.Name, DeviceEvents.ToClass(iRes.RunEvent));
                    return String.Format("{0} ({1} of {2})", cap, iRes.RunIndex, iRes.TotalRuns);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the head of the stream queue is tested. When that stream is purging, the
        /// queued-item text is used; otherwise the caption comes from the current stream with no
        /// run counts.
        /// </summary>
        public string GetStreamTextOnPurge(ICoreResults data)
        {
            if (data.GetStreamState(data.StreamQueue[0].StreamID) == edbProductStreamState.Purging)
            {
                return GetStreamTextInQueue(data.StreamQueue, 0);
            }
            else
            {
                IProductStream prodStream = (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array[data.CurrentStream];
                if (prodStream != null)
                {
                    return String.Format("{0} [Ev:{1}]", prodStream.Name, DeviceEvents.ToClass(data.CurrentStreamEventType));
                }
                else return string.Empty;
            }
        }

        /// <summary>
        /// Returns null when the analysis event section is missing; tableID is not range-checked.
        /// </summary>
        public ITimedEventTable GetTimedEvents(byte tableID)
        {
            ITimedEventTables tables = this[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            return (tables == null) ? null : tables.Tables[tableID];
        }

        /// <summary>
        /// Selects the physical property columns that apply to a calibration table. AllTables
        /// columns are always kept, Table1 columns only for table 0, and Table2 columns for any
        /// table above 0, so for table 1 the result holds AllTables and Table2 columns in property
        /// order.
        /// </summary>
        public int[] GetPhysicalConstColumns(int calibrationTableID)
        {
            IPhysicalProperties props = _lookupBySection[(int)SectionCode.Setup_Properties] as IPhysicalProperties;
            List<int> ls = new List<int>();
            for (int i = 0; i < props.Properties.Count; i++)
            {
                switch (props.Properties[i].PivotTable)
                {
                    case edbPivotCalTableType.AllTables: ls.Add(i); break;
                    case edbPivotCalTableType.Table1: if (calibrationTableID == 0) ls.Add(i); break;
                    case edbPivotCalTableType.Table2: if (calibrationTableID > 0) ls.Add(i); break;
                }
            }
            return ls.ToArray();
        }

        /// <summary>
        /// Reads from the archived calibration tables, not the setup ones; returns null when that
        /// section is absent.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo(byte tableID)
        {
            IMoleComponentCalTables cal = this[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            return (cal == null) ? null : cal.Tables[tableID];
        }

        public int StreamCount
        {
            get { return (_lookupByNativeCode[(int)OSAccessCode.Device_Stream_Setup] as IProductStreams).Array.Count; }
        }

        /// <summary>
        /// Indexes below the monitored-event count map to that event's class. Indexes 8 and 9 are
        /// reported as Manual only when they are not already covered by the array, and everything
        /// else is Invalid.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType(byte index)
        {
            IMonitoredEvents mons = _lookupBySection[(int)SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            if (index < mons.Array.Count)
                return mons.Array[index].Event;
            else if (index == 8 || index == 9)
                return DeviceEvents.edbClassification.Manual;
            return DeviceEvents.edbClassification.Invalid;
        }

        public bool SupportsFactoryCal { get { return true; } }

        public bool SupportsCustomerInfo { get { return true; } }

        public uint ArchiveSize { get { return ArchiveSz; } }

        public DeviceClass DevClass { get { return DeviceClass.ClassC; } }

        public string OperatingSystemUID { get { return "DA564553-CAC9-4579-BCC4-5F39C1041A82"; } }

        /// <summary>
        /// The field type is mapped through GetCast with bit position 0, so a bool field always
        /// gets Bit0.
        /// </summary>
        public virtual ushort GetAttributes(FieldInfo fi)
        {
            return GetAttributes(GetCast(fi.FieldType, 0));
        }

        public virtual ushort GetAttributes(edbDataTypeCode dt)
        {
            return CreateAttribute(dt);
        }

        public edbDataTypeCode GetDataType(ushort attr)
        {
            return GetCast(attr);
        }

        /// <summary>
        /// Parses the text into custInfo, serializes it to a new stream and writes it to offset 0
        /// of the customer info area; the callback receives the write outcome.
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
        /// The calibration date bytes are built from the local clock at the moment of the call.
        /// </summary>
        public void WriteFactoryCalCode(CommOnReceiveData callback)
        {
            byte[] bytes = Customer.CreateCalibrationDateInfo(DateTime.Now);
            MemoryStream stream = new MemoryStream(bytes);
            uint key = CreateKey(OSAccessCode.HW_On_Board_CalCode, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, callback);
        }

        /// <summary>
        /// Passing null stops recording through CancelRecordingDataPoll. Otherwise all poll flags
        /// and the core timestamp are reset, so no sample is parsed until the next core-data
        /// snapshot arrives. After that the sample reader and core-data listener are registered.
        /// </summary>
        public void StartRecordingData(ChartRecorder chart)
        {
            chartRecorder = chart;
            hasPolledForCalTable = hasPolledForEventTable = false;
            hasPolledForResults = false;
            tsFromCoreData = 0;
            if (chartRecorder != null)
            {
                XPlatformInterconnect.RegisterSampleReader(new CommOnSampleQuery(onChartSampleQuery), null);
                AddCoreDataListener(new OnReceiveSharedData(onCoreDataReceived), null);
                // The V1 layout is used only for gas chromatograph contexts whose discovery major
                // version is below 8.
                isV1Sampler = (iApp.Context == DeviceContext.GasChromatograph) && (iApp.DiscoveryInfo.Major < 8);
            }
            else
                CancelRecordingDataPoll();
        }

        /// <summary>
        /// Clears the recorder first so any reply still arriving is ignored by the chart handlers,
        /// then unregisters the sample reader, aborts outstanding polls and removes the core-data
        /// listener.
        /// </summary>
        public void CancelRecordingDataPoll()
        {
            chartRecorder = null;
            hasPolledForCalTable = hasPolledForEventTable = false;
            XPlatformInterconnect.RegisterSampleReader(null, null);
            XPlatformInterconnect.AbortAllPolls(new CommOnReceiveData(onChartRxLastAna));
            RemoveCoreDataListener(new OnReceiveSharedData(onCoreDataReceived));
        }

        /// <summary>
        /// Runs on each sample-reader tick. It requests the next sample batch at pollIndex, then,
        /// once core data has initialized the live cycle, requests that cycle's calibration and
        /// event tables if they have not yet arrived. With no recorder it unregisters itself.
        /// </summary>
        private void onChartSampleQuery(object asyncObj)
        {
            if (chartRecorder != null)
            {
                try
                {
                    // pollKey is stored before the read so onRxSampleData can match the response
                    // to this exact poll.
                    pollKey = CreateKey(OSAccessCode.OS_Sample_Data, (uint)pollIndex);
                    XPlatformInterconnect.ReadSamples(iLink, string.Empty, pollKey, (ushort)240, new CommOnSamplesReceived(onRxSampleData));
                }
                catch (Exception exc)
                {
                    // A failed sample request is only posted; the table requests below still run
                    // on this tick.
                    XPlatformInterconnect.PostException(exc, true);
                }

                ChartRecorder.AnalysisCycle cycle = chartRecorder.LiveCycles[0];
                if (cycle.FlagInitialized)
                {
                    // Both tables are chosen by the calibration table ID from the cycle's
                    // initialized results.
                    int tableID = cycle.Report.Results.CalibrationTableID;
                    if ((!hasPolledForCalTable) && (!cycle.FlagCalibrationTable))
                    {
                        hasPolledForCalTable = true;
                        IMoleComponentCalTables calTables = iApp[SectionCode.Setup_Calibration_Tables] as IMoleComponentCalTables;
                        IMoleComponentCalTable calTable = calTables.Tables[tableID];
                        // BitSize is in bits, so >> 3 gives bytes; a 256-bit table is 32 bytes,
                        // and table ID 2 then starts at offset 64 in the calibration archive.
                        ushort tableSize = (ushort)(calTable.BitSize >> 3);
                        uint tableOffset = (uint)(tableSize * tableID);
                        uint tableKey = CreateKey(OSAccessCode.Device_Calibration_Archive, tableOffset);
                        XPlatformInterconnect.Read(iLink, "Cal. Table", tableKey, tableSize, new CommOnReceiveData(onChartRxCalTable), cycle);
                    }
                    if ((!hasPolledForEventTable) && (!cycle.FlagEventTable))
                    {
                        hasPolledForEventTable = true;
                        ITimedEventTables evtTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                        ITimedEventTable evtTable = evtTables.Tables[tableID];
                        ushort tableSize = (ushort)(evtTable.BitSize >> 3);
                        // Unlike the calibration table, the event table's archive offset comes
                        // from its own ByteOffset rather than from size times ID.
                        uint tableOffset = evtTable.ByteOffset;
                        uint tableKey = CreateKey(OSAccessCode.Device_AnalysisEvent_Setup, tableOffset);
                        XPlatformInterconnect.Read(iLink, "Evt. Table", tableKey, tableSize, new CommOnReceiveData(onChartRxEventTable), cycle);
                    }
                }
            }
            else
                XPlatformInterconnect.RegisterSampleReader(null, null);
        }

        /// <summary>
        /// Parses a sample batch into chart records. Each sample uses the latest core-data
        /// timestamp and Dis and the low byte of pollIndex as its index. End-of-analysis markers
        /// trigger a read of the last analysis and start a new live cycle.
        /// </summary>
        private void onRxSampleData(CommResponseCode code, Stream stream, uint usedKey, object asyncObj)
        {
            // A V1 sample is one 32-bit word; V2 adds a 16-bit value, giving 6 bytes.
            long sampleSz = isV1Sampler ? 4 : 6;

            if ((code == CommResponseCode.Success) && (chartRecorder != null) && (usedKey == pollKey))
            {
                if ((chartRecorder != null) && (tsFromCoreData != 0))
                {
                    // Parsing starts at the beginning of the stream whatever its position on
                    // arrival.
                    stream.Seek(0, SeekOrigin.Begin);
                    long remainder = stream.Length - stream.Position;
                    ChartRecorder.AnalysisCycle cycle = chartRecorder.LiveCycles[0];
                    bool isCycleReady = false;
                    // Only whole samples are parsed; a trailing partial sample, such as 2 spare
                    // bytes in a V1 batch, is left unread.
                    while (remainder >= sampleSz)
                    {
                        if (isV1Sampler)
                            ADCRecord.ParseV1(ref adcRecord, stream, tsFromCoreData, (byte)(pollIndex & 0xFF), disFromCoreData);
                        else
                            ADCRecord.ParseV2(ref adcRecord, stream, tsFromCoreData, (byte)(pollIndex & 0xFF), disFromCoreData);
                        // Flag 2 comes from a sample whose low two bits are 2. It starts the chain
                        // that reads the archive index, and then the analysis results into the
                        // live cycle.
                        if (((adcRecord.Flags & 2) != 0) && (!hasPolledForResults))
                        {
                            // Offset 1 << 24 sets the flag bit inside the 25-bit offset field, the
                            // same bit CreateIndexKey sets; the 4-byte reply is the record index
                            // consumed by onChartRxLastAnaIndex.
                            uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, (((uint)1) << 24));
                            XPlatformInterconnect.Read(iLink, string.Empty, key, (ushort)4, new CommOnReceiveData(onChartRxLastAnaIndex), cycle);
                        }
                        // Flag 1 marks the end of a cycle. The current cycle is marked ended and a
                        // new live cycle is started, while `cycle` still refers to the one fetched
                        // before the loop.
                        if ((adcRecord.Flags & 1) != 0)
                        {
                            if (!hasPolledForResults)
                            {
                                uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, (((uint)1) << 24));
                                XPlatformInterconnect.Read(iLink, string.Empty, key, (ushort)4, new CommOnReceiveData(onChartRxLastAnaIndex), cycle);
                            }
                            cycle.FlagHasEnded = true;
                            chartRecorder.NewLiveCycle(0);
                            isCycleReady = true;
                        }
                        // The record is added after the cycle switch, so an end-marker sample is
                        // added after NewLiveCycle has run.
                        chartRecorder.AddBlackboxRecord(adcRecord);
                        remainder = stream.Length - stream.Position;
                        pollIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Handles each core-data snapshot. The first snapshot of a live cycle initializes its
        /// results and instance data, which lets onChartSampleQuery start its table reads. Every
        /// snapshot refreshes the timestamp and Dis stamped onto the following samples.
        /// </summary>
        private void onCoreDataReceived(IDeviceSection iSec, object asyncObj)
        {
            if (chartRecorder != null)
            {
                ICoreResults core = iSec as ICoreResults;
                ChartRecorder.AnalysisCycle cycle = chartRecorder.LiveCycles[0];
                if ((cycle != null) && (!cycle.FlagInitialized))
                {
                    cycle.Report.Results.Initialize(core);
                    cycle.SetLocalInstanceData(core);
                    cycle.FlagInitialized = true;
                }
                tsFromCoreData = core.Timestamp;
                disFromCoreData = (ushort)core.Dis;
            }
        }

        /// <summary>
        /// Handles the 4-byte index read. The value uint.MaxValue is treated as record 0, and the
        /// record's byte offset is index times the result size. For example, index 5 with 200-byte
        /// results reads offset 1000.
        /// </summary>
        private void onChartRxLastAnaIndex(CommResponseCode code, Stream stream, object asyncObj)
        {
            if ((code == CommResponseCode.Success) && (chartRecorder != null))
            {
                stream.Seek(0, SeekOrigin.Begin);
                uint index = Serialization.ReadUInt32(stream);
                if (index == uint.MaxValue) index = 0;
                ushort resultsSize = (ushort)((asyncObj as ChartRecorder.AnalysisCycle).Report.Results.BitSize >> 3);
                uint resultsOffset = index * resultsSize;
                uint resultsKey = CreateKey(OSAccessCode.Device_Analysis_Archive, resultsOffset);
                XPlatformInterconnect.Read(iLink, "Analysis Data", resultsKey, resultsSize, new CommOnReceiveData(onChartRxLastAna), asyncObj);
            }
        }

        /// <summary>
        /// Loads the analysis results into the cycle passed as asyncObj, then marks it ended with
        /// results present and refreshes its event list.
        /// </summary>
        private void onChartRxLastAna(CommResponseCode code, Stream stream, object asyncObj)
        {
            if ((code == CommResponseCode.Success) && (chartRecorder != null))
            {
                ChartRecorder.AnalysisCycle cycle = asyncObj as ChartRecorder.AnalysisCycle;
                stream.Seek(0, SeekOrigin.Begin);
                cycle.Report.Results.App.BeginUpdate();
                cycle.Report.Results.Read(stream);
                cycle.Report.Results.App.CancelUpdates();
                cycle.FlagHasEnded = true;
                cycle.FlagResults = true;
                cycle.Report.RefreshEventList();

            }
        }

        /// <summary>
        /// The flag is cleared on both success and failure, so a failed read lets the next sample
        /// query request the table again.
        /// </summary>
        private void onChartRxCalTable(CommResponseCode code, Stream stream, object asyncObj)
        {
            if ((code == CommResponseCode.Success) && (chartRecorder != null))
            {
                ChartRecorder.AnalysisCycle cycle = asyncObj as ChartRecorder.AnalysisCycle;
                stream.Seek(0, SeekOrigin.Begin);
                cycle.Report.CalibrationTable.App.BeginUpdate();
                cycle.Report.CalibrationTable.Read(stream);
                cycle.Report.CalibrationTable.App.CancelUpdates();
                cycle.FlagCalibrationTable = true;

            }
            hasPolledForCalTable = false;
        }

        /// <summary>
        /// Same pattern as the calibration table handler: on success the table is loaded and
        /// flagged, and the poll flag is always cleared so a failed read is retried.
        /// </summary>
        private void onChartRxEventTable(CommResponseCode code, Stream stream, object asyncObj)
        {
            if ((code == CommResponseCode.Success) && (chartRecorder != null))
            {
                ChartRecorder.AnalysisCycle cycle = asyncObj as ChartRecorder.AnalysisCycle;
                stream.Seek(0, SeekOrigin.Begin);
                cycle.Report.TimedEventTable.App.BeginAppUpdate();
                cycle.Report.TimedEventTable.Read(stream);
                cycle.Report.TimedEventTable.App.CancelUpdates();
                cycle.FlagEventTable = true;
                cycle.Report.RefreshEventList();

            }
            hasPolledForEventTable = false;
        }

        /// <summary>
        /// One chart sample. ADC32_1 and ADC16 are the only live channels; the other ADC values are
        /// always 0, and TraceCount is fixed at 2.
        /// </summary>
        public struct ADCRecord : ChartRecorder.IADCRecord
        {
            private uint timestamp;
            private byte adcIndex;
            private byte flags;
            private Int32 adc32_1;
            private ushort adc16;
            private ushort dis;

            public uint Timestamp { get { return timestamp; } }
            public byte ADCIndex { get { return adcIndex; } }
            public byte Flags { get { return flags; } }
            public Int32 ADC32_1 { get { return adc32_1; } }
            public Int32 ADC32_2 { get { return 0; } }
            public UInt16 ADC16 { get { return adc16; } }
            public UInt16 ADC14_1 { get { return 0; } }
            public UInt16 ADC14_2 { get { return 0; } }
            public UInt16 ADC14_3 { get { return 0; } }
            public UInt16 ADC14_4 { get { return 0; } }
            public UInt16 Dis { get { return dis; } }
            public uint Ordinal { get { return adcIndex; } }
            public uint TraceCount { get { return 2; } }
            /// <summary>
            /// Trace 0 is the 32-bit value and every other index returns the 16-bit value.
            /// </summary>
            public int this[int traceIndex] { get { return traceIndex == 0 ? adc32_1 : adc16; } }

            /// <summary>
            /// Decodes one 32-bit word. The low two bits are a type code: 1 sets flag 0x01, 2 sets
            /// flag 0x02, and 0 or 3 set no flag. The remaining 30 bits are the signed reading.
            /// </summary>
            public static void ParseV1(ref ADCRecord rec, Stream stream, uint timestamp, byte pAdcIndex, ushort dis)
            {
                uint word32 = Serialization.ReadUInt32(stream);
                byte dataType = (byte)(word32 & 0x03);
                // The word is reinterpreted as signed before shifting, so >> 2 keeps the sign. For
                // example, 0xFFFFFFF9 (-7) gives type 1 and reading -2.
                Int32 signedValue = (Int32)word32;
                rec.adc32_1 = signedValue >> 2;
                rec.adc16 = 0;

                rec.flags = 0;
                if (dataType == 1)
                    rec.flags |= 0x01;
                else if (dataType == 2)
                    rec.flags |= 0x02;

                rec.timestamp = timestamp;
                rec.adcIndex = pAdcIndex;
                rec.dis = dis;
            }

            /// <summary>
            /// Same decoding as ParseV1, followed by a second 16-bit reading, so each sample takes
            /// 6 bytes from the stream.
            /// </summary>
            public static void ParseV2(ref ADCRecord rec, Stream stream, uint timestamp, byte pAdcIndex, ushort dis)
            {
                uint word32 = Serialization.ReadUInt32(stream);
                byte dataType = (byte)(word32 & 0x03);
                Int32 signedValue = (Int32)word32;
                rec.adc32_1 = signedValue >> 2;
                rec.adc16 = Serialization.ReadUInt16(stream);

                rec.flags = 0;
                if (dataType == 1)
                    rec.flags |= 0x01;
                else if (dataType == 2)
                    rec.flags |= 0x02;

                rec.timestamp = timestamp;
                rec.adcIndex = pAdcIndex;
                rec.dis = dis;
            }
        }

        /// <summary>
        /// Builds a fresh alarm archive descriptor over the current alarm setup section on every
        /// call.
        /// </summary>
        public IUserArchive GetAlarmFormat()
        {
            return new AlarmArchive(this[SectionCode.Setup_Alarms]);
        }

        /// <summary>
        /// The reader is created once against iApp and reused, so later calls run on the same
        /// instance.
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
        /// The RTC payload is rewound to position 0 before writing; no completion callback is
        /// given.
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

        /// <summary>
        /// Starts reading count calibration results from archive 1 or 2. calTableID is clamped to
        /// 0..1, so 3 selects archive 2. Records are fetched one at a time and the callback runs
        /// once with the whole collection when it is full.
        /// </summary>
        public void RetrieveCalibrationResults(CommOnRecieveAnalysisReportInfo callback, int count, int calTableID)
        {
            resCalCallback = callback;
            if ((resCalCallback != null) && (count > 0))
            {
                if (calTableID > 1) calTableID = 1;
                else if (calTableID < 0) calTableID = 0;
                OSAccessCode code = (calTableID == 0) ? OSAccessCode.Device_CalResults_Archive_1 : OSAccessCode.Device_CalResults_Archive_2;
                // This class's CreateResultsCollection returns null, so without an override
                // calAllGetNext finds no collection and nothing is read.
                resCal = CreateResultsCollection((uint)code, count);
                calAllGetNext(0);
            }
        }

        /// <summary>
        /// Creates the results collection of a calibration results archive (an OS access code);
        /// the application revision supplies it.
        /// </summary>
        public virtual IAnalysisResults CreateResultsCollection(uint osCode, int numCapture)
        {
            return null;
        }

        /// <summary>
        /// Requests the record at the given index with the 0x00800000 flag set in the offset field,
        /// the same bit CreateKey for user archives sets when the offset is not an absolute record
        /// index.
        /// </summary>
        private void calAllGetNext(int index)
        {
            if (resCal != null)
            {
                OSAccessCode code = (OSAccessCode)resCal.NativeCode;
                uint key = CreateKey(code, (uint)index) | 0x00800000;
                XPlatformInterconnect.Read(iLink, "Analysis Data", key, (ushort)resCal.Array.ElementBitSize, new CommOnReceiveData(_onReceiveCalArchiveData));
            }
        }

        /// <summary>
        /// Each successful record is appended and the next index requested until Count reaches
        /// Length. A failed read ends the chain, and the callback is then not called.
        /// </summary>
        private void _onReceiveCalArchiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                IDeviceObject obj = resCal.Array.Add() as IDeviceObject;
                obj.Read(stream);
                if (resCal.Array.Count < resCal.Array.Length)
                    calAllGetNext(resCal.Array.Count);
                else if (resCalCallback != null)
                    resCalCallback(resCal);
            }
        }

        /// <summary>
        /// Writes one byte (1 or 0) to the command's Device_Control offset with bit 24 set in the
        /// offset field. For Halt (5) the offset part of the key is 0x01000005.
        /// </summary>
        private void _systemCommand(CommandCode code, bool state)
        {
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)(state ? 1 : 0));
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)code) | 0x01000000;
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// This firmware has no stream sequencer inhibit; the call does nothing.
        /// </summary>
        public void SetStreamSequencerInhibit(bool state)
        {
        }

        /// <summary>
        /// Writes the stream's mode byte to Device_Control offset 2 + streamIndex, so stream 0 uses
        /// offset 2. Turning on a locked stream writes 130, and turning off a locked one writes
        /// 128.
        /// </summary>
        public virtual void SetStreamRun(int streamIndex, bool on, bool locked)
        {
            byte mode = on ? (byte)StreamCode.GUISelect : (byte)0;
            if (locked) mode |= (byte)StreamCode.Continuous;
            MemoryStream stream = new MemoryStream();
            stream.WriteByte(mode);
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)(2 + streamIndex));
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// Clears any halt first, then writes eight zero bytes to Device_Control offset 1.
        /// </summary>
        public virtual void RunStreamSequence()
        {
            _systemCommand(CommandCode.Halt, false);
            MemoryStream stream = new MemoryStream();
            for (int i = 0; i < 8; i++) stream.WriteByte(0);
            uint key = CreateKey(OSAccessCode.Device_Control, 1);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        public virtual void ResetStreamSequence()
        {
            _systemCommand(CommandCode.AbortQueue, true);
        }

        public virtual void AbortCurrentStream()
        {
            _systemCommand(CommandCode.AbortStream, true);
        }

        public virtual void AbortAnalysis()
        {
            _systemCommand(CommandCode.AbortAnalysis, true);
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
        /// The timeout is forced to 0 when the mode is off and capped at 255 so it fits the single
        /// byte written; 300 becomes 255.
        /// </summary>
        public void SetDiagnosticsMode(bool state, uint tmout)
        {
            if (!state) tmout = 0;
            else if (tmout > 255) tmout = 255;
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)tmout);
            uint key = CreateKey(OSAccessCode.HW_On_Board_UID, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// The channel number is used directly as the offset within the analog output area.
        /// </summary>
        public void SetAnalogOutput(uint channel, float value)
        {
            MemoryStream stream = new MemoryStream();
            Serialization.Write(value, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_AO, channel);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// Only the float value is sent to the channel's offset.
        /// </summary>
        public void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, ushort Period)
        {
            MemoryStream stream = new MemoryStream();
            Serialization.Write(value, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_FO, channel);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        /// <summary>
        /// The LED bits are placed in the top byte of the output word, so allStates 0x05 with LEDs
        /// 0x03 writes 0x03000005; LED bits above the low 8 are shifted out.
        /// </summary>
        public void SetDiscreteOutputs(uint allStates, uint LEDs)
        {
            MemoryStream stream = new MemoryStream();
            allStates |= LEDs << 24;
            Serialization.Write(allStates, stream);
            uint key = CreateKey(OSAccessCode.HW_On_Board_DO, 0);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);

            // A second packet carries a zero word, the byte 14 and the low byte of LEDs to the LCD
            // remote control area.
            MemoryStream lcdStream = new MemoryStream();
            Serialization.Write((uint)0, lcdStream);
            Serialization.Write((byte)14, lcdStream);
            Serialization.Write((byte)LEDs, lcdStream);
            uint lcdKey = CreateKey(OSAccessCode.OS_LCDRemoteControl, 0);
            XPlatformInterconnect.Write(iLink, null, lcdKey, lcdStream, null);
        }

        public void SetMotorSpeed(int skipCount)
        {
            // The count is truncated to 16 bits, so 70000 is sent as 4464 and -1 as 65535.
            ushort skip = (ushort)skipCount;
            MemoryStream stream = new MemoryStream();
            Serialization.Write(skip, stream);
            uint key = CreateKey(OSAccessCode.OS_Motor, 4);
            XPlatformInterconnect.Write(iLink, null, key, stream, null);
        }

        public void OverrideDiscreteOutput(uint doID, edbDOControlMode mode)
        {
        }

        /// <summary>
        /// Reports secure only when the display section exists and its code equals 0xA5; any other
        /// value, or no display section, reads as not secure.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay disp = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
                return (disp == null) ? false : (disp.SecurityCode == 0xA5);
            }
        }

        /// <summary>
        /// Stores 0xA5 or 0xFF in the in-memory display setup and returns false when there is no
        /// display section; nothing is written to the device here.
        /// </summary>
        public bool SetSecurity(bool state)
        {
            IGraphicDisplay disp = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
            if (disp != null)
            {
                disp.SecurityCode = (byte)(state ? 0xA5 : 0xFF);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Describes the fixed-layout alarm archive: three columns, 12-byte records and at most
        /// 1024 records. It turns raw record bytes into timestamped text entries.
        /// </summary>
        private class AlarmArchive : DeviceObject, IUserArchive
        {
            public const int MaxRecs = 1024;
            [ObjectID(299)]
            [DeviceArray(typeof(DTVariableAttributeAlarm), 3, false, false, false)]
            private DTArray<IVariableAttribute> items;

            #region Protoypes
            public string Name { get { return Language.Name(299, App); } set { } }
            public int MaxRecordCount { get { return MaxRecs; } set { } }
            /// <summary>
            /// Equals MaxRecs times the 12-byte record size.
            /// </summary>
            public long ConsumedArea { get { return 12 * 1024; } }

            /// <summary>
            /// The three column attributes are placed at array slots 0, 1 and 2 between BeginUpdate
            /// and CancelUpdates on the app.
            /// </summary>
            public AlarmArchive(IDeviceSection pISec)
                : base(pISec, 299, 0, -1, null)
            {
                App.BeginUpdate();
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 0, 0, null), 0);
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 6, 1, null), 1);
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 12, 2, null), 2);
                App.CancelUpdates();
            }

            public override string ToString()
            {
                return Language.Name(299, App);
            }
            #endregion

            DeviceEvents.TrapAndInterval[] IUserArchive.WaitFor { get { return null; } }

            public TDeviceArray<IVariableAttribute> Array { get { return items; } }

            public int SizeOfRecord { get { return 12; } }

            /// <summary>
            /// Each record is a ushort target ID, a ushort event code, a uint timestamp and a float
            /// value, 12 bytes in all. Records whose timestamp is 0 or uint.MaxValue are skipped,
            /// and kept records are numbered by their position in the list.
            /// </summary>
            public void Parse(Stream stream, List<IArchiveRecord> list)
            {
                // Trailing bytes that do not make a whole record are ignored; a 30-byte stream
                // gives 2 records.
                int count = (int)(stream.Length / 12);
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        ushort id = Serialization.ReadUInt16(stream);
                        ushort evt = Serialization.ReadUInt16(stream);
                        uint timestamp = Serialization.ReadUInt32(stream);
                        float val = Serialization.ReadSingle(stream);
                        if (timestamp > 0 && timestamp < uint.MaxValue)
                        {
                            object[] txt = new object[1];
                            txt[0] = GetEventTriggerText(id, evt, val, App);
                            ArchiveReader.Record rec = new ArchiveReader.Record(list.Count, timestamp, evt, txt);
                            list.Add(rec);
                        }
                    }
                }
            }

            /// <summary>
            /// The high byte of the target ID selects the formatter and the low byte is the channel
            /// within it. For example, 0x0103 goes to the discrete input formatter for channel 3.
            /// IDs 2 and 3 share the same display formatter.
            /// </summary>
            private static string GetEventTriggerText(ushort targetID, ushort trigger, float value, IDeviceApplication iApp)
            {
                byte objID = (byte)((targetID >> 8) & 0xFF);
                byte refIndex = (byte)((targetID) & 0xFF);
                switch (objID)
                {
                    case 0: return _almFmt(refIndex, trigger, value, iApp);
                    case 1: return _diFmt(refIndex, trigger, value, iApp);
                    case 2:
                    case 3: return _lcdFmt(Language.Name(411, iApp), refIndex, trigger, value, iApp);
                    case 4: return _lcdFmt(Language.Name(412, iApp), refIndex, trigger, value, iApp);
                    case 5: return _modbusFmt(refIndex, trigger, value, iApp);
                    case 6: return _uiFmt(refIndex, trigger, value, iApp);
                    case 7: return _tmrFmt(refIndex, trigger, value, iApp);
                    case 8: return _pwrfailFmt(refIndex, trigger, value);
                    case 11: return _anafailFmt(refIndex, trigger, value, iApp);
                }
                return Language.Name(244); // Uknown
            }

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
                }
                return false;
            }

            /// <summary>
            /// A trigger of 0 selects text 304 and any other value text 303.
            /// </summary>
            private static string _codeTxt(ushort trigger, IDeviceApplication iApp)
            {
                return (trigger == 0) ? Language.Name(304, iApp) : Language.Name(303, iApp);
            }

            /// <summary>
            /// When the alarm's source is a bit type the value is shown as 0 or 1; otherwise it is
            /// formatted as a float. A missing alarm setup shows the 1-based channel number instead
            /// of its description.
            /// </summary>
            private static string _almFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IAlarm a = ((IAlarms)iApp[19u]).AlarmSetups[channel];
                string height = (a == null) ? String.Format("{0}", channel + 1) : a.Desc;
                string src = (a == null) ? string.Empty : a.IVa.ObjectPath;
                bool isDiscrete = (a == null) ? false : _isDiscrete(DeviceCore.GetCast(a.IVa.Attribute));
                return isDiscrete ? String.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), height, _codeTxt(trigger, iApp), src, (value == 0) ? 0 : 1) : String.Format("{0} - {1} {2}, {3} = {4}", Language.Name(409, iApp), height, _codeTxt(trigger, iApp), src, DTSingle.Format(value));
            }

            /// <summary>
            /// Bypass inputs add text 416 after the trigger text. Acknowledge inputs show text 417
            /// in place of the trigger text. A missing input is treated as Standard.
            /// </summary>
            private static string _diFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDiscreteIn di = ((IDiscreteIns)iApp[12u]).DiscreteInputs[channel];
                string height = (di == null) ? String.Format("{0}", channel + 1) : di.Name;
                switch ((di == null) ? edbInputDiscreteAction.Standard : di.Mode)
                {
                    case edbInputDiscreteAction.Bypass:
                        return String.Format("{0} {1} {2} {3}", Language.Name(410, iApp), height, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    case edbInputDiscreteAction.Acknowledge:
                        return String.Format("{0} {1} {2}", Language.Name(410, iApp), height, Language.Name(417, iApp));
                }
                return String.Format("{0} {1} {2}", Language.Name(410, iApp), height, _codeTxt(trigger, iApp));
            }

            /// <summary>
            /// Handles both display section kinds the same way. A channel past the item array gives
            /// a short text using 416. Bit sources show the trigger text and path, and other
            /// sources show text 418 with the path and value.
            /// </summary>
            private static string _lcdFmt(string title, byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDeviceSection lcd = iApp[18u];
                if (lcd is IDisplayItems)
                {
                    IDisplayItems disp = lcd as IDisplayItems;
                    if (channel >= disp.Array.Length)
                        return String.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    IDisplayItem item = disp.Array[channel];
                    string height = (item == null) ? String.Format("{0}", channel + 1) : item.Caption;
                    string src = (item == null) ? string.Empty : item.Key.ObjectPath;
                    bool isDiscrete = (item == null) ? false : _isDiscrete(DeviceCore.GetCast(item.Key.Attribute));
                    return isDiscrete ? String.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), src) : String.Format("{0} {1} {2} = {3}", title, Language.Name(418, iApp), src, DTSingle.Format(value));
                }
                else if (lcd is IGraphicDisplay)
                {
                    IGraphicDisplay graph = lcd as IGraphicDisplay;
                    if (channel >= graph.Array.Length)
                        return String.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), Language.Name(416, iApp));
                    IDisplayItem item = graph.Array[channel];
                    string height = (item == null) ? String.Format("{0}", channel + 1) : item.Caption;
                    string src = (item == null) ? string.Empty : item.Key.ObjectPath;
                    bool isDiscrete = (item == null) ? false : _isDiscrete(DeviceCore.GetCast(item.Key.Attribute));
                    return isDiscrete ? String.Format("{0} {1} {2}", title, _codeTxt(trigger, iApp), src) : String.Format("{0} {1} {2} = {3}", title, Language.Name(418, iApp), src, DTSingle.Format(value));
                }
                else return string.Empty;
            }

            /// <summary>
            /// The trigger packs the register index in its upper bits and the state in bit 0;
            /// trigger 7 means index 3, state 1. Channels 4 and above use text 420, lower channels
            /// text 419 with a 1-based number.
            /// </summary>
            private static string _modbusFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IModbusSlave modb = iApp[SectionCode.Setup_Communications] as IModbusSlave;
                int index = trigger >> 1;
                IVariableAttribute source = modb.Array[index];
                int srcIndex = modb.GetAlias(index);
                string height = (channel >= 4) ? Language.Name(420, iApp) : String.Format("{0} {1}", Language.Name(419, iApp), channel + 1);
                string dst = String.Format("{0}, {1} ({2})", height, Language.Name(413, iApp), srcIndex);
                string src = (source == null) ? Language.Name(244, iApp) : source.ObjectPath;
                bool isDiscrete = (source == null) ? false : _isDiscrete(DeviceCore.GetCast(source.Attribute));
                // Non-discrete sources always use the nonzero trigger text, whatever bit 0 holds.
                return isDiscrete ? String.Format("{0} {1} {2}", dst, _codeTxt((ushort)(trigger & 0x01), iApp), src) : String.Format("{0} {1} {2} = {3}", dst, _codeTxt(1, iApp), src, DTSingle.Format(value));
            }

            /// <summary>
            /// Channel 254 maps triggers 1 to 4 to fixed texts. Otherwise the trigger gives a
            /// Device_Control bit number in its upper bits and the state in bit 0. Unmatched cases
            /// return an empty string.
            /// </summary>
            private static string _uiFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                if (channel == 254)
                {
                    switch (trigger)
                    {
                        case 1:
                            return Language.Name(577, iApp);
                        case 2:
                            return Language.Name(578, iApp);
                        case 3:
                            return Language.Name(581, iApp);
                        case 4:
                            return Language.Name(582, iApp);
                    }
                }
                else
                {
                    IDeviceSection src = iApp[SectionCode.Device_Control];
                    string dst = (channel >= 4) ? Language.Name(420, iApp) : String.Format("{0} {1}", Language.Name(419, iApp), channel + 1);
                    // For trigger 21 the bit is 10, which is byte offset 1 (10 >> 3) with
                    // attribute Bit2 (10 & 7), and state 1.
                    uint bit = (uint)trigger >> 1;
                    ushort attr = DeviceCore.CreateBitAttribute(bit);
                    DTVariableAttribute atr = new DTVariableAttribute(src, 0, 0, OSAccessCode.Device_Control, bit >> 3, attr, false, -1);
                    IDeviceObject obj = atr.ReferenceObject;
                    if (obj != null)
                    {
                        // A one-bit target shows the on or off text; wider targets show the raw
                        // float value.
                        if (obj.BitSize == 1)
                        {
                            string swit = _codeTxt((ushort)(trigger & 0x01), iApp);
                            return String.Format("{0}, {1} {2}", dst, swit, obj.ObjectPath);
                        }
                        else return String.Format("{0}, {1} = {2}", dst, obj.ObjectPath, value);
                    }
                }
                return string.Empty;
            }

            /// <summary>
            /// Channel 1 uses text 416 and any other channel 421; the trigger and value are not
            /// used, and the code text is always the one for trigger 0.
            /// </summary>
            private static string _tmrFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                string to = (channel == 1) ? Language.Name(416, iApp) : Language.Name(421, iApp);
                return String.Format("{0} {1} {2}", Language.Name(415, iApp), _codeTxt(0, iApp), to);
            }

            /// <summary>
            /// The float slot carries a timestamp, converted by Serialization.ConvertToUInt and
            /// formatted as a date and time.
            /// </summary>
            private static string _pwrfailFmt(byte channel, ushort trigger, float value)
            {
                uint timestamp = Serialization.ConvertToUInt(value);
                return String.Format("{0} @ {1}", Language.Name(568), DTTimestamp.Format(timestamp));
            }

            /// <summary>
            /// Uses the analog input's configured name when the channel exists, else "Channel #n"
            /// with a 1-based number. Triggers 0 to 3 select texts 583 to 586, and anything else
            /// falls back to 244.
            /// </summary>
            private static string _anafailFmt(byte channelNumber, ushort trigger, float value, IDeviceApplication iApp)
            {
                string chName;
                IAnalogIns sec = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                if ((sec != null) && (sec.AnalogInputs.Count > channelNumber))
                    chName = sec.AnalogInputs[channelNumber].Name;
                else
                    chName = String.Format("Channel #{0}", channelNumber + 1);
                
                int stid = 244; // Uknown
                switch (trigger)
                {
                    case 0: stid = 583; break;
                    case 1: stid = 584; break;
                    case 2: stid = 585; break;
                    case 3: stid = 586; break;
                }

                return String.Format("{0} {1} @ {2:F2} mV", chName, Language.Name(stid, iApp), value);
            }
        }

        /// <summary>
        /// Accumulates values over many analyses of one stream, with one named row per component,
        /// total or property column. The Update methods append one value per row for each analysis.
        /// </summary>
        protected class StreamStatisitics
        {
            public int StreamID;
            public string Name;
            public Record[] Rows;
            /// <summary>
            /// Row layout is pivot component rows, then one Totals row, then one row per physical
            /// constant. With 5 components and 2 constants that is 8 rows: 0 to 4, the total at 5,
            /// and 6 to 7.
            /// </summary>
            public StreamStatisitics(AnalysisData ad)
            {
                StreamID = ad.Rpt.Results.StreamID;
                Name = UICoreDevice._fmtStreamName(ad.Rpt.Results.Section.App, StreamID);
                int rowCount = ad.Rows.Length + ad.CstIndexes.Length;
                Rows = new Record[rowCount + 1];
                // Record is a struct, so each array element's lists are created in place; this
                // works only because Rows is an array rather than a List.
                for (int i = 0; i < Rows.Length; i++)
                {
                    Rows[i].Values = new List<float>();
                    Rows[i].ComponentsRF = new List<float>();
                }
                int ri = 0;
                IPivotTable pCat = ad.Rpt.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                for (int i = 0; i < ad.Rows.Length; i++)
                    Rows[ri++].Name = pCat.Properties[ad.Rows[i].PivotID].ObjectName;
                Rows[ri++].Name = Language.Name(298); // Totals
                IPhysicalProperties pProp = ad.Rpt.Results.Section.App[SectionCode.Setup_Properties] as IPhysicalProperties;
                for (int i = 0; i < ad.CstIndexes.Length; i++)
                {
                    IPhysicalProperty row = pProp.Properties[ad.CstIndexes[i]];
                    Rows[ri++].Name = row.ObjectName;
                }
            }

            /// <summary>
            /// Row layout is component rows, then one row per supplied property name, then one per
            /// physical constant; there is no Totals row in this layout.
            /// </summary>
            public StreamStatisitics(AnalysisData ad, string[] propertyNames)
            {
                StreamID = ad.Rpt.Results.StreamID;
                Name = UICoreDevice._fmtStreamName(ad.Rpt.Results.Section.App, StreamID);
                int rowCount = ad.Rows.Length + propertyNames.Length + ad.CstIndexes.Length;
                Rows = new Record[rowCount];
                for (int i = 0; i < Rows.Length; i++)
                {
                    Rows[i].Values = new List<float>();
                    Rows[i].ComponentsRF = new List<float>();
                }
                int ri = 0;
                IPivotTable pCat = ad.Rpt.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                for (int i = 0; i < ad.Rows.Length; i++)
                    Rows[ri++].Name = pCat.Properties[ad.Rows[i].PivotID].ObjectName;
                for (int i = 0; i < propertyNames.Length; i++)
                    Rows[ri++].Name = propertyNames[i];
                IPhysicalProperties pProp = ad.Rpt.Results.Section.App[SectionCode.Setup_Properties] as IPhysicalProperties;
                for (int i = 0; i < ad.CstIndexes.Length; i++)
                {
                    IPhysicalProperty row = pProp.Properties[ad.CstIndexes[i]];
                    Rows[ri++].Name = row.ObjectName;
                }
            }

            public struct Record
            {
                public string Name;
                public List<float> Values;
                public List<float> ComponentsRF;
                public float CalGas;
                public float FullScale;
            }

            /// <summary>
            /// Follows the first constructor's layout: each component row gets its value
            /// (normalized or not), gain, cal gas and full scale. The totals row gets UTotal, then
            /// the constant rows get their column totals. An exception is posted rather than
            /// thrown.
            /// </summary>
            public void UpdateTCD(AnalysisData ad, bool isNormalized)
            {
                try
                {
                    int ri = 0;
                    for (int i = 0; i < ad.Rows.Length; i++)
                    {
                        if (isNormalized)
                            Rows[ri].Values.Add(ad.Rows[i].NValue);
                        else
                            Rows[ri].Values.Add(ad.Rows[i].UValue);
                        Rows[ri].ComponentsRF.Add(ad.Rows[i].Gain);
                        Rows[ri].CalGas = ad.Rows[i].CalGas;
                        Rows[ri].FullScale = ad.Rows[i].FullScale;
                        ri++;
                    }
                    Rows[ri++].Values.Add(ad.UTotal);
                    for (int i = 0; i < ad.CstIndexes.Length; i++)
                        Rows[ri++].Values.Add(ad.GetPhyTotal(i));
                }
                catch (Exception exc)
                {
                    XPlatformInterconnect.PostException(exc, true);
                }
            }

            /// <summary>
            /// Like UpdateTCD but adds no totals entry: the constant totals go into the rows
            /// directly after the component rows.
            /// </summary>
            public void UpdatePD(AnalysisData ad, bool isNormalized)
            {
                try
                {
                    int ri = 0;
                    for (int i = 0; i < ad.Rows.Length; i++)
                    {
                        if (isNormalized)
                            Rows[ri].Values.Add(ad.Rows[i].NValue);
                        else
                            Rows[ri].Values.Add(ad.Rows[i].UValue);
                        Rows[ri].ComponentsRF.Add(ad.Rows[i].Gain);
                        Rows[ri].CalGas = ad.Rows[i].CalGas;
                        Rows[ri].FullScale = ad.Rows[i].FullScale;
                        ri++;
                    }
                    for (int i = 0; i < ad.CstIndexes.Length; i++)
                        Rows[ri++].Values.Add(ad.GetPhyTotal(i));
                }
                catch (Exception exc)
                {
                    XPlatformInterconnect.PostException(exc, true);
                }
            }

            /// <summary>
            /// Finds the statistics for the analysis's stream by linear search, creating and
            /// appending them on first sight, so each StreamID appears once in the list.
            /// </summary>
            public static StreamStatisitics Get(AnalysisData ad, List<StreamStatisitics> list)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].StreamID == ad.Rpt.Results.StreamID) return list[i];
                list.Add(new StreamStatisitics(ad));
                return list[list.Count - 1];
            }

            public static StreamStatisitics Get(AnalysisData ad, List<StreamStatisitics> list, string[] propertyNames)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].StreamID == ad.Rpt.Results.StreamID) return list[i];
                list.Add(new StreamStatisitics(ad, propertyNames));
                return list[list.Count - 1];
            }
        }

        /// <summary>
        /// One analysis prepared for statistics: one Record per applicable pivot component plus the
        /// physical constant columns selected by the calibration table.
        /// </summary>
        protected struct AnalysisData
        {
            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;
                public float[] Other;
                public float[] Physicals;
                public float Gain;
                public float CalGas;
                public float FullScale;

                public Record(int pvtID)
                {
                    PivotID = pvtID;
                    NValue = UValue = 0f;
                    Physicals = null;
                    Other = null;
                    Gain = CalGas = FullScale = 0f;
                }

                /// <summary>
                /// Only the pivot ID is kept; every value in the clone is reset to zero and null.
                /// </summary>
                public Record Clone()
                {
                    return new Record(PivotID);
                }

                /// <summary>
                /// Copies the given values into a new array so later changes to the caller's array
                /// are not seen; null clears Other.
                /// </summary>
                public void CollectOther(float[] values)
                {
                    if (values != null)
                    {
                        Other = new float[values.Length];
                        for (int i = 0; i < Other.Length; i++) Other[i] = values[i];
                    }
                    else Other = null;
                }

                /// <summary>
                /// Each physical value is the normalized percentage times the component's constant
                /// in that column. For example, NValue 50 with constant 2.0 gives 1.0. Constants
                /// are indexed by this row's PivotID.
                /// </summary>
                public void CollectData(int[] phyIndicies, IPhysicalProperties rows)
                {
                    Physicals = new float[phyIndicies.Length];
                    for (int i = 0; i < phyIndicies.Length; i++)
                    {
                        float constVal = rows.Properties[phyIndicies[i]].Constants[PivotID];
                        Physicals[i] = NValue * 0.01f * constVal;
                    }
                }
            }

            /// <summary>
            /// Rows and CstIndexes are derived from Rpt in the constructor; the totals start at
            /// zero and are not computed here.
            /// </summary>
            public AnalysisReportGroup Rpt;
            public int[] CstIndexes;
            public Record[] Rows;
            public float UTotal;
            public float NTotal;

            public AnalysisData(AnalysisReportGroup rpt)
            {
                Rpt = rpt;
                CstIndexes = rpt.IApp.GetPhysicalConstColumns(rpt.Results.CalibrationTableID);
                Rows = _initRows(rpt);
                UTotal = NTotal = 0f;
            }

            /// <summary>
            /// Sums one physical column over all rows and gives 0 for a column outside CstIndexes.
            /// Every row's Physicals must already be filled by CollectData.
            /// </summary>
            public float GetPhyTotal(int col)
            {
                float tot = 0;
                if (col >= 0 && col < this.CstIndexes.Length)
                {
                    for (int i = 0; i < this.Rows.Length; i++)
                        tot += this.Rows[i].Physicals[col];
                }
                return tot;
            }

            /// <summary>
            /// One record per pivot index chosen by the report's calibration table, in pivot order.
            /// </summary>
            private static Record[] _initRows(AnalysisReportGroup rpt)
            {
                int[] pivIndex = _getPivotIndexes(rpt);
                List<Record> rows = new List<Record>();
                for (int i = 0; i < pivIndex.Length; i++) rows.Add(new Record(pivIndex[i]));
                return rows.ToArray();
            }
        }

        /// <summary>
        /// The low 25 bits of a key are its offset, including any flag bits set in that range.
        /// </summary>
        public static uint GetOffsetFromKey(uint key) { return key & 0x01FFFFFF; }

        public static OSAccessCode GetAccessCode(uint key) { return (OSAccessCode)(key >> 25); }

        public static edbDataTypeCode GetCast(ushort attribute) { return (edbDataTypeCode)(attribute >> 11); }

        /// <summary>
        /// The offset is cut to 25 bits and the code placed above it. For code 3 and offset 0x100
        /// the key is 0x06000100, and an offset above 0x01FFFFFF loses its high bits.
        /// </summary>
        public static uint CreateKey(OSAccessCode code, uint offset)
        {
            offset &= 0x01FFFFFF;
            offset |= ((uint)code << 25);
            return offset;
        }

        public uint CreateKey(uint code, uint offset)
        {
            offset &= 0x01FFFFFF;
            offset |= code << 25;
            return offset;
        }

        /// <summary>
        /// A negative ordinal selects the alarm archive, otherwise User_Archive1 plus the ordinal,
        /// so ordinal 2 is the third user archive. Flag 0x00800000 is added when the offset is not
        /// an absolute record index.
        /// </summary>
        public uint CreateKey(IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex)
        {
            uint code = (uint)((iArchive.Ordinal < 0) ? ((int)OSAccessCode.Device_Alarm_Archive) : ((int)OSAccessCode.Device_User_Archive1 + iArchive.Ordinal));
            uint key = CreateKey(code, recordOffset);
            if (!isAbsRecordIndex) key |= 0x00800000;
            return key;
        }

        /// <summary>
        /// Addresses offset 0 of the archive with bit 24 set in the offset field.
        /// </summary>
        public uint CreateIndexKey(IUserArchive iArchive)
        {
            uint code = (uint)((iArchive.Ordinal < 0) ? ((int)OSAccessCode.Device_Alarm_Archive) : ((int)OSAccessCode.Device_User_Archive1 + iArchive.Ordinal));
            uint key = CreateKey(code, 0) | 0x01000000;
            return key;
        }

        /// <summary>
        /// Alarm records are 12 bytes. User records are 8 bytes plus 4 per column, so 3 columns
        /// give 20 bytes.
        /// </summary>
        public int GetArchiveRecordSize(IUserArchive iArchive)
        {
            return (iArchive.Ordinal < 0) ? 12 : (8 + iArchive.Array.Count * 4);
        }

        /// <summary>
        /// Attribute words keep the data type code in the top 5 bits and other information in the
        /// low 11 bits.
        /// </summary>
        public static ushort CreateAttribute(FieldInfo fi)
        {
            return CreateAttribute(GetCast(fi.FieldType, 0));
        }

        public static ushort CreateAttribute(edbDataTypeCode dt)
        {
            if ((int)dt >= 31) return 0xFFFF; // These codes would lead to a potential crash.
            // For a code of 5 the attribute is 5 << 11 = 0x2800, leaving the low 11 bits free for
            // field information.
            return (ushort)((byte)dt << 11);
        }

        /// <summary>
        /// Only bitposition &amp; 7 is used, so position 13 gives Bit5; every masked value has a
        /// case.
        /// </summary>
        public static ushort CreateBitAttribute(uint bitposition)
        {
            switch (bitposition & 0x07)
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
        /// Keeps the low 11 bits, dropping the type code; archive keys store the field index here,
        /// shifted left by 2.
        /// </summary>
        public static ushort IsolateNonDTAttributeInfo(ushort attr) { return (ushort)(attr & 0x7FF); }

        /// <summary>
        /// Maps a CLR type to a device data type. Enums become Byte, char arrays String, and other
        /// arrays Invalid. For bool, i % 8 picks the bit, so i = 10 gives Bit2 and a negative i
        /// falls through to Invalid.
        /// </summary>
        public static edbDataTypeCode GetCast(Type type, int i)
        {
            if (type.IsEnum) return edbDataTypeCode.Byte;
            else if (type.IsArray)
            {
                if (type.Equals(typeof(char[]))) return edbDataTypeCode.String;
            }
            else
            {
                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Boolean: switch (i % 8)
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
                    // Char maps to the signed byte type, not a 16-bit one.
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
            }
            // Reached by non-char arrays, negative bool positions and type codes with no case,
            // such as Object.
            return edbDataTypeCode.Invalid;
        }

        /// <summary>
        /// Bit types and String give 0 because their size is not a fixed byte count here; unknown
        /// codes also give 0.
        /// </summary>
        public static int TypeSize(edbDataTypeCode dt)
        {
            switch (dt)
            {
                case edbDataTypeCode.Bit0: return 0; // Special case
                case edbDataTypeCode.Bit1: return 0; // Special case
                case edbDataTypeCode.Bit2: return 0; // Special case
                case edbDataTypeCode.Bit3: return 0; // Special case
                case edbDataTypeCode.Bit4: return 0; // Special case
                case edbDataTypeCode.Bit5: return 0; // Special case
                case edbDataTypeCode.Bit6: return 0; // Special case
                case edbDataTypeCode.Bit7: return 0; // Special case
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
                case edbDataTypeCode.String: return 0; // Special case
                case edbDataTypeCode.Int64: return 8;
                case edbDataTypeCode.AnalysisTicks: return 2;
                // Should not be reached.  
                default: return 0;
            }
        }

        /// <summary>
        /// Builds a key for one field of a user archive record. Negative indexes, or a record at or
        /// past MaxRecordCount, give null. Fields 0 and 1 use the given type and later fields are
        /// floats tied to column fieldIndex - 2.
        /// </summary>
        protected static IVariableAttribute _archiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
        {
            if (aObj != null)
            {
                if ((recordIndex >= 0) && (fieldIndex >= 0))
                {
                    if (recordIndex < aObj.MaxRecordCount)
                    {
                        int dobjIndex = fieldIndex - 2;
                        // Column IDs come from the archive array; a field past the columns gets
                        // reference ID -1.
                        int refId = ((dobjIndex >= 0) && (dobjIndex < aObj.Array.Count)) ? aObj.Array[dobjIndex].ObjectID : -1;
                        OSAccessCode os = (OSAccessCode)(aObj.Ordinal + (int)OSAccessCode.Device_User_Archive1);
                        ushort attr = 0;
                        if (fieldIndex <= 1) attr = DeviceCore.CreateAttribute(dt);
                        else attr = DeviceCore.CreateAttribute(edbDataTypeCode.Float);
                        // The field index sits above bit 1 of the 11-bit info area, so fields must
                        // stay below 512 to keep clear of the type bits; field 3 adds 12.
                        attr |= (ushort)(fieldIndex << 2);
                        return new DTVariableAttribute(iSec, 0, -1, os, (uint)recordIndex, attr, true, refId);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns an archive key back into a record index, a field index and a type, and returns a
        /// label. Alarm archive fields 0 to 3 get fixed labels. User archives get the archive name,
        /// a 1-based record number and a time, date, field-70 or column label. Anything else gives
        /// null.
        /// </summary>
        protected static string _archiveKeyResolve(IDeviceApplication iApp, IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
        {
            OSAccessCode os = (OSAccessCode)key.AreaCode;
            // Bit 0x00400000 is cleared before the offset is taken as the record index.
            recordIndex = (int)DeviceCore.GetOffsetFromKey(key.Locator & 0xFFBFFFFF);
            fieldIndex = DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
            fieldIndex = fieldIndex >> 2;
            dt = DeviceCore.GetCast(key.Attribute);
            switch (os)
            {
                case OSAccessCode.Device_Alarm_Archive: switch (fieldIndex)
                    {
                        case 0: return getPath ? String.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(300, iApp)) : Language.Name(300, iApp); // Trigger Type Code.
                        case 1: return getPath ? String.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(301, iApp)) : Language.Name(301, iApp); // Channel.
                        case 2: return getPath ? String.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(305, iApp)) : Language.Name(305, iApp); // Active Type.
                        case 3: return getPath ? String.Format("{0}:{1}", Language.Name(299, iApp), Language.Name(302, iApp)) : Language.Name(302, iApp); // Timestamp 
                    }
                    break;
                default:
                    if ((os >= OSAccessCode.Device_User_Archive1) && (os <= OSAccessCode.Device_User_Archive8))
                    {
                        IUserArchives uas = iApp[SectionCode.Setup_Archives_User] as IUserArchives;
                        IUserArchive ar = uas.Array[(int)os - (int)OSAccessCode.Device_User_Archive1];
                        if (ar != null)
                        {
                            recordIndex = (int)DeviceCore.GetOffsetFromKey(key.Locator & 0xFFBFFFFF);
                            fieldIndex = DeviceCore.IsolateNonDTAttributeInfo(key.Attribute);
                            fieldIndex = fieldIndex >> 2;
                            dt = DeviceCore.GetCast(key.Attribute);
                            // The record index handed back for user archives is 1-based, so record
                            // 0 is reported and shown as #1.
                            recordIndex += 1;
                            // Field 0 is labelled by its time or date type, field 1 with text 70,
                            // and fields 2 and above by the column at fieldIndex - 2.
                            if (fieldIndex < 1)
                            {
                                int stid;
                                switch (dt)
                                {
                                    case edbDataTypeCode.Time: stid = 63; break;
                                    case edbDataTypeCode.Date: stid = 64; break;
                                    case edbDataTypeCode.DateUS: stid = 65; break;
                                    default: stid = 62; break;
                                }
                                return String.Format("{0}#{1} {2}", ar.Name, recordIndex, Language.Name(stid, iApp));
                            }
                            else if (fieldIndex < 2) return String.Format("{0}#{1} {2}", ar.Name, recordIndex, Language.Name(70, iApp));
                            else
                            {
                                try 
                                {
                                    // A field past the archive's columns throws inside the
                                    // indexer; the exception is posted and null returned.
                                    return String.Format("{0}::{1}#{2}", ar.Name, ar.Array[fieldIndex - 2].ToString(), recordIndex);
                                }
                                catch (Exception exc)
                                {
                                    XPlatformInterconnect.PostException(exc, true);
                                    return null;
                                }
                            }
                        }
                    }
                    break;
            }
            return null; // Not found.
        }

        protected static int[] _getPivotIndexes(AnalysisReportGroup rpt)
        {
            return _getPivotIndexes(rpt.IApp, (int)rpt.Results.CalibrationTableID);
        }

        /// <summary>
        /// Same table rule as GetPhysicalConstColumns but applied to pivot entries'
        /// CalibrationTable. A missing pivot section gives an empty array.
        /// </summary>
        protected static int[] _getPivotIndexes(IDeviceApplication pIApp, int calTableID)
        {
            List<int> ls = new List<int>();
            IPivotTable pivot = pIApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            if (pivot != null)
            {
                for (int i = 0; i < pivot.Properties.Count; i++)
                {
                    switch (pivot.Properties[i].CalibrationTable)
                    {
                        case edbPivotCalTableType.AllTables: ls.Add(i); break;
                        case edbPivotCalTableType.Table1: if (calTableID == 0) ls.Add(i); break;
                        case edbPivotCalTableType.Table2: if (calTableID > 0) ls.Add(i); break;
                    }
                }
            }
            return ls.ToArray();
        }
    }
}
