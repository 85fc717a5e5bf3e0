/*
 * Keeps the serial-number database: one BoardTracking group per board ID, each holding its records
 * and a count of boards added in the current week, together with the two-digit year and week that
 * count belongs to. Load and Save read and write the whole set behind a fixed GUID string.
 * Provisioning takes two steps. PrepareForCommitToBoard fills an unprovisioned record with an
 * enumeration, addresses and a serial number built from code, year, week and weekly count.
 * AddCommittedRecord then files the now valid record and advances the counts. Whenever the
 * calendar year or week differs from the stored pair, every weekly count goes back to zero.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;


namespace Mibedor.Devices.Hardware.ClassF.SerialNumbers {
    public class SNDatabase {
        /// <summary>
        /// Result of Load. LoadFailBADGuid means the header string did not match and nothing was
        /// read.
        /// </summary>
        public enum LoadCode {
            LoadOk,
            LoadFailBADGuid,
        }

        /// <summary>
        /// BoardID = 0, 1, 2, 3, ... is the application's BoardID.
        /// BoardInfo for BoardID = 0 should not be used
        /// </summary>
        public struct BoardInfo {
            /// <summary>
            /// the 'asset ID' assigned by Accounting
            /// </summary>
            public uint InventoryID;
            /// <summary>
            /// the 'board type' description
            /// </summary>
            public string Desc;
            /// <summary>
            /// the 'board type' used as a prefix for serial number
            /// </summary>
            public string Code;
            /// <summary>
            /// the unique internal board ID used to find the record
            /// </summary>
            public byte BoardID;

            public BoardInfo(uint inventoryID, string desc, string code, byte boardID) {
                this.InventoryID = inventoryID;
                this.Desc = desc;
                this.Code = code;
                this.BoardID = boardID;
            }
        }

        /// <summary>
        /// List all board types consistently for reverse lookup
        /// </summary>
        static public BoardInfo[] RegisteredBoards = new BoardInfo[] { 
            new BoardInfo( 4000033, "Main Controller Board", "COB", 0),     // Purchased 500 on 3/5/2019, transferred 360 to assembly on 5/17/2019.
            new BoardInfo( 4000040, "GC Valve Controller",   "VDV", 1),      // Purchased 100 on 3/5/2019, Deployed 90 units 5/17/2019.
            new BoardInfo( 4000039, "GC TCD Sensor Board",   "TCD", 2),      // Purchased 100 on 3/5/2019, transferred 10 to assembly 5/17/2019.
            new BoardInfo( 4000035, "H2S Sensor Board",      "HSS", 3),      // Purchased 100 on 3/5/2019, Deployed 90 units 5/17/2019.
            new BoardInfo( 4000034, "Retrofit IO Board",     "RIO", 4),      // Purchased 100 on 3/5/2019, transferred 90 into assembly 6/28/2019.
            new BoardInfo( 4000042, "GC Oven Driver Board",  "OCR", 5),      // GC Oven Board, 75W Peltier element driver. 
            new BoardInfo( 4000029, "ADFIO",                 "ADF", 6),      // Radio Analog Digital Factory IO
            new BoardInfo( 4000034, "Retrofit IO Board",     "RIO", 7),      // Purchased 100 on 3/5/2019, transferred 90 into assembly 6/28/2019.

            new BoardInfo( 4000036, "3.5 Display",           "DIS", 255),    // Purchased 200 on 3/5/2019
            new BoardInfo( 4000037, "I.S. Barrier",          "ISB", 255),    // Purchased 200 on 3/5/2019
            new BoardInfo( 4000038, "Glass Interface",       "EXB", 255),    // Purchased 200 on 3/5/2019
        };
        #region static methods
        /// <summary>
        /// These lookups index RegisteredBoards by position, not by the BoardID field. The first
        /// eight entries line up with their IDs, while the three BoardID 255 entries sit at
        /// positions 8 to 10. Any ID of 11 or more, including 254, returns 0 or an empty string.
        /// </summary>
        public static uint InventoryID(byte boardID) {
            return boardID < RegisteredBoards.Length ? RegisteredBoards[boardID].InventoryID : 0;
        }
        public static string Description(byte boardID) {
            return boardID < RegisteredBoards.Length ? RegisteredBoards[boardID].Desc : String.Empty;
        }
        public static string Code(byte boardID) {
            return boardID < RegisteredBoards.Length ? RegisteredBoards[boardID].Code : String.Empty;
        }
        #endregion

        /// <summary>
        /// Group key for controller records. BoardTracking loads groups with this ID as
        /// SNDBRecordController and every other group as SNDBRecordAcantha.
        /// </summary>
        public const byte IOControllerBoardID = 254;
        /// <summary>
        /// Written as the first string of a saved stream. Load rejects any stream whose first
        /// string differs.
        /// </summary>
        private const string fileGuid = "AA255843-9D25-4053-A20A-CE5BE86A14BC";
        /// <summary>
        /// Two-digit year and week that the WeeklyCount values refer to. Both are saved with the
        /// file.
        /// </summary>
        private int currentYear = 0;
        private int currentWeek = 0;

        /// <summary>
        /// Records of one board ID in commit order. Boards.Count supplies the next board's
        /// enumeration index, and WeeklyCount supplies the next serial suffix.
        /// </summary>
        public class BoardTracking {
            public byte BoardID;
            public int WeeklyCount = 0;
            public List<ISNDBRecord> Boards = new List<ISNDBRecord>();

            public BoardTracking(byte boardID) {
                BoardID = boardID;
            }

            /// <summary>
            /// Reads exactly what Save writes: the ID byte, WeeklyCount, the record count, then
            /// that many database-format records whose class is chosen from the ID.
            /// </summary>
            public BoardTracking(Stream stream) {
                BoardID = Utilities.Serialization.ReadByte(stream);
                WeeklyCount = Utilities.Serialization.ReadInt32(stream);
                int count = Utilities.Serialization.ReadInt32(stream);
                if (BoardID == IOControllerBoardID) {
                    for (int i = 0; i < count; i++) {
                        SNDBRecordController boardSN = new SNDBRecordController();
                        boardSN.ReadFromDatabase(stream);
                        Boards.Add(boardSN);
                    }
                }
                else {
                    for (int i = 0; i < count; i++) {
                        SNDBRecordAcantha ioSN = new SNDBRecordAcantha();
                        ioSN.ReadFromDatabase(stream);
                        Boards.Add(ioSN);
                    }
                }
            }

            public void Save(Stream stream) {
                Utilities.Serialization.Write(BoardID, stream);
                Utilities.Serialization.Write(WeeklyCount, stream);
                Utilities.Serialization.Write(Boards.Count, stream);
                for (int i = 0; i < Boards.Count; i++) {
                    Boards[i].WriteToDatabase(stream);
                }
            }

            /// <summary>
            /// Controller groups show entry 0's description, because 254 has no table entry.
            /// </summary>
            public override string ToString() {
                return Description(BoardID == IOControllerBoardID ? (byte)0 : BoardID);
            }
        }

        private List<BoardTracking> boardTracking = new List<BoardTracking>();

        public SNDatabase() {
        }

        /// <summary>
        /// Always reads from the start of the stream, whatever its current position. On a GUID
        /// mismatch it returns before changing any state. Otherwise the group list is replaced, and
        /// the week check may zero the loaded counts.
        /// </summary>
        public LoadCode Load(Stream stream) {
            stream.Seek(0, SeekOrigin.Begin);
            string guid = Utilities.Serialization.ReadString(stream);
            if (guid != fileGuid)
                return LoadCode.LoadFailBADGuid;
            currentYear = Utilities.Serialization.ReadInt32(stream);
            currentWeek = Utilities.Serialization.ReadInt32(stream);
            boardTracking.Clear();
            int totalBoards = Utilities.Serialization.ReadInt32(stream);
            for (int i = 0; i < totalBoards; i++) {
                boardTracking.Add(new BoardTracking(stream));
            }
            checkDateUpdateRequired();
            return LoadCode.LoadOk;
        }

        public void Save(Stream stream) {
            // Truncating first keeps bytes from a longer earlier save from trailing the new data.
            stream.SetLength(0);
            Utilities.Serialization.Write(fileGuid, stream);
            Utilities.Serialization.Write(currentYear, stream);
            Utilities.Serialization.Write(currentWeek, stream);
            Utilities.Serialization.Write(boardTracking.Count, stream);
            for (int i = 0; i < boardTracking.Count; i++) {
                boardTracking[i].Save(stream);
            }
        }

        public int Count {
            get { return boardTracking.Count; }
        }

        public BoardTracking this[int index] {
            get { return boardTracking[index]; }
        }


        /// <summary>
        /// Parses a device image, UID first, into a new controller record. IsValid on the result
        /// tells whether the board was provisioned.
        /// </summary>
        public SNDBRecordController GetControllerRecord(Stream stream) {
            SNDBRecordController value = new SNDBRecordController();
            value.ReadFromDevice(stream);
            return value;
        }

        public SNDBRecordAcantha GetIOBoardRecord(Stream stream) {
            SNDBRecordAcantha value = new SNDBRecordAcantha();
            value.ReadFromDevice(stream);
            return value;
        }

        /// <summary>
        /// If the board has not been committed to the database yet 
        ///  set all of its information 
        /// </summary>
        public void PrepareForCommitToBoard(ISNDBRecord iRec) {
            // Only unprovisioned records are filled. The board's zero-based index is the number of
            // records of its type already committed, and weekTotal is the number committed this
            // week, so a type seen for the first time starts at 0 for both. Neither counter moves
            // here; only AddCommittedRecord advances them. Each prepared record must therefore be
            // committed before another of the same type is prepared, or both get the same numbers.
            if (!iRec.IsValid) {
                uint enumOffset = 0;
                int weekTotal = 0;

                BoardTracking bt = getBoardTracking(iRec.BoardID);
                if (bt != null) {
                    enumOffset = (uint)bt.Boards.Count;
                    weekTotal = bt.WeeklyCount;
                }
                // Runs before the serial number is built, so the year and week written into it are
                // the current ones.
                checkDateUpdateRequired();
                DateTime dt = DateTime.UtcNow;
                iRec.InitializeForSerialization(dt, enumOffset);
                populateMibedorSerialNumber(iRec, currentYear, currentWeek, weekTotal);
            }
        }

        /// <summary>
        /// Files only valid records, creating the group on first use of a board ID, and increments
        /// that group's weekly count. Returns the group, or null with nothing changed when the
        /// record is not valid.
        /// </summary>
        public BoardTracking AddCommittedRecord(ISNDBRecord iRec) {
            if (iRec.IsValid) {
                BoardTracking bt = getBoardTracking(iRec.BoardID);
                if (bt == null) {
                    bt = new BoardTracking(iRec.BoardID);
                    boardTracking.Add(bt);
                }
                bt.Boards.Add(iRec);
                bt.WeeklyCount++;
                return bt;
            }
            else
                return null;
        }

        #region private methods
        /// <summary>
        /// Find the board type in the boardTracking table, null if nonexistant
        /// </summary>
        private BoardTracking getBoardTracking(byte boardID) {
            // Linear search that returns the first group with a matching ID.
            for (int i = 0; i < boardTracking.Count; i++) {
                if (boardTracking[i].BoardID == boardID)
                    return boardTracking[i];
            }
            return null;
        }

        /// <summary>
        /// Year and/or Week changed. Reset the week counters if either changed.
        /// </summary>
        private void checkDateUpdateRequired() {
            // Compares the current UTC two-digit year and week with the stored pair. Any
            // difference zeros the weekly count of every group and stores the new pair.
            bool needsUpdate = false;
            DateTime dt = DateTime.UtcNow;
            int year = getYear(dt);
            int week = getWeek(dt);
            if (year != currentYear)
                needsUpdate = true;
            if (week != currentWeek)
                needsUpdate = true;

            // set up weekly snum, clear counts if week changed
            // all the number go back to 0 each week
            if (needsUpdate) {
                for (int i = 0; i < boardTracking.Count; i++) {
                    boardTracking[i].WeeklyCount = 0;
                }
                currentYear = year;
                currentWeek = week;
            }
        }

        private int getYear(DateTime dt) {
            return (dt.Year % 100);
        }

        private int getWeek(DateTime dt) {
            // Days 1 to 6 are week 1 and day 7 starts week 2. Days 364 to 366 all give 53, so
            // weeks run from 1 to 53.
            return (dt.DayOfYear / 7) + 1;
        }

        // Puts together the factory serial number, year and week
        private static void populateMibedorSerialNumber(ISNDBRecord iRec, int year, int week, int wkNum) {
            // Now, add the serial number into the spare areas of the SN Record.
            for (int i = 0; i < iRec.MibedorSN.Length; i++)
                iRec.MibedorSN[i] = 0;
            // Layout: three code characters, two year digits, two week digits and three
            // weekly-count digits, with the remaining bytes left zero because the array was
            // cleared first. For code COB, year 5, week 12 and count 7, the bytes read COB0512007.
            // The code must have at least three characters, and a count of 1000 or more puts a
            // character past '9' in byte 7.
            iRec.MibedorSN[0] = (byte)iRec.PrependCode[0];
            iRec.MibedorSN[1] = (byte)iRec.PrependCode[1];
            iRec.MibedorSN[2] = (byte)iRec.PrependCode[2];
            iRec.MibedorSN[3] = (byte)(year / 10 + (int)'0');
            iRec.MibedorSN[4] = (byte)(year % 10 + (int)'0');
            iRec.MibedorSN[5] = (byte)(week / 10 + (int)'0');
            iRec.MibedorSN[6] = (byte)(week % 10 + (int)'0');
            iRec.MibedorSN[7] = (byte)(wkNum / 100 + (int)'0');
            wkNum = wkNum % 100;
            iRec.MibedorSN[8] = (byte)(wkNum / 10 + (int)'0');
            iRec.MibedorSN[9] = (byte)(wkNum % 10 + (int)'0');

        }
        #endregion

        #region Destructive Conversion code (not possible to reverse back to binary because space is lost in string conversion)
        /// <summary>
        /// Emits two uppercase hex digits per byte with no separators, so {0x0A, 0xFF} gives 0AFF
        /// and an empty array gives an empty string.
        /// </summary>
        public static string ByteArrayToString(byte[] bytes) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
                sb.AppendFormat("{0:X2}", bytes[i]);
            return sb.ToString();
        }
        #endregion
    }
}
