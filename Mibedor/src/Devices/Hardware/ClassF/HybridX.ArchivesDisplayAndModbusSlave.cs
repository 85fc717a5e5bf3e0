/*
 * Holds the device-side configuration sections of the HybridX unit: archive records and the
 * parsing of their stored data, the graphic display setup, the Modbus slave register map, and the
 * component property table. Each section derives from DeviceSection and is persisted through the
 * base Read/Write. Display and ModbusSlave write an Int32 item count before the base content, and
 * MoleComponentProperties hands its whole stream to its item array. An archive record's byte size
 * is computed from the data types of its items, and Parse steps through stored archive data one
 * fixed-size record at a time. ModbusSlave keeps every register category in one flat item array
 * and finds a (category, index) position by adding up the counts of the categories before it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Management;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Resources;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware;
using System.Windows.Forms;
namespace Mibedor.Devices.Hardware.ClassF
{
    internal partial class HybridX
    {
        private partial class Archives:
            DeviceSection,
        IUserArchives
        {
            public partial class Record : DeviceObject, IUserArchive
            {
                #region IUserArchive implementation

                /// <summary>
                /// Parses the archived records held in the data stream.
                /// </summary>
                /// <param name="stream">archive data stream</param>
                /// <param name="list">receives the parsed records</param>
                public void Parse(Stream stream, List<IArchiveRecord> list)
                {
                    // The item list is read once here, so each stored record is decoded against
                    // the same item layout and yields an object array of the same length.
                    int itemCount = items.Count;
                    // Record count is the whole stream length divided by the fixed record size; a
                    // trailing partial record is ignored. For example, 100 bytes at size 24 gives
                    // 4 records and 4 leftover bytes. A zero size yields no records, since Validate
                    // and _getSize both can set it to 0.
                    int recordCount = (size.Value > 0) ? (int)(stream.Length / size.Value) : 0;
                    // Each pass decodes one stored record and appends it to list. The stream is
                    // expected to sit at the start of a record when Parse is called.
                    for (int rindex = 0; rindex < recordCount; rindex++)
                    {
                        // The start position is remembered so the seek after decoding can land on
                        // the next record boundary, whatever the decoded items actually consumed.
                        long start = stream.Position;
                        // The two 32-bit header words account for the 8 bytes that _getSize
                        // reserves ahead of the item data.
                        uint header0 = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
                        uint header1 = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
                        // Each slot receives a boxed value whose CLR type follows the item's data
                        // type (byte, sbyte, ushort, short, uint, int, float, double, ulong or
                        // long), or 0f when nothing is read.
                        object[] values = new object[itemCount];
                        for (int index = 0; index < itemCount; index++)
                        {
                            // An item whose ReferenceObject is null has no known data type, so it
                            // reads nothing and yields 0f. _getSize also adds no bytes for such
                            // items.
                            IDeviceObject item = items[index].ReferenceObject;
                            if (null == item)
                            {
                                values[index] = 0f;
                                continue;
                            }

                            // The case widths below must match _getStorageSize for the types they
                            // share, or values after a mismatched item are taken from the wrong
                            // offsets within the record.
                            switch (item.DataType)
                            {
                                // Each bit type occupies a whole byte in the record. The raw byte
                                // is returned without extracting the individual bit.
                                case edbDataTypeCode.Bit0:
                                case edbDataTypeCode.Bit1:
                                case edbDataTypeCode.Bit2:
                                case edbDataTypeCode.Bit3:
                                case edbDataTypeCode.Bit4:
                                case edbDataTypeCode.Bit5:
                                case edbDataTypeCode.Bit6:
                                case edbDataTypeCode.Bit7:
                                case edbDataTypeCode.Byte:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadByte(stream);
                                    break;

                                case edbDataTypeCode.SByte:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadSByte(stream);
                                    break;

                                case edbDataTypeCode.UInt16:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadUInt16(stream);
                                    break;

                                case edbDataTypeCode.Int16:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadInt16(stream);
                                    break;

                                // Time-related and tick types are all kept as raw 32-bit unsigned
                                // values, with no conversion to dates or times here.
                                case edbDataTypeCode.UInt32:
                                case edbDataTypeCode.Timestamp:
                                case edbDataTypeCode.Time:
                                case edbDataTypeCode.Date:
                                case edbDataTypeCode.DateUS:
                                case edbDataTypeCode.AnalysisTicks:
                                case edbDataTypeCode.TimerTicks:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
                                    break;

                                case edbDataTypeCode.Int32:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
                                    break;

                                // The temperature and fixed-point types are read as 4-byte IEEE
                                // singles, the same as Float.
                                case edbDataTypeCode.Float:
                                case edbDataTypeCode.BoardTempF:
                                case edbDataTypeCode.BoardTempC:
                                case edbDataTypeCode.FixedFloat:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadSingle(stream);
                                    break;

                                case edbDataTypeCode.Double:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadDouble(stream);
                                    break;

                                case edbDataTypeCode.UInt64:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadUInt64(stream);
                                    break;

                                case edbDataTypeCode.Int64:
                                    values[index] = Mibedor.Devices.Utilities.Serialization.ReadInt64(stream);
                                    break;

                                // Average, which the layout does not store, and unlisted types read
                                // nothing and yield 0f. The seek at the end of the record keeps the
                                // following records aligned.
                                case edbDataTypeCode.Average:
                                default:
                                    values[index] = 0f;
                                    break;
                            }
                        }

                        // The record's ordinal is list.Count at the moment it is added, so parsing
                        // into a list that already has entries continues the numbering from there.
                        list.Add(new ArchiveReader.Record(list.Count, header0, header1, values));
                        // Seeking to start + size skips the padding added by _getSize. For
                        // example, a 16-byte record whose header and items take 15 bytes moves
                        // forward the 1 remaining byte.
                        stream.Seek(start + size.Value, SeekOrigin.Begin);
                    }
                }

                /// <summary>
                /// New archive records get a default localized name made of the archive word and
                /// the 1-based ordinal, so ordinal 0 is named "#1".
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    name.Value = String.Format ("{0} #{1}", Language.Name (LanguageID.Archive), Ordinal + 1);
                }

                /// <summary>
                /// An archive that can hold no records, or that lists 100 or more items, is reset
                /// to an empty state. Otherwise nothing is changed.
                /// </summary>
                public override void Validate()
                {
                    bool invalidRecord = maxRecords.Value < 1;
                    if (countItems.Value >= 100)
                        invalidRecord = true;

                    if (invalidRecord)
                    {
                        // Setting every trigger's EventIndex to 255 detaches the triggers before
                        // the rest of the archive is cleared.
                        for (int tindex = 0; tindex < triggers.Length; tindex++)
                            triggers[tindex].EventIndex = 255;

                        // Count, size and capacity are all zeroed together so Parse finds no
                        // records and _getSize agrees with the empty item list.
                        countItems.Value = 0;
                        size.Value = 0;
                        maxRecords.Value = 0;
                        name.Clear();
                        items.Clear();
                    }
                }

                public override void Read(Stream stream)
                {
                    base.Read (stream);
                }

                public override void Write(Stream stream)
                {
                    base.Write (stream);
                }

                /// <summary>
                /// Prefers the stored Name. When it is null or empty, the same "archive #n" form is
                /// built from the localized text for this record's application.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {

                        string s = Name;
                        if (!String.IsNullOrEmpty (s))
                            return s;

                        return String.Format ("{0} #{1}", Language.Name (LanguageID.Archive, App), Ordinal + 1);
                    }
                }

                /// <summary>
                /// Sets this archive's starting item index and refreshes its count and byte size
                /// from the current item list. The returned count added to first gives the index
                /// just after this archive's items; for example, first 10 with 5 items returns 5,
                /// so the next archive begins at 15.
                /// </summary>
                internal ushort Align(ushort first)
                {
                    this.firstItem.Value = first;
                    this.countItems.Value = (ushort) this.items.Count;
                    this.size.Value = _getSize(this);
                    return (this.countItems.Value);
                }

                /// <summary>
                /// Reads the archive data configuration from the file/device stream.
                /// </summary>
                /// <param name="stream">archive stream</param>
                public void Consume(Stream stream)
                {
                    // The item list is rebuilt from the stream, and countItems, which has to be
                    // loaded beforehand, says how many item definitions follow.
                    items.Clear();
                    for (int index = 0; index < countItems.Value; index++)
                    {
                        // Each definition is read into a freshly added slot. A definition that
                        // reads as invalid is removed again, so items.Count can end up smaller
                        // than countItems until Align runs.
                        DTVariableAttribute va = items.Add() as DTVariableAttribute;
                        if (null != va)
                        {
                            va.Read(stream);
                            if (!va.IsValid)
                                items.RemoveAt(items.Count - 1);
                        }
                    }
                    // The size is recomputed from the items that survived, so Parse uses the
                    // layout that was actually loaded.
                    this.size.Value = _getSize(this);
                }

                /// <summary>
                /// Writes the archive data configuration to the file/device stream.
                /// </summary>
                /// <param name="stream">archive stream</param>
                public void Publish(Stream stream)
                {
                    // Only the items currently in the list are written, one definition after
                    // another, in list order; countItems is not written here.
                    for (int index = 0; index < items.Count; index++)
                        items[index].Write(stream);
                }

                #endregion

                #region Helpers

                /// <summary>
                /// Computes the bytes per stored record: an 8-byte header plus the storage width of
                /// each item's data type, rounded up to a multiple of 4.
                /// </summary>
                private static uint _getSize(Record rec)
                {
                    // An archive with no items has size 0, so Parse finds no records for it.
                    if (rec.countItems.Value > 0)
                    {
                        // header: two 32-bit values precede the item data.
                        uint size = 8;

                        // The loop runs over items.Count even though the zero check above tests
                        // countItems, so the two may differ if Align has not been called.
                        for (int tindex = 0; tindex < rec.items.Count; tindex++)
                        {
                            IDeviceObject item = rec.items[tindex].ReferenceObject;
                            if (null != item)
                                size += _getStorageSize(item.DataType);
                        }

                        // Rounds up to the next multiple of 4: header 8 + Byte 1 + UInt16 2 +
                        // Float 4 = 15 gives ((15 + 4) / 4) * 4 = 16. Values already on a multiple
                        // of 4 are left unchanged.
                        if (size % 4 != 0)
                            size = ((size + 4) / 4) * 4;

                        return (size);
                    }

                    return 0;
                }

                public override string ToString()
                {
                    return ObjectName;
                }

                /// <summary>
                /// These widths must agree with the read widths in Parse, or Parse's per-record
                /// seek masks the difference. Average is counted as 0 here, and Parse reads
                /// nothing for it. Accum is counted as 12 but has no read case. Types not listed
                /// count as 0.
                /// </summary>
                private static uint _getStorageSize(edbDataTypeCode type)
                {
                    switch (type)
                    {
                        case edbDataTypeCode.Bit0:
                        case edbDataTypeCode.Bit1:
                        case edbDataTypeCode.Bit2:
                        case edbDataTypeCode.Bit3:
                        case edbDataTypeCode.Bit4:
                        case edbDataTypeCode.Bit5:
                        case edbDataTypeCode.Bit6:
                        case edbDataTypeCode.Bit7:
                            return 1;

                        case edbDataTypeCode.Byte:
                            return 1;
                        case edbDataTypeCode.SByte:
                            return 1;

                        case edbDataTypeCode.UInt16:
                            return 2;
                        case edbDataTypeCode.Int16:
                            return 2;

                        case edbDataTypeCode.UInt32:
                            return 4;
                        case edbDataTypeCode.Int32:
                            return 4;
                        case edbDataTypeCode.Float:
                            return 4;

                        case edbDataTypeCode.Double:
                            return 8;

                        case edbDataTypeCode.Accum:
                            return 12;

                        case edbDataTypeCode.UInt64:
                            return 8;

                        case edbDataTypeCode.Timestamp:
                            return 4;

                        case edbDataTypeCode.Average:
                            return 0;

                        case edbDataTypeCode.Int64:
                            return 8;

                        case edbDataTypeCode.TimerTicks:
                            return 4;

                        default:
                            // default to zero - not stored
                            return 0;
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Graphic display setup: timeouts, layout, security code, LED timers, one diagnostic item
        /// and up to 24 display items of 48 bytes each behind a 64-byte header, for 48 * 24 + 64 =
        /// 1216 bytes at most.
        /// </summary>
        private class Display :
            DeviceSection,
        IGraphicDisplay
        {
            #region Definitions

            /// <summary>
            /// The number of bytes for the section header.
            /// </summary>
            internal const int HeaderSz = 64;
            /// <summary>
            /// The maximum number of graphic display records.
            /// </summary>
            internal const int MaxRecords = 24;
            /// <summary>
            /// The number of bytes needed to persist the section when it contains the maximum number of records.
            /// </summary>
            internal const int Sz = (Record.Sz * MaxRecords) + HeaderSz;

            #endregion

            #region Serialized members

            /// <summary>
            /// The serialized fields are tagged with device object IDs, which DeviceSection uses to
            /// bind each value to its device object.
            /// </summary>
            [ObjectID(DeviceObjectID.DisplayBacklightTimeout)]
            private DTUInt16 backliteTimeout;
            [ObjectID(DeviceObjectID.DisplayMenuTimeout)]
            private DTUInt16 menuTimeout;
            [ObjectID(DeviceObjectID.DisplayLayout)]
            private DTEnum<GraphicsScreenLayout> normalModeLayout;
            [ObjectID(DeviceObjectID.DisplaySecurityCode)]
            private DTByte secure;
            /// <summary>
            /// The LED timers and the spare block are raw byte fields sized by FieldSize, with no
            /// value checks in this class.
            /// </summary>
            [ObjectID(DeviceObjectID.DisplayLedTimers)]
            [FieldSize(1, 3)]
            private DTBytes ledTimers;
            [FieldSize(1, 3)]
            private DTBytes spare;
            /// <summary>
            /// The diagnostic item is a single Record held apart from the items array, and it is
            /// only changed in place through Diagnostic.
            /// </summary>
            [ObjectID(DeviceObjectID.DisplayDiagnostic)]
            private Record diagnotic;
            /// <summary>
            /// The array holds at most MaxRecords display records, and AddByKeyOnly is applied to
            /// how items are added.
            /// </summary>
            [DeviceArray(typeof(Record), MaxRecords, false, true, true)]
            [AddByKeyOnly]
            [ObjectID(DeviceObjectID.DisplayArray)]
            private DTArray<IGraphicDisplayItem> items;

            #endregion

            #region Properties

            public ushort BackliteTimeout
            {
                get { return backliteTimeout.Value; }
                set { backliteTimeout.Value = value; }
            }

            public ushort MenuTimeout
            {
                get { return menuTimeout.Value; }
                set { menuTimeout.Value = value; }
            }

            public GraphicsScreenLayout Layout
            {
                get { return normalModeLayout.Value; }
                set { normalModeLayout.Value = value; }
            }

            /// <summary>
            /// Not supported by this display: the getter always returns false and assignments are
            /// ignored.
            /// </summary>
            public bool UseRemoteConnection
            {
                get { return (false); }
                set { }
            }

            /// <summary>
            /// Always reports Disable, and assignments are ignored.
            /// </summary>
            public edbButtonFunction TopButton
            {
                get { return (edbButtonFunction.Disable); }
                set { }
            }

            public DTBytes LEDTimers
            {
                get { return ledTimers; }
                set { ledTimers = value; }
            }

            /// <summary>
            /// The setter copies the given item's settings into the section's own record through
            /// Translate, and the getter returns that same record.
            /// </summary>
            public IDisplayItem Diagnostic
            {
                set
                {
                    // NOTE - do NOT hold the client object reference for serialized access.
                    this.diagnotic.Translate(value);
                }
                get { return this.diagnotic; }
            }
            #endregion

            #region Object implementation

            /// <summary>
            /// Exposes the display item array directly, so changes made through it change the
            /// section's serialized content.
            /// </summary>
            public TDeviceArray<IGraphicDisplayItem> Array
            {
                get { return items; }
            }

            #endregion

            #region IGraphicDisplay implementation

            public byte SecurityCode
            {
                get { return secure.Value; }
                set { secure.Value = value; }
            }
            #endregion
            #region Helpers
            /// <summary>Construct an instance of the device section</summary>
            /// <param name="pIApp">The device application used for membership</param>
            /// <remarks>
            /// This constructor is used by this driver, and minimally defines the
            /// device object section for manipulation in this software application.
            /// </remarks>
            public Display(IDeviceApplication pIApp)
                : base(pIApp, DeviceObjectID.GraphicsSection, SectionCode.Setup_Display, 18, 4)
            {
            }

            /// <summary>
            /// The item count comes first in the stream as an Int32, and it must be set before
            /// base.Read so the base reads that many records.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
                base.Read(stream);
            }

            public override void Write(Stream stream)
            {
                // Writes the Int32 item count ahead of the base content, in the same order Read
                // expects.
                Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// Bytes needed for a given number of records: 64 + 48 per record, so 5 records take
            /// 304 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(HeaderSz + recordCount * Record.Sz);
            }

            /// <summary>
            /// One 48-byte display line: a 12-character caption, 8-character units, a 16-bit
            /// control word and the key of the variable shown.
            /// </summary>
            private class Record : DeviceObject, IGraphicDisplayItem
            {
                /// <summary>
                /// Field indexes into the ctrl bit-field word. Their order matches the widths given
                /// in the BitField attribute.
                /// </summary>
                private const int ctrlField_decimals = 0;
                private const int ctrlField_useCommas = 1;
                private const int ctrlField_useDots = 2;
                private const int ctrlField_protection = 3;
                private const int ctrlField_reserved = 4;
                private const int ctrlField_color = 5;
                internal const int Sz = 48;
                [ObjectID(DeviceObjectID.DisplayTitle)]
                [FieldSize(2, 12)]
                private DTANSIString desc;
                [ObjectID(DeviceObjectID.DisplayUnits)]
                [FieldSize(2, 8)]
                private DTANSIString unit;
                /// <summary>
                /// The widths 3, 1, 1, 2, 1 and 8 add up to the 16 bits of the UInt16 control word.
                /// </summary>
                [BitField(new int[] { 3, 1, 1, 2, 1, 8 })]
                // 0-2:3 - decimals: 0-7
                // 3:1 - Comma1000 - 0 = false, 1=true
                // 4:1 - Dot1000 - 0 = false, 1=true
                // 5-6:2 - protection:0-3
                // 7:1 - Unused/reserved
                // 8-15:8 - Color

                private DTBitFields<UInt16> ctrl;
                /// <summary>
                /// The variable attribute selects which device value this line shows, and its data
                /// type decides which format properties apply.
                /// </summary>
                [ObjectID(DeviceObjectID.DisplayKey)]
                private DTVariableAttribute va;

                #region IGraphicDisplayItem implementation

                [StringLength(12)]
                public string Caption
                {
                    get { return this.desc.Value; }
                    set { this.desc.Value = value; }
                }

                public IVariableAttribute Key
                {
                    get { return this.va; }
                    // Assigning a key copies its contents into this record's own attribute through
                    // Translate, so the object held by the record stays the same.
                    set { this.va.Translate(value); }
                }

                [StringLength(8)]
                public string Units
                {
                    get { return this.unit.Value; }
                    set { this.unit.Value = value; }
                }

                public int Decimals
                {
                    get { return (int)this.ctrl[ctrlField_decimals]; }
                    // Only 0 through 6 are accepted; any other value is ignored without an error
                    // and the current setting is kept.
                    set { if ((value >= 0) && (value < 7)) this.ctrl[ctrlField_decimals] = (UInt16)value; }
                }

                [ObjectID(DeviceObjectID.DisplayUseCommas)]
                public bool UseCommas
                {
                    get { return (this.ctrl[ctrlField_useCommas] != 0); }
                    set { this.ctrl[ctrlField_useCommas] = (UInt16)(value ? 1 : 0); }
                }

                public bool UseDots
                {
                    get { return (this.ctrl[ctrlField_useDots] != 0); }
                    set { this.ctrl[ctrlField_useDots] = (UInt16)(value ? 1 : 0); }
                }

                public int ProtectionLevel
                {
                    get { return (int)this.ctrl[ctrlField_protection]; }
                    // The protection field is 2 bits wide, so only 0 through 3 are stored. Other
                    // values are ignored.
                    set { if ((value >= 0) && (value < 4)) this.ctrl[ctrlField_protection] = (UInt16)value; }
                }

                [ObjectID(DeviceObjectID.DisplayColor)]
                [DictionaryEntry(DeviceObjectID.DisplayColors)]
                public byte ColorCode
                {
                    // The color code takes the upper 8 bits of the control word, so every byte
                    // value fits.
                    get => (byte)(this.ctrl[ctrlField_color]);
                    set => (this.ctrl[ctrlField_color]) = (UInt16)(value);
                }

                #endregion
                #region Helpers

                /// <summary>
                /// A new record starts with a single-space caption and the color code of the last
                /// entry in ColoringBox.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    this.desc.Value = " ";
                    this.ColorCode = ColoringBox[ColoringBox.Length - 1].Code;
                }

                public override void Validate()
                {
                    // A decimals field above 7 is reset to 2.
                    if (this.ctrl[ctrlField_decimals] > 7)
                        this.ctrl[ctrlField_decimals] = 2;

                    // Keys whose area code is above 113 are invalidated before base validation
                    // runs.
                    if (this.va.AreaCode > 113)
                        this.va.Invalidate();

                    base.Validate();
                }

                /// <summary>
                /// Decimals, comma and dot grouping and color only apply to floating-point style
                /// values. For every other data type those four properties are reported as Unused.
                /// </summary>
                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    switch (this.va.DataType)
                    {
                        // These data types leave all properties Ok, since they are the ones shown
                        // with a fractional part.
                        case 
                        edbDataTypeCode.Float:
                        case 
                        edbDataTypeCode.Double:
                        case 
                        edbDataTypeCode.Average:
                        case 
                        edbDataTypeCode.BoardTempC:
                        case 
                        edbDataTypeCode.BoardTempF:
                        case 
                        edbDataTypeCode.FixedFloat:
                            break;

                        default:
                            if ((property.Name == @"Decimals") ||
                                (property.Name == @"UseCommas") ||
                                (property.Name == @"UseDots") ||
                                (property.Name == @"ColorCode"))
                                return PropertyState.Unused;
                            break;
                    }

                    return PropertyState.Ok;

                }

                /// <summary>
                /// A record with a negative ordinal is named after its key. Otherwise the caption
                /// is used, or the localized display-item name with the 1-based ordinal when the
                /// caption is empty.
                /// </summary>
                public override string ToString()
                {
                    if (Ordinal < 0)
                        return this.va.ObjectName;

                    string s = Caption;
                    return !string.IsNullOrEmpty(s) ? s : string.Format("{0} #{1}", Language.Name(LanguageID.DisplayItem, this.App), this.Ordinal + 1);
                }
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Modbus slave map: station address, protocol, register counts for up to 8 categories, and
        /// one flat array of up to 1500 variable keys. The keys of category c are stored right
        /// after those of all lower categories, in category order.
        /// </summary>
        private class ModbusSlave : DeviceSection, IModbusSlave
        {
            #region Definitions

            public const int MaxCategories = 8;
            public const ushort Overhead = 18;

            #region System limits

            /// <summary>
            /// With MaxRecords at 1500, Sz works out to 9000 + 16 + 4 + 2 = 9022 bytes.
            /// </summary>
            internal const int MaxRecords = 1500;
            // MaxRecords * 6-bytes
            // +16-bytes for the 8 categorical item counts.
            // +4 bytes for the register type, and station address.
            // +2 spare bytes.
            internal const int Sz = (6 * MaxRecords) + (2 * MaxCategories) + 4 + 2;

            #endregion

            #endregion

            #region Serialized members

            [ObjectID(DeviceObjectID.ModbusSlaveAddress)]
            private DTByte address;
            [ObjectID(DeviceObjectID.ModbusProtocol)]
            private DTEnum<edbProtocolType> protocol;
            /// <summary>
            /// Eight fixed counts, one per category. Their sum is kept equal to the number of items
            /// by Read.
            /// </summary>
            [DeviceArray(MaxCategories, false, false, false)]
            private DTArray<DTUInt16> registerCounts;
            [DeviceArray(typeof(DTVariableAttribute), MaxRecords, false, true, true)]
            private DTArray<IVariableAttribute> items;

            #endregion

            #region IModbusSlave implementation
            [ObjectID(DeviceObjectID.ModbusSlaveAddress)]
            public byte Address
            {
                get { return address.Value; }
                set { address.Value = value; }
            }
            [ObjectID(DeviceObjectID.ModbusProtocol)]
            public edbProtocolType Protocol
            {
                get { return protocol.Value; }
                set { protocol.Value = value; }
            }

            /// <summary>
            /// A category number at or past the end of registerCounts has no registers and returns
            /// 0.
            /// </summary>
            public int GetCount(int category)
            {
                return (category < this.registerCounts.Length) ? this.registerCounts[category].Value : 0;
            }

            /// <summary>
            /// The alias comes from ProtocolCategories, based on the current protocol and the
            /// per-category counts, for an index into the flat array.
            /// </summary>
            public int GetAlias(int absIndex)
            {
                return (ProtocolCategories.GetItemAlias(protocol.Value, absIndex, this.registerCounts));
            }

            public int GetAlias(int categoryIndex, int itemIndex)
            {
                return (ProtocolCategories.GetItemAlias(protocol.Value, categoryIndex, itemIndex, this.registerCounts));
            }

            /// <summary>
            /// Maps a category-relative index to the flat array. Setting copies the value into the
            /// existing slot through items.Translate.
            /// </summary>
            public IVariableAttribute this[int category, int index]
            {
                get { return (this.items[_absIndex(category, index)]); }
                set { this.items.Translate(_absIndex(category, index), value); }
            }

            /// <summary>
            /// Inserts a key at a category-relative position and adds one to that category's count,
            /// which moves every later category one place along the flat array.
            /// </summary>
            public IVariableAttribute Insert(int category, int index, IVariableAttribute key)
            {
                int absIndex = _absIndex(category, index);
                // optimize for the max item count
                if ((absIndex >= 0) && (absIndex < MaxRecords))
                {
                    // The insert and the count change are bracketed by BeginUpdate and
                    // CancelUpdate.
                    BeginUpdate();
                    this.items.Insert(absIndex, key);
                    ((this.registerCounts)[category]).Value++;
                    CancelUpdate();
                    // Returns the element now held in the array at that position rather than the
                    // key passed in.
                    return this.items[absIndex];
                }

                return null;
            }

            /// <summary>
            /// Removes a key at a category-relative position and returns a clone of it. The array
            /// element is cloned before removal so the caller keeps its settings.
            /// </summary>
            public IVariableAttribute RemoveAt(int category, int index)
            {
                int absIndex = _absIndex(category, index);
                // optimize for the max item count
                if ((absIndex >= 0) && (absIndex < this.items.Count))
                {
                    IVariableAttribute va = this.items[absIndex].Clone() as IVariableAttribute;
                    this.items.RemoveAt(absIndex);
                    // The category count is lowered only while it is above zero, so it never goes
                    // below 0.
                    if (((this.registerCounts)[category]).Value > 0)
                        ((this.registerCounts)[category]).Value--;
                    return (va);
                }

                return (null);
            }

            /// <summary>
            /// Exchanges two keys addressed within one category. It returns false when both resolve
            /// to the same position or either resolves to -1 from an out-of-range category.
            /// </summary>
            public bool Swap(int category, int index1, int index2)
            {
                int index1Abs = _absIndex(category, index1);
                int index2Abs = _absIndex(category, index2);
                if ((index1Abs != index2Abs) && (index1Abs >= 0) && (index2Abs >= 0))
                {
                    this.items.Swap(index1Abs, index2Abs);
                    return (true);
                }

                return (false);
            }

            #endregion
            #region Object implementation

            public TDeviceArray<IVariableAttribute> Array
            {
                get { return items; }
            }

            #endregion
            #region Helpers
            /// <summary>Construct an instance of the device section</summary>
            /// <param name="pIApp">The device application used for membership</param>
            /// <remarks>
            /// This constructor is used by this driver, and minimally defines the
            /// device object section for manipulation in this software application.
            /// </remarks>
            public ModbusSlave(IDeviceApplication pIApp)
                : base(pIApp, DeviceObjectID.ModbusSlaveSection, SectionCode.Setup_Communications, 17, 4)
            {
                // New sections start at address 0 with the Enron protocol.
                this.address.Value = 0;
                this.protocol.Value = edbProtocolType.Enron;
            }

            /// <summary>
            /// Reads the item count, then the base content, then reconciles the category counts
            /// with the number of items read.
            /// </summary>
            public override void Read(Stream stream)
            {
                // The Int32 item count must be set before base.Read so the base reads that many
                // keys.
                items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
                base.Read(stream);
                int total = 0;
                for (int index = 0; index < registerCounts.Length; index++)
                    total += registerCounts[index].Value;
                // When the counts claim more items than exist, the excess is taken away starting
                // at the last category. Counts [4, 2, 1] with 5 items drop 2: category 2 goes from
                // 1 to 0 and category 1 from 2 to 1.
                if (total > items.Count)
                {
                    int badItems = total - items.Count;
                    for (int index = registerCounts.Length - 1; index >= 0; index--)
                    {
                        while ((registerCounts[index].Value > 0) && (badItems > 0))
                        {
                            registerCounts[index].Value -= 1;
                            badItems--;
                        }
                        if (badItems == 0)
                            break;
                    }
                }
                else if (total < items.Count)
                {
                    // When there are more items than the counts cover, the trailing items no
                    // category accounts for are dropped.
                    items.Count = total;
                }
            }

            public override void Write(Stream stream)
            {
                // The Int32 item count goes first, matching the order Read uses.
                Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// Bytes for a given number of keys: 22 bytes of header plus 6 per key, so 10 keys take
            /// 82 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(22 + recordCount * 6);
            }

            /// <summary>
            /// Byte offset of the key at a flat index, using the same 22-byte header and 6-byte
            /// stride as AccessSize: index 3 is at 40.
            /// </summary>
            private static uint _offset(int index)
            {
                return (uint)(22 + (index * 6));
            }

            /// <summary>
            /// Converts a category and a category-relative index into a flat array index by adding
            /// the counts of all lower categories. Counts [3, 5, ...] with category 2 and index 1
            /// give 1 + 3 + 5 = 9.
            /// </summary>
            private int _absIndex(int category, int index)
            {
                if (category < this.registerCounts.Length)
                {
                    int @base = index;
                    for (int catIndex = 0; catIndex < category; catIndex++)
                        @base += this.registerCounts[catIndex].Value;
                    return (@base);
                }

                // A category at or past the end of registerCounts returns -1, which the callers
                // treat as out of range.
                return (-1);
            }
            #endregion
        }
        private partial class MoleComponentProperties :
            DeviceSection, IPivotTable
        {
            #region Definitions

            /// <summary>
            /// The number of bytes required to persist the section.
            /// </summary>
            internal const int Sz = (Record.Sz * 50) + 4;
            #endregion
            #region Serialized members

            /// <summary>
            /// Up to 50 component records, each 140 bytes, giving 140 * 50 + 4 = 7004 bytes for a
            /// full section.
            /// </summary>
            [ObjectID(DeviceObjectID.CompRecords)]
            [InheritLvlUp]
            [DeviceArray(typeof(Record), 50, CountSerializationType.Count, true, true)]
            private DTArray<IPivotItem> items;

            #endregion

            #region IPivotTable implementation

            /// <summary>Discrete pivot items</summary>
            /// <remarks>
            /// Each item represents a single component that exists
            /// in the database.
            /// </remarks>
            public TDeviceArray<IPivotItem> Properties => items;

            #endregion
            #region Initializers

            /// <summary>Construct an instance of the device section</summary>
            /// <param name="pIApp">The device application used for membership</param>
            /// <remarks>
            /// This constructor is used by this driver, and minimally defines the
            /// device object section for manipulation in this software application.
            /// </remarks>
            public MoleComponentProperties(IDeviceApplication pIApp)
                : base(pIApp, DeviceObjectID.SetupPivotTableComponentRecords, SectionCode.Setup_Pivot_Table, 23, 0)
            {
            }

            /// <summary>
            /// The whole section is read by the item array alone, with no base.Read and no separate
            /// count written by this class.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Read(stream);
            }

            public override void Write(Stream stream)
            {
                items.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                // Bytes for a given number of records: 4 + 140 per record, so 3 records take 424
                // bytes.
                return (ushort)(4 + Record.Sz * recordCount);
            }

            #endregion

            #region Properties

            /// <summary>
            /// One component's property set. Nearly every value is filled at once from the built-in
            /// data table row chosen by TableIndex.
            /// </summary>
            private class Record :
                DeviceObject, IComponentProperty, Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord
            {
                #region Default Component Properties (const)

                public const int Sz = 140;

                #endregion

                #region Serialized members

                /// <summary>
                /// Name and abbreviation are plain strings rebuilt from the data table in Read and
                /// _populateComponent.
                /// </summary>
                private string name;
                
                private DTSingle moleWeight;//f.01
                private DTSingle reidVapor;//f
                private DTSingle relDensGas;//f
                private DTSingle relDensLig;//f
                private DTSingle lbs_Gal;//f
                private DTSingle gal_1000scf;//f
                private DTSingle grossDryBTU;//f
                private DTSingle netDryBTU;//f
                private DTSingle hVSup_MJ_m3;//f
                private DTSingle hVInf_MJ_m3;//f
                private DTSingle hvSup_MJ_kg;//f
                private DTSingle hVInf_MJ_kg;//f
                private DTSingle relDensLiquid;//f
                private DTSingle carbonWeight;//f

                private DTSingle grossDryBTU_lb;
                private DTSingle iSOMolarMass;

                private DTSingle iSOSumFactorAt_0C;
                private DTSingle iSOSumFactorAt_15C;
                private DTSingle iSOSumFactorAt_15_55C;
                private DTSingle iSOSumFactorAt_20C;

                private DTSingle iSOCVSup_kJ_mol_At_0C;
                private DTSingle iSOCVSup_kJ_mol_At_15C;
                private DTSingle iSOCVSup_kJ_mol_At_15_55C;
                private DTSingle iSOCVSup_kJ_mol_At_20C;
                private DTSingle iSOCVSup_kJ_mol_At_25C;

                private DTSingle hydrogenAtoms;
                private DTSingle criticalT;
                private DTSingle criticalP;

                private DTDouble a;
                private DTDouble b;
                private DTDouble k;
                private DTByte usCompCode;
                private DTByte ukCompCode;
                private DTByte aga8CmpCode;
                /// <summary>
                /// Index of this component's row in the built-in data table. Read and TableIndex
                /// check it against MaxTableItems before using it.
                /// </summary>
                private DTByte coreTableCode;
                private string compAbriviation;

                #endregion

                #region Component Device Perspective Interface

                [ObjectID(DeviceObjectID.AnalysisComponentCode)]
                [DictionaryEntry(DeviceObjectID.DictCodes)]
                public int TableIndex
                {
                    // Reads back the stored table row index.
                    get => (this.coreTableCode.Value);
                    set
                    {
                        // Indexes at or above MaxTableItems are ignored. Any other value reloads
                        // every table-backed property from that row.
                        if (value < Mibedor.Devices.Calculations.MonEmulation.MaxTableItems)
                            _populateComponent(this, value);
                    }
                }

                #region IComponentProperty
                [Browsable(false)]
                public string Name { get => this.name; set { } }
                [Browsable(false)]
                public string Description { get => this.name; set { } }
                /// <summary>
                /// AGA8 codes above C29isoPrime are reported as None rather than cast to an
                /// undefined enum value.
                /// </summary>
                [Browsable(false)]
                public edbGlobalComponentID CmpID 
                { 
                    get 
                    {
                        if (this.aga8CmpCode.Value > (byte)edbGlobalComponentID.C29isoPrime)
                            return edbGlobalComponentID.None;
                        return ((edbGlobalComponentID)this.aga8CmpCode.Value); 
                    } 
                    set 
                    { } 
                }
                /// <summary>
                /// Always Table1, and assignments are ignored, as with the other setters that have
                /// empty bodies here.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get => edbPivotCalTableType.Table1; set { } }
                public float MolarMass => this.moleWeight.Value;
                public float ReidVapor => this.reidVapor.Value;
                public float RelDensGas => this.relDensGas.Value;
                public float RelDensLig => this.relDensLig.Value;
                public float Lbs_Gal => this.lbs_Gal.Value;
                public float Gal_1000scf => this.gal_1000scf.Value;
                public float GrossDryBTU => this.grossDryBTU.Value;
                public float NetDryBTU => this.netDryBTU.Value;
                public float HVSup_MJ_m3 => this.hVSup_MJ_m3.Value;
                public float HVInf_MJ_m3 => this.hVInf_MJ_m3.Value;
                public float HVSup_MJ_kg => this.hvSup_MJ_kg.Value;
                public float HVInf_MJ_kg => this.hVInf_MJ_kg.Value;
                public float DensLiquid => this.relDensLiquid.Value;
                public float CarbonWeight => this.carbonWeight.Value;
                public float GrossDryBTU_lb => this.grossDryBTU_lb.Value;
                public float ISOMolarMass => this.iSOMolarMass.Value;

                public float ISOSumFactorAt_0C => this.iSOSumFactorAt_0C.Value;
                public float ISOSumFactorAt_15C => this.iSOSumFactorAt_15C.Value;
                public float ISOSumFactorAt_15_55C => this.iSOSumFactorAt_15_55C.Value;
                public float ISOSumFactorAt_20C => this.iSOSumFactorAt_20C.Value;
                public float ISOCVSup_kJ_mol_At_0C => this.iSOCVSup_kJ_mol_At_0C.Value;
                public float ISOCVSup_kJ_mol_At_15C => this.iSOCVSup_kJ_mol_At_15C.Value;
                public float ISOCVSup_kJ_mol_At_15_55C => this.iSOCVSup_kJ_mol_At_15_55C.Value;
                public float ISOCVSup_kJ_mol_At_20C => this.iSOCVSup_kJ_mol_At_20C.Value;
                public float ISOCVSup_kJ_mol_At_25C => this.iSOCVSup_kJ_mol_At_25C.Value;
                public float HydrogenAtoms => this.hydrogenAtoms.Value;

                public float CriticalT => this.criticalT.Value;
                public float CriticalP => this.criticalP.Value;

                public double A => this.a.Value;
                public double B => this.b.Value;
                public double K => this.k.Value;

                [ObjectID(DeviceObjectID.AnalysisUSCompCode)]
                public byte USCompCode => this.usCompCode.Value;

                [ObjectID(DeviceObjectID.AnalysisUKCompCode)]
                public byte UKCompCode => this.ukCompCode.Value;

                [ObjectID(DeviceObjectID.AnalysisAGA8CompCode)]
                public byte AGA8CmpCode => this.aga8CmpCode.Value;

                public string CompAbriv { get => this.compAbriviation; set { } }
                #endregion
                #endregion
                #region Helpers
                /// <summary>Construct an instance of the device object</summary>
                /// <param name="pIObj">The device object</param>
                /// <param name="objId">The device object id</param>
                /// <param name="ofs">The serialization offset</param>
                /// <param name="idx">The diagonistic data index</param>
                /// <param name="fi">The field holding the serialization data for 'idx'</param>
                /// <remarks>
                /// This constructor is used by the hosting device section to instantiate a serialization object.
                /// </remarks>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
            : base(pIObj, objId, ofs, idx, fi)
                {
                    // New records start with the code 0xFF, the largest byte value, until a table
                    // row is chosen.
                    coreTableCode.Value = (byte)(0xFF);
                }

                public override string ObjectName => name;

                /// <summary>
                /// After the base read, the name and abbreviation are looked up from the stored row
                /// index. An out-of-range index clears the name and leaves the abbreviation
                /// unchanged.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);
                    if (coreTableCode.Value < Mibedor.Devices.Calculations.MonEmulation.MaxTableItems)
                    {
                        name = Mibedor.Devices.Calculations.MonEmulation.Names[coreTableCode.Value];
                        compAbriviation = Mibedor.Devices.Calculations.MonEmulation.CompAbriviations[coreTableCode.Value];
                    }
                    else
                        name = null;
                }
                public override string ToString()
                {
                    return (ObjectName);
                }

                /// <summary>
                /// Copies one data table row into the record inside a BeginUpdate/EndUpdate
                /// bracket. criticalT, criticalP, a, b and k are not assigned here and keep their
                /// earlier values.
                /// </summary>
                private static void _populateComponent(Record rec, int pCoreTableCode)
                {
                    rec.BeginUpdate();
                    Mibedor.Devices.Calculations.MonEmulation.DatatableRecord dataTableRecord = new Mibedor.Devices.Calculations.MonEmulation.DatatableRecord(pCoreTableCode);
                    rec.name = dataTableRecord.Name;
                    rec.compAbriviation = dataTableRecord.CompAbriviation;
                    rec.moleWeight.Value = dataTableRecord.MolarMass;
                    rec.reidVapor.Value = dataTableRecord.ReidVapor;
                    rec.relDensGas.Value = dataTableRecord.RelDensGas;
                    rec.relDensLig.Value = dataTableRecord.RelDensLig;
                    rec.lbs_Gal.Value = dataTableRecord.Lbs_Gal;
                    rec.gal_1000scf.Value = dataTableRecord.Gal_1000scf;
                    rec.grossDryBTU.Value = dataTableRecord.GrossDryBTU;
                    rec.netDryBTU.Value = dataTableRecord.NetDryBTU;
                    rec.hVSup_MJ_m3.Value = dataTableRecord.HVSup_MJ_m3;
                    rec.hVInf_MJ_m3.Value = dataTableRecord.HVInf_MJ_m3;
                    rec.hvSup_MJ_kg.Value = dataTableRecord.HVSup_MJ_kg;
                    rec.hVInf_MJ_kg.Value = dataTableRecord.HVInf_MJ_kg;
                    rec.relDensLiquid.Value = dataTableRecord.DensLiquid;
                    rec.carbonWeight.Value = dataTableRecord.CarbonWeight;
                    rec.grossDryBTU_lb.Value = dataTableRecord.GrossDryBTU_lb;
                    rec.iSOMolarMass.Value = dataTableRecord.ISOMolarMass;
                    rec.iSOSumFactorAt_0C.Value = dataTableRecord.ISOSumFactorAt_0C;
                    rec.iSOSumFactorAt_15C.Value = dataTableRecord.ISOSumFactorAt_15C;
                    rec.iSOSumFactorAt_15_55C.Value = dataTableRecord.ISOSumFactorAt_15_55C;
                    rec.iSOSumFactorAt_20C.Value = dataTableRecord.ISOSumFactorAt_20C;
                    rec.iSOCVSup_kJ_mol_At_0C.Value = dataTableRecord.ISOCVSup_kJ_mol_At_0C;
                    rec.iSOCVSup_kJ_mol_At_15C.Value = dataTableRecord.ISOCVSup_kJ_mol_At_15C;
                    rec.iSOCVSup_kJ_mol_At_15_55C.Value = dataTableRecord.ISOCVSup_kJ_mol_At_15_55C;
                    rec.iSOCVSup_kJ_mol_At_20C.Value = dataTableRecord.ISOCVSup_kJ_mol_At_20C;
                    rec.iSOCVSup_kJ_mol_At_25C.Value = dataTableRecord.ISOCVSup_kJ_mol_At_25C;
                    rec.hydrogenAtoms.Value = dataTableRecord.HydrogenAtoms;
                    rec.usCompCode.Value = dataTableRecord.USCompCode;
                    rec.ukCompCode.Value = dataTableRecord.UKCompCode;
                    rec.aga8CmpCode.Value = dataTableRecord.AGA8CmpCode;
                    // The row index is stored last, after all the values taken from that row.
                    rec.coreTableCode.Value = (byte)pCoreTableCode;
                    rec.EndUpdate();
                }
                #endregion
            }

            private partial class RecordUS : DeviceObject, IComponentProperty, Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord
            {
                #region Default Component Properties (const)

                /// <summary>
                /// Same 140-byte size and the same field set as Record.
                /// </summary>
                public const int Sz = 140;

                #endregion

                #region Serialized members

                private string name;

                private DTSingle moleWeight;//f.01
                private DTSingle reidVapor;//f
                private DTSingle relDensGas;//f
                private DTSingle relDensLig;//f
                private DTSingle lbs_Gal;//f
                private DTSingle gal_1000scf;//f
                private DTSingle grossDryBTU;//f
                private DTSingle netDryBTU;//f
                private DTSingle hVSup_MJ_m3;//f
                private DTSingle hVInf_MJ_m3;//f
                private DTSingle hvSup_MJ_kg;//f
                private DTSingle hVInf_MJ_kg;//f
                private DTSingle relDensLiquid;//f
                private DTSingle carbonWeight;//f

                private DTSingle grossDryBTU_lb;
                private DTSingle iSOMolarMass;

                private DTSingle iSOSumFactorAt_0C;
                private DTSingle iSOSumFactorAt_15C;
                private DTSingle iSOSumFactorAt_15_55C;
                private DTSingle iSOSumFactorAt_20C;

                private DTSingle iSOCVSup_kJ_mol_At_0C;
                private DTSingle iSOCVSup_kJ_mol_At_15C;
                private DTSingle iSOCVSup_kJ_mol_At_15_55C;
                private DTSingle iSOCVSup_kJ_mol_At_20C;
                private DTSingle iSOCVSup_kJ_mol_At_25C;

                private DTSingle hydrogenAtoms;
                private DTSingle criticalT;
                private DTSingle criticalP;

                private DTDouble a;
                private DTDouble b;
                private DTDouble k;
                private DTByte usCompCode;
                private DTByte ukCompCode;
                private DTByte aga8CmpCode;
                private DTByte coreTableCode;
                private string compAbriviation;

                #endregion

                #region Component Device Perspective Interface

                [ObjectID(DeviceObjectID.AnalysisComponentCode)]
                [DictionaryEntry(DeviceObjectID.DictCodes)]
                public int TableIndex
                {
                    get => (this.coreTableCode.Value);
                    set
                    {
                        // As in Record, indexes at or above MaxTableItems are ignored.
                        if (value < Mibedor.Devices.Calculations.MonEmulation.MaxTableItems)
                            _populateComponent(this, value);
                    }
                }

                #region IComponentProperty
                [Browsable(false)]
                public string Name { get => this.name; set { } }
                [Browsable(false)]
                public string Description { get => this.name; set { } }
                /// <summary>
                /// Uses the same rule as Record: AGA8 codes above C29isoPrime map to None.
                /// </summary>
                [Browsable(false)]
                public edbGlobalComponentID CmpID { 
                    get
                    {
                        if (this.aga8CmpCode.Value > (byte)edbGlobalComponentID.C29isoPrime)
                            return edbGlobalComponentID.None;
                        return ((edbGlobalComponentID)this.aga8CmpCode.Value);
                    }
                    set
                    { } 
                }
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get => edbPivotCalTableType.Table1; set { } }
                public float MolarMass => this.moleWeight.Value;
                #endregion
                #endregion
            }
            #endregion
        }
    }
}
