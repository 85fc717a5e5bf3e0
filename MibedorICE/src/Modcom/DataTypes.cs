/*
 * Holds the editable configuration for devices reached over serial or Ethernet links, and decodes
 * the values their registers return. A Device owns its Polls and each Poll owns its Registers, and
 * both read and write their fields in a fixed binary order that FileOpen and FileSave use for
 * whole files. Poll.Renumber is the single place that gives every register its alias and bit
 * offset, so any change to a poll's first register, register count or register type must run it.
 * The nested Stream class is a fixed byte buffer that Register.Parse decodes, using each
 * register's bit offset and its device's protocol and word-order flag.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;

using Mibedor.ICE.Formats;
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Modcom {
	sealed internal class DataTypes {

		/// <summary>
		/// Returns an empty list when the path is null, empty or missing; otherwise the file is an
		/// Int32 device count followed by that many serialized devices.
		/// </summary>
		static public List<DataTypes.Device> FileOpen(string filePath) {
			List<DataTypes.Device> lst = new List<Device>();
			if(!String.IsNullOrEmpty(filePath) && File.Exists(filePath)) {
				using(FileStream stream = new FileStream(filePath, FileMode.Open)) {
					int count = Serialization.ReadInt32(stream);
					for(int i=0; i<count; i++) lst.Add(new Device(stream));
					stream.Close();
				}
			}
			return lst;
		}

		/// <summary>
		/// Writes the same layout that FileOpen reads; a null path or list writes nothing.
		/// </summary>
		static public void FileSave(string filePath, List<DataTypes.Device> list) {
			if(!String.IsNullOrEmpty(filePath) && list != null) {
				using(FileStream s = new FileStream(filePath, FileMode.OpenOrCreate)) {
					// OpenOrCreate keeps an existing file's bytes, so truncating first stops a
					// shorter save from leaving old bytes after the new data, where Device.Read's
					// end-of-stream checks would pick them up.
					s.SetLength(0);
					Serialization.Write(list.Count, s);
					for(int i=0; i<list.Count; i++) list[i].Write(s);
					s.Close();
				}
			}
		}

		public enum FramingOption {
			RTU = 0,
			ASCII = 1,
			None = 2,
		}


		public enum LinkOption {
			Serial = 0,
			Ethernet = 1,
		}


		public enum ParityOption {
			None = 0,
			Even = 1,
			Odd = 2,
		}

		static public string LastFileName = null;

		/// <summary>
		/// One named value inside a poll; the owning poll assigns its alias and bit offset, and
		/// Parse fills its value from a DataTypes.Stream buffer.
		/// </summary>
		public class Register {
			private Poll myPoll;
			private UInt16 myAlias;
			private Object myValue;
			private char[] name = new char[32];
			/// <summary>
			/// Set only through SetAlias from Poll.Renumber and never saved, so it is only valid
			/// after the owning poll has renumbered.
			/// </summary>
			private Int32 bitOffset = 0;
			private Int32 index;
			private edbDataTypeCode dType;

			public string Name {
				get { return Misc.ArrayToString(name); }
				set { if(value != null) Misc.StringToArray(name, value); }
			}

			[Browsable(false)] public Int32 BitOffset {
				get { return bitOffset; }
				set { bitOffset = value; }
			}

			/// <summary>
			/// A changed type changes how many bits this register takes, so the owning poll
			/// renumbers and every later register can move to a new alias and offset.
			/// </summary>
			public edbDataTypeCode RegisterDataType {
				get { return dType; }
				set {
					if(dType != value) {
						dType = value;
						if(myPoll != null) myPoll.Renumber();
					}
				}
			}
			public UInt16 Alias {
				get { return myAlias; }
			}
			[Browsable(false)] public edbProtocolType Protocol {
				// Falls back to Modicon16 only for a register with no poll; otherwise it follows
				// the device that owns the poll.
				get { return (myPoll == null) ? edbProtocolType.Modicon16 : myPoll.Owner.Protocol; }
			}

			public Register(Poll pIObj, Int32 idx) {
				index = idx;
				myPoll = pIObj;
			}

			/// <summary>
			/// Copies name, alias, cached value and type from another register, but not its bit
			/// offset, which the owning poll sets when it renumbers.
			/// </summary>
			public Register(Poll pIObj, Int32 idx, Register reg) {
				myPoll = pIObj;
				Translate(reg);
			}

			public Register(Poll pIObj, Int32 idx, System.IO.Stream stream) {
				myPoll = pIObj;
				index = idx;
				Read(stream);
			}

			/// <summary>
			/// Renumber's way to place a register; it also rebinds the register to the poll that is
			/// renumbering it.
			/// </summary>
			internal void SetAlias(Poll poll, int alias, int pBitOffset) {
				myPoll = poll;
				myAlias = (UInt16)alias;
				bitOffset = pBitOffset;
			}

			/// <summary>
			/// Sets the type without the property's renumber call, so Renumber can change types
			/// inside its own loop without re-entering itself.
			/// </summary>
			internal void SetRegisterDataType(edbDataTypeCode typ) {
				dType = typ;
			}

			public void Translate(Register reg) {
				// The name array is copied from the source register, so renaming one does not
				// rename the other.
				name = (char[])reg.name.Clone();
				myAlias = reg.myAlias;
				myValue = reg.myValue;
				dType = reg.dType;
			}

			/// <summary>
			/// Field order is name, type, alias and must match Write; the alias read here is
			/// overwritten when the owning poll renumbers.
			/// </summary>
			public void Read(System.IO.Stream stream) {
				Serialization.ReadANSI(stream, name);
				dType = (edbDataTypeCode)Serialization.ReadEnum(stream, typeof(edbDataTypeCode));
				myAlias = Serialization.ReadUInt16(stream);
			}

			public void Write(System.IO.Stream stream) {
				Serialization.WriteANSI(name, stream);
				Serialization.Write(dType, stream);
				Serialization.Write(myAlias, stream);
			}

			static private String[] _getDataTypeOptions(Register item) {
				return _getDataTypeOptions(item.Protocol, item.myAlias);
			}

			/// <summary>
			/// Turns the data types allowed at this protocol and alias into their display strings,
			/// in the order ProtocolCategories gives them.
			/// </summary>
			static private String[] _getDataTypeOptions(edbProtocolType pType, ushort alias) {
				edbDataTypeCode[] dTyps = ProtocolCategories.GetDataTypeOptions(pType, alias);
				String[] opts = new String[dTyps.Length];
				for(int i=0; i<dTyps.Length; i++) opts[i] = Language.EnumGetValue(typeof(edbDataTypeCode), dTyps[i]);
				return opts;
			}

			/// <summary>
			/// The proxy classes wrap a register for the property editor, showing only Alias and
			/// Name and, where the type may change, a Type list; this one offers no Type property.
			/// </summary>
			private class ProxyFixedType {
				private Register reg;
				public ProxyFixedType(Register pReg) { reg = pReg; }
				public string Alias { get { return reg.Alias.ToString(); } }
				public string Name {
					get { return reg.Name; }
					set { reg.Name = value; }
				}
				/// <summary>
				/// A proxy equals the register it wraps, not another proxy, so an editor can match
				/// a selected proxy back to its register.
				/// </summary>
				public override bool Equals(object obj) { return obj == reg; }
				public override int GetHashCode() { return reg.Alias; }
				public override string ToString() { return reg.ToString(); }
			}

			private class ProxyShort {
				/// <summary>
				/// Built once when the class is first used, from the types allowed at Enron alias
				/// 3001, and shared by every ProxyShort.
				/// </summary>
				static private string[] proxyOptionsShorts = _getDataTypeOptions(edbProtocolType.Enron, (ushort)3001);

				private Register reg;
				public ProxyShort(Register pReg) { reg = pReg; }
				public string Alias { get { return reg.Alias.ToString(); } }
				public string Name {
					get { return reg.Name; }
					set { reg.Name = value; }
				}
				/// <summary>
				/// Setting a type name goes through RegisterDataType, so choosing a new type in the
				/// editor renumbers the whole poll.
				/// </summary>
				[TypeConverter(typeof(ModbusShortConverter))] public string Type {
					get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType); }
					set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); }
				}
				public override bool Equals(object obj) { return obj == reg; }
				public override int GetHashCode() { return reg.Alias; }
				public override string ToString() { return reg.ToString(); }

				/// <summary>
				/// Supplies the fixed list of type names to choose from in the editor.
				/// </summary>
				private class ModbusShortConverter: TypeConverter {
					public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
					public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
						return new TypeConverter.StandardValuesCollection(proxyOptionsShorts);
					}
				}
			}

			private class ProxyLong {
				/// <summary>
				/// Built once from the types allowed at Enron alias 5001, the list this proxy
				/// offers for 32-bit registers.
				/// </summary>
				static private string[] proxyOptionsLongs = _getDataTypeOptions(edbProtocolType.Enron, (ushort)5001);

				private Register reg;
				public ProxyLong(Register pReg) { reg = pReg; }
				public string Alias { get { return reg.Alias.ToString(); } }
				public string Name {
					get { return reg.Name; }
					set { reg.Name = value; }
				}
				[TypeConverter(typeof(ModbusLongConverter))] public string Type {
					get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType); }
					set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); }
				}
				public override bool Equals(object obj) { return obj == reg; }
				public override int GetHashCode() { return reg.Alias; }
				public override string ToString() { return reg.ToString(); }

				private class ModbusLongConverter: TypeConverter {
					public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
					public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
						return new TypeConverter.StandardValuesCollection(proxyOptionsLongs);
					}
				}
			}

			private class ProxyFlex {
				/// <summary>
				/// Built once from the types allowed at Modicon32 alias 40001, used for every
				/// register of a Modicon32 device.
				/// </summary>
				static private string[] proxyOptionsFlex = _getDataTypeOptions(edbProtocolType.Modicon32, (ushort)40001);

				private Register reg;
				public ProxyFlex(Register pReg) { reg = pReg; }
				public string Alias { get { return reg.Alias.ToString(); } }
				public string Name {
					get { return reg.Name; }
					set { reg.Name = value; }
				}
				[TypeConverter(typeof(ModbusFlexConverter))] public string Type {
					get { return Language.EnumGetValue(typeof(edbDataTypeCode), reg.dType); }
					set { reg.RegisterDataType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode), value, null); }
				}
				public override bool Equals(object obj) { return obj == reg; }
				public override int GetHashCode() { return reg.Alias; }
				public override string ToString() { return reg.ToString(); }

				private class ModbusFlexConverter: TypeConverter {
					public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
					public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
						return new TypeConverter.StandardValuesCollection(proxyOptionsFlex);
					}
				}
			}

			/// <summary>
			/// Picks the reader from the register's type; Stream here is the nested
			/// DataTypes.Stream, which hides System.IO.Stream inside DataTypes.
			/// </summary>
			static private object parse(Register reg, Stream stream) {
				switch(reg.dType) {
				case edbDataTypeCode.Bit0:
				case edbDataTypeCode.Bit1:
				case edbDataTypeCode.Bit2:
				case edbDataTypeCode.Bit3:
				case edbDataTypeCode.Bit4:
				case edbDataTypeCode.Bit5:
				case edbDataTypeCode.Bit6:
				case edbDataTypeCode.Bit7:
					// All eight bit types read the single bit at bitOffset; which bit it is comes
					// from the offset, not from the type code.
					return stream.ReadCoil(reg.bitOffset);
				case edbDataTypeCode.UInt16:
					return stream.ReadUInt16(reg.bitOffset);
				case edbDataTypeCode.Int16:
					return stream.ReadInt16(reg.bitOffset);
				case edbDataTypeCode.UInt32:
					// The 32-bit cases need the register to belong to a poll and device, because
					// byte order comes from the device's protocol and RegisterFlip setting.
					return stream.ReadUInt32(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
				case edbDataTypeCode.Int32:
					return stream.ReadInt32(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
				case edbDataTypeCode.Float:
					return stream.ReadSingle(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
				case edbDataTypeCode.FixedFloat:
					return stream.ReadSingle(reg.myPoll.Owner.Protocol, reg.bitOffset, reg.myPoll.Owner.RegisterFlip);
				}
				// Any other type decodes as Int32 zero, not null.
				return (Int32)0;
			}

			/// <summary>
			/// Bit registers always get the type-less proxy; other registers need an owning poll,
			/// and an Enron register of any other type gets null.
			/// </summary>
			public object Proxy {
				get {
					if(dType >= edbDataTypeCode.Bit0 && dType <= edbDataTypeCode.Bit7) return new ProxyFixedType(this);
					switch(myPoll.Owner.Protocol) {
					case edbProtocolType.Enron:
						if(dType == edbDataTypeCode.Int16 || dType == edbDataTypeCode.UInt16) return new ProxyShort(this);
						if(dType == edbDataTypeCode.Int32 || dType == edbDataTypeCode.UInt32) return new ProxyLong(this);
						if(dType == edbDataTypeCode.Float || dType == edbDataTypeCode.FixedFloat) return new ProxyFixedType(this);
						break;
					case edbProtocolType.Modicon16:
						return new ProxyShort(this);
					case edbProtocolType.Modicon32:
						return new ProxyFlex(this);
					}
					return null;
				}
			}

			/// <summary>
			/// Caches the decoded value so Value and Text show it until the next parse.
			/// </summary>
			public Object Parse(Stream stream) {
				myValue = parse(this, stream);
				return myValue;
			}

			public Object Value {
				// Before the first parse this returns the int 0.
				get { return (myValue == null) ? 0 : myValue; }
			}

			/// <summary>
			/// Before a parse this shows a zero that fits the type, e.g. FALSE for a bit and 0.0
			/// for a float.
			/// </summary>
			public String Text {
				get {
					if(myValue == null) {
						if(dType >= edbDataTypeCode.Bit0 && dType <= edbDataTypeCode.Bit7)
							return "FALSE";
						if(dType == edbDataTypeCode.Float || dType == edbDataTypeCode.FixedFloat) return "0.0";
						return "0";
					}
					return myValue.ToString();
				}
			}

			/// <summary>
			/// E.g. alias 40001 named Flow shows as "40001 (Flow)"; with no name only "40001"
			/// shows.
			/// </summary>
			public override string ToString() {
				string nm = Name;
				if(String.IsNullOrEmpty(nm)) return myAlias.ToString();
				return String.Format("{0} ({1})", myAlias, nm);
			}
		}

		/// <summary>
		/// An ordered block of registers that starts at FirstRegister; its device must be set
		/// before any register is added, since Renumber reads the device's protocol.
		/// </summary>
		public class Poll {
			private Device myDevice;
			private char[] name = new char[64];
			private Int32 delaySeconds = 0;
			/// <summary>
			/// Starts at 1; changing it through FirstRegister renumbers every register.
			/// </summary>
			private UInt16 first = 1;
			private bool enabled;
			private List<DataTypes.Register> items = new List<Register>();

			public Device Owner { get { return myDevice; } }

			public Int32 Delay { get { return delaySeconds; } set { delaySeconds = value; } }

			public bool Enabled { get { return enabled; } set { enabled = value; } }

			public String Name {
				get { return Misc.ArrayToString(name); }
				set { Misc.StringToArray(name, value); }
			}

			public Int32 FirstRegister {
				get { return first; }
				set {
					// Negative or unchanged values are ignored and do not renumber.
					if(value >= 0 && value != first) {
						first = (UInt16)value;
						Renumber();
					}
				}
			}

			public Int32 CountRegisters {
				get { return items.Count; }
				set {
					// Zero or negative counts are ignored, so a poll never drops to no registers
					// this way; trimming removes registers from the end.
					if(value > 0 && value != items.Count) {
						while(value < items.Count) items.RemoveAt(items.Count - 1);
						while(value > items.Count) items.Add(new Register(this, items.Count));
						Renumber();
					}
				}
			}

			/// <summary>
			/// The new register starts without an index and receives its alias and offset from the
			/// Renumber that follows.
			/// </summary>
			public DataTypes.Register Add() {
				items.Add(new Register(this, -1));
				Renumber();
				return items[items.Count-1];
			}

			public DataTypes.Register RemoveAt(Int32 index) {
				// Refuses to remove the only register and returns null for that case and for an
				// out-of-range index.
				if(index >= 0 && index < items.Count && items.Count > 1) {
					DataTypes.Register retVal = items[index];
					items.RemoveAt(index);
					Renumber();
					return retVal;
				}
				return null;
			}

			public DataTypes.Register this[Int32 index] {
				get { return items[index]; }
				// Copies the given register's contents into the existing object rather than
				// storing it, so outside references stay tied to this poll.
				set { items[index].Translate(value); Renumber(); }
			}

			public Int32 Count {
				get { return items.Count; }
			}

			/// <summary>
			/// Walks the registers in order, giving each the next alias and a bit offset that grows
			/// by the width of the previous register's type.
			/// </summary>
			public void Renumber() {
				// Offsets start at bit 24; e.g. a UInt16 then a Float get offsets 24 and 40, so
				// they read from bytes 3 and 5 of the buffer.
				int bitStart = 24;
				int alias = first;
				// The allowed types come from the first register's alias only, and the list must
				// hold at least one entry once the poll has registers, since opts[0] is read.
				edbDataTypeCode[] opts = ProtocolCategories.GetDataTypeOptions(myDevice.Protocol, first);

				for(int i=0; i<items.Count; i++) {
					Register curReg = items[i];
					bool match = false;
					for(int o=0; o<opts.Length; o++) {
						if(curReg.RegisterDataType == opts[o]) {
							match = true;
							break;
						}
					}
					// A type that is not allowed at this position falls back to the first allowed
					// type.
					if(!match) curReg.SetRegisterDataType(opts[0]);
					// When the allowed list begins with a bit type, each register's type is
					// replaced with the value Serialization.GetCast returns for its position i.
					if(opts[0] <= edbDataTypeCode.Bit7)
						curReg.SetRegisterDataType(Serialization.GetCast(typeof(bool), i));
					curReg.SetAlias(this, alias, bitStart);
					// Bits take 1 bit, 16-bit integers 16, and 32-bit integers and floats 32; any
					// other type leaves the offset unchanged.
					switch(curReg.RegisterDataType) {
					case edbDataTypeCode.Bit0:
					case edbDataTypeCode.Bit1:
					case edbDataTypeCode.Bit2:
					case edbDataTypeCode.Bit3:
					case edbDataTypeCode.Bit4:
					case edbDataTypeCode.Bit5:
					case edbDataTypeCode.Bit6:
					case edbDataTypeCode.Bit7:
						bitStart ++;
						break;
					case edbDataTypeCode.UInt16:
					case edbDataTypeCode.Int16:
						bitStart += 16;
						break;
					case edbDataTypeCode.UInt32:
					case edbDataTypeCode.Int32:
						bitStart += 32;
						break;
					case edbDataTypeCode.Float:
					case edbDataTypeCode.FixedFloat:
						bitStart += 32;
						break;
					}
					// The next alias comes from ProtocolCategories using the protocol and this
					// register's type, so the alias step can differ from the bit step.
					alias = ProtocolCategories.GetNextAlias(myDevice.Protocol, alias, curReg.RegisterDataType);
				}
			}

			/// <summary>
			/// Returns the live list, not a copy; changes made through it skip Renumber.
			/// </summary>
			public List<DataTypes.Register> Array {
				get { return items; }
			}

			/// <summary>
			/// A new poll starts named "Undefined" with one register.
			/// </summary>
			public Poll(Device pDev) {
				myDevice = pDev;
				Name = "Undefined";
				Add();
			}

			/// <summary>
			/// A poll read with no registers is given one, matching the one-register minimum kept
			/// elsewhere.
			/// </summary>
			public Poll(Device pDev, System.IO.Stream stream) {
				myDevice = pDev;
				Read(stream);
				if(items.Count < 1) Add();
			}

			public Poll(Device pDev, Poll obj) {
				myDevice = pDev;
				Translate(obj);
			}

			/// <summary>
			/// Field order is name, delay, enabled flag, first register, count, then registers, and
			/// must match Write.
			/// </summary>
			public void Read(System.IO.Stream stream) {
				Serialization.ReadANSI(stream, name);
				delaySeconds = Serialization.ReadInt32(stream);
				enabled = Serialization.ReadBoolean(stream);
				first = Serialization.ReadUInt16(stream);
				int count = Serialization.ReadInt32(stream);
				for(int i=0; i<count; i++) {
					// Existing register objects are reused and refilled; extra ones are appended,
					// and any left over beyond the count are removed below.
					if(items.Count > i) items[i].Read(stream);
					else items.Add(new Register(this, i, stream));
				}
				while(items.Count > count) items.RemoveAt(items.Count - 1);
				// Renumber replaces the aliases just read and computes the bit offsets, which are
				// not stored in the file.
				Renumber();
			}

			public void Write(System.IO.Stream stream) {
				Serialization.WriteANSI(name, stream);
				Serialization.Write(delaySeconds, stream);
				Serialization.Write(enabled, stream);
				Serialization.Write(first, stream);
				Serialization.Write(items.Count, stream);
				for(int i=0; i<items.Count; i++) items[i].Write(stream);
			}

			public void Translate(Poll obj) {
				// The name is copied only when the source is a different poll.
				if(obj != null && this != obj) Name = obj.Name;
				delaySeconds = obj.delaySeconds;
				enabled = obj.enabled;
				// Sets the field directly rather than through FirstRegister, so the poll renumbers
				// once at the end instead of on each step.
				first = (UInt16)obj.FirstRegister;
				int max = Math.Min(obj.CountRegisters, items.Count);
				// Shared positions copy in place, missing registers are built as copies, and
				// surplus ones are dropped from the end.
				for(int i=0; i<max; i++) items[i].Translate(obj.Array[i]);
				while(items.Count < obj.CountRegisters) items.Add(new Register(this, -1, obj.Array[items.Count]));
				while(items.Count > obj.CountRegisters) items.RemoveAt(items.Count - 1);
				Renumber();
			}

			public override string ToString() {
				return Name;
			}
		}

		/// <summary>
		/// A target's link, framing and addressing settings together with its list of polls.
		/// </summary>
		public class Device {
			public const string DefaultName = "Unknown Device";

			/// <summary>
			/// New devices default to Modicon32, address 1, RTU framing, a serial link, no parity
			/// and 9600 baud.
			/// </summary>
			private edbProtocolType varient = edbProtocolType.Modicon32;
			private char[] desc = new char[128];
			private byte targetAddress = 1;
			private FramingOption framing = FramingOption.RTU;
			private LinkOption link = LinkOption.Serial;
			private ParityOption parity = ParityOption.None;
			private UInt32 baudRate = 9600;
			private char[] url = new char[64];
			private List<DataTypes.Poll> items = new List<Poll>();
			/// <summary>
			/// Bit 0 holds RegisterFlip and bit 1 holds StopBits2.
			/// </summary>
			private Byte flags = 0;

			public edbProtocolType Protocol { get { return varient; } set { varient = value; } }
			public String Description { get { return Misc.ArrayToString(desc); } set { Misc.StringToArray(desc, value); } }
			public byte Address { get { return targetAddress; } set { targetAddress = value; } }
			public FramingOption Framing { get { return framing; } set { framing = value; } }
			public LinkOption Link { get { return link; } set { link = value; } }
			public ParityOption Parity { get { return parity; } set { parity = value; } }
			public UInt32 Baud { get { return baudRate; } set { baudRate = value; } }
			public String URL { get { return Misc.ArrayToString(url); } set { Misc.StringToArray(url, value); } }

			public DataTypes.Poll Add() {
				items.Add(new Poll(this));
				return items[items.Count-1];
			}

			public DataTypes.Poll RemoveAt(Int32 index) {
				if(index >= 0 && index < items.Count) {
					DataTypes.Poll retVal = items[index];
					items.RemoveAt(index);
					return retVal;
				}
				return null;
			}

			public DataTypes.Poll this[Int32 index] {
				get { return items[index]; }
				set { items[index].Translate(value); }
			}

			public Int32 Count {
				get { return items.Count; }
			}

			public List<DataTypes.Poll> Array {
				get { return items; }
			}

			/// <summary>
			/// Short label from the description: text up to the first character that is neither a
			/// letter, a digit nor whitespace, or the first 30 characters if there is no such
			/// character.
			/// </summary>
			public string Brief {
				get {
					string txt = Description;
					if(!String.IsNullOrEmpty(txt)) {
						int stop = -1;
						for(int i=0; i<txt.Length; i++) {
							// E.g. "Pump 3 - North" stops at the dash at index 7 and yields "Pump
							// 3 ", and a description that starts with a symbol yields an empty
							// string.
							if(!Char.IsLetterOrDigit(txt[i]) && !char.IsWhiteSpace(txt[i])) {
								stop = i;
								break;
							}
						}
						if(stop < 0) {
							return txt.Length < 30 ? txt : txt.Substring(0,30);
						}
						return txt.Substring(0, stop);
					}
					// Used only when the description is empty.
					return DefaultName;
				}
			}

			/// <summary>
			/// When set, 32-bit values use the same high-word-first order as Enron even on Modicon
			/// devices.
			/// </summary>
			public bool RegisterFlip {
				get { return (flags & 1) != 0; }
				set { if(value) flags |= 1; else flags &= unchecked((Byte)~1); }
			}

			public bool StopBits2 {
				get { return (flags & 2) != 0; }
				set { if(value) flags |= 2; else flags &= unchecked((Byte)~2); }
			}

			public Device() {
				Description = DefaultName;
			}

			/// <summary>
			/// Fields not found in the stream keep their defaults.
			/// </summary>
			public Device(System.IO.Stream stream) {
				Read(stream);
			}

			public Device(Device obj) {
				Translate(obj);
			}

			/// <summary>
			/// Field order is protocol, description, address, framing, link, baud, URL, poll count
			/// and polls, and must match Write.
			/// </summary>
			public void Read(System.IO.Stream stream) {
				varient = (edbProtocolType)Serialization.ReadEnum(stream, typeof(edbProtocolType));
				Serialization.ReadANSI(stream, desc);
				targetAddress = Serialization.ReadByte(stream);
				framing = (FramingOption)Serialization.ReadEnum(stream, typeof(FramingOption));
				link = (LinkOption)Serialization.ReadEnum(stream, typeof(LinkOption));
				baudRate = Serialization.ReadUInt32(stream);
				Serialization.ReadANSI(stream, url);
				int count = Serialization.ReadInt32(stream);
				// Existing polls are refilled in place, and new ones are built from the stream
				// when the list is shorter.
				for(int i=0; i<count; i++) {
					if(items.Count > i) items[i].Read(stream);
					else items.Add(new Poll(this, stream));
				}
				// Flags and parity are read only when bytes remain, so data that ends after the
				// polls loads with cleared flags and no parity.
				if(stream.Position < stream.Length) {
					flags = Serialization.ReadByte(stream);
					if(stream.Position < stream.Length) {
						parity = (ParityOption)Serialization.ReadByte(stream);
					}
				}
			}

			/// <summary>
			/// Writes flags and parity last, after the polls, where Read treats them as optional.
			/// </summary>
			public void Write(System.IO.Stream stream) {
				Serialization.Write(varient, stream);
				Serialization.WriteANSI(desc, stream);
				Serialization.Write(targetAddress, stream);
				Serialization.Write(framing, stream);
				Serialization.Write(link, stream);
				Serialization.Write(baudRate, stream);
				Serialization.WriteANSI(url, stream);
				Serialization.Write(items.Count, stream);
				for(int i=0; i<items.Count; i++) items[i].Write(stream);
				Serialization.Write(flags, stream);
				Serialization.Write(parity, stream);
			}

			/// <summary>
			/// Copying from null or from itself does nothing; polls are copied in place, added as
			/// copies or trimmed to match the source.
			/// </summary>
			public void Translate(Device obj) {
				if(obj != null && this != obj) {
					varient = obj.varient;
					Description = obj.Description;
					targetAddress = obj.targetAddress;
					framing = obj.framing;
					link = obj.link;
					baudRate = obj.baudRate;
					URL = obj.URL;
					flags = obj.flags;
					parity = obj.parity;
					int max = Math.Min(obj.items.Count, items.Count);
					for(int i=0; i<max; i++) items[i].Translate(obj.items[i]);
					while(items.Count < obj.items.Count) items.Add(new Poll(this, obj.items[items.Count]));
					while(items.Count > obj.items.Count) items.RemoveAt(items.Count - 1);
				}
			}

			public override string ToString() {
				return Description;
			}
		}

		/// <summary>
		/// Fixed 1024-byte buffer with a read/write position and a length that marks the highest
		/// byte written; writes do not grow the buffer.
		/// </summary>
		public class Stream {
			private byte[] buffer = new byte[1024];
			private Int32 position;
			private Int32 length;

			public Byte[] Buffer { get { return buffer; } }
			public Byte this[Int32 index] { get { return buffer[index]; } set { buffer[index] = value; } }
			public Int32 Length { get { return length; } set { SetLength(value); } }
			public Int32 Position { get { return position; } }

			/// <summary>
			/// The result is clamped to 0..length; with SeekOrigin.End the offset counts backward,
			/// e.g. length 10 and offset 3 give position 7.
			/// </summary>
			public void Seek(Int32 position, System.IO.SeekOrigin origin) {
				switch(origin) {
				case SeekOrigin.Begin:
					this.position = position; break;
				case SeekOrigin.Current:
					this.position += position; break;
				case SeekOrigin.End:
					this.position = length - position; break;
				}
				if(this.position < 0) this.position = 0;
				if(this.position > length) this.position = length;
			}

			/// <summary>
			/// Lengths outside 0..1023 are ignored; the position is pulled back if it now lies past
			/// the end.
			/// </summary>
			public void SetLength(Int32 length) {
				if(length >= 0 && length < buffer.Length) this.length = length;
				if(position > this.length) position = this.length;
			}

			/// <summary>
			/// Fills count bytes of the buffer from the memory stream starting at start, leaves the
			/// position just after them and extends the length if needed.
			/// </summary>
			public void Read(System.IO.MemoryStream stream, Int32 start, Int32 count) {
				for(int i=0; i<count; i++) buffer[start++] = (byte)stream.ReadByte();
				position = start;
				synclength();
			}

			/// <summary>
			/// Copies out of the buffer without moving this stream's position, and returns count.
			/// </summary>
			public Int32 Write(System.IO.MemoryStream stream, Int32 start, Int32 count) {
				for(int i=0; i<count; i++) stream.WriteByte(buffer[start++]);
				return count;
			}

			/// <summary>
			/// Moves the position but does not extend the length.
			/// </summary>
			public void WriteBytes(Byte[] src, Int32 offset, Int32 count) {
				for(int i=0; i<count; i++) buffer[position++] = src[offset++];
			}

			public void WriteByte(Byte value) { buffer[position++] = value; synclength(); }
			/// <summary>
			/// Each Write stores at the position, extends the length if needed and returns the new
			/// position; booleans take one byte, 0 or 1.
			/// </summary>
			public Int32 Write(Boolean value) { buffer[position++] = (Byte)(!value ? 0 : 1); synclength(); return position; }
			public Int32 Write(Byte value) { buffer[position++] = value; synclength(); return position; }
			/// <summary>
			/// 16-bit values are stored high byte first, e.g. 0x1234 becomes 12 34.
			/// </summary>
			public Int32 Write(UInt16 value) {
				buffer[position++] = (Byte)((value >> 8)&0xFF);
				buffer[position++] = (Byte)((value &0xFF));
				synclength();
				return position;
			}
			public Int32 Write(Int16 value) {
				buffer[position++] = (Byte)((value >> 8)&0xFF);
				buffer[position++] = (Byte)((value &0xFF));
				synclength();
				return position;
			}
			/// <summary>
			/// Enron, or a device with RegisterFlip set, stores the high word first, so 0x11223344
			/// becomes 11 22 33 44; otherwise the low word comes first, giving 33 44 11 22.
			/// </summary>
			public Int32 Write(edbProtocolType pTyp, bool flipRegs, UInt32 value) {
				if(pTyp == edbProtocolType.Enron || flipRegs) {
					buffer[position++] = (Byte)((value >> 24)&0xFF);
					buffer[position++] = (Byte)((value >> 16)&0xFF);
					buffer[position++] = (Byte)((value >> 8)&0xFF);
					buffer[position++] = (Byte)(value & 0xFF);
				}
				else {
					buffer[position++] = (Byte)((value >> 8)&0xFF);
					buffer[position++] = (Byte)(value & 0xFF);
					buffer[position++] = (Byte)((value >> 24)&0xFF);
					buffer[position++] = (Byte)((value >> 16)&0xFF);
				}
				synclength();
				return position;
			}
			public Int32 Write(edbProtocolType pTyp, bool flipRegs, Int32 value) {
				// Signed values keep their bit pattern and share the unsigned word-order logic.
				UInt32 buf = unchecked((UInt32)value);
				return Write(pTyp, flipRegs, buf);
			}
			public Int32 Write(edbProtocolType pTyp, bool flipRegs, Single value) {
				UInt32 buf;
				// Reinterprets the float's 32 bits as an integer, which needs unsafe code enabled.
				unsafe { buf = *(UInt32*)&value; }
				return Write(pTyp, flipRegs, buf);
			}

			/// <summary>
			/// Exchanges the two 16-bit words starting at pos, e.g. bytes A B C D become C D A B.
			/// </summary>
			public void SwapRegs(Int32 pos) {
				byte p1 = buffer[pos];
				byte p2 = buffer[pos+1];
				buffer[pos] = buffer[pos+2];
				buffer[pos+1] = buffer[pos+3];
				buffer[pos+2] = p1;
				buffer[pos+3] = p2;
			}

			/// <summary>
			/// The byte is bitOffset / 8 and the bit within it is bitOffset % 8, e.g. offset 27
			/// reads bit 3 of byte 3.
			/// </summary>
			public Boolean ReadCoil(Int32 bitOffset) {
				Int32 i = bitOffset / 8;
				Int32 s = bitOffset % 8;
				return Misc.GetBitState(buffer[i], s);
			}

			/// <summary>
			/// Any bits below a byte boundary in the offset are dropped, and the two bytes are read
			/// high byte first.
			/// </summary>
			public UInt16 ReadUInt16(Int32 bitOffset) {
				Int32 i = bitOffset / 8;
				UInt16 v = buffer[i+1];
				v |= (UInt16)(buffer[i] << 8);
				return v;
			}

			public Int16 ReadInt16(Int32 bitOffset) {
				Int32 i = bitOffset / 8;
				UInt16 v = buffer[i+1];
				v |= (UInt16)(buffer[i] << 8);
				unsafe { return *(Int16*)&v; }
			}

			/// <summary>
			/// Uses the same word-order rule as the 32-bit Write, so a value written there reads
			/// back unchanged.
			/// </summary>
			public UInt32 ReadUInt32(edbProtocolType pTyp, Int32 bitOffset, bool flipRegs) {
				uint buf;
				if(pTyp == edbProtocolType.Enron) buf = _readEnron(bitOffset);
				else if(flipRegs) buf = _readEnron(bitOffset);
				else buf = _readModicon(bitOffset);
				unsafe { return *(UInt32*)&buf; }
			}

			public Int32 ReadInt32(edbProtocolType pTyp, Int32 bitOffset, bool flipRegs) {
				uint buf;
				if(pTyp == edbProtocolType.Enron) buf = _readEnron(bitOffset);
				else if(flipRegs) buf = _readEnron(bitOffset);
				else buf = _readModicon(bitOffset);
				unsafe { return *(Int32*)&buf; }
			}

			public Single ReadSingle(edbProtocolType pTyp, Int32 bitOffset, bool flipRegs) {
				uint buf;
				if(pTyp == edbProtocolType.Enron) buf = _readEnron(bitOffset);
				else if(flipRegs) buf = _readEnron(bitOffset);
				else buf = _readModicon(bitOffset);
				unsafe { return *(Single*)&buf; }
			}

			/// <summary>
			/// Reads four bytes high byte first, e.g. 11 22 33 44 gives 0x11223344.
			/// </summary>
			private uint _readEnron(Int32 bitOffset) {
				Int32 i = bitOffset / 8;
				UInt32 v = buffer[i+3];
				v |= (UInt32)(buffer[i+2] << 8);
				v |= (UInt32)(buffer[i+1] << 16);
				v |= (UInt32)(buffer[i] << 24);
				return v;
			}
			/// <summary>
			/// Reads the low word first, e.g. 33 44 11 22 gives 0x11223344.
			/// </summary>
			private uint _readModicon(Int32 bitOffset) {
				Int32 i = bitOffset / 8;
				UInt32 v = buffer[i+1];
				v |= (UInt32)(buffer[i] << 8);
				v |= (UInt32)(buffer[i+3] << 16);
				v |= (UInt32)(buffer[i+2] << 24);
				return v;
			}

			/// <summary>
			/// Length only grows here; only SetLength can shrink it.
			/// </summary>
			private void synclength() { if(position > length) length = position; }
		}
	}
}
