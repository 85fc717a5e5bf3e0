using System;
using System.IO;

namespace Mibedor.Devices.Hardware.ClassE {
    /// <summary>
    /// One archived chart header plus the state for fetching its sample and analysis data in
    /// 256-byte chunks.
    /// </summary>
    class ArchivedChartInformation {
        // 1200 RECORDS_PER_GROUP (std charts) & 10 RECORDS_PER_GROUP_CAL
        private const uint recordSz = 1024 * 84;            // The size of each record.
        private const uint recordDataOffset = 1024 * 83;
        private const UInt32 ofsNVRAM_Indexes = 1024 * 5 / 64;
        private   IDeviceApplication    iApp;
        #region private fields
        // Independed Offset of this record's data block after downloads have been processed.
        private UInt32 absIndex;
        // Offset nearest the current spot in IMEI data that this record can be found (aligned to ks)
        private UInt32 absOffset;
        // Second offset nearest the current spot in IMEI data that this record can be found (aligned to 256 bytes)
        private UInt32 smplChunkIndex;
        // Number of chunks (256 bytes) of record containing sample data
        private UInt32 smplChunkCount;
        // Counter of the number of analysis bytes requested
        private UInt32 absByteCount;
        // Byte-wise storage of this record's associated IMEI data.
        private Stream streamSamples;
        // Byte-wise storage of this record's associated IMEI data.
        private Stream streamAnalysis;
        private Hybrid.ArchivedAnalysisData package = null;

        // DIAG / hyperflow’s TimeStamp, represented as an unsigned integer
        private UInt32 timestamp;
        // DIAG / hyperflow’s number of 15 Hz ticks between HYDRA’s last scheduled 
        // valve injection and its next scheduled valve Injection
        // [original, scheduled analysis cycle time]
        private UInt16 scheduledTicks15Hz;
        // DIAG / hyperflow’s number of 15 Hz ticks between HYDRA’s last scheduled 
        // valve injection and the actual time thatValcoDAQ was started
        // [original, actual analysis cycle time]
        private UInt16 elapsedTicks15Hz;
        // DIAG / hyperflow’s 15 Hydra’s sub-second timestamp remainder (hundreds of milliseconds)
        private Byte tsFrac;
        // DIAG / hyperflow’s Analysis ID byte
        private Byte analysisID;
        // DIAG / hyperflow’s Stream ID byte
        private Byte streamID;
        // DIAG / hyperflow’s Slot ID byte
        private Byte slotID;
        // DIAG / hyperflow’s Analysis maximum number of this run
        private Byte runMaximum;
        // DIAG / hyperflow’s Analysis index of this run
        private Byte runIndex;
        // DIAG / hyperflow’s Normal flag event
        private Byte normflagEvent;
        // DIAG / hyperflow’s number of named components [n <= 25]
        private Byte numComponent;
        #endregion
        #region public properties
        public Hybrid.ArchivedAnalysisData Package {
            get { return package; }
        }
        public bool IsSampleJobDone {
            get { return isSampleJobDone; }
        }
        public bool IsAnalysisJobDone {
            get { return isAnaJobDone; }
        }
        public UInt32 AbsIndex {
            get { return absIndex; }
        }
        public String CycleTime {
            get { return DTAnalysisTicks15.FormatAsSecondsOnly(elapsedTicks15Hz); }
        }
        public int StreamID {
            get { return streamID; }
        }
        public String StreamName {
            get {
                if (streamID < iApp.StreamCount)
                    return iApp.GetStream(streamID).Name;
                return null;
            }
        }
        public String AnalysisType {
            get {
                if (streamID < iApp.StreamCount) {
                    switch (iApp.GetStream(streamID).StrType) {
                        case edbProductStreamType.Baseline: return "Cal.";
                        case edbProductStreamType.Calibration: return "Cal";
                        case edbProductStreamType.Process: return "Run";
                        case edbProductStreamType.Reference: return "Ref";
                    }
                }
                return "Unknown";
            }
        }
        public uint Timestamp {
            get { return timestamp; }
        }
        public String Date {
            get { return dt.ToLongDateString(); }
        }
        public String Time {
            get { return dt.ToShortTimeString(); }
        }
        public int TotalChunks {
            // Sample chunks plus the four 256-byte analysis chunks.
            get { return (int)smplChunkCount + 4; }
        }
        public int CurrentChunk {
            get {
                if (isSampleJobDone)
                    return (int)smplChunkIndex + (int)(absByteCount / 256);
                else
                    return (int)smplChunkIndex;
            }
        }
        public bool IsValid {
            get {
                // A record counts as valid only when its stream exists, the elapsed time is over
                // 150 ticks (10 s at 15 Hz) and there are fewer than 128 components.
                if (streamID < iApp.StreamCount)
                    if (elapsedTicks15Hz > 150)
                        if (numComponent < 128)
                            return true;
                return false;
            }
        }
        #endregion

        // Marked 'true' when 'streamSamples' contains all the data chunks it needs.
        private bool isSampleJobDone = false;
        // Marked 'true' when 'streamAnalysis' contains all the data chunks it needs.
        private bool isAnaJobDone = false;
        DateTime dt;

        /// <summary>
        /// Reads one 16-byte header; the field order must match the device layout.
        /// </summary>
        public ArchivedChartInformation(IDeviceApplication pIApp, int index, System.IO.Stream stream) {
            this.iApp = pIApp;
            this.absIndex = (uint)index;
            this.timestamp = Utilities.Serialization.ReadUInt32(stream);
            this.scheduledTicks15Hz = Utilities.Serialization.ReadUInt16(stream);
            this.elapsedTicks15Hz = Utilities.Serialization.ReadUInt16(stream);
            this.tsFrac = Utilities.Serialization.ReadByte(stream);
            this.analysisID = Utilities.Serialization.ReadByte(stream);
            this.streamID = Utilities.Serialization.ReadByte(stream);
            this.slotID = Utilities.Serialization.ReadByte(stream);
            this.runMaximum = Utilities.Serialization.ReadByte(stream);
            this.runIndex = Utilities.Serialization.ReadByte(stream);
            this.normflagEvent = Utilities.Serialization.ReadByte(stream); ;
            this.numComponent = Utilities.Serialization.ReadByte(stream);
            this.dt = DTTimestamp.ConvertToDateTime(timestamp, DeviceClass.ClassE);
        }

        public void StartCollection(uint baseAddress) {
            isSampleJobDone = false;
            isAnaJobDone = false;
            // Converts the byte address into a 256-byte chunk number; record 2 at base 0 starts at
            // chunk 672.
            absOffset = (baseAddress + (absIndex * recordSz)) / 256;
            absByteCount = 0;
            smplChunkIndex = 0;
            // One chunk per 42 ticks plus one; 1000 ticks gives 24 chunks.
            smplChunkCount = (uint)((this.elapsedTicks15Hz / 42) + 1);
            streamSamples = new MemoryStream();
            streamAnalysis = new MemoryStream();
        }

        public UInt32 NextSampleChunk(out UInt16 count) {
            // After the last chunk, a further call marks the job done and returns count 0.
            if (smplChunkIndex < smplChunkCount) {
                count = 256;
                UInt32 threadSecKey = absOffset + smplChunkIndex;
                ++smplChunkIndex;
                return iApp.CreateKey(75, threadSecKey);
            }
            else {
                isSampleJobDone = true;
                count = 0;
                return 0;
            }
        }

        public void UpdateSampleData(System.IO.Stream stream) {
            byte[] bytes = new byte[256];
            // The return value is not checked, so a short read leaves zeros in the tail.
            stream.Read(bytes, 0, 256);
            streamSamples.Write(bytes, 0, 256);

        }

        public UInt32 NextAnalyisChunk(out UInt16 count) {
            if (absByteCount < 1024) {
                count = 256;
                // The last 1 KB of the record: chunks 332 to 335 counted from its start.
                UInt32 threadSecKey = absOffset + (recordSz / 256) - 4 + (absByteCount / 256);
                absByteCount += 256;
                return iApp.CreateKey(75, threadSecKey);
            }
            else {
                isAnaJobDone = true;
                count = 0;
                return 0;
            }
        }

        public void UpdateAnlaysisData(System.IO.Stream stream) {
            byte[] bytes = new byte[256];
            stream.Read(bytes, 0, 256);
            streamAnalysis.Write(bytes, 0, 256);
        }

        public void CreatePackage() {
            package = new Hybrid.ArchivedAnalysisData(iApp, this.elapsedTicks15Hz);
            package.Read(streamAnalysis);
            package.DecodeSamples(streamSamples, this.elapsedTicks15Hz);
        }
    }
}
