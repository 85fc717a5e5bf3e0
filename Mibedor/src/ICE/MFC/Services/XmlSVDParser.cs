/*
 * Turns a CMSIS SVD device description, given as an XML string, into a tree of device, peripheral,
 * register, field, interrupt and address-block objects, then groups the peripherals by bus. The
 * Device constructor drives every step. A forward-only XmlReader pass builds the objects through
 * nested depth-tracking _parse methods that share one reader. A second, line-based text pass
 * copies registers into derivedFrom peripherals. Field names from the RCC peripheral's per-bus
 * registers are then matched against peripheral names to set BusName. The bus-matching tables are
 * static, shared by all Device instances and cleared at the start of each construction.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;

namespace Mibedor.ICE.MFC.Services
{
    internal sealed class XmlSVDParser
    {
        #region Public Classes
        /// <summary>
        /// Top-level parsed device. Peripherals are split by base address into bus and core lists,
        /// and Busses is filled only when an RCC peripheral exists.
        /// </summary>
        public class Device
        {
            #region Public Members
            public string Name;
            public string Description;
            public string Version;
            public List<Peripheral> CorePeripherals = new List<Peripheral>();
            public List<Peripheral> BusPeripherals = new List<Peripheral>();
            public List<BusMaster> Busses = new List<BusMaster>();
            /// <summary>
            /// Looks up only BusPeripherals, by exact name; core peripherals are unreachable here,
            /// and an unknown name gives null.
            /// </summary>
            public Peripheral this[string str]
            {
                get => findPeripheral(BusPeripherals, str);
            }
            #endregion
            #region Constructor
            /// <summary>
            /// Order matters. Derivatives are resolved before bus mining, so derived peripherals
            /// already carry the copied registers and group name that _findBus may fall back on.
            /// </summary>
            public Device(string str)
            {
                // Both lists are static and outlive any one instance, so they are emptied before
                // this device adds to them.
                busPeriperalNames.Clear();
                busErrors.Clear();
                // StreamReader doesnt work for this
                _parse(this, XmlReader.Create(new StringReader(str)));
                // Handle derivative peripherals
                _parseDerivatives(this, str);
                // Sort the peripherals for informational sake
                BusPeripherals.Sort(new PeripheralSorter());
                // Collect the core peripherals
                var rcc = findPeripheral(BusPeripherals, "RCC");
                if(rcc != null)
                {
                    // Collect the bus definitions from the RCC registers
                    for(int b=0;b<busNames.Length;b++)
                        _collectBusPeripheralSwitches(busNames[b], rcc);
                    // Sort the bus names to match
                    // we assume the longest match is to do instead of all by itself, close enough for a bus name
                    busPeriperalNames.Sort(new BusNameSorter());
                    // Go through the bus peripherals, apply the bus names from the collected bus peripheral names
                    foreach(var x in BusPeripherals)
                    {
                        // Find either by name or by group name
                        x.BusName = _findBus(x.Name);
                        // When the peripheral's own name finds nothing, its group name goes
                        // through the same five matching passes.
                        if (x.BusName == null && x.GroupName != null)
                            x.BusName = _findBus(x.GroupName);
                    }

                    // Combine the bus peripherals to 
                    for (int n=0; n<busNames.Length; n++)
                        Busses.Add(new BusMaster(BusPeripherals, busNames[n]));
                    // A null bus name gathers every bus peripheral that was left unassigned into
                    // "No Bus". Core peripherals are never given a BusName here, so all of them
                    // end up in "Core".
                    Busses.Add(new BusMaster(BusPeripherals, null));
                    Busses[Busses.Count - 1].Name = "No Bus";
                    Busses.Add(new BusMaster(CorePeripherals, null));
                    Busses[Busses.Count - 1].Name = "Core";
                }
                
                // Check the unmapped folks
                foreach(var p in BusPeripherals)
                    if (p.BlockSize == 0 )
                        busErrors.Add(p);
                foreach (var p in CorePeripherals)
                    if (p.BlockSize == 0)
                        busErrors.Add(p);
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("MPU: {0} : {1}", Name, Version);
            }
            #endregion
            #region Private Classes
            /// <summary>
            /// Links one RCC bit field to the bus whose register held it. FieldName is the field
            /// name with the register suffix text removed, and Variants lists extra names to try
            /// when it ends in digits.
            /// </summary>
            private struct BusPeripheralSwitch
            {
                #region Public Members
                public string BusName;
                public string FieldName;
                public Field BitField;
                public List<string> Variants;
                #endregion
                #region Constructor
                public BusPeripheralSwitch(string busName, string fieldName, Field bitField)
                {
                    BusName = busName;
                    FieldName = fieldName;
                    BitField = bitField;
                    // An empty stripped name, such as a field named exactly EN, gets no variants,
                    // which also keeps _getVariants from indexing an empty string.
                    Variants = fieldName.Length > 0 ? _getVariants(fieldName) : null;
                }
                #endregion
                #region Object Override
                public override string ToString()
                {
                    return string.Format("{0} - {1}[{2}]", BusName, BitField.Name, BitField.BitOffset);
                }
                #endregion
                #region Static Methods
                /// <summary>
                /// Splits the trailing run of digits off the name and returns the bare prefix plus
                /// the prefix joined with each single digit. Example: "USART16" leaves j = 5 and
                /// base "USART", giving ["USART", "USART1", "USART6"]. "TIM2" gives ["TIM",
                /// "TIM2"]. A name not ending in a digit gives null.
                /// </summary>
                private static List<string> _getVariants(string fieldName)
                {
                    List<string> variants = null;

                    if (char.IsDigit(fieldName[fieldName.Length - 1]))
                    {
                        variants = new List<string>();
                        
                        int j = fieldName.Length - 1;
                        // Moves j back to the first digit of the trailing run; j - 1 never drops
                        // below 0. A name made only of digits leaves j at 0 and an empty base.
                        for (; j > 0; j--) if (!char.IsDigit(fieldName[j - 1])) { break; }

                        string baseString = fieldName.Substring(0, j);
                        variants.Add(baseString);
                        for (; j < fieldName.Length; j++)
                        {
                            variants.Add(string.Format("{0}{1}", baseString, fieldName[j]));
                        }
                    }

                    return variants;
                }
                #endregion
            }
            #endregion
            #region Private Classes
            /// <summary>
            /// Culture-sensitive ordering by Name; null names sort before any others.
            /// </summary>
            private class PeripheralSorter : IComparer<Peripheral>
            {
                public int Compare(Peripheral x, Peripheral y)
                {
                    return string.Compare(x.Name, y.Name);
                }
            }
            #endregion
            #region Private Classes
            private class BusNameSorter : IComparer<BusPeripheralSwitch>
            {
                public int Compare(BusPeripheralSwitch x, BusPeripheralSwitch y)
                {
                    return string.Compare(x.BitField.Name, y.BitField.Name);
                }
            }
            #endregion
            #region Private Fields
            /// <summary>
            /// Working state for one Device construction: _collectBusPeripheralSwitches fills it
            /// and _findBus reads it.
            /// </summary>
            static List<BusPeripheralSwitch> busPeriperalNames = new List<BusPeripheralSwitch>();
            /// <summary>
            /// Receives peripherals with zero BlockSize from the constructor, and conflicting bus
            /// assignments from _testBusAssignment.
            /// </summary>
            static List<Peripheral> busErrors = new List<Peripheral>();
            /// <summary>
            /// RCC register prefixes; each is joined with RSTR, ENR and LPENR to form register
            /// names such as AHB1ENR. Earlier entries take priority for duplicate field names.
            /// </summary>
            static string[] busNames = new string[] { "AHB3", "AHB1", "AHB2", "AHB4", "APB3", "APB1L", "APB1H", "APB2", "APB4" };
            #endregion
            #region Private Methods
            /// <summary>
            /// Runs five passes over the sorted switches, from strict to loose, and returns the bus
            /// of the first hit. The passes are: exact FieldName, a digit variant, the name
            /// starting with FieldName, FieldName starting with the name, and the name appearing in
            /// the field description. Example: "USART1" against a switch "USART16" fails the exact
            /// pass and hits in the variant pass. Returns null when nothing matches.
            /// </summary>
            private static string _findBus(string peripheralName)
            {
                // Direct match
                for (int i = 0; i < busPeriperalNames.Count; i++)
                    if (peripheralName == busPeriperalNames[i].FieldName)
                        return busPeriperalNames[i].BusName;

                // Variant Match
                for (int i = 0; i < busPeriperalNames.Count; i++)
                {
                    if (busPeriperalNames[i].Variants != null)
                        for (int j = 0; j < busPeriperalNames[i].Variants.Count; j++)
                            if (peripheralName == busPeriperalNames[i].Variants[j])
                                return busPeriperalNames[i].BusName;
                }

                // Start with match
                for (int i = 0; i < busPeriperalNames.Count; i++)
                {
                    // A switch with an empty FieldName matches every name in this pass, since any
                    // string starts with "".
                    if (peripheralName.StartsWith(busPeriperalNames[i].FieldName))
                        return busPeriperalNames[i].BusName;
                }
                // Start with match
                for (int i = 0; i < busPeriperalNames.Count; i++ )
                {
                    if (busPeriperalNames[i].FieldName.StartsWith(peripheralName))
                        return busPeriperalNames[i].BusName;
                }
                // In description
                for (int i = 0; i < busPeriperalNames.Count; i++)
                {
                    if (busPeriperalNames[i].BitField.Description.Contains(peripheralName))
                        return busPeriperalNames[i].BusName;
                }

                return null;
            }

            /// <summary>
            /// Looks up the RSTR, ENR and LPENR registers for one bus in RCC and skips those that
            /// are absent. It strips the suffix text from each field name and keeps only names not
            /// collected before. Example: "USART2RST" in APB1LRSTR becomes "USART2" for APB1L. The
            /// later "USART2EN" then strips to the same name and is dropped.
            /// </summary>
            private static void _collectBusPeripheralSwitches(string busName, Peripheral rcc)
            {
                Register reg;

                reg = rcc[busName + "RSTR"];
                if (reg != null)
                {
                    for (int i=0;i<reg.Fields.Count;i++)
                    {
                        var f = reg.Fields[i].Name.Replace("RST", string.Empty);
                        if (!_didMatchCollectionName(f))
                            busPeriperalNames.Add(new BusPeripheralSwitch(busName, f, reg.Fields[i]));
                    }
                }

                reg = rcc[busName + "ENR"];
                if (reg != null)
                {
                    for (int i = 0; i < reg.Fields.Count; i++)
                    {
                        // Replace removes every occurrence, so an "EN" inside the peripheral part
                        // of a name is cut as well.
                        var f = reg.Fields[i].Name.Replace("EN", string.Empty);
                        if (!_didMatchCollectionName(f))
                            busPeriperalNames.Add(new BusPeripheralSwitch(busName, f, reg.Fields[i]));
                    }
                }

                reg = rcc[busName + "LPENR"];
                if (reg != null)
                {
                    for (int i = 0; i < reg.Fields.Count; i++)
                    {
                        var f = reg.Fields[i].Name.Replace("LPEN", string.Empty);
                        if (!_didMatchCollectionName(f))
                            busPeriperalNames.Add(new BusPeripheralSwitch(busName, f, reg.Fields[i]));
                    }
                }
            }

            /// <summary>
            /// Exact, linear match against the stripped names collected so far, across all buses.
            /// </summary>
            private static bool _didMatchCollectionName(string pName)
            {
                for (int i = 0; i < busPeriperalNames.Count; i++)
                {
                    if (pName == busPeriperalNames[i].FieldName)
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Assigns the bus only when none is set; a peripheral that already has a different bus
            /// is recorded in busErrors instead.
            /// </summary>
            private static void _testBusAssignment(Peripheral p, string busName)
            {
                if(p != null)
                {
                    if (p.BusName == null)
                        p.BusName = busName;
                    else if (p.BusName != busName)
                        busErrors.Add(p);
                }
            }
            
            /// <summary>
            /// Works on the raw text line by line rather than on the XML tree. It expects the
            /// peripheral tag with derivedFrom to sit on one line, and the derived peripheral's
            /// name element to follow before its closing tag. Source and target are both looked up
            /// among bus peripherals only.
            /// </summary>
            private static void _parseDerivatives(Device ele, string str)
            {
                var strReader = new StringReader(str);

                string line;
                while ((line = strReader.ReadLine()) != null)
                {
                    // Is this a derivative?
                    if(line.Contains("<peripheral") && line.Contains("derivedFrom"))
                    {
                        // Grab the source
                        var p1 = findPeripheral(ele.BusPeripherals, _parseDerivedFrom(line));
                        if (p1 != null)
                        {
                            // Find the name of the derived peripheral
                            while ((line = strReader.ReadLine()) != null)
                            {
                                // The first name element after the tag is the derived peripheral's
                                // own name; reaching the closing peripheral tag first abandons
                                // this derivative.
                                if(line.Contains("<name>"))
                                {
                                    var p2 = findPeripheral(ele.BusPeripherals, _parseLineText(line));
                                    if (p2 != null)
                                    {
                                        // Copied registers are appended after any the derived
                                        // peripheral declared itself. Register.Clone copies the
                                        // Fields list reference, so both registers share one
                                        // Fields list.
                                        for (int i = 0; i < p1.Registers.Count; i++)
                                            p2.Registers.Add(p1.Registers[i].Clone(p2));

                                        if (p2.GroupName == null)
                                            p2.GroupName = p1.GroupName;

                                        // A zero size means the derived peripheral had no
                                        // addressBlock of its own, so offset and size are both
                                        // taken from the source.
                                        if (p2.BlockSize == 0)
                                        {
                                            p2.BlockOffset = p1.BlockOffset;
                                            p2.BlockSize = p1.BlockSize;
                                        }
                                    }
                                    break;
                                }
                                else if (line.Contains("</peripheral"))
                                    break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the index of the first peripheral at or after startAt whose GroupName equals
            /// name, or -1.
            /// </summary>
            private static int _findPeripheralGroupIndex(List<Peripheral> list, string name, int startAt)
            {
                for (; startAt < list.Count; startAt++)
                    if (list[startAt].GroupName == name)
                        return startAt;
                return -1;
            }

            /// <summary>
            /// Exact, case-sensitive lookup of the first match. A null name returns null straight
            /// away, which absorbs a failed text parse in _parseDerivatives.
            /// </summary>
            private static Peripheral findPeripheral(List<Peripheral> list, string name)
            {
                if (name != null)
                    for (int i = 0; i < list.Count; i++)
                        if (list[i].Name == name)
                            return list[i];
                return null;
            }

            /// <summary>
            /// Returns the text between the first "&gt;" and the first "&lt;/" on the line.
            /// Example: "&lt;name&gt;TIM3&lt;/name&gt;" gives "TIM3". A line with no closing tag,
            /// or with "&gt;" at index 0, gives null.
            /// </summary>
            private static string _parseLineText(string line)
            {
                int i1 = line.IndexOf(">");
                int i2 = line.IndexOf("</");
                if(i1 > 0 && i2 > i1)
                {
                    i1++;
                    return line.Substring(i1, i2 - i1);
                }
                return null;
            }

            /// <summary>
            /// Returns the text inside the first pair of double quotes that follows the first "=".
            /// Example: derivedFrom="TIM2" gives "TIM2". Returns null when "=" is absent or at
            /// index 0, or when either quote is missing.
            /// </summary>
            private static string _parseDerivedFrom(string line)
            {
                int f1 = line.IndexOf("=");
                if(f1 > 0)
                {
                    while(f1 < line.Length)
                        if (line[f1] == '\"')
                            break;
                        else
                            f1++;
                    // Steps past the opening quote. If no quote was found, f1 is now past the end
                    // and the check below fails.
                    f1++;
                    if(f1 < line.Length)
                    {
                        // The search starts one past f1, so an empty value "" is not recognised
                        // and the scan runs on to the next quote on the line.
                        var f2 = f1 + 1;
                        while (f2 < line.Length)
                            if (line[f2] == '\"')
                                break;
                            else
                                f2++;
                        if(f2 < line.Length)
                            return line.Substring(f1, f2 - f1);
                    }
                }
                return null;
            }

            /// <summary>
            /// Scans the whole document. Depth 1 holds the children of the root device element, and
            /// depth 2 the children of the peripherals element. Only name, version and description
            /// at depth 1 and peripheral at depth 2 are read; every other node is passed over by
            /// this loop.
            /// </summary>
            private static void _parse(Device ele, XmlReader xReader)
            {
                while (!xReader.EOF)
                {
                    xReader.Read();
                    if (xReader.NodeType == XmlNodeType.Element)
                        if (xReader.Depth == 1)
                        {
                            if(xReader.Name == "name")
                                ele.Name = _parseValue(xReader);
                            else if(xReader.Name == "version")
                                ele.Version = _parseValue(xReader);
                            else if(xReader.Name == "description")
                                ele.Description = _parseValue(xReader);
                        }
                        else if (xReader.Depth == 2)
                        {
                            if(xReader.NodeType == XmlNodeType.Element)
                                if (xReader.Name == "peripheral")
                                {
                                    var peripheral1 = new Peripheral(ele, xReader);
                                    // Base addresses from 0xE0000000 upward go to CorePeripherals
                                    // and never get a bus. Example: 0x40000000 is a bus
                                    // peripheral, while 0xE000E000 is a core peripheral.
                                    if((peripheral1.BaseAddress < 0xE0000000))
                                    {
                                        ele.BusPeripherals.Add(peripheral1);
                                    }
                                    else
                                    {
                                        ele.CorePeripherals.Add(peripheral1);
                                    }
                                }
                        }
                }
            }
            #endregion
        }

        /// <summary>
        /// One peripheral element. BlockOffset and BlockSize come from the last addressBlock read,
        /// and BusName is set later by the Device constructor.
        /// </summary>
        public class Peripheral
        {
            #region Public Members
            public Device Owner;
            public string Name;
            public string Description;
            public string GroupName;
            public string BusName;
            public int DeviceIndex = -1;
            public uint BaseAddress;
            public uint BlockOffset;
            public uint BlockSize;
            public List<Register> Registers = new List<Register>();
            public List<Interrupt> Interrupts = new List<Interrupt>();
            /// <summary>
            /// Exact-name register lookup that returns null when absent; bus collection relies on
            /// that null to skip registers RCC lacks.
            /// </summary>
            public Register this[string str]
            {
                get => findRegister(str);
            }
            #endregion
            #region Constructor
            public Peripheral(Device owner, XmlReader xReader)
            {
                Owner = owner;
                _parse(this, xReader);
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("{0} - {1} [0x{2:X8}]", Owner.Name, Name, BaseAddress);
            }
            #endregion
            #region Private Methods
            /// <summary>
            /// Expects the reader on the peripheral start tag. Direct children are read at depth +
            /// 1, and deeper content goes to _skipDepth. Inside the registers element it works one
            /// level lower to collect each register. It returns once the reader climbs above the
            /// child level, which happens on the peripheral's end tag.
            /// </summary>
            private static void _parse(Peripheral ele, XmlReader xReader)
            {
                int depth = xReader.Depth + 1;

                while (!xReader.EOF)
                {
                    xReader.Read();
                    
                    if (xReader.Depth == depth)
                    {
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            if (xReader.Name == "name")
                                ele.Name = _parseValue(xReader);
                            else if (xReader.Name == "description")
                                ele.Description = _parseValue(xReader);
                            else if (xReader.Name == "groupName")
                                ele.GroupName = _parseValue(xReader);
                            else if (xReader.Name == "baseAddress")
                                ele.BaseAddress = _parseUInt32(xReader);
                            else if (xReader.Name == "interrupt")
                                ele.Interrupts.Add(new Interrupt(ele, xReader));
                            else if (xReader.Name == "addressBlock")
                            {
                                var addressBlock = new AddressBlock(ele, xReader);
                                ele.BlockOffset = addressBlock.Offset;
                                ele.BlockSize = addressBlock.Size;
                            }
                            else if (xReader.Name == "registers")
                            {
                                // Moves the working level to the register elements; the decrement
                                // below restores it after the inner loop breaks on the registers
                                // end tag.
                                depth++;
                                while (!xReader.EOF)
                                {
                                    xReader.Read();

                                    if (xReader.Depth == depth)
                                    {
                                        if (xReader.NodeType == XmlNodeType.Element && xReader.Name == "register")
                                            ele.Registers.Add(new Register(ele, xReader));
                                    }
                                    else if (xReader.Depth > depth)
                                        _skipDepth(xReader);
                                    else if (xReader.Depth < depth)
                                        break;
                                }
                                depth--;
                            }
                        }
                        else if(xReader.NodeType == XmlNodeType.EndElement)
                            return;
                    }
                    else if (xReader.Depth > depth)
                        _skipDepth(xReader);
                    else if (xReader.Depth < depth)
                        return;
                }
            }
            private Register findRegister(string name)
            {
                for(int i=0;i<Registers.Count;i++)
                    if (Registers[i].Name == name)
                        return Registers[i];
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Takes the peripherals from list whose BusName equals busName, keeping list order; a null
        /// busName collects the unassigned ones. The filter runs only at construction.
        /// </summary>
        public class BusMaster
        {
            #region Public Members
            public string Name;
            public List<Peripheral> Peripherals = new List<Peripheral>();
            #endregion
            #region Constructor
            public BusMaster(List<Peripheral> list, string busName)
            {
                Name = busName;
                foreach(Peripheral p in list)
                    if (p.BusName == busName)
                        Peripherals.Add(p);
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("{0} [{1}]", Name, Peripherals.Count);
            }
            #endregion
        }

        /// <summary>
        /// Parsed offset and size of an addressBlock; Peripheral._parse copies both values out and
        /// does not keep the object.
        /// </summary>
        public class AddressBlock
        {
            #region Public Members
            public Peripheral Owner;
            public uint Offset;
            public uint Size;
            #endregion
            #region Constructor
            public AddressBlock(Peripheral owner, XmlReader xReader)
            {
                Owner = owner;
                _parse(this, xReader);
            }
            #endregion
            #region Public Methods
            /// <summary>
            /// Shallow copy pointed at a new owner.
            /// </summary>
            public AddressBlock Clone(Peripheral owner)
            {
                var addrBlock = this.MemberwiseClone() as AddressBlock;
                addrBlock.Owner = owner;
                return addrBlock;
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("{0} : {1}, {2}", Owner.Name, Offset, Size);
            }
            #endregion
            #region Private Methods
            /// <summary>
            /// Same depth scheme as the other parsers. Children other than offset and size are
            /// passed over, and missing values stay 0.
            /// </summary>
            private static void _parse(AddressBlock ele, XmlReader xReader)
            {
                int depth = xReader.Depth + 1;

                while (!xReader.EOF)
                {
                    xReader.Read();

                    if (xReader.Depth == depth)
                    {
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            if (xReader.Name == "offset")
                                ele.Offset = _parseUInt32(xReader);
                            else if (xReader.Name == "size")
                                ele.Size = _parseUInt32(xReader);
                        }
                    }
                    else if (xReader.Depth > depth)
                        _skipDepth(xReader);
                    else if (xReader.Depth < depth)
                        return;
                }
            }
            #endregion
        }

        public class Interrupt
        {
            #region Public Members
            public Peripheral Owner;
            public string Name;
            public string Description;
            public int InterruptID;
            #endregion
            #region Constructor
            public Interrupt(Peripheral owner, XmlReader xReader)
            {
                Owner = owner;
                _parse(this, xReader);
            }
            #endregion
            #region Public Methods
            public Interrupt Clone(Peripheral owner)
            {
                var clone = this.MemberwiseClone() as Interrupt;
                clone.Owner = owner;
                return clone;
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("{0} : {1} = {2}", Owner.Name, Name, InterruptID);
            }
            #endregion
            #region Private Methods
            /// <summary>
            /// Reads name, description and value at the child level and returns when the reader
            /// leaves the interrupt element.
            /// </summary>
            private static void _parse(Interrupt ele, XmlReader xReader)
            {
                int depth = xReader.Depth + 1;

                while (!xReader.EOF)
                {
                    xReader.Read();

                    if (xReader.Depth == depth)
                    {
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            if (xReader.Name == "name")
                                ele.Name = _parseValue(xReader);
                            else if (xReader.Name == "description")
                                ele.Description = _parseValue(xReader);
                            else if (xReader.Name == "value")
                                ele.InterruptID = int.Parse(_parseValue(xReader));
                        }
                    }
                    else if (xReader.Depth > depth)
                        _skipDepth(xReader);
                    else if (xReader.Depth < depth)
                        return;
                }
            }
            #endregion
        }

        public class Register
        {
            #region Public Members
            public Peripheral Owner;
            public string Name;
            public string DisplayName;
            public string Description;
            public uint AddressOffset;
            public uint BitSize;
            public uint ResetValue;
            public List<Field> Fields = new List<Field>();
            #endregion
            #region Constructor
            public Register(Peripheral owner, XmlReader xReader)
            {
                Owner = owner;
                _parse(this, xReader);
            }
            #endregion
            #region Public Methods
            /// <summary>
            /// The clone takes the new Owner but shares this register's Fields list, so a field
            /// added to either shows up in both.
            /// </summary>
            public Register Clone(Peripheral owner)
            {
                var reg = this.MemberwiseClone() as Register;
                reg.Owner = owner;
                return reg;
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                return string.Format("{0}_{1} [0x{2:X4}]", Owner.Name, Name, AddressOffset);
            }
            #endregion
            #region Private Methods
            /// <summary>
            /// Same depth-tracking scheme as Peripheral._parse, going one level down for fields and
            /// field. Any value that is absent, such as size or resetValue, stays 0.
            /// </summary>
            private static void _parse(Register ele, XmlReader xReader)
            {
                int depth = xReader.Depth + 1;

                while (!xReader.EOF)
                {
                    xReader.Read();

                    if (xReader.Depth == depth)
                    {
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            if (xReader.Name == "name")
                                ele.Name = _parseValue(xReader);
                            else if (xReader.Name == "displayName")
                                ele.DisplayName = _parseValue(xReader);
                            else if (xReader.Name == "description")
                                ele.Description = _parseValue(xReader);
                            else if (xReader.Name == "addressOffset")
                                ele.AddressOffset = _parseUInt32(xReader);
                            else if (xReader.Name == "size")
                                ele.BitSize = _parseUInt32(xReader);
                            else if (xReader.Name == "resetValue")
                                ele.ResetValue = _parseUInt32(xReader);
                            else if (xReader.Name == "fields")
                            {
                                depth++;
                                while (!xReader.EOF)
                                {
                                    xReader.Read();

                                    if (xReader.Depth == depth)
                                    {
                                        if (xReader.NodeType == XmlNodeType.Element && xReader.Name == "field")
                                            ele.Fields.Add(new Field(ele, xReader));
                                    }
                                    else if (xReader.Depth > depth)
                                        _skipDepth(xReader);
                                    else if (xReader.Depth < depth)
                                        break;
                                }
                                depth--;
                            }
                        }
                    }
                    else if (xReader.Depth > depth)
                        _skipDepth(xReader);
                    else if (xReader.Depth < depth)
                        return;
                }
            }
            #endregion
        }

        public class Field
        {
            #region Public Members
            public Register Owner;
            public string Name;
            public string Description;
            public uint BitOffset;
            public uint BitWidth;
            #endregion
            #region Private Members
            /// <summary>
            /// Holds BitWidth low bits set, computed once at construction.
            /// </summary>
            private uint mask;
            #endregion
            #region Constructor
            public Field(Register owner, XmlReader xReader)
            {
                Owner = owner;
                _parse(this, xReader);
                // Has to follow _parse, because BitWidth is only known after parsing.
                mask = _createMask(BitWidth);
            }
            #endregion
            #region Public Methods
            public Field Clone(Register owner)
            {
                var field = this.MemberwiseClone() as Field;
                field.Owner = owner;
                return field;
            }
            /// <summary>
            /// Extracts this field from a full register value. Example: BitOffset 4 and BitWidth 3
            /// give mask 7; 0xB5 &gt;&gt; 4 = 0xB, and 0xB &amp; 7 = 3. C# masks a uint shift count
            /// to five bits.
            /// </summary>
            public uint Parse(uint value)
            {
                value >>= (int)BitOffset;
                value &= mask;
                return value;
            }
            #endregion
            #region Object Override
            public override string ToString()
            {
                // A single-bit field prints one position, and a wider one prints an inclusive
                // range; offset 4 with width 3 prints [4:6].
                if (BitWidth == 1)
                    return string.Format("{0} : {1}_{2} [{3}]", Owner.Owner.Name, Owner.Name, Name, BitOffset);
                else
                    return string.Format("{0} : {1}_{2} [{3}:{4}]", Owner.Owner.Name, Owner.Name, Name, BitOffset, BitOffset + BitWidth - 1);
            }
            #endregion
            #region Private Methods
            /// <summary>
            /// Reads name, description, bitOffset and bitWidth at the child level. Other notations,
            /// such as lsb/msb or bitRange, are passed over and leave the values at 0.
            /// </summary>
            private static void _parse(Field ele, XmlReader xReader)
            {
                int depth = xReader.Depth + 1;

                while (!xReader.EOF)
                {
                    xReader.Read();

                    if (xReader.Depth == depth)
                    {
                        if (xReader.NodeType == XmlNodeType.Element)
                        {
                            if (xReader.Name == "name")
                                ele.Name = _parseValue(xReader);
                            else if (xReader.Name == "description")
                                ele.Description = _parseValue(xReader);
                            else if (xReader.Name == "bitOffset")
                                ele.BitOffset = _parseUInt32(xReader);
                            else if (xReader.Name == "bitWidth")
                                ele.BitWidth = _parseUInt32(xReader);
                        }
                    }
                    else if (xReader.Depth > depth)
                        _skipDepth(xReader);
                    else if (xReader.Depth < depth)
                        return;
                }
            }
            /// <summary>
            /// Shifts in one set bit per iteration: width 3 gives 0b111 and width 32 gives
            /// 0xFFFFFFFF. Wider values keep shifting ones out and still end at 0xFFFFFFFF. Width 0
            /// gives 0.
            /// </summary>
            private static uint _createMask(uint bitWidth)
            {
                uint msk = 0;
                for (int i = 0; i < bitWidth; i++)
                {
                    msk <<= 1;
                    msk |= 0x01;
                }
                return msk;
            }
            #endregion
        }
        #endregion
        #region Private Static Methods
        /// <summary>
        /// Reads forward until it reaches a node shallower than its starting node and stops on it.
        /// The caller's next Read then moves past that node without inspecting it.
        /// </summary>
        private static void _skipDepth(XmlReader xReader)
        {
            int depth = xReader.Depth;
            while (!xReader.EOF)
            {
                xReader.Read();
                if (xReader.Depth < depth)
                    return;
            }
        }
        /// <summary>
        /// Accepts decimal or 0x-prefixed hex; the case of the prefix does not matter because the
        /// text is upper-cased first. Example: "0x40" gives 64, "0X1f" gives 31 and "100" gives
        /// 100. Other notations, such as a leading "#", make uint.Parse throw.
        /// </summary>
        private static uint _parseUInt32(XmlReader xReader)
        {
            var val = _parseValue(xReader).ToUpper();
            if(val.StartsWith("0X"))
                return uint.Parse(val.Substring(2), NumberStyles.HexNumber);
            return uint.Parse(val);
        }
        /// <summary>
        /// Expects the reader on a start tag and joins every text node up to the next end tag,
        /// which it consumes. Returns null when no text was seen.
        /// </summary>
        private static string _parseValue(XmlReader xReader)
        {
            string str = null;
            while (!xReader.EOF)
            {
                xReader.Read();
                if (xReader.NodeType == XmlNodeType.Text)
                {
                    if (str == null)
                        str = xReader.Value;
                    else
                        str += xReader.Value;
                }
                else if(xReader.NodeType == XmlNodeType.EndElement)
                {
                    return str;
                }
            }
            return str;
        }
        #endregion
    }
}
