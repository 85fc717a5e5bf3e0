/*
 * Controls a Class D device over a keyed read/write link. Each device request addresses a 32-bit
 * key whose top 7 bits hold an access code and whose low 25 bits hold an offset; CreateKey builds
 * these keys and GetAccessCode and GetOffsetFromKey split them. Configuration getters read
 * sections through _lookupBySection and _lookupByNativeCode, and the command methods serialize a
 * few bytes into a MemoryStream and pass them to CommAPI.Write. Live polling runs from
 * onRxSampleQuery to onRxSampleData to ParseSampleStream, and a finished cycle starts a two-step
 * archive read that fills that cycle's report group. The static archive helpers pack and unpack
 * archive keys and attributes, and the nested types turn alarm records and analysis results into
 * text and report rows.
 */
using System;
using System.IO;
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using System.Collections.Generic;

// Abstract core methods for all Class D devices

namespace Mibedor.ICE.Devices.ClassD
{
    internal class DeviceCore : UICoreDevice
    {
        private const string niExTxt = "Cannot modify contents of a created application";
        internal const int MAX_STREAM_EVENTS = 8;
        internal const uint ArchiveSz = 65007616u;
        #region Declarations - On-Board I/O Definitions
        /// <summary>
        /// Maps each physical terminal, in board order, to its I/O index. -1 marks a terminal with
        /// no I/O point. Paired terminals and relay NO/COM/NC sets repeat one index, so a position
        /// in this array and an I/O index are not the same thing.
        /// </summary>
        private static terminalData[] tData = new terminalData[]
        {
            new terminalData("DI-1+",7),            // Termainl Index 0, IO Index 7
            new terminalData("DI-1-",7),            // [*] DI = Discrete Input
            new terminalData("DI-2+",8),
            new terminalData("DI-2-",8),
            new terminalData("DI-3+",9),            // IO Index 9
            new terminalData("DI-3-",9),
            new terminalData("DI-4+",10),
            new terminalData("DI-4-",10),           // Terminal Index 7
            new terminalData("SEN3-",2),
            new terminalData("SEN3+",2),
            new terminalData("COM",-1),
            new terminalData("SEN2-",1),
            new terminalData("SEN2+",1),
            new terminalData("SEN1-",0),
            new terminalData("SEN1+",0),
            new terminalData("PWR",-1),
            new terminalData("RS-485-2, B",-1),
            new terminalData("RS-485-2, A",-1),
            new terminalData("COM",-1),
            new terminalData("RS-485-1, B",-1),
            new terminalData("RS-485-1, A",-1),
            new terminalData("COM",-1),
            new terminalData("RS-232-0, TX",-1),
            new terminalData("RS-232-0, RX",-1),
            new terminalData("COM",-1),
            new terminalData("SCL",-1),
            new terminalData("SDA",-1),
            new terminalData("VCC",-1),
            new terminalData("WHT",33),             // I/O Index 33
            new terminalData("BLK",34),
            new terminalData("BLU",35),
            new terminalData("RED",36),
            new terminalData("PWR",-1),
            new terminalData("AO-2-",23),
            new terminalData("AO-2+",23),           // [*] AO = Analog Output
            new terminalData("AO-1-",24),
            new terminalData("AO-1+",24),
            new terminalData("RLY-1 NO",39),        // I/O Index 39
            new terminalData("RLY-1 COM",39),
            new terminalData("RLY-1 NC",39),
            new terminalData("RLY-2 NO",40),
            new terminalData("RLY-2 COM",40),
            new terminalData("RLY-2 NC",40),
            new terminalData("RLY-3 NO",41),        // [*] RLY = Digital Output
            new terminalData("RLY-3 COM",41),
            new terminalData("RLY-3 NC",41),
            new terminalData("RLY-4 NO",42),
            new terminalData("RLY-4 COM",42),       // I/O Index 42
            new terminalData("RLY-4 NC",42),
            new terminalData("S1",34),
            new terminalData("S1",34),              // [*] "S" = On-Board Current Draw Sensors
            new terminalData("S2",35),
            new terminalData("S2",35),
            new terminalData("S3",36),
            new terminalData("S3",36),
            new terminalData("S4",37),
            new terminalData("S4",37),
            new terminalData("F1",38),
            new terminalData("F1",38),
            new terminalData("FG",-1),
            new terminalData("F-H",-1),
            new terminalData("F-N",-1),
            new terminalData("L-N",-1),
            new terminalData("L-H",-1),
        };
        /// <summary>
        /// Name is matched by prefix in GetIOIndexViaTerminalName. IOIndex is -1 when the terminal
        /// has no I/O point.
        /// </summary>
        private struct terminalData
        {
            public string Name;
            public int IOIndex;
            public terminalData(string name, int ioIndex)
            {
                Name = name;
                IOIndex = ioIndex;
            }
        }
        #endregion
        #region Definitions + Declarations - Other
        /// <summary>
        /// Each value goes in the low bits of the Device_Control offset in _systemCommand, which
        /// also sets bit 24. For example, Halt (5) becomes offset 0x01000005.
        /// </summary>
        private enum CommandCode : byte
        {// 3 LSBs of "Offset" portion of Report key [non-operands]
            AbortAnalysis = 0,
            AbortStream = 1,
            AbortQueue = 2,
            ClearLatches = 3,
            Bypass = 4,
            Halt = 5,
            Unused1 = 6,
            LongTape = 7,
        }
        /// <summary>
        /// Bit flags OR-ed into the single op byte that SetStreamRun sends. For example, on and
        /// locked give 0x02 | 0x80 = 0x82, and off but locked gives 0x80.
        /// </summary>
        private enum StreamCode : byte
        {// 3 LSBs of "Offset" portion of Report key  [operand portion]
            ManualSelect = 0x01,
            GUISelect = 0x02,
            PopFromQueue = 0x04,
            Continuous = 0x80
        }
        /// <summary>
        /// Both are created on the first ConfigRead or ConfigWrite call and reused by every later
        /// call.
        /// </summary>
        private ConfigReader _configReader;
        private ConfigWriter _configWriter;
        #endregion
        #region Interface - IDeviceComponent
        /// <summary>
        /// Does a prefix match over tData and returns the array position of the first hit, not its
        /// IOIndex. For example, "RLY-1" matches "RLY-1 NO" at position 37 although that terminal's
        /// I/O index is 39, and "COM" always yields 10. A null or empty name, or a name with no
        /// match, gives -1.
        /// </summary>
        public int GetIOIndexViaTerminalName(string nameOnBoard)
        {
            if (!string.IsNullOrEmpty(nameOnBoard))
            {
                for(int iter = 0; iter < tData.Length; iter++)
                {
                    if (tData[iter].Name.StartsWith(nameOnBoard))
                        return iter;
                }
            }
            return -1;
        }
        /// <summary>
        /// Copies the sample poll position from another DeviceCore so polling continues at the same
        /// sample index. Any other application type leaves pollIndex unchanged.
        /// </summary>
        public void Sync(IDeviceApplication iApp)
        {
            if (iApp is DeviceCore)
                pollIndex = ((DeviceCore)iApp).pollIndex;
        }
        #endregion
        #region Interface - IDevice: Conversion and Formatting
        /// <summary>
        /// Builds a variable owned by a section with no object binding. The owner is taken from
        /// _lookupBySection by SectionID, and the attribute is the data type packed by
        /// GetAttributes, so AnalysisTicks is stored as UInt16.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupBySection[(int)iSecOwner.SectionID],-1,0,-1,offset,GetAttributes(dt));
        }
        /// <summary>
        /// Same construction, but the owner is looked up by native access code instead of by
        /// section ID.
        /// </summary>
        public IVariableAttribute CreateVariableAttribute(uint nativeCode, uint offset, edbDataTypeCode dt)
        {
            return new DTVariableAttribute(_lookupByNativeCode[(int)nativeCode],-1,0,-1,offset,GetAttributes(dt));
        }
        public IVariableAttribute CreateVariableAttribute(IDeviceSection iSecOwner, IDeviceObject obj)
        {
            return new DTVariableAttribute((IDeviceObject)iSecOwner,-1,0,-1,obj);
        }
        /// <summary>
        /// Uses the section's native code as the access code, so the key addresses the given offset
        /// inside that section.
        /// </summary>
        public uint CreateKey(IDeviceSection pISec, uint offset) { return CreateKey((OSAccessCode)pISec.NativeCode, offset); }
        /// <summary>
        /// Returns null when the index falls outside the pivot table's item list.
        /// </summary>
        public string GetPivotName(int index)
        {
            IPivotTable pivotTable = _lookupBySection[(int)DeviceSectionIDs.Setup_Pivot_Table] as IPivotTable;
            return index < 0 || index >= pivotTable.PivotItems.Count ? null : pivotTable.PivotItems[index].Name;
        }
        public string GetPivotDesc(int index)
        {
            IPivotTable pivotTable = _lookupBySection[(int)DeviceSectionIDs.Setup_Pivot_Table] as IPivotTable;
            return index < 0 || index >= pivotTable.PivotItems.Count ? null : pivotTable.PivotItems[index].Description;
        }
        public int  GetPivotCount
        {
            get { return ((IPivotTable)_lookupBySection[(int)DeviceSectionIDs.Setup_Pivot_Table]).PivotItems.Count; }
        }
        /// <summary>
        /// An out-of-range column yields the text for language token 244 instead of null, unlike
        /// GetPivotName.
        /// </summary>
        public string GetPhysicalConstName(int columnIndex)
        {
            IPhysicalProperties rowData = _lookupBySection[(int)DeviceSectionIDs.Setup_Properties] as IPhysicalProperties;
            return columnIndex < 0 || columnIndex >= rowData.Properties.Count ? Language.Name(244,iApp) : rowData.Properties[columnIndex].Name;
        }
        /// <summary>
        /// Either index out of range returns 0, so a caller cannot tell an absent constant from a
        /// stored zero.
        /// </summary>
        public float GetPhysicalConstFactor(int columnIndex, int componentIndex)
        {
            IPhysicalProperties physTable = _lookupBySection[(int)DeviceSectionIDs.Setup_Properties] as IPhysicalProperties;
            if (columnIndex >= 0 && columnIndex < physTable.Properties.Count)
            {
                IPhysicalProperty propItem = physTable.Properties[columnIndex];
                return componentIndex < 0 || componentIndex >= propItem.Constants.Length ? 0f : propItem.Constants[componentIndex];
            }
            return 0f;
        }
        public int PhysicalConstCount
        {
            get { return ((IPhysicalProperties)_lookupBySection[(int)DeviceSectionIDs.Setup_Properties]).Properties.Count; }
        }
        /// <summary>
        /// Makes no bounds or null check. The slot itself can be null, which GetStreamType and the
        /// text helpers test for.
        /// </summary>
        public IProductStream GetStream(int index) { return ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[index]; }
        /// <summary>
        /// An empty stream slot is reported as Process.
        /// </summary>
        public edbProductStreamType GetStreamType(int index)
        {
            IProductStream stream = ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[index];
            return stream == null ? edbProductStreamType.Process : stream.StrType;
        }
        /// <summary>
        /// Always returns an empty string. GetStreamTextOnPurge returns this result when the head
        /// of the queue is purging.
        /// </summary>
        public string GetStreamTextInQueue(ICoreResults data, int qIndex) { return string.Empty; }
        /// <summary>
        /// Builds "Name [Ev:class]" first. While the current stream is purging it appends
        /// "(-remaining)"; otherwise it appends "(run of total)", so run 2 of 5 ends in "(2 of 5)".
        /// An empty stream slot gives an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(ICoreResults data)
        {
            IProductStream stream = ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[data.CurrentStream];
            if (stream != null)
            {
                string reason = string.Format("{0} [Ev:{1}]", stream.Name,DeviceEvents.ToClass(data.CurrentStreamEventType));
                return data.GetStreamState(data.CurrentStream) == edbProductStreamState.Purging
                           ? string.Format("{0} (-{1})", reason, data.PurgeTimeRemaining)
                           : string.Format("{0} ({1} of {2})", reason, data.CurrentStreamRunCount, data.CurrentStreamRunTotal);
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Produces the same text from the caller's raw byte values, with no purge branch.
        /// </summary>
        public string GetStreamTextOnAnalysis(byte streamIndex, byte eventType, byte runIndex, byte totalRuns)
        {
            IProductStream stream = ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[streamIndex];
            if (stream != null)
            {
                string reason = string.Format("{0} [Ev:{1}]", stream.Name, DeviceEvents.ToClass(eventType));
                return string.Format("{0} ({1} of {2})", reason, runIndex, totalRuns);
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// A null result, or an empty stream slot, gives an empty string.
        /// </summary>
        public string GetStreamTextOnAnalysis(IAnalysisResult iRes)
        {
            if (iRes != null)
            {
                IProductStream stream = ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[iRes.StreamID];
                if (stream != null)
                {
                    string reason = string.Format("{0} [Ev:{1}]", stream.Name, DeviceEvents.ToClass(iRes.RunEvent));
                    return string.Format("{0} ({1} of {2})", reason, iRes.RunIndex, iRes.TotalRuns);
                } 
            }
            return string.Empty;
        }
        /// <summary>
        /// Reads StreamQueue[0] with no count check, so the queue must hold at least one entry.
        /// When that stream is purging, the text comes from GetStreamTextInQueue. Otherwise the
        /// current stream's name and event class are shown without run counts.
        /// </summary>
        public string GetStreamTextOnPurge(ICoreResults data)
        {
            if (data.GetStreamState(data.StreamQueue[0].StreamID) == edbProductStreamState.Purging)
                return GetStreamTextInQueue(data, 0);
            else
            {
                IProductStream stream = ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array[data.CurrentStream];
                return stream != null ? string.Format("{0} [Ev:{1}]", stream.Name, DeviceEvents.ToClass(data.CurrentStreamEventType)) : string.Empty;
            }
        }
        /// <summary>
        /// Returns null when the analysis events section is not found. tableID itself is not
        /// range-checked.
        /// </summary>
        public ITimedEventTable GetTimedEvents(byte tableID)
        {
            ITimedEventTables tables = this[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            return tables != null ? tables.Array[tableID] : null;
        }
        /// <summary>
        /// Returns null when the calibration tables section is not found. tableID is used directly
        /// as the table index.
        /// </summary>
        public IMoleComponentCalTable GetCalibrationInfo(byte tableID)
        {
            IMoleComponentCalTables tables = this[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            return tables != null ? tables.Tables[tableID] : null;
        }
        /// <summary>
        /// Counts every slot in the stream array, including empty ones.
        /// </summary>
        public int StreamCount { get { return ((IProductStreams)_lookupByNativeCode[(int)OSAccessCode.Setup_Streams]).Array.Count; } }
        /// <summary>
        /// An index inside the configured list returns that event's class. Indexes 8 and 9 beyond
        /// the list are reported as Manual, and any other index as Invalid. With ten or more
        /// configured events, 8 and 9 come from the list instead.
        /// </summary>
        public DeviceEvents.edbClassification GetEventType(byte index)
        {
            IMonitoredEvents events = _lookupBySection[(int)SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            return index < events.MonitoredEvents.Count ?
                                    events.MonitoredEvents[index].Event : 
                                    index == 8 || index == 9 ? 
                                                                DeviceEvents.edbClassification.Manual : 
                                                                DeviceEvents.edbClassification.Invalid;
        }
        #endregion
        #region Members
        public bool SupportsFactoryCal { get { return true; } }
        public bool SupportsCustomerInfo { get { return true; } }
        public uint ArchiveSize { get { return ArchiveSz; } }
        public DeviceClass DevClass { get { return DeviceClass.ClassD; } }
        public string OSCode { get { return "38F1295D-5D51-46E3-8333-8B0B9CD2F69B"; } }
        #endregion
        #region Utilities
        /// <summary>
        /// Offset of the next sample to request. ParseSampleStream advances it, and Sync copies it
        /// between instances.
        /// </summary>
        private ushort pollIndex = 0;
        /// <summary>
        /// Keeps the low 25 bits of a key, the same bits CreateKey keeps from its offset.
        /// </summary>
        public static uint GetOffsetFromKey(uint key) { return key & 0x01ffffff; }
        /// <summary>
        /// Takes the top 7 bits of a key; the unsigned shift brings in no sign bits.
        /// </summary>
        public static OSAccessCode GetAccessCode(uint key) { return (OSAccessCode)(key >> 25); }
        /// <summary>
        /// The data type sits in bits 11 to 15 of an attribute, so 0x2800 gives type 5.
        /// </summary>
        public static edbDataTypeCode GetCast(ushort attribute) { return (edbDataTypeCode)((attribute >> 11) & 31); }
        /// <summary>
        /// Masks the offset to 25 bits and places the access code above them. For example, code 3
        /// with offset 0x12345678 gives 0x00345678 | 0x06000000 = 0x06345678. Offset bits above bit
        /// 24 are dropped, and code bits above bit 6 are shifted out.
        /// </summary>
        public static uint CreateKey(OSAccessCode code, uint offset)
        {
            offset &= 0x01ffffff;
            offset |= (uint)code << 25;
            return offset;
        }
        /// <summary>
        /// Same packing as the static overload, for a raw numeric code.
        /// </summary>
        public uint CreateKey(uint code, uint offset)
        {
            offset &= 0x01ffffff;
            offset |= code << 25;
            return offset;
        }
        /// <summary>
        /// The field's CLR type is mapped by GetCast with bit position 0, so a bool field always
        /// becomes Bit0.
        /// </summary>
        public virtual ushort GetAttributes(System.Reflection.FieldInfo fi) { return CreateAttribute(GetCast(fi.FieldType,0)); }
        /// <summary>
        /// AnalysisTicks is packed as UInt16, matching its 2-byte TypeSize.
        /// </summary>
        public virtual ushort GetAttributes(edbDataTypeCode dt)
        {
            if (dt == edbDataTypeCode.AnalysisTicks)
                dt = edbDataTypeCode.UInt16;
            return CreateAttribute(dt);
        }
        public edbDataTypeCode GetDataType(ushort attr) { return GetCast(attr); }
        /// <summary>
        /// Parses the text into custInfo, serializes it into a new stream and writes it to offset 0
        /// of the customer info area. The callback receives the write's response.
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
        /// Encodes the current local time as calibration date info and writes it to offset 0 of the
        /// on-board cal code area.
        /// </summary>
        public void WriteFactoryCalCode(CommAPI.OnReceiveData callback)
        {
            byte[] rdata = Customer.CreateCalibrationDateInfo(DateTime.Now);
            MemoryStream stream = new MemoryStream(rdata);
            uint key = CreateKey(OSAccessCode.HW_On_Board_CalCode, 0);
            CommAPI.Write(myLink, null, key, stream, callback);
        }
        #endregion
        #region Methods  - Device Standard Functions
        public DeviceCore() { }
        /// <summary>
        /// A null rxSamples unregisters the sample reader. Otherwise onRxSampleQuery is registered,
        /// and requests go out only while both a callback and a chart are set.
        /// </summary>
        public void StartRecordingData(OnRecieveSamples rxSamples, MultiChannelChartRecorder chart)
        {
            rxSampleCallback = rxSamples;
            sampleChart = chart;
            if (rxSamples != null)
                CommAPI.RegisterSampleReader(new CommAPI.OnSampleQuery(onRxSampleQuery), null);
            else
                CommAPI.RegisterSampleReader(null, null);
        }
        /// <summary>
        /// Clearing both fields also makes any reply still in flight do nothing in onRxSampleData.
        /// </summary>
        public void CancelRecordingDataPoll()
        {
            rxSampleCallback = null;
            sampleChart = null;
            CommAPI.RegisterSampleReader(null, null);
        }
        #endregion
        #region Data Polling
        private MultiChannelChartRecorder sampleChart = null;
        private OnRecieveSamples rxSampleCallback;
        /// <summary>
        /// Key of the latest sample request. A reply that carries a different key is dropped as out
        /// of date.
        /// </summary>
        private uint pollKey;

        /// <summary>
        /// CommAPI calls this each time a sample request is due. With a callback and a chart set,
        /// it reads samples starting at pollIndex. If either has been cleared, it unregisters
        /// itself and polling stops.
        /// </summary>
        private void onRxSampleQuery(object asyncObj)
        {
            if (rxSampleCallback != null && sampleChart != null)
            {
                pollKey = CreateKey(OSAccessCode.OS_Sample_Data, pollIndex);
                CommAPI.ReadSamples(myLink, string.Empty, pollKey, 240,new CommAPI.OnSamplesReceived(onRxSampleData));
            }
            else
                CommAPI.RegisterSampleReader(null, null);
        }
        /// <summary>
        /// Accepts only successful replies for the latest pollKey. The live cycle is captured
        /// before parsing because a start flag in the batch replaces chart[0].LiveCycle. The report
        /// group of that captured, now finished cycle is then filled from the archive. The callback
        /// fires for every accepted batch, even one with no samples.
        /// </summary>
        private void onRxSampleData(CommAPI.ResponseCode code, MemoryStream stream, uint usedKey, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && rxSampleCallback != null && usedKey == pollKey)
            {
                if (sampleChart != null)
                {
                    MultiChannelChartRecorder.Channel.Cycle liveCycle = sampleChart[0].LiveCycle;
                    pollIndex = ParseSampleStream(stream, sampleChart[0], pollIndex, out var isNewCycle);
                    if (isNewCycle)
                        retrieveLastAnalysis(liveCycle.DeviceReport);
                    rxSampleCallback(SampleEventType.NewAnalysis, sampleChart);
                }
            }
        }
        #endregion
        #region Data Read "Get Last Cycle"
        /// <summary>
        /// Report group being filled by the archive read chain. retrieveLastAnalysis sets it, and a
        /// failed first read clears it.
        /// </summary>
        private AnalysisReportGroup updateGroup;
        /// <summary>
        /// Starts a two-step read. First it reads 4 bytes at offset 0x01000000 of the analysis
        /// archive; onAnaLastRxData1 then uses that value to read the record itself. Calling this
        /// again before the chain finishes replaces updateGroup, so the later group receives the
        /// data.
        /// </summary>
        private void retrieveLastAnalysis(AnalysisReportGroup arg)
        {
            updateGroup = arg;
            /// First read the archive pointer
            uint key = CreateKey(OSAccessCode.Device_Analysis_Archive,16777216);
            CommAPI.Read(myLink, string.Empty, key, 4, new CommAPI.OnReceiveData(onAnaLastRxData1));
        }
        /// <summary>
        /// A failed read ends the sequence before the stream is parsed.
        /// </summary>
        private void onAnaLastRxData1(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code != CommAPI.ResponseCode.Success)
            {
                updateGroup = null;
                return;
            }
            // Reads from the start of the reply, wherever the stream is positioned.
            stream.Seek(0, SeekOrigin.Begin);
            uint offset = Serialization.ReadUInt32(stream);
            // An all-ones pointer is read as record 0.
            if (offset == uint.MaxValue)
                offset = 0;
            // Record size in bytes comes from the result bit size. For example, 800 bits give 100
            // bytes, so pointer 5 reads at byte offset 500. The ushort cast keeps only 16 bits of
            // the size, and CreateKey masks the product to 25 bits.
            ushort objSize = (ushort)(updateGroup.Results.BitSize >> 3);
            uint readOffset = offset * objSize;

            /// Next read analysis data in the archive
            uint key = CreateKey(OSAccessCode.Device_Analysis_Archive,readOffset);
            CommAPI.Read(myLink, "Analysis Data", key, objSize, new CommAPI.OnReceiveData(onAnaLastRxData2));
        }
        private void onAnaLastRxData2(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            // Does nothing if the read failed or the chain has been reset.
            if(code == CommAPI.ResponseCode.Success && updateGroup != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                updateGroup.Results.Read(stream);

                #region Copy TimedEvent settings
                // Copies the timed events of the table whose index equals the result's
                // CalibrationTableID. They are appended to whatever the group already holds, with
                // no index check.
                int tableID = updateGroup.Results.CalibrationTableID;
                ITimedEventTables tables = _lookupBySection[(int)SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                updateGroup.TimedEventTable.Array.AddRange(tables.Array[tableID].Array.ToArray());
                #endregion
            }
        }
        /// <summary>
        /// Reads a calibration table into updateGroup on success. updateGroup is cleared in every
        /// case, which ends the chain.
        /// </summary>
        private void onAnaLastRxCalTable(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success && updateGroup != null)
            {
                stream.Seek(0, SeekOrigin.Begin);
                updateGroup.CalibrationTable.Read(stream);
            }
            updateGroup = null;
        }
        #endregion
        #region Sample Processing
        /// <summary>
        /// Each 4-byte word holds a reading in its upper 30 bits and a flag in its lower 2 bits.
        /// Flag 1 closes the live cycle and puts the sample first in a new cycle. Flag 2 adds the
        /// sample and then closes the cycle. Flags 0 and 3 just add the sample. For example,
        /// 0xFFFFFFF9 has flag 1 and reading -7 &gt;&gt; 2 = -2. Trailing bytes that do not fill a
        /// whole word are ignored.
        /// </summary>
        protected virtual ushort ParseSampleStream(MemoryStream stream,
            MultiChannelChartRecorder.Channel chart, ushort pollIdx, out bool newCycle)
        {
            int nSamples = (int)(stream.Length / 4);
            MultiChannelChartRecorder.Channel.Cycle cycle = chart.LiveCycle;
            newCycle = false;
            stream.Seek(0, SeekOrigin.Begin);
            // The returned index moves on by the word count and wraps at 65536 because it is a
            // ushort.
            pollIdx += (ushort)nSamples;
            while (nSamples > 0)
            {
                UInt32 value = Serialization.ReadUInt32(stream);
                Int32 reading;
                byte flags;
                #region DeviceType CodeBlock Code with (nop)
                flags = (byte)(value & 3);
                reading = (Int32)value;
                Int32 result = reading >> 2;               // Sign extend, dropping the flag bits
                if (flags == 1)
                {
                    cycle.FlagHasEnded = true;
                    // From here on, cycle refers to the new cycle, so later words in the same
                    // batch go there.
                    cycle = chart.NewCycle();
                    cycle.AddSample(0, result);
                    newCycle = true;
                }
                else if (flags == 2)
                {
                    cycle.AddSample(0, result);
                    cycle.FlagHasEnded = true;
                }
                else
                    cycle.AddSample(0, result);
                nSamples--;
                #endregion
            }
            return pollIdx;
        }
        #endregion
        #region User Archive Processing
        private void _parseUserArchive(MemoryStream stream, ArchiveReader reader)
        {
        }
        #endregion
        #region Commands

        /// <summary>
        /// Wraps the alarm setup section in a new AlarmArchive on each call.
        /// </summary>
        public IUserArchive GetAlarmFormat() { return new AlarmArchive(this[SectionCode.Setup_Alarms]); }
        /// <summary>
        /// The reader is built once with the iApp of that moment and reused afterwards.
        /// </summary>
        public void ConfigRead(OnConfigActionComplete callback)
        {
            if (_configReader == null)
                _configReader = new ConfigReader(iApp);
            _configReader.Execute(callback);
        }
        public void ConfigWrite(OnConfigActionComplete callback)
        {
            if (_configWriter == null)
                _configWriter = new ConfigWriter(iApp);
            _configWriter.Execute(callback);
        }
        /// <summary>
        /// Serializes the time as RTC data and rewinds the stream so the write starts at its first
        /// byte. The write is sent with no callback.
        /// </summary>
        public void SyncClock(DateTime dt)
        {
            Mibedor.ICE.Utilities.Formatting.RTCData rtc=
                new Mibedor.ICE.Utilities.Formatting.RTCData(dt);
            uint key = CreateKey(OSAccessCode.HW_On_Board_RTC, 0);
            MemoryStream rawData = new MemoryStream();
            rtc.Write(rawData);
            rawData.Seek(0, SeekOrigin.Begin);
            CommAPI.Write(myLink, "Clock Sync.", key, rawData, null);
        }

        /// <summary>
        /// Sends one byte, 1 or 0, to Device_Control, with the command in the low byte of the
        /// offset and bit 24 set. For example, ClearLatches with true writes 0x01 at offset
        /// 0x01000003.
        /// </summary>
        private void _systemCommand(CommandCode code, bool state)
        {
            MemoryStream rawData = new MemoryStream();
            rawData.WriteByte(state ? (byte)1 : (byte)0);
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)(byte)(0 + (byte)code))|16777216u;

            CommAPI.Write(myLink, null, key, rawData, null);
        }
        /// <summary>
        /// Stream commands use Device_Control offsets from 2 upward, so stream 0 is offset 2.
        /// Unlike _systemCommand, these offsets do not set bit 24.
        /// </summary>
        public virtual void SetStreamRun(int streamIndex, bool on, bool locked)
        {
            byte opByte = on ? (byte)StreamCode.GUISelect : (byte)0;
            if (locked)
                opByte |= (byte)StreamCode.Continuous;

            MemoryStream rawData = new MemoryStream();
            rawData.WriteByte(opByte);
            uint key = CreateKey(OSAccessCode.Device_Control, (uint)(2 + streamIndex));
            CommAPI.Write(myLink, null, key, rawData, null);
        }
        /// <summary>
        /// Releases the halt first, then writes eight zero bytes to Device_Control offset 1.
        /// </summary>
        public virtual void RunStreamSequence()
        {
            _systemCommand(CommandCode.Halt, false);
            MemoryStream rawData = new MemoryStream();
            for (int the = 0; the < 8; ++the)
                rawData.WriteByte((byte)0);

            uint key = CreateKey(OSAccessCode.Device_Control, 1);
            CommAPI.Write(myLink, null, key, rawData, null);
        }
        public virtual void ResetStreamSequence() { _systemCommand(CommandCode.AbortQueue, true); }
        public virtual void AbortCurrentStream() { _systemCommand(CommandCode.AbortStream, true); }
		public virtual void AbortAnalysis(){ _systemCommand(CommandCode.AbortAnalysis, true); }
        public virtual void HaltAnalysis() { _systemCommand(CommandCode.Halt, true); }
        public virtual void UnhaltAnalysis() { _systemCommand(CommandCode.Halt, false); }
        public virtual void ClearLatches() { _systemCommand(CommandCode.ClearLatches, true); }
        /// <summary>
        /// Turning diagnostics off always sends 0. Turning it on clamps the timeout to one byte, so
        /// 300 becomes 255.
        /// </summary>
        public void SetDiagnosticsMode(bool state, uint tmout)
        {
            if (!state)
                tmout = 0;
            else if (tmout > 255)
                tmout = 255;
            MemoryStream rawData = new MemoryStream();
            rawData.WriteByte((byte)tmout);
            uint key = CreateKey(OSAccessCode.HW_On_Board_UID, 0);
            CommAPI.Write(myLink, null, key, rawData, null);
        }
        /// <summary>
        /// The channel is the offset within the analog output area, and the float is written with
        /// Serialization.Write.
        /// </summary>
        public void SetAnalogOutput(uint channel, float value)
        {
            MemoryStream rawData = new MemoryStream();
            Serialization.Write(value, rawData);
            uint key = CreateKey(OSAccessCode.HW_On_Board_AO, channel);
            CommAPI.Write(myLink, null, key, rawData, null);
        }

        public void SetFrequencyOutput(uint channel, float value, byte PRS0, byte PRS1, UInt16 Period)
        {
            MemoryStream rawData = new MemoryStream();
            Serialization.Write(value, rawData);
            uint key = CreateKey(OSAccessCode.HW_On_Board_FO, channel);
            CommAPI.Write(myLink, null, key, rawData, null);
        }
        /// <summary>
        /// LEDs are OR-ed into the top byte of the discrete output word. For example, states 0x05
        /// and LEDs 0x03 give 0x03000005. LED bits above bit 7 shift out of the word.
        /// </summary>
        public void SetDiscreteOutputs(uint allStates, uint LEDs)
        {
            MemoryStream rawData = new MemoryStream();
            allStates |= (LEDs << 24);
            Serialization.Write((uint)allStates, rawData);
            uint key = CreateKey(OSAccessCode.HW_On_Board_DO, 0);
            CommAPI.Write(myLink, null, key, rawData, null);

            // The low LED byte is sent again in a separate LCD remote control write, after a zero
            // word and the byte 14.
            MemoryStream rawData2 = new MemoryStream();
            Serialization.Write(0u, rawData2);
            Serialization.Write((byte)14, rawData2);
            Serialization.Write((byte)LEDs, rawData2);
            uint key2 = CreateKey(OSAccessCode.OS_LCDRemoteControl, 0);
            CommAPI.Write(myLink, null, key2, rawData2, null);
        }
        /// <summary>
        /// skipCount is truncated to 16 bits and written at offset 4 of the motor area.
        /// </summary>
        public void SetMotorSpeed(int skipCount)
        {
            ushort data = (ushort)skipCount;

            MemoryStream rawData = new MemoryStream();
            Serialization.Write(data, rawData);
            uint key = CreateKey(OSAccessCode.OS_Motor,4);
            CommAPI.Write(myLink, null, key, rawData, null);
        }
        public void OverrideDiscreteOutput(uint doID, edbDOControlMode mode) { }
        #endregion
        #region Security
        /// <summary>
        /// Security counts as on only when the display section is found and its code equals 165.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                IGraphicDisplay display = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
                return display != null && display.SecurityCode == 165;
            }
        }
        /// <summary>
        /// Stores 165 to enable and 255 to disable, and returns false with no change when the
        /// display section is not found. Only the local section value changes; nothing is written
        /// to the device here.
        /// </summary>
        public bool SetSecurity(bool state)
        {
            IGraphicDisplay display = iApp[SectionCode.Setup_Display] as IGraphicDisplay;
            if(display != null)
            {
                display.SecurityCode  = state ? (byte)165 : (byte)255;
                return true;
            }
            return false;
        }
        #endregion
        #region Device Archive Logggin (calls from ArchiveService)
        /// <summary>
        /// Maps the archive to its ID and then to the matching record key. isAbsRecordIndex does
        /// not affect the result.
        /// </summary>
        public uint CreateKey(IUserArchive iArchive, uint recordOffset, bool isAbsRecordIndex)
        {
            uint key = _archiveKeyCreateKey(_getArchiveID(iArchive), (int)recordOffset);
            return key;
        }
        public uint CreateIndexKey(IUserArchive iArchive)
        {
            return _archiveKeyIndex(_getArchiveID(iArchive));
        }

        /// <summary>
        /// Alarm records are 12 bytes (two ushorts, a timestamp and a float, as AlarmArchive.Parse
        /// reads them). User records are 8 bytes plus 4 per field, so 5 fields give 28.
        /// </summary>
        public int GetArchiveRecordSize(IUserArchive iArchive)
        {
            return iArchive.Ordinal < 0 ? 12 : 8 + iArchive.Array.Count * 4;
        }
        #endregion
        #region Methodss
        /// <summary>
        /// Places the type in bits 11 to 15, so type 5 gives 0x2800. Codes of 31 and up fail the
        /// check and return 0xFFFF.
        /// </summary>
        public static ushort CreateAttribute(edbDataTypeCode dt) { return dt < (edbDataTypeCode)31 ? (ushort)((byte)dt << 11) : ushort.MaxValue; }
        /// <summary>
        /// Only the low 3 bits of the position count, so position 10 maps to Bit2.
        /// </summary>
        public static ushort CreateBitAttribute(uint bitposition)
        {
            switch (bitposition & 7)
            {
                case 0 : return CreateAttribute(edbDataTypeCode.Bit0);
                case 1: return CreateAttribute(edbDataTypeCode.Bit1);
                case 2: return CreateAttribute(edbDataTypeCode.Bit2);
                case 3: return CreateAttribute(edbDataTypeCode.Bit3);
                case 4: return CreateAttribute(edbDataTypeCode.Bit4);
                case 5: return CreateAttribute(edbDataTypeCode.Bit5);
                case 6: return CreateAttribute(edbDataTypeCode.Bit6);
                case 7: return CreateAttribute(edbDataTypeCode.Bit7);
                default: return CreateAttribute(edbDataTypeCode.Bit0);
            }
        }
        /// <summary>
        /// Keeps the low 11 bits, which lie below the data type field.
        /// </summary>
        public static ushort IsolateNonDTAttributeInfo(ushort attr) { return (ushort)(attr & 0x7ff); }
        /// <summary>
        /// Enums map to Byte and char[] maps to String; any other array is Invalid. For bool, i % 8
        /// picks the bit, so a negative i matches no case and ends as Invalid. Char maps to SByte.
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
        /// Bit types and String have no fixed width of their own and return 0. Unknown codes also
        /// return 0.
        /// </summary>
        public static int TypeSize(edbDataTypeCode dt)
        {
            switch (dt)
            {
                case edbDataTypeCode.Bit0: case edbDataTypeCode.Bit1: case edbDataTypeCode.Bit2: case edbDataTypeCode.Bit3:
                case edbDataTypeCode.Bit4: case edbDataTypeCode.Bit5: case edbDataTypeCode.Bit6: case edbDataTypeCode.Bit7:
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
        #endregion
        #region Archive Utilities
        /// <summary>
        /// Puts the archive ID at bit 8 of the index function offset, so ID 14 gives 0x0E00. The
        /// final mask clears the low 4 bits. IDs from 2^17 upward would spill into the access code
        /// bits.
        /// </summary>
        protected static uint _archiveKeyIndex(int archiveID)
        {
            uint key = CreateKey(OSAccessCode.Device_ArchiveIndex_Func, 0);
            key |= (uint)(archiveID << 8);
            key &= 0xfffffff0;
            return key;
        }
        /// <summary>
        /// The alarm archive (negative ordinal) is ID 0. User archives start at 14, so ordinals 0
        /// to 19 become IDs 14 to 33, the range _archiveKeyCreateKey expects.
        /// </summary>
        protected static int _getArchiveID(IUserArchive iArchive)
        {
            return iArchive.Ordinal < 0 ? 0 : iArchive.Ordinal + 14;
        }
        /// <summary>
        /// Change logs 8 to 11 and user logs 14 to 33 carry their ordinal at bit 20 of the offset.
        /// For example, user ordinal 3 with record 10 gives offset 0x0030000A, so record indexes
        /// must stay below 2^20. An ID that matches no branch, including 12, returns key 0.
        /// </summary>
        protected static uint _archiveKeyCreateKey(int archiveID, int recordIndex)
        {
            uint key = 0;
            if (archiveID == 0 /*Alarm*/) key = CreateKey(OSAccessCode.Device_Alarm_Archive, (uint)recordIndex);
            else if (archiveID == 1 /*Analysis*/) key = CreateKey(OSAccessCode.Device_Analysis_Archive, (uint)recordIndex);
            else if (archiveID >= 8 /*CalLog00 - CalLog03*/ && archiveID <= 11)
            {
                key = CreateKey(OSAccessCode.Device_CalTable_ChangeLog, (uint)recordIndex);
                uint ordinal = (uint)(archiveID - 8);
                key |= ordinal << 20;
            }
            else if (archiveID == 12) key = 0 /*There is no action for the LEL archive*/;
            else if (archiveID >= 14 && archiveID <= 33 /*UserLog00 - UserLog19*/)
            {
                key = CreateKey(OSAccessCode.Device_User_Archives, (uint)recordIndex);
                uint ordinal = (uint)(archiveID - 14);
                key |= ordinal << 20;
            }
            return key;
        }
        /// <summary>
        /// Returns null for a null archive, a negative index or a record at or beyond
        /// MaxRecordCount. Fields 0 and 1 keep the given type. Fields 2 and up are Float and take
        /// their object ID from Array[field - 2], or -1 when that is out of range. The field index
        /// is stored shifted left by 2, so it must stay below 512 to remain under the type bits.
        /// </summary>
        protected static IVariableAttribute _archiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
        {
            if (aObj != null && recordIndex >= 0 && fieldIndex >= 0)
            {
                if (recordIndex < aObj.MaxRecordCount)
                {
                    int arrIndex = fieldIndex - 2;
                    int oid = arrIndex < 0 || arrIndex >= aObj.Array.Count ? -1 : aObj.Array[arrIndex].ObjectID;
                    OSAccessCode ac = (OSAccessCode)(aObj.Ordinal + 72);
                    ushort attr = 0;
                    if (fieldIndex <= 1)
                        attr |= CreateAttribute(dt);
                    else
                        attr |= CreateAttribute(edbDataTypeCode.Float);
                    attr |= (ushort)((int)fieldIndex << 2);
                    return new DTVariableAttribute((IDeviceObject)iSec, 0, -1, ac, (uint)recordIndex, attr, true, oid);
                }
            }
            return null;
        }
        /// <summary>
        /// Reverses _archiveKeyCreate: the record comes from the key's offset, the field from
        /// attribute bits 2 to 10, and the type from bits 11 to 15. Alarm fields 0 to 3 map to
        /// fixed labels, prefixed with the alarm archive name and a colon when getPath is set. User
        /// archive keys give "Name#record label" or "Name::Object#record". Any other case returns
        /// null.
        /// </summary>
        protected static string _archiveKeyResolve(IDeviceApplication iApp, IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
        {
            OSAccessCode ac = (OSAccessCode)key.AreaCode;
            recordIndex = (int)GetOffsetFromKey(key.Locator);
            fieldIndex = IsolateNonDTAttributeInfo(key.Attribute);
            fieldIndex = fieldIndex >> 2; /// Correct for the type reset bits
            dt = GetCast(key.Attribute);
            string text;
            switch (ac)
            {
                case OSAccessCode.Device_Alarm_Archive:
                    switch (fieldIndex)
                    {
                        case 0: text = getPath ? string.Format("{0}:{1}",
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm,iApp),
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_Archive_EventType,iApp))
                                               : Language.Name((int)DeviceObjectTokenIDs.Message_Archive_EventType,iApp); 
                            break;
                        case 1: text = getPath ? string.Format("{0}:{1}",
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm,iApp),
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_Archive_AlarmSetupIndex,iApp))
                                               : Language.Name((int)DeviceObjectTokenIDs.Message_Archive_AlarmSetupIndex,iApp);
                            break;
                        case 2: text = getPath ? string.Format("{0}:{1}",
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm,iApp),
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_Archive_AlarmChannel,iApp))
                                               : Language.Name((int)DeviceObjectTokenIDs.Message_Archive_AlarmChannel,iApp);
                            break;
                        case 3: text = getPath ? string.Format("{0}:{1}",
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm,iApp),
                                                               Language.Name((int)DeviceObjectTokenIDs.Message_Archive_EventDefinitionTrigger,iApp))
                                               : Language.Name((int)DeviceObjectTokenIDs.Message_Archive_EventDefinitionTrigger,iApp);
                            break;
                        default: text = null;
                            break;
                    }
                    break;
                case OSAccessCode.Device_User_Archives:
                    // The user archive number is read from bit 20 upward of the area offset.
                    int uArchiveIndex = (int)(key.AreaOffset >> 20);
                    IUserArchives uArchives = iApp[SectionCode.Setup_Archives_User] as IUserArchives;
                    IUserArchive uArchive = uArchives.UserArchives[uArchiveIndex];
                    if (uArchive != null)
                    {
                        // The archive number in bits 20 to 23 is cleared before the record offset is taken.
                        recordIndex = (int)GetOffsetFromKey(key.Locator & 0xFF0FFFFF);
                        fieldIndex = IsolateNonDTAttributeInfo(key.Attribute);
                        fieldIndex = fieldIndex >> 2; /// Correct for the type reset bits
                        dt = GetCast(key.Attribute);

                        recordIndex += 1; // account for the index of the header record
                        // Field 0 is the timestamp, labelled according to its Time, Date or DateUS
                        // type. Field 1 is the comment. Higher fields name the archive object at
                        // field - 2. getPath has no effect in this branch.
                        if (fieldIndex < 1)
                        {
                            int tsToken = 0;
                            switch(dt)
                            {
                                case edbDataTypeCode.Time: tsToken = (int)DeviceObjectTokenIDs.Archives_User_LogArchiveTimestamp_Time; break;
                                case edbDataTypeCode.Date: tsToken = (int)DeviceObjectTokenIDs.Archives_User_LogArchiveTimestamp_Date; break;
                                case edbDataTypeCode.DateUS: tsToken = (int)DeviceObjectTokenIDs.Archives_User_LogArchiveTimestamp_US; break;
                                default:tsToken = (int)DeviceObjectTokenIDs.Archives_User_LogArchiveTimestamp; break;
                            }
                            text = string.Format("{0}#{1} {2}", uArchive.Name, recordIndex,
                                                Language.Name(tsToken,iApp));
                        }
                        else if (fieldIndex < 2)
                            text = string.Format("{0}#{1} {2}", uArchive.Name, recordIndex,
                                                Language.Name((int)DeviceObjectTokenIDs.Archives_User_Comment,iApp));
                        else
                            try
                            {
                                text = string.Format("{0}::{1}#{2}", uArchive.Name,
                                                     uArchive.Array[fieldIndex - 2].ObjectName, recordIndex);
                            }
                            catch(Exception ex)
                            {
                                // A field index beyond the archive's array ends up here; the
                                // exception is posted and the text is null.
                                Program.PostException(ex, true);
                                text = null;
                            }
                    }
                    else
                        text = null;
                    break;
                default: text = null; break;
            }
            return text;
        }
        #endregion
        #region In-Class ArchiveObject Definitions
        /// <summary>
        /// Represents the device alarm log: fixed 12-byte records, at most 1024 of them, with three
        /// fixed item attributes. Parse turns raw bytes into archive records whose text comes from
        /// GetEventTriggerText.
        /// </summary>
        private class AlarmArchive : DeviceObject, IUserArchive
        {
            public const int MaxRecs = 1024;
            [ObjectID((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm)]
            [DeviceArray(typeof(DTVariableAttributeAlarm), 3, false, false, false)]
            private DTArray<IVariableAttribute> items;
            #region Members - IArchiveObject
            public string Name { get { return Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm,App); } set { } }
            public int MaxRecordCount { get { return MaxRecs; } set { } }
            /// <summary>
            /// 1024 records of 12 bytes each, which is 12288 bytes.
            /// </summary>
            public long ConsumedArea { get { return 12 * 1024; } }
            #endregion
            #region Members
            public TDeviceArray<IVariableAttribute> Array { get { return items; } }
            public int SizeOfRecord { get { return 12; } }
            #endregion
            #region Methods
            /// <summary>
            /// Reads whole 12-byte records in order: target ID, event, timestamp and value. The
            /// first record with an invalid timestamp stops parsing, so later records are ignored.
            /// Record numbers come from list.Count, so they continue across calls that share a
            /// list.
            /// </summary>
            public void Parse(MemoryStream stream, List<IArchiveRecord> list)
            {
                int nRecords = (int)(stream.Length / 12);
                if (nRecords > 0)
                {
                    for (int iter = 0; iter < nRecords; iter++)
                    {
                        ushort targetIDof = Serialization.ReadUInt16(stream);
                        ushort alarmEvent = Serialization.ReadUInt16(stream);
                        UInt32 timestamp = Serialization.ReadUInt32(stream);
                        float value = Serialization.ReadSingle(stream);
                        if (DTTimestamp.IsValidTimestamp(timestamp))
                        {
                            ArchiveReader.Record r = new ArchiveReader.Record(list.Count, timestamp, alarmEvent, 
                                                new object[]{ GetEventTriggerText(targetIDof, alarmEvent, value,App) });
                            list.Add(r);
                        }
                        else
                            break;
                    }
                }
            }
            public AlarmArchive(IDeviceSection pISec)
                : base((IDeviceObject)pISec, (int)DeviceObjectTokenIDs.Message_LogArchives_Alarm, 0, -1, null)
            {
                // The three item slots are filled between BeginUpdate and CancelUpdates on the
                // application.
                App.BeginUpdate();
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 0, 0,null), 0);      // Alarm ID, this is the ModbusSlave index
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 6, 1,null), 1);      // If 1, yield text "Alarm On (On)" else "Alarm On (Off)"
                items.SetItem(new DTVariableAttributeAlarm(pISec, -1, 12, 2,null), 2);     // Indicate Channel Index for Continuous of Burst
                App.CancelUpdates();
            }
            public override string ToString() { return Language.Name((int)DeviceObjectTokenIDs.Message_LogArchives_Alarm, App); }
            #endregion
            #region Methodss - Utilities

            /// <summary>
            /// The high byte of the target ID picks the source kind and the low byte its index. For
            /// example, 0x0103 is discrete input 3 and goes to _diFmt, while 0x02 and 0x03 both
            /// mean a digital indicator. Kinds above 0x07 return language token 244.
            /// </summary>
            private static string GetEventTriggerText(ushort targetID, ushort trigger, float value, IDeviceApplication iApp)
            {
                byte quadIndex = (byte)((targetID >> 8)&0xff);
                byte objectIndex = (byte)(targetID & 0xff);
                switch (quadIndex)
                {
                    case 0x00: return _almFmt(objectIndex, trigger, value, iApp);
                    case 0x01: return _diFmt(objectIndex, trigger, value, iApp);
                    case 0x02:
                    case 0x03: return _lcdFmt(Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Indicator_Digital,iApp), 
                                         objectIndex, trigger, value, iApp);
                    case 0x04: return _lcdFmt(Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Indicator_Numeric,iApp), 
                                         objectIndex, trigger, value, iApp);
                    case 0x05: return _modbusFmt(objectIndex, trigger, value, iApp);
                    case 0x06: return _uiFmt(objectIndex, trigger, value,iApp);
                    case 0x07: return _tmrFmt(objectIndex, trigger, value, iApp);
                    default: return Language.Name(244);
                }
            }
            /// <summary>
            /// True only for the eight single-bit types.
            /// </summary>
            private static bool _isDiscrete(edbDataTypeCode dtc)
            {
                switch (dtc)
                {
                    case edbDataTypeCode.Bit0: case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2: case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4: case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6: case edbDataTypeCode.Bit7:
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Trigger 0 reads as off-to-on; any other value reads as on-to-off.
            /// </summary>
            private static string _codeTxt(ushort trigger, IDeviceApplication iApp)
            {
                return trigger == 0 
                        ? Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_OffToOn,iApp) 
                        : Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_OnToOff,iApp);
            }
            /// <summary>
            /// When no alarm setup is found, the text falls back to the 1-based channel number and
            /// an empty path, and the alarm is treated as analog. Discrete alarms show the value as
            /// 0 or 1; others show the formatted float.
            /// </summary>
            private static string _almFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                #region Define Session Specific Variables
                const string alarmText = "{0} - {1} {2}, {3} = {4}";
                #endregion
                IAlarm setup = ((IAlarms)iApp[(uint)SectionCode.Setup_Alarms]).AlarmSetups[channel];
                string txt = setup != null ? setup.Desc: (channel + 1).ToString();
                string refObjPath = setup != null ? setup.Key.ObjectPath : string.Empty;
                bool isDiscrete = setup != null ? _isDiscrete(DeviceCore.GetCast(setup.Key.Attribute)) : false;
                if (isDiscrete)
                    return string.Format(alarmText, Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Alarm,iApp), 
                                             txt, _codeTxt(trigger, iApp), refObjPath, value == 0 ? 0 : 1);
                else
                    return string.Format(alarmText, Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Alarm,iApp), 
                                             txt, _codeTxt(trigger, iApp), refObjPath, DTSingle.Format(value));

            }
            /// <summary>
            /// Bypass inputs add the bypass-mode label after the direction. Acknowledge inputs show
            /// the non-latching label instead of a direction. Other modes, and inputs with no
            /// setup, show only the direction.
            /// </summary>
            private static string _diFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDiscreteIn setup = ((IDiscreteIns)iApp[(uint)SectionCode.Setup_DigitalInputs]).DiscreteInputs[channel];
                string txt = setup != null ? setup.Name : (channel + 1).ToString();
                switch (setup != null ? setup.Mode : edbInputDiscreteAction.Standard)
                {
                    case edbInputDiscreteAction.Bypass:
                        return string.Format("{0} {1} {2} {3}", Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Input,iApp), 
                                                                txt, _codeTxt(trigger, iApp),
                                                                Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_BypassMode,iApp));
                    case edbInputDiscreteAction.Acknowledge:
                        return string.Format("{0} {1} {2}", Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Input,iApp), 
                                                            txt, 
                                                            Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_NonLatchingMode,iApp));
                    default:
                        return string.Format("{0} {1} {2}", Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Input,iApp),
                                                            txt, _codeTxt(trigger, iApp));
                }
            }
            /// <summary>
            /// A channel past the display item array gives the title, the direction and the
            /// bypass-mode label. Discrete items show title, direction and object path. Other items
            /// show the LCD trigger label, the path and the value.
            /// </summary>
            private static string _lcdFmt(string title, byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                #region Define Session Specific Variables
                const string disReg = "{0} {1} {2}";
                const string anaReg = "{0} {1} {2} = {3}";
                #endregion
                IDisplayItems sDisplay = iApp[(uint)SectionCode.Setup_DisplayItems] as IDisplayItems;
                if (channel >= sDisplay.Array.Length)
                    return string.Format(disReg, title, _codeTxt(trigger, iApp),
                                                 Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_BypassMode,iApp));
                IDisplayItem setup = sDisplay.Array[channel];
                string txt = setup != null ? setup.Caption : (channel + 1).ToString();
                string refObjPath = setup != null ? setup.Key.ObjectPath : string.Empty;
                bool isDiscrete = setup != null ? _isDiscrete(DeviceCore.GetCast(setup.Key.Attribute)) : false;
                if (isDiscrete)
                    return string.Format(disReg, title, _codeTxt(trigger, iApp), refObjPath);
                else
                    return string.Format(anaReg, title, Language.Name((int)DeviceObjectTokenIDs.Archives_Events_TriggerDescription_LCD,iApp), 
                                                refObjPath, DTSingle.Format(value));

            }
            /// <summary>
            /// The trigger packs a register index in its upper bits and a direction in bit 0, so 5
            /// means register 2 with direction bit 1. Channels 0 to 3 name one port numbered from
            /// 1; higher channels use the label for all ports. Analog registers always show the
            /// on-to-off text.
            /// </summary>
            private static string _modbusFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                #region Define Session Specific Variables
                const string discreteText = "{0} {1} {2}";
                const string analogText = "{0} {1} {2} = {3}";
                #endregion
                IModbusSlave sMBMaster = iApp[(uint)SectionCode.Setup_Communications] as IModbusSlave;
                int index = trigger >> 1;
                IVariableAttribute key = sMBMaster.Array[index];
                int alias = sMBMaster.GetAlias(index);
                string txt = (channel < 4) ? string.Format("{0} {1}", 
                                                           Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Modbus_Multiple,iApp), 
                                                           channel+1) : 
                                                           Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Modbus_All,iApp);
                string mbDesc = string.Format("{0}, {1} ({2})", txt, 
                                              Language.Name((int)DeviceObjectTokenIDs.Archives_Events_TriggerDescription_Modbus,iApp), alias);
                string objPath = key != null ? key.ObjectPath : Language.Name(244,iApp);
                bool isDiscrete = key != null ? _isDiscrete(DeviceCore.GetCast(key.Attribute)) : false;
                if (isDiscrete)
                    return string.Format(discreteText, mbDesc, 
                                                       _codeTxt((byte)(trigger & 1), iApp), 
                                                       objPath);
                else
                    return string.Format(analogText, mbDesc,
                                                     _codeTxt(1,iApp),
                                                     objPath, DTSingle.Format(value));
            }
            private static string _uiFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                IDeviceSection sCtlValue = iApp[SectionCode.Device_Control];
                string txt = channel < 4 ? string.Format("{0} {1}", Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Modbus_Multiple,iApp), 
                                            channel + 1) : Language.Name((int)DeviceObjectTokenIDs.Message_EventTrigger_Modbus_All,iApp);
                string code = _codeTxt((byte)(trigger & 1), iApp);
                uint ctlItem = (uint)trigger >> 1;
                ushort val = DeviceCore.CreateBitAttribute(ctlItem);
                DTVariableAttribute setup = new DTVariableAttribute((IDeviceObject)sCtlValue, 0, 0, OSAccessCode.Device_Control,
                                                                    ctlItem >> 3, val, false, -1);
                return string.Empty;
            }
            /// <summary>
            /// Channel 0 and any other channel use different labels. The direction text is always
            /// the off-to-on label.
            /// </summary>
            private static string _tmrFmt(byte channel, ushort trigger, float value, IDeviceApplication iApp)
            {
                #region Define Session Specific Variables
                const string discreteText = "{0} {1} {2}";
                string txt = channel == 0
                                 ? Language.Name((int)DeviceObjectTokenIDs.Legacy_Main_EventViewer, iApp)
                                 : Language.Name((int)DeviceObjectTokenIDs.Message_ExpirationsgMode, iApp);
                #endregion

                return string.Format(discreteText, Language.Name((int)DeviceObjectTokenIDs.Archives_Events_TriggerDescription_Timed,iApp),
                                                   _codeTxt(0, iApp), txt);
            }
            #endregion
        }
        #endregion
        #region In-Class DataStructure Definitions
        /// <summary>
        /// Meta data that is used in generating operational reports on diagnostic modules that take their data from analytical result records.
        /// The member Stream array is in sync with the device streams array.
        /// </summary>
        protected class StreamStatisitics
        {// Container Class -- Container for Diagnostic Report (analytics); always derives from AnalysisData
            #region Container Classes
             /// <summary>
            /// Data holder for the concenration related data of each analysis under inspection.
            /// </summary>
            public struct ComponentRecord
            {
                public string Name;
                public List<float> ComponentValues;
                public List<float> ComponentsRF;
                public float CalGas;
                public float FullScale;
            }
            #endregion
            #region Members
            /// <summary>
            /// Matched against Results.StreamID by Get to find this stream's entry.
            /// </summary>
            public int StreamID;
            public string Name;
            public ComponentRecord[] Rows;
            #endregion
            #region Constructors
            /// <summary>
            /// Lays out one row per analysis row, then a Total row, then one row per physical
            /// constant. For example, 3 components and 2 constants give 6 rows, with Total at index
            /// 3. Update must add values in this same order.
            /// </summary>
            public StreamStatisitics(AnalysisData ad)
            {
                StreamID = ad.RptGroup.Results.StreamID;
                Name = _fmtStreamName(ad.RptGroup.Results.Section.App, StreamID);
                int l = ad.Rows.Length + ad.CstIndexes.Length;
                Rows = new ComponentRecord[l + 1 /*Total Row*/];
                // Only ComponentValues is created here; the other list fields of ComponentRecord
                // stay null.
                for (int iter = 0; iter < Rows.Length; iter++)
                    Rows[iter].ComponentValues = new List<float>();

                // Set component names
                int index = 0;
                // Component names come from the pivot table by each row's PivotID, then the Total
                // label, then the physical property names picked by CstIndexes.
                IPivotTable pvtTbl = ad.RptGroup.IApp[(uint)SectionCode.Setup_Pivot_Table] as IPivotTable;
                for (int outer = 0; outer < ad.Rows.Length; outer++)
                    Rows[index++].Name =  pvtTbl.PivotItems[ad.Rows[outer].PivotID].ObjectName;
                Rows[index++].Name = Language.Name((int)DeviceObjectTokenIDs.Message_AnalyisDump_RowLabel_Total);
                IPhysicalProperties physCal = ad.RptGroup.Results.Section.App[(uint)SectionCode.Setup_Properties] 
                                              as IPhysicalProperties;
                for (int outer = 0; outer < ad.CstIndexes.Length; outer++)
                {
                    IPhysicalProperty phyProp = physCal.Properties[ad.CstIndexes[outer]];
                    Rows[index++].Name = phyProp.ObjectName;
                }
            }
            #endregion
            #region Methods
            /// <summary>
            /// Appends one value per row, in the constructor's order: normalized or unnormalized
            /// component values, the total, then each physical total. Any exception, such as a row
            /// count that differs from construction, is posted rather than thrown. That can leave
            /// rows with unequal numbers of values.
            /// </summary>
            public void Update(AnalysisData ad, bool isNormalized)
            {
                try
                {
                    int index = 0;
                    if (isNormalized)
                    {
                        for (int scan = 0; scan < ad.Rows.Length; scan++)
                            Rows[index++].ComponentValues.Add(ad.Rows[scan].NValue);
                    }
                    else
                    {
                        for (int scan = 0; scan < ad.Rows.Length; scan++)
                            Rows[index++].ComponentValues.Add(ad.Rows[scan].UValue);
                    }
                    // The total row always receives UTotal, even when isNormalized is set.
                    Rows[index++].ComponentValues.Add(ad.UTotal);
                    for (int scan = 0; scan < ad.CstIndexes.Length; scan++)
                        Rows[index++].ComponentValues.Add(ad.GetPhyTotal(scan));
                }
                catch (Exception ex)
                {
                    Program.PostException(ex, true);
                }
            }
            #endregion
            #region Static members
            /// <summary>
            /// Searches linearly by stream ID. A miss creates a new entry from ad and appends it,
            /// so the list keeps the order in which streams were first seen.
            /// </summary>
            public static StreamStatisitics Get(AnalysisData ad, List<StreamStatisitics> list)
            {
                for (int iter = 0; iter < list.Count; iter++)
                {
                    if (list[iter].StreamID == ad.RptGroup.Results.StreamID)
                        return list[iter];
                }
                list.Add(new StreamStatisitics(ad));
                return list[list.Count - 1];
            }
            #endregion
        }
        /// <summary>
        /// This container class is designed for inorder statement execution.
        /// </summary>
        protected struct AnalysisData
        {// Container Class -- Container for Diagnostic Report (analytics)
            #region Container Classes
            /// <summary>
            /// Holder for important properties of a single analysis result report.
            /// </summary>
            public struct Record
            {
                public int PivotID;
                public float UValue;
                public float NValue;
                public float[] Physicals;
                public float Gain;
                public float CalGas;
                public float FullScale;
                #region Constructors
                /// <summary>
                /// This constructor copies the PivotID & sets all other members to their initial state. The exception
                /// are the Physicals array which is left as a null ref.
                /// </summary>
                /// <param name="pvtID">The target record's report id.</param>
                public Record(int pvtID)
                {
                    PivotID = pvtID;
                    NValue = UValue = 0;
                    Physicals = null;
                    CalGas = FullScale = Gain = 0;
                }
                #endregion
                #region Methods
                /// <summary>
                /// Copies only PivotID; the values and Physicals start over from their initial
                /// state.
                /// </summary>
                public Record Clone()
                {
                    Record r = new Record(PivotID);
                    return r;
                }
                /// <summary>
                /// Physicals[i] is NValue percent of constant phyIndicies[i] for this pivot. For
                /// example, NValue 25 and constant 40 give 25 × 0.01 × 40 = 10. Record is a struct,
                /// so call this on the array element itself (Rows[i].CollectData) for the result to
                /// be kept.
                /// </summary>
                public void CollectData(int[] phyIndicies, IPhysicalProperties rows)
                {
                    Physicals = new float[phyIndicies.Length];
                    for (int iter = 0; iter < phyIndicies.Length; iter++)
                    {
                        float val = rows.Properties[phyIndicies[iter]].Constants[PivotID];
                        Physicals[iter] = NValue * 0.01f * val;
                    }
                }
                #endregion
            }
            #endregion
            #region Members
            /// <summary>
            /// Strong typed reference to an analytical report result.
            /// </summary>
            public AnalysisReportGroup RptGroup;
            /// <summary>
            /// Array of indexes for the physical properties.
            /// </summary>
            public int[] CstIndexes;
            /// <summary>
            /// Report of component contents.
            /// </summary>
            public Record[] Rows;
            /// <summary>
            /// Both totals start at 0 and are not computed by this struct.
            /// </summary>
            public float UTotal;
            public float NTotal;
            #endregion
            #region Constructor
            /// <summary>
            /// This constuctor populates this.Rows from the calibration table of the report group.
            /// </summary>
            /// <param name="grp">A base reference to the analytical report.</param>
            public AnalysisData(AnalysisReportGroup grp)
            {
                // AnalysisData is a struct, so a copy shares the Rows and CstIndexes arrays but
                // has its own totals.
                RptGroup = grp;
                // Starts empty, so GetPhyTotal returns 0 until indexes are assigned.
                CstIndexes = new int[0];
                Rows = _initRows(grp);
                UTotal = NTotal = 0;
            }
            #endregion
            #region Methods
            /// <summary>
            /// Sums column col over all rows. CollectData must have run on every row first, because
            /// Physicals is null until then. An out-of-range column gives 0.
            /// </summary>
            public float GetPhyTotal(int col)
            {
                float value = 0;
                if (col >= 0 && col < CstIndexes.Length)
                {
                    for (int iter = 0; iter < Rows.Length; iter++)
                        value += Rows[iter].Physicals[col];
                }
                return value;
            }
            #endregion
            #region Methodss
            /// <summary>
            /// Creates one record per calibration table entry, in table order, each carrying only
            /// its PivotID.
            /// </summary>
            private static Record[] _initRows(AnalysisReportGroup grp)
            {
                Record[] outArr = new Record[grp.CalibrationTable.Array.Count];
                for (int iter = 0; iter < outArr.Length; iter++)
                    outArr[iter] = new Record(grp.CalibrationTable.Array[iter].PivotID);
                return outArr;
            }
            #endregion
        }
        #endregion
    }
}
