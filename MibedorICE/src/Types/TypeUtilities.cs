using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Management;
using System.Speech.Synthesis;

using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Services.Directory;
using Mibedor.ICE.Services.Connection.CommChannel;
using Mibedor.ICE.Data.ObjectSupport;
using Mibedor.ICE.Data.Common;

namespace Mibedor.ICE.Types
{
    internal class IOTerminalData
    {
        private int ordinal;
        private IOBlockData block;
        private String boardName;
        private Rectangle rect;
        public int Ordinal { get { return ordinal; } }
        public IOBlockData Block { get { return block; } }
        public string BoardLabel { get { return boardName; } }
        /// <summary>
        /// The hit test is made against the scaled rectangle. Points passed in must therefore use
        /// the same scale as the one given to the constructor.
        /// </summary>
        public bool Contains(Point pt) { return rect.Contains(pt); }

        public IOTerminalData(int ord, IOBlockData pBlock, String desc, int x, int y, int w, int h, float scaler)
        {
            ordinal = ord;
            block = pBlock;
            boardName = desc;
            // The position and size are scaled as floats and then truncated toward zero, so the
            // hit area can shrink by up to one pixel on each edge. For example, a width of 10 at
            // scale 1.25 becomes 12.
            float fx = x * scaler;
            float fy = y * scaler;
            float fw = w * scaler;
            float fh = h * scaler;
            rect = new Rectangle((int)fx, (int)fy, (int)fw, (int)fh);
        }
    }

    /// <summary>
    /// indicates that the generated editor page is available to users only under option settings
    /// </summary>
    public class OptionalEditorPageAttribute : Attribute
    {
        public OptionalEditorPageAttribute()
        {
        }
    }


    /// <summary>
    /// indicates that the generated editor page is unavailable to users
    /// </summary>
    public class InhibitEditorPageAttribute : Attribute
    {
        public InhibitEditorPageAttribute()
        {
        }
    }


    /// <summary>
    /// to attach to any data property that should be excluded from being defined as DeviceInfo
    /// </summary>
    public class NonDeviceInfoAttribute : Attribute
    {
        public NonDeviceInfoAttribute()
        {
        }
    }


    /// <summary>
    /// This attribute will be used to convey to the InfoAdapter the size of the Info data packet with which it is
    /// is being associated to be defined as a device parameter. It is used to map a byte buffer to the device parameter, 
    /// so that byte order is not seriously an issue. The member being supplemented must be an array.
    /// 
    /// Options may specify an editor page other than the standard editor page generated for the member's data type
    /// </summary>
    public class FieldSizeAttribute : Attribute
    {
        public int ElementSize;
        public int ElementCount;
        public int ElementByteCount;
        public bool CanUserEditRows;

        public FieldSizeAttribute(int elementSize, int numElements)
        {
            this.ElementSize = elementSize;
            this.ElementCount = numElements;
            // The total byte size is fixed when the attribute is built. It is a plain product, so
            // elementSize 4 and numElements 8 give 32, and it is not updated if ElementSize or
            // ElementCount is changed later.
            this.ElementByteCount = elementSize * numElements;
            this.CanUserEditRows = true;
        }
        public FieldSizeAttribute(int elementSize, int numElements, bool canEdit)
        {
            this.ElementSize = elementSize;
            this.ElementCount = numElements;
            this.ElementByteCount = elementSize * numElements;
            this.CanUserEditRows = canEdit;
        }
    }


    /// <summary>
    /// This attribute is used to convey the storage space that is np allocated on the device for storage of the device array.
    /// Options for this attribute specify whether or not a Synchronize on Download Variable Record is expected for the device, whether
    /// or not the user can change the number of items managed by the device, and whether or not the user can change the order of items in the list.\
    /// To facilitate element management, the attribute can also specify the size of a single element. If not provided, assumed zero.
    /// </summary>
    public class DeviceArrayAttribute : Attribute
    {
        public Type Typ = null;
        public int ItemCapacity = 0;
        public CountSerializationType CountSerialization = CountSerializationType.None;
        public bool CanChangeCount = false;
        public bool CanMoveItems = false;
        public int DefaultByteSize = 0;

        public DeviceArrayAttribute(int itemCount, CountSerializationType serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        public DeviceArrayAttribute(Type t, int itemCount, CountSerializationType serializeCount, bool canChangeCount, bool canMoveItems)
        {
            Typ = t;
            ItemCapacity = itemCount;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        /// <summary>
        /// This overload leaves Typ null. The Type overloads leave DefaultByteSize at 0, so only
        /// one of the two is ever set by a constructor.
        /// </summary>
        public DeviceArrayAttribute(int itemCount, int itemSizeInBytes, CountSerializationType serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            DefaultByteSize = itemSizeInBytes;
            CountSerialization = serializeCount;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        public DeviceArrayAttribute(int itemCount, bool serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            // The bool overloads map true to All and false to None. There is no other mode they
            // can choose.
            CountSerialization = !serializeCount ? CountSerializationType.None : CountSerializationType.All;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        public DeviceArrayAttribute(Type t, int itemCount, bool serializeCount, bool canChangeCount, bool canMoveItems)
        {
            Typ = t;
            ItemCapacity = itemCount;
            CountSerialization = !serializeCount ? CountSerializationType.None : CountSerializationType.All;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
        public DeviceArrayAttribute(int itemCount, int itemSizeInBytes, bool serializeCount, bool canChangeCount, bool canMoveItems)
        {
            ItemCapacity = itemCount;
            DefaultByteSize = itemSizeInBytes;
            CountSerialization = !serializeCount ? CountSerializationType.None : CountSerializationType.All;
            CanChangeCount = canChangeCount;
            CanMoveItems = canMoveItems;
        }
    }


    /// <summary>
    /// The cross reference attribute is intended to hint as to the related object associated (by UnqueKey) with the type being defined. When doing data migration, this indicates
    /// the possible dependency established in the data model
    /// </summary>
    public class CrossReferenceAttribute : Attribute
    {
        public SectionCode RelatedSection;

        public CrossReferenceAttribute(SectionCode code)
        {
            this.RelatedSection = code;
        }
    }

    /// <summary>
    /// The type override attribute is applied to a property to indicate that the property type should be overridden to an actual type because
    /// the possible known types are complicated to determine within the object serializer base. For example, an enumeration is passed to the object
    /// serializer base as an unsigned integer type, but to the object serializer class, it is resolved to its actual type. This attribute is used
    /// to instruct the AdaptEditorPage function to use this override.
    /// </summary>
    public class TypeOverrideAttribute : Attribute
    {
        public Type SType;

        public TypeOverrideAttribute(Type t)
        {
            SType = t;
        }
    }


    /// <summary>
    /// This attribute is used to extend a field's range of sensor values that it takes on
    /// </summary>
    public class ExtendedFieldAttribute : Attribute
    {
        public bool ShowBaseField;
        public Object[] Objs;

        /// <summary>
        /// The params array is stored as given, with no check on its length or on its pair types.
        /// Readers rely on it holding alternating name and value entries.
        /// </summary>
        public ExtendedFieldAttribute(bool showBase, params Object[] nameDtPairs)
        {
            ShowBaseField = showBase;
            this.Objs = nameDtPairs;
        }
    }


    /// <summary>
    /// The object identifier attribute is intended to attribute to every type that should be included in the communication definition file.
    ///  For synthesized types like a block units primary attribute definition, they would neeed additional fields attached to them per member.
    /// </summary>
    public class ObjectIDAttribute : Attribute
    {
        public int DbID;
        public Services.Units.Category Category = Services.Units.Category.None;
        public byte BaseUnit = 0;
        public DeviceContext Context = DeviceContext.Generic;

        public ObjectIDAttribute(int id)
        {
            DbID = id;
        }
        public ObjectIDAttribute(int id, Services.Units.Category cat, byte baseUnit)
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
        public ObjectIDAttribute(int id, DeviceContext context, Services.Units.Category cat, byte baseUnit)
        {
            DbID = id;
            Context = context;
            Category = cat;
            BaseUnit = baseUnit;
        }
    }

    /// <summary>
    /// Some list objects are managed exclusively with the key (often the name of a sensor or category). For those objects, we must inhibit
    /// the Get Item function in the table editor, because we no longer have a key to pass to the item editor.
    /// </summary>
    public class AddByKeyOnlyAttribute : Attribute
    {
        public AddByKeyOnlyAttribute()
        {

        }
    }

    /// <summary>
    /// To convey the maximum number of characters that may be passed to a text string data type.
    /// </summary>
    public class StringLengthAttribute : Attribute
    {
        public int MaxCharacters;
        public StringLengthAttribute(int maxCharacters)
        {
            MaxCharacters = maxCharacters;
        }
    }
    /// <summary>
    /// This attribute is used to convey the name/value pairs associated with field, where multiple bits in a single field represent the
    /// state of multiple flags. The attribute is used by the editor to assign the correct combo box items
    /// </summary>    
    public class BitFlagsAttribute : Attribute
    {
        public bool ShowBaseField;
        public Object[] Objs;

        /// <summary>
        /// The entries are expected as alternating name and ordinal items. Nothing here checks that
        /// the count is even.
        /// </summary>
        public BitFlagsAttribute(bool showBase, params Object[] nameOrdinalPairs)
        {
            ShowBaseField = showBase;
            this.Objs = nameOrdinalPairs;
        }
    }

    /// <summary>
    /// The section code is used to direct each type's pivot. It identifies the type with a section code
    /// </summary>
    public class SectionCodeAttribute : Attribute
    {
        public SectionCode Code;
        public UInt32 NativeCode = 0;
        public UInt32 Offset = 0;
        public int MaxRecords = 0;
        public EditCode Edit = EditCode.ByUserKey;

        public SectionCodeAttribute(SectionCode sCode, UInt32 nCode)
        {
            this.Code = sCode;
            this.NativeCode = nCode;
        }
        public SectionCodeAttribute(SectionCode sCode, UInt32 nCode, int maxRec)
        {
            this.Code = sCode;
            this.NativeCode = nCode;
            this.MaxRecords = maxRec;
        }
        public SectionCodeAttribute(SectionCode sCode, UInt32 nCode, int maxRec, EditCode eCode)
        {
            this.Code = sCode;
            this.NativeCode = nCode;
            this.MaxRecords = maxRec;
            this.Edit = eCode;
        }
        public enum EditCode : int {None=0, ByVarKey, ByUserKey};
    }

    /// <summary>
    /// This attribute is intended to hint the generic editor page that the member is inheriting level up behaviors from its base device class.
    /// </summary>
    public class InheritLvlUpAttribute : Attribute
    {
        public InheritLvlUpAttribute()
        {

        }
    }

    /// <summary>
    /// The device pivot association attrbitue is assigned to all objects that are deep objects of a device pivot type. Based on the association to a type method,
    /// the priority admnistrator attempts opening the child pivots that are defined within the type and assigned this attribute.
    /// </summary>
    public class DevicePivotAssociationAttribute : Attribute
    {
        public DevicePivotAssociationAttribute()
        {

        }
    }

    /// <summary>
    /// To convey the sensor value with which an aggregate sensor group should be displayed
    /// </summary>
    public class SensorValueAttribute : Attribute
    {
        public edbSensorSelection Sensor;
        public SensorValueAttribute(edbSensorSelection sel)
        {
            this.Sensor = sel;
        }
    }


    /// <summary>
    /// This attribute is used in high code size devices to tell the adapters that underlying the definition is a session table entry. In those
    /// contexts, it is only the cue to the parameter query format, 
    /// </summary>
    public class DictionaryEntryAttribute : Attribute
    {
        public int QueryCode;
        public DictionaryEntryAttribute(int queryCode)
        {
            this.QueryCode = queryCode;
        }
    }


    /// <summary>
    /// Converter to convert ticks to minutes notation (09:30)
    /// </summary>
    class TicksToMinutesStringConverter : StringConverter
    {
        /// <summary>
        /// The tick rate of 15 per second is shared by ToMinutes and ToTicks. Both must change
        /// together, or values will not read back as the same ticks.
        /// </summary>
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

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A failed parse is reported through PostException and gives 0 ticks, not an
            // exception, so a bad entry silently becomes zero.
            UInt16 mer = 0;
            try
            {
                mer = ToTicks(value as String);
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }
            return mer;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The unboxing cast requires the value to be a boxed UInt16. Any other boxed integer
            // type throws InvalidCastException here.
            UInt16 mer = (UInt16)value;
            return ToMinutes(mer);
        }
        /// <summary>
        /// This returns the index of the first non-digit, or the length when every character is a
        /// digit. The separator may be any non-digit, so "9:30", "9.30" and "9 30" all split the
        /// same way. A leading sign or a leading space gives index 0, and parsing an empty string
        /// then throws.
        /// </summary>
        private static int _findSeparatorIndex(String data)
        {
            for (int i = 0; i < data.Length; i++)
                if (!Char.IsDigit(data[i]))
                    return i;
            return data.Length;
        }
        public static String ToMinutes(int ticks)
        {
            // At 15 ticks per second a minute holds 900 ticks. For example, 8550 ticks gives 9
            // minutes, a remainder of 450, and 30 seconds, shown as "9:30". Leftover ticks under
            // one second are dropped.
            int minutes = ticks / ticksPerMinute;
            ticks -= minutes * ticksPerMinute;
            int seconds = ticks / ticksPerSecond;
            return String.Format("{0}:{1:D2}", minutes, seconds);
        }
        public static UInt16 ToTicks(String str)
        {
            UInt16 result = 0;
            try
            {
                // A null string throws here, in the same way as bad text, and the catch reports it
                // and returns 0.
                int sep = _findSeparatorIndex(str);
                UInt16 minutes = UInt16.Parse(str.Substring(0, sep));
                UInt16 seconds = 0;
                // The position is moved past the single separator character. Anything after it
                // must parse as a number, so input such as "1:2:3" throws.
                sep++;
                if (sep < str.Length)
                    seconds = UInt16.Parse(str.Substring(sep, str.Length - sep));
                // Minutes and seconds are added without carrying, so "5:75" gives 5*900 + 75*15 =
                // 5625 ticks, the same as "6:15". A result above 65535 ticks overflows the checked
                // cast, so the catch posts it and 0 is returned.
                result = checked((UInt16)(minutes * ticksPerMinute + seconds * ticksPerSecond));
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }
            return result;
        }
    }


    /// <summary>
    /// Converter to convert values to seconds/minutes notation (seconds.minutes)
    /// This is a unique converter that takes ticks in the unsigned integer type and translates into a string representation like: 1.54, et.
    /// </summary>
    class TicksToSecondsStringConverter : StringConverter
    {
        /// <summary>
        /// This must match the tick rate used by TicksToMinutesStringConverter, so that one field
        /// reads the same under either converter.
        /// </summary>
        const int ticksPerSecond = 15;
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType.Equals(typeof(UInt16));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(string));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            UInt16 mer = 0;
            try
            {
                String str = value as String;
                int sep = _findSeparatorIndex(str);
                UInt16 whole = UInt16.Parse(str.Substring(0, sep));
                float fractional = 0.0f;
                sep++;
                if (sep < str.Length)
                {
                    String tStr = str.Substring(sep, str.Length - sep);
                    fractional = float.Parse(tStr);
                    for (int i = 0; i < tStr.Length; i++)
                        fractional *= .1f;
                }
                // The fraction is scaled by the number of digits typed, so "1.5" gives 1*15 +
                // 0.5*15 = 22 ticks after rounding, and "1.50" gives the same. The display form
                // shows hundredths, and rounding makes text written by ConvertTo read back as the
                // same tick count.
                mer = (UInt16)Math.Round(whole * ticksPerSecond + fractional * ticksPerSecond);
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }
            return mer;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            int ticks = (UInt16)value;
            int whole = ticks / ticksPerSecond;
            ticks -= whole * ticksPerSecond;
            // The remainder (0 to 14 ticks) is shown as hundredths of a second, truncated. For
            // example, 22 ticks gives whole 1 and remainder 7, 7*100/15 = 46, and the text "1.46".
            int fractional = ticks * 100 / ticksPerSecond;
            return String.Format("{0}.{1:D2}", whole, fractional);
        }
        private static int _findSeparatorIndex(String data)
        {
            for (int i = 0; i < data.Length; i++)
                if (!Char.IsDigit(data[i]))
                    return i;
            return data.Length;
        }
    }


    /// <summary>
    /// Converter to convert seconds to minutes notation (09:30)
    /// This converter limits the maximum value accessible to 1000, since the definition is in seconds command
    /// </summary>
    class SecondsToMinutesStringConverter : StringConverter
    {
        /// <summary>
        /// This is the upper limit on entered minutes. It keeps minutes*60 + 59 within UInt16
        /// (65535).
        /// </summary>
        const ushort maxMinutes = 1000;
        const int ticksPerSecond = 1;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType.Equals(typeof(UInt16));
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(string));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            UInt16 mer = 0;

            try
            {
                String str = value as String;
                int sep = _findSeparatorIndex(str);
                // The minutes are clamped to 1000 after parsing. A value above 65535 still throws
                // in Parse, so the catch posts it and the method returns 0.
                UInt16 minutes = Math.Min(maxMinutes, UInt16.Parse(str.Substring(0, sep)));
                UInt16 seconds = 0;
                sep++;
                if (sep < str.Length)
                {
                    String tStr = str.Substring(sep, str.Length - sep);
                    // The seconds are clamped to 59 so that they never carry into the minutes.
                    seconds = Math.Min(UInt16.Parse(tStr), (UInt16)59);
                }
                // Both parts are clamped before they are combined, so the largest result is
                // 1000*60 + 59 = 60059, which stays inside UInt16 and needs no wrap.
                mer = (UInt16)(minutes * 60 + seconds);
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }
            return mer;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            int ticks = (UInt16)value;
            int minutes = ticks / 60;
            // The remaining seconds are shown after the minutes, so 150 seconds reads as "2:30".
            // ConvertFrom takes "2:30" back as 150 seconds.
            return String.Format("{0}:{1:D2}", minutes, ticks - minutes * 60);
        }
        private static int _findSeparatorIndex(String data)
        {
            for (int i = 0; i < data.Length; i++)
                if (!Char.IsDigit(data[i]))
                    return i;
            return data.Length;
        }
    }

    class DiscoveryAttribute : Attribute
    {
        public Discovery DiscoveryInfo;

        public DiscoveryAttribute(DeviceClass dCls, string appId, uint minVersion,
            uint maxVersion, string title, string targetVersion)
        {
            // The Guid constructor throws FormatException when appId is not a valid GUID string.
            // Because this runs when the attribute is constructed, the error comes up only when
            // the attribute is read through reflection.
            DiscoveryInfo = new Discovery(dCls, new Guid(appId), minVersion, maxVersion, title, targetVersion);
        }
    }
}
