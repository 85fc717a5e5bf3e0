using System;
using System.IO;

using Mibedor.Devices.Hardware.ClassF.SerialNumbers;
using Xunit;

namespace Mibedor.Tests.Hardware.ClassF
{
    /// <summary>
    /// The serial-number database: board records are numbered per board type and week, and the
    /// database and device images read back.
    /// </summary>
    public class SerialNumberDatabaseTests
    {
        private static SNDBRecordController _blankController()
        {
            // A board as read from the device before provisioning: UID, then a foreign signature.
            MemoryStream image = new MemoryStream(new byte[SNDBRecordController.DeviceSz]);
            return new SNDatabase().GetControllerRecord(image);
        }

        /// <summary>
        /// A prepared controller record takes the board code, the two-digit year and week, and the
        /// board count of the week; committing it raises that count for the next board.
        /// </summary>
        [Fact]
        public void CommittedBoardsAreNumberedWithinTheWeek()
        {
            SNDatabase db = new SNDatabase();
            SNDBRecordController first = _blankController();
            Assert.False(first.IsValid);

            db.PrepareForCommitToBoard(first);
            Assert.True(first.IsValid);
            Assert.Equal(1u, first.Enumeration);
            string sn = first.MibedorSNText;
            Assert.StartsWith(first.PrependCode + (DateTime.UtcNow.Year % 100).ToString("00"), sn);
            Assert.EndsWith("000", sn.TrimEnd('\0'));
            Assert.Equal("C022F1D00000", first.MAC_Address1);
            Assert.Equal("C022F1D00001", first.MAC_Address2);

            SNDatabase.BoardTracking bt = db.AddCommittedRecord(first);
            Assert.Equal(1, bt.WeeklyCount);

            SNDBRecordController second = _blankController();
            db.PrepareForCommitToBoard(second);
            Assert.Equal(2u, second.Enumeration);
            Assert.EndsWith("001", second.MibedorSNText.TrimEnd('\0'));
            Assert.Equal("C022F1D00004", second.MAC_Address1);
        }

        /// <summary>
        /// Records that are not provisioned are neither prepared twice nor committed.
        /// </summary>
        [Fact]
        public void OnlyProvisionedRecordsAreCommitted()
        {
            SNDatabase db = new SNDatabase();
            Assert.Null(db.AddCommittedRecord(_blankController()));
            Assert.Equal(0, db.Count);

            SNDBRecordController rec = _blankController();
            db.PrepareForCommitToBoard(rec);
            string sn = rec.MibedorSNText;
            db.PrepareForCommitToBoard(rec);
            Assert.Equal(sn, rec.MibedorSNText);
        }

        /// <summary>
        /// A saved database loads back with its boards; a stream of another format is refused.
        /// </summary>
        [Fact]
        public void SavedDatabaseLoadsBack()
        {
            SNDatabase db = new SNDatabase();
            SNDBRecordController rec = _blankController();
            db.PrepareForCommitToBoard(rec);
            db.AddCommittedRecord(rec);

            MemoryStream file = new MemoryStream();
            db.Save(file);
            SNDatabase loaded = new SNDatabase();
            Assert.Equal(SNDatabase.LoadCode.LoadOk, loaded.Load(file));
            Assert.Equal(1, loaded.Count);
            Assert.Equal(rec.MibedorSNText, loaded[0].Boards[0].ToString());

            Assert.Equal(SNDatabase.LoadCode.LoadFailBADGuid, loaded.Load(new MemoryStream(new byte[64])));
        }

        /// <summary>
        /// An IO board record written to the device reads back from the device image, the UID in
        /// front, and from the database.
        /// </summary>
        [Fact]
        public void IOBoardRecordReadsBackFromDeviceAndDatabase()
        {
            SNDBRecordAcantha rec = new SNDBRecordAcantha();
            rec.InitializeForSerialization(DateTime.UtcNow, 4);
            for (int i = 0; i < 10; i++)
                rec.MibedorSN[i] = (byte)"RIO2412007"[i];

            MemoryStream image = new MemoryStream();
            byte[] uid = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            image.Write(uid, 0, uid.Length);
            rec.WriteToDevice(image);
            Assert.Equal(SNDBRecordAcantha.DeviceSz, image.Length);
            image.Position = 0;

            SNDBRecordAcantha read = new SNDatabase().GetIOBoardRecord(image);
            Assert.True(read.IsValid);
            Assert.Equal(uid, read.DeviceUIDRaw);
            Assert.Equal(rec.DeviceGUID, read.DeviceGUID);
            Assert.Equal(5u, read.Enumeration);
            Assert.Equal(rec.MibedorSNText, read.MibedorSNText);

            MemoryStream file = new MemoryStream();
            read.WriteToDatabase(file);
            file.Position = 0;
            SNDBRecordAcantha loaded = new SNDBRecordAcantha();
            loaded.ReadFromDatabase(file);
            Assert.True(loaded.IsValid);
            Assert.Equal(uid, loaded.DeviceUIDRaw);
            Assert.Equal(rec.MibedorSNText, loaded.MibedorSNText);
        }
    }
}
