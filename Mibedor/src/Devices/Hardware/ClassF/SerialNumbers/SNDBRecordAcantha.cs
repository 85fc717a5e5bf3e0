/*
 * Holds one board's serial-number record and converts it to and from two binary layouts. The
 * device layout starts with the 12-byte manufacturer UID, which is followed by the signature,
 * GUID, enumeration, serial text bytes and a seven-field timestamp plus a pad byte. The database
 * layout puts a board-ID byte first. Board description, code and inventory ID are not stored here
 * but looked up from SNDatabase by board ID. When a new record is created,
 * InitializeForSerialization fills the signature, GUID, index and UTC time, and the serial bytes
 * are set elsewhere before writing.
 */
using System;
using System.ComponentModel;
using System.IO;
using Mibedor.Devices.Hardware.ClassF.SerialNumbers;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF.SerialNumbers {
    /// <summary>
    /// Serial number record of a board: board ID, manufacturer UID, 
    /// assigned GUID, enumerated index, serial number and the time the 
    /// board was added to the database.
    /// </summary>
    public class SNDBRecordAcantha : ISNDBRecord {
        #region Local Values
            /// <summary>
            /// Every write emits this constant. On read, a matching value makes IsValid true and
            /// lets the stored date be trusted.
            /// </summary>
            private const uint ioBoardSignature = 0x917A7382;
            /// <summary>
            /// Bytes in a device read: 12 UID + 4 signature + 16 GUID + 4 enumeration + 12 serial +
            /// 2 year + 5 one-byte fields + 1 pad = 56.
            /// </summary>
            public const ushort DeviceSz = 56;

            /// <summary>
            /// Stays 255 unless a database read supplies it, because the device layout carries no
            /// board ID. The SNDatabase lookups then use 255.
            /// </summary>
            private byte boardID = byte.MaxValue;
            private byte[] deviceUID = new byte[12];

            private uint signature;
            private Guid deviceGuid;
            private uint enumeration;
            private byte[] mibedorSN = new byte[12];

            /// <summary>
            /// Rebuilt from whole fields on read, so any fraction of a second is lost.
            /// </summary>
            private DateTime timeOfCreate;
        #endregion
        #region Properties
            /// <summary>
            /// The number of values written to the device or database.  This 
            /// allows old Kernels with new Databases.  For this given device 
            /// ID database the return value if a constant.
            /// </summary>
            [Browsable(false)]
            public ushort DeviceStreamSz { get { return DeviceSz; } }

            [Browsable(false)]
            public byte[] DeviceUIDRaw { get { return deviceUID; } }

            /// <summary>
            /// ID of this board type is determined when the database is 
            /// complied at Mibedor Labs.
            /// </summary>
            [Browsable(false)]
            public byte BoardID { get { return boardID; } }
            [Browsable(false)]
            public uint InventoryID { get { return SNDatabase.InventoryID(boardID); } }
            /// <summary>
            /// Description of the type of board this part is.
            /// </summary>
            [DisplayName("Board Description")]
            [Description("Brief description of board")]
            public string Description { get { return SNDatabase.Description(boardID); } }
            /// <summary>
            /// The alpha numeric code used to represent this type of board.
            /// </summary>
            [Browsable(false)]
            public string PrependCode { get { return SNDatabase.Code(boardID); } }

            [Browsable(false)]
            public bool IsValid { get { return signature == ioBoardSignature; } }
            [Browsable(false)]
            public byte[] MibedorSN { get { return mibedorSN; } }

            [Browsable(false)]
            [DisplayName("Enumerated Index")]
            public uint Enumeration { get { return enumeration; } }
            
            /// <summary>
            /// Unique UID assigned by the manufacture for each processor. A 
            /// definition of the Board ID and Year / Week / Part Number 
            /// (YYWWpn or BBYYWWpn).
            /// </summary>
            [DisplayName("Manufacturer Serial Number")]
            [Description("Unique ID assigned to each processor by the manufacturer")]
            public string DeviceUID { get { return SNDatabase.ByteArrayToString(deviceUID); } }

            [DisplayName("Mibedor Timestamp")]
            [Description("Time this board was added to the database")]
            public string TimeOf { get {
                // A DateTime rebuilt from fields has Unspecified kind, and ToLocalTime treats that
                // as UTC. This is why creation time must be stored in UTC.
                return timeOfCreate.ToLocalTime().ToLongDateString() + " " +
                    timeOfCreate.ToLocalTime().ToLongTimeString(); 
            } }
            /// <summary>
            /// Guaranteed to be a globally unqiue set of numbers assigned 
            /// before serialization.
            /// </summary>
            [DisplayName("Assigned UID")]
            [Description("Globally Unique ID assinged to this board")]
            public string DeviceGUID { get { return deviceGuid.ToString(); } }

            /// <summary>
            /// Appended with the enumerated index of the part.
            /// </summary>
            [DisplayName("Mibedor Serial Number")]
            [Description("XX(Board Type) YY(Year) WW(Week in year) the final 3 digits is the # of boards manufactured within the week")]
            public string MibedorSNText { get { return Miscellaneous.ArrayToString(mibedorSN); } }
        #endregion
        #region ISNDBRecord - Service Methods
            public void InitializeForSerialization(DateTime tm, uint enumValue) {
                // Stored one above the given value, e.g. 0 becomes 1. In an unchecked context
                // uint.MaxValue wraps to 0.
                enumeration = enumValue + 1;
                timeOfCreate = DateTime.UtcNow; // Its important to use UTC!
                signature = ioBoardSignature;
                // The time argument is not used. Creation time always comes from the clock.
                deviceGuid = Guid.NewGuid();
                //Serial number should be set by callee
            }
            public void ReadFromDatabase(Stream stream) {
                _readFromDatabase(stream, this);
            }
            public void ReadFromDevice(Stream stream) {
                _readFromDevice(stream, this);
            }
            public void WriteToDatabase(Stream stream) {
                _writeToDatabase(stream, this);
            }
            public void WriteToDevice(Stream stream) {
                _writeToDevice(stream, this);
            }
        #endregion
        #region Serialization Methods
            /// <summary>
            /// Writes 44 bytes: the UID is not part of the write, only the read, so the 56-byte
            /// read is 12 bytes longer than this.
            /// </summary>
            private static void _writeToDevice(Stream stream, SNDBRecordAcantha value) {
                Serialization.Write(ioBoardSignature, stream);
                Serialization.Write(value.deviceGuid.ToByteArray(), stream);
                Serialization.Write(value.enumeration, stream);

                Serialization.Write(value.mibedorSN, stream);
                // Year takes two bytes and the other parts one each. The trailing zero byte pads
                // the record and is skipped on read.
                Serialization.Write((ushort)value.timeOfCreate.Year, stream);
                Serialization.Write((byte)value.timeOfCreate.Month, stream);
                Serialization.Write((byte)value.timeOfCreate.Day, stream);
                Serialization.Write((byte)value.timeOfCreate.Hour, stream);
                Serialization.Write((byte)value.timeOfCreate.Minute, stream);
                Serialization.Write((byte)value.timeOfCreate.Second, stream);
                Serialization.Write((byte)0, stream);
            }
            /// <summary>
            /// Field order must match _writeToDevice after the UID, or every later field shifts.
            /// </summary>
            private static void _readFromDevice(Stream stream, SNDBRecordAcantha value) {
                // The device image starts with the 12-byte UID; it holds no board ID.
                Serialization.ReadBytes(stream, value.deviceUID);

                value.signature = Serialization.ReadUInt32(stream);
                value.deviceGuid = new Guid(Serialization.ReadBytes(stream, 16));
                value.enumeration = Serialization.ReadUInt32(stream);

                Serialization.ReadBytes(stream, value.mibedorSN);
                ushort year = Serialization.ReadUInt16(stream);
                byte month = Serialization.ReadByte(stream);
                byte day = Serialization.ReadByte(stream);
                byte hour = Serialization.ReadByte(stream);
                byte min = Serialization.ReadByte(stream);
                byte sec = Serialization.ReadByte(stream);
                Serialization.ReadByte(stream);
                // The decoded date is used only when the signature matches. Otherwise, or when the
                // fields form no valid date, such as month 0, the current UTC time is used.
                if (value.signature == ioBoardSignature) {
                    try { value.timeOfCreate = new DateTime(year, month, day, hour, min, sec); }
                    catch { value.timeOfCreate = DateTime.UtcNow; }
                }
                else value.timeOfCreate = DateTime.UtcNow;
            }

            /// <summary>
            /// Same as the device image but prefixed with board ID and UID, giving 1 + 12 + 44 = 57
            /// bytes.
            /// </summary>
            private static void _writeToDatabase(Stream stream, SNDBRecordAcantha value) {
                Serialization.Write(value.boardID, stream);
                Serialization.Write(value.deviceUID, stream);
                Serialization.Write(ioBoardSignature, stream);
                Serialization.Write(value.deviceGuid.ToByteArray(), stream);
                Serialization.Write(value.enumeration, stream);

                Serialization.Write(value.mibedorSN, stream);
                
                Serialization.Write((ushort)value.timeOfCreate.Year, stream);
                Serialization.Write((byte)value.timeOfCreate.Month, stream);
                Serialization.Write((byte)value.timeOfCreate.Day, stream);
                Serialization.Write((byte)value.timeOfCreate.Hour, stream);
                Serialization.Write((byte)value.timeOfCreate.Minute, stream);
                Serialization.Write((byte)value.timeOfCreate.Second, stream);
                Serialization.Write((byte)0, stream);
            }
            /// <summary>
            /// Reads the fields in the exact order _writeToDatabase wrote them.
            /// </summary>
            private static void _readFromDatabase(Stream stream, SNDBRecordAcantha value) {
                value.boardID = Serialization.ReadByte(stream);
                Serialization.ReadBytes(stream, value.deviceUID);
                
                value.signature = Serialization.ReadUInt32(stream);
                value.deviceGuid = new Guid(Serialization.ReadBytes(stream, 16));
                value.enumeration = Serialization.ReadUInt32(stream);

                Serialization.ReadBytes(stream, value.mibedorSN);
                ushort year = Serialization.ReadUInt16(stream);
                byte month = Serialization.ReadByte(stream);
                byte day = Serialization.ReadByte(stream);
                byte hour = Serialization.ReadByte(stream);
                byte min = Serialization.ReadByte(stream);
                byte sec = Serialization.ReadByte(stream);
                Serialization.ReadByte(stream);
                if (value.signature == ioBoardSignature) {
                    try { value.timeOfCreate = new DateTime(year, month, day, hour, min, sec); }
                    catch { value.timeOfCreate = DateTime.UtcNow; }
                }
                else value.timeOfCreate = DateTime.UtcNow;
            }
        #endregion

        /// <summary>
        /// Shows the serial-number text, so the record appears by its serial in lists and bindings.
        /// </summary>
        public override string ToString() {
            return MibedorSNText;
        }
    }
}
