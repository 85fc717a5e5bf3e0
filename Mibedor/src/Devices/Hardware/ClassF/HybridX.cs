/*
 * Models the configuration of a ClassF HybridX controller. App1 is selected through its Discovery
 * attribute for version values between _minVer10 and _maxVer10. It builds the ordered list of
 * device sections and then registers the lookup dictionaries. BaseApp supplies shared behaviour
 * such as default channel names, results collections and editor visibility. ChannelCfg and its
 * discrete and analog subclasses store each I/O channel as a packed bit field of card address,
 * thread, ordinal, type and direction, and DTChannel_Routing holds a 16-bit reference to such a
 * channel that it resolves by matching those three address fields against the IOCards section's
 * lists.
 */
using System;
using System.Collections.Generic;

using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware.ClassF
{
    internal partial class HybridX
    {
        #region StaticMethods
        /// <summary>
        /// Builds an archive seek request. The returned key carries the access code and recHeel
        /// from ApplicationX.CreateKey, the archive id shifted to bit 19 and the pattern length
        /// shifted to bit 13, while the stream receives the payload. For example id 2 with a 4-byte
        /// pattern ORs in 2&lt;&lt;19 = 1048576 and 4&lt;&lt;13 = 32768 on top of the CreateKey
        /// value. The stream ends up holding only firstRec, countRec and the pattern bytes, in that
        /// order.
        /// </summary>
        public static uint FormatArchiveSeekQuery(ArchiveID id, ushort firstRec, ushort countRec, ushort recHeel, byte[] seekFor, System.IO.Stream stream)
        {
            uint result = ApplicationX.CreateKey(OSAccessCode.Archive_Seek, recHeel);
            // Casting through byte keeps only the low eight bits of the id value before the shift.
            result |= (uint)(byte)id << 19;
            result |= (uint)(seekFor.Length << 13);
            // Emptying the stream first means a reused buffer carries no bytes from an earlier
            // query.
            stream.SetLength(0);
            Utilities.Serialization.Write(firstRec, stream);
            Utilities.Serialization.Write(countRec, stream);
            // The pattern bytes follow the two record numbers with no length prefix; the length
            // travels only in the key.
            for (int i = 0; i < seekFor.Length; i++)
                stream.WriteByte(seekFor[i]);
            return result;
        }
        #endregion

        #region Constructor
        public HybridX() { }
        #endregion

        #region Element_Definitions
        /// <summary>
        /// Eight display color choices in a fixed order, built once as a static array and shared by
        /// every HybridX instance.
        /// </summary>
        static colorSelect[] ColoringBox = new colorSelect[]
        {
            /* channel color select items */
            new colorSelect(displayColorCodes.Blue),
            new colorSelect(displayColorCodes.Brown),
            new colorSelect(displayColorCodes.Green),
            new colorSelect(displayColorCodes.Orange),
            new colorSelect(displayColorCodes.Purple),
            new colorSelect(displayColorCodes.Red),
            new colorSelect(displayColorCodes.Yellow),
            new colorSelect(displayColorCodes.White)
        };
        #endregion

        #region Values_From_Firware_Header_7673
        #region Database_Constants
        /// <summary>
        /// Dictionary identifiers 0 to 15, in the same order in which App1's constructor registers
        /// its sixteen dictionaries, from timed events through master ports.
        /// </summary>
        const int DictionaryID_TimedEvents = 0;
        const int DictionaryID_StreamComponents = 1;
        const int DictionaryID_AOControlSelect = 2;
        const int DictionaryID_EventsTrapOnly = 3;
        const int DictionaryID_MasterDataType = 4;
        const int DictionaryID_StreamCalcsGPA = 5;
        const int DictionaryID_StreamCalcsISO = 6;
        const int DictionaryID_CalEntrySelect = 7;
        const int DictionaryID_SensorSelect = 8;
        const int DictionaryID_FracMaps = 9;
        const int DictionaryID_PivotItems = 10;
        const int DictionaryID_FlexComponents = 11;
        const int DictionaryID_TimedEventOption = 12;
        const int DictionaryID_TimedEventChannel = 13;
        const int DictionaryID_DisplayColors = 14;
        const int DictionaryID_MasterPorts = 15;
        #endregion
        #region User_Constants
        /// <summary>
        /// Lower range of staandard cfg table version number
        /// </summary>
        const uint _minVer10 = 655360U;
        /// <summary>
        /// Upper range of standard cfg table version number
        /// </summary>
        const uint _maxVer10 = 657673U;

        /// <summary>
        /// Character limits for text fields; MAX_CHARS_CHANNELNAME is the size given to the
        /// FieldSize attribute on the name field of the discrete and analog channel classes.
        /// </summary>
        const int MAX_CHARS_CHANNELNAME = 18;
        const int MAX_CHARS_CARDNAME = 20;
        const int MAX_CHARS_NAME = 20;
        const int MAX_CHARS_LABEL = 12;
        const int MAX_CHARS_UNIT = 8;
        const int MAX_CHARS_ALARM = 12;

        /// <summary>
        /// Upper item counts for each kind of configurable section.
        /// </summary>
        const int MAX_DEF_IOCARDS = 12;
        const int MAX_DEF_MOLE_COMPONENTS = 50;
        const int MAX_DEF_ANALOG_IN = 32;
        const int MAX_DEF_ANALOG_OUT = 32;
        const int MAX_DEF_DISCRETE_IN = 64;
        const int MAX_DEF_DISCRETE_OUT = 64;
        const int MAX_DEF_FREQUENCY_IN = 16;
        const int MAX_DEF_FREQUENCY_OUT = 16;
        const int MAX_DEF_STREAMS = 10;
        const int MAX_DEF_ANALYSES = 20;
        const int MAX_DEF_ALARMS = 64;
        const int MAX_DEF_SYS_EVENTS = 32;
        const int MAX_DEF_PERIODICS = 64;
        const int MAX_DEF_DISPLAY_ITEMS = 24;
        const int MAX_DEF_CAL_ITEMS = 150;
        const int MAX_DEF_TIMED_EVENTS = 200;
        const int MAX_DEF_LOGIC_LEADS = 200;
        const int MAX_DEF_LOGIC_GATES = 70;
        const int MAX_DEF_LOGIC_PID_GATES = 10;
        const int MAX_DEF_SERIAL_PORTS = 5;
        const int MAX_DEF_LOGIC_DIAGRAMS = 12;
        const int MAX_DEF_USER_ARCHIVES = 20;
        const int MAX_DEF_FRAC_ITEMS = 24;
        const int MAX_DEF_FRAC_GROUPS = 12;
        const int MAX_DEF_SEQSLOTS = 12;            // sequence slots for each message queue
        const int MAX_DEF_MACHINES = 4;             // max state machines
        const int MAX_DEF_MACHINE_SENSORS = 10;     // max sensor conditions per machine
        const int MAX_DEF_SENSORS = 16;             // max virtual sensors for machines
        const int MAX_DEF_PSEUDO_DISCRETE = 16;     // max user discretes
        const int MAX_DEF_PSEUDO_ANALOG = 8;        // max user analogs

        /// <summary>
        /// Limits for the Modbus master poll and control sections and their request queue.
        /// </summary>
        const int MAX_MASTER_POLL_REGISTERS = 100;
        const int MAX_MASTER_POLL_EVENTS = 4;
        const int MAX_MASTER_POLLS = 8;
        const int MAX_MASTER_CONTROL_EVENTS = 4;
        const int MAX_MASTER_CONTROLS = 4;
        const int MODBUS_MASTER_QUEUE_SIZE = 12;
        #endregion
        #region Bit_Flags_in_Flag_Byte
        /// <summary>
        /// Each flag is a distinct single bit, so several can be ORed into the same flag byte and
        /// tested with AND; for example PURGENEXT and INHIBIT together give 0x11.
        /// </summary>
        const byte TEFLAG_PURGENEXT = 0x01;         // continue pulsing while on  
        const byte TEFLAG_SSO = 0x02;               // calc determines start stop
        const byte TEFLAG_SUMMATION = 0x04;         // calcs both start and stop
        const byte TEFLAG_PKNEGATIVE = 0x08;        // edge selection
        const byte TEFLAG_INHIBIT = 0x10;           // evaluation toggle
        const byte TEFLAG_PKWIDTH = 0x20;           // turns on pulse width
        const byte TEFLAG_TERMINATE = 0x40;         // toggle alarming when end issued
        const byte TEFLAG_TAPERUN = 0x80;           // tape runs even when not pulsing
        #endregion

        #region UnitCard_Structure
        const int IOCARD_SERIALNUM_SZ = 12;
        #endregion
        #region IO_Card_Commands
        /// <summary>
        /// Command codes run from 0 to 12 without gaps, and IO_CMD_MAX is one past the last, so a
        /// valid command code is below IO_CMD_MAX.
        /// </summary>
        const byte IO_CMD_CLRTOKEN = 0;         // clear process sync token
        const byte IO_CMD_RESET = 1;            // reset card
        const byte IO_CMD_GET_RESETINFO = 2;    // read startup and reset info
        const byte IO_CMD_SET_CARDID = 3;       // set color and ordinal id for core dump
        const byte IO_CMD_GET_UID = 4;          // return a unique serial number 9 bytes in response
        const byte IO_CMD_PGM_CFG = 5;          // process configuration data
        const byte IO_CMD_PGM_CODE = 6;         // process hexasco record
        public const byte IO_CMD_CHANNEL_SET = 7;     // reset a run-time analog channel
        const byte IO_CMD_APP_LOAD = 8;         // static IO and Analyses + math vars
        const byte IO_CMD_APP_ANALYSISSTART = 9;   // cycle start
        const byte IO_CMD_APP_SENSORSTART = 10;    // sensor evaluation start
        const byte IO_CMD_APP_FINALIZE = 11;      // finish cycle
        const byte IO_CMD_APP_READ = 12;        // single or multiple reads
        public const byte IO_CMD_MAX = 13;
        #endregion

        /// <summary>
        /// Behaviour shared by the HybridX app revisions; App1 derives from it and adds the
        /// sections and dictionaries.
        /// </summary>
        class BaseApp : ApplicationX, IDeviceApplicationX
        {
            public BaseApp()
             : base ()
            {
                // Registers the shared-data key for core system results before any subclass
                // constructor body runs; the key combines Device_Result with sub-value 0 and is
                // tied to SectionCode.Results_Core_System.
                _registerAnalysisCoreKey(new CommSharedDataRegistryKey(CreateKey(OSAccessCode.Device_Result, 0), 1556, SectionCode.Results_Core_System));
            }

            public int GetIOIndexViaTerminalName(string nameOnBoard)
            {
                return 0;
            }
            /// <summary>
            /// Only the Result_Analysis section with a positive capture count gets a collection,
            /// and the count is capped at 131072, so a request for 200000 captures builds one sized
            /// for 131072. A zero or negative count, or any other section, returns null.
            /// </summary>
            public IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture)
            {
                if (numCapture > 0)
                    switch (sCode)
                    {
                        case SectionCode.Result_Analysis: return new AnalysisResults(iApp, Math.Min(numCapture, 131072));
                        default: break;
                    }
                return null;
            }

            /// <summary>
            /// Maps a channel class and direction to a language resource and appends the one-based
            /// ordinal, so an analog input with ordinal 2 reads as resource 75's text followed by "
            /// #3". A negative ordinal gives the bare text, and classes other than analog, discrete
            /// and frequency give an empty string. Any direction other than Input counts as output.
            /// </summary>
            public string GetDefaultName(int ordinal, edbChannelType dCls, edbDataDirection dDir)
            {
                int resID = -1;
                switch (dCls)
                {
                    case edbChannelType.Analog: resID = (dDir == edbDataDirection.Input) ? 75 : 76; break;
                    case edbChannelType.Discrete: resID = (dDir == edbDataDirection.Input) ? 30 : 32; break;
                    case edbChannelType.Frequency: resID = (dDir == edbDataDirection.Input) ? 77 : 78; break;
                }
                if (resID >= 0)
                    return (ordinal >= 0) ? $"{Language.Name(resID)} #{ordinal + 1}" : Language.Name(resID);
                else
                    return string.Empty;
            }

            /// <summary>
            /// Every section's editor is available except Setup_Master_Polls, which is shown only
            /// while at least one serial port is set as application master for receive or transmit.
            /// </summary>
            public override bool CanShowEditor(SectionCode sCode)
            {
                switch (sCode)
                {
                    case SectionCode.Setup_Master_Polls:
                        // The serial port section is found through _lookupBySection, indexed by
                        // the section code's integer value.
                        ISerialPorts allPorts = _lookupBySection[(int)SectionCode.Setup_Serial_Port] as ISerialPorts;
                        for (int i = 0; i < allPorts.Array.Count; i++)
                            if (allPorts.Array[i].IsAppMasterRx || allPorts.Array[i].IsAppMasterTx)
                                return true;
                        return false;
                    default:
                        return true;
                }
            }

        }

        /// <summary>
        /// The Discovery attribute binds App1 to ClassF devices whose version value lies between
        /// _minVer10 and _maxVer10, under the given identifier and display name.
        /// </summary>
        [Discovery(DeviceClass.ClassF, "B1AF29E6-61A4-4983-95E6-4D2B729EB0BB", _minVer10, _maxVer10, "HybridX Controller", "Rev. 10.0.0")]
        class App1 : BaseApp
        {
            /// <summary>
            /// Builds the device sections in a fixed order and hands them, with the discovery info,
            /// to _setApp. The sixteen dictionaries are registered only after _setApp has received
            /// the sections.
            /// </summary>
            public App1(Mibedor.Devices.Hardware.Discovery dInfo)
                : base()
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new IOCards(this));
                list.Add(new Parameters(this));
                list.Add(new AnalogIns(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteIns(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new FrequencyIns(this));
                list.Add(new FrequencyOuts(this));
                list.Add(new Alarms(this));
                list.Add(new SerialPorts(this));
                list.Add(new SystemEventGenerators(this));
                list.Add(new StateMonitors(this));
                list.Add(new MoleComponentProperties(this));
                list.Add(new MoleComponentCalibrations(this));
                list.Add(new FractionalRedistributions(this));
                list.Add(new ProductStream(this));
                list.Add(new Analyses(this));
                list.Add(new TimedEvents(this));
                list.Add(new Periodics(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ModbusMasterRead(this));
                list.Add(new ModbusMasterWrite(this));
                list.Add(new LogicDiagrams(this));
                list.Add(new CoreResults(this));
                list.Add(new ProductStreamResults(this));
                list.Add(new PeriodicResults(this));
                list.Add(new DeviceControl(this));
                // The analysis results section is created here with a capture count of 0;
                // CreateResultsCollection is the path that builds collections with a positive
                // count.
                list.Add(new AnalysisResults(this, 0));
                list.Add(new IOCardsData(this));
                _setApp(dInfo, this, list.ToArray());

                // Registration order matches the DictionaryID constants, from 0 for timed events
                // up to 15 for master ports.
                _registerDictionary(new DictionaryTimedEvent(this));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcsGPA(this));
                _registerDictionary(new DictionaryStreamCalcsISO(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionarySensorSelect(this));
                _registerDictionary(new DictionaryFracMaps(this));
                _registerDictionary(new DictionaryPivotItems(this));
                _registerDictionary(new DictionaryFlexComponents(this));
                _registerDictionary(new DictionaryTimedEventOption(this));
                _registerDictionary(new DictionaryTimedEventChannel(this));
                _registerDictionary(new DictionaryDisplayColors(this));
                _registerDictionary(new DictionaryMasterPortSelect(this));
            }
        }
        #endregion

        /// <summary>
        /// Group node wrapping a fixed array of child device objects. Its constructors take the
        /// object id and byte offset directly, copy them from a base object, or take a display name
        /// with id -1. The List overloads copy the list with ToArray, while the array overloads
        /// keep the caller's array itself, so later changes to that array show through the group.
        /// </summary>
        class DTComponentGroup : DeviceObject
        {
            /// <summary>
            /// When set, replaces the generated name; only the pseudo-name constructors set it.
            /// </summary>
            string pseudoName = null;
            public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, List<IDeviceObject> list)
                : base(pIObj, dbId, ofs, idx)
            {
                children = list.ToArray();
            }
            public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, IDeviceObject[] list)
                : base(pIObj, dbId, ofs, idx)
            {
                children = list;
            }
            public DTComponentGroup(IDeviceObject pIObj, IDeviceObject baseObj, int idx, List<IDeviceObject> list) : base(pIObj, baseObj.ObjectID, baseObj.ByteOffset, idx)
            {
                children = list.ToArray();
            }
            public DTComponentGroup(IDeviceObject pIObj, IDeviceObject baseObj, int idx, IDeviceObject[] list)
                : base(pIObj, baseObj.ObjectID, baseObj.ByteOffset, idx)
            {
                children = list;
            }
            public DTComponentGroup(IDeviceObject pIObj, string pName, uint ofs, int idx, List<IDeviceObject> list)
                : base(pIObj, -1, ofs, idx)
            {
                pseudoName = pName;
                children = list.ToArray();
            }
            public DTComponentGroup(IDeviceObject pIObj, string pName, uint ofs, int idx, IDeviceObject[] list)
                : base(pIObj, -1, ofs, idx)
            {
                pseudoName = pName;
                children = list;
            }
            /// <summary>
            /// Shows the child count, for example "3" for three children.
            /// </summary>
            public override string Text
            {
                get => children.Length.ToString();
            }
            /// <summary>
            /// Without a pseudo-name, the localized text for ObjectID is followed by the count, as
            /// in "Name [3]"; an empty pseudo-name also falls back to this form.
            /// </summary>
            public override string ObjectName
            {
                get
                {
                    if (string.IsNullOrEmpty(pseudoName))
                        return $"{Language.Name(ObjectID)} [{children.Length}]";
                    else
                        return pseudoName;
                }
            }
            /// <summary>
            /// Reports itself as a complex group value with a fixed BitSize of 8.
            /// </summary>
            public override bool IsGroup
            {
                get => true;
            }
            public override edbDataTypeCode DataType
            {
                get => edbDataTypeCode.Complex;
            }
            public override int BitSize
            {
                get => 8;
            }

            /// <summary>
            /// Validation, stream reading and writing, and translation do nothing for the group
            /// itself.
            /// </summary>
            public override void Validate()
            {
            }
            public override void Read(System.IO.Stream stream)
            {
            }
            public override void Write(System.IO.Stream stream)
            {
            }
            public override void Translate(object obj)
            {
            }

            /// <summary>
            /// Returns the children unfiltered, as the same array the constructor stored.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                return children;
            }

            public override string ToString()
            {
                return ObjectName;
            }
        }

        /// <summary>
        /// 16-bit reference to an I/O channel, held as five bit fields. The first three fields
        /// identify the channel, and when all three hold their maximum values they mark the
        /// reference as invalid.
        /// </summary>
        class DTChannel_Routing : DeviceObject
        {
            /// <summary>
            /// Serialized size in bytes, matching the 16-bit word.
            /// </summary>
            public const int Sz = 2;
            /// <summary>
            /// Packs a card address into bits 0 to 4 and a thread into bits 5 to 7, leaving
            /// ordinal, type and direction at zero. Inputs are masked, so card 3 with thread 2
            /// gives 3 | (2 &lt;&lt; 5) = 67, and card 35 becomes 3.
            /// </summary>
            public static ushort CreateRoutingCode(byte cardAddress, byte threadID)
            {
                ushort result = (ushort)(cardAddress & 0x1F);
                result |= (ushort)((threadID & 0x7) << 5);
                return result;
            }
            /// <summary>
            /// Fields of 5, 3, 4, 3 and 1 bits: card address, thread, ordinal, I/O type and
            /// direction, indexed 0 to 4 by the properties and by Translate.
            /// </summary>
            [BitField(new int[] { 5, 3, 4, 3, 1 })]
            DTBitFields<ushort> routing;
            #region Properties_For_Because
            public byte CardAddress
            {
                get => (byte)routing[0];
            }
            public byte CardThreadID
            {
                get => (byte)routing[1];
            }
            public byte IOOrdinal
            {
                get => (byte)routing[2];
            }
            #endregion
            #region IDeviceObject_overrides
            /// <summary>
            /// Integer view of the routing word. Reading gives -1 for an invalid reference and the
            /// raw word otherwise; writing a negative value invalidates, and a non-negative value
            /// is cast to ushort and stored.
            /// </summary>
            public int HashCode
            {
                set
                {
                    if (value < 0) Invalidate();
                    else routing.Value = (ushort)(value);
                }
                get
                {
                    int result;
                    if (!isValid)
                        result = -1;
                    else
                        result = routing.Value;
                    return result;
                }
            }
            /// <summary>
            /// Resolves the reference against the IOCards section's AllChannels list, giving null
            /// when no entry matches. Setting goes through Translate, so null invalidates and a
            /// ChannelCfg copies its fields, while any other channel implementation leaves the word
            /// unchanged.
            /// </summary>
            public IAcanthaIOChannelCfg SelectedChannel
            {
                get => getSelected(((IOCards)App[SectionCode.Setup_IOChannels]).AllChannels);
                set => Translate(value);
            }
            /// <summary>
            /// Position of the referenced channel in AllChannels, or 255 when none matches; setting
            /// an index at or past the list's count invalidates the reference.
            /// </summary>
            public byte SelectedChannelIndex
            {
                get => getSelectedIndex(((IOCards)App[SectionCode.Setup_IOChannels]).AllChannels);
                set => setSelectedIndex(((IOCards)App[SectionCode.Setup_IOChannels]).AllChannels, value);
            }
            /// <summary>
            /// Same lookup, but against the IOCards section's Sensors list.
            /// </summary>
            public byte SelectedSensorIndex
            {
                get => getSelectedIndex(((IOCards)App[SectionCode.Setup_IOChannels]).Sensors);
                set => setSelectedIndex(((IOCards)App[SectionCode.Setup_IOChannels]).Sensors, value);
            }
            #endregion
            #region DTChanNumber
            public DTChannel_Routing(IDeviceObject pIObj, int id, uint offset, int index, System.Reflection.FieldInfo fi)
                : base(pIObj, id, offset, index, fi) { }
            #endregion
            #region Object_Interface
            /// <summary>
            /// Equality depends on the argument's type. Another routing compares the whole word,
            /// and a ChannelCfg compares only card address, thread and ordinal. UInt16 and UInt32
            /// compare the word numerically, and a negative Int32 matches exactly when this
            /// reference is invalid. Null and any other type are unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj != null)
                {
                    if (obj is DTChannel_Routing)
                    {
                        if (this == obj)
                            return true;
                        DTChannel_Routing cn = obj as DTChannel_Routing;
                        return (cn.routing.Value == routing.Value);

                    }
                    else if (obj is ChannelCfg)
                    {
                        ChannelCfg ch = obj as ChannelCfg;
                        if (ch.CardAddress == CardAddress &&
                            ch.CardThreadID == CardThreadID &&
                            ch.IOOrdinal == IOOrdinal)
                            return true;
                    }
                    else switch (Type.GetTypeCode(obj.GetType()))
                        {
                            case TypeCode.UInt16:
                                return (routing.Value == Convert.ToUInt16(obj));
                            // Convert.ToUInt16 throws OverflowException for a UInt32 above 65535
                            // rather than returning false.
                            case TypeCode.UInt32:
                                return (routing.Value == Convert.ToUInt16(obj));
                            case TypeCode.Int32:
                                int result = Convert.ToInt32(obj);
                                // A negative Int32 stands for no channel, so it matches only an
                                // invalid reference.
                                if (result < 0)
                                    return (isValid == false);
                                return (routing.Value == result);
                        }
                }
                return false;
            }
            /// <summary>
            /// Every invalid reference hashes to -1 through HashCode.
            /// </summary>
            public override int GetHashCode()
            {
                return HashCode;
            }
            /// <summary>
            /// Valid references print as address:thread[ordinal], for example "3:2[5]".
            /// </summary>
            public override string ToString()
            {
                if (isValid)
                    return string.Format("{0}:{1}[{2}]", CardAddress, CardThreadID, IOOrdinal);
                else
                    return "Invalid";
            }
            #endregion
            #region DeviceObject_Overides
            public override edbDataTypeCode DataType
            {
                get => edbDataTypeCode.UInt16;
            }
            public override int BitSize
            {
                get => 16;
            }

            public override void Validate()
            {
            }

            /// <summary>
            /// Reading or writing the word leaves the object marked clean, since memory and stream
            /// then agree.
            /// </summary>
            public override void Read(System.IO.Stream stream)
            {
                routing.Read(stream);
                isDirty = false;
            }

            public override void Write(System.IO.Stream stream)
            {
                routing.Write(stream);
                isDirty = false;
            }

            /// <summary>
            /// Copies a channel reference from another object. Null invalidates, the same instance
            /// changes nothing, another routing copies the whole word, and a ChannelCfg fills all
            /// five fields. UInt16 and UInt32 set the word directly, a negative Int32 invalidates
            /// and a non-negative one is cast to ushort. Any other type is ignored.
            /// </summary>
            public override void Translate(object obj)
            {
                if (obj == null)
                    Invalidate();
                else if (this != obj)
                {
                    if (obj is DTChannel_Routing)
                    {
                        DTChannel_Routing cn = obj as DTChannel_Routing;
                        routing.Value = cn.routing.Value;
                    }
                    else if (obj is ChannelCfg)
                    {
                        ChannelCfg ch = obj as ChannelCfg;
                        // Unlike Equals, this also copies IOType and IODirection, so the stored
                        // word carries the full channel description.
                        routing[0] = ch.CardAddress;
                        routing[1] = ch.CardThreadID;
                        routing[2] = ch.IOOrdinal;
                        routing[3] = (uint)ch.IOType;
                        routing[4] = (uint)ch.IODirection;
                    }
                    else switch (Type.GetTypeCode(obj.GetType()))
                        {
                            case TypeCode.UInt16:
                                routing.Value = Convert.ToUInt16(obj);
                                break;
                            case TypeCode.UInt32:
                                routing.Value = Convert.ToUInt16(obj);
                                break;
                            case TypeCode.Int32:
                                int result = Convert.ToInt32(obj);
                                if (result < 0)
                                    Invalidate();
                                else
                                    routing.Value = (ushort)result;
                                break;
                        }
                }
            }

            /// <summary>
            /// Only address, thread and ordinal are set, to their all-ones values; the type and
            /// direction fields keep whatever they held.
            /// </summary>
            public override void Invalidate()
            {
                routing[0] = 0x1F; // card address is unknown
                routing[1] = 0x07; // thread address is unknown
                routing[2] = 0x0F; // I/O ordinal is unknown
            }
            #endregion
            #region Helpers
            /// <summary>
            /// Type and direction are ignored, so any word whose first three fields read 31, 7 and
            /// 15 counts as invalid.
            /// </summary>
            bool isValid
            {
                get => !(routing[0] == 0x1F && routing[1] == 0x07 && routing[2] == 0x0F);
            }

            /// <summary>
            /// Maps the 255 no-match result to null; otherwise returns the matched entry.
            /// </summary>
            IAcanthaIOChannelCfg getSelected(List<IAcanthaIOChannelCfg> list)
            {
                byte index = getSelectedIndex(list);
                return index == 255
                            ? null
                            : list[index];
            }
            /// <summary>
            /// Linear scan for the first channel with the same card address, thread and ordinal;
            /// type and direction are not compared. Returns 255 when nothing matches, including for
            /// an empty list.
            /// </summary>
            byte getSelectedIndex(List<IAcanthaIOChannelCfg> list)
            {
                byte cardAddress = (byte)routing[0];
                byte threadId = (byte)routing[1];
                byte ordinal = (byte)routing[2];
                for (int i = 0; i < list.Count; i++)
                {
                    IAcanthaIOChannelCfg ch = list[i];
                    if (ch.CardAddress == cardAddress && ch.CardThreadID == threadId && ch.IOOrdinal == ordinal)
                        return (byte)i;
                }
                return 255;
            }

            /// <summary>
            /// An in-range index copies that channel through Translate; any index not below the
            /// count invalidates.
            /// </summary>
            void setSelectedIndex(List<IAcanthaIOChannelCfg> list, byte index)
            {
                if (index < list.Count)
                    Translate(list[index]);
                else
                    Invalidate();
            }
            #endregion
        }

        /// <summary>
        /// Base for channel configuration objects. Subclasses supply their name string and packed
        /// channel word through vName and vChannel, and this class reads and writes the word's
        /// fields by index.
        /// </summary>
        public class ChannelCfg : DeviceObject, IAcanthaIOChannelCfg
        {
            #region Constructor
            /// <summary>
            /// Largest card address; SetParam(int) also stores it in place of an out-of-range
            /// address.
            /// </summary>
            const byte cardAddressMask = 0x1F;    // max 31 cards

            /// <summary>
            /// Field indexes into the channel bit field, whose widths in the subclasses are 8, 5,
            /// 3, 4, 3, 1, 4 and 2 bits in this order, 30 bits in all.
            /// </summary>
            protected const int channelIDCardType = 0;    // enum, uses 0 to 1
            protected const int channelIDCardAddr = 1;    // 0 to cardAddressMask, up to 32 cards allowed
            protected const int channelIDThread = 2;    // 0 to 7
            protected const int channelIDIOordinal = 3;    // 0 to 15
            protected const int channelIDIOType = 4;    // 0 to 7 
            protected const int channelIDIODir = 5;    // 0 or 1
            protected const int channelIDSCls = 6;    // sensor type code
            protected const int channelIDMode = 7;    // 0 to 3

            /// <summary>
            /// The base versions return null, so subclasses must override them. The constructor
            /// writes through vChannel, so that storage has to exist before the subclass
            /// constructor body runs.
            /// </summary>
            protected virtual DTANSIString vName => null;
            protected virtual DTBitFields<uint> vChannel => null;

            /// <summary>
            /// Starts the channel in an unused state: an invalid card type, the maximum card
            /// address, thread 15, the ordinal taken from idx (with a negative idx replaced by 0)
            /// and mode 1. Subclass constructors then call init to set the type and direction.
            /// </summary>
            public ChannelCfg(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                vChannel[channelIDCardType] = edbCardType.Invalid.GetValue(); // will force CVT to make this channel invalid
                vChannel[channelIDCardAddr] = cardAddressMask; // will force CVT to make this channel invalid
                vChannel[channelIDThread] = 15; // will force CVT to these channels being ignored
                vChannel[channelIDIOordinal] = (uint)((idx >= 0) ? idx : 0);
                vChannel[channelIDMode] = 1; // always start
            }
            #endregion
            #region Properties_From_Accantha_unsafe
            public string Name
            {
                get => vName.Value;
                set => vName.Value = value;
            }
            /// <summary>
            /// Falls back to App.GetDefaultName when the stored name is null or empty, so an
            /// unnamed analog input with Ordinal 2 shows the default analog input text followed by
            /// " #3".
            /// </summary>
            protected string objName
            {
                get
                {
                    string result = vName.Value;
                    return !string.IsNullOrEmpty(result)
                                ? result
                                : App.GetDefaultName(Ordinal, IOType, IODirection);
                }
            }
            public edbCardType CardType
            {
                get => (edbCardType)vChannel[channelIDCardType];
            }
            public byte CardAddress
            {
                get => (byte)(vChannel[channelIDCardAddr]);
            }
            public byte CardThreadID
            {
                get => (byte)(vChannel[channelIDThread]);
            }
            public byte IOOrdinal
            {
                get => (byte)(vChannel[channelIDIOordinal]);
            }
            [System.ComponentModel.Browsable(false)]
            public virtual edbChannelType IOType
            {
                get => (edbChannelType)(vChannel[channelIDIOType]);

            }
            [System.ComponentModel.Browsable(false)]
            public virtual edbDataDirection IODirection
            {
                get => (edbDataDirection)(vChannel[channelIDIODir]);
            }
            public virtual edbSensorClass SensorClass
            {
                get => (edbSensorClass)vChannel[channelIDSCls];
            }
            [System.ComponentModel.Browsable(false)]
            public virtual edbAOTrackMode Mode
            {
                get => (edbAOTrackMode)vChannel[channelIDMode];
                set => vChannel[channelIDMode] = value.GetValue();
            }
            #endregion
            #region IAcanthaIOChannelCfg_Interface
            /// <summary>
            /// A raw card type value of 0 marks telemetry data; every other value counts as
            /// hardware.
            /// </summary>
            public edbDataSource Source
            {
                get => ((int)CardType == 0) ? edbDataSource.Telemetry : edbDataSource.Hardware;
            }
            public IDeviceObject Handler => this;
            /// <summary>
            /// The low 16 bits of GetHashCode, which packs address, thread, ordinal, type and
            /// direction with the same widths as DTChannel_Routing's fields.
            /// </summary>
            public ushort Routing
            {
                get => (ushort)(GetHashCode());
            }
            /// <summary>
            /// Combines IOType and IODirection into one code. PID and Motor ignore direction, and
            /// any other type falls back to DI.
            /// </summary>
            public InternalIOType InternalType
            {
                get
                {
                    switch (IOType)
                    {
                        case edbChannelType.Discrete:
                            return (IODirection == edbDataDirection.Input) ? InternalIOType.DI : InternalIOType.DO;
                        case edbChannelType.Analog:
                            return (IODirection == edbDataDirection.Input) ? InternalIOType.AI : InternalIOType.AO;
                        case edbChannelType.Frequency:
                            return (IODirection == edbDataDirection.Input) ? InternalIOType.FI : InternalIOType.FO;
                        case edbChannelType.PID:
                            return InternalIOType.PID;
                        case edbChannelType.Motor:
                            return InternalIOType.Motor;
                    }
                    return InternalIOType.DI;
                }
            }
            #endregion
            #region Initialization
            /// <summary>
            /// Sets type and direction for a new channel and resets the sensor class to Unused and
            /// the mode to 1; subclass constructors call it after the base constructor.
            /// </summary>
            protected void init(edbChannelType chTyp, edbDataDirection dir)
            {
                vChannel[channelIDIOType] = chTyp.GetValue();
                vChannel[channelIDIODir] = dir.GetValue();
                vChannel[channelIDSCls] = edbSensorClass.Unused.GetValue();
                vChannel[channelIDMode] = 1; // start
            }
            public void SetParam(edbCardType cType)
            {
                vChannel[channelIDCardType] = cType.GetValue();
            }
            /// <summary>
            /// Addresses outside 0 to 31 are replaced by 31, so 40 and -1 both store 31.
            /// </summary>
            public void SetParam(int cardAddress)
            {
                vChannel[channelIDCardAddr] = (uint)((cardAddress >= 0 && cardAddress <= cardAddressMask) ? cardAddress : cardAddressMask);
            }
            /// <summary>
            /// Thread and ordinal are stored as given, with no range check in these setters.
            /// </summary>
            public void SetThreadID(int subAddress)
            {
                vChannel[channelIDThread] = (uint)subAddress;
            }
            public void SetIOOrdinal(int ordinal)
            {
                vChannel[channelIDIOordinal] = (uint)ordinal;
            }
            public void SetParam(edbSensorClass sCls)
            {
                vChannel[channelIDSCls] = sCls.GetValue();
            }
            #endregion
            #region Object_Overrides
            /// <summary>
            /// Walks up the parent chain and returns the first IOCardCfg it meets, or null when
            /// none is found before the top of the chain.
            /// </summary>
            static IOCardCfg _findOwner(IDeviceObject iObj)
            {
                while (iObj.Parent != null)
                {
                    if (iObj is IOCardCfg)
                        return iObj as IOCardCfg;
                    else
                        iObj = iObj.Parent;
                }
                return null;
            }

            /// <summary>
            /// Two channels are equal when card address, thread and ordinal match. Card type, I/O
            /// type and direction are not compared, and an argument that is not a ChannelCfg is
            /// never equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is ChannelCfg)
                {
                    if (obj == this)
                        return true;
                    ChannelCfg ch = obj as ChannelCfg;
                    if (ch.CardAddress == CardAddress &&
                        ch.CardThreadID == CardThreadID &&
                        ch.IOOrdinal == IOOrdinal)
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Packs the address into bits 0 to 4, the thread into 5 to 7, the ordinal into 8 to
            /// 11, IOType into 12 to 14 and direction into bit 15. For example address 3, thread 2,
            /// ordinal 5, an IOType value of 1 and a direction value of 0 give 3 + 64 + 1280 + 4096
            /// = 5443.
            /// </summary>
            public override int GetHashCode()
            {
                int code;
                code = CardAddress & 0x1F; // 5 bits
                code |= ((CardThreadID & 0x7) << 5); // 8 threads in 3 bits
                code |= ((IOOrdinal & 0xF) << 8); // max 16 channels on a card
                code |= (((byte)IOType & 0x7) << 12);
                code |= (((byte)IODirection & 0x1) << 15);
                return code;
            }

            /// <summary>
            /// Three formats: controller cards omit the address, thread 7 shows the address alone,
            /// and other threads add the thread in brackets after the address.
            /// </summary>
            public override string ToString()
            {
                if (CardType == edbCardType.Controller)
                    return string.Format("{0}[{1}] on {2}", ObjectName, IOOrdinal, CardType);
                else if (CardThreadID == 7)
                    return string.Format("{0}[{1}] on {2} @ {3}", ObjectName, IOOrdinal, CardType, CardAddress);

                return string.Format("{0}[{1}] on {2} @ {3}[{4}]", ObjectName, IOOrdinal, CardType, CardAddress, CardThreadID);
            }
            #endregion
        }

        /// <summary>
        /// Discrete input channel of 44 bytes: name, channel word, the active sense state and three
        /// padding bytes.
        /// </summary>
        class ChannelCfg_DI : ChannelCfg, IDiscreteIn
        {
            #region Constructor
            internal const int Sz = 44;
            [FieldSize(2, MAX_CHARS_CHANNELNAME)]
            DTANSIString name;
            [BitField(new int[] { 8, 5, 3, 4, 3, 1, 4, 2 })]
            DTBitFields<uint> channel;
            [ObjectID(9) /* edbDiscreteActiveState */]
            DTEnum<edbDiscreteActiveState> senseState;
            [FieldSize(1, 3)]
            DTBytes padding;

            protected override DTANSIString vName => name;
            protected override DTBitFields<uint> vChannel => channel;
            [System.ComponentModel.Browsable(false)]
            public override edbChannelType IOType => edbChannelType.Discrete;
            [System.ComponentModel.Browsable(false)]
            public override edbDataDirection IODirection => edbDataDirection.Input;
            public override edbSensorClass SensorClass => edbSensorClass.Unused;

            /// <summary>
            /// After the base set-up, init marks the channel as a discrete input, and the sense
            /// state starts as Closed.
            /// </summary>
            public ChannelCfg_DI(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                init(edbChannelType.Discrete, edbDataDirection.Input);
                senseState.Value = edbDiscreteActiveState.Closed;
            }

            /// <summary>
            /// Clamps a sense state beyond Closed back to Closed, and rewrites the raw type and
            /// direction fields as 0 whatever was read.
            /// </summary>
            public override void Validate()
            {
                base.Validate();
                if (senseState.Value > edbDiscreteActiveState.Closed)
                    senseState.Value = edbDiscreteActiveState.Closed;
                channel[channelIDIOType] = 0;
                channel[channelIDIODir] = 0;
            }
            #endregion
            #region Properties_From_IDiscreteIn
            public edbDiscreteActiveState State
            {
                get => senseState.Value;
                set => senseState.Value = value;
            }
            /// <summary>
            /// Always reports Standard and ignores assignment; the interface member has no backing
            /// storage.
            /// </summary>
            [System.ComponentModel.Browsable(false)]
            public edbInputDiscreteAction Mode
            {
                get => edbInputDiscreteAction.Standard;
                set
                {
                }
            }

            /// <summary>
            /// Uses the stored name or, when it is empty, the default discrete input name.
            /// </summary>
            public override string ObjectName => objName;
            #endregion
        }
        /// <summary>
        /// Discrete output counterpart of ChannelCfg_DI with the same 44-byte size, holding an
        /// output active state instead of a sense state.
        /// </summary>
        class ChannelCfg_DO : ChannelCfg, IDiscreteOut
        {
            #region Constructor
            internal const int Sz = 44;
            [FieldSize(2, MAX_CHARS_CHANNELNAME)]
            DTANSIString name;
            [BitField(new int[] { 8, 5, 3, 4, 3, 1, 4, 2 })]
            DTBitFields<uint> channel;
            [ObjectID(9) /* edbDiscreteOutputActiveState */]
            DTEnum<edbDiscreteOutputActiveState> data;
            [FieldSize(1, 3)]
            DTBytes padding;

            protected override DTANSIString vName => name;
            protected override DTBitFields<uint> vChannel => channel;
            [System.ComponentModel.Browsable(false)]
            public override edbChannelType IOType => edbChannelType.Discrete;
            [System.ComponentModel.Browsable(false)]
            public override edbDataDirection IODirection => edbDataDirection.Output;
            public override edbSensorClass SensorClass => edbSensorClass.Unused;

            /// <summary>
            /// Starts as a discrete output with the active state Energized.
            /// </summary>
            public ChannelCfg_DO(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                init(edbChannelType.Discrete, edbDataDirection.Output);
                data.Value = edbDiscreteOutputActiveState.Energized;
            }

            /// <summary>
            /// Forces the raw type field to 0 and the direction field to 1; the stored output state
            /// is not range-checked here.
            /// </summary>
            public override void Validate()
            {
                base.Validate();
                channel[channelIDIOType] = 0;
                channel[channelIDIODir] = 1;
            }
            #endregion
            #region Properties_From_IDiscreteOut
            public edbDiscreteOutputActiveState State
            {
                get => data.Value;
                set => data.Value = value;
            }
            public override string ObjectName => objName;
            #endregion
        }

        partial class ChannelCfg_AI : ChannelCfg, IAnalogIn
        {
            #region Constructor
            /// <summary>
            /// Analog input channel of 60 bytes. It holds raw input zero and span as integers,
            /// output zero and span as floats, and a factor that CalcFactor recomputes whenever any
            /// of those four changes.
            /// </summary>
            internal const int Sz = 60;
            [FieldSize(2, MAX_CHARS_CHANNELNAME)]
            DTANSIString name;
            [BitField(new int[] { 8, 5, 3, 4, 3, 1, 4, 2 })]
            DTBitFields<uint> channel;
            [ObjectID(2)]
            DTInt32 inputZero;
            [ObjectID(3)]
            DTInt32 inputSpan;
            [ObjectID(4)]
            DTSingle outputZero;
            [ObjectID(5)]
            DTSingle outputSpan;
            /// <summary>
            /// Unlike the four calibration fields, factor has no ObjectID attribute; it is kept in
            /// step through CalcFactor rather than edited directly.
            /// </summary>
            DTSingle factor;

            protected override DTANSIString vName => name;
            protected override DTBitFields<uint> vChannel => channel;

            /// <summary>
            /// Exposes the packed channel word directly, bypassing the typed accessors.
            /// </summary>
            public DTBitFields<uint> TestRef => channel;
            [System.ComponentModel.Browsable(false)]
            public override edbChannelType IOType => edbChannelType.Analog;
            [System.ComponentModel.Browsable(false)]
            public override edbDataDirection IODirection => edbDataDirection.Input;
            /// <summary>
            /// Hides the base SensorClass. Reads return the stored sensor class, and assignments
            /// are ignored.
            /// </summary>
            [System.ComponentModel.Browsable(false)]
            public new edbSensorClass SensorClass
            {
                get => base.SensorClass;
                set
                {
                }
            }
            #endregion
            #region Properties_From_IAnalogIn
            /// <summary>
            /// The float setters go through DTInt32.Translate to land in the integer field, while
            /// the InputZeroI and InputSpanI setters store integers directly; every setter then
            /// refreshes factor.
            /// </summary>
            [System.ComponentModel.Browsable(false)]
            public float InputZero
            {
                get => inputZero.Value;
                set
                {
                    inputZero.Translate(value);
                    CalcFactor(this);
                }
            }
            [ObjectID(2)]
            public int InputZeroI
            {
                get => inputZero.Value;
                set
                {
                    inputZero.Value = value;
                    CalcFactor(this);
                }
            }
            [System.ComponentModel.Browsable(false)]
            public float InputSpan
            {
                get => inputSpan.Value;
                set
                {
                    inputSpan.Translate(value);
                    CalcFactor(this);
                }
            }
            [ObjectID(3)]
            public int InputSpanI
            {
                get => inputSpan.Value;
                set
                {
                    inputSpan.Value = value;
                    CalcFactor(this);
                }
            }
            public float OutputZero
            {
                get => outputZero.Value;
                set
                {
                    outputZero.Value = value;
                    CalcFactor(this);
                }
            }
            public float OutputSpan
            {
                get => outputSpan.Value;
                set
                {
                    outputSpan.Value = value;
                    CalcFactor(this);
                }
            }
            #endregion
            #region Conversions_Methods
            /// <summary>
            /// Linear scaling from raw counts: subtract the input zero, multiply by factor and add
            /// the output zero. With inputZero 4000, factor 0.01 and outputZero 0, a raw 12000
            /// gives (12000 - 4000) × 0.01 + 0 = 80.
            /// </summary>
            public float ConvertRaw(int value)
            {
                return ((value - inputZero.Value) * factor.Value) + outputZero.Value;
            }
            #endregion
        }
    }
}
