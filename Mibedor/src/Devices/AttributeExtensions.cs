using System;
using System.ComponentModel;
using System.Globalization;
using Mibedor.Devices.Hardware;

namespace Mibedor.Devices
{
    #region Editor display attributes

    // causes page to be optional in device browser
    public class OptionalEditorPageAttribute : Attribute
    {
        public OptionalEditorPageAttribute()
        {
        }
    }

    // prevents a device field from being shown on a view page
    public class InhibitEditorPageAttribute : Attribute
    {
        public InhibitEditorPageAttribute()
        {
        }
    }

    // inhibits DeviceInfor attributes from being displayed or serialized
    public class NonDeviceInfoAttribute : Attribute
    {
        public NonDeviceInfoAttribute()
        {
        }
    }

    public class FieldSizeAttribute : Attribute
    {
        public int ElementSize;
        public int ElementCount;
        public int ElementByteCount;
        public bool CanUserEditRows;

        /// <summary>
        /// Rows are editable by default. Use the three-argument form to lock them.
        /// </summary>
        public FieldSizeAttribute(int elementSize, int numElements)
        {
            ElementSize = elementSize;
            ElementCount = numElements;
            // The total byte count is the element size times the count. For example, 4-byte
            // elements with 10 of them give 40 bytes.
            ElementByteCount = elementSize * numElements;
            CanUserEditRows = true;
        }

        public FieldSizeAttribute(int elementSize, int numElements, bool canEdit)
        {
            ElementSize = elementSize;
            ElementCount = numElements;
            ElementByteCount = elementSize * numElements;
            CanUserEditRows = canEdit;
        }
    }

    public class DeviceArrayAttribute : Attribute
    {
        public Type Typ = null;
        // The max number of items in the array container 
        public int ItemCapacity = 0;
        // Specifies if the number of items is serialized
        public CountSerializationType CountSerialization = CountSerializationType.None;
        // specifies if the user is allowed to change the number of items
        public bool CanChangeCount = false;
        // specifies if the user is allowed to move array items (i.e. Inputs)
        public bool CanMoveItems = false;
        // If there is an overall serialized length requirement for the array,
        // specify that here
        public int DefaultByteSize = 0;

        /// <summary>
        /// Typ stays null and DefaultByteSize stays 0 in this form.
        /// </summary>
        public DeviceArrayAttribute(int itemCount, CountSerializationType serializeCount = CountSerializationType.None, bool canChangeCount = false, bool canMoveItems = false)
        {
            ItemCapacity = itemCount;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }

        public DeviceArrayAttribute(Type t, int itemCount, CountSerializationType serializeCount, bool canChangeCount = false, bool canMoveItems = false)
        {
            Typ = t;
            ItemCapacity = itemCount;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        /// <summary>
        /// Here the byte size is stored in DefaultByteSize, which holds the overall serialized
        /// length requirement rather than a per-item size.
        /// </summary>
        public DeviceArrayAttribute(int itemCount, int itemSizeInBytes, CountSerializationType serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            DefaultByteSize = itemSizeInBytes;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }

        /// <summary>
        /// true maps to CountSerializationType.Count and false to None. Typ stays null and
        /// DefaultByteSize stays 0.
        /// </summary>
        public DeviceArrayAttribute(int itemCount, bool serializeCount, bool canChangeCount = false, bool canMoveItems = false)
        {
            ItemCapacity = itemCount;
            CountSerialization = serializeCount ? CountSerializationType.Count : CountSerializationType.None;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }

        public DeviceArrayAttribute(Type t, int itemCount, bool serializeCount, bool canChangeCount, bool canMoveItems)
        {
            Typ = t;
            ItemCapacity = itemCount;
            CountSerialization = serializeCount ? CountSerializationType.Count : CountSerializationType.None;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }

        public DeviceArrayAttribute(int itemCount, int itemSizeInBytes, bool serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            DefaultByteSize = itemSizeInBytes;
            CountSerialization = serializeCount ? CountSerializationType.Count : CountSerializationType.None;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }

        /// <summary>
        /// A device whose item count varies stores the count before the items and lets it change;
        /// expansion alone lets the count change without storing it. Without flags the array is
        /// fixed.
        /// </summary>
        public DeviceArrayAttribute(Type t, int itemCount, bool deviceCountIsVariable = false, bool allowExpansion = false, bool canDeleteElement = false,
            int itemSizeInBytes = 0)
        {
            Typ = t;
            ItemCapacity = itemCount;
            DefaultByteSize = itemSizeInBytes;
            CountSerialization = deviceCountIsVariable ? CountSerializationType.Count : CountSerializationType.None;
            CanChangeCount = deviceCountIsVariable || allowExpansion;
            CanMoveItems = canDeleteElement;
        }

        /// <summary>
        /// The editor's form: the count is stored before the items, and deleting or inserting
        /// items lets the count change and the items move.
        /// </summary>
        public DeviceArrayAttribute(Type t, int itemCount, bool canEdit, bool canDel, bool canIns,
            CountSerializationType serializeCount = CountSerializationType.CountAll)
        {
            Typ = t;
            ItemCapacity = itemCount;
            CountSerialization = serializeCount;
            CanChangeCount = canDel || canIns;
            CanMoveItems = canDel || canIns;
        }
    }

    // For editor property grid display - used to set cross-reference key
    // must be placed before the key property
    public class CrossReferenceAttribute : Attribute
    {
        public SectionCode RelatedSection;

        public CrossReferenceAttribute(SectionCode code)
        {
            RelatedSection = code;
        }
    }

    // For editor property grid display - override property type
    public class TypeOverrideAttribute : Attribute
    {
        public Type SType;

        public TypeOverrideAttribute(Type t)
        {
            SType = t;
        }
    }

    // For editor property grid display - provides enum name/value pair for enum
    // property derived from integer type
    public class ExtendedFieldAttribute : Attribute
    {
        public bool ShowBaseField;
        public object[] Objs;

        /// <summary>
        /// The pairs are kept as one flat array in the order given, so the number of entries and
        /// their order must match what the reader expects.
        /// </summary>
        public ExtendedFieldAttribute(bool showBase, params object[] nameDtPairs)
        {
            ShowBaseField = showBase;
            Objs = nameDtPairs;
        }
    }

#pragma warning disable 1591
    public class ObjectIDAttribute : Attribute
    {
        public int DbID;
        public Units.Category Category = Units.Category.None;
        public byte BaseUnit = 0;
        public DeviceContext Context = DeviceContext.Hybrid;

        /// <summary>
        /// Category stays None, BaseUnit stays 0 and Context stays Hybrid unless another
        /// constructor sets them.
        /// </summary>
        public ObjectIDAttribute(int id)
        {
            DbID = id;
        }

        public ObjectIDAttribute(int id, Units.Category cat, byte baseUnit)
        {
            DbID = id;
            Category = cat;
            BaseUnit = baseUnit;
        }

        public ObjectIDAttribute(int id, DeviceContext context)
        {
            DbID = id;
            Context = context;
        }
        public ObjectIDAttribute(int id, DeviceContext context, Units.Category cat, byte baseUnit)
        {
            DbID = id;
            Context = context;
            Category = cat;
            BaseUnit = baseUnit;
        }
    }

    // For editor editing - used devices whose device class requires its dictionary ID
    // as its key at the time a new device is added to the schematic
    public class AddByKeyOnlyAttribute : Attribute
    {
        public AddByKeyOnlyAttribute()
        {
        }
    }

    // For editor property grid display - specifies max number of characters
    // displayed in the property grid for a string property
    public class StringLengthAttribute : Attribute
    {
        public int MaxCharacters;

        public StringLengthAttribute(int maxCharacters)
        {
            MaxCharacters = maxCharacters;
        }
    }

    // For editor property grid display - bool options for array element
    // Expects arguments in the pattern of name, ordinal value pair
    public class BitFlagsAttribute : Attribute
    {
        public bool ShowBaseField;
        public object[] Objs;

        /// <summary>
        /// Entries alternate between a name and an ordinal in one flat array, so their order
        /// matters.
        /// </summary>
        public BitFlagsAttribute(bool showBase, params object[] nameOrdinalPairs)
        {
            ShowBaseField = showBase;
            Objs = nameOrdinalPairs;
        }
    }


    // Specifies a section's dictionary query code as well as it's NetB native code
    public class SectionCodeAttribute : Attribute
    {
        public SectionCode Code;
        public uint NativeCode = 0;
        public uint Offset = 0;
        public int MaxRecords = 0;
        public EditCode Edit = EditCode.ByUserKey;

        /// <summary>
        /// MaxRecords defaults to 0 and Edit defaults to ByUserKey unless another constructor sets
        /// them.
        /// </summary>
        public SectionCodeAttribute(SectionCode sCode, uint nCode)
        {
            Code = sCode;
            NativeCode = nCode;
        }

        public SectionCodeAttribute(SectionCode sCode, uint nCode, int maxRec)
        {
            Code = sCode;
            NativeCode = nCode;
            MaxRecords = maxRec;
        }

        public SectionCodeAttribute(SectionCode sCode, uint nCode, int maxRec, EditCode eCode)
        {
            Code = sCode;
            NativeCode = nCode;
            MaxRecords = maxRec;
            Edit = eCode;
        }

        public enum EditCode {None, ByVarKey, ByUserKey};
    }

    public class InheritLvlUpAttribute : Attribute
    {
        public InheritLvlUpAttribute()
        {
        }
    }

    public class DevicePivotAssociationAttribute : Attribute
    {
        public DevicePivotAssociationAttribute()
        {
        }
    }

    public class SensorValueAttribute : Attribute
    {
        public edbSensorSelection Sensor;

        public SensorValueAttribute(edbSensorSelection sel)
        {
            Sensor = sel;
        }
    }
#pragma warning restore 1591



    // For editor field details - reference to a lookup table for dictionary id
    // and name entries. Using this attibute means that the associated field is
    // treated as an enum
    public class DictionaryEntryAttribute : Attribute
    {
        public int QueryCode;

        public DictionaryEntryAttribute(int queryCode)
        {
            QueryCode = queryCode;
        }
    }

    public class BitFieldAttribute : Attribute
    {
        public struct Group
        {
            public int Offset;
            public int Size;
            internal Group(int ofs, int sz) { Offset = ofs; Size = sz; }
        };
        public Group[] Groups;
        /// <summary>
        /// Each group starts where the previous one ended. For example, sizes (3, 5, 8) give
        /// offsets 0, 3 and 8, covering 16 bits. With no sizes, Groups stays null.
        /// </summary>
        public BitFieldAttribute(params int[] bits)
        {
            // An empty or null size list leaves Groups null, so readers must check it before
            // indexing.
            if(bits != null && bits.Length > 0)
            {
                Groups = new Group[bits.Length];
                int ofs = 0;
                for(int n = 0; n < bits.Length; n++)
                {
                    int sz = bits[n];
                    Groups[n] = new Group(ofs, sz);
                    ofs += sz;
                }
            }
        }
    }

    #endregion

    #region Type converters

    /// <summary>
    /// Stores tick counts as UInt16 and shows them as "m:ss" text. The hardware counts 15 ticks per
    /// second, so one minute is 900 ticks.
    /// </summary>
    internal class TicksToMinutesStringConverter : StringConverter
    {
        const int ticksPerSecond = 15;
        const int ticksPerMinute = ticksPerSecond * 60;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType.Equals(typeof(UInt16));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(string));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            UInt16 outVal = 0;

            try
            {
                // ToTicks catches its own errors, so a bad string comes back here as 0 rather than
                // raising an exception.
                outVal = ToTicks(value as string);
            }
            catch (Exception ex)
            {
                XPlatformInterconnect.PostException(ex, true);
            }
            return outVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The value must be a boxed UInt16. Unboxing any other numeric type throws
            // InvalidCastException.
            var ticks = (UInt16) value;
            return ToMinutes(ticks);
        }

        /// <summary>
        /// Returns the index of the first non-digit, or the length when the text is all digits. A
        /// leading non-digit gives an empty minutes field, which makes Parse throw.
        /// </summary>
        private static int _findSeparatorIndex(string data)
        {
            for (int n = 0; n < data.Length; n++)
                if (!char.IsDigit(data[n]))
                    return n;

            return data.Length;
        }

        public static string ToMinutes(int ticks)
        {
            // Ticks below a whole second are dropped. For example, 1000 ticks is 1 minute with 100
            // left over; 100 / 15 = 6 seconds, so it shows "1:06".
            int min = ticks / ticksPerMinute;
            ticks -= (min * ticksPerMinute);
            int sec = ticks / ticksPerSecond;
            return string.Format("{0}:{1:D2}", min, sec);
        }

        /// <summary>
        /// Any non-digit separates minutes from seconds, so "2:30" and "2.30" both give 2*900 +
        /// 30*15 = 2250 ticks. Empty, null or non-numeric text posts the exception and returns 0.
        /// </summary>
        public static UInt16 ToTicks(string str)
        {
            UInt16 rv = 0;

            try
            {
                int sepIdx = _findSeparatorIndex(str);
                var min = UInt16.Parse(str.Substring(0, sepIdx));
                UInt16 sec = 0;
                sepIdx++;
                if (sepIdx < str.Length)
                    sec = UInt16.Parse(str.Substring(sepIdx, str.Length - sepIdx));

                // The cast is checked, so a value above 65535 ticks (72:48) posts the overflow and
                // returns 0. The seconds part is not limited to 59, so "0:90" gives 1350 ticks.
                rv = checked((UInt16)(min * ticksPerMinute + sec * ticksPerSecond));
            }
            catch (Exception ex)
            {
                XPlatformInterconnect.PostException(ex, true);
            }
            return rv;
        }

    }

    /// <summary>
    /// Stores tick counts as UInt16 and shows them as seconds with two decimal places, at 15 ticks
    /// per second.
    /// </summary>
    internal class TicksToSecondsStringConverter : StringConverter
    {
        const int ticksPerSecond = 15;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType.Equals(typeof(UInt16));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(string));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            UInt16 outVal = 0;

            try
            {
                string str = value as string;
                // Any non-digit separates whole seconds from the fraction. A null string throws
                // here and ends up as 0.
                int sepIdx = _findSeparatorIndex(str);
                var sec = UInt16.Parse(str.Substring(0, sepIdx));
                float part = 0;
                sepIdx++;
                if (sepIdx < str.Length)
                {
                    string partStr = str.Substring(sepIdx, str.Length-sepIdx);
                    part = float.Parse(partStr);
                    // Scales the parsed digits down by one decimal place per digit, so "2.5" gives
                    // a fraction of 0.5 and "2.05" gives 0.05.
                    for(int n = 0; n < partStr.Length; n++)
                        part *= 0.1f;
                }

                // Partial ticks are rounded, so the text ConvertTo shows reads back as the same
                // count. For example, "2.46" gives 30 + 6.9 = 36.9, which is stored as 37.
                outVal = (UInt16) Math.Round(sec*ticksPerSecond + part*ticksPerSecond);
            }
            catch (Exception ex)
            {
                XPlatformInterconnect.PostException(ex, true);
            }
            return outVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var ticks = (int) (UInt16) value;
            int sec = ticks / ticksPerSecond;
            ticks -= (sec * ticksPerSecond);

            // A remainder of 0 to 14 ticks gives 0 to 93 hundredths. For example, 37 ticks is 2
            // seconds with 7 left over; 7*100/15 = 46, so it shows "2.46".
            int decimalSec = ticks*100/ticksPerSecond; // times 100 will include preceding zeros needed for desired output format

            return string.Format("{0}.{1:D2}", sec, decimalSec);
        }

        private static int _findSeparatorIndex(string data)
        {
            for (int n = 0; n < data.Length; n++)
                if (!char.IsDigit(data[n]))
                    return n;

            return data.Length;
        }

    }

    /// <summary>
    /// Stores a count of seconds as UInt16 and lets the user enter it as minutes with optional
    /// seconds.
    /// </summary>
    internal class SecondsToMinutesStringConverter : StringConverter
    {
        const UInt16 maxMinutes = 1000;
        const int ticksPerSecond = 1;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType.Equals(typeof(UInt16));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(string));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            UInt16 outVal = 0;

            try
            {

                string str = value as string;
                int sepIdx = _findSeparatorIndex(str);
                // Minutes are capped at 1000, so the result is at most 1000*60 + 59 = 60059, which
                // always fits in a UInt16.
                var min = Math.Min(maxMinutes, UInt16.Parse(str.Substring(0, sepIdx)));
                UInt16 sec = 0;
                sepIdx++;
                if (sepIdx < str.Length)
                {
                    string secStr = str.Substring(sepIdx, str.Length - sepIdx);
                    // Seconds above 59 are clamped to 59 instead of carrying into minutes. For
                    // example, "5:75" gives 5*60 + 59 = 359.
                    sec = Math.Min(UInt16.Parse(secStr),(UInt16) 59);
                }

                // For example, "5:30" gives 330 seconds.
                outVal = (UInt16)(min * 60 + sec);
            }
            catch (Exception ex)
            {
                XPlatformInterconnect.PostException(ex, true);
            }
            return outVal;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var ticks = (int)(UInt16)value;
            // Leftover seconds are shown after the minutes, so 330 seconds displays as "5:30".
            int min = ticks / 60;

            return string.Format("{0}:{1:D2}", min, ticks - min * 60);
        }

        private static int _findSeparatorIndex(string data)
        {
            for (int n = 0; n < data.Length; n++)
                if (!char.IsDigit(data[n]))
                    return n;

            return data.Length;
        }

    }

    #endregion

    /// <summary>
    /// Wraps the discovery data into a Discovery object when the attribute is constructed.
    /// </summary>
    internal class DiscoveryAttribute : Attribute
    {
        public Discovery DiscoveryInfo;

        /// <summary>
        /// appId must be a GUID string. Guid throws when it is null or malformed, and it does so
        /// whenever the attribute is instantiated by reflection, not at compile time.
        /// </summary>
        public DiscoveryAttribute(DeviceClass dCls, string appId,
            uint minVersion, uint maxVersion, string title, string targetVersion)
        {
            DiscoveryInfo = new Discovery(dCls, new Guid(appId),
                minVersion, maxVersion, title, targetVersion);
        }
    }

    internal class IOChannelAttribute : Attribute
    {
        public string Name;
        public edbSensorClass SCls;
        public int IOZero;
        public int IOSpan;
        public float EUZero;
        public float EUSpan;

        public IOChannelAttribute(string pName,
            edbSensorClass sCls,
            int iZero, int iSpan,
            float eZero, float eSpan)
        {
            Name = pName;
            SCls = sCls;
            IOZero = iZero;
            IOSpan = iSpan;
            EUZero = eZero;
            EUSpan = eSpan;
        }
    }
}
