/*
 * Holds the provisioning record of one controller board: a 12-byte processor UID, a signature, an
 * assigned GUID, an enumeration number, a 12-byte factory serial number, a creation time, four MAC
 * addresses and four 16-byte address fields. A new board starts unprovisioned, and
 * InitializeForSerialization fills in the signature, GUID, time and addresses, after which IsValid
 * turns true and the record can be written to the board or stored in the database. The device and
 * database images share one field order. The database image starts with the UID, while the device
 * write leaves the UID out and the device read expects it first. The display properties render the
 * stored bytes as text, and Browsable(false) keeps the remaining members out of a property grid.
 */
using System;
using System.IO;


namespace Mibedor.Devices.Hardware.ClassF.SerialNumbers {
    public class SNDBRecordController : ISNDBRecord {
        /// <summary>
        /// Written as the first field of every device and database image, whatever the record's own
        /// signature field holds. The read methods compare against it to decide whether the stored
        /// date can be used.
        /// </summary>
        private const uint boardSignature = 0x917A7382;
        private const string prependCode = "COB";
        /// <summary>
        /// Base for generated MAC addresses. Its low 20 bits are zero, so adding an enumeration ID
        /// below 2^20 never carries into the upper 28 bits.
        /// </summary>
        private const ulong MAC_Address_base = 0xC022F1D00000;
        /// <summary>
        /// Full image size: the 12-byte UID plus 132 bytes of fields (4 signature, 16 GUID, 4
        /// enumeration, 12 serial, 2 year, 6 for month through second plus a pad byte, 24 MAC and
        /// 64 address bytes).
        /// </summary>
        public const ushort DeviceSz = 144;
        public const ushort FileSz = (DeviceSz - 12);      // No UID
        /// <summary>
        /// Only the read methods fill this, and _writeToDevice does not send it.
        /// </summary>
        private byte[] deviceUID = new byte[12];
        private uint signature = 0;                        // Board is unprovisioned if not boardSignature
        private Guid deviceGuid;
        /// <summary>
        /// Stored one-based, so the first board of a type gets 1 and 0 means the record was never
        /// provisioned or read.
        /// </summary>
        private uint enumeration = 0;
        private byte[] mibedorSN = new byte[12];
        /// <summary>
        /// Set from the caller's time at provisioning. When read back with a wrong signature or an
        /// impossible date, it becomes the current UTC time instead.
        /// </summary>
        private DateTime timeOfCreate;
        /// <summary>
        /// Four 6-byte addresses, most significant byte first, taken from consecutive enumeration
        /// IDs. They stay zero-filled until generated or read.
        /// </summary>
        private byte[] mac_Address1 = new byte[6];
        private byte[] mac_Address2 = new byte[6];
        private byte[] mac_Address3 = new byte[6];
        private byte[] mac_Address4 = new byte[6];
        /// <summary>
        /// Four 16-byte fields, each filled at provisioning with the bytes of a newly generated
        /// GUID.
        /// </summary>
        private byte[] ipv6_Address1 = new byte[16];
        private byte[] ipv6_Address2 = new byte[16];
        private byte[] ipv6_Address3 = new byte[16];
        private byte[] ipv6_Address4 = new byte[16];

        /// <summary>
        /// Adds the ID to the base and stores the 48-bit sum most significant byte first in
        /// array[0..5]. For example, ID 5 gives C0 22 F1 D0 00 05. IDs of 2^20 or more leave the
        /// array as it was.
        /// </summary>
        private static void _createMACAddress(uint enumerationID, byte[] array) {
            if (enumerationID < 1048576) {    // 2^20 maximum
                ulong mac_addr = MAC_Address_base + enumerationID;
                int ofs = 5;

                for (int i = 0; i < 6; i++) {
                    byte bt = (byte) (mac_addr & 0xFF);
                    array[ofs--] = bt;
                    mac_addr >>= 8;
                }
            }
        }

        /// <summary>
        /// Copies the first array.Length bytes of a new GUID, so every call produces different
        /// bytes. The 16-byte address arrays take all 16 GUID bytes.
        /// </summary>
        private static void _createIPv6Address(uint enumerationID, byte[] array) {
            byte[] guidBytes = Guid.NewGuid().ToByteArray();
            for (int i = 0; i < array.Length; i++)
                array[i] = guidBytes[i];
        }

        public SNDBRecordController() {
        }

        #region ISNDBRecord Members

        [System.ComponentModel.Browsable(false)]
        public ushort DeviceStreamSz {
            get { return DeviceSz; }
        }

        [System.ComponentModel.Browsable(false)]
        public byte[] DeviceUIDRaw {
            get { return deviceUID; }
        }

        [System.ComponentModel.Browsable(false)]
        public byte BoardID {
            // Returns 254 (IOControllerBoardID), which the database uses to group controller
            // records and to pick this class when loading. Because 254 is outside
            // RegisteredBoards, the lookups below ask for entry 0 instead.
            get { return SNDatabase.IOControllerBoardID; }
        }

        /// <summary>
        /// The Inventory identifier is assigned by Asset Management to track an item
        /// also known as Fixed Asset ID
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public uint InventoryID {
            // Reads RegisteredBoards entry 0 directly, because looking up BoardID 254 would fall
            // outside the table and return 0.
            get { return SNDatabase.InventoryID(0); }
        }

        /// <summary>
        /// Brief description of board
        /// </summary>
        [System.ComponentModel.DisplayName("Board Description")]
        [System.ComponentModel.Description("Brief description of board")]
        public string Description {
            get { return SNDatabase.Description(0); }
        }

        /// <summary>
        /// The Asset ID start with this code
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string PrependCode {
            // Entry 0's code is three characters, and populateMibedorSerialNumber copies exactly
            // the first three into the serial number.
            get { return SNDatabase.Code(0); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsValid {
            // Becomes true after InitializeForSerialization or after a read that finds the
            // expected signature. The database only prepares records where this is false and only
            // files records where it is true.
            get {
                return this.signature == boardSignature;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public byte[] MibedorSN {
            get { return this.mibedorSN; }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DisplayName("Enumerated Index")]
		public uint Enumeration {
            get { return this.enumeration; }
        }
        #endregion

        [System.ComponentModel.DisplayName("Manufacturer Serial Number")]
        [System.ComponentModel.Description("Unique ID assigned to each processor by the manufacturer")]
        public string DeviceUID {
            get { return SNDatabase.ByteArrayToString(this.deviceUID); }
        }

        [System.ComponentModel.DisplayName("Mibedor Timestamp")]
        [System.ComponentModel.Description("Time this board was added to the database")]
        public string TimeOf {
            // The stored time is converted to local time for display. A time built by the read
            // methods has unspecified kind, which ToLocalTime treats as UTC.
            get { return this.timeOfCreate.ToLocalTime().ToLongDateString() + " " + this.timeOfCreate.ToLocalTime().ToLongTimeString(); }
        }

        [System.ComponentModel.DisplayName("Service Port MAC Address")]
        [System.ComponentModel.Description("RJ45 port on the Controller board designed for use by service personel")]
        public string MAC_Address1 {
            get { return SNDatabase.ByteArrayToString(mac_Address1); }
        }

        [System.ComponentModel.DisplayName("SCADA Port MAC Address")]
        [System.ComponentModel.Description("Hardwired port on the Controller board designed for continuous use by a SCADA system")]
        public string MAC_Address2 {
            get { return SNDatabase.ByteArrayToString(mac_Address2); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DisplayName("WiFi Port MAC Address")]
        public string MAC_Address3 {
            get { return SNDatabase.ByteArrayToString(mac_Address3); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DisplayName("Bluetooth Port MAC Address")]
        public string MAC_Address4 {
            get { return SNDatabase.ByteArrayToString(mac_Address4); }
        }

        [System.ComponentModel.Browsable(false)]
		public string IPv6_Address1 {
            get { return SNDatabase.ByteArrayToString(ipv6_Address1); }
        }

        [System.ComponentModel.Browsable(false)]
        public string IPv6_Address2 {
            get { return SNDatabase.ByteArrayToString(ipv6_Address2); }
        }

        [System.ComponentModel.Browsable(false)]
        public string IPv6_Address3 {
            get { return SNDatabase.ByteArrayToString(ipv6_Address3); }
        }

        [System.ComponentModel.Browsable(false)]
        public string IPv6_Address4 {
            get { return SNDatabase.ByteArrayToString(ipv6_Address4); }
        }

        [System.ComponentModel.DisplayName("Assigned UID")]
        [System.ComponentModel.Description("Globally Unique ID assinged to this board")]
        public string DeviceGUID {
            get { return this.deviceGuid.ToString(); }
        }

        [System.ComponentModel.DisplayName("Mibedor Serial Number")]
        [System.ComponentModel.Description("XX(Board Type) YY(Year) WW(Week in year) the final 3 digits is the # of boards manufactured within the week")]
        public string MibedorSNText {
            get { return Mibedor.Devices.Utilities.Miscellaneous.ArrayToString(this.mibedorSN); }
        }

        #region ISNDBRecord Members

        /// <summary>
        /// This method assumes that the Device UID is already set in SerialDevice instance.
        /// </summary>
        public void InitializeForSerialization(DateTime tm, uint enumValue) {
            // enumValue is the number of boards of this type already recorded. The stored
            // enumeration is one higher, while enumValue stays zero-based for deriving the
            // addresses.
            this.enumeration = enumValue + 1;
            this.timeOfCreate = tm;
            // Setting the signature makes IsValid true, so calling PrepareForCommitToBoard again
            // on this record leaves it unchanged.
            this.signature = boardSignature;
            this.deviceGuid = Guid.NewGuid();
            // Each board reserves four consecutive MAC IDs, so enumValue 2 gives IDs 8, 9, 10 and
            // 11. From enumValue 262144 on, the IDs reach 2^20 and no MAC is generated.
            enumValue *= 4;
            SNDBRecordController._createMACAddress(enumValue, this.mac_Address1);
            SNDBRecordController._createIPv6Address(enumValue, this.ipv6_Address1);
            ++enumValue;
            SNDBRecordController._createMACAddress(enumValue, this.mac_Address2);
            SNDBRecordController._createIPv6Address(enumValue, this.ipv6_Address2);

            ++enumValue;
            SNDBRecordController._createMACAddress(enumValue, this.mac_Address3);
            SNDBRecordController._createIPv6Address(enumValue, this.ipv6_Address3);
            
            ++enumValue;
            SNDBRecordController._createMACAddress(enumValue, this.mac_Address4);
            SNDBRecordController._createIPv6Address(enumValue, this.ipv6_Address4);

        }

        public void WriteToDevice(Stream stream) {
            _writeToDevice(stream, this);
        }

        public void ReadFromDevice(Stream stream) {
            _readFromDevice(stream, this);
        }

        public void WriteToDatabase(Stream stream) {
            _writeToDatabase(stream, this);
        }

        public void ReadFromDatabase(Stream stream) {
            _readFromDatabase(stream, this);
        }

        #endregion

        public override string ToString() {
            return MibedorSNText;
        }

        /// <summary>
        /// Writes the 132-byte field image without the UID, beginning with the constant signature,
        /// so a board written here reads back as valid. The time is split into a 2-byte year and
        /// one byte each for month through second, then a zero pad byte. The field order must match
        /// what _readFromDevice expects after the UID.
        /// </summary>
        private static void _writeToDevice(Stream stream, SNDBRecordController value) {
            Utilities.Serialization.Write(boardSignature, stream);
            Utilities.Serialization.Write(value.deviceGuid.ToByteArray(), stream);
            Utilities.Serialization.Write(value.enumeration, stream);
            Utilities.Serialization.Write(value.mibedorSN, stream);
            Utilities.Serialization.Write((ushort)value.timeOfCreate.Year, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Month, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Day, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Hour, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Minute, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Second, stream);
            Utilities.Serialization.Write((byte)0, stream);
            Utilities.Serialization.Write(value.mac_Address1, stream);
            Utilities.Serialization.Write(value.mac_Address2, stream);
            Utilities.Serialization.Write(value.mac_Address3, stream);
            Utilities.Serialization.Write(value.mac_Address4, stream);
            Utilities.Serialization.Write(value.ipv6_Address1, stream);
            Utilities.Serialization.Write(value.ipv6_Address2, stream);
            Utilities.Serialization.Write(value.ipv6_Address3, stream);
            Utilities.Serialization.Write(value.ipv6_Address4, stream);
        }

        /// <summary>
        /// Expects the device image with the 12-byte UID ahead of the fields _writeToDevice
        /// produces, 144 bytes in all. Every field is read before the signature is checked, so the
        /// stream always advances past the whole record.
        /// </summary>
        private static void _readFromDevice(Stream stream, SNDBRecordController value) {
            Utilities.Serialization.ReadBytes(stream, value.deviceUID);
            value.signature = Utilities.Serialization.ReadUInt32(stream);
            value.deviceGuid = new Guid(Utilities.Serialization.ReadBytes(stream, 16));
            value.enumeration = Utilities.Serialization.ReadUInt32(stream);
            Utilities.Serialization.ReadBytes(stream, value.mibedorSN);
            ushort yr = Utilities.Serialization.ReadUInt16(stream);
            byte mon = Utilities.Serialization.ReadByte(stream);
            byte day = Utilities.Serialization.ReadByte(stream);
            byte hr = Utilities.Serialization.ReadByte(stream);
            byte min = Utilities.Serialization.ReadByte(stream);
            byte sec = Utilities.Serialization.ReadByte(stream);
            // Skips the pad byte that follows the seconds.
            Utilities.Serialization.ReadByte(stream);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address1);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address2);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address3);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address4);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address1);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address2);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address3);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address4);
            // The stored date is used only when the signature matches. An unprovisioned board
            // falls back to the current UTC time, and so does an impossible date such as month 0,
            // which makes the DateTime constructor throw.
            if (value.signature == boardSignature) {
                try {
                    value.timeOfCreate = new DateTime(yr, mon, day, hr, min, sec);
                }
                catch {
                    value.timeOfCreate = DateTime.UtcNow;
                }
            }
            else
                value.timeOfCreate = DateTime.UtcNow;
        }

        /// <summary>
        /// Same layout as the device write but preceded by the UID, so a database entry is DeviceSz
        /// bytes long and reads back through _readFromDatabase.
        /// </summary>
        private static void _writeToDatabase(Stream stream, SNDBRecordController value) {
            Utilities.Serialization.Write(value.deviceUID, stream);         // Warranty claims
            Utilities.Serialization.Write(boardSignature, stream);          // This signature assures that the uid is valid. 
            Utilities.Serialization.Write(value.deviceGuid.ToByteArray(), stream);
            Utilities.Serialization.Write(value.enumeration, stream);
            Utilities.Serialization.Write(value.mibedorSN, stream);
            Utilities.Serialization.Write((ushort)value.timeOfCreate.Year, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Month, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Day, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Hour, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Minute, stream);
            Utilities.Serialization.Write((byte)value.timeOfCreate.Second, stream);
            Utilities.Serialization.Write((byte)0, stream);
            Utilities.Serialization.Write(value.mac_Address1, stream);
            Utilities.Serialization.Write(value.mac_Address2, stream);
            Utilities.Serialization.Write(value.mac_Address3, stream);
            Utilities.Serialization.Write(value.mac_Address4, stream);
            Utilities.Serialization.Write(value.ipv6_Address1, stream);
            Utilities.Serialization.Write(value.ipv6_Address2, stream);
            Utilities.Serialization.Write(value.ipv6_Address3, stream);
            Utilities.Serialization.Write(value.ipv6_Address4, stream);
        }

        /// <summary>
        /// Reads field for field like _readFromDevice. BoardTracking calls it for every controller
        /// entry when a database file is loaded.
        /// </summary>
        private static void _readFromDatabase(Stream stream, SNDBRecordController value) {
            Utilities.Serialization.ReadBytes(stream, value.deviceUID);
            value.signature = Utilities.Serialization.ReadUInt32(stream);
            value.deviceGuid = new Guid(Utilities.Serialization.ReadBytes(stream, 16));
            value.enumeration = Utilities.Serialization.ReadUInt32(stream);
            Utilities.Serialization.ReadBytes(stream, value.mibedorSN);
            ushort yr = Utilities.Serialization.ReadUInt16(stream);
            byte mon = Utilities.Serialization.ReadByte(stream);
            byte day = Utilities.Serialization.ReadByte(stream);
            byte hr = Utilities.Serialization.ReadByte(stream);
            byte min = Utilities.Serialization.ReadByte(stream);
            byte sec = Utilities.Serialization.ReadByte(stream);
            Utilities.Serialization.ReadByte(stream);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address1);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address2);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address3);
            Utilities.Serialization.ReadBytes(stream, value.mac_Address4);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address1);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address2);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address3);
            Utilities.Serialization.ReadBytes(stream, value.ipv6_Address4);
            if (value.signature == boardSignature) {
                try {
                    value.timeOfCreate = new DateTime(yr, mon, day, hr, min, sec);
                }
                catch {
                    value.timeOfCreate = DateTime.UtcNow;
                }
            }
            else
                value.timeOfCreate = DateTime.UtcNow;
        }

    }
}
