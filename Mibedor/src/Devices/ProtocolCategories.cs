/*
 * Lays out polled register values in a byte blob and translates register aliases through
 * per-protocol category tables. MapRegistersFromPolls walks a master's polls in order and gives
 * each one a DTMasterPoll node, whose CreateChildren calls MapRegistersFromPoll. That method
 * stamps each register with the current blob offset, adds a typed child object for the supported
 * types, and advances the offset by the value's byte size. Parse later reads a value back from
 * that stored offset as little-endian bytes. The static Enron, Modicon16 and Modicon32 tables
 * drive the alias lookups, type checks, offered type lists and alias arithmetic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices;

internal sealed class ProtocolCategories {
    /// <summary>
    /// One category of a protocol's alias space: its first alias, its capacity and the .NET type
    /// its values hold. IsDependant is set only on the Modicon32 categories that share a base alias
    /// with a 16-bit register category.
    /// </summary>
    public struct Item {
        public string Name;
        public int MaxCount;
        public ushort BaseAlias;
        public ushort MaxAlias;
        public Type BaseType;
        public bool IsDependant;

        public Item(string name, int maxCount, ushort baseAlias, Type type, bool isDependant) {
            Name = name;
            MaxCount = maxCount;
            BaseAlias = baseAlias;
            BaseType = type;
            IsDependant = isDependant;
            // Last alias of the category; for example, Enron shorts give 3001 + (1999 - 1) = 4999.
            // The lookups below match a category when BaseAlias <= alias < MaxAlias.
            MaxAlias = (ushort)(baseAlias + (maxCount - 1));
        }
    }

    /// <summary>
    /// Node standing for one poll: it has no value of its own, reads and writes nothing, and holds
    /// the poll's register objects as its children.
    /// </summary>
    private class DTMasterPoll : DeviceObject {
        private string name;
        private string text;
        public override string Text => text;

        /// <summary>
        /// Builds the register children starting at blobOffset and returns the first offset past
        /// this poll's registers, which the caller passes on to the next poll.
        /// </summary>
        public uint CreateChildren(IDeviceObject pIObj, IModbusRead poll, DTBytes blob, uint blobOffset) {
            List<IDeviceObject> lst = new List<IDeviceObject>();
            uint x_blobOffset = MapRegistersFromPoll(pIObj, poll, lst, blob, blobOffset);
            // children is the field GetActiveChildren returns, so each call replaces the whole
            // set.
            children = lst.ToArray();
            return x_blobOffset;
        }

        #region IDeviceObject

        public override string ObjectName => name;
        public override edbDataTypeCode DataType => edbDataTypeCode.Complex;
        public override int BitSize => 8;
        public override void Validate() { }
        public override void Read(Stream stream) { }
        public override void Write(Stream stream) { }
        public override void Translate(object obj) { }

        public override IDeviceObject[] GetActiveChildren() => children;

        #endregion IDeviceObject

        /// <summary>
        /// Copies the poll's Name and Text once, so later changes on the poll do not show up here.
        /// </summary>
        public DTMasterPoll(IDeviceObject pIObj, int dbId, uint ofs, int idx, IModbusRead poll) : base(pIObj, dbId, ofs, idx, (FieldInfo)null) {
            name = poll.Name;
            text = poll.Text;
        }
    }

    /// <summary>
    /// Rebuilds childrenOfTheBlob with one DTMasterPoll per poll of iSec, in poll order. The list
    /// is cleared first, so with a null pIObj or iSec it comes back empty.
    /// </summary>
    public static void MapRegistersFromPolls(IDeviceObject pIObj, IModbusMasterRead iSec, List<IDeviceObject> childrenOfTheBlob, DTBytes blob) {
        childrenOfTheBlob.Clear();
        if (pIObj != null && iSec != null) {
            uint blobOffset = 0;
            int tblIndex = 0;
            int iIdx = 0;

            foreach (var iPoll in iSec.Polls) {
                // FirstTableIndex is the running total of the earlier polls' register counts; for
                // example, polls of 3 and 5 registers get 0 and 3.
                iPoll.FirstTableIndex = tblIndex;
                tblIndex += iPoll.CountRegisters;

                // Each poll node starts where the previous poll's registers ended, so all polls
                // share one contiguous layout that starts at blob offset 0.
                var poll = new DTMasterPoll(pIObj, 442, blobOffset, iIdx++, iPoll);
                blobOffset = poll.CreateChildren(pIObj, iPoll, blob, blobOffset);
                childrenOfTheBlob.Add(poll);
            }
        }
    }

    /// <summary>
    /// Packs one poll's registers into the blob in array order and returns the offset after the
    /// last one. With a null poll the list is only cleared, and blobOffset comes back unchanged.
    /// </summary>
    public static uint MapRegistersFromPoll(IDeviceObject pIObj, IModbusRead poll, List<IDeviceObject> childrenOfTheBlob, DTBytes blob, uint blobOffset) {
        childrenOfTheBlob.Clear();
        if (poll != null) {
            for (int i = 0; i < poll.Array.Count; i++) {
                // Stored relative to the start of the blob's bytes, which is the offset Parse
                // reads; the ushort cast keeps only the low 16 bits of a larger offset.
                poll.Array[i].BlobOffset = (ushort)blobOffset;
                // Child objects get the absolute offset: the blob's own ByteOffset plus the
                // relative one.
                uint ofs = blob.ByteOffset + blobOffset;

                // Bits take 1 byte, 16-bit values take 2, and 32-bit values and floats take 4.
                // Starting from 0, a Bit3, an Int16 and a Float land at 0, 1 and 3, and the method
                // returns 7. Any other type gets the current offset but no child and no space, so
                // it shares that offset with the next register.
                switch (poll.Array[i].RegisterDataType) {
                    case edbDataTypeCode.Bit0:
                    case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2:
                    case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4:
                    case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6:
                    case edbDataTypeCode.Bit7:
                        childrenOfTheBlob.Add(new DTMasterPollBit(pIObj, ofs, poll.Array[i]));
                        blobOffset += 1;
                        break;

                    case edbDataTypeCode.UInt16:
                        childrenOfTheBlob.Add(new DTMasterPollUInt16(pIObj, ofs, poll.Array[i]));
                        blobOffset += 2;
                        break;

                    case edbDataTypeCode.Int16:
                        childrenOfTheBlob.Add(new DTMasterPollInt16(pIObj, ofs, poll.Array[i]));
                        blobOffset += 2;
                        break;

                    case edbDataTypeCode.UInt32:
                        childrenOfTheBlob.Add(new DTMasterPollUInt32(pIObj, ofs, poll.Array[i]));
                        blobOffset += 4;
                        break;

                    case edbDataTypeCode.Int32:
                        childrenOfTheBlob.Add(new DTMasterPollInt32(pIObj, ofs, poll.Array[i]));
                        blobOffset += 4;
                        break;

                    case edbDataTypeCode.Float:
                        childrenOfTheBlob.Add(new DTMasterPollSingle(pIObj, ofs, poll.Array[i]));
                        blobOffset += 4;
                        break;
                }
            }
        }
        return blobOffset;
    }

    /// <summary>
    /// Reads one mapped register from blob.Value at the alias's relative BlobOffset using the
    /// little-endian readers below; integers come back as a boxed ushort, uint, short or int, and
    /// floats as a float.
    /// </summary>
    public static object Parse(IRegisterAlias alias, DTBytes blob) {
        uint blobOffset = alias.BlobOffset;

        switch (alias.RegisterDataType) {
            case edbDataTypeCode.UInt16: return _readUInt16(blob.Value, blobOffset);
            case edbDataTypeCode.UInt32: return _readUInt32(blob.Value, blobOffset);
            case edbDataTypeCode.Int16: return _readInt16(blob.Value, blobOffset);
            case edbDataTypeCode.Int32: return _readInt32(blob.Value, blobOffset);
            case edbDataTypeCode.Float: return _readSingle(blob.Value, blobOffset);
            // Every other type, bits included, is read as one byte and returned as a bool that is
            // true for any non-zero byte.
            default: return blob.Value[blobOffset] == 0 ? false : true;
        }
    }

    /// <summary>
    /// Decodes the same way as the overload above, but works on a raw byte array with the offset
    /// and type passed in directly.
    /// </summary>
    public static object Parse(uint offset, edbDataTypeCode typ, byte[] blob) {
        switch (typ) {
            case edbDataTypeCode.UInt16: return _readUInt16(blob, offset);
            case edbDataTypeCode.UInt32: return _readUInt32(blob, offset);
            case edbDataTypeCode.Int16: return _readInt16(blob, offset);
            case edbDataTypeCode.Int32: return _readInt32(blob, offset);
            case edbDataTypeCode.Float: return _readSingle(blob, offset);
            default: return blob[offset] == 0 ? false : true;
        }
    }

    /// <summary>
    /// Enron Modbus data specification for Channel Enrons that will be configured as Enron or Modicon devices.
    /// </summary>
    private static Item[] _enron = new Item[] {
                                    new("Coils", 1999, 1001, typeof(bool), false),
                                    new("Shorts (16 Bit Integers)", 1999, 3001, typeof(ushort), false),
                                    new("Longs (32 Bit Integers)", 1999, 5001, typeof(uint), false),
                                    new("IEEE754 Single Precsion Floating Points", 1999, 7001, typeof(float), false),
                                    new("2251 Compliance", 999, 9001, typeof(ushort), false)
                                };

    /// <summary>
    /// Four categories of 9999 aliases each: 1-9999, 10001-19999, 40001-49999 and 30001-39999. The
    /// ranges do not overlap, so the order matters only to index-based access such as GetCategory
    /// and GetItemAlias.
    /// </summary>
    private static Item[] _modicon16 = new Item[] {
                                        new("Output Status (Coils)", 9999, 1, typeof(bool), false),
                                        new("Input Status (Coils)", 9999, 10001, typeof(bool), false),
                                        new("Output Registers (16 Bit Integers)", 9999, 40001, typeof(ushort), false),
                                        new("Input Registers (16 Bit Integers)", 9999, 30001, typeof(ushort), false)
                                    };

    /// <summary>
    /// Uses the same ranges as Modicon16, plus 32-bit and float categories that reuse the 40001 and
    /// 30001 bases and are marked dependant. Alias lookups return the first match, so an alias in
    /// those ranges resolves to the 16-bit category. GetItemAlias instead places the dependent
    /// categories after the 16-bit items, using the register counts.
    /// </summary>
    private static Item[] _modicon32 = new Item[] {
                                        new("Output Status (Coils)", 9999, 1, typeof(bool), false),
                                        new("Input Status (Coils)", 9999, 10001, typeof(bool), false),
                                        new("Output Registers (16 Bit Integers)", 9999, 40001, typeof(ushort), false),
                                        new("Output Registers (32 Bit Integers)", 9999, 40001, typeof(uint), true),
                                        new("Output Registers (Floating Point)", 9999, 40001, typeof(float), true),
                                        new("Input Registers (16 Bit Integers)", 9999, 30001, typeof(ushort), false),
                                        new("Input Registers (32 Bit Integers)", 9999, 30001, typeof(uint), true),
                                        new("Input Registers (Floating Point)", 9999, 30001, typeof(float), true)
                                    };

    #region Accessors

    /// <summary>
    /// Finds the first category of the protocol whose range holds the alias and checks typ against
    /// that category's value type; an alias in no category gives false. For example, alias 40010
    /// with Float is false for Modicon16 but true for Modicon32, where 16-bit register categories
    /// also accept 32-bit and float types.
    /// </summary>
    public static bool IsCompatibleDataType(edbProtocolType type, ushort alias, edbDataTypeCode typ) {
        Item[] lst = GetCategorys(type);
        int idx;
        for (idx = 0; idx < lst.Length; idx++)
            if (alias >= lst[idx].BaseAlias && alias < lst[idx].MaxAlias) break;

        if (idx < lst.Length) {
            Item cat = lst[idx];
            // Coil categories accept only Bit0, not Bit1 to Bit7.
            if (cat.BaseType == typeof(bool)) return typ == edbDataTypeCode.Bit0;
            else if (cat.BaseType == typeof(float)) return typ == edbDataTypeCode.Float || typ == edbDataTypeCode.FixedFloat;
            else if (cat.BaseType == typeof(uint)) return typ == edbDataTypeCode.UInt32 || typ == edbDataTypeCode.Int32;
            else if (cat.BaseType == typeof(ushort))
                if (typ == edbDataTypeCode.UInt16 || typ == edbDataTypeCode.Int16) return true;
                else if (type == edbProtocolType.Modicon32) {
                    if (typ == edbDataTypeCode.UInt32 || typ == edbDataTypeCode.Int32) return true;
                    else if (typ == edbDataTypeCode.Float || typ == edbDataTypeCode.FixedFloat) return true;
                }
        }
        return false;
    }

    /// <summary>
    /// Lists the data types that may be chosen for an alias, in the order they are added. An alias
    /// outside every category falls back, through GetCategoryItem, to the first Enron category and
    /// gets only Bit0.
    /// </summary>
    public static edbDataTypeCode[] GetDataTypeOptions(edbProtocolType type, ushort alias) {
        List<edbDataTypeCode> typs = new List<edbDataTypeCode>();
        Item cat = GetCategoryItem(type, alias);
        if (cat.BaseType == typeof(bool)) typs.Add(edbDataTypeCode.Bit0);
        else if (cat.BaseType == typeof(float)) typs.Add(edbDataTypeCode.Float);
        else if (cat.BaseType == typeof(uint)) {
            typs.Add(edbDataTypeCode.UInt32); typs.Add(edbDataTypeCode.Int32);
        }
        else {
            if (cat.BaseType == typeof(ushort)) {
                typs.Add(edbDataTypeCode.UInt16); typs.Add(edbDataTypeCode.Int16);
                // Modicon32 lets a 16-bit register category also offer 32-bit and float types,
                // which GetNextAlias steps over as two aliases.
                if (type == edbProtocolType.Modicon32) {
                    typs.Add(edbDataTypeCode.UInt32); typs.Add(edbDataTypeCode.Int32);
                    typs.Add(edbDataTypeCode.Float);
                }
            }
        }
        return typs.ToArray();
    }

    /// <summary>
    /// Returns the first category whose range holds the alias, or the first Enron category (Coils)
    /// when none does, whatever the protocol.
    /// </summary>
    public static Item GetCategoryItem(edbProtocolType type, ushort alias) {
        Item[] lst = GetCategorys(type);
        for (int i = 0; i < lst.Length; i++)
            if (alias >= lst[i].BaseAlias && alias < lst[i].MaxAlias) return lst[i];
        return _enron[0];
    }

    /// <summary>
    /// Gives the number of categories for the protocol, or 0 for a protocol not listed here,
    /// although GetCategorys returns the Enron table in that case.
    /// </summary>
    public static int GetCategoryCount(edbProtocolType type) {
        switch (type) {
            default: return 0;
            case edbProtocolType.Enron: return _enron.Length;
            case edbProtocolType.Modicon16: return _modicon16.Length;
            case edbProtocolType.Modicon32: return _modicon32.Length;
        }
    }

    /// <summary>
    /// Returns the category at index, or the first Enron category when the index is too large or
    /// the protocol is not listed. A negative index for a listed protocol passes the check, and the
    /// array access then throws IndexOutOfRangeException.
    /// </summary>
    public static Item GetCategory(edbProtocolType type, int index) {
        if (index < GetCategoryCount(type))
            switch (type) {
                case edbProtocolType.Enron: return _enron[index];
                case edbProtocolType.Modicon16: return _modicon16[index];
                case edbProtocolType.Modicon32: return _modicon32[index];
            }
        return _enron[0];
    }

    /// <summary>
    /// Any protocol other than the two Modicon types, including unlisted ones, gets the Enron
    /// table.
    /// </summary>
    public static Item[] GetCategorys(edbProtocolType type) {
        switch (type) {
            default: return _enron;
            case edbProtocolType.Modicon16: return _modicon16;
            case edbProtocolType.Modicon32: return _modicon32;
        }
    }
    #endregion Accessors

    #region Xlateral

    /// <summary>
    /// Converts a flat item index across all categories into an alias. The loop subtracts each
    /// category's register count until the index falls inside one; for example, counts [10, 5, 20]
    /// with absIndex 12 give category 1, item 2, which for Enron is 3001 + 2 = 3003.
    /// </summary>
    public static int GetItemAlias(edbProtocolType protocol, int absIndex, ushort[] registerCounts) {
        int iCat = 0;
        for (; iCat < registerCounts.Length; iCat++) {
            int width = registerCounts[iCat];
            // A category with count 0 is skipped, since 0 is never greater than a non-negative
            // index.
            if (width > absIndex) break;
            else absIndex -= width;
        }
        // When absIndex is at or past the total count, the category index ends at
        // registerCounts.Length, and the overload below returns -1 only if that index is past the
        // protocol's table.
        return GetItemAlias(protocol, iCat, absIndex, registerCounts);
    }

    /// <summary>
    /// For Enron and Modicon16 the alias is the category's base plus itemIndex, or -1 for a
    /// category past the table; a protocol not handled here also gives -1.
    /// </summary>
    public static int GetItemAlias(edbProtocolType protocol, int categoryIndex, int itemIndex, ushort[] registerCounts) {
        int alias = -1;

        switch (protocol) {
            case edbProtocolType.Enron:
                alias = categoryIndex < _enron.Length ? _enron[categoryIndex].BaseAlias + itemIndex : -1;
                break;
            case edbProtocolType.Modicon16:
                alias = categoryIndex < _modicon16.Length ? _modicon16[categoryIndex].BaseAlias + itemIndex : -1;
                break;
            case edbProtocolType.Modicon32:
                // In Modicon32 the 32-bit and float categories share the 16-bit category's
                // register space: their items follow its 16-bit items and take two aliases each.
                // With counts[2] = 10 and counts[3] = 4, 32-bit item 1 is 40001 + 10 + 2 = 40013,
                // and float item 0 is 40001 + 10 + 8 = 40019.
                switch (categoryIndex) {
                    case 0: alias = _modicon32[0].BaseAlias + itemIndex; break;
                    case 1: alias = _modicon32[1].BaseAlias + itemIndex; break;
                    case 2: alias = _modicon32[2].BaseAlias + itemIndex; break;
                    case 3: alias = _modicon32[2].BaseAlias + registerCounts[2] + itemIndex * 2; break;
                    case 4: alias = _modicon32[2].BaseAlias + registerCounts[2] + (registerCounts[3] * 2) + itemIndex * 2; break;
                    case 5: alias = _modicon32[5].BaseAlias + itemIndex; break;
                    // Input registers repeat the same layout from base 30001, using counts 5 and
                    // 6.
                    case 6: alias = _modicon32[5].BaseAlias + registerCounts[5] + itemIndex * 2; break;
                    case 7: alias = _modicon32[5].BaseAlias + registerCounts[5] + (registerCounts[6] * 2) + itemIndex * 2; break;
                }
                break;
        }
        // A Modicon32 category index outside 0 to 7 matches no case and leaves the result at -1.
        return alias;
    }

    /// <summary>
    /// Runs the same walk as the ushort[] overload, reading each count from the DTUInt16 elements.
    /// </summary>
    public static int GetItemAlias(edbProtocolType protocol, int absIndex, DTArray<DTUInt16> registerCounts) {
        int iCat = 0;
        for (; iCat < registerCounts.Length; iCat++) {
            int width = registerCounts[iCat].Value;
            if (width > absIndex) break;
            else absIndex -= width;
        }
        return GetItemAlias(protocol, iCat, absIndex, registerCounts);
    }

    /// <summary>
    /// Mirrors the ushort[] overload with the counts taken from DTUInt16 values, so the two must be
    /// changed together.
    /// </summary>
    public static int GetItemAlias(edbProtocolType protocol, int categoryIndex, int itemIndex, DTArray<DTUInt16> registerCounts) {
        int alias = -1;

        switch (protocol) {
            case edbProtocolType.Enron:
                alias = categoryIndex < _enron.Length ? _enron[categoryIndex].BaseAlias + itemIndex : -1;
                break;
            case edbProtocolType.Modicon16:
                alias = categoryIndex < _modicon16.Length ? _modicon16[categoryIndex].BaseAlias + itemIndex : -1;
                break;
            case edbProtocolType.Modicon32:
                switch (categoryIndex) {
                    case 0: alias = _modicon32[0].BaseAlias + itemIndex; break;
                    case 1: alias = _modicon32[1].BaseAlias + itemIndex; break;
                    case 2: alias = _modicon32[2].BaseAlias + itemIndex; break;
                    case 3: alias = _modicon32[2].BaseAlias + registerCounts[2].Value + itemIndex * 2; break;
                    case 4: alias = _modicon32[2].BaseAlias + registerCounts[2].Value + (registerCounts[3].Value * 2) + itemIndex * 2; break;
                    case 5: alias = _modicon32[5].BaseAlias + itemIndex; break;
                    case 6: alias = _modicon32[5].BaseAlias + registerCounts[5].Value + itemIndex * 2; break;
                    case 7: alias = _modicon32[5].BaseAlias + registerCounts[5].Value + (registerCounts[6].Value * 2) + itemIndex * 2; break;
                }
                break;
        }
        return alias;
    }

    /// <summary>
    /// Gives the alias that follows one holding previousRegisterType. Only in Modicon32's register
    /// range 30001 to 49998, and only when Serialization.GetSize reports more than 2 bytes, does
    /// the step become 2. For example, 40011 after UInt32 gives 40013, while Modicon16 gives 40012.
    /// </summary>
    public static int GetNextAlias(edbProtocolType protocol, int alias, edbDataTypeCode previousRegisterType) {
        if (protocol == edbProtocolType.Modicon32)
            if (alias >= 30001 && alias < 49999)
                if (Mibedor.Devices.Utilities.Serialization.GetSize(previousRegisterType) > 2) return alias + 2;
        return alias + 1;
    }

    /// <summary>
    /// Steps the same way as the overload above, taking the protocol, alias and type from the
    /// register itself.
    /// </summary>
    public static int GetNextAlias(IRegisterAlias iReg) {
        int alias = iReg.Alias;
        if (iReg.Protocol == edbProtocolType.Modicon32)
            if (alias >= 30001 && alias < 49999)
                if (Mibedor.Devices.Utilities.Serialization.GetSize(iReg.RegisterDataType) > 2) return alias + 2;
        return alias + 1;
    }

    /// <summary>
    /// Every Enron alias is controllable. For the Modicon types only aliases 0 to 9998 and 40000 to
    /// 49998 are, so input statuses and input registers such as 10001 or 30005 are not. Any other
    /// protocol gives false.
    /// </summary>
    public static bool CanControl(edbProtocolType protocol, int alias) {
        switch (protocol) {
            case edbProtocolType.Enron: return true;
            case edbProtocolType.Modicon16:
            case edbProtocolType.Modicon32:
                if (alias >= 0 && alias < 9999) return true;
                if (alias >= 40000 && alias < 49999) return true;
                break;
        }
        return false;
    }
    #endregion Xlateral

    /// <summary>
    /// Little-endian: the byte at blobOffset is the low byte, so 0x34, 0x12 reads as 0x1234. There
    /// is no bounds check, so reading past the array's end throws IndexOutOfRangeException.
    /// </summary>
    private static ushort _readUInt16(byte[] blob, uint blobOffset) {
        ushort val = 0;
        val = blob[blobOffset];
        val |= (ushort)(blob[blobOffset + 1] << 8);
        return val;
    }

    /// <summary>
    /// Reinterprets the same 16 bits as signed, so 0xFFFF gives -1 in an unchecked context.
    /// </summary>
    private static short _readInt16(byte[] blob, uint blobOffset) => (short)_readUInt16(blob, blobOffset);

    /// <summary>
    /// Little-endian over four bytes: 0x78, 0x56, 0x34, 0x12 read as 0x12345678.
    /// </summary>
    private static uint _readUInt32(byte[] blob, uint blobOffset) {
        uint val = 0;
        val = blob[blobOffset];
        val |= (uint)blob[blobOffset + 1] << 8;
        val |= (uint)blob[blobOffset + 2] << 16;
        val |= (uint)blob[blobOffset + 3] << 24;
        return val;
    }

    private static int _readInt32(byte[] blob, uint blobOffset) => (int)_readUInt32(blob, blobOffset);

    /// <summary>
    /// Assembles four little-endian bytes into a uint and reinterprets its bits as an IEEE 754
    /// single; for example, 00 00 80 3F gives 1.0f. The project must allow unsafe code for this
    /// pointer cast.
    /// </summary>
    private static unsafe float _readSingle(byte[] blob, uint blobOffset) {
        uint val = blob[blobOffset];
        val |= (uint)blob[blobOffset + 1] << 8;
        val |= (uint)blob[blobOffset + 2] << 16;
        val |= (uint)blob[blobOffset + 3] << 24;
        return *((float*)&val);
    }

    #region objects

    /// <summary>
    /// Base class for a poll's per-register children. It passes -1 where DTMasterPoll passes its
    /// dbId and idx, and copies the register's ObjectName and Text once, at construction.
    /// </summary>
    private class DTMasterPollRegister : DeviceObject {
        private string name;
        private string text;
        public override string Text => text;

        #region IDeviceObject

        public override string ObjectName => name;

        #endregion IDeviceObject

        public DTMasterPollRegister(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, -1, ofs, -1, (FieldInfo)null) {
            name = pIReg.ObjectName;
            text = pIReg.Text;
        }
    }

    /// <summary>
    /// Child for a coil or bit register, kept as one byte to match the 1 byte the mapping reserves.
    /// </summary>
    private class DTMasterPollBit : DTMasterPollRegister {
        private byte value;

        #region Accessors

        public new byte Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
        public override int BitSize => 8;
        public override void Validate() { }
        /// <summary>
        /// Reads one byte and marks the object clean; at end of stream ReadByte returns -1, which
        /// the cast turns into 255.
        /// </summary>
        public override void Read(Stream stream) {
            value = (byte)stream.ReadByte();
            isDirty = false;
        }
        public override void Write(Stream stream) {
            stream.WriteByte(value);
            isDirty = false;
        }

        /// <summary>
        /// Maps null to 0, a DTByte to its Value, a string to its parsed byte, and anything else to
        /// Convert.ToByte. A string that does not parse, or a conversion that throws, assigns
        /// nothing.
        /// </summary>
        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTByte) Value = ((DTByte)obj).Value;
            else if (obj is string) {
                if (byte.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToByte(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollBit(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Child for an unsigned 16-bit register; the typed children below follow the same pattern,
    /// each with its own type, size and Serialization calls.
    /// </summary>
    private class DTMasterPollUInt16 : DTMasterPollRegister {
        private ushort value;

        #region Accessors

        public new ushort Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.UInt16;
        public override int BitSize => 16;
        public override void Validate() { }
        /// <summary>
        /// Both Read and Write clear isDirty, since after either one the object matches the stream.
        /// </summary>
        public override void Read(Stream stream) {
            value = Serialization.ReadUInt16(stream);
            isDirty = false;
        }
        public override void Write(Stream stream) {
            Serialization.Write(value, stream);
            isDirty = false;
        }

        /// <summary>
        /// Converts in the same order as DTMasterPollBit.Translate: null, then DTUInt16, then a
        /// string through TryParse, then Convert with any exception ignored.
        /// </summary>
        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTUInt16) Value = ((DTUInt16)obj).Value;
            else if (obj is string) {
                if (ushort.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToUInt16(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollUInt16(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Child for a signed 16-bit register, taking 2 bytes in the blob.
    /// </summary>
    private class DTMasterPollInt16 : DTMasterPollRegister {
        private short value;

        #region Accessors

        public new short Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.Int16;
        public override int BitSize => 16;
        public override void Validate() { }
        public override void Read(Stream stream) {
            value = Serialization.ReadInt16(stream);
            isDirty = false;
        }
        public override void Write(Stream stream) {
            Serialization.Write(value, stream);
            isDirty = false;
        }

        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTInt16) Value = ((DTInt16)obj).Value;
            else if (obj is string) {
                if (short.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToInt16(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollInt16(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Child for an unsigned 32-bit register, taking 4 bytes in the blob.
    /// </summary>
    private class DTMasterPollUInt32 : DTMasterPollRegister {
        private uint value;

        #region Accessors

        public new uint Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.UInt32;
        public override int BitSize => 32;
        public override void Validate() { }
        public override void Read(Stream stream) {
            value = Serialization.ReadUInt32(stream);
            isDirty = false;
        }
        public override void Write(Stream stream) {
            Serialization.Write(value, stream);
            isDirty = false;
        }

        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTUInt32) Value = ((DTUInt32)obj).Value;
            else if (obj is string) {
                if (uint.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToUInt32(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollUInt32(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Child for a signed 32-bit register, taking 4 bytes in the blob.
    /// </summary>
    private class DTMasterPollInt32 : DTMasterPollRegister {
        private int value;

        #region Accessors

        public new int Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.Int32;
        public override int BitSize => 32;
        public override void Validate() { }
        public override void Read(Stream stream) {
            value = Serialization.ReadInt32(stream);
            isDirty = false;
        }
        public override void Write(Stream stream) {
            Serialization.Write(value, stream);
            isDirty = false;
        }

        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTInt32) Value = ((DTInt32)obj).Value;
            else if (obj is string) {
                if (int.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToInt32(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollInt32(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Child for a single-precision float register; unlike the other typed children, its Validate
    /// changes the stored value.
    /// </summary>
    private class DTMasterPollSingle : DTMasterPollRegister {
        private float value;

        #region Accessors

        public new float Value { get => value; set { } }

        #endregion Accessors

        #region IDeviceObject

        public override edbDataTypeCode DataType => edbDataTypeCode.Float;
        public override int BitSize => 32;
        /// <summary>
        /// Replaces value with whatever Miscellaneous.ValidateSingle returns for it.
        /// </summary>
        public override void Validate() {
            value = Miscellaneous.ValidateSingle(value);
        }
        public override void Read(Stream stream) {
            value = Serialization.ReadSingle(stream);
            isDirty = false;
        }
        public override void Write(Stream stream) {
            Serialization.Write(value, stream);
            isDirty = false;
        }

        public override void Translate(object obj) {
            if (obj == null) Value = 0;
            else if (obj is DTSingle) Value = ((DTSingle)obj).Value;
            else if (obj is string) {
                if (float.TryParse(obj.ToString(), out var x)) Value = x;
            }
            else {
                try {
                    Value = Convert.ToSingle(obj);
                }
                catch { }
            }
        }

        #endregion IDeviceObject

        public DTMasterPollSingle(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg) { }

        public override string ToString() => value.ToString();

        /// <summary>
        /// Formats the value with a .NET numeric format string; for example, "F2" gives two
        /// decimals.
        /// </summary>
        public string ToString(string fmt) => value.ToString(fmt);
    }
    #endregion objects
}
