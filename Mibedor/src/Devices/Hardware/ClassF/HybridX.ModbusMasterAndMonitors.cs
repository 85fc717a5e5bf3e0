/*
 * Describes the setup sections of a HybridX device: Modbus master read polls with their register
 * pool, Modbus write controls, three state monitors, the system event generators, product-stream
 * static calculations and the reading of logic diagrams. Each section reads and writes a fixed
 * binary layout through Stream-based Read and Write overrides and reports its byte size through
 * AccessSize. Read polls keep their own register lists in memory, while on the stream all their
 * registers sit in one flat table after the poll headers. Read splits that table among the polls
 * in order, and Write joins the lists back into it first. Registers find their owning poll so that
 * a data-type change renumbers the poll's aliases, and the logic-diagram reader reads diagrams,
 * gates and leads, then links leads to gates and gates to diagrams by running counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{

	#region HybridX
	internal partial class HybridX
	{
        #region ProductStreams
        private partial class ProductStream : DeviceSection, IProductStreams
		{
            public partial class Record : DeviceObject, IHybridProductStreamX
			{
                #region protected helpers
                /// <summary>
                /// Picks the objects to show from BaseUserPreferences.CalculationsToUse. GPA gives
                /// purge time, standard and base temperatures and base pressure. ISO gives the four
                /// primary and secondary combustion and metering pressures. All gives the GPA group
                /// followed by the ISO group. Any other suite value matches no case and yields an
                /// empty array.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> objects = new List<IDeviceObject>();
                    switch (BaseUserPreferences.CalculationsToUse)
                    {
                        case BaseUserPreferences.CalculationSuite.All: 
                            objects.Add(purgeSeconds);
                            objects.Add(tempStandardDegC);
                            objects.Add(tempBaseDegC);
                            objects.Add(presBaseKPa);
                            objects.Add(primaryCombustionKpa);
                            objects.Add(primaryMeteringKpa);
                            objects.Add(secondaryCombustionKpa);
                            objects.Add(secondaryMeteringKpa);
                            break;
                        case BaseUserPreferences.CalculationSuite.GPA:
                            objects.Add(purgeSeconds);
                            objects.Add(tempStandardDegC);
                            objects.Add(tempBaseDegC);
                            objects.Add(presBaseKPa);
                            break;
                        case BaseUserPreferences.CalculationSuite.ISO:
                            objects.Add(primaryCombustionKpa);
                            objects.Add(primaryMeteringKpa);
                            objects.Add(secondaryCombustionKpa);
                            objects.Add(secondaryMeteringKpa);
                            break;
                    }
                    return objects.ToArray();
                }
                #endregion

                #region public members
                #region public methods
				/// <summary>
				/// Hands this record to _calcStatics, which sets Xw from the base pressure.
				/// </summary>
				public void CalculateStatics(HybridX.MoleComponentProperties pivots)
				{
					_calcStatics(this);
				}
				#endregion
				#endregion
				#region protected helpers
				protected static void _calcStatics(HybridX.ProductStream.Record rec)
				{
					// Converts the base pressure from kPa to psi at 0.145038 psi per kPa before
					// comparing it with the psi thresholds below.
					float Pb_psi = rec.presBaseKPa.Value*0.145038f;

					// Thresholds are tested from highest down, so the first match wins. Example:
					// 101.325 kPa gives about 14.696 psi, which is under 14.7 but at least 14.67,
					// so Xw is 0.9826. 104 kPa gives about 15.08 psi and 0.9829, and anything
					// under 14.67 psi gets 0.9825.
					if(Pb_psi > 15) rec.Xw.Value = 0.9829f;
					else if(Pb_psi >= 14.7f) rec.Xw.Value = 0.9826f;
					else if(Pb_psi >= 14.67f) rec.Xw.Value = 0.9826f;
					else rec.Xw.Value = 0.9825f;
				}
				#endregion

                #region override Object
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
        }
        #endregion
        #region SystemModbusMasterPolling
        /// <summary>
        /// Holds eight poll slots and a pool of register records. On the stream the registers of
        /// all polls form one table after the poll records, and each poll finds its run through
        /// FirstTableIndex and its register count.
        /// </summary>
        [OptionalEditorPage]
        private class ModbusMasterRead : DeviceSection, IModbusMasterRead
        {
            #region Overload DataUnitRange
            /// <summary>
            /// One read request: name, protocol, slave address, first register, register count,
            /// port and four trigger events. Its register objects are kept in the separate items
            /// list.
            /// </summary>
            class Poll : DeviceObject, IModbusReadHybridX
            {
                /// <summary>
                /// Byte size of one poll record. WriteEmpty emits exactly this many 0xFF bytes.
                /// </summary>
                internal const int Sz = 56;

                #region Parameters and Data
                [ObjectID(178)]
                [FieldSize(2, 20)]
                private DTANSIString name;
                [ObjectID(213)]
                private DTEnum<edbProtocolType> pType;
                [ObjectID(444)]
                private DTByte address;
                [ObjectID(445)]
                private DTUInt16 first;
                /// <summary>
                /// Position in the section's register table where this poll's registers begin.
                /// ConsumeItems sets it.
                /// </summary>
                private DTByte firstTableIndex;
                [ObjectID(446)]
                private DTByte numRegisters;
                private DTByte portID;
                private DTByte spare;
                [ObjectID(185)]
                [DeviceArray(4, false, false, false)]
                private DTArray<DeviceEvents.TrapAndRuncount> triggers;
                #endregion

                /// <summary>
                /// Each poll starts with one register. inhibitUpdate stops Add from renumbering or
                /// calling Update while the object is still being built.
                /// </summary>
                public Poll(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    inhibitUpdate = true;
                    Add();
                    inhibitUpdate = false;
                }
                public Poll(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pISec, objId, ofs, idx, fi)
                {
                    inhibitUpdate = true;
                    Add();
                    inhibitUpdate = false;
                }
                #region Bulk IO
                /// <summary>
                /// Reads the children in order and treats the protocol byte specially. Values 0 to
                /// 2 go through Translate with normal register order. Any value above 2 is stored
                /// as Modicon32 with reverseEndian set. Example: byte 3 becomes Modicon32 with
                /// reversed registers.
                /// </summary>
                public override void Read(Stream stream)
                {
                    foreach (DeviceObject obj in children)
                        if (obj is DTEnum<edbProtocolType>)
                        {
                            byte val = Serialization.ReadByte(stream);
                            if (val > 2)
                            {
                                pType.Value = edbProtocolType.Modicon32;
                                reverseEndian = true;
                            }
                            else
                            {
                                pType.Translate(val);
                                reverseEndian = false;
                            }
                        }
                        else obj.Read(stream);
                }
                /// <summary>
                /// Mirrors Read. Modicon32 with reversed registers is written as the raw byte 3, so
                /// Read restores both settings. Every other combination goes out through the
                /// protocol field's own Write.
                /// </summary>
                public override void Write(Stream stream)
                {
                    foreach (DeviceObject obj in children)
                        if (obj is DTEnum<edbProtocolType>)
                        {
                            if (pType.Value == edbProtocolType.Modicon32 && reverseEndian) Serialization.Write((byte)3, stream);
                            else obj.Write(stream);
                        }
                        else obj.Write(stream);
                }
                #endregion
                /// <summary>
                /// Fills an unused poll slot on the stream with Sz bytes of 0xFF.
                /// </summary>
                public static void WriteEmpty(Stream stream)
                {
                    for (int j = 0; j < Sz; j++) stream.WriteByte(0xFF);
                }
                #region Raw Object Members
                [StringLength(20)]
                public string Name 
                { 
                    get { return name.Value; } 
                    set { name.Value = value; }
                }
                [ObjectID(213)]
                public edbProtocolType Protocol
                {
                    get { return pType.Value; }
                    set { pType.Value = value; }
                }
                public byte Address
                {
                    get { return address.Value; }
                    set { address.Value = value; }
                }
                public int PortID
                {
                    get { return portID.Value; }
                    set { portID.Translate(value); }
                }
                /// <summary>
                /// Ignores negative values and the current value. Otherwise it stores the new start
                /// as a ushort and renumbers, so every register alias moves with it.
                /// </summary>
                public int FirstRegister
                {
                    get { return first.Value; }
                    set
                    {
                        if (value >= 0 && value != first.Value)
                        {
                            first.Value = (ushort)value;
                            Renumber();
                        }
                    }
                }
                /// <summary>
                /// Zero, negative or unchanged counts leave the list alone. Otherwise registers are
                /// trimmed from the end or appended with their list position as index. The count is
                /// stored as a byte, then Renumber and Update run. Example: going from 3 registers
                /// to 5 appends registers at positions 3 and 4.
                /// </summary>
                public int CountRegisters 
                { 
                    get { return numRegisters.Value; }
                    set
                    {
                        if (value <= 0 || value == items.Count) return;
                        while (value < items.Count) items.RemoveAt(items.Count - 1);
                        while (value > items.Count) items.Add(new Register(Parent, -1, 0, items.Count));
                        numRegisters.Value = (byte)items.Count;
                        Renumber();
                        Update();
                    }
                }
                /// <summary>
                /// Appends one register and stores the new count. While inhibitUpdate is set,
                /// Renumber and Update are skipped, so the register gets its alias and type only at
                /// the next Renumber.
                /// </summary>
                public IRegisterAlias Add()
                {
                    items.Add(new Register(Parent, -1, 0, -1));
                    numRegisters.Value = (byte)items.Count;
                    if (!inhibitUpdate)
                    {
                        Renumber();
                        Update();
                    }
                    return items[items.Count - 1];
                }
                /// <summary>
                /// Returns null and changes nothing for an out-of-range index or when only one
                /// register is left. Otherwise it returns the removed register after storing the
                /// smaller count and, unless inhibited, renumbering.
                /// </summary>
                public IRegisterAlias RemoveAt(int index)
                {
                    if (index >= 0 && index < items.Count && items.Count > 1)
                    {
                        Register reg = items[index] as Register;
                        items.RemoveAt(index);
                        numRegisters.Value = (byte)items.Count;
                        if (!inhibitUpdate)
                        {
                            Renumber();
                            Update();
                        }
                        return reg;
                    }
                    return null;
                }
                /// <summary>
                /// The setter copies the given alias's values into the stored register through
                /// Translate instead of replacing the object.
                /// </summary>
                public IRegisterAlias this[int index]
                {
                    get { return items[index]; }
                    set
                    {
                        items[index].Translate(value);
                    }
                }
                public int RecordSize 
                { 
                    get { return Register.Sz; } 
                }
                public int Capacity
                {
                    get { return MAX_MASTER_POLL_REGISTERS; }
                }
                public int Count
                {
                    get { return items.Count; }
                }
                /// <summary>
                /// Gives the registers consecutive aliases in list order, starting at the first
                /// register. The allowed data types come from the protocol and the first register.
                /// A register whose type is not among them gets the first option. When the first
                /// option's numeric code is 7 or less, the type is instead replaced by
                /// Serialization.GetCast for bool at position j. Types are set through
                /// SetRegisterDataType, not the RegisterDataType property, because that setter
                /// calls Renumber again.
                /// </summary>
                public void Renumber()
                {
                    int alias = first.Value;
                    edbDataTypeCode[] codes = ProtocolCategories.GetDataTypeOptions(pType.Value, first.Value);
                    for (int j = 0; j < items.Count; j++)
                    {
                        Register reg = items[j] as Register;
                        bool found = false;
                        for (int k = 0; k < codes.Length; k++)
                            if (reg.RegisterDataType == codes[k])
                            {
                                found = true;
                                break;
                            }
                        if (!found) reg.SetRegisterDataType(codes[0]);
                        if ((int)codes[0] <= 7) reg.SetRegisterDataType(Serialization.GetCast(typeof(bool), j));
                        // SetAlias also makes this poll the register's owner, so later type
                        // changes renumber this poll. GetNextAlias then gives the next start from
                        // the protocol, this alias and this register's type.
                        reg.SetAlias(this, alias);
                        alias = ProtocolCategories.GetNextAlias(pType.Value, alias, reg.RegisterDataType);
                    }
                }
                public int FirstTableIndex
                {
                    get { return firstTableIndex.Value; }
                    set { firstTableIndex.Value = (byte)value; }
                }
                public TDeviceArray<DeviceEvents.TrapAndRuncount> WaitFor
                {
                    get { return triggers; }
                }
                [Browsable(false)]
                public List<IRegisterAlias> Array { get { return items; } }
                public bool ReverseRegisters 
                { 
                    get { return reverseEndian; }
                    set { reverseEndian = value; }
                }
                #endregion
                #region Object override
                /// <summary>
                /// Ignores null, itself and objects that are not IModbusRead. It copies the header
                /// fields, translates the registers both lists share, appends copies of any extra
                /// source registers, then trims to the copied count. Example: 4 registers here and
                /// a source with 2 and a count of 2 means two are translated, none appended, and
                /// the list is cut to 2.
                /// </summary>
                public override void Translate(object obj)
                {
                    if (obj != null && obj is IModbusRead && this != obj)
                    {
                        IModbusRead mb = obj as IModbusRead;
                        name.Translate(mb.Name);
                        pType.Value = mb.Protocol;
                        address.Translate(mb.Address);
                        first.Translate(mb.FirstRegister);
                        numRegisters.Translate(mb.CountRegisters);
                        for (int j = Math.Min(items.Count, mb.Array.Count), k = 0; k < j; k++)
                            items[k].Translate(mb.Array[k]);
                        while (items.Count < mb.Array.Count)
                            items.Add(new Register(this, -1, 0, -1, mb.Array[items.Count]));
                        while (items.Count > numRegisters.Value)
                            items.RemoveAt(items.Count - 1);
                        Renumber();
                    }
                }
                /// <summary>
                /// The clone gets its own empty register list instead of any list carried over by
                /// the base clone.
                /// </summary>
                public override IDeviceObject Clone(IDeviceObject parent, uint offset, int index)
                {
                    Poll poll = base.Clone(parent, offset, index) as Poll;
                    poll.items = new List<IRegisterAlias>();
                    return poll;
                }
                #endregion
                /// <summary>
                /// Records startAt as this poll's table index and replaces its registers with
                /// numRegisters registers read from the stream. It stops early when the pool index
                /// reaches MAX_MASTER_POLL_REGISTERS and returns the next free index. Example: a
                /// first poll with 5 registers starts at 0 and returns 5, and a second with 3
                /// starts at 5 and returns 8.
                /// </summary>
                internal int ConsumeItems(Stream stream, int startAt)
                {
                    firstTableIndex.Translate(startAt);
                    items.Clear();
                    for (int j = 0; j < numRegisters.Value && startAt < MAX_MASTER_POLL_REGISTERS; j++, startAt++)
                        items.Add(new Register(Parent, 0, j, stream));
                    Renumber();
                    return startAt;
                }
                /// <summary>
                /// Same split as the stream overload, but from an already built pool. Each register
                /// is copied with the copy constructor, so the poll holds new objects rather than
                /// the pool's.
                /// </summary>
                internal int ConsumeItems(DTArray<IRegisterAlias> regs, int startAt)
                {
                    firstTableIndex.Translate(startAt);
                    items.Clear();
                    for (int j = 0; j < numRegisters.Value && startAt < MAX_MASTER_POLL_REGISTERS; j++)
                        items.Add(new Register(regs[startAt++] as Register));
                    Renumber();
                    return startAt;
                }

                #region Protected Members
                /// <summary>
                /// True only while a constructor runs its initial Add.
                /// </summary>
                private bool inhibitUpdate = false;
                /// <summary>
                /// Set by Read from the protocol byte or through ReverseRegisters. Write uses it to
                /// choose the raw byte 3.
                /// </summary>
                private bool reverseEndian = false;
                /// <summary>
                /// This poll's registers. The section's Write flattens the lists of all used polls
                /// into its pool.
                /// </summary>
                private List<IRegisterAlias> items = new List<IRegisterAlias>();
                #endregion

                #region Object
                public override string ToString()
                {
                    return Name;
                }
                #endregion
            }
            #endregion
            #region Nested class Register
            /// <summary>
            /// One entry of the register table, 32 bytes on the stream. The owning poll, the alias
            /// and the last parsed value are kept in plain fields.
            /// </summary>
            class Register : DeviceObject, IRegisterAlias
            {
                internal const int Sz = 32;

                #region Parameters and Data
                /// <summary>
                /// Poll whose Renumber runs when this register's data type changes. It is found by
                /// walking parents and replaced by SetAlias.
                /// </summary>
                private object myOwner;
                private ushort myAlias;
                private object myValue;
                [FieldSize(2, 14)]
                private DTANSIString name;
                private DTUInt16 blobOffset;
                private DTEnum<edbDataTypeCode> dType;
                private DTByte spare;
                #endregion

                /// <summary>
                /// Every constructor passes object id 447 to the base, whatever objId is given.
                /// </summary>
                public Register(IDeviceObject pIObj, int objId, uint ofs, int idx)
                    : base(pIObj, 447, ofs, idx)
                {
                    myOwner = _getOwner(this);
                }
                public Register(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, 447, ofs, idx, fi)
                {
                    myOwner = _getOwner(this);
                }
                public Register(IDeviceObject pIObj, int objId, uint ofs, int idx, IRegisterAlias reg)
                    : base(pIObj, 447, ofs, idx)
                {
                    myOwner = _getOwner(this);
                    Translate(reg);
                }
                /// <summary>
                /// Reads its contents from the stream at once. ConsumeItems builds pool registers
                /// this way.
                /// </summary>
                public Register(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
                    : base(pIObj, 447, ofs, idx)
                {
                    myOwner = _getOwner(this);
                    Read(stream);
                }
                /// <summary>
                /// Takes the source's parent and byte offset with index -1. It copies owner, alias,
                /// value and name, and assigns the source's blobOffset and dType field objects.
                /// </summary>
                public Register(Register reg)
                    : base(reg.Parent, 447, reg.ByteOffset, -1)
                {
                    myOwner = reg.myOwner;
                    myAlias = reg.myAlias;
                    myValue = reg.myValue;
                    name.Value = reg.name.Value;
                    blobOffset = reg.blobOffset;
                    dType = reg.dType;
                }
                #region Protected Properties
                /// <summary>
                /// Shows the alias alone or after the name. Example: name "Flow" and alias 40001
                /// give "Flow (40001)", and an empty name gives "40001".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        String setting = name.Value;
                        if (String.IsNullOrEmpty(setting)) return myAlias.ToString();
                        return String.Format("{0} ({1})", setting, myAlias.ToString());
                    }
                }
                #endregion

                #region Object override
                /// <summary>
                /// From another Register it copies owner, alias and last value as well as the
                /// stored fields. Any other object goes to base.Translate.
                /// </summary>
                public override void Translate(object obj)
                {
                    if (!(obj is Register)) base.Translate(obj);
                    else
                    {
                        Register reg = obj as Register;
                        myOwner = reg.myOwner;
                        myAlias = reg.myAlias;
                        myValue = reg.myValue;
                        name.Translate(reg.Name);
                        blobOffset.Translate(reg.blobOffset);
                        dType.Translate(reg.dType);
                        spare.Translate(reg.spare);
                    }
                }
                #endregion

                #region Beacon
                /// <summary>
                /// Called by Renumber to set the owning poll and this register's alias.
                /// </summary>
                internal void SetAlias(IModbusRead poll, int alias)
                {
                    myOwner = poll;
                    myAlias = (ushort)alias;
                }
                internal void SetRegisterDataType(edbDataTypeCode typ)
                {
                    dType.Value = typ;
                } 
                #endregion

                #region Raw Object Members

                [StringLength(14)]
                public string Name
                {
                    get { return name.Value; }
                    set
                    {
                        if (value != null)
                            name.Value = value;
                    }
                }
                [Browsable(false)]
                public ushort BlobOffset
                {
                    get { return blobOffset.Value; }
                    set { blobOffset.Value = value; }
                }
                /// <summary>
                /// A real change makes the owner renumber, because each alias after this one is
                /// derived from the registers' types. The same value does nothing. With no owner
                /// the type is only stored.
                /// </summary>
                public edbDataTypeCode RegisterDataType
                {
                    get { return dType.Value; }
                    set
                    {
                        if (dType.Value != value)
                        {
                            dType.Value = value;
                            if (myOwner != null)
                                ((IModbusRead)myOwner).Renumber();
                        }
                    }
                }
                public ushort Alias { get { return myAlias; } }
                [Browsable(false)]
                public edbProtocolType Protocol { get { return myOwner != null ? ((IModbusRead)myOwner).Protocol : edbProtocolType.Generic; } }
                public string[] DataOptions
                {
                    get { return _getDataTypeOptions(this); }
                }

                #endregion
                
                #region Private Helpers
                /// <summary>
                /// Starts at the register and checks each parent in turn. It returns the first
                /// ancestor whose type implements an interface named like IModbusRead, or null if
                /// there is none.
                /// </summary>
                private static object _getOwner(Register reg)
                {
                    for (IDeviceObject parent = reg; parent.Parent != null; parent = parent.Parent)
                    {
                        if (parent.Parent.GetType().GetInterface(typeof(IModbusRead).Name) != null)
                            return parent.Parent;
                    }
                    return null;
                }
                /// <summary>
                /// Gets the data types allowed for this register's protocol and its own alias, and
                /// turns each into its localized name with Language.EnumGetValue in the same order.
                /// </summary>
                private static string[] _getDataTypeOptions(Register item)
                {
                    edbDataTypeCode[] typecodes = ProtocolCategories.GetDataTypeOptions(item.Protocol, item.myAlias);
                    string[] typenames = new string[typecodes.Length];
                    for (int j = 0; j < typenames.Length; j++)
                        typenames[j] = Language.EnumGetValue(
                            typeof(edbDataTypeCode), 
                            typecodes[j], 
                            item.App);
                    return typenames;
                }
                #endregion
                #region IRegisterAlias
                /// <summary>
                /// Decodes the blob for this register through ProtocolCategories.Parse and caches
                /// the result. Value returns this cached object, which stays null until Parse or a
                /// copy sets it.
                /// </summary>
                public object Parse(DTBytes blob)
                {
                    myValue = ProtocolCategories.Parse(this, blob);
                    return myValue;
                }
                public object Value { get { return myValue; } }
                #endregion

                #region Object
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            #endregion
            #region Spec
            /// <summary>
            /// Header of 8 bytes: a 4-byte poll count and the two 2-byte timing fields.
            /// </summary>
            internal const int SzHdr1 = 8;
            /// <summary>
            /// Equals 8 header bytes plus 8 polls of 56 bytes each.
            /// </summary>
            internal const int SzHdr2 = 0x01C8;	//	456 bytes		
            /// <summary>
            /// Equals 456 plus 100 registers of 32 bytes each, which is 3656.
            /// </summary>
            internal const int Sz = 0x00000E48;    //  Bytes total
            #endregion

            #region Parameters and Data
            /// <summary>
            /// Milliseconds. PollTmout converts to and from seconds.
            /// </summary>
            private DTUInt16 pollTimout;
            private DTUInt16 minPollInterval;
            /// <summary>
            /// Eight poll slots. Count is the number in use, while GetAbsItem reaches every slot.
            /// </summary>
            [DeviceArray(typeof(Poll), 8, false, true, true)]
            [InheritLvlUp]
            private DTArray<IModbusRead> items;
            /// <summary>
            /// Flat register table. Write rebuilds it from the polls.
            /// </summary>
            [DeviceArray(typeof(Register), 100, false, true, true)]
            [InheritLvlUp]
            private DTArray<IRegisterAlias> regs;
            #endregion

            public ModbusMasterRead(IDeviceApplication pIApp)
                : base(pIApp, 442, SectionCode.Setup_Master_Polls, 29, 4)
            {
            }

            #region Bulk IO
            /// <summary>
            /// Reads the count, timeout and interval, then all eight poll records whatever the
            /// count. It then hands the register table to the used polls in order through
            /// ConsumeItems, each starting where the previous stopped. Unused slots then have their
            /// first register and table index set to 0.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Count = Serialization.ReadInt32(stream);
                pollTimout.Read(stream);
                minPollInterval.Read(stream);

                int regsToUse = 0;
                int i;
                for (int i0 = 0; i0 < items.Length; i0++)
                {
                    items.GetAbsItem(i0).Read(stream);
                    regsToUse += items.GetAbsItem(i0).CountRegisters;

                }
                int idx = 0;
                for (i = 0; i < items.Count; i++)
                {
                    Poll poll = items[i] as Poll;
                    idx = poll.ConsumeItems(stream, idx);
                }
                for (int i0 = items.Count; i0 < 8; i0++) 
                {// Un-used polls
                    Poll poll = items.GetAbsItem(i0) as Poll;
                    poll.FirstRegister = 0;
                    poll.FirstTableIndex = 0; 
                    poll.CountRegisters = 0; 
                }
            }
            /// <summary>
            /// Flattens first because the table is written from regs. Registers are appended poll
            /// by poll in order, which matches the indexes ConsumeItems assigns on Read. Then the
            /// count, the timing, all eight poll slots and every register slot are written.
            /// </summary>
            public override void Write(Stream stream)
            {
                #region Flatten
                App.BeginUpdate();
                regs.Clear();
                for (int i = 0; i < items.Count; i++)
                {
                    for (int j = 0; j < items[i].Array.Count; j++)
                        regs.AddItem(items[i].Array[j]);
                }
                App.CancelUpdates();
                #endregion
                Serialization.Write(items.Count, stream);
                pollTimout.Write(stream);
                minPollInterval.Write(stream);

                for (int j = 0; j < items.Length; j++)
                    items.GetAbsItem(j).Write(stream);
                for (int j = 0; j < regs.Length; j++)
                    regs.GetAbsItem(j).Write(stream);
            }
            #endregion
            #region Protected Helpers
            /// <summary>
            /// Returns the fixed section size whatever recordCount is.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }
            #endregion

            #region Raw Object Members

            /// <summary>
            /// Stores whole milliseconds. Example: 2.5 s is stored as 2500, and the cast drops
            /// fractions, so 0.0015 s becomes 1.
            /// </summary>
            [ObjectID(498)]
            public float PollTmout
            { 
                get { return pollTimout.Value / 1000.0f; }
                set { pollTimout.Value = (ushort)(value * 1000.0f); }
            }
            [ObjectID(499)]
            public float PollInterval
            { 
                get { return minPollInterval.Value / 1000.0f; }
                set { minPollInterval.Value = (ushort)(value * 1000.0f); }
            }
            [ObjectID(442)]
            public TDeviceArray<IModbusRead> Polls { get { return items; } }

            #endregion
        }
        #endregion
        #region ModbusMasterWrite
        [InhibitEditorPage]
        private class ModbusMasterWrite : DeviceSection, IModbusMasterWrite
        {
            #region Nested Record
            /// <summary>
            /// One Modbus write control: name, protocol, address, register, target data type,
            /// variable attribute, port and four trap events, in 56 bytes.
            /// </summary>
            private class Record : DeviceObject, IModbusControlX
            {
                internal const int Sz = 56;

                #region Parameters and Data
                [FieldSize(2, 20)]
                private DTANSIString name;
                private DTEnum<edbProtocolType> protocolType;
                private DTByte address;
                private DTUInt16 alias;
                private DTEnum<edbDataTypeCode> dataType;
                private DTByte portID;
                private DTVariableAttribute va;
                [DeviceArray(4, false, false, false)]
                private DTArray<DeviceEvents.TrapOnly> triggers;
                #endregion
                /// <summary>
                /// Marks every trigger as empty with index 0xFF. This happens between
                /// App.BeginUpdate and App.CancelUpdates.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    App.BeginUpdate();

                    for (int j = 0; j < triggers.Length; j++)
                        triggers[j].EventIndex = 0xFF;

                    App.CancelUpdates();
                }

                public override void Read(Stream stream)
                {
                    base.Read(stream);
                }

                #region Raw Object Members
                public string Name 
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }
                public edbProtocolType Protocol
                {
                    get { return protocolType.Value; }
                    set { protocolType.Value = value; }
                }
                public byte Address
                {
                    get { return address.Value; }
                    set { address.Value = value; }
                }
                [DictionaryEntry(15)]
                public int PortID
                {
                    get { return portID.Value; }
                    set { portID.Translate(value); }
                }
                /// <summary>
                /// The start register is held in the alias field.
                /// </summary>
                public ushort FirstRegister
                {
                    get { return alias.Value; }
                    set { alias.Translate(value); }
                }
                [DictionaryEntry(4)]
                public edbDataTypeCode TargetDataType 
                {
                    get { return dataType.Value; }
                    set { dataType.Value = value; } 
                }
                public IVariableAttribute Va
                {
                    get { return va; }
                    set { va.Translate(value); }
                }
                /// <summary>
                /// The setter copies element by element up to the shorter length. Extra entries are
                /// ignored, and slots with no matching entry keep their old events.
                /// </summary>
                [DictionaryEntry(3)]
                public DeviceEvents.TrapOnly[] WaitFor
                {
                    get { return triggers.ToArray(); }
                    set { _setEvents(triggers, value); }
                }
                #endregion
                #region Object Members
                public override string ObjectName
                {
                    get
                    {
                        String setting = name.Value;
                        if (String.IsNullOrEmpty(setting)) return alias.ToString();
                        return String.Format("{0} ({1})", setting, alias.ToString());
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion

                #region Protected Helpers
                /// <summary>
                /// Same as the register version, but uses this record's protocol and alias fields.
                /// </summary>
                private static string[] _getDataTypeOptions(Record item)
                {
                    edbDataTypeCode[] typecodes = ProtocolCategories.GetDataTypeOptions(item.protocolType.Value, item.alias.Value);
                    string[] typenames = new string[typecodes.Length];
                    for (int j = 0; j < typenames.Length; j++)
                        typenames[j] = Language.EnumGetValue(
                            typeof(edbDataTypeCode), 
                            typecodes[j], 
                            item.App);
                    return typenames;
                }
                private static void _setEvents(DTArray<DeviceEvents.TrapOnly> array, DeviceEvents.TrapOnly[] value)
                {
                    int count = Math.Min(array.Length, value.Length);
                    for (int j = 0; j < count; j++) array[j].Translate(value[j]);
                }
                #endregion
            }
            #endregion

            /// <summary>
            /// A 4-byte count plus four 56-byte records, which is 228.
            /// </summary>
            internal const int Sz = 4 + 4 * Record.Sz;

            #region Parameters and Data
            [InheritLvlUp]
            [AddByKeyOnly]
            [DeviceArray(typeof(Record), 4, true, true, true)]
            private DTArray<IModbusControl> items;
            #endregion

            public ModbusMasterWrite(IDeviceApplication pIApp)
                : base(pIApp, 752, SectionCode.Setup_Modbus_Controls, 31, 0)
            {

            }

            #region Protected Helpers
            public override ushort AccessSize(int recordCount)
            {
                // Example: 2 records give 4 + 2 * 56 = 116.
                return (ushort)(4 + recordCount * Record.Sz);
            }
            #endregion
            #region Raw Object Members
            public TDeviceArray<IModbusControl> Controls { get { return items; } }
            #endregion
        }
        #endregion
        #region Monitors
        /// <summary>
        /// Holds three monitor records with fixed, localized row names. Only the first two are
        /// offered as active children.
        /// </summary>
        private class StateMonitors : DeviceSection, IAdvancedControls, IRowNaming
		{
            /// <summary>
            /// 3 monitors of 16 bytes is 48. maxRecords is const, so its value is known here even
            /// though it is declared below.
            /// </summary>
            internal static int Sz = maxRecords * Record.Sz;
            private new const int maxRecords = 3;	// HARDCODE number of monitors

            [ObjectID(230)]
			[DeviceArray(typeof(Record), maxRecords, false, false, false)]
			[InheritLvlUp]
			private DTArray<IAdvancedControl> items;

            public TDeviceArray<IAdvancedControl> Array { get { return items; } }

            /// <summary>
            /// One monitor: four trap events, a timeout in seconds and a 64-bit control mask that
            /// refers to discrete outputs.
            /// </summary>
            private class Record : DeviceObject, IAdvancedControl
			{
				private const int max_events = 4;
				internal const int Sz = 16;

				[DeviceArray(4, false, false, false)]
				private DTArray<DeviceEvents.TrapOnly> events;
				[ObjectID(476)]
				private DTUInt32TimerSeconds timeout;
				[ObjectID(477)]
				private DTUInt64 ctrl;

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
				{
				}

				[DictionaryEntry(3)]
				public DeviceEvents.TrapOnly[] Events
				{
					get { return events.ToArray(); }
					set { _setValues(events, value); }
				}
				[ObjectID(476, Units.Category.Time, 8)]
				public string Timeout
				{
					get { return timeout.Text; }
					set { timeout.Translate(value); }
				}
				/// <summary>
				/// Always reads 0 and ignores writes. The mask is in Controls.
				/// </summary>
				[Browsable(false)]
				public uint Control
				{
					get { return 0; }
					set { }
				}
				[CrossReference(SectionCode.Setup_Discrete_Output)]
				[ObjectID(477)]
				public ulong Controls
				{
					get { return ctrl.Value; }
					set { ctrl.Value = value; }
				}

				/// <summary>
				/// Finds the first event whose index is 32 or more and sets it and every later
				/// event to 0xFF. Example: indexes 3, 40, 5, 7 become 3, 0xFF, 0xFF, 0xFF.
				/// </summary>
				public override void Validate()
				{
					int i;
					for (i = 0; i < events.Length; i++) 
						if (events[i].EventIndex >= 32)
							break;
					for (; i < events.Length; i++) events[i].EventIndex = 0xFF;
				}

				public override void Write(Stream stream)
				{
					base.Write(stream);
				}			

				/// <summary>
				/// Monitors 0 to 2 get localized names 478 to 480. Any other ordinal uses the base
				/// name.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						switch (Ordinal)
						{
							case 0: return Language.Name(478);
							case 1: return Language.Name(479);
							case 2: return Language.Name(480);
							default: return base.ObjectName;
						}
					}
				}
                /// <summary>
                /// For the third monitor, any property whose name contains "Timeout" or "Controls"
                /// is reported Unused. Every other case is Ok.
                /// </summary>
                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    if (Ordinal == 2)
                    {
                        if (property.Name.Contains("Timeout"))
                            return PropertyState.Unused;
                        else if (property.Name.Contains("Controls"))
                            return PropertyState.Unused;
                        return PropertyState.Ok;
                    }
                    else
                        return PropertyState.Ok;
                }
                private static DeviceEvents.TrapOnly[] _getValues(DTArray<DeviceEvents.TrapOnly> items)
				{
					DeviceEvents.TrapOnly[] ret = new DeviceEvents.TrapOnly[items.Length];
					for (int j = 0; j < ret.Length; j++)
						ret[j] = items[j];
					return ret;
				}
				/// <summary>
				/// Translates element by element up to the shorter of the two lengths.
				/// </summary>
				private static void _setValues(DTArray<DeviceEvents.TrapOnly> items, DeviceEvents.TrapOnly[] array)
				{
					int l = Math.Min(items.Length, array.Length);
					for (int j = 0; j < l; j++)
						items[j].Translate(array[j]);
				}

                #region Object
                public override string ToString()
                {
                    return ObjectName;
                }
                #endregion
            }
            public StateMonitors(IDeviceApplication pIApp)
                : base(pIApp, 230, SectionCode.Setup_Basic, 28, 0)
			{
			}
			/// <summary>
			/// Returns monitors 0 and 1 only, so the third is left out.
			/// </summary>
			public override IDeviceObject[] GetActiveChildren()
			{
				IDeviceObject[] children = new IDeviceObject[2];
				children[0] = items[0];
				children[1] = items[1];
				return children;
			}

			/// <summary>
			/// Always 48, whatever recordCount is.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return (ushort)Sz;
			}

            #region IRowNaming
            /// <summary>
            /// Rows 0 to 2 share the monitor names. Any other index gets localized name 244.
            /// </summary>
            public string GetRowName(int index)
            {
                switch (index)
                {
                    case 0: return Language.Name(478);
                    case 1: return Language.Name(479);
                    case 2: return Language.Name(480);
                    default: return Language.Name(244);
                }
            }
            #endregion
        }
        #endregion
        #region SystemEvents
        /// <summary>
        /// Holds up to 32 event generators. Sz, 0x84 or 132, equals AccessSize(32): 4 + 32 * 4.
        /// </summary>
        private class SystemEventGenerators : DeviceSection, IMonitoredEvents
		{
			internal const int Sz = 0x84;

			[DeviceArray(typeof(DeviceEvents.Generator), 32, true, true, true)]
			[ObjectID(222)]
			DTArray<ISystemEvent> items;

            public TDeviceArray<ISystemEvent> Array { get { return items; } }
            /// <summary>
            /// Builds a generator whose parent is this section's array, at index -1.
            /// </summary>
            public ISystemEvent CreateCompatible()
            {
                return new DeviceEvents.Generator(items, -1, 0, -1, null);
            }
            public SystemEventGenerators(IDeviceApplication pIApp)
                : base(pIApp, 222, SectionCode.Setup_Monitored_Events, 16, 0)
			{
			}

			/// <summary>
			/// Before the base write, every SensorUpdate generator whose IndexOf is below the
			/// sensor count of the IO channel section gets that sensor's current routing.
			/// Generators pointing past the list are left as they are.
			/// </summary>
			public override void Write(Stream stream)
			{
				//Pull any updated routing from flowmeters
				IAcanthaIOCards card = App[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
				for (int j = 0; j < items.Count; j++)
					if (items[j].Event == DeviceEvents.edbClassification.SensorUpdate)
						if (items[j].IndexOf < card.Sensors.Count)
						{
							DeviceEvents.WrapperSensorCycle cycle = items[j].MorphedObject as DeviceEvents.WrapperSensorCycle;
							cycle.SetRouting(card.Sensors[(int)items[j].IndexOf].Routing);
						}
				base.Write(stream);
			}
			public override ushort AccessSize(int recordCount)
			{
				// Example: 5 records give 4 + 5 * 4 = 24.
				return (ushort)(4 + recordCount * 4);
			}
		}
		#endregion
		#region LogicDiagrams
		private partial class LogicDiagrams : DeviceSection, ILogicDiagrams
		{
            #region Spec
            // _calculateSize not important, but keep up with the series anyways
            // = 4 Bytes:Count + 12 diagrams * 52 Bytes:Diagram + 70 Gates * 8 Bytes:Gate + 200 Leads * 8 Bytes:Lead;
            const int SzDiagrams = MAX_DEF_LOGIC_DIAGRAMS * 52;
            /// <summary>
            /// Each gate record is 8 bytes on the stream. The gate loop in Read skips unused slots
            /// by this amount.
            /// </summary>
            const int SzGates = MAX_DEF_LOGIC_GATES * 8;
            /// <summary>
            /// Each lead record is 8 bytes. The lead loop in Read skips unused slots by this
            /// amount.
            /// </summary>
            const int SzLeads = MAX_DEF_LOGIC_LEADS * 8;

			/// <summary>
			/// Diagrams start at 0, gates follow the diagram block and leads follow the gates. Sz
			/// adds 4 bytes for the count.
			/// </summary>
			const uint ofsBaseDiagrams = 0;
			const uint ofsBaseGates = ofsBaseDiagrams + SzDiagrams;
			const uint ofsBaseLeads = ofsBaseGates + SzGates;
			internal const int Sz = 4 + (int)ofsBaseLeads + SzLeads;
            #endregion

            [ObjectID(526)]
            [DeviceArray(typeof(Diagram), MAX_DEF_LOGIC_DIAGRAMS, false, true, false)]
            private DTArray<ILogicDiagram> diagrams;
            [DeviceArray(typeof(Gate), MAX_DEF_LOGIC_GATES, false, true, true)]
            private DTArray<ILogicGate> gates;
            [DeviceArray(typeof(Lead), MAX_DEF_LOGIC_LEADS, false, true, true)]
            private DTArray<ILogicLead> leads;

            /// <summary>
            /// The diagrams actually read, in stream order. GetActiveChildren exposes these rather
            /// than every slot.
            /// </summary>
            private List<ILogicDiagram> uiElements = new List<ILogicDiagram>();

            public LogicDiagrams(IDeviceApplication pIApp)
                : base(pIApp, 526, SectionCode.Setup_Logic_Diagrams, 26, 4)
			{
			}

			public override IDeviceObject[] GetActiveChildren()
			{
				List<IDeviceObject> children = new List<IDeviceObject>();
				for (int j = 0; j < uiElements.Count; j++)
					children.Add(uiElements[j]);
				return children.ToArray();
			}

			/// <summary>
			/// Reads in stream order: diagrams, then gates, then leads, and only then links them.
			/// Each stage's count comes from the inclusive index ranges read in the stage before.
			/// Seek skips unused slots, so the stream must be seekable.
			/// </summary>
			public override void Read(Stream stream)
			{
				int elems = Serialization.ReadInt32(stream);
				int totalUsedGates = 0, totalUsedLeads = 0;
				uiElements.Clear();

                for (int j = 0; j < 12; j++)
				{
					if (j < elems)
					{
						Diagram info = new Diagram(diagrams, -1, 0, uiElements.Count, null);
						info.Read(stream);
						// A diagram with FirstItemIndex 255 has no gates. Otherwise the range is
						// inclusive, so First 0 and Last 2 add 3 gates.
						if (info.FirstItemIndex != 255) totalUsedGates += (info.LastItemIndex - info.FirstItemIndex + 1);
						uiElements.Add(info);
					}
					else stream.Seek(52, SeekOrigin.Current);
				}
				List<Gate> gateElements = new List<Gate>();

				// Only the first totalUsedGates slots are read, and the rest are skipped 8 bytes
				// each so the stream stays on the fixed layout.
				for (int j = 0; j < MAX_DEF_LOGIC_GATES; j++)
				{
					if (j < totalUsedGates)
					{
						Gate gate = new Gate(gates, _getGateOffset(j), j, stream);
						gateElements.Add(gate);
						// A gate has no leads when FirstItemIndex is 200 or more or greater than
						// LastItemIndex. Example: 0 to 3 gives 4 leads.
						totalUsedLeads += (gate.FirstItemIndex >= 200 || gate.FirstItemIndex > gate.LastItemIndex) ? 0 : (gate.LastItemIndex - gate.FirstItemIndex + 1);
					}
					else stream.Seek(8, SeekOrigin.Current);
				}
				List<Lead> leadElements = new List<Lead>();
				for (int j = 0; j < 200; j++)
				{
					if (j < totalUsedLeads)
						leadElements.Add(new Lead(this, _getLeadOffset(j), j, stream));
					else stream.Seek(8, SeekOrigin.Current);
				}
				// Leads are handed out from the front of the list and removed as they go, so each
				// gate takes the run right after the previous gate's. Example: a gate with 0 to 3
				// takes 4 leads, and a next gate with 4 to 4 takes the fifth.
				for (int j = 0; j < gateElements.Count; j++)
				{
					Gate g = gateElements[j];
					int leadsHere = (g.FirstItemIndex >= 200 || g.FirstItemIndex > g.LastItemIndex) ? 0 : g.LastItemIndex - g.FirstItemIndex + 1;
					g.AddLeads(leadElements, 0, leadsHere);
					g.ValidateLeadCount();
					leadElements.RemoveRange(0, leadsHere);
				}
				//Finally distribute the gates that were read into the diagrams
				totalUsedGates = 0;
				// Gates go to diagrams by running count, not by FirstItemIndex, so each diagram
				// takes the next consecutive run.
				for (int j = 0; j < uiElements.Count; j++)
				{
					Diagram info = uiElements[j] as Diagram;
					int gatesHere = (info.FirstItemIndex == 255) ? 0 : info.LastItemIndex - info.FirstItemIndex + 1;
					info.ConsumeGatesFromSection(gateElements, totalUsedGates, gatesHere);
					totalUsedGates += gatesHere;
				}
				// Validate and PreprocessOnCommit run only after every diagram, gate and lead has
				// been linked.
				Validate();
				PreprocessOnCommit();
			}
		}
		#endregion
	}
	#endregion
}
