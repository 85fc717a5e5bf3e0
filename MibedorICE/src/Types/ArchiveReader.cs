/*
 * Reads records from a device's user archive over its communication link, either a fixed count
 * from a starting index or every record inside a time window, and collects them in a list that a
 * UI consumer drains with Next. Launch starts a chain of asynchronous reads: ClassE links first
 * send an init read through ArchiveRepeatReader, while other links first fetch the device's
 * current archive index. Index mode then reads batches until the requested count is reached. Time
 * mode first binary-searches the archive for a block that spans the window's start and then reads
 * onward until the window's end is passed. The callback passed to the constructor is invoked after
 * each received batch and on termination, and the optional progress bar and label show status
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Mibedor.ICE;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Devices.ClassE;


namespace Mibedor.ICE.Types
{
    internal class ArchiveReader
    {
        /// <summary>
        /// Set by the constructor that is used and read by every callback to choose between
        /// count-limited and time-window reading.
        /// </summary>
        private enum HuntMethod
        {
            ByIndex,
            ByTimestamp
        }

        /// <summary>
        /// One parsed archive entry: its position in the collected list, a device timestamp, a
        /// condition word and the archive's item values.
        /// </summary>
        public struct Record : IArchiveRecord
        {
            private int ordinal;
            private uint ts;
            private uint condition;
            private object[] items;

            public int Ordinal
            {
                get { return this.ordinal; }
            }

            public uint Timestamp
            {
                get { return this.ts; }
            }

            public uint Conditions
            {
                get { return this.condition; }
            }

            public object[] Items
            {
                get { return this.items; }
            }

            /// <summary>
            /// natIndex becomes Ordinal; Add passes the list count before appending, so the first
            /// record added gets 0.
            /// </summary>
            public Record(int natIndex, uint ts, uint cond, object[] items)
            {
                this.ordinal = natIndex;
                this.ts = ts;
                this.condition = cond;
                this.items = items;
            }
            public override string ToString()
            {
                // For example, ordinal 7 with timestamp 1000 formats as "Ordinal 007 @ 1000".
                return string.Format("Ordinal {0:D3} @ {1}", this.ordinal, this.ts);
            }
        };

        ArchiveReader.HuntMethod hMethod;
        IUserArchive iArchive;
        /// <summary>
        /// Created only for ClassE links; when present, every read goes through its key sequence
        /// instead of absolute archive offsets.
        /// </summary>
        ArchiveRepeatReader hybridReader = null;
        bool isComplete = false;
        /// <summary>
        /// Cursor for Next and HasUnreadRecords; Launch and ResetIndex rewind it to 0.
        /// </summary>
        int lastReadByControl = 0;
        List<IArchiveRecord> records = new List<IArchiveRecord>();
        OnRecievedRecords ctrlCallback;
        /// <summary>
        /// Set by Abort and checked at the top of each async callback, so a pending read finishes
        /// before the chain stops with "Aborted".
        /// </summary>
        bool abortTask = false;
        int firstRecordToRead;
        int numRecordsToRead;
        uint startTs, endTs;
        int maxRecordsPerPoll;
        ushort maxBytesPerPoll;
        /// <summary>
        /// frozenDeviceIndex is the device index read at Launch plus one and anchors the
        /// translation to absolute slots; currentDeviceIndex is the logical position of the next
        /// read.
        /// </summary>
        uint frozenDeviceIndex, currentDeviceIndex;
        ProgressBar ctrlShowProgress;
        Label ctrlShowText;
        /// <summary>
        /// Lower and upper logical indexes that bound the time-mode binary search; they narrow
        /// toward each other on each hunt step.
        /// </summary>
        uint loSeekIndex, hiSeekIndex;

        public delegate void OnRecievedRecords(ArchiveReader reader);

        /// <summary>
        /// Index mode: read pCount records starting at logical index pStartAt.
        /// </summary>
        public ArchiveReader(IUserArchive pIArch, OnRecievedRecords pCtrlCallback, int pStartAt, int pCount, ProgressBar pBar, Label pLbl)
        {
            hMethod = HuntMethod.ByIndex;
            firstRecordToRead = pStartAt;
            // The count is clamped to the archive's capacity, so asking for 5000 from an archive
            // holding 1000 reads at most 1000.
            numRecordsToRead = pCount > pIArch.MaxRecordCount ? pIArch.MaxRecordCount : pCount;
            currentDeviceIndex = (uint)firstRecordToRead;
            init(pIArch, pCtrlCallback, pBar, pLbl);
        }
        /// <summary>
        /// Time mode: the device timestamps of pStartAt and pEndAt bound the window, with the start
        /// being the later time.
        /// </summary>
        public ArchiveReader(IUserArchive pIArch, OnRecievedRecords pCtrlCallback, DateTime pStartAt, DateTime pEndAt, ProgressBar pBar, Label pLbl)
        {
            hMethod = HuntMethod.ByTimestamp;
            startTs = DTTimestamp.ConvertToTimestamp(pStartAt);
            endTs = DTTimestamp.ConvertToTimestamp(pEndAt);
            // Construction throws unless the end timestamp is strictly below the start timestamp,
            // so the end must be earlier than the start.
            if (!(endTs < startTs)) throw new Exception("End time cannot be >= to start time");
            init(pIArch, pCtrlCallback, pBar, pLbl);
            currentDeviceIndex = 0;
            loSeekIndex = hiSeekIndex = 0;
        }

        /// <summary>
        /// Shared setup for both constructors; it must run before Launch because batch sizes depend
        /// on the link's packet size.
        /// </summary>
        void init(IUserArchive pIArch, OnRecievedRecords pCtrlCallback, ProgressBar pBar, Label pLbl)
        {
            iArchive = pIArch;
            ctrlCallback = pCtrlCallback;
            // Integer division fits whole records per packet: with a 256-byte packet and 20-byte
            // records, 12 records and 240 bytes per poll.
            maxRecordsPerPoll = iArchive.App.Link.MaxPacketSize / iArchive.SizeOfRecord;
            maxBytesPerPoll = (ushort)(maxRecordsPerPoll * iArchive.SizeOfRecord);
            ctrlShowProgress = pBar;
            ctrlShowText = pLbl;
            if (pIArch.App.Link.Class == DeviceClass.ClassE)
                hybridReader = new ArchiveRepeatReader(pIArch);
        }

        public void Abort()
        {
            abortTask = true;
        }

        public int RecordItemCount
        {
            get { return iArchive.Array.Count; }
        }

        public bool IsComplete
        {
            get { return isComplete; }
        }

        public int Length
        {
            get { return records.Count; }
        }

        public IArchiveRecord this[int index]
        {
            get { return records[index]; }
        }

        public void ResetIndex()
        {
            lastReadByControl = 0;
        }

        public bool HasUnreadRecords
        {
            get { return lastReadByControl < records.Count; }
        }

        /// <summary>
        /// Returns the next unread record; once all are read it returns the last record again
        /// rather than advancing.
        /// </summary>
        public IArchiveRecord Next()
        {
            if (lastReadByControl < records.Count)
                return records[lastReadByControl++];
            return records[records.Count-1];
        }

        /// <summary>
        /// Appends a record with the next ordinal and moves the progress bar only while the count
        /// stays below its maximum, keeping Value in range.
        /// </summary>
        public int Add(uint ts, uint cond, object[] items)
        {
            records.Add(new Record(records.Count, ts, cond, items));
            if (ctrlShowProgress != null)
            {
                if (records.Count < ctrlShowProgress.Maximum)
                    ctrlShowProgress.Value = records.Count;
            }
            return records.Count;
        }

        /// <summary>
        /// Resets the abort flag, collected records and read cursor so one reader can be
        /// relaunched; the first read depends on whether a ClassE helper exists.
        /// </summary>
        public void Launch()
        {
            abortTask = false;
            records.Clear();
            lastReadByControl = 0;
            if (hybridReader != null)
                CommAPI.Read(iArchive.App.Link, null, hybridReader.InitKey, hybridReader.InitSize,
                    new CommAPI.OnReceiveData(this._onPACInitReadDone), this);
            else
            {
                uint key = iArchive.App.CreateIndexKey(iArchive);
                // Requests the 4-byte current archive index; the reply continues in
                // _onDeviceIndexRead.
                CommAPI.Read(iArchive.App.Link, null, key, 4, new CommAPI.OnReceiveData(this._onDeviceIndexRead));
            }
        }

        /// <summary>
        /// The ClassE need to send a PAC message out before any actual read operation
        /// is performed.  This initial read will have the firmware assemble itself for
        /// more torturous content request...
        /// </summary>
        private void _onPACInitReadDone(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (abortTask)
                _showTermText("Aborted");
            else if (code != CommAPI.ResponseCode.Success)
                _showTermText("Communications failed");
            else
            {
                // The init reply is parsed before any record read, because the helper's key
                // sequence depends on it.
                hybridReader.ParseInitResponse(stream);
                if (hMethod == HuntMethod.ByIndex)
                {
                    _setProgressRange(0, numRecordsToRead);
                    _getNextArchiveRecord();
                }
                else
                {
                    // Time mode starts the hunt at logical index 0 with the full archive as the
                    // search range.
                    currentDeviceIndex = loSeekIndex = 0;
                    hiSeekIndex = (uint)iArchive.MaxRecordCount;
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, this._onHuntFirstArchiveRecord);
                }
            }
        }

        /// <summary>
        /// The reply from the device whith the current "index" of the archive.
        /// </summary>
        private void _onDeviceIndexRead(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                // The device index is stored plus one; a reply of uint.MaxValue is treated as 0,
                // so it becomes 1, while 5 becomes 6.
                frozenDeviceIndex = Serialization.ReadUInt32(stream);
                if (frozenDeviceIndex == uint.MaxValue)
                    frozenDeviceIndex = 0;
                frozenDeviceIndex++;
                if (hMethod == HuntMethod.ByIndex)
                {
                    _setProgressRange(0, numRecordsToRead);
                    _getNextArchiveRecord();
                }
                else
                {
                    currentDeviceIndex = loSeekIndex = 0;
                    hiSeekIndex = (uint)iArchive.MaxRecordCount;
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, this._onHuntFirstArchiveRecord);
                }
            }
            else
                _showTermText("Communications Failed");
        }

        /// <summary>
        /// This is used to identify the time boundary of the device.  i.e., how far
        /// back can we go and hope to find the start an end times.
        /// </summary>
        private void _onHuntFirstArchiveRecord(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (abortTask)
                _showTermText("Aborted");
            else if (code != CommAPI.ResponseCode.Success)
                _showTermText("Communications failed");
            else
            {
                // Each hunt step replaces the collected records with only the block just read,
                // then drops entries with implausible timestamps before testing them.
                records.Clear();
                iArchive.Parse(stream, records);
                _purgeRecordsByCurrentTime();

                // The time range we are looking for must be within this polling set...
                if (_isStartTimesBracketed())
                {
                    // The average spacing is taken before trimming to the window, while the block
                    // still holds its full spread of timestamps.
                    uint recInterval = _calculateAverageRecordInterval();
                    // Keeps only records between endTs and startTs inclusive; the arguments are
                    // passed as minimum then maximum.
                    _purgeRecordsByTime(endTs, startTs);
                    if (_isEndTimeBracketed(0))
                    {
                        isComplete = true;
                        _showTermText(null);
                    }
                    else
                    {
                        // Moves past the block just read, clamped to the archive size, so reading
                        // continues from the next older slot.
                        currentDeviceIndex = _wrapIndex((uint)(currentDeviceIndex + stream.Length / iArchive.SizeOfRecord));
                        uint diff = startTs - endTs;
                        uint steps = diff / recInterval;
                        // The progress range estimates how many records the window holds: a
                        // 3600-second window with a 60-second interval gives 60 steps.
                        _setProgressRange(0, (int)steps);
                        _showProgress(records.Count);
                        _getNextArchiveRecord();
                    }
                }
                else
                {
                    // isLo is true when the newest record in the block is still later than
                    // startTs, meaning the window lies at higher (older) indexes; an empty block
                    // counts as false.
                    bool isLo;
                    if (records.Count == 0)
                        isLo = false;
                    else
                    {
                        // The block misses startTs but reaches endTs, so the window begins before
                        // this block's newest record; whatever falls inside it is kept and the
                        // hunt ends.
                        if (_isEndTimeBracketed(0))
                        {
                            _purgeRecordsByTime(endTs, startTs);
                            if (records.Count == 0)
                                _showTermText("Could not find time/date in current record set");
                            else
                                _showTermText(null);
                            return;
                        }
                        isLo = records[0].Timestamp > startTs;
                    }
                    // Oftimes the low (loSeekIndex) is close to the high (hiSeekIndex).
                    // If the target seek index is close to the lo or the hi index, we
                    // can hit the bounds of the archive - throwing a -1 for record count
                    // on the next recursive hunt operation...
                    if (hiSeekIndex <= loSeekIndex + 1)
                        _showTermText("Could not find time/date in current record set");
                    else
                    {
                        if (isLo)
                        {
                            // Target is older: raise the lower bound to the current index and jump
                            // halfway toward the upper bound, e.g. lo 0, hi 1000 reads next at
                            // 500.
                            loSeekIndex = currentDeviceIndex;
                            currentDeviceIndex = _wrapIndex(loSeekIndex + (hiSeekIndex - loSeekIndex) / 2);
                            _doReadHunt(currentDeviceIndex, maxBytesPerPoll, this._onHuntFirstArchiveRecord);
                        }
                        else
                        {
                            // Target is newer: lower the upper bound to the current index and step
                            // back half the remaining gap, e.g. lo 500, hi 1000 reads next at 750.
                            hiSeekIndex = currentDeviceIndex;
                            currentDeviceIndex = _wrapIndex(hiSeekIndex - ((hiSeekIndex - loSeekIndex) / 2));
                            _doReadHunt(currentDeviceIndex, maxBytesPerPoll, this._onHuntFirstArchiveRecord);
                        }
                    }
                }
            }
        }

        private void _getNextArchiveRecord()
        {
            // The logical index is reduced modulo the archive size before each read, so 1005 in a
            // 1000-record archive becomes 5.
            currentDeviceIndex = _bracketDeviceIndex(currentDeviceIndex);
            int numRecords;
            if (hMethod == HuntMethod.ByIndex)
            {
                // Index mode asks only for what is still missing, never more than one packet; zero
                // remaining ends the read through _showTermText.
                int remainingRecords = Math.Max(0, numRecordsToRead - records.Count);
                numRecords = remainingRecords < maxRecordsPerPoll ? remainingRecords : maxRecordsPerPoll;
            }
            else
                numRecords = maxRecordsPerPoll;
            // Time mode always asks for a full packet, since the number of records left in the
            // window is not known.
            ushort numBytes = (ushort)(numRecords * iArchive.SizeOfRecord);
            if (numRecords > 0)
                _doRead(currentDeviceIndex, (ushort)numBytes, this._onReceiveArchiveData);
            else
                _showTermText(null);
        }

        private void _onReceiveArchiveData(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (abortTask)
                _showTermText("Aborted");
            else if (code != CommAPI.ResponseCode.Success)
            {
                _showProgress(0);
                _showTermText("Communications Failed");
            }
            else
            {
                // The count before parsing lets the code tell whether this batch added anything
                // and, in time mode, test only the new records.
                int currentCount = records.Count;
                iArchive.Parse(stream, records);
                if (hybridReader != null)
                    hybridReader.CollectedCount = records.Count;
                // The index advances by the raw records returned, not by those the parser
                // accepted, so rejected slots are still skipped over.
                uint recordCount = (uint)(stream.Length / iArchive.SizeOfRecord);
                currentDeviceIndex += recordCount;
                _showProgress(records.Count);
                // If the parser didn't see a single valid record...
                if (currentCount == records.Count)
                {
                    isComplete = true;
                }
                else if (hMethod == HuntMethod.ByIndex)
                {
                    if (numRecordsToRead > records.Count)
                        _getNextArchiveRecord();
                    else
                        isComplete = true;
                }
                else
                {
                    // Reading stops once any new record reaches endTs; the purge then drops
                    // records past the window on either side.
                    if (_isEndTimeBracketed(currentCount))
                    {
                        _purgeRecordsByTime(endTs, startTs);
                        isComplete = true;
                    }
                    else
                        _getNextArchiveRecord();
                }
                // The consumer is notified after every batch, not just at the end; exceptions from
                // it are posted rather than thrown back into the comm callback.
                try
                {
                    if (isComplete)
                        _showProgress(0);
                    ctrlCallback(this);
                }
                catch (Exception __fatalerr)
                {
                    Program.PostException(__fatalerr, true);
                }
            }
        }

        //Calculate an average 'wall clock' time offset so we can guage fore/aft
        //record indexes by the environment time.
        uint _calculateAverageRecordInterval()
        {
            // With timestamps 300, 240, 180 the gaps are 60 and 60, giving 120 / 2 = 60; pairs
            // where the later record is newer add nothing but still count in the divisor.
            uint results = 10;
            if (records.Count > 1)
            {
                uint totalDifference = 0;
                for (int R = 0; R < records.Count - 1; R++)
                {
                    uint tm1 = records[R].Timestamp;
                    uint tm2 = records[R + 1].Timestamp;
                    if (tm1 < tm2)
                        totalDifference += 0;   // ignore unknown
                    else
                        totalDifference += tm1 - tm2;
                }
                results = totalDifference / (uint)(records.Count - 1);
            }
            // A result of 0, or a list with fewer than two records, yields the default of 10.
            return results > 0 ? results : 10;
        }

        /// <summary>
        /// True when the first record is at or after startTs and some record is at or before it, so
        /// the block spans the window's start.
        /// </summary>
        bool _isStartTimesBracketed()
        {
            if (records.Count == 0 || records[0].Timestamp < startTs)
                return false;
            for (int R = 0; R < records.Count; R++)
            {
                if (records[R].Timestamp <= startTs)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when any record from arrayOffset onward has a timestamp at or before endTs.
        /// </summary>
        bool _isEndTimeBracketed(int arrayOffset)
        {
            while( arrayOffset < records.Count )
            {
                if( records[arrayOffset++].Timestamp <= endTs )
                    return true;
            }
            return false;
        }

        //  Drop records stamped within the first five years of the timestamp epoch
        //  or later than the current PC time.
        void _purgeRecordsByCurrentTime()
        {
            // The current time at this moment in the PCs history, plus a day
            uint currentTime = DTTimestamp.ConvertToTimestamp(DateTime.Now) + 86400u;
            _purgeRecordsByTime(157680000u, currentTime);
        }

        /// <summary>
        /// Removes records outside tsMin..tsMax inclusive; R is stepped back after each removal so
        /// the element shifted into that slot is still checked.
        /// </summary>
        void _purgeRecordsByTime(uint tsMin, uint tsMax)
        {
            for (int R = 0; R < records.Count; R++)
            {
                uint ts = records[R].Timestamp;
                if (ts < tsMin || ts > tsMax)
                {
                    records.RemoveAt(R);
                    R--;
                }
            }
        }

        /// <summary>
        /// Returns the index unchanged when it is below the archive size; otherwise its remainder
        /// modulo the size.
        /// </summary>
        uint _bracketDeviceIndex(uint currentIndex)
        {
            if (currentIndex >= iArchive.MaxRecordCount)
                return (uint)(currentIndex % iArchive.MaxRecordCount);
            return currentIndex;
        }

        /// <summary>
        /// Resets Value to the new minimum so a previous read's position cannot leave it outside
        /// the range.
        /// </summary>
        private void _setProgressRange(int minValue, int maxValue)
        {
            if (ctrlShowProgress != null)
            {
                ctrlShowProgress.Minimum = minValue;
                ctrlShowProgress.Maximum = maxValue;
                ctrlShowProgress.Value = ctrlShowProgress.Minimum;
            }
        }
        /// <summary>
        /// Out-of-range counts leave the bar unchanged; only counts within Minimum..Maximum move
        /// it.
        /// </summary>
        private void _showProgress(int count)
        {
            if (ctrlShowProgress != null)
            {
                if (count < ctrlShowProgress.Minimum)
                    ctrlShowProgress.Minimum = ctrlShowProgress.Minimum;
                else if (count > ctrlShowProgress.Maximum)
                    ctrlShowProgress.Maximum = ctrlShowProgress.Maximum;
                else
                    ctrlShowProgress.Value = count;
            }
        }

        /// <summary>
        /// Hunt reads show the search bounds in the label; without the ClassE helper, the logical
        /// offset is translated to an absolute slot.
        /// </summary>
        private void _doReadHunt(uint recordOffset, ushort byteCount, CommAPI.OnReceiveData callback)
        {
            int numRecs = byteCount / iArchive.SizeOfRecord;
            _showText(string.Format("Hunting: Target {0}, LoLimit {1}, HiLimit {2}", recordOffset, loSeekIndex, hiSeekIndex));
            if( hybridReader == null)
                _pollAbsLocation(recordOffset, numRecs, callback);
            else
            {
                // The ClassE path ignores recordOffset and takes its next key from how many
                // records have been collected so far.
                uint keyPAC = hybridReader.GetNextKeyAndParameters(hybridReader.CollectedCount);
                CommAPI.Read(iArchive.App.Link, null, keyPAC, byteCount, callback, this, hybridReader.Stream );
            }
        }
        /// <summary>
        /// Same routing as _doReadHunt but for normal batches, with a label naming the logical
        /// record range.
        /// </summary>
        private void _doRead(uint recordOffset, ushort byteCount, CommAPI.OnReceiveData callback)
        {
            int numRecs = byteCount / iArchive.SizeOfRecord;
            if (numRecs == 1)
                _showText(string.Format("Reading record # {0}", recordOffset));
            else
                _showText(string.Format("Reading {0} records, {1} through {2}", numRecs, recordOffset, recordOffset + numRecs));
            if (hybridReader == null)
                _pollAbsLocation(recordOffset, numRecs, callback);
            else
            {
                uint keyPAC = hybridReader.GetNextKeyAndParameters(hybridReader.CollectedCount);
                CommAPI.Read(iArchive.App.Link, null, keyPAC, byteCount, callback, this, hybridReader.Stream);
            }
        }

        /// <summary>
        /// Converts a logical offset counted back from the frozen index into an absolute slot
        /// range, e.g. frozen 100, offset 10, 12 records gives slots 78 to 90.
        /// </summary>
        void _pollAbsLocation(uint numBack, int recordCount, CommAPI.OnReceiveData callback)
        {
            uint end = (uint)(numBack + recordCount);
            uint abs0, absN;
            if (end > frozenDeviceIndex)
            {
                // If the beginning to the end overlaps the frozen device index...
                if (numBack < frozenDeviceIndex)
                {
                    // A span crossing the frozen index is cut at it: frozen 100, offset 95, 12
                    // records reads slots 0 to 5, only 5 records.
                    abs0 = 0;
                    absN = frozenDeviceIndex - numBack;
                }
                else
                {
                    // Reads are bottom-up for values > frozenDeviceIndex
                    abs0 = (uint)(iArchive.MaxRecordCount - (end - frozenDeviceIndex));
                    absN = (uint)(abs0 + recordCount);
                }
            }
            else
            {
                abs0 = frozenDeviceIndex - end;
                absN = (uint)(abs0 + recordCount);
                if (absN > iArchive.MaxRecordCount)
                    absN = (uint)iArchive.MaxRecordCount;
            }
            // Slot positions become a byte offset and length in the archive's memory, from which
            // the app builds the read key.
            uint devOffset = (uint)(abs0 * iArchive.SizeOfRecord);
            ushort byteCount = (ushort)((absN - abs0) * iArchive.SizeOfRecord);
            uint key = iArchive.App.CreateKey(iArchive, devOffset, true);
            CommAPI.Read(iArchive.App.Link, null, key, byteCount, callback, this);
        }

        /// <summary>
        /// Used for every terminal outcome, failure text or null to clear the label on success, and
        /// always notifies the consumer once.
        /// </summary>
        private void _showTermText(string msg)
        {
            if (ctrlShowText != null)
                ctrlShowText.Text = msg;
            try
            {
                ctrlCallback(this);
            }
            catch (Exception __fatalerr)
            {
                Program.PostException(__fatalerr, true);
            }
        }
        private void _showText(string msg)
        {
            if (ctrlShowText != null)
                ctrlShowText.Text = msg;
        }

        /// <summary>
        /// Clamps rather than wraps: any index above a positive archive size becomes the size
        /// itself, e.g. 1200 with size 1000 gives 1000.
        /// </summary>
        uint _wrapIndex(uint index)
        {
            if (iArchive.MaxRecordCount > 0 && (index > iArchive.MaxRecordCount))
                return (uint)iArchive.MaxRecordCount;
            return index;
        }
    };
};
