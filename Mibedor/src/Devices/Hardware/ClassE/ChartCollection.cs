using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.Devices.Hardware.ClassE {
    /// <summary>
    /// Reads archived chart headers newest first, walking the device ring buffer backwards from a
    /// start index.
    /// </summary>
    class ChartCollection {
        private const int stdRecordMax = 1200 + 320;
        private const int calRecordMax = 10 + 10;
        // threadKey for type commands
        private const int threadKeyArchiveID = 95;
        private IDeviceApplication iApp;
        #region private fields
        // Are all the headers decoded and consumed?
        private bool isComplete = false;
        // true: Contains calibration chart collection\n;false: Contains regular chart group.
        private bool isCal;
        // The previous index on this device for updateing the offset.
        private UInt16 currentIndex;
        // Storage of 'ArchivedChartInformation's, in the order they were recieved in the IMEI updates.
        private List<ArchivedChartInformation> hdrs = new List<ArchivedChartInformation>();
        // Maximum records of association
        private int maxRecords;
        // Number of records to read
        private int numToRead;
        #endregion
        #region public properties
        public bool IsComplete {
            get { return isComplete; }
        }
        public bool IsCalGroup {
            get { return isCal; }
        }
        #endregion

        #region public methods
        public void StartJob(int index, int count) {
            // Negative indexes count back from the end of the ring.
            while (index < 0)
                index += maxRecords;
            // Reading starts at the slot before the given index; index 0 wraps to the last slot.
            if (index > 0)
                currentIndex = (UInt16)(index - 1);
            else
                currentIndex = (UInt16)(maxRecords - 1);
            numToRead = count;
            isComplete = false;
            hdrs.Clear();
        }
        public void RestartJob(int count) {
            numToRead += count;
            // Requests can never exceed the ring size.
            if (numToRead >= maxRecords)
                numToRead = maxRecords;
            isComplete = (hdrs.Count >= numToRead);
        }
        public UInt32 NextHeader(out UInt16 count) {
            int rCount = numToRead - hdrs.Count;
            // At most 16 headers of 16 bytes, 256 bytes, per request.
            if (rCount > 16 ) rCount = 16;
            count = (UInt16)(rCount * 16);
            int rIndex = currentIndex - hdrs.Count;
            if (rIndex < 0)
                rIndex += maxRecords;
            UInt32 dvObj = (UInt32)(rIndex);
            if (isCal)
                dvObj |= 0x00010000;
            return iApp.CreateKey(threadKeyArchiveID, dvObj);
        }
        public void Decode(Stream stream) {
            int tIndex = currentIndex - hdrs.Count;
            // Headers are 16 bytes each; a trailing partial header is ignored.
            int readMax = (int)(stream.Length / 16);
            for (int index = 0; index < readMax; index++) {
                if (tIndex < 0)
                    tIndex += maxRecords;
                // Byte-wise tracking buffer to assist getting the whole chart
                hdrs.Add(new ArchivedChartInformation(this.iApp, tIndex, stream));
                tIndex--;
            }
            if (hdrs.Count >= numToRead)
                isComplete = true;
        }
        public List<ArchivedChartInformation> Headers {
            get { return hdrs; }
        }
        #endregion
        public ChartCollection(IDeviceApplication pIApp, bool pIsCal) {
            this.iApp = pIApp;
            this.isCal = pIsCal;
            if (this.isCal)
                maxRecords = calRecordMax;
            else
                maxRecords = stdRecordMax;
        }
    }
}
