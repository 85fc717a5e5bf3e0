/*
 * Describes the register categories of the Enron, Modicon16 and Modicon32 protocols as alias
 * ranges with a base type. These tables are used to check and offer data types, turn category and
 * item indices into aliases, step to the next alias and decide which aliases can be written. It
 * also lays the registers of a master's polls out in one byte blob: MapRegistersFromPolls walks
 * the polls in order, each DTMasterPoll builds typed child objects for its registers through
 * MapRegistersFromPoll, and the offset each call returns becomes the start of the next poll. The
 * BlobOffset recorded on each register during that layout is what Parse later uses to read its
 * value back out of the blob in little-endian order. GetCategoryItem and GetCategory fall back to
 * the first Enron category when nothing matches.
 */
using System; 
using System.IO;
using System.Collections.Generic;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE
{
	/// <summary>
	///Utility methods for dealing with enron, modicon 16 bit and modicon 32 bit register numbers
	/// </summary>
    internal sealed class ProtocolCategories
    {

        /// <summary>
        /// Represents one poll as a Complex node whose children are the typed register objects laid
        /// out for it; the poll's own Validate, Read, Write and Translate do nothing, and the
        /// values are held by the children.
        /// </summary>
        private class DTMasterPoll : DeviceObject
        {
            private string name;
            private string text;

            public override string Text 
            {
                get { return text; }
            }

            /// <summary>
            /// Builds the children into a fresh list and keeps them as an array, replacing any
            /// earlier children, then returns the blob offset just past this poll's last register.
            /// Example: starting at 6 with one Int16 and one UInt32 register, the registers get
            /// offsets 6 and 8 and 12 is returned.
            /// </summary>
            public uint CreateChildren(IDeviceObject pIObj, IModbusRead poll, DTBytes blob, uint blobOffset)
            {                             
                List<IDeviceObject> childrenOfTheBlob = new List<IDeviceObject>();
                uint ret = MapRegistersFromPoll(pIObj, poll, childrenOfTheBlob, blob, blobOffset);
                
                children = childrenOfTheBlob.ToArray();

                return ret;
            }

            public override string ObjectName
            {
                get { return name; }
            }

            public override edbDataTypeCode DataType 
            {
                get { return edbDataTypeCode.Complex; }
            }

            public override int BitSize
            {
                get { return 8; }
            }

            public override void  Validate()
            {
            }

            public override void  Read(System.IO.Stream stream)
            {
            }

            public override void  Write(System.IO.Stream stream)
            {
            }

            public override void  Translate(object obj)
            {
            }

            /// <summary>
            /// Returns the array set by the last CreateChildren call.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                return children;
            }
                        
            /// <summary>
            /// Passes the fixed id 442, the poll's start offset and its position in the poll list
            /// to the base; name and text are taken once from the poll here, so a later change to
            /// the poll's Name or Text is not seen by this node.
            /// </summary>
            public DTMasterPoll(IDeviceObject pIObj, int dbId, uint ofs, int idx, IModbusRead poll) : base(pIObj, dbId, ofs, idx, null)
            {
                name = poll.Name;
                text = poll.Text;                
            }

        } //End of DTMasterPoll Definition

        /// <summary>
        /// Common base for one register's entry in a poll: it takes name and text from the register
        /// alias and passes -1 as both id and index to the base, while the subclasses below add the
        /// value, type, size and stream handling for each register width.
        /// </summary>
        private class DTMasterPollRegister : DeviceObject
        {
            private string name;
            private string text;

            public override string Text 
            {
                get { return text; }
            }

            public override string ObjectName
            {
                get { return name; }
            }
                        
            public DTMasterPollRegister(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, -1, ofs, -1, null)
            {
                name = pIReg.ObjectName;
                text = pIReg.Text;
            }

        } //End of DTMasterPollRegister Definition

        /// <summary>
        /// Entry for any of the Bit0 to Bit7 register types; it keeps a whole byte and reports 8
        /// bits, matching the one byte MapRegistersFromPoll reserves per bit register.
        /// </summary>
        private class DTMasterPollBit : DTMasterPollRegister
        {   
            private byte value;
            public byte Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.Byte;}
            }

            public override int BitSize
            {
                get { return 8; }
            }

            public override void Validate()
            {
            }

            /// <summary>
            /// Reads one byte and marks the object clean; ReadByte returns -1 at end of stream,
            /// which the byte cast turns into 255.
            /// </summary>
            public override void Read(Stream stream)
            {
                value = (byte)stream.ReadByte();
                isDirty = false;
            }

            /// <summary>
            /// Writes the byte and marks the object clean, as after a read.
            /// </summary>
            public override void Write(Stream stream)
            {
                stream.WriteByte(value);
                isDirty = false;
            }

            /// <summary>
            /// Picks how to read the input by its kind: null means 0, a DTByte gives its Value, a
            /// string counts only if byte.TryParse accepts it (so "300" or "abc" leave nothing
            /// assigned), and anything else goes through Convert.ToByte with conversion errors
            /// ignored.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTByte)
                    Value = ((DTByte)obj).Value;
                else if(obj is string)
                {
                    byte to_val;

                    if(byte.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                {
                    try {
						Value = Convert.ToByte(obj);
                    }catch {}
                }
            }
                                       
			public DTMasterPollBit(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
            {
			}

			public override string ToString()
			{
				return value.ToString();
			}

        } //End of DTMasterPollBit Definition
                
        /// <summary>
        /// Unsigned 16-bit register entry; it takes two bytes of the blob and reads and writes
        /// through Serialization.
        /// </summary>
        private class DTMasterPollUInt16 : DTMasterPollRegister
        {   
            private ushort value;
            public ushort Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.UInt16;}
            }

            public override int BitSize
            {
                get { return 16; }
            }

            public override void Validate()
            {
            }

            /// <summary>
            /// Reads through Serialization.ReadUInt16 and clears isDirty, so the object counts as
            /// matching the stream.
            /// </summary>
            public override void Read(Stream stream)
            {
                value = Serialization.ReadUInt16(stream);
                isDirty = false;
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(value, stream);
                isDirty = false;
            }

            /// <summary>
            /// Same order as the byte entry: null gives 0, a DTUInt16 its Value, a string only when
            /// ushort.TryParse succeeds (a negative text such as "-1" fails), and other objects go
            /// through Convert.ToUInt16 with overflow or format errors swallowed.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTUInt16)
                    Value = ((DTUInt16)obj).Value;
                else if(obj is string)
                {
                    ushort to_val;

                    if(ushort.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                { 
                    try { 
						Value = Convert.ToUInt16(obj);
                    }catch {}
                }
            }
            
			public       DTMasterPollUInt16(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
            {
            }

			public override string ToString()
			{
				return value.ToString();
			}

        } //End of DTMasterPollUInt16 Definition

        /// <summary>
        /// Signed 16-bit register entry, two bytes wide in the blob.
        /// </summary>
        private class DTMasterPollInt16 : DTMasterPollRegister
        {   
            private short value;
            public short Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.Int16;}
            }

            public override int BitSize
            {
                get { return 16; }
            }

            public override void Validate()
            {
            }

            public override void Read(Stream stream)
            {
                value = Serialization.ReadInt16(stream);
                isDirty = false;
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(value, stream);
                isDirty = false;
            }

            /// <summary>
            /// Null gives 0; for strings short.TryParse accepts only -32768 to 32767, so "40000" is
            /// dropped, and other values use Convert.ToInt16 with any exception ignored, so a
            /// number that doesn't fit is dropped as well.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTInt16)
                    Value = ((DTInt16)obj).Value;
                else if(obj is string)
                {
                    short to_val;

                    if(short.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                { 
                    try { 
						Value = Convert.ToInt16(obj);
                    }catch {}
                }
            }                                       

			public       DTMasterPollInt16(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
			{
			}

			public override string ToString()
			{
				return value.ToString();
			}

        } //End of DTMasterPollInt16 Definition

        /// <summary>
        /// Unsigned 32-bit register entry; MapRegistersFromPoll reserves four bytes for it.
        /// </summary>
        private class DTMasterPollUInt32 : DTMasterPollRegister
        {   
            private uint value;
            public uint Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.UInt32;}
            }

            public override int BitSize
            {
                get { return 32; }
            }

            public override void Validate()
            {
            }

            public override void Read(Stream stream)
            {
                value = Serialization.ReadUInt32(stream);
                isDirty = false;
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(value, stream);
                isDirty = false;
            }

            /// <summary>
            /// Converts null to 0, a DTUInt32 to its Value, a string through uint.TryParse and
            /// anything else through Convert.ToUInt32; a failed parse or conversion leaves nothing
            /// assigned.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTUInt32)
                    Value = ((DTUInt32)obj).Value;
                else if(obj is string)
                {
                    uint to_val;

                    if(uint.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                { 
                    try { 				
						Value = Convert.ToUInt32(obj);
                    }catch {}
                }
            }
            
			public DTMasterPollUInt32(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
            {
			}

			public override string ToString()
			{
				return value.ToString();
			}

        } //End of DTMasterPollUInt32 Definition

        /// <summary>
        /// Signed 32-bit register entry, four bytes in the blob.
        /// </summary>
        private class DTMasterPollInt32 : DTMasterPollRegister
        {   
            private int value;
            public int Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.Int32;}
            }

            public override int BitSize
            {
                get { return 32; }
            }

            public override void Validate()
            {
            }

            public override void Read(Stream stream)
            {
                value = Serialization.ReadInt32(stream);
                isDirty = false;
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(value, stream);
                isDirty = false;
            }

            /// <summary>
            /// For non-string numbers Convert.ToInt32 rounds a double to the nearest integer with
            /// ties to even, so 2.5 gives 2 and 3.5 gives 4; values outside the int range throw and
            /// are ignored.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTInt32)
                    Value = ((DTInt32)obj).Value;
                else if(obj is string)
                {
                    int to_val;

                    if(int.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                { 
                    try { 
						Value = Convert.ToInt32(obj);
                    }catch {}
                }
            } 

			public       DTMasterPollInt32(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
            {
			}

			public override string ToString()
			{
				return value.ToString();
			}

        } //End of DTMasterPollInt32 Definition

        /// <summary>
        /// Float register entry, four bytes in the blob; unlike the integer entries its Validate
        /// does real work.
        /// </summary>
        private class DTMasterPollSingle : DTMasterPollRegister
        {       
            private float value;
            public float Value 
            { 
				get { return value; }
                set {}
            }

            public override edbDataTypeCode DataType
            {
                get { return edbDataTypeCode.Float;}
            }

            public override int BitSize
            {
                get { return 32; }
            }

            /// <summary>
            /// Replaces the stored value with whatever Misc.ValidateSingle returns for it, writing
            /// the field directly rather than through Value.
            /// </summary>
            public override void Validate()
            {
                value = Misc.ValidateSingle(value);
            }

            public override void Read(Stream stream)
            {
                value = Serialization.ReadSingle(stream);
                isDirty = false;
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(value, stream);
                isDirty = false;
            }

            /// <summary>
            /// Null gives 0 and a DTSingle its Value; strings go through float.TryParse, which uses
            /// the current culture's number format, and failed parses or conversions leave nothing
            /// assigned.
            /// </summary>
            public override void Translate(object obj)
            {
                if(obj == null)
                    Value = 0;
                else if(obj is DTSingle)
                    Value = ((DTSingle)obj).Value;
                else if(obj is string)
                {
                    float to_val;

                    if(float.TryParse(obj.ToString(), out to_val))
                        Value = to_val;
                }
                else
                { 
                    try { 
						Value = Convert.ToSingle(obj);
                    }catch {}
                }
            }

			public DTMasterPollSingle(IDeviceObject pIObj, uint ofs, IRegisterAlias pIReg) : base(pIObj, ofs, pIReg)
            {
			}

			public override string ToString()
			{
				return value.ToString();
			}

			/// <summary>
			/// Formats with a .NET numeric format string; for example "F2" gives two decimal
			/// places, so 1.5 prints as 1.50 in a culture using a period.
			/// </summary>
			public string ToString(string fmt)
			{
				return value.ToString(fmt);
			}

        } //End of DTMasterPollSingle Definition

        /// <summary>
        /// One register category: a display name, how many items it may hold, the first alias and
        /// the .NET type its registers carry.
        /// </summary>
        public struct Item
        {
            public string Name;
            public int    MaxCount;
            public ushort BaseAlias;
            public ushort MaxAlias;
            public Type   BaseType;
            /// <summary>
            /// True only for the Modicon32 32-bit and float categories, which share their base
            /// alias with a 16-bit category.
            /// </summary>
            public bool   IsDependant;
            
            public Item(string name, int maxCount, ushort baseAlias, System.Type type, bool isDependant)
	        {
                Name         = name;
                MaxCount     = maxCount;
                BaseAlias    = baseAlias;
                BaseType     = type;
                IsDependant  = isDependant;
                // MaxAlias is the last alias covered by maxCount items from baseAlias, e.g. 1001 +
                // 1999 - 1 = 2999 for Enron coils or 40001 + 9998 = 49999 for Modicon output
                // registers; the lookups below match only aliases strictly below it.
                MaxAlias     = (ushort)(baseAlias + (maxCount - 1));
	        }
        }
		
		#region ProtFunctionality
        
        #region MapRegsFromPolls

        /// <summary>
        /// Lays out all polls of iSec one after another in the blob from offset 0 and fills
        /// childrenOfTheBlob with one DTMasterPoll per poll, in poll order. The list is cleared
        /// first, so with a null device object or section it ends up empty.
        /// </summary>
        public static void MapRegistersFromPolls(IDeviceObject pIObj, IModbusMasterRead iSec, List<IDeviceObject> childrenOfTheBlob, DTBytes blob)
        {
            childrenOfTheBlob.Clear();

            if(pIObj != null && iSec != null)
            {   
                uint blobOffset = 0;

                int tbl_index = 0;

		        for(int i = 0; i < iSec.Polls.Count; i++)
                {
                    IModbusRead poll = iSec.Polls[i];

                    // FirstTableIndex is the running total of the earlier polls' CountRegisters;
                    // with counts 4 and 3 the polls get 0 and 4, and a third poll would get 7.
                    poll.FirstTableIndex = tbl_index;

                    tbl_index += poll.CountRegisters;

                    // The poll node is created at the offset where the previous poll's registers
                    // ended, with its position in Polls as its index.
                    DTMasterPoll master_poll = new DTMasterPoll(pIObj, 442, blobOffset, i, poll);

                    // CreateChildren returns the offset after this poll's registers, which becomes
                    // the next poll's start; a poll with two Float registers starting at 0 moves
                    // the offset to 8.
                    blobOffset = master_poll.CreateChildren(pIObj, poll, blob, blobOffset);

                    childrenOfTheBlob.Add(master_poll);
                }
            }
        }

        /// <summary>
        /// Creates one typed child per register of poll, in array order, starting at blobOffset,
        /// and returns the offset just past the last one. Registers whose type is none of the bit,
        /// 16-bit, 32-bit or Float codes get no child and take no space. The list is cleared first;
        /// a null poll leaves it empty and returns blobOffset unchanged.
        /// </summary>
        public static uint MapRegistersFromPoll(IDeviceObject pIObj, IModbusRead poll, List<IDeviceObject> childrenOfTheBlob, DTBytes blob, uint blobOffset)
        {
            childrenOfTheBlob.Clear();

            if(poll != null)
            {        
                for(int j = 0; j < poll.Array.Count; j++)
                {
                    // The register keeps its offset relative to the blob start, cast to 16 bits;
                    // Parse reads the register back from this offset.
                    ushort regBlobOffset = (ushort)blobOffset;

                    poll.Array[j].BlobOffset = regBlobOffset;

                    // Children get the absolute address instead: the blob's own ByteOffset plus
                    // the relative offset, so ByteOffset 100 and offset 6 give 106.
                    uint blobDisplayAddress = blob.ByteOffset + blobOffset;

                    switch(poll.Array[j].RegisterDataType)
                    {
                        // Each bit register gets a whole byte, so eight bit registers in a row
                        // take eight bytes, not one.
                        case edbDataTypeCode.Bit0: 
                        case edbDataTypeCode.Bit1: 
                        case edbDataTypeCode.Bit2: 
                        case edbDataTypeCode.Bit3: 
                        case edbDataTypeCode.Bit4: 
                        case edbDataTypeCode.Bit5: 
                        case edbDataTypeCode.Bit6: 
                        case edbDataTypeCode.Bit7: 
                            childrenOfTheBlob.Add(new DTMasterPollBit(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset++;
                        break;
                        // Offsets advance by the type's width (2 for 16-bit, 4 for 32-bit and
                        // Float) with no padding, so a UInt32 after one bit register sits at
                        // offset 1.
                        case edbDataTypeCode.UInt16:
                            childrenOfTheBlob.Add(new DTMasterPollUInt16(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset += 2;
                        break;
                        case edbDataTypeCode.Int16:
                            childrenOfTheBlob.Add(new DTMasterPollInt16(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset += 2;
                        break;
                        case edbDataTypeCode.UInt32:
                            childrenOfTheBlob.Add(new DTMasterPollUInt32(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset += 4;
                        break;
                        case edbDataTypeCode.Int32:
                            childrenOfTheBlob.Add(new DTMasterPollInt32(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset += 4;
                        break;
                        case edbDataTypeCode.Float:                            
                            childrenOfTheBlob.Add(new DTMasterPollSingle(pIObj, blobDisplayAddress, poll.Array[j]));
                            blobOffset += 4;
                        break;
                    }
                }              
            }

            return blobOffset;
        }
        #endregion MapRegsFromPolls

		#region Parsing Routines       
        #region Package

        /// <summary>
        /// Reads the register's value from blob.Value at the BlobOffset set during layout and boxes
        /// it; any type without its own case, the bit codes included, is read as one byte where
        /// nonzero means true. Multi-byte values are little-endian: bytes 0x34 0x12 give UInt16
        /// 0x1234, which is 4660.
        /// </summary>
        public static object     Parse(IRegisterAlias alias, DTBytes blob)
        {
            uint blobOffset = alias.BlobOffset;

            switch(alias.RegisterDataType)
            {
                default:                    
                    return (blob.Value[blobOffset]  == 0) ? false : true;
                case edbDataTypeCode.UInt16:                                               
                    return _readUInt16(blob.Value, blobOffset); 
                case edbDataTypeCode.UInt32:                                               
                    return _readUInt32(blob.Value, blobOffset); 
                case edbDataTypeCode.Int16:                                
                    return _readInt16(blob.Value, blobOffset); 
                case edbDataTypeCode.Int32:                                
                    return _readInt32(blob.Value, blobOffset); 
                case edbDataTypeCode.Float:                                
                    return _readSingle(blob.Value, blobOffset);
            }
        }

        /// <summary>
        /// Same decoding for a raw array with an explicit offset and type; offset plus the type's
        /// width must fit inside blob, otherwise the array access throws IndexOutOfRangeException.
        /// </summary>
        public static object     Parse(uint offset, edbDataTypeCode typ, byte[] blob)
        {
            switch(typ)
            {
                default:                    
                    return (blob[offset]  == 0) ? false : true;
                case edbDataTypeCode.UInt16:                                               
                    return _readUInt16(blob, offset); 
                case edbDataTypeCode.UInt32:                                               
                    return _readUInt32(blob, offset); 
                case edbDataTypeCode.Int16:                                
                    return _readInt16(blob, offset); 
                case edbDataTypeCode.Int32:                                
                    return _readInt32(blob, offset); 
                case edbDataTypeCode.Float:                                
                    return _readSingle(blob, offset);
            }
        }
        #endregion Package

        #region Expensive

        /// <summary>
        /// Low byte first: blob[offset] supplies bits 0-7 and blob[offset+1] bits 8-15.
        /// </summary>
        private static ushort _readUInt16(byte[] blob, uint blobOffset)
        {
            ushort val  = 0;
            val        |= blob[blobOffset + 0];
            val        |= (ushort)(blob[blobOffset + 1] << 8);
            return val;
        }

        /// <summary>
        /// Reuses the unsigned read and reinterprets the bits, so 0xFFFF becomes -1 and 0x8000
        /// becomes -32768.
        /// </summary>
        private static short  _readInt16(byte[] blob, uint blobOffset)
        {
            return (short)_readUInt16(blob, blobOffset);
        }

        /// <summary>
        /// Assembles four bytes least significant first; 01 00 00 00 gives 1 and 00 00 00 80 gives
        /// 0x80000000.
        /// </summary>
        private static uint   _readUInt32(byte[] blob, uint blobOffset)
        {
            uint val    = 0;
            val        |= blob[blobOffset + 0];
            val        |= (uint)((uint)blob[blobOffset + 1] << 8);
            val        |= (uint)((uint)blob[blobOffset + 2] << 16);
            val        |= (uint)((uint)blob[blobOffset + 3] << 24);
            return val;
        }

        /// <summary>
        /// Reinterprets the unsigned value, so 0xFFFFFFFF becomes -1.
        /// </summary>
        private static int    _readInt32(byte[] blob, uint blobOffset)
        {
            return (int)_readUInt32(blob, blobOffset);
        }

        /// <summary>
        /// Builds the same little-endian 32-bit pattern and reinterprets its bits as an IEEE 754
        /// float through a pointer, with no numeric conversion; bytes 00 00 80 3F give 0x3F800000,
        /// which is 1.0f. The project must allow unsafe code for this to compile.
        /// </summary>
        private static unsafe float  _readSingle(byte[] blob, uint blobOffset)
        {
            uint val   = blob[blobOffset + 0];
            val        |= (uint)((uint)blob[blobOffset + 1] << 8);
            val        |= (uint)((uint)blob[blobOffset + 2] << 16);
            val        |= (uint)((uint)blob[blobOffset + 3] << 24);
            return *((float*)&val);
        }

        #endregion Expensive
        
		#endregion

		#region Data Type Validation       
       
        /// <summary>
        /// Finds the protocol's category whose range holds alias and checks typ against that
        /// category's base type; an alias in no category gives false.
        /// </summary>
        public static bool          IsCompatibleDataType(edbProtocolType type, ushort alias, edbDataTypeCode typ)
        {
            Item[] categories = GetCategorys(type);
            
            int i;

            // The first match wins; in the Modicon32 table the 16-bit entries at index 2 and 5
            // come before the 32-bit and float entries with the same range, so those later entries
            // are never reached here.
            for(i = 0; i < categories.Length; i++)
                if(alias >= categories[i].BaseAlias && alias < categories[i].MaxAlias)
                    break;

            if(i < categories.Length)
            {
                Item category = categories[i];

                // Coil ranges accept Bit0 only; Bit1 to Bit7 are rejected.
                if(category.BaseType == typeof(bool))
                    return (typ == edbDataTypeCode.Bit0);

                if(category.BaseType == typeof(float))
                    return (typ == edbDataTypeCode.Float || typ == edbDataTypeCode.FixedFloat);

                if(category.BaseType == typeof(uint))
                    return (typ == edbDataTypeCode.UInt32 || typ == edbDataTypeCode.Int32);
                                    
                if(category.BaseType == typeof(ushort))
                {
                    if((typ == edbDataTypeCode.UInt16 || typ == edbDataTypeCode.Int16))
                        return true;

                    // Since a Modicon32 register range always resolves to its 16-bit entry, 32-bit
                    // and float types are allowed here too; Modicon16 and Enron 16-bit ranges keep
                    // only the 16-bit types.
                    if(type == edbProtocolType.Modicon32 &&
                        (typ == edbDataTypeCode.UInt32 || typ == edbDataTypeCode.Int32 ||
                        typ == edbDataTypeCode.Float  || typ == edbDataTypeCode.FixedFloat))
                        return true;
                }                
            }

            return false;
        }     

        #endregion Data Type Validation 
        
		#region Struct Compliance

        /// <summary>
        /// Lists the data types offered for alias under the category GetCategoryItem finds; an
        /// alias in no range falls back to the first Enron category, whose bool type gives just
        /// Bit0. For example, Modicon32 alias 40010 gives UInt16, Int16, UInt32, Int32 and Float in
        /// that order.
        /// </summary>
        public static edbDataTypeCode[]    GetDataTypeOptions(edbProtocolType type, ushort alias)
        {
            List<edbDataTypeCode> ndt = new List<edbDataTypeCode>();

            Item category = GetCategoryItem(type, alias);

            if(category.BaseType == typeof(bool))
                ndt.Add(edbDataTypeCode.Bit0);
            else if(category.BaseType == typeof(float))
                ndt.Add(edbDataTypeCode.Float);
            else if(category.BaseType == typeof(uint))
            {
                ndt.Add(edbDataTypeCode.UInt32);
                ndt.Add(edbDataTypeCode.Int32);
            }        
            else if(category.BaseType == typeof(ushort))
            {
                ndt.Add(edbDataTypeCode.UInt16);
                ndt.Add(edbDataTypeCode.Int16);

                if(type == edbProtocolType.Modicon32)
                {
                    ndt.Add(edbDataTypeCode.UInt32);
                    ndt.Add(edbDataTypeCode.Int32);
                    ndt.Add(edbDataTypeCode.Float);
                }
            }

            return ndt.ToArray();
        }
        #endregion Struct Compliance

		#region DataBase Functionality        

        #region Get Category Info
        /// <summary>
        /// Returns the first category whose range holds alias, or the first Enron category when
        /// none does, even for a Modicon protocol; Modicon16 alias 25000 lies in no range and so
        /// gives Enron "Coils".
        /// </summary>
        public static Item  GetCategoryItem(edbProtocolType type, ushort alias)
        {
            Item[] categories = GetCategorys(type);
            
            for(int i = 0; i < categories.Length; i++)
                if(alias >= categories[i].BaseAlias && alias < categories[i].MaxAlias)
                    return categories[i];
            
            return _enron[0];
        }

        /// <summary>
        /// Counts entries per protocol; unknown protocols report 0, although GetCategorys gives
        /// them the Enron table.
        /// </summary>
        public static int   GetCategoryCount(edbProtocolType type)
        {
            switch(type)
            {
                case edbProtocolType.Enron:
                    return _enron.Length;
                case edbProtocolType.Modicon16:                    
                    return _modicon16.Length;
                case edbProtocolType.Modicon32:                    
                    return _modicon32.Length;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the entry at index in the protocol's table; an index at or above the count, or
        /// any protocol other than the three known ones (count 0), gives the first Enron category.
        /// </summary>
        public static Item  GetCategory(edbProtocolType type, int index)
        {
            if(index < GetCategoryCount(type))
            {
                switch(type)
                {
                    case edbProtocolType.Enron:
                        return _enron[index];
                    case edbProtocolType.Modicon16:                    
                        return _modicon16[index];
                    case edbProtocolType.Modicon32:                    
                        return _modicon32[index];
                }
            }

            return _enron[0];
        }

        public static Item[] GetCategorys(edbProtocolType type)
        {
            //Any type that is not a Modicon
            //type falls back to the Enron categories

            switch(type)
            {
                case edbProtocolType.Modicon16:
                    return _modicon16;
                case edbProtocolType.Modicon32:
                    return _modicon32;
            }

            return _enron;
        }

        #endregion Get Category Info
        
		#region Finding Alias from Category and Item Index
        
        /// <summary>
        /// Turns a flat item number across all categories into a category index and an item index
        /// within it by subtracting each category's count until the rest fits, then delegates. With
        /// counts {3, 5} under Enron, absIndex 4 skips the 3 items of category 0 and lands on item
        /// 1 of category 1, alias 3001 + 1 = 3002. If absIndex is beyond the total, the category
        /// index passed on equals registerCounts.Length.
        /// </summary>
        public static int   GetItemAlias(edbProtocolType protocol, int absIndex, ushort[] registerCounts)
        {   
            int i = 0;

            for(;i < registerCounts.Length; i++)
            {
                int count = registerCounts[i];
                
                if(count > absIndex)                
                    break;

                absIndex -= count;
            }

            return GetItemAlias(protocol, i, absIndex, registerCounts);
        }

        /// <summary>
        /// Maps a category and an item index to an alias, or -1 for an unknown protocol or an
        /// out-of-range category index. Enron and Modicon16 add itemIndex to the category's
        /// BaseAlias. Modicon32 packs its 32-bit and float categories behind the 16-bit one of the
        /// same register area, two aliases per item, using registerCounts to find where each block
        /// starts.
        /// </summary>
        public static int   GetItemAlias(edbProtocolType protocol, int categoryIndex, int itemIndex, ushort[] registerCounts)
        {   
            int alias = -1;

            switch(protocol)
            {
                case edbProtocolType.Enron:
                    alias = (categoryIndex < _enron.Length) ? (_enron[categoryIndex].BaseAlias + itemIndex) : -1;
                break;
                case edbProtocolType.Modicon16:
                    alias = (categoryIndex < _modicon16.Length) ? (_modicon16[categoryIndex].BaseAlias + itemIndex) : -1;
                break;
                case edbProtocolType.Modicon32:
                    switch(categoryIndex)
                    {
                        default:
                        break;
                        case 0:
							alias = _modicon32[0].BaseAlias + itemIndex;
                        break;
                        case 1:
                            alias = _modicon32[1].BaseAlias + itemIndex;
                        break;
                        case 2:
                            alias = _modicon32[2].BaseAlias + itemIndex;
                        break;
                        case 3:
							// Category 3 starts after the registerCounts[2] 16-bit output
							// registers; with 10 of them, item 1 is 40001 + 10 + 1 * 2 = 40013.
							alias = _modicon32[2].BaseAlias + registerCounts[2] + (itemIndex * 2);
						break;
                        case 4:
							// Category 4 also skips the category 3 block at two aliases per item;
							// with counts 10 and 4, item 0 is 40001 + 10 + 8 = 40019.
							alias = _modicon32[2].BaseAlias + registerCounts[2] + (registerCounts[3] * 2) + (itemIndex * 2);
                        break;
                        case 5:
                            alias = _modicon32[5].BaseAlias + itemIndex;
                        break;
                        case 6:
							// Input registers follow the same scheme from the category 5 base
							// 30001; with 6 input shorts, item 0 of category 6 is 30007.
							alias = _modicon32[5].BaseAlias + registerCounts[5] + (itemIndex * 2);
                        break;
                        case 7:
							alias = _modicon32[5].BaseAlias + registerCounts[5] + (registerCounts[6] * 2) + (itemIndex * 2);
                        break;
                    }
                break;
            }

            return alias;
        }     
   
        /// <summary>
        /// Same walk as the ushort[] overload, reading each count from the Value of the DTUInt16
        /// elements.
        /// </summary>
        public static int   GetItemAlias(edbProtocolType protocol, int absIndex, DTArray<DTUInt16> registerCounts)
        {   
            int i = 0;

            for(;i < registerCounts.Length; i++)
            {
                int count = registerCounts[i].Value;
                
                if(count > absIndex)                
                    break;

                absIndex -= count;
            }

            return GetItemAlias(protocol, i, absIndex, registerCounts);
        }

        /// <summary>
        /// Same mapping as the ushort[] overload, with counts read through Value.
        /// </summary>
        public static int   GetItemAlias(edbProtocolType protocol, int categoryIndex, int itemIndex, DTArray<DTUInt16> registerCounts)
        {   
            int alias = -1;

            switch(protocol)
            {
                case edbProtocolType.Enron:
                    alias = (categoryIndex < _enron.Length) ? (_enron[categoryIndex].BaseAlias + itemIndex) : -1;
                break;
                case edbProtocolType.Modicon16:
                    alias = (categoryIndex < _modicon16.Length) ? (_modicon16[categoryIndex].BaseAlias + itemIndex) : -1;
                break;
                case edbProtocolType.Modicon32:
                    switch(categoryIndex)
                    {
                        default:
                        break;
                        case 0:
							alias = _modicon32[0].BaseAlias + itemIndex;
                        break;
                        case 1:
                            alias = _modicon32[1].BaseAlias + itemIndex;
                        break;
                        case 2:
                            alias = _modicon32[2].BaseAlias + itemIndex;
                        break;
                        case 3:
							alias = _modicon32[2].BaseAlias + registerCounts[2].Value + (itemIndex * 2);
						break;
                        case 4:
							alias = _modicon32[2].BaseAlias + registerCounts[2].Value + (registerCounts[3].Value * 2) + (itemIndex * 2);
                        break;
                        case 5:
                            alias = _modicon32[5].BaseAlias + itemIndex;
                        break;
                        case 6:
							alias = _modicon32[5].BaseAlias + registerCounts[5].Value + (itemIndex * 2);
                        break;
                        case 7:
							alias = _modicon32[5].BaseAlias + registerCounts[5].Value + (registerCounts[6].Value * 2) + (itemIndex * 2);
                        break;
                    }
                break;
            }

            return alias;
        }     
        #endregion Finding Alias from Category and Item Index

        #region Finding Next Alias
        
		/// <summary>
		/// Only Modicon32 aliases from 30001 to 49998 can step by 2, and only when
		/// Serialization.GetSize reports the previous type as wider than two bytes; 40011 after an
		/// Int32 gives 40013, after an Int16 40012.
		/// </summary>
		public static int   GetNextAlias(edbProtocolType protocol, int alias, edbDataTypeCode previousRegisterType)
        {
            if(protocol == edbProtocolType.Modicon32)
                //If the alias corresponds to one of the second sections where both
                //shorts and longs are allowed they are tightly packed
                if(alias >= 30001 && alias < 49999)
                    //If the previous register was a long therefore
                    //we must jump by two to account for this
                    if(Serialization.GetSize(previousRegisterType) > 2)
                        return alias + 2;

            //If we are in the Enron or Modicon 16
            //or if we don't have a previous register type
            //(which will be the case on a new record)
            //then we go to the next alias parameter.
            return alias + 1;
        }

        /// <summary>
        /// Same rule, taking the register's own alias, protocol and data type as the previous
        /// register.
        /// </summary>
        public static int   GetNextAlias(IRegisterAlias iReg)
        {
            int alias = iReg.Alias;

            if(iReg.Protocol == edbProtocolType.Modicon32)
                //If the alias corresponds to one of the second sections where both
                //shorts and longs are allowed they are tightly packed
                if(alias >= 30001 && alias < 49999)
                    //If the previous register was a long therefore
                    //we must jump by two to account for this
                    if(Serialization.GetSize(iReg.RegisterDataType) > 2)
                        return alias + 2;

            //If we are in the Enron or Modicon 16
            //or if we don't have a previous register type
            //(which will be the case on a new record)
            //then we go to the next alias parameter.
            return alias + 1;
        }

        #endregion Finding Next Alias
        
		#endregion DataBase Functionality        

        #region Util Routines
        
		//Certain registers are readable
        //whilst only a select few are writable
        
		public static bool  CanControl(edbProtocolType protocol, int alias)
        {
            // Enron allows every alias; for both Modicon protocols only 0 to 9998 and 40000 to
            // 49998 pass, so input status (from 10001) and input registers (from 30001) are not
            // controllable, and negative aliases and unknown protocols give false.
            switch(protocol)
            {
                case edbProtocolType.Enron:
                    return true;
                case edbProtocolType.Modicon16:
                case edbProtocolType.Modicon32:
                    //Writable from 0-10k & holding registers
                    if(alias >= 0 && alias < 9999)
                        return true;
                    if(alias >= 40000 && alias < 49999)
                        return true;
                break;
            }
            
            return false;
        }

        #endregion Util Routines       
        #endregion ProtFunctionality

        #region Category Definition Ledger
                
        /// <summary>
        /// Enron categories hold up to 1999 items each (999 for the last), with bases every 2000
        /// aliases from 1001, so the ranges 1001-2999, 3001-4999, 5001-6999, 7001-8999 and
        /// 9001-9999 do not overlap.
        /// </summary>
        private static Item[] _enron  = new Item[]{
            new Item("Coils",                        1999, 1001, typeof(bool),    false),
            new Item("Shorts (16 Bit Integers)",     1999, 3001, typeof(ushort),  false),
            new Item("Longs (32 Bit Integers)",      1999, 5001, typeof(uint),    false),
            new Item("IEEE754 Single Precsion Floating Points", 1999, 7001, typeof(float),  false),
            new Item("2251 Compliance",              999, 9001, typeof(ushort),  false)
        };

        /// <summary>
        /// Array order, not alias order, sets the category index used by GetItemAlias, so index 2
        /// is the 40001 output registers and index 3 the 30001 input registers.
        /// </summary>
        private static Item[] _modicon16  = new Item[]{
            new Item("Output Status (Coils)",            9999,  1, typeof(bool),    false),
            new Item("Input Status (Coils)",             9999,  10001, typeof(bool),    false),
            new Item("Output Registers (16 Bit Integers)",  9999,  40001, typeof(ushort),  false),
            new Item("Input Registers (16 Bit Integers)", 9999,  30001, typeof(ushort),  false),
        };

        /// <summary>
        /// Modicon32 reuses the 40001 and 30001 bases for three entries each; the entries flagged
        /// dependant hold 32-bit or float items that GetItemAlias places after the 16-bit block,
        /// while the alias-range lookups always stop at the 16-bit entry first.
        /// </summary>
        private static Item[] _modicon32  = new Item[]{
            new Item("Output Status (Coils)",            9999,  1, typeof(bool),    false),
            new Item("Input Status (Coils)",             9999,  10001, typeof(bool),    false),
            new Item("Output Registers (16 Bit Integers)",  9999,  40001, typeof(ushort),  false),
			new Item("Output Registers (32 Bit Integers)",   9999,  40001, typeof(uint),    true),
			new Item("Output Registers (Floating Point)",    9999,  40001, typeof(float),   true),
            new Item("Input Registers (16 Bit Integers)",  9999,  30001, typeof(ushort),  false),  
			new Item("Input Registers (32 Bit Integers)",    9999,  30001, typeof(uint),    true),
			new Item("Input Registers (Floating Point)",     9999,  30001, typeof(float),   true)
        };
        #endregion        
    }
}
