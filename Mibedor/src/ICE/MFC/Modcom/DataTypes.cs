/*
 * Keeps a tree of field devices, each holding named polls of consecutive registers, saves and
 * loads that tree as a binary file, and decodes polled bytes into register values. FileOpen and
 * FileSave walk Device, Poll and Register through their Read and Write methods in a fixed field
 * order, so each Read must stay in step with its Write. Poll.Renumber gives every register its
 * alias and bit offset from the poll's first alias, the device protocol and each register's data
 * type. Changing a register type, or a poll's start or size, re-runs it. Register.Parse then uses
 * that bit offset to pull its value out of the nested Stream buffer, choosing word order by
 * protocol and the device's RegisterFlip flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Modcom
{
  /// <summary>
  /// Groups the file load and save helpers with the nested device model and the decode buffer.
  /// </summary>
  sealed class DataTypes
  {
    public static string LastFileName;

    /// <summary>
    /// Returns an empty list, not null, when the path is empty or the file is absent. Otherwise it
    /// reads a leading Int32 device count and builds each Device from the same stream in turn, so
    /// every device reader must consume exactly its own bytes.
    /// </summary>
    public static List<Device> FileOpen(string filePath)
    {
      List<Device> lst = new List<Device>();
      if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        using (FileStream stream = new FileStream(filePath, FileMode.Open))
        {
          // A zero or negative count makes the loop below run zero times, giving an empty list.
          int cnt = Serialization.ReadInt32(stream);
          for (int i = 0; i < cnt; i++) lst.Add(new Device(stream));
          stream.Close();
        }
      return lst;
    }

    /// <summary>
    /// Does nothing for an empty path or a null list. The layout mirrors FileOpen: an Int32 count,
    /// then each device's own Write output.
    /// </summary>
    public static void FileSave(string filePath, List<Device> list)
    {
      if (!string.IsNullOrEmpty(filePath) && list != null)
        using (FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate))
        {
          // OpenOrCreate keeps an existing file's bytes, so truncating first stops a shorter save
          // from leaving old bytes after the new data.
          stream.SetLength(0);
          Serialization.Write(list.Count, stream);
          for (int i = 0; i < list.Count; i++) list[i].Write(stream);
          stream.Close();
        }
    }

    /// <summary>
    /// One named value inside a poll. The owning Poll's Renumber assigns its alias and bit offset,
    /// the user sets its type and name, and Parse caches the decoded value that Value and Text
    /// show.
    /// </summary>
    public class Register
    {
      /// <summary>
      /// The owning poll. If it is null, Protocol falls back to Modicon32 and type changes skip
      /// renumbering.
      /// </summary>
      private Poll myPoll;

      private char[] name = new char[32];
      /// <summary>
      /// Absolute bit position of this register's data in the poll's Stream buffer, set by
      /// Renumber. Byte reads divide it by 8.
      /// </summary>
      private int bitOffset = 0;
      /// <summary>
      /// A null assignment is ignored and keeps the old name.
      /// </summary>
      public string Name { get { return Miscellaneous.ArrayToString(name); } set { if (value != null) Miscellaneous.StringToArray(name, value); } }
      [System.ComponentModel.Browsable(false)]
      public int BitOffset { get { return bitOffset; } set { bitOffset = value; } }

      private edbDataTypeCode dType;
      /// <summary>
      /// A new type changes the register's width, which moves the alias and bit offset of every
      /// later register in the poll, so the setter asks the poll to Renumber. Setting the same type
      /// does nothing.
      /// </summary>
      public edbDataTypeCode RegisterDataType
      {
        get { return dType; }
        set
        {
          if (dType != value) 
          { 
            dType = value; 
            if (myPoll != null) myPoll.Renumber(); 
          }
        }
      }
      private ushort myAlias;
      /// <summary>
      /// Read-only from outside. It is set only by SetAlias during Renumber, by Translate, or by
      /// Read.
      /// </summary>
      public ushort Alias { get { return myAlias; } }
      [System.ComponentModel.Browsable(false)]
      public edbProtocolType Protocol { get { return myPoll != null ? myPoll.Owner.Protocol : edbProtocolType.Modicon32; } }

      public Register(Poll pIObj, int idx)
      {
        index = idx;
        myPoll = pIObj;
      }
      /// <summary>
      /// Copies name, alias, cached value and type from reg. The bit offset stays at zero until the
      /// poll next renumbers.
      /// </summary>
      public Register(Poll pIObj, int idx, Register reg) { myPoll = pIObj; Translate(reg); }
      /// <summary>
      /// Reads the register's own record straight from the file stream.
      /// </summary>
      public Register(Poll pIObj, int idx, System.IO.Stream stream) { myPoll = pIObj; index = idx; Read(stream); }
      /// <summary>
      /// Called by Renumber for each register; it also rebinds the register to that poll.
      /// </summary>
      internal void SetAlias(Poll poll, int alias, int pBitOffset) { myPoll = poll; myAlias = (ushort)alias; bitOffset = pBitOffset; }
      /// <summary>
      /// Sets the type without going through the RegisterDataType setter, so Renumber can correct
      /// types while it runs without calling itself again.
      /// </summary>
      internal void SetRegisterDataType(edbDataTypeCode typ) { dType = typ; }

      /// <summary>
      /// Assigns fields directly, so no Renumber runs here and the bit offset and owner are left as
      /// they were. The callers in Poll renumber afterwards.
      /// </summary>
      public void Translate(Register reg)
        {
          // The name array is copied from reg, so renaming one register leaves the other.
          name = (char[])reg.name.Clone(); myAlias = reg.myAlias; myValue = reg.myValue; dType = reg.dType;
        }

      /// <summary>
      /// Record layout is the name as ANSI text, the type enum, then the UInt16 alias; Write emits
      /// the same order. The bit offset is not stored because Renumber derives it.
      /// </summary>
      public void Read(System.IO.Stream stream)
      {
        Serialization.ReadANSI(stream, name);
        dType = (edbDataTypeCode)Serialization.ReadEnum(stream, typeof(edbDataTypeCode));
        myAlias = Serialization.ReadUInt16(stream);
      }

      public void Write(System.IO.Stream stream)
      {
        Serialization.WriteANSI(name, stream);
        Serialization.Write(dType, stream);
        Serialization.Write(myAlias, stream);
      }

      
      /// <summary>
      /// Display wrapper that shows the alias and an editable name but has no Type property, so the
      /// data type cannot be changed through it.
      /// </summary>
      private class ProxyFixedType
      {
        private Register reg;
        public string Alias { get { return reg.Alias.ToString(); } }
        public string Name { get { return reg.Name; } set { reg.Name = value; } }

        public ProxyFixedType(Register pReg) { reg = pReg; }

        /// <summary>
        /// Compares equal only to the very register it wraps, by reference. Another proxy of the
        /// same register is not equal.
        /// </summary>
        public override bool Equals(object obj) { return obj == reg; }
        public override int GetHashCode() { return reg.Alias; }
        public override string ToString() { return reg.ToString(); }
      }

      /// <summary>
      /// Option names for this register's current protocol and alias.
      /// </summary>
      private static string[] _getDataTypeOptions(Register item)
      {
        return DataTypes.Register._getDataTypeOptions(item.Protocol, item.myAlias);
      }

      /// <summary>
      /// Asks ProtocolCategories which data type codes fit this protocol and alias, and turns each
      /// code into its display string with Language.EnumGetValue, keeping the same order.
      /// </summary>
      private static string[] _getDataTypeOptions(edbProtocolType pType, ushort alias)
      {
        edbDataTypeCode[] opts = ProtocolCategories.GetDataTypeOptions(pType, alias);
        string[] all = new string[opts.Length];
        for (int i = 0; i < opts.Length; i++) all[i] = Language.EnumGetValue(typeof(edbDataTypeCode), opts[i], null);
        return all;
      }

      /// <summary>
      /// Wrapper whose Type drop-down offers the option list for the Enron protocol at alias 3001.
      /// </summary>
      private class ProxyShort
      {
        /// <summary>
        /// Built once when the class is first used, not per register, so every ProxyShort offers
        /// the same choices whatever its register's alias.
        /// </summary>
        private static string[] proxyOptionsShorts = _getDataTypeOptions(edbProtocolType.Enron, 3001);

        private Register reg;
        public string Alias { get { return reg.Alias.ToString(); } }
        public string Name { get { return reg.Name; } set { reg.Name = value; } }
        /// <summary>
        /// The setter maps the chosen display string back to a code and goes through
        /// RegisterDataType, so a real change renumbers the poll.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ModbusShortConverter))]
        public string Type { get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType, null); } set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); } }
        /// <summary>
        /// Marks the values as standard so the editor offers them as a list.
        /// GetStandardValuesExclusive is not overridden, so the base converter does not limit input
        /// to that list.
        /// </summary>
        private class ModbusShortConverter : System.ComponentModel.TypeConverter
        {
          public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
          public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
          {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(proxyOptionsShorts);
          }
        }

        public ProxyShort(Register pReg) { reg = pReg; }

        public override bool Equals(object obj) { return obj == reg; }
        public override int GetHashCode() { return reg.Alias; }
        public override string ToString() { return reg.ToString(); }
      }

      /// <summary>
      /// Same pattern as ProxyShort, but its list comes from Enron at alias 5001.
      /// </summary>
      private class ProxyLong
      {
        private static string[] proxyOptionsLongs = _getDataTypeOptions(edbProtocolType.Enron, 5001);

        private Register reg;
        public string Alias { get { return reg.Alias.ToString(); } }
        public string Name { get { return reg.Name; } set { reg.Name = value; } }
        [System.ComponentModel.TypeConverter(typeof(ModbusLongConverter))]
        public string Type { get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType, null); } set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); } }
        private class ModbusLongConverter : System.ComponentModel.TypeConverter
        {
          public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
          public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
          {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(proxyOptionsLongs);
          }
        }

        public ProxyLong(Register pReg) { reg = pReg; }

        public override bool Equals(object obj) { return obj == reg; }
        public override int GetHashCode() { return reg.Alias; }
        public override string ToString() { return reg.ToString(); }
      }

      /// <summary>
      /// Same pattern again, with the list taken from Modicon32 at alias 40001 and used for every
      /// non-bit type under that protocol.
      /// </summary>
      private class ProxyFlex
      {
        private static string[] proxyOptionsFlex = _getDataTypeOptions(edbProtocolType.Modicon32, 40001);

        private Register reg;
        public string Alias { get { return reg.Alias.ToString(); } }
        public string Name { get { return reg.Name; } set { reg.Name = value; } }
        [System.ComponentModel.TypeConverter(typeof(ModbusFlexConverter))]
        public string Type { get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType, null); } set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); } }
        private class ModbusFlexConverter : System.ComponentModel.TypeConverter
        {
          public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
          public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
          {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(proxyOptionsFlex);
          }
        }

        public ProxyFlex(Register pReg) { reg = pReg; }

        public override bool Equals(object obj) { return obj == reg; }
        public override int GetHashCode() { return reg.Alias; }
        public override string ToString() { return reg.ToString(); }
      }

      /// <summary>
      /// Bit types get the fixed wrapper first, whatever the protocol. Under Enron, 16-bit types
      /// get the short list, 32-bit integers the long list and floats the fixed wrapper. Modicon16
      /// always gets the short list and Modicon32 the flex list, and any other combination returns
      /// null. Non-bit types read myPoll.Owner, so they need an owning poll.
      /// </summary>
      public object Proxy
      {
        get
        {
          if (dType >= edbDataTypeCode.Bit0 && dType <= edbDataTypeCode.Bit7)
            return new ProxyFixedType(this);

          switch (myPoll.Owner.Protocol)
          {
            case edbProtocolType.Enron:
              if (dType == edbDataTypeCode.Int16 || dType == edbDataTypeCode.UInt16) return new ProxyShort(this);
              if (dType == edbDataTypeCode.Int32 || dType == edbDataTypeCode.UInt32) return new ProxyLong(this);
              if (dType == edbDataTypeCode.Float || dType == edbDataTypeCode.FixedFloat) return new ProxyFixedType(this);
              break;
            case edbProtocolType.Modicon16: return new ProxyShort(this);
            case edbProtocolType.Modicon32: return new ProxyFlex(this);
          }

          return null;
        }
      }

      /// <summary>
      /// Stream here resolves to the nested DataTypes.Stream buffer, not System.IO.Stream. Bits
      /// read a single bit, 16-bit types read two big-endian bytes, and 32-bit and float types read
      /// four bytes in the order set by protocol and RegisterFlip. FixedFloat is decoded exactly
      /// like Float.
      /// </summary>
      private static object parse(Register reg, Stream stream)
      {
        switch (reg.dType)
        {
          case edbDataTypeCode.Bit0:
          case edbDataTypeCode.Bit1:
          case edbDataTypeCode.Bit2:
          case edbDataTypeCode.Bit3:
          case edbDataTypeCode.Bit4:
          case edbDataTypeCode.Bit5:
          case edbDataTypeCode.Bit6:
          case edbDataTypeCode.Bit7:
            return stream.ReadCoil(reg.bitOffset);
          case edbDataTypeCode.UInt16:
            return stream.ReadUInt16(reg.bitOffset);
          case edbDataTypeCode.Int16:
            return stream.ReadInt16(reg.bitOffset);
          case edbDataTypeCode.UInt32:
            return stream.ReadUInt32(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
          case edbDataTypeCode.Int32:
            return stream.ReadInt32(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
          case edbDataTypeCode.Float:
            return stream.ReadSingle(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
          case edbDataTypeCode.FixedFloat:
            return stream.ReadSingle(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
          // Byte, SByte and any unknown code yield a boxed int 0. Renumber also gives these types
          // no width.
          case edbDataTypeCode.Byte:
          case edbDataTypeCode.SByte:
          default:
            return 0;

        }
      }

      private int index;
      private object myValue;
      /// <summary>
      /// Caches the decoded value so Value and Text reflect the last parsed response.
      /// </summary>
      public object Parse(Stream stream) 
      { 
        myValue = parse(this, stream); 
        return myValue; 
      }
      /// <summary>
      /// Before the first Parse this returns int 0, whatever the type.
      /// </summary>
      public object Value { get { return myValue == null ? 0 : myValue; } }
      /// <summary>
      /// With no parsed value it shows a default that fits the type: FALSE for bits, 0.0 for 32-bit
      /// and float types, and 0 otherwise. After a parse it uses the value's own ToString, so a bit
      /// shows True or False.
      /// </summary>
      public string Text
      {
        get
        {
          if (myValue == null)
          {
            if (dType >= edbDataTypeCode.Bit0 && dType <= edbDataTypeCode.Bit7)
              return "FALSE";
            switch (dType)
            {
              case edbDataTypeCode.Int32:
              case edbDataTypeCode.UInt32:
              case edbDataTypeCode.Float:
              case edbDataTypeCode.FixedFloat:
                return "0.0";
              case edbDataTypeCode.Int16:
              case edbDataTypeCode.UInt16:
              default:
                return "0";
            }
          }
          else
            return myValue.ToString();
        }
      }
      /// <summary>
      /// Shows the alias alone when unnamed, else the alias then the name in brackets; alias 7
      /// named Flow gives "7 (Flow)".
      /// </summary>
      public override string ToString() { string name = Name; if (string.IsNullOrEmpty(name)) return myAlias.ToString(); else return string.Format("{0} ({1})", myAlias, name); } 
    }
    /// <summary>
    /// A named block of consecutive registers with delay and enabled settings. It owns its Register
    /// list and keeps every alias and bit offset consistent by calling Renumber after changes to
    /// start, size or content.
    /// </summary>
    public class Poll
    {
      private Device myDevice;

      public Device Owner { get { return myDevice; } }

      private char[] name = new char[64];
      private int delaySeconds = 0;
      private bool enabled;
      /// <summary>
      /// Alias of the first register; defaults to 1.
      /// </summary>
      private ushort first = 1;
      private List<Register> items = new List<Register>();

      public int Delay { get { return delaySeconds; } set { delaySeconds = value; } }
      public bool Enabled { get { return enabled; } set { enabled = value; } }
      public string Name { get { return Miscellaneous.ArrayToString(name); } set { Miscellaneous.StringToArray(name, value); } }
      /// <summary>
      /// Ignores negative values and the current value, and otherwise renumbers. The ushort cast
      /// wraps values above 65535, so 70000 becomes 4464.
      /// </summary>
      public int FirstRegister { get{ return first; } set{ if(value >= 0 && value != first) { first = (ushort)value; Renumber(); } } }
      /// <summary>
      /// Zero or less is ignored, so this setter never empties the poll. Shrinking drops registers
      /// from the end and growing appends new ones, then one Renumber fixes the aliases and
      /// offsets.
      /// </summary>
      public int CountRegisters { get { return items.Count; } set { if (value > 0 && value != items.Count) { while (value < items.Count) items.RemoveAt(items.Count - 1); while (value > items.Count) items.Add(new Register(this, items.Count)); Renumber(); } } }
      
      
      /// <summary>
      /// Appends a default register and renumbers, so it gets the alias and offset that follow the
      /// previous register.
      /// </summary>
      public Register Add() 
      { 
        items.Add(new Register(this, -1)); 
        Renumber(); 
        return items[items.Count - 1]; 
      }
      /// <summary>
      /// Returns null when the index is out of range or only one register is left, so this path
      /// always keeps at least one register.
      /// </summary>
      public Register RemoveAt(int index) { if (index >= 0 && index < items.Count && items.Count > 1) { Register ret = items[index]; items.RemoveAt(index); Renumber(); return ret; } else return null; }
      /// <summary>
      /// Setting copies the given register's data into the existing object instead of storing it,
      /// then renumbers, so the copied alias is replaced by the computed one.
      /// </summary>
      public Register this[int index] { get { return items[index]; } set { items[index].Translate(value); Renumber(); } }
      public int Count { get { return items.Count; } }

      /// <summary>
      /// Walks the registers in order, gives each the running alias and bit offset, then advances
      /// both by its type. Offsets start at bit 24, so the first register reads from byte 3. With
      /// UInt16, Float, Int16, if all are allowed, the offsets are 24, 40 and 72, i.e. bytes 3, 5
      /// and 9. It needs a device and a non-empty option list, since opts[0] is read.
      /// </summary>
      public void Renumber()
      {
        int bitOffset = 24;
        int regAlias = first;
        // The allowed types are looked up once, for the first alias, and applied to every register
        // in the poll.
        edbDataTypeCode[] opts = ProtocolCategories.GetDataTypeOptions(myDevice.Protocol, first);
        for (int i = 0; i < items.Count; i++)
        {
          Register reg = items[i];
          bool found = false;
          for (int j = 0; j < opts.Length; j++) if (reg.RegisterDataType == opts[j]) { found = true; break; }
          // A type that is not allowed falls back to the first option. SetRegisterDataType is used
          // so this does not re-enter Renumber.
          if (!found) reg.SetRegisterDataType(opts[0]);

          // When the first option orders at or before Bit7, each register's type is replaced by
          // what Serialization.GetCast returns for bool and that register's index, overriding the
          // check above.
          if (opts[0] <= edbDataTypeCode.Bit7) reg.SetRegisterDataType(Serialization.GetCast(typeof(bool), i));

          reg.SetAlias(this, regAlias, bitOffset);
          switch (reg.RegisterDataType)
          {
            case edbDataTypeCode.Bit0:
            case edbDataTypeCode.Bit1:
            case edbDataTypeCode.Bit2:
            case edbDataTypeCode.Bit3:
            case edbDataTypeCode.Bit4:
            case edbDataTypeCode.Bit5:
            case edbDataTypeCode.Bit6:
            case edbDataTypeCode.Bit7:
              bitOffset += 1;
              break;
            case edbDataTypeCode.UInt16:
            case edbDataTypeCode.Int16:
              bitOffset += 16;
              break;
            case edbDataTypeCode.UInt32:
            case edbDataTypeCode.Int32:
              bitOffset += 32;
              break;
            case edbDataTypeCode.Float:
            case edbDataTypeCode.FixedFloat:
              bitOffset += 32;
              break;
            case edbDataTypeCode.Byte:
            case edbDataTypeCode.SByte:
            // These types add no width, so the next register gets the same offset.
            default:
              break;
          }
          // ProtocolCategories decides how far the alias moves for this type.
          regAlias = ProtocolCategories.GetNextAlias(myDevice.Protocol, regAlias, reg.RegisterDataType);
        }
      }

      /// <summary>
      /// The live list, not a copy; changes made through it skip Renumber.
      /// </summary>
      public List<Register> Array { get { return items; } }

      /// <summary>
      /// A new poll starts with one register.
      /// </summary>
      public Poll(Device pDev) { myDevice = pDev; Name = "Undefined"; Add(); }
      /// <summary>
      /// Ensures at least one register even if the stream lists none.
      /// </summary>
      public Poll(Device pDev, System.IO.Stream stream) { myDevice = pDev; Read(stream); if (items.Count < 1) Add(); }
      public Poll(Device pDev, Poll obj) { myDevice = pDev; Translate(obj); }

      /// <summary>
      /// Reads the name, delay, enabled flag, first alias and register count in the order Write
      /// emits them. Existing Register objects are refilled, new ones are appended and extras are
      /// trimmed to match the count. Renumber then recomputes the offsets, which the file does not
      /// store.
      /// </summary>
      public void Read(System.IO.Stream stream)
      {
        Serialization.ReadANSI(stream, name);
        delaySeconds = Serialization.ReadInt32(stream);
        enabled = Serialization.ReadBoolean(stream);
        first = Serialization.ReadUInt16(stream);
        int cnt = Serialization.ReadInt32(stream);
        for (int i = 0; i < cnt; i++) if (items.Count > i) items[i].Read(stream); else items.Add(new Register(this, i, stream));
        while (items.Count > cnt) items.RemoveAt(items.Count - 1);
        Renumber();
      }

      public void Write(System.IO.Stream stream)
      {
        Serialization.WriteANSI(name, stream);
        Serialization.Write(delaySeconds, stream);
        Serialization.Write(enabled, stream);
        Serialization.Write(first, stream);
        Serialization.Write(items.Count, stream);
        for (int i = 0; i < items.Count; i++) items[i].Write(stream);

      }

      /// <summary>
      /// Delay, enabled flag and first alias go straight into fields, so nothing renumbers before
      /// the register list matches obj. Existing registers are refilled, missing ones are appended
      /// as copies and surplus ones are dropped, then one Renumber finishes. The name is copied
      /// only from a different poll.
      /// </summary>
      public void Translate(Poll obj)
      {
        //  only different objects
        if (obj != null && this != obj)
        {
          Name = obj.Name;
        }
        delaySeconds = obj.delaySeconds;
        enabled = obj.enabled;
        first = (ushort)obj.FirstRegister;
        int count = Math.Min(obj.CountRegisters, items.Count);
        for (int idx = 0; idx < count; idx++)
        {
          items[idx].Translate(obj.Array[idx]);
        }
        while (items.Count < obj.CountRegisters) items.Add(new Register(this, -1, obj.Array[items.Count]));
        while (items.Count > obj.CountRegisters) items.RemoveAt(items.Count - 1);
        Renumber();
      }

      public override string ToString() { return Name; }
    }
    /// <summary>
    /// One device's link settings plus its polls. Its protocol and RegisterFlip flag decide
    /// register options, aliases and 32-bit word order for every register below it.
    /// </summary>
    public class Device
    {
      public const string DefaultName = "Unknown Device";

      /// <summary>
      /// Defaults are Modicon32 protocol, address 1, RTU framing, serial link, no parity and 9600
      /// baud.
      /// </summary>
      private edbProtocolType varient = edbProtocolType.Modicon32;
      private char[] desc = new char[128];
      private byte targetAddress = 1;
      private FramingOption framing = FramingOption.RTU;
      private LinkOption link = LinkOption.Serial;
      private ParityOption parity = ParityOption.None;
      private uint baudRate = 9600;
      private char[] url = new char[64];
      private List<Poll> items = new List<Poll>();

      /// <summary>
      /// Changing the protocol does not renumber existing polls; their aliases and offsets update
      /// when each poll next renumbers.
      /// </summary>
      public edbProtocolType Protocol { get { return varient; } set { varient = value; } }
      public string Description { get { return Miscellaneous.ArrayToString(desc); } set { Miscellaneous.StringToArray(desc, value); } }
      public byte Address { get { return targetAddress; } set { targetAddress = value; } }
      public FramingOption Framing { get { return framing; } set { framing = value; } }
      public LinkOption Link { get { return link; } set { link = value; } }
      public ParityOption Parity { get { return parity; } set { parity = value; } }
      public uint Baud { get { return baudRate; } set { baudRate = value; } }
      public string URL { get { return Miscellaneous.ArrayToString(url); } set { Miscellaneous.StringToArray(url, value); } }

      /// <summary>
      /// The new poll already holds one register.
      /// </summary>
      public Poll Add() { items.Add(new Poll(this)); return items[items.Count - 1]; }
      /// <summary>
      /// Unlike Poll.RemoveAt, this can remove the last poll and leave the device with none.
      /// </summary>
      public Poll RemoveAt(int index) { if (index >= 0 && index < items.Count) { Poll ret = items[index]; items.RemoveAt(index); return ret; } else return null; }
      /// <summary>
      /// Setting copies into the existing Poll object instead of replacing it.
      /// </summary>
      public Poll this[int index] { get { return items[index]; } set { items[index].Translate(value); } }
      public int Count { get { return items.Count; } }
      public List<Poll> Array { get { return items; } }

      /// <summary>
      /// Takes the description up to the first character that is neither a letter, a digit nor
      /// whitespace, or its first 30 characters if there is none. "Pump 3 - North" gives "Pump 3 "
      /// with the trailing space. A leading punctuation mark gives an empty string, and an empty
      /// description gives DefaultName.
      /// </summary>
      public string Brief
      {
        get
        {
          string desc = Description;
          if (!string.IsNullOrEmpty(desc))
          {
            int idx = -1;
            for (int i = 0; i < desc.Length; i++) if (!char.IsLetterOrDigit(desc[i]) && !char.IsWhiteSpace(desc[i])) { idx = i; break; }
            if (idx < 0)
            {
              if (desc.Length < 30) return desc; else return desc.Substring(0, 30);
            }
            else return desc.Substring(0, idx);
          }
          else
            return DefaultName;
        }
      }

      /// <summary>
      /// Packed options: bit 0 is RegisterFlip and bit 1 is StopBits2, and both are saved as this
      /// one byte.
      /// </summary>
      private byte flags = 0;
      /// <summary>
      /// When true, 32-bit values on non-Enron devices use the same all-big-endian word order as
      /// Enron.
      /// </summary>
      public bool RegisterFlip { get { return (flags & 1) != 0; } set { if (value) flags |= 1; else flags &= unchecked((byte)~1); } }
      public bool StopBits2 { get { return (flags & 2) != 0; } set { if (value) flags |= 2; else flags &= unchecked((byte)~2); } }

      public Device() { Description = DefaultName; }
      public Device(System.IO.Stream stream) { Read(stream); }
      public Device(Device obj) { Translate(obj); }

      /// <summary>
      /// Reads fields in the order Write emits them, up to the poll list. Existing Poll objects are
      /// refilled and more are appended as needed. Flags and parity are read only while bytes
      /// remain; if the stream ends first they keep their current values.
      /// </summary>
      public void Read(System.IO.Stream stream)
      {
        varient = (edbProtocolType)Serialization.ReadEnum(stream, typeof(edbProtocolType));
        Serialization.ReadANSI(stream, desc);
        targetAddress = Serialization.ReadByte(stream);
        framing = (FramingOption)Serialization.ReadEnum(stream, typeof(FramingOption));
        link = (LinkOption)Serialization.ReadEnum(stream, typeof(LinkOption));
        baudRate = Serialization.ReadUInt32(stream);
        Serialization.ReadANSI(stream, url);

        int cnt = Serialization.ReadInt32(stream);
        for (int i = 0; i < cnt; i++) if (items.Count > i) items[i].Read(stream); else items.Add(new Poll(this, stream));

        // FileOpen shares one file stream across all devices, so only the last device in a file
        // can lack these trailing bytes.
        if (stream.Position < stream.Length)
        {
          flags = Serialization.ReadByte(stream);
          if (stream.Position < stream.Length)
          {
            parity = (ParityOption)Serialization.ReadByte(stream);
          }
        }
      }

      /// <summary>
      /// Always writes the flags and parity after the polls.
      /// </summary>
      public void Write(System.IO.Stream stream)
      {
        Serialization.Write(varient, stream);
        Serialization.WriteANSI(desc, stream);
        Serialization.Write(targetAddress, stream);
        Serialization.Write(framing, stream);
        Serialization.Write(link, stream);
        Serialization.Write(baudRate, stream);
        Serialization.WriteANSI(url, stream);
        Serialization.Write(items.Count, stream);
        for (int i = 0; i < items.Count; i++) items[i].Write(stream);
        Serialization.Write(flags, stream);
        Serialization.Write(parity, stream);
      }

      /// <summary>
      /// Copies every setting, refills the existing polls and appends copies or drops extras to
      /// match obj. It does nothing when obj is null or this same device.
      /// </summary>
      public void Translate(Device obj)
      {
        //  only different objects
        if (obj != null && this != obj)
        {
          varient = obj.varient;
          Description = obj.Description;
          targetAddress = obj.targetAddress;
          framing = obj.framing;
          link = obj.link;
          baudRate = obj.baudRate;
          URL = obj.URL;
          flags = obj.flags;
          parity = obj.parity;

          int count = Math.Min(obj.items.Count, items.Count);
          for (int i = 0; i < count; i++) items[i].Translate(obj.items[i]);
          while (items.Count < obj.items.Count) items.Add(new Poll(this, obj.items[items.Count]));
          while (items.Count > obj.items.Count) items.RemoveAt(items.Count - 1);
        }
      }

      public override string ToString() { return Description; }
    }
    public enum FramingOption { RTU, ASCII, None }
    public enum LinkOption { Serial, Ethernet }
    /// <summary>
    /// Device.Read takes parity from a single byte.
    /// </summary>
    public enum ParityOption { None, Even, Odd }

    /// <summary>
    /// Fixed 1024-byte buffer with a cursor, used to build outgoing bytes and to decode responses.
    /// Write methods pack values at the cursor, each 16-bit word big-endian. Read methods decode at
    /// a bit offset and ignore the cursor.
    /// </summary>
    public class Stream
    {
      private byte[] buffer = new byte[1024];
      public byte[] Buffer { get { return buffer; } }

      public byte this[int index]
      {
        get { return buffer[index]; }
        set { buffer[index] = value; }
      }

      private int position;
      public int Position { get { return position; } }
      /// <summary>
      /// Clamps the result to 0..1024. End counts back from the end, so Seek(4, End) gives 1020,
      /// and an unknown origin only clamps.
      /// </summary>
      public void Seek(int position, System.IO.SeekOrigin origin)
      {
        switch (origin)
        {
          case System.IO.SeekOrigin.Begin: this.position = position; break;
          case System.IO.SeekOrigin.Current: this.position += position; break;
          case System.IO.SeekOrigin.End: this.position = buffer.Length - position; break;
          default:
            break;
        }
        if (this.position < 0) this.position = 0;
        if (this.position > buffer.Length) this.position = buffer.Length;
      }

      /// <summary>
      /// Copies count bytes from the memory stream into the buffer from start and leaves the cursor
      /// just after them. Past the end of the memory stream, ReadByte's -1 is stored as 0xFF.
      /// </summary>
      public void Read(System.IO.MemoryStream stream, int start, int count)
      {
        for (int i = 0; i < count; i++) buffer[start++] = (byte)stream.ReadByte();
        position = start;
      }
      /// <summary>
      /// Copies count bytes out from start, moves the cursor past them and returns count.
      /// </summary>
      public int Write(System.IO.MemoryStream stream, int start, int count)
      {
        for (int i = 0; i < count; i++) stream.WriteByte(buffer[start++]);
        position = start;
        return count;
      }

      /// <summary>
      /// The cursor advances with each byte; writing past index 1023 throws
      /// IndexOutOfRangeException.
      /// </summary>
      public void WriteBytes(byte[] src, int offset, int count)
      {
        for (int i = 0; i < count; i++) buffer[position++] = src[offset++];
      }
      public void WriteByte(byte value)
      {
        buffer[position++] = value;
      }
      /// <summary>
      /// Writes 1 for true and 0 for false. Each Write overload returns the cursor after the value.
      /// </summary>
      public int Write(bool value)
      {
        buffer[position++] = (byte)(value == false ? 0 : 1);
        return position;
      }
      public int Write(byte value)
      {
        buffer[position++] = value;
        return position;
      }
      /// <summary>
      /// For example, 0x1234 is written as 0x12 then 0x34.
      /// </summary>
      public int Write(ushort value)
      {
        buffer[position++] = (byte)((value >> 8) & 0xFF);    //  msb 
        buffer[position++] = (byte)(value & 0xFF);            //  lsb
        return position;
      }
      public int Write(short value)
      {
        buffer[position++] = (byte)((value >> 8) & 0xFF);    //  msb 
        buffer[position++] = (byte)(value & 0xFF);            //  lsb
        return position;
      }

      public int Write(edbProtocolType pTyp, bool flipRegs ,uint value)
      {
        // The non-short-circuit | gives the same result as || here. Enron or flipped registers
        // write the bytes high first, so 0x11223344 becomes 11 22 33 44. Otherwise the low word
        // goes first, each word big-endian: 33 44 11 22.
        if (pTyp == edbProtocolType.Enron | flipRegs)
        {
          buffer[position++] = (byte)((value >> 24) & 0xFF);    //  First Msb
          buffer[position++] = (byte)((value >> 16) & 0xFF);    //  Second Msb
          buffer[position++] = (byte)((value >> 8) & 0xFF);     //  Third Msb
          buffer[position++] = (byte)(value & 0xFF);             //  Lsb
        }
        else
        {
          buffer[position++] = (byte)((value >> 8) & 0xFF);     //  low w msb
          buffer[position++] = (byte)(value & 0xFF);            //  low w lsb
          buffer[position++] = (byte)((value >> 24) & 0xFF);    //  hi w msb
          buffer[position++] = (byte)((value >> 16) & 0xFF);    //  hi w lsb
        }
        return position;
      }
      /// <summary>
      /// Reinterprets the bits of value as uint rather than converting it, so -1 is written as FF
      /// FF FF FF.
      /// </summary>
      public unsafe int Write(edbProtocolType pTyp, bool flipRegs, int value)
      {
        uint ret = *(uint*)&value;
        return Write(pTyp, flipRegs, ret);
      }
      /// <summary>
      /// Same bit reinterpretation: 1.0f is 0x3F800000, written 3F 80 00 00 in Enron order.
      /// </summary>
      public unsafe int Write(edbProtocolType pTyp, bool flipRegs, float value)
      {
        uint ret = *(uint*)&value;
        return Write(pTyp, flipRegs, ret);
      }
      /// <summary>
      /// Exchanges the two 16-bit words at pos, so bytes a b c d become c d a b, turning one 32-bit
      /// word order into the other.
      /// </summary>
      public void SwapRegs(int pos)
      {
        byte b1 = buffer[pos];
        byte b2 = buffer[pos + 1];
        buffer[pos] = buffer[pos + 2];
        buffer[pos + 1] = buffer[pos + 3];
        buffer[pos + 2] = b1;
        buffer[pos + 3] = b2;
      }

      /// <summary>
      /// bitOffset 27 reads byte 3 with in-byte offset 3; GetBitState decides how bits are
      /// numbered.
      /// </summary>
      public bool ReadCoil(int bitOffset)
      {
        int index = bitOffset / 8;
        int offset = bitOffset % 8;
        return Miscellaneous.GetBitState(buffer[index], offset);
      }
      /// <summary>
      /// Reads the big-endian word at byte bitOffset / 8. The remainder below 8 is dropped, so
      /// offsets 24 and 31 both read bytes 3 and 4.
      /// </summary>
      public unsafe ushort ReadUInt16(int bitOffset)
      {
        int index = bitOffset / 8;
        ushort ret = (ushort)buffer[index + 1];
        ret |= (ushort)(buffer[index] << 8);
        return *&ret;
      }
      /// <summary>
      /// Same bytes, reinterpreted as signed: FF FE gives -2.
      /// </summary>
      public unsafe short ReadInt16(int bitOffset)
      {
        int index = bitOffset / 8;
        ushort ret = (ushort)buffer[index + 1];
        ret |= (ushort)(buffer[index] << 8);
        return *(short*)&ret;
      }
      /// <summary>
      /// Enron or flipped registers use the all-big-endian order and other cases the low-word-first
      /// order, matching Write(uint).
      /// </summary>
      public unsafe uint ReadUInt32(edbProtocolType pTyp, int bitOffset, bool flipRegs)
      {
        uint ret;
        if (pTyp == edbProtocolType.Enron) ret = _readEnron(bitOffset);
        else if (flipRegs) ret = _readEnron(bitOffset);
        else ret = _readModicon(bitOffset);
        return *&ret;
      }
      /// <summary>
      /// Same word-order choice, with the bits reinterpreted as int.
      /// </summary>
      public unsafe int ReadInt32(edbProtocolType pTyp, int bitOffset, bool flipRegs)
      {
        uint ret;
        if (pTyp == edbProtocolType.Enron) ret = _readEnron(bitOffset);
        else if (flipRegs) ret = _readEnron(bitOffset);
        else ret = _readModicon(bitOffset);
        return *(int*)&ret;
      }
      /// <summary>
      /// Same word-order choice, with the bits reinterpreted as float.
      /// </summary>
      public unsafe float ReadSingle(edbProtocolType pTyp, int bitOffset, bool flipRegs)
      {
        uint ret;
        if (pTyp == edbProtocolType.Enron) ret = _readEnron(bitOffset);
        else if (flipRegs) ret = _readEnron(bitOffset);
        else ret = _readModicon(bitOffset);
        return *(float*)&ret;
      }
      /// <summary>
      /// Bytes 11 22 33 44 at the offset give 0x11223344.
      /// </summary>
      private uint _readEnron(int bitOffset)
      {
        int index = bitOffset / 8;
        uint ret = (uint)buffer[index + 3];
        ret |= (uint)(buffer[index + 2] << 8);
        ret |= (uint)(buffer[index + 1] << 16);
        ret |= (uint)(buffer[index] << 24);
        return ret;
      }
      /// <summary>
      /// Inverse of the low-word-first branch of Write(uint): bytes 33 44 11 22 give 0x11223344.
      /// </summary>
      private uint _readModicon(int bitOffset)
      {
        int index = bitOffset / 8;
        uint ret = (uint)buffer[index + 1];  //  low w lsb
        ret |= (uint)(buffer[index] << 8);   //  low w msb
        ret |= (uint)(buffer[index + 3] << 16); //  hi w lsb
        ret |= (uint)(buffer[index + 2] << 24); //  hi w msb
        return ret;
      }
    }
  }
}
