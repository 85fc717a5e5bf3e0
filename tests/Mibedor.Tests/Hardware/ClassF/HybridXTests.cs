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
        /// Logic diagrams committed, saved and loaded back save again as they were: a lead in a
        /// later diagram keeps pointing at a gate of its own diagram.
        /// </summary>
        [Fact]
        public void LogicDiagramsLoadedBackSaveAsLoaded()
        {
            ILogicDiagrams logic = (ILogicDiagrams)_create()[SectionCode.Setup_Logic_Diagrams];
            logic.CreateDiagram().Add(logic.CreateGate(edbLogicType.Invalid));
            ILogicDiagram dgm = logic.CreateDiagram();
            dgm.Add(logic.CreateGate(edbLogicType.Invalid));
            ILogicGate not = logic.CreateGate(edbLogicType.NOT);
            not.SetLeadCount(1);
            not.InputLeads[0].GateIndex = 0;
            dgm.Add(not);
            logic.PreprocessOnCommit();
            MemoryStream image = new MemoryStream();
            logic.Write(image);
            image.Seek(0, SeekOrigin.Begin);

            logic.Read(image);

            MemoryStream again = new MemoryStream();
            logic.Write(again);
            Assert.Equal(image.ToArray(), again.ToArray());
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
        /// The card table the unit reports is read entry by entry, 36 bytes each (the reserved
        /// byte after the first sensor index included), so the second card keeps its own type
        /// and configuration handle.
        /// </summary>
        [Fact]
        public void CardTableReadsEachEntryWhole()
        {
            MemoryStream table = new MemoryStream();
            Serialization.Write(0u, table);         // size word
            Serialization.Write(2u, table);         // cards
            _writeCard(table, edbCardType.H2SModule, 0x11111111u);
            _writeCard(table, edbCardType.Controller, 0x22222222u);
            table.Seek(0, SeekOrigin.Begin);

            HybridX.IOCARDInfo cards = new HybridX.IOCARDInfo(table);

            Assert.Equal(edbCardType.Controller, cards.Items[1].type);
            Assert.Equal(0x22222222u, cards.Items[1].hConfig);
            Assert.Equal(table.Length, table.Position);
        }

        private static void _writeCard(Stream table, edbCardType type, uint hConfig)
        {
            table.Write(new byte[12], 0, 12);       // uid
            table.WriteByte(1);                     // card address
            table.WriteByte((byte)type);
            table.WriteByte(0);                     // first sensor index
            table.WriteByte(0);                     // reserved
            Serialization.Write(hConfig, table);
            table.Write(new byte[16], 0, 16);       // data handle and comm counters
        }

        /// <summary>
        /// An empty analysis event table before a filled one keeps its header slot when the
        /// section is read and written back, so each table keeps its own count and times.
        /// </summary>
        [Fact]
        public void TimedEventTablesKeepTheirHeaderSlots()
        {
            IDeviceSection events = _create()[SectionCode.Setup_Events_Analysis];
            MemoryStream image = new MemoryStream();
            Serialization.Write(1, image);          // events in all
            for (uint i = 0; i < 20; i++)
            {
                Serialization.Write(0u, image);     // analysis time
                Serialization.Write(i == 1 ? 300u : 0u, image);  // cycle time
                Serialization.Write(i == 1 ? 1u : 0u, image);    // events of this table
            }
            image.Write(new byte[8], 0, 8);
            image.Seek(0, SeekOrigin.Begin);
            events.Read(image);

            MemoryStream written = new MemoryStream();
            events.Write(written);

            Assert.Equal(image.ToArray().Take(244), written.ToArray().Take(244));
        }

        /// <summary>
        /// A user archive that has no items (record size 0) parses to no records.
        /// </summary>
        [Fact]
        public void EmptyUserArchiveParsesToNoRecords()
        {
            IUserArchives archives = (IUserArchives)_create()[SectionCode.Setup_Archives_User];
            List<IArchiveRecord> records = new List<IArchiveRecord>();

            archives.Array[0].Parse(new MemoryStream(new byte[64]), records);

            Assert.Empty(records);
        }

        /// <summary>
        /// A card lists as its sub-card a card held in a plain (non-array) member of the card.
        /// </summary>
        [Fact]
        public void CardListsTheSubCardsOfAPlainMember()
        {
            CardWithHolder card = new CardWithHolder(_create()[SectionCode.Setup_Logic_Diagrams], -1, 0, -1, null);

            card.Initialize();

            Assert.Equal(1, card.SubCardCount);
        }

        private class CardHolder : DeviceObject
        {
            private HybridX.IOCardCfg_ValveDriver valves;

            public CardHolder(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}
        }

        private class CardWithHolder : HybridX.IOCardCfg
        {
            private CardHolder holder;

            public CardWithHolder(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}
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

        /// <summary>
        /// A key to a record of the second user archive resolves to that record's one-based number.
        /// </summary>
        [Fact]
        public void SecondUserArchiveKeyResolvesToItsRecord()
        {
            ApplicationX iApp = (ApplicationX)_create();
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[1];
            archive.MaxRecordCount = 10;
            IVariableAttribute key = iApp.ArchiveKeyCreate(iApp[SectionCode.Setup_Archives_User], archive, 4, 1, edbDataTypeCode.Time);

            string text = iApp.ArchiveKeyResolve(key, out int record, out int field, out edbDataTypeCode dt, false);

            Assert.Equal(5, record);
            Assert.StartsWith(archive.Name + "#5 ", text);
        }
    }
}
