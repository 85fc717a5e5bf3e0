/*
 * Reads records from a device's circular user archive through chained asynchronous link reads,
 * either a count of records from a position or all records inside a time range. Launch issues an
 * initial read (a ClassE or ClassF repeat reader's init block, otherwise the device's current
 * write index). It then pages through _getNextArchiveRecord and _onReceiveArchiveData, or for a
 * time range first bisects in _onHuntFirstArchiveRecord until a chunk holds the start time. Parsed
 * records collect in records, the control callback runs after batches and walks them with Next,
 * and progress and text go to the optional progress callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Communications;

namespace Mibedor.Devices
{
    class ArchiveReader : IArchiveReader
    {
        /// <summary>
        /// Immutable archive entry; Ordinal is the record's position in the reader's list at the
        /// time it was added through Add.
        /// </summary>
        public struct Record : IArchiveRecord
        {
            private int ordinal;
            private uint ts;
            private uint condition;
            private object[] items;

            public int Ordinal
            {
                get { return ordinal; }
            }

            public uint Timestamp
            {
                get { return ts; }
            }

            public uint Conditions
            {
                get { return condition; }
            }

            public object[] Items
            {
                get { return items; }
            }

            public Record(int natIndex, uint ts, uint cond, object[] items)
            {
                this.ordinal = natIndex;
                this.ts = ts;
                this.condition = cond;
                this.items = items;
            }

            /// <summary>
            /// E.g. ordinal 7 at timestamp 1234 prints "Ordinal 007 @ 1234".
            /// </summary>
            public override string ToString()
            {
                return String.Format("Ordinal {0:D3} @ {1}", ordinal, ts);
            }
        }

        /// <summary>
        /// Control callback type; it receives the reader itself after each batch and can then query
        /// Length, IsComplete or Next.
        /// </summary>
        public delegate void OnRecievedRecords(ArchiveReader reader);
        private enum HuntMethod { ByIndex, ByTimestamp }

        private IDeviceApplication iApp;
        private HuntMethod hMethod;
        private IUserArchive iArchive;
        private OnRecievedRecords ctrlCallback;

        /// <summary>
        /// Index-mode window: the first device position and the number of records wanted, clamped
        /// to the archive capacity.
        /// </summary>
        private int firstRecordToRead;
        private int numRecordsToRead; 
        /// <summary>
        /// Time-range bounds as device timestamps; the time constructor requires startTs to be the
        /// later one, and the kept range runs from endTs to startTs inclusive.
        /// </summary>
        private uint startTs;
        private uint endTs;

        /// <summary>
        /// Records and bytes that fit one link packet, by integer division; e.g. a 512-byte packet
        /// and 20-byte records give 25 records and 500 bytes.
        /// </summary>
        private int maxRecordsPerPoll;
        private ushort maxBytesPerPoll;

        /// <summary>
        /// At most one of these is set, chosen by the link class in init; when both are null, reads
        /// go through _pollAbsLocation using frozenDeviceIndex.
        /// </summary>
        Hardware.ClassE.ArchiveRepeatReader hybridReader = null;
        Hardware.ClassF.ArchiveRepeatReader hybridReaderX = null;

        /// <summary>
        /// Device write index read at launch plus one; _pollAbsLocation counts positions back from
        /// it.
        /// </summary>
        private uint frozenDeviceIndex;
        /// <summary>
        /// Next position to read; advanced by the records pulled and wrapped to the archive size.
        /// </summary>
        private uint currentDeviceIndex;
        private bool isComplete = false;
        /// <summary>
        /// Cursor for Next and HasUnreadRecords, kept separate from the records the reader is still
        /// adding.
        /// </summary>
        private int lastReadByControl = 0;
        private List<IArchiveRecord> records = new List<IArchiveRecord>();

        private CommOnProgressUpdate progressCallback;
        /// <summary>
        /// Bisection bounds over archive positions, used while hunting for the start time.
        /// </summary>
        private uint loSeekIndex;
        private uint hiSeekIndex;
        /// <summary>
        /// Set by Abort and cleared by Launch; checked at the start of the response callbacks.
        /// </summary>
        private bool abortTask = false;



        /// <summary>
        /// Index mode: pCount is clamped to the archive capacity, e.g. 5000 with a 1000-record
        /// archive reads 1000.
        /// </summary>
        public ArchiveReader(IUserArchive pIArch, OnRecievedRecords pCtrlCallback,
            int pStartAt, int pCount, CommOnProgressUpdate pUpdateCallback)
        {
            hMethod = HuntMethod.ByIndex;
            firstRecordToRead = pStartAt;
            numRecordsToRead = pCount > pIArch.MaxRecordCount ? pIArch.MaxRecordCount : pCount;
            currentDeviceIndex = (uint)firstRecordToRead;
            init(pIArch, pCtrlCallback, pUpdateCallback);
        }

        public ArchiveReader(IUserArchive pIArch, OnRecievedRecords pCtrlCallback,
            DateTime pStartAt, DateTime pEndAt, CommOnProgressUpdate pUPdateCallback)
        {
            hMethod = HuntMethod.ByTimestamp;
            startTs = DTTimestamp.ConvertToTimestamp(pStartAt);
            endTs = DTTimestamp.ConvertToTimestamp(pEndAt);
            // Throws unless the start timestamp is strictly later than the end, because the search
            // and the purge treat startTs as the upper bound.
            if(endTs >= startTs)
                throw new Exception("End time cannot be >= to start time");
            init(pIArch, pCtrlCallback, pUPdateCallback);
            // Set after init; the hunt restarts from position 0 once the initial read succeeds.
            currentDeviceIndex = 0;
            loSeekIndex = hiSeekIndex = 0;
        }

        private void init(IUserArchive pIArch, OnRecievedRecords pCtrlCallback,
            CommOnProgressUpdate pUpdateCallback)
        {
            iApp = pIArch.App;
            iArchive = pIArch;
            ctrlCallback = pCtrlCallback;
            maxRecordsPerPoll = iArchive.App.Link.MaxPacketSize / iArchive.SizeOfRecord;
            maxBytesPerPoll = (ushort)(maxRecordsPerPoll * iArchive.SizeOfRecord);
            progressCallback = pUpdateCallback;
            // Picks the repeat reader by link class; any other class leaves both readers null.
            if (pIArch.App.Link.Class == DeviceClass.ClassE)
                hybridReader = new Hardware.ClassE.ArchiveRepeatReader(pIArch);
            else if (pIArch.App.Link.Class == DeviceClass.ClassF)
                hybridReaderX = new Hardware.ClassF.ArchiveRepeatReader(pIArch);
        }

        public void Abort()
        {
            // Nothing is cancelled here; a pending read still completes, and its callback stops
            // with an Aborted message.
            abortTask = true;
        }

        // Read control
        public int RecordItemCount                  {get{return iArchive.Array.Count;}}
        public bool IsComplete                      {get{return isComplete;}}
        public int Length                           {get{return records.Count;}}
        public IArchiveRecord this[int index]       {get{return records[index];}}
        
        public void ResetIndex()                    {lastReadByControl = 0;}
        public bool HasUnreadRecords                {get{return lastReadByControl < records.Count;}}
        /// <summary>
        /// Returns the next unread record; once all are read it keeps returning the last one, and
        /// with no records the index -1 throws ArgumentOutOfRangeException.
        /// </summary>
        public IArchiveRecord Next()
        {
            if (lastReadByControl < records.Count)
                return records[lastReadByControl++];
            else
                return records[records.Count-1];
        }

        /// <summary>
        /// Ordinal is the list count before the add, so the first record gets 0; the method returns
        /// the new count and also reports it as progress.
        /// </summary>
        public int Add(uint ts, uint cond, object[] items)
        {
            records.Add(new Record(records.Count, ts, cond, items));
            if (progressCallback != null)
                progressCallback(CommProgressType.Update, records.Count, null);
            return records.Count;
        }


        /// <summary>
        /// Resets state so the reader can be launched again; the first read's callback then decides
        /// between paging and hunting.
        /// </summary>
        public void Launch()
        {
            abortTask = false;
            records.Clear();
            lastReadByControl = 0;
            
            if (hybridReader != null)   
                XPlatformInterconnect.Read(iArchive.App.Link, null, hybridReader.InitKey,
                                hybridReader.InitSize, _onPACInitReadDone, this);
            else if(hybridReaderX != null)
                XPlatformInterconnect.Read(iArchive.App.Link, null, hybridReaderX.InitKey,
                                hybridReaderX.InitSize, _onPACInitReadDone, this);
            else
            {
                // Non-hybrid devices first read their 4-byte current write index, which
                // _pollAbsLocation needs to locate records.
                uint key = iArchive.App.CreateIndexKey(iArchive);
                XPlatformInterconnect.Read(iArchive.App.Link, null, key, sizeof(int), _onDeviceIndexRead);
            }
        }

        /// <summary>
        /// Shared init-response handler for both repeat readers. After the init block is parsed,
        /// index mode pages from the start position and time mode starts a hunt over positions 0 to
        /// MaxRecordCount.
        /// </summary>
        private void _onPACInitReadDone(CommResponseCode code, Stream stream, object asyncObj)
        {
            if(abortTask) { _showTermText("Aborted"); return; }
            
            if (code == CommResponseCode.Success)
            {
                if (hybridReader != null)
                    hybridReader.ParseInitResponse(stream);
                else if (hybridReaderX != null)
                    hybridReaderX.ParseInitResponse(stream);
               

                if (hMethod == HuntMethod.ByIndex)
                {
                    _setProgressRange(0, numRecordsToRead);
                    _getNextArchiveRecord();
                }
                else
                {
                    currentDeviceIndex = loSeekIndex = 0;
                    hiSeekIndex = (uint)iArchive.MaxRecordCount;
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, _onHuntFirstArchiveRecord);
                }
            }
            else
                _showTermText("Communications failed");
        }

        private void _onDeviceIndexRead(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                frozenDeviceIndex = Serialization.ReadUInt32(stream);
                if (frozenDeviceIndex == uint.MaxValue) // Hason't saved a single record yet
                    frozenDeviceIndex = 0;
                // Turns the newest written index into the position just past it; e.g. a read of 41
                // gives 42, and an empty archive (uint.MaxValue) gives 1.
                frozenDeviceIndex++; // Set to oldest
                if (hMethod == HuntMethod.ByIndex)
                {
                    _setProgressRange(0, numRecordsToRead);
                    _getNextArchiveRecord();
                }
                else // Initiate our search hunt
                {
                    currentDeviceIndex = loSeekIndex = 0;
                    hiSeekIndex = (uint)iArchive.MaxRecordCount;
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, _onHuntFirstArchiveRecord);
                }
            }
            else
                _showTermText("Communications Failed");
        }

        /// <summary>
        /// Each hunt response replaces records with just the new chunk and drops timestamps beyond
        /// tomorrow or below the minimum. It then finishes, switches to paging, or narrows the
        /// bisection.
        /// </summary>
        private void _onHuntFirstArchiveRecord(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (abortTask) { _showTermText("Aborted"); return; }

            #region Error
            if (code != CommResponseCode.Success)
            {
                _showTermText("Communications failed");
                return;
            }
            #endregion

            records.Clear();

            // We have our first set of records
            iArchive.Parse(stream, records);

            #region Timestamping

            // Purge timestamps greater than today +1 (date mess up will cause
            // this to hang
            _purgeRecordsByCurrentTime();

            if (_isStartTimesBracketed())
            {
                // We have (at least) one time that is > startTime and one that
                // is < startTime. This means our starting parameters can be found
                // in the buffer. We need to determine the number of records to read
                // to fill the search time, and determine if this will acheive the user's
                // endTime. If not, the record target is forced to the end of the iterative array,
                // at which point we will begin to hunt once again for the timestamp.

                uint tsInterval = _calculateAverageRecordInterval();

                // The spacing above is measured on the whole chunk before this trim keeps only
                // records from endTs to startTs.
                _purgeRecordsByTime(endTs, startTs);

                // Ok now we have a buffer we can check for specific times
                if (_isEndTimeBracketed(0))
                {
                    // We have the full record. We're nearly done, just need to remove times
                    // from the buffer that are outside the bracketed time so we can start
                    // out our read...
                    _showTermText(null);
                    // The range lies entirely in this chunk, so the trimmed records are the final
                    // result and the control callback runs once; its exceptions are posted instead
                    // of thrown into the read path.
                    isComplete = true;
                    try
                    {
                        ctrlCallback(this);
                    }
                    catch (Exception x)
                    {
                        XPlatformInterconnect.PostException(x, true);
                    }
                }
                else
                {
                    // Ok, endIndex is outside our buffer. We need to advanced our current INDEX
                    // but preserve the new endIndex
                    currentDeviceIndex += (uint)(stream.Length / iArchive.SizeOfRecord);   // Setup for going forward
                    // Moves past the records pulled in this chunk, counted from the stream length
                    // rather than from the kept records, and wraps at the archive size.
                    currentDeviceIndex = _wrapIndex( currentDeviceIndex ); // Circular buffer management

                    // By size always sends from startTime...
                    uint tsEstimatedDelta = (uint)(startTs - endTs);
                    // The estimated record count only sizes the progress bar; e.g. a 3600-second
                    // range at a 10-second interval gives 360.
                    uint numRecords = tsEstimatedDelta / tsInterval;
                    _setProgressRange(0, (int)numRecords);
                    _showProgress(records.Count);

                    // Time mode then pages maxRecordsPerPoll at a time until a batch reaches
                    // endTs.
                    _getNextArchiveRecord();
                }
            }
            else // No brackets in result, keep hunting...
            {
                bool upCast; // If target is above chunk, we upcast, else below, we downcast

                if (records.Count == 0)
                {
                    // No records at this time... There are no records in the winder at all, perhaps,
                    // so just continue with a down-cast to the previous record (should be equal to beginning).
                    upCast = false;
                }
                else 
                {
                   
                    // if we don't have a bg to the end (but we do have the start), don't hunt,
                    // just read the rest..
                    if (_isEndTimeBracketed(0))
                    {
                        // We have a full stop, or start...
                        // Make sure our startIndex is actually in this range...
                        _purgeRecordsByTime(endTs, startTs);

                        // Here the end time is in the chunk but the start was not bracketed; after
                        // trimming, the hunt stops with only a message, leaving isComplete false
                        // and the control callback uncalled.
                        if(records.Count == 0)
                            _showTermText("Could not find time/date in current record set");
                        else
                            _showTermText(null);
                        return;
                    }

                   

                    // If the newest record is still later than startTs, the start lies further on,
                    // so the search moves up.
                    upCast = records[0].Timestamp > startTs;
                }

                // Stops when the bounds are adjacent or crossed; e.g. an empty first chunk at
                // position 0 sets hiSeekIndex to 0, and the next round ends here.
                if (hiSeekIndex <= loSeekIndex + 1)
                {
                    _showTermText("Could not find time/date in current record set");
                }
                else if (upCast) // We have to guess and hunt some more...
                {
                    loSeekIndex = currentDeviceIndex;
                    // Up: the current position becomes the low bound and the next read is halfway
                    // to the high bound; e.g. lo 0, hi 1000 and current 0 read 500 next.
                    currentDeviceIndex = _wrapIndex(loSeekIndex + ((hiSeekIndex - loSeekIndex) / 2));
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, _onHuntFirstArchiveRecord);
                }
                else
                {
                    hiSeekIndex = currentDeviceIndex;
                    // Down: the current position becomes the high bound and the next read is
                    // halfway back; e.g. lo 0 and current 500 give hi 500 and read 250 next.
                    currentDeviceIndex = _wrapIndex(hiSeekIndex - ((hiSeekIndex - loSeekIndex) / 2));
                    _doReadHunt(currentDeviceIndex, maxBytesPerPoll, _onHuntFirstArchiveRecord);
                }
            }
            #endregion Timestamping
        }

        private void _getNextArchiveRecord()
        {
            // Wraps the position into the archive before reading. In index mode only the remaining
            // deficit is requested, e.g. 100 wanted, 90 held and 25 per poll read 10. A zero
            // request ends with a null message and no read.
            currentDeviceIndex = _bracketDeviceIndex(currentDeviceIndex);
            int records;
            ushort bytes;
            if (hMethod == HuntMethod.ByIndex)
            {
                int deficit = Math.Max(0, numRecordsToRead - this.records.Count);
                records = deficit < maxRecordsPerPoll ? deficit : maxRecordsPerPoll;
            }
            else
                records = maxRecordsPerPoll;
            
            bytes = (ushort)(records * iArchive.SizeOfRecord);
            if (records > 0)
                _doRead(currentDeviceIndex, bytes, _onReceiveArchiveData);
            else
                _showTermText(null);
        }

        /// <summary>
        /// Paging response: appends the parsed batch and advances by every record pulled, even if
        /// Parse drops some. It then decides whether to issue the next read before notifying the
        /// control callback.
        /// </summary>
        private void _onReceiveArchiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (abortTask) { _showTermText("Aborted"); return; }

            if (code != CommResponseCode.Success)
            {
                _showProgress(0);
                _showTermText("Communications Failed");
                return;
            }
            int prevCount = records.Count;
            iArchive.Parse(stream, records);
            // CollectedCount is what _doReadHunt later passes to GetNextKeyAndParameters.
            if (hybridReader != null)
                hybridReader.CollectedCount = records.Count;
            else if(hybridReaderX != null)
                hybridReaderX.CollectedCount = records.Count;

            uint pulledCount = (uint)(stream.Length / iArchive.SizeOfRecord);
            currentDeviceIndex += pulledCount; // Advance index even if invalid

            _showProgress(records.Count);
            if (prevCount == records.Count)
            {
                // Recursion protection - if the device gives us no
                // records back, don't try to read again.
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
                // Only the records of this batch, from prevCount on, are checked against endTs;
                // once one is at or below it, the list is trimmed to the range and the read ends.
                if (_isEndTimeBracketed(prevCount))
                {
                    // Find the end of our buffer
                    _purgeRecordsByTime(endTs, startTs);
                    isComplete = true;
                }
                else 
                {
                    _getNextArchiveRecord();
                }
            }

            // The control callback runs after every batch, including the last; when the batch is
            // not final, the next read has already been issued.
            try
            {
                // A finished read resets the progress display to 0 before the final callback.
                if (isComplete)
                    _showProgress(0);
                ctrlCallback(this);
            }
            catch (Exception x)
            {
                XPlatformInterconnect.PostException(x, true);
            }
        }

        /// <summary>
        /// Averages the gaps between neighbouring records, which are expected to run newest first;
        /// a pair going up in time adds 0 but still counts in the divisor. E.g. 100, 90, 95, 80
        /// gives (10 + 0 + 15) / 3 = 8; fewer than two records or an average of 0 yields 10.
        /// </summary>
        private uint _calculateAverageRecordInterval()
        {
            uint ts = 10; // Default 10 sec
            if (records.Count > 1)
            {
                uint deltaSum = 0;
                for (int n = 0; n < records.Count - 1; n++)
                {
                    uint early = records[n].Timestamp;
                    uint late = records[n + 1].Timestamp;
                    if (early < late)
                        deltaSum += 0; // All times must be in the past (for now...)
                    else
                        deltaSum += (early - late);
                }
                ts = deltaSum / (uint)(records.Count - 1);
            }
            return ts > 0 ? ts : (uint)10;
        }

        /// <summary>
        /// True when the chunk spans startTs: the first record is at or after startTs and some
        /// record is at or before it. E.g. startTs 500 with 600, 550, 480 is true, while 600, 550
        /// alone is false.
        /// </summary>
        private bool _isStartTimesBracketed()
        {
            if (records.Count == 0)
                return false;
            if (records[0].Timestamp < startTs)
                // Can't do a proper bracket, this is the oldest record
                // we have, yet it's younger than our starting search.
                return false;

            for (int n = 0; n < records.Count; n++)
                if (records[n].Timestamp <= startTs)
                    return true;
            return false;
        }

        /// <summary>
        /// Checks from arrayOffset onward for a record at or before endTs; an offset at or past the
        /// count returns false.
        /// </summary>
        private bool _isEndTimeBracketed(int arrayOffset)
        {
            while (arrayOffset < records.Count)
                if (records[arrayOffset++].Timestamp <= endTs)
                    return true;
            return false;
        }

        /// <summary>
        /// Drops timestamps later than now plus one day (86,400 s) or earlier than five 365-day
        /// years in seconds (157,680,000); this runs on each hunt chunk before any bracketing test.
        /// </summary>
        private void _purgeRecordsByCurrentTime()
        {
            uint maxTimestamp = DTTimestamp.ConvertToTimestamp(DateTime.Now) + (3600u * 24u * 1u); // Date of today, +1 day
            _purgeRecordsByTime(5u * 365u * 24u * 3600u, maxTimestamp); // Not before +5 years after the prime...
        }

        /// <summary>
        /// Keeps only timestamps from tsMin to tsMax inclusive; after RemoveAt the index steps back
        /// so the element shifted into that slot is tested too.
        /// </summary>
        private void _purgeRecordsByTime(uint tsMin, uint tsMax)
        {
            for (int n = 0; n < records.Count; n++)
                if ((records[n].Timestamp < tsMin) || (records[n].Timestamp > tsMax))
                {
                    records.RemoveAt(n);
                    n--; // Shift back one to compensate
                }
        }

        /// <summary>
        /// Reduces an index to the archive size only when it has reached or passed it, e.g. 1005
        /// with 1000 slots becomes 5.
        /// </summary>
        private uint _bracketDeviceIndex(uint currentIndex)
        {
            if (currentIndex >= iArchive.MaxRecordCount)
                return (uint)(currentIndex % iArchive.MaxRecordCount);
            else
                return currentIndex;
        }

        /// <summary>
        /// Only maxValue is passed on, as the Initialize total; minValue is ignored.
        /// </summary>
        private void _setProgressRange(int minValue, int maxValue)
        {
            if (progressCallback != null)
                progressCallback(CommProgressType.Initialize, maxValue, null);
        }

        private void _showProgress(int count)
        {
            if (progressCallback != null)
                progressCallback(CommProgressType.Update, count, null);
        }

        /// <summary>
        /// Hunt read: for ClassE and ClassF the key comes from the repeat reader's CollectedCount,
        /// not from recordOffset, so only the non-hybrid path reads at the bisected position.
        /// </summary>
        private void _doReadHunt(uint recordOffset, ushort byteCount, CommOnReceiveData callback)
        {
            int recordCount = byteCount / iArchive.SizeOfRecord;
            _showText(String.Format("Hunting: Target {0}, LoLimit {1}, HiLimit {2}",
                recordOffset, loSeekIndex, hiSeekIndex));

            if (hybridReader != null)
            {
                uint key = hybridReader.GetNextKeyAndParameters(hybridReader.CollectedCount);
                XPlatformInterconnect.Read(iArchive.App.Link, null,
                    key, byteCount, callback, this, hybridReader.Stream);
            }
            else if (hybridReaderX != null)
            {
                uint key = hybridReaderX.GetNextKeyAndParameters(hybridReaderX.CollectedCount, 1);
                XPlatformInterconnect.Read(iArchive.App.Link, null,
                    key, byteCount, callback, this, hybridReaderX.Stream);
            }
            else
            {
                _pollAbsLocation(recordOffset, recordCount, callback);
            }
        }

        /// <summary>
        /// Paging read; the range end in the message is exclusive, e.g. offset 50 with 25 records
        /// prints 50 through 75. Hybrid readers get the offset as their parameter, the ClassF one
        /// with an extra 1.
        /// </summary>
        private void _doRead(uint recordOffset, ushort byteCount, CommOnReceiveData callback)
        {
            int recordCount = byteCount / iArchive.SizeOfRecord;
            if(recordCount == 1)
                _showText(String.Format("Reading record # {0}", recordOffset));
            else
                _showText(String.Format("Reading {0} records, {1} through {2}", 
                    recordCount, recordOffset, recordOffset + recordCount));

            if (hybridReader != null)
            {
                uint key = hybridReader.GetNextKeyAndParameters((int)recordOffset);
                XPlatformInterconnect.Read(iArchive.App.Link, null,
                    key, byteCount, callback, this, hybridReader.Stream);
            }
            else if (hybridReaderX != null)
            {
                uint key = hybridReaderX.GetNextKeyAndParameters((int)recordOffset, 1);
                XPlatformInterconnect.Read(iArchive.App.Link, null,
                    key, byteCount, callback, this, hybridReaderX.Stream);
            }
            else
                _pollAbsLocation(recordOffset, recordCount, callback);
            
        }

        /// <summary>
        /// Maps a position counted back from frozenDeviceIndex to device slots and reads them;
        /// devReadCount ends up as an exclusive end slot, and the byte size is the difference times
        /// the record size.
        /// </summary>
        private void _pollAbsLocation(uint numBack, int recordCount, CommOnReceiveData callback)
        {
            uint desiredEndPos = numBack + (uint)recordCount;
            uint devReadOffset;
            uint devReadCount;
            if (desiredEndPos > frozenDeviceIndex)       // We are reading a split/wrap
            {
                // E.g. frozen 100, numBack 90 and 25 records: the end of 115 passes the frozen
                // index, so only slots 0 to 9 are read, 10 records.
                if (numBack < frozenDeviceIndex)        // There is definitely a wrap, but both read/end parts are in file
                {
                    devReadOffset = 0;
                    devReadCount = frozenDeviceIndex - numBack;
                }
                else                                    // The read location is < the offset so we will wrap
                {
                    // E.g. 1000 slots, frozen 100, numBack 120 and 25 records: the end of 145
                    // gives offset 1000 - 45 = 955 and end slot 980, 25 records.
                    devReadOffset = (uint)iArchive.MaxRecordCount - (desiredEndPos - frozenDeviceIndex);
                    devReadCount = devReadOffset + (uint)recordCount;
                }
            }
            else         // Nice easy read
            {
                // E.g. frozen 100, numBack 0 and 25 records read slots 75 to 99, the newest 25.
                devReadOffset = frozenDeviceIndex - desiredEndPos; // Setup for going forward
                devReadCount = (uint)(devReadOffset + recordCount);
                if (devReadCount > iArchive.MaxRecordCount) // Blocksize read will go pass end of file...
                    devReadCount = (uint)iArchive.MaxRecordCount; // Read needs to stop at end of file...
            }
            // The slot offset becomes a byte offset for the key, and the byte length is narrowed
            // to ushort for the read.
            uint offset = (uint)(devReadOffset * iArchive.SizeOfRecord);
            ushort size = (ushort)((devReadCount - devReadOffset) * iArchive.SizeOfRecord);
            uint key = iArchive.App.CreateKey(iArchive, offset, true);
            XPlatformInterconnect.Read(iArchive.App.Link, null, key, size, callback, this);
        }


        /// <summary>
        /// Sends the same Message report as _showText; it is called where an operation ends, with
        /// null on success.
        /// </summary>
        private void _showTermText(string msg)
        {
            if(progressCallback != null)
                progressCallback(CommProgressType.Message, 0, msg);
        }

        private void _showText(string msg)
        {
            if(progressCallback != null)
                progressCallback(CommProgressType.Message, 0, msg);
        }

        /// <summary>
        /// Wraps an index into the archive by modulo and returns 0 for an archive with no capacity,
        /// avoiding a division by zero.
        /// </summary>
        private uint _wrapIndex(uint index)
        {
            if (iArchive.MaxRecordCount > 0) // Rewrap...
                return (uint)(index % iArchive.MaxRecordCount);
            return 0;
        }
    }
}
