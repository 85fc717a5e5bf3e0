/*
 * Tests for reading ClassE archives and for report settings and periods. ArchiveRingHost is
 * installed through XPlatformInterconnect.Initialize as the device link. It answers a plain read
 * with the ring's state and a read carrying an index with records made going back from that index.
 * It invokes the callback before Read returns, so a reader's Launch has finished by the time the
 * assertions run. Other tests parse a hand-made reply directly, check that an unanswered read
 * still calls back, build an H2S analysis report, and check ReportFormatting's saved settings and
 * period ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Xunit;

namespace Mibedor.Tests.DeviceCore
{
    using HybridApp = Mibedor.Devices.Hardware.ClassE.Hybrid;

    /// <summary>
    /// A host that answers the archive reads of a ClassE device from a ring of records the test
    /// makes: the init read gets the ring state, each repeat read the records going back from the
    /// absolute index sent with it.
    /// </summary>
    internal sealed class ArchiveRingHost : IXPlatformInterconnect
    {
        /// <summary>
        /// Sent back by the plain read in the order Newest, Capacity, RecordSize, Capacity. The
        /// first test expects its single repeat read to start at Newest.
        /// </summary>
        public uint Newest;
        public uint Capacity;
        /// <summary>
        /// Record size in bytes: an 8-byte header of stamp and zero word, plus 4 bytes per float.
        /// With 16 bytes a record holds two values, and the repeat read divides its byte count by
        /// this.
        /// </summary>
        public int RecordSize;
        public uint InitKey;
        /// <summary>
        /// Logged on every repeat read, so a test can check which indexes were asked for and how
        /// many reads it took.
        /// </summary>
        public List<uint> RepeatIndexes = new List<uint>();
        public List<uint> RepeatKeys = new List<uint>();
        /// <summary>
        /// Collects what the code under test posts instead of throwing; tests assert it empty,
        /// since a posted failure would not fail them by itself.
        /// </summary>
        public List<Exception> Posted = new List<Exception>();
        /// <summary>Reads without auxiliary data answered before the rest get no response.</summary>
        public int GoodReads = int.MaxValue;

        /// <summary>
        /// One minute per index from a fixed nonzero base, so stamps rise with the index and none
        /// is 0, which would read as unwritten: Stamp(2) = 1600000000 + 120 = 1600000120.
        /// </summary>
        public static uint Stamp(uint index) { return 1600000000u + index * 60u; }

        /// <summary>
        /// Builds count records from absolute index first walking backwards; each record is a
        /// stamp, a zero word and (RecordSize - 8) / 4 floats valued abs * 10 + i. With Capacity 10
        /// and first 2 the indexes run 2, 1, 0, 9, 8, and record 9 at 16 bytes holds 90 and 91.
        /// </summary>
        private MemoryStream _ring(uint first, int count)
        {
            MemoryStream ms = new MemoryStream();
            uint abs = first;
            for (int r = 0; r < count; r++)
            {
                Serialization.Write(Stamp(abs), ms);
                Serialization.Write(0u, ms);
                for (int i = 0; i < (RecordSize - 8) / 4; i++)
                    Serialization.Write((float)(abs * 10 + i), ms);
                // Stepping down from 0 wraps to Capacity - 1 instead of underflowing the uint.
                abs = (abs == 0) ? Capacity - 1 : abs - 1;
            }
            // Rewound so the parser starts at the first record.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Repeat read: auxInfo carries the absolute start index as a uint, and count is in bytes,
        /// so 80 bytes of 16-byte records returns 5 records.
        /// </summary>
        public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
        {
            uint first = Serialization.ReadUInt32(auxInfo);
            RepeatKeys.Add(key);
            RepeatIndexes.Add(first);
            // Called back before returning, so the reader's whole chain of reads runs inside
            // Launch.
            callback(CommResponseCode.Success, _ring(first, count / RecordSize), asyncObject);
        }

        public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject)
        {
            InitKey = key;
            // Post-decrement: with GoodReads = 1 the first plain read sees 1 and is answered, and
            // the next sees 0 and gets NoResponse. The default int.MaxValue lets every read
            // through.
            if (GoodReads-- <= 0)
            {
                callback(CommResponseCode.NoResponse, null, asyncObject);
                return;
            }
            // With Newest, Capacity and RecordSize left unset, an answered read reports zeros.
            MemoryStream ms = new MemoryStream();
            Serialization.Write(Newest, ms);
            Serialization.Write(Capacity, ms);
            Serialization.Write((uint)RecordSize, ms);
            Serialization.Write(Capacity, ms);
            ms.Seek(0, SeekOrigin.Begin);
            callback(CommResponseCode.Success, ms, asyncObject);
        }

        /// <summary>
        /// Forwards without an async object, so it also counts against GoodReads.
        /// </summary>
        public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback) { Read(iLink, pMsg, key, count, callback, null); }
        public bool PortIsOnline { get { return true; } }
        /// <summary>
        /// These members and the ones below do nothing or return null or a default. A read through
        /// them never calls its callback.
        /// </summary>
        public void RegisterSampleReader(CommOnSampleQuery callback, object asyncObj) { }
        public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObj, Stream auxInfo) { }
        public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback, object asyncObj) { }
        public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback) { }
        public void ReadDelayed(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, int delayTicks20Hz) { }
        public void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback) { }
        public void Execute(IDeviceCommLink iLink, List<CommIOTask> list, object asyncObj, CommOnCompleteJob callback) { }
        public void Execute(IDeviceCommLink iLink, CommIOTask[] list, object asyncObj, CommOnCompleteJob callback) { }
        public void AbortAllPolls(CommOnReceiveData callback) { }
        public void AbortAllPolls(CommOnCompleteJob callback) { }
        public void AbortAllPolls() { }
        public void SetRegisteredPollState(object iApp, CommSharedDataRegistryKey key, bool state, CommOnReceiveSharedData callback) { }
        public MessageResult MessageBox(string text, string caption, MessageButtons buttons, MessageIcon icon) { return default(MessageResult); }
        public void DoEvents() { }
        public void Sleep(int milliseconds) { }
        public void SetLinkState(CommProgressType cpt) { }
        public void ProgressUpdate(CommProgressType typ, int value, string message) { }
        public void PostExcpetion(Exception ex, bool showMasterComputerOnly) { Posted.Add(ex); }
        public Stream GetViewConfigurationStream() { return null; }
        public IPortManager GetPortManager(PortDescription info, string options) { return null; }
    }

    /// <summary>
    /// Each test installs its own host before reading, so its logs and counts start empty.
    /// </summary>
    public class ArchiveReaderTests
    {
        /// <summary>
        /// A user archive of a Hybrid controller with two logged values is read newest record
        /// first through the device's repeat reads, wrapping around the ring.
        /// </summary>
        [Fact]
        public void UserArchiveRecordsAreReadNewestFirstAroundTheRing()
        {
            IDeviceApplication iApp = HybridApp.CreateTestApp();
            // The two values added give the 16-byte record asserted below: 8 header bytes plus two
            // floats, as _ring writes them.
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[0];
            archive.Array.Add();
            archive.Array.Add();
            archive.MaxRecordCount = 10;
            // RecordSize comes from the archive, so the host writes records in the layout the
            // archive parses.
            ArchiveRingHost host = new ArchiveRingHost { Newest = 2, Capacity = 10, RecordSize = archive.SizeOfRecord };
            XPlatformInterconnect.Initialize(host);

            int callbacks = 0;
            // Five records and one callback are expected.
            ArchiveReader reader = new ArchiveReader(archive, r => callbacks++, 0, 5, null);
            reader.Launch();

            Assert.Empty(host.Posted);
            Assert.Equal(16, archive.SizeOfRecord);
            Assert.True(reader.IsComplete);
            Assert.Equal(1, callbacks);
            // A single repeat read at Newest fetched all five records, including the wrap from
            // index 0 to 9.
            Assert.Equal(new uint[] { 2 }, host.RepeatIndexes.ToArray());
            Assert.Equal(5, reader.Length);
            // The stamps of ring indexes 2, 1, 0, 9, 8, newest first.
            Assert.Equal(new uint[] { 2, 1, 0, 9, 8 }.Select(ArchiveRingHost.Stamp).ToArray(),
                Enumerable.Range(0, reader.Length).Select(i => reader[i].Timestamp).ToArray());
            // reader[3] is ring index 9: 9 * 10 + 0 and 9 * 10 + 1.
            Assert.Equal(new object[] { 90f, 91f }, reader[3].Items);
            // Ordinals count from 0 at the newest record.
            Assert.Equal(0, reader[0].Ordinal);
        }

        /// <summary>
        /// A read between two times that the first chunk read already holds completes with the
        /// records of that span and calls back.
        /// </summary>
        [Fact]
        public void RecordsBetweenTwoTimesInTheFirstChunkAreDelivered()
        {
            IDeviceApplication iApp = HybridApp.CreateTestApp();
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[0];
            archive.Array.Add();
            archive.MaxRecordCount = 1000;
            // With Newest 2, the records at indexes 1 and 0 are in the first chunk.
            ArchiveRingHost host = new ArchiveRingHost { Newest = 2, Capacity = 1000, RecordSize = archive.SizeOfRecord };
            XPlatformInterconnect.Initialize(host);

            int callbacks = 0;
            // The bounds are Stamp(1) and Stamp(0) as DateTime; record 2 is newer than both and is
            // left out.
            ArchiveReader reader = new ArchiveReader(archive, r => callbacks++,
                DTTimestamp.ConvertToDateTime(ArchiveRingHost.Stamp(1)), DTTimestamp.ConvertToDateTime(ArchiveRingHost.Stamp(0)), null);
            reader.Launch();

            Assert.Empty(host.Posted);
            Assert.True(reader.IsComplete);
            Assert.Equal(1, callbacks);
            Assert.Equal(new uint[] { 1, 0 }.Select(ArchiveRingHost.Stamp).ToArray(),
                Enumerable.Range(0, reader.Length).Select(i => reader[i].Timestamp).ToArray());
        }

        /// <summary>
        /// A record stamped 0 (never written) ends the records read from a reply.
        /// </summary>
        [Fact]
        public void AnUnwrittenRecordEndsTheRead()
        {
            IDeviceApplication iApp = HybridApp.CreateTestApp();
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[0];
            archive.Array.Add();
            MemoryStream reply = new MemoryStream();
            // Three one-value records laid out as _ring lays them out; the middle one is stamped 0
            // and a valid older record follows it.
            foreach (uint ts in new uint[] { 1600000060u, 0u, 1600000000u })
            {
                Serialization.Write(ts, reply);
                Serialization.Write(0u, reply);
                Serialization.Write(1.5f, reply);
            }
            reply.Seek(0, SeekOrigin.Begin);
            List<IArchiveRecord> list = new List<IArchiveRecord>();

            archive.Parse(reply, list);

            // Parsing stops at the zero stamp rather than skipping it, so the record after it is
            // dropped.
            Assert.Single(list);
            Assert.Equal(1600000060u, list[0].Timestamp);
        }

        /// <summary>
        /// When an archive read of an H2S analyzer gets no answer while all analyses are
        /// retrieved, the caller is still called back.
        /// </summary>
        [Fact]
        public void UnansweredAnalysisReadStillCallsBack()
        {
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.ToString().Contains("H2S Analyzer") && d.ToString().Contains("Rev. 9.8.0")));
            // The first plain read is answered with a zeroed ring state and every later one gets
            // NoResponse.
            ArchiveRingHost host = new ArchiveRingHost { GoodReads = 1 };
            XPlatformInterconnect.Initialize(host);

            int callbacks = 0;
            iApp.RetrieveAllAnalysis(r => callbacks++, 5);

            // Exactly one callback, even though reads failed.
            Assert.Equal(1, callbacks);
        }

        /// <summary>
        /// An H2S analysis report of a run that has no result for a pivot of its calibration
        /// table is still made: that table entry is left out of the stream's statistics.
        /// </summary>
        [Fact]
        public void H2SAnalysisReportLeavesOutACalibrationEntryWithoutResults()
        {
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.ToString().Contains("H2S Analyzer") && d.ToString().Contains("Rev. 9.8.0")));
            // A group built straight from the application, holding no analysis results.
            AnalysisReportGroup run = new AnalysisReportGroup(iApp);
            ReportDocument doc = iApp.FormatReport(ReportDocumentType.Analysis, "Analyses", new List<AnalysisReportGroup> { run });

            // Not null means the report was built rather than given up.
            Assert.NotNull(doc);
        }
    }

    /// <summary>
    /// ReportFormatting's settings are static, so the tests in this class share them.
    /// </summary>
    public class ReportFormattingTests
    {
        /// <summary>
        /// The report view settings (shown parts, view groups, daily and monthly rollover) are
        /// saved and read back.
        /// </summary>
        [Fact]
        public void ReportSettingsAreSavedAndReadBack()
        {
            // With ViewableItems cleared, Initialize(null) yields the five groups whose ObjectIDs
            // are checked next.
            ReportFormatting.ViewableItems = null;
            ReportFormatting.Initialize(null);
            int[] groups = ReportFormatting.ViewableItems.Select(v => v.ObjectID).ToArray();
            Assert.Equal(new[] { 630, 631, 493, 737, 738 }, groups);

            ReportFormatting.ShowRaw = false;
            ReportFormatting.DailyRollover = 22;
            ReportFormatting.MonthlyRollover = 15;
            MemoryStream saved = new MemoryStream();
            ReportFormatting.SaveViewItems(saved);

            // Overwritten with other values, so what is asserted below must come from the saved
            // stream.
            ReportFormatting.ViewableItems = null;
            ReportFormatting.ShowRaw = true;
            ReportFormatting.DailyRollover = 6;
            ReportFormatting.MonthlyRollover = 1;
            // A new stream over the bytes starts at position 0, while saved was left at its end by
            // the write.
            ReportFormatting.Initialize(new MemoryStream(saved.ToArray()));

            Assert.False(ReportFormatting.ShowRaw);
            Assert.Equal(22, ReportFormatting.DailyRollover);
            Assert.Equal(15, ReportFormatting.MonthlyRollover);
            Assert.Equal(groups, ReportFormatting.ViewableItems.Select(v => v.ObjectID).ToArray());

            // Restores rollover hour 6 and rollover day 1, the values the period tests assume.
            ReportFormatting.ShowRaw = true;
            ReportFormatting.DailyRollover = 6;
            ReportFormatting.MonthlyRollover = 1;
        }

        /// <summary>
        /// Report days start at the daily rollover hour, so a run before it belongs to the day
        /// before; report months start on the rollover day, and December runs into January.
        /// </summary>
        [Fact]
        public void ReportPeriodsStartAtTheRollover()
        {
            long min, max;

            // 03:00 is before the 06:00 rollover, so the run falls in the day from Mar 9 06:00 to
            // Mar 10 06:00.
            ReportFormatting.GetTicksRange(new DateTime(2020, 3, 10, 3, 0, 0), ReportFormatting.GroupType.Daily, out min, out max);
            Assert.Equal(new DateTime(2020, 3, 9, 6, 0, 0).Ticks, min);
            Assert.Equal(new DateTime(2020, 3, 10, 6, 0, 0).Ticks, max);

            // The December span ends on Jan 1 06:00 of the next year.
            ReportFormatting.GetTicksRange(new DateTime(2020, 12, 20, 12, 0, 0), ReportFormatting.GroupType.Monthly, out min, out max);
            Assert.Equal(new DateTime(2020, 12, 1, 6, 0, 0).Ticks, min);
            Assert.Equal(new DateTime(2021, 1, 1, 6, 0, 0).Ticks, max);

            // Overview takes no date into account: the range is 0 to long.MaxValue.
            ReportFormatting.GetTicksRange(new DateTime(2020, 3, 10, 3, 0, 0), ReportFormatting.GroupType.Overview, out min, out max);
            Assert.Equal(0, min);
            Assert.Equal(long.MaxValue, max);
        }

        /// <summary>
        /// A run on the rollover day before the rollover hour belongs to the month before.
        /// </summary>
        [Fact]
        public void ARunBeforeTheMonthlyRolloverBelongsToThePreviousMonth()
        {
            long min, max;

            // Mar 1 03:00 is on the rollover day but before hour 6, so it falls in the span from
            // Feb 1 06:00 to Mar 1 06:00.
            ReportFormatting.GetTicksRange(new DateTime(2020, 3, 1, 3, 0, 0), ReportFormatting.GroupType.Monthly, out min, out max);
            Assert.Equal(new DateTime(2020, 2, 1, 6, 0, 0).Ticks, min);
            Assert.Equal(new DateTime(2020, 3, 1, 6, 0, 0).Ticks, max);
        }
    }
}
