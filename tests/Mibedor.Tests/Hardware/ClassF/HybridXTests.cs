using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Utilities;
using Xunit;

namespace Mibedor.Tests.Hardware.ClassF
{
    /// <summary>
    /// The HybridX controller (ClassF): device files and the archive repeat reader.
    /// </summary>
    public class HybridXTests
    {
        private static IDeviceApplication _create()
        {
            Discovery product = Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(product);
            // As the program does before it hands a new application to a page.
            iApp.EndAppUpdate();
            return iApp;
        }

        /// <summary>
        /// A created HybridX application saved to a device file loads back as the same product
        /// with the same section images.
        /// </summary>
        [Fact]
        public void SavedApplicationLoadsBack()
        {
            IDeviceApplication iApp = _create();
            MemoryStream file = new MemoryStream();
            ApplicationSerialization.DeviceToStream(file, iApp);

            file.Seek(0, SeekOrigin.Begin);
            IDeviceApplication loaded = ApplicationSerialization.DeviceFromStream(file);
            loaded.EndAppUpdate();

            Assert.Equal(iApp.DiscoveryInfo.ToString(), loaded.DiscoveryInfo.ToString());
            foreach (IDeviceSection iSec in iApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
            {
                MemoryStream a = new MemoryStream(), b = new MemoryStream();
                iSec.Write(a);
                loaded[iSec.SectionID].Write(b);
                Assert.Equal(a.ToArray(), b.ToArray());
            }
        }

        /// <summary>
        /// The alarm archive names each logged system event and the thread that logged it; a
        /// power event carries its time. An erased record ends the log.
        /// </summary>
        [Fact]
        public void AlarmArchiveNamesTheLoggedEvents()
        {
            Language.Initialize(null, "1.0");
            IUserArchive archive = _create().GetAlarmFormat();
            MemoryStream log = new MemoryStream();
            _writeAlarmRecord(log, 2, 11, 0u);      // reset, logged by the Ethernet thread
            _writeAlarmRecord(log, 1, 4, 3600u);    // power on, logged by the user UI
            log.Write(new byte[20], 0, 20);
            log.Seek(0, SeekOrigin.Begin);

            List<IArchiveRecord> records = new List<IArchiveRecord>();
            archive.Parse(log, records);

            Assert.Equal(2, records.Count);
            Assert.Equal("System Reset [Ethernet]", records[0].Items[0]);
            Assert.Equal("Power On @ " + DTTimestamp.Format(3600u) + " [User UI]", records[1].Items[0]);
        }

        private static void _writeAlarmRecord(Stream log, byte threadID, byte code, uint value)
        {
            log.Write(new byte[6], 0, 6);           // variable pointer
            log.WriteByte(threadID);
            log.WriteByte(code);
            Serialization.Write(100u, log);         // timestamp
            Serialization.Write(value, log);
            log.Write(new byte[4], 0, 4);
        }

        /// <summary>
        /// The repeat reader counts back from the newest record around the ring and sends that
        /// absolute index and the count under the repeat key of its archive.
        /// </summary>
        [Theory]
        [InlineData(2u, 0, 2u)]
        [InlineData(2u, 4, 8u)]
        [InlineData(9u, 9, 0u)]
        public void RepeatReaderCountsBackAroundTheRing(uint newest, int back, uint expected)
        {
            ArchiveRepeatReader reader = new ArchiveRepeatReader(null, ArchiveID.Analysis, null);
            MemoryStream init = new MemoryStream();
            Serialization.Write(newest, init);
            Serialization.Write(10u, init);     // stored records
            Serialization.Write(64u, init);     // record size
            Serialization.Write(10u, init);     // capacity
            init.Seek(0, SeekOrigin.Begin);
            reader.ParseInitResponse(init);

            uint key = reader.GetNextKeyAndParameters(back, 3);

            Assert.Equal(ApplicationX.CreateKey(OSAccessCode.OS_Arch_Repeat, (uint)ArchiveID.Analysis << 19), key);
            Assert.Equal(64u, reader.ArchiveRecordSize);
            Assert.Equal(10u, reader.ArchiveRecordMax);
            reader.Stream.Seek(0, SeekOrigin.Begin);
            Assert.Equal(expected, Serialization.ReadUInt32(reader.Stream));
            Assert.Equal(3u, Serialization.ReadUInt32(reader.Stream));
        }

        /// <summary>
        /// Archive keys: the index function carries the archive id at bit 8, user archives share
        /// one code with their number at bit 19, and a single-record access names its absolute
        /// index in the auxiliary data.
        /// </summary>
        [Fact]
        public void ArchiveKeysNameTheArchive()
        {
            Assert.Equal(0x80000300u, ApplicationX.ArchiveKeyIndex(ArchiveID.Analysis));
            Assert.Equal(ApplicationX.ArchiveKeyIndex(ArchiveID.Blackbox), new ArchiveRepeatReader(null, ArchiveID.Blackbox, null).InitKey);

            MemoryStream aux = new MemoryStream();
            uint key = ArchiveRepeatReader.CreateAccess(null, ArchiveID.Calibration, 41u, aux);
            Assert.Equal(0xD8000000u | (2u << 19), key);
            aux.Seek(0, SeekOrigin.Begin);
            Assert.Equal(41u, Serialization.ReadUInt32(aux));
            Assert.Equal(1u, Serialization.ReadUInt32(aux));
        }
    }
}
