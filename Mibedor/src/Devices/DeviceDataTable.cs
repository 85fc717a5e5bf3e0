/*
 * Keeps a per-type, per-object description of the columns a device-data grid shows, built by
 * reflecting over the public properties of a row type, and persists each table's column layout
 * (width, visibility, position, access level, user header text) in a shared view-configuration
 * stream. GetDataTable caches one table per identity; its constructor reflects the columns,
 * attaches saved or newly created layout entries by index, then builds the sorted visible and
 * user-level column lists. Initialize must run before tables are built so saved layouts can be
 * found, and Shutdown writes every layout back only when something marked the static dirty flag.
 * Column objects read, convert units on, write and format property values for display and editing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.Devices.Dictionaries;
using Mibedor.Devices.Drawing;
using Mibedor.Devices.Utilities;


namespace Mibedor.Devices
{
	class DeviceDataTable
	{

        #region Serialization

        /// <summary>
        /// One saved layout per table, keyed by Identity. The stream layout is objectID, title,
        /// identity, visible flag, access level, column count, then each column, and the reading
        /// constructor and Write must keep that same order.
        /// </summary>
        public class SerializationInfo
        {
            /// <summary>
            /// Saved layout of a single column; Ordinal is its index in the owning Columns array,
            /// and that index is how it is matched to a DeviceDataTable.Column in allColumns.
            /// </summary>
            public class Column
            {
                const string emptyString = "nullUserText";

                private int ordinal;

                private int      objectID;
                public  int ObjectID { get { return objectID; } }

                private float width;
                public float Width { get { return width; } set { width = value; } }

                private bool visible;
                [System.ComponentModel.Browsable(false)] public bool Visible { get { return visible; } set { visible = value; } }

                private int postion;
                [System.ComponentModel.Browsable(false)] public int Position { get { return postion; } set { postion = value; } }

                private UserAccess level;
                public UserAccess Level { get { return level; } set { level = value; } }

                private string userText;
                public string UserText { get { return userText; } set { userText = value; } }

                public int Ordinal { get { return ordinal; } }

                /// <summary>
                /// Reads fields in exactly the order Write emits them: objectID, width, visible,
                /// position, level, userText.
                /// </summary>
                public Column(int pOrdinal, Stream stream)
                {
                    ordinal   = pOrdinal;
                    objectID  = Serialization.ReadInt32(stream);
                    width     = Serialization.ReadSingle(stream);
                    visible   = Serialization.ReadBoolean(stream);
                    postion   = Serialization.ReadInt32(stream);
                    level     = (UserAccess)Serialization.ReadEnum(stream, typeof(UserAccess));
                    userText  = Serialization.ReadString(stream);

                    // An empty saved header text is held as null so ToString and HeaderText fall
                    // back to the language name.
                    if (String.IsNullOrEmpty(userText)) userText = null;
                }


                /// <summary>
                /// Used for new entries; width stays at zero and position at zero, and level takes
                /// the enum's default until AutoSize, Sync or the user change them.
                /// </summary>
                public Column (int pOrdinal, DeviceDataTable.Column col)
                {
                    ordinal  = pOrdinal;
                    objectID = col.ObjectID;
                    visible  = true;
                }

                /// <summary>
                /// Defaults to a width of 10 and visible; position, level and user text keep their
                /// defaults.
                /// </summary>
                public Column(int pOrdinal, int pObjectID)
                {
                    ordinal  = pOrdinal;
                    objectID = pObjectID;
                    width    = 10.0f;
                    visible  = true;
                }

                public void Write(Stream stream)
                {
                    Serialization.Write(objectID, stream);
                    Serialization.Write(width, stream);
                    Serialization.Write(visible, stream);
                    Serialization.Write(postion, stream);
                    Serialization.Write(level, stream);
                    Serialization.Write(userText, stream);
                }

                public override string ToString()
                {
                    // Shows the user's header text when set, otherwise the language name, followed
                    // by the access level, e.g. "Flow Rate (Operator)".
                    return String.Format("{0} ({1})", (String.IsNullOrEmpty(userText) ? Language.Name(objectID) : userText), level);
                }
            }

            private int    objectID;
            private string title;
            /// <summary>
            /// Reads fall back to the language name for the object when no title is stored; writing
            /// an empty string stores null so the fallback applies again.
            /// </summary>
            public  string Title { get { return (String.IsNullOrEmpty(title) ? Language.Name(objectID) : title); }  set { title = (String.IsNullOrEmpty(value) ? null : value); } }

            public  int ObjectID { get { return objectID; } }

            public  string Desc { get { return Language.Desc(objectID); } }

            public  bool   Visible;
            public  UserAccess Level;
            
            private string identity;
            public  string Identity { get { return identity; } }

            /// <summary>
            /// A public array field, so _mapSerializationToColumns can resize it in place with
            /// Array.Resize by reference; Write requires it to be non-null.
            /// </summary>
            public  Column[] Columns;

            public SerializationInfo(int pObjectID, string pIdentiy)
            {
                this.objectID = pObjectID;
                this.identity = pIdentiy;
            }


            /// <summary>
            /// Rebuilds the layout in the order Write wrote it; each column gets its array index as
            /// its ordinal.
            /// </summary>
            public SerializationInfo(Stream stream)
            {
                objectID    = Serialization.ReadInt32(stream);
                title       = Serialization.ReadString(stream);
                identity    = Serialization.ReadString(stream);
                Visible     = Serialization.ReadBoolean(stream);
                Level       = (UserAccess)Serialization.ReadEnum(stream, typeof(UserAccess));
                
                int count   = Serialization.ReadInt32(stream);

                Columns     = new Column[count];

                for (int i=0; i<count; i++)
                    Columns[i] = new Column(i, stream);
            }

            /// <summary>
            /// The identity joins the assembly-qualified type name and the object ID with a hyphen,
            /// so the same type under two object IDs yields two separate layouts.
            /// </summary>
            public static string CreateIdentity(Type type, int objectID)
            {
                return String.Format("{0}-{1}", type.AssemblyQualifiedName, objectID);
            }

            public void Write(Stream stream)
            {
                Serialization.Write(objectID, stream);
                Serialization.Write(title,    stream);
                Serialization.Write(identity, stream);
                Serialization.Write(Visible,  stream);
                Serialization.Write(Level,    stream);

                // The count is written before the columns so the reading constructor knows how
                // many Column entries follow.
                Serialization.Write(Columns.Length, stream);

                for (int i = 0; i < Columns.Length; i++)
                    Columns[i].Write(stream);
            }

            public override string ToString()
            {
                return identity;
            }
        }
 
        /// <summary>
        /// Shared by all tables: set whenever a layout is created, resized or changed through
        /// SetDirty, and cleared by Initialize and Shutdown.
        /// </summary>
        private static bool isSerializationDirty = false;
        #endregion

        private Type                                                    objectType;
        private int                                                     objectID;
        public string Title                                             { get { return serialization.Title; } }
        public  Type                                                    ObjectType              { get { return objectType; } }

        private IDeviceApplication                                      iApp;
        public  IDeviceApplication                                      App                     { get { return iApp; } }

        /// <summary>
        /// Process-wide cache of built tables; entries are added by GetDataTable and looked up by
        /// layout identity.
        /// </summary>
        private static List<DeviceDataTable>                            tables = new List<DeviceDataTable>();


        private Drawing.IPalette                                        iPalette;

        /// <summary>
        /// Every reflected column in property order, with array properties already expanded; its
        /// indexes are the ordinals saved in the layout.
        /// </summary>
        private Column[]                                                allColumns;
        /// <summary>
        /// Visible columns whose saved access level is at or below the current user access, in
        /// position order.
        /// </summary>
        private Column[]                                                userColumns;
        /// <summary>
        /// All visible columns in position order, regardless of access level.
        /// </summary>
        private Column[]                                                visibleColumns;

        private SerializationInfo                                       serialization;

        private bool                                                    isNew;

        public bool HasColumnConfig                                     { get { return (this.serialization != null); } }

        public bool IsNew                                               { get { return this.isNew; } }
        public bool Visible                                             { get { return this.serialization.Visible; } }
      
        /// <summary>
        /// Returns the cached table whose layout identity matches, otherwise builds, caches and
        /// returns a new one. A SystemException thrown while building is posted and the caller gets
        /// null, so callers must handle a null table.
        /// </summary>
        public static DeviceDataTable GetDataTable(IDeviceApplication pIApp, int pObjectID, Type type, Drawing.IPalette pPalette)
        {
            string identity = SerializationInfo.CreateIdentity(type, pObjectID);

            for (int i = 0; i < tables.Count; i++)
                if (tables[i].serialization.Identity == identity)
                    return tables[i];

            try
            {
                DeviceDataTable tbl = new DeviceDataTable(pIApp, pObjectID, type, pPalette, identity);
                tables.Add(tbl);
                return tables[tables.Count - 1];
            }
            catch (SystemException exc)
            {
                XPlatformInterconnect.PostException(exc);
            }

            return null;
        }


        /// <summary>
        /// The steps run in a fixed order: columns must exist before saved layout entries can be
        /// matched to them by index, and the sorted lists need the layout to be attached.
        /// </summary>
        private DeviceDataTable(IDeviceApplication pIApp, int pObjectID, Type type, Drawing.IPalette pPalette, string identity)
        {
            this.iPalette = pPalette;

            this.iApp          = pIApp;
            this.objectType    = type;

            this.objectID      = pObjectID;

            _getColumns(this, type);
            _mapSerializationToColumns(this, identity);

            _getColumnGroups(this);

            // Set after the layout step, so even when that step calls AutoSize (which clears the
            // flag) a freshly built table reports IsNew until AutoSize is called again.
            this.isNew = true;
        }

        #region Serialization Initialize/Shutdown


        /// <summary>
        /// Null until Initialize reads a non-empty stream or the first new layout is created.
        /// </summary>
        public static List<SerializationInfo> ViewConfiguration { get { return viewInfo; } }


        /// <summary>
        /// Marks the configuration for saving at Shutdown and, when a cached table owns this exact
        /// layout instance, rebuilds that table's sorted and user column lists so position,
        /// visibility or level edits take effect.
        /// </summary>
        public static  void          SetDirty(SerializationInfo si)
        {
            isSerializationDirty = true;

            for (int i = 0; i < tables.Count; i++)
                if (tables[i].serialization == si)
                {
                    _getColumnGroups(tables[i]);
                    return;
                }
        }

        static List<SerializationInfo> viewInfo;


        /// <summary>
        /// Loads all saved layouts from the view-configuration stream and returns how many were
        /// read. A null or empty stream leaves viewInfo untouched and returns 0; the stream is
        /// closed in either case and the dirty flag is cleared.
        /// </summary>
        public static int Initialize()
        {
            int count = 0;

            Stream stream = XPlatformInterconnect.GetViewConfigurationStream();

            if (stream != null && stream.Length > 0)
            {
                viewInfo = new List<SerializationInfo>();

                // The stream starts with the layout count, followed by that many SerializationInfo
                // records.
                count = Serialization.ReadInt32(stream);

                for (int i = 0; i < count; i++)
                    viewInfo.Add(new SerializationInfo(stream));
            }

            if (stream != null) stream.Close();

            isSerializationDirty = false;

            return count;
        }


        /// <summary>
        /// Writes the count and every layout back to the view-configuration stream, but only when
        /// layouts exist and something has marked them dirty; the dirty flag is cleared afterwards
        /// either way.
        /// </summary>
        public static void Shutdown()
        {
            if (viewInfo != null && isSerializationDirty)
            {
                Stream stream = XPlatformInterconnect.GetViewConfigurationStream();

                if (stream != null)
                {
                    Serialization.Write(viewInfo.Count, stream);

                    for (int i = 0; i < viewInfo.Count; i++)
                        viewInfo[i].Write(stream);

                    stream.Close();
                }
            }

            isSerializationDirty = false;
        }

        #endregion

        /// <summary>
        /// Describes one grid column bound to a property of the row type, optionally one element of
        /// an array property. Its width and header text live in the attached layout entry, so Sync
        /// must be called before Width or HeaderText are used.
        /// </summary>
        public class Column
        {
                    public int       ObjectID        { get { return this.objectID; } }

            private SerializationInfo.Column         si;


            public  float       Width           { 
                                                    get { return si.Width; }
                                                    // Setting the same width is a no-op; a different
                                                    // width is stored in the layout entry and the header
                                                    // lines are re-wrapped for it.
                                                    set { if (si.Width != value) _createHeaderSplit(this, value); } 
                                                }

            private string[]    headerSplit;


            /// <summary>
            /// User text overrides everything; temperature and pressure columns append the user's
            /// chosen unit text, e.g. "Flow Temperature (degF)", and other columns use the plain
            /// language name.
            /// </summary>
            public string       HeaderText      
                                                {
                                                    get 
                                                    {
                                                        if (!String.IsNullOrEmpty(si.UserText)) return si.UserText;

                                                        switch (unitCategory)
                                                        {
                                                            case Units.Category.Temperature: return String.Format("{0} ({1})", Language.Name(this.objectID, owner.iApp, this.context), BaseUserPreferences.UnitsText(Units.Category.Temperature));
                                                            case Units.Category.Pressure: return String.Format("{0} ({1})", Language.Name(this.objectID, owner.iApp, this.context), BaseUserPreferences.UnitsText(Units.Category.Pressure));
                                                        }

                                                        return Language.Name(this.objectID, owner.iApp, this.context); 
                                                    }
                                                }
            public string[]     HeaderSplit 
                                                {
                                                    get { return headerSplit; }
                                                }

            public string       Description     { get { return Language.Desc(this.objectID, this.context); } }

            public PropertyInfo PInfo           { get { return this.pi; } }

            public ADeviceDictionary Dictionary { get { return this.dictionary; } }

            public Units.Category UnitCategory  { get { return this.unitCategory; } }

            public byte         BaseUnits       { get { return this.baseUnits; } }

            public bool         IsArray         { get { return this.isArray; } }

            public bool         IsSingleton     { get { return this.singleton; } }


            public Type         ElementType     { get { return this.elementType; } }
            public DeviceContext Context        { get { return this.context; } }

            /// <summary>
            /// True when the element type is IVariableAttribute itself or implements an interface
            /// with that name.
            /// </summary>
            public bool IsVariableAttribute { get { return elementType.Equals(typeof(IVariableAttribute)) || elementType.GetInterface(typeof(IVariableAttribute).Name) != null; } }

            private EditType editType;
            public  EditType EditType       { get { return this.editType; } }

            public bool IsDropList          { get { return editType == EditType.DropKeyList || editType == EditType.DropDownDictionary; } }   

            public enum OrderingType    { None, Ascending, Decending };

            private int                 objectID        = -1;
            private DeviceDataTable       owner;

            private SectionCode         xrefSection     = SectionCode.Invalid;
            /// <summary>
            /// Element index within an array or DTSingles property, or -1 when the column shows the
            /// whole property value.
            /// </summary>
            private int                 arrayIndex      = -1;
            private bool                singleton       = true;
            private PropertyInfo        pi;
            private ADeviceDictionary   dictionary      = null;
            private Units.Category      unitCategory    = Units.Category.None;
            private byte                baseUnits       = 0;     
            private bool                isArray         = false;
            private Object[]            attributes;
            private Type                elementType;
            /// <summary>
            /// Set only when the property carries a TypeConverterAttribute naming a type whose
            /// direct base is StringConverter; used by GetValueText for value columns.
            /// </summary>
            System.ComponentModel.StringConverter strConverter = null;
           
            private DeviceContext       context;

            /// <summary>
            /// Attaches the saved layout entry and recomputes header lines for its stored width.
            /// </summary>
            internal void Sync(SerializationInfo.Column col)
            {
                this.si = col;
                _createHeaderSplit(this, si.Width);
            }

            public Column(DeviceDataTable pOwner, PropertyInfo pPi, Object[] attrs)
            {
                this.owner      = pOwner;
                this.pi         = pPi;
                this.attributes = attrs;

                _init(this);
            }

            public Column (DeviceDataTable pOwner, PropertyInfo pPi, Object[] attrs, int pArrayIndex)
            {
                this.owner       = pOwner;
                this.pi          = pPi;
                this.attributes  = attrs;
                this.arrayIndex  = pArrayIndex;

                _init(this);
            }


            public Column(DeviceDataTable pOwner, PropertyInfo pPi, Object[] attrs, int pArrayIndex, SectionCode pXref)
            {
                this.xrefSection = pXref;
                this.owner       = pOwner;
                this.pi          = pPi;
                this.attributes  = attrs;
                this.arrayIndex  = pArrayIndex;

                _init(this);
            }

            public void SetValue(Object rowValue, Object value)
            {
                _setValue(this, rowValue, value);
            }


            public Object GetValue(Object rowValue)
            {
                return _getValue(this, rowValue);
            }

            /// <summary>
            /// Returns null for a missing row or a property the row reports as Unused; otherwise
            /// the unit-converted value, after giving the dictionary a chance to prepare for
            /// formatting with the row and value. The row must implement IDeviceObject.
            /// </summary>
            public Object GetValueForDisplay(Object rowValue)
            {
                if (rowValue == null ||
                    ((IDeviceObject)rowValue).GetPropertyState(pi) == PropertyState.Unused) 
                    return null;

                Object v = _getValue(this, rowValue);

                if (dictionary != null) dictionary.PrepareForFormat(rowValue, v);

               

                return v;
            }

            /// <summary>
            /// Formats the display value according to the edit type chosen in _init; returns null
            /// when there is no value or the edit type has no case here.
            /// </summary>
            public string GetValueText(Object rowValue)
            {
                Object o = GetValueForDisplay(rowValue);

                if (o != null)
                {
                    switch (editType)
                    {
                        case EditType.CheckBox:
                            return (Convert.ToBoolean(o) ? "True" : "False");
                            
                        case EditType.DropDownDictionary:
                            return dictionary.Format(o);

                        case EditType.DropKeyList:

                            // Key lists show a count rather than contents: 0 gives "Empty" and 3
                            // gives "3 Used".
                            int count =  ((TDeviceArray<IVariableAttribute>) o).Count;

                            if (count < 1) return "Empty";

                            return String.Format("{0} Used", count);

                        case EditType.DropKey:
                            return ((IVariableAttribute)o).ObjectName;

                        case EditType.Text:
                                    return o.ToString();

                        case EditType.Value:
                            // if you can convert it it .. convert it!
                            if (strConverter != null) if (strConverter.CanConvertFrom(o.GetType()))   o = strConverter.ConvertTo(o, typeof(string));

                            return o.ToString();

                    }
                }

                return null;
            }


            #region Attributes

            /// <summary>
            /// Fills the column's metadata from its attributes and property type. An
            /// ObjectIDAttribute is required, since its ID, unit category and base unit are read
            /// directly. The dictionary is picked by the first matching rule in the chain below,
            /// and the edit type follows from it.
            /// </summary>
            private static void _init(Column ci)
            {
                ObjectIDAttribute    a      = Formatting.GetAttribute(ci.attributes, typeof(ObjectIDAttribute)) as ObjectIDAttribute;

                ci.objectID                 = a.DbID;
                ci.unitCategory             = a.Category;
                ci.baseUnits                = a.BaseUnit;
                ci.context                  = Formatting.GetObjectContextFromAttributes(ci.attributes);

                // A Hybrid context is replaced by the application's own context.
                if (ci.context == DeviceContext.Hybrid) ci.context = ci.owner.iApp.Context;

                ci.isArray                  = ci.pi.PropertyType.IsArray;
                // For arrays the element type is the array's element type, otherwise the property
                // type itself.
                ci.elementType              = (ci.pi.PropertyType.IsArray ? ci.pi.PropertyType.GetElementType() : ci.pi.PropertyType);

                // TDeviceArray properties are treated as arrays even though they are not CLR
                // arrays; those holding IVariableAttribute use that interface as their element
                // type.
                if (ci.pi.PropertyType.Name.Contains("TDeviceArray")) 
                {
                    ci.isArray = true;
                    if (ci.pi.PropertyType.FullName.Contains("IVariableAttribute")) ci.elementType = typeof(IVariableAttribute);
                }

                object o;
                SectionCode xref = SectionCode.Invalid;

                // figure out the cross reference section if we should.
                if ((o = Formatting.GetAttribute(ci.attributes, typeof(CrossReferenceAttribute))) != null)
                    xref = ((CrossReferenceAttribute)o).RelatedSection;

                // Earlier rules win: an explicit dictionary attribute beats the type-based rules,
                // and enum types get an enumerator dictionary before the cross-reference rules are
                // checked.
                if ((o = Formatting.GetAttribute(ci.attributes, typeof (DictionaryEntryAttribute))) != null)               ci.dictionary = ci.owner.iApp.PublishDictionary(((DictionaryEntryAttribute)o).QueryCode);
                else if (ci.elementType.Equals(typeof(DeviceEvents.edbClassification)))                                      ci.dictionary = DictionaryEvents.Create(ci.elementType, false, ci.owner.iApp);
                else if (ci.elementType.IsEnum)                                                                             ci.dictionary = new DictionaryEnumerator(ci.elementType, ci.owner.iApp);
                else if (ci.elementType.Name.StartsWith("DTEnum"))
                {
                    // Takes the first generic argument's assembly-qualified name from between "[["
                    // and "]]" in the type's full name and resolves it with Type.GetType.
                    int    si       = ci.elementType.FullName.IndexOf("[[") + 2;
                    int    ei       = ci.elementType.FullName.IndexOf("]]");
                    string typeName = ci.elementType.FullName.Substring(si, ei-si);
                    Type   t        = Type.GetType(typeName);
                    ci.dictionary   = new DictionaryEnumerator(t, ci.owner.iApp);
                }
                else if (ci.IsVariableAttribute)                                                                            ci.singleton    = (!ci.IsArray);
                else if (xref == SectionCode.Setup_Discrete_Output)
                {
                    // A UInt64 property picks between two discrete-output dictionaries by device
                    // class, using the X variant from ClassF upward; other property types use the
                    // plain dictionary.
                    if (ci.pi.PropertyType == typeof (UInt64))
                    {
                        if (ci.owner.iApp.Link.Class >= DeviceClass.ClassF)     ci.dictionary = new DictionaryDiscreteOutputsX(ci.owner.iApp);
                        else                                                    ci.dictionary = new DictionaryDiscreteOutputsE(ci.owner.iApp);
                    }
                    else                                                        ci.dictionary = new DictionaryDiscreteOutputs(ci.owner.iApp);

                }
                else if (ci.elementType.GetInterface(typeof(IEventTrap).Name) != null)                                      ci.dictionary = DictionaryEvents.Create(ci.elementType, ci.isArray, ci.owner.iApp);
                else if (ci.elementType.Equals(typeof(Byte)) && xref == SectionCode.Setup_Streams)                          ci.dictionary    = new DictionarySectionSingleton(ci.owner.iApp[SectionCode.Setup_Streams], false);
                else if (ci.elementType.Equals(typeof(Byte)) && xref == SectionCode.Setup_Pivot_Table)                      ci.dictionary    = new DictionarySectionSingleton(ci.owner.iApp[SectionCode.Setup_Pivot_Table], false);
                else if (ci.elementType.Equals(typeof(Byte)) && xref == SectionCode.Setup_Analog_Input)                     ci.dictionary    = new DictionarySectionSingleton(ci.owner.iApp[SectionCode.Setup_Analog_Input], false);
                else if (ci.elementType.Equals(typeof(Byte)) && xref == SectionCode.Archive_Calibration_Tables)             ci.dictionary    = new DictionarySectionCalTable(ci.owner.iApp);
                else if (ci.elementType.Equals(typeof(UInt32)) && xref == SectionCode.Setup_Properties)                     ci.dictionary    = new DictionarySectionProperties(ci.owner.iApp);
                else                                                                                                        ci.dictionary    = null;

                // Applies to every column after the chain: without a dictionary the column is
                // single-valued, and with one it is single-valued unless the dictionary is
                // multi-select. This also replaces the value set in the variable-attribute branch.
                ci.singleton = ci.dictionary != null ? (!ci.dictionary.IsMultiSelect) : true;

                // Find user defined converter.
                o = Formatting.GetAttribute(ci.attributes,  typeof(System.ComponentModel.TypeConverterAttribute));

                if (o != null)
                {
                    System.ComponentModel.TypeConverterAttribute tca= o as System.ComponentModel.TypeConverterAttribute;
                    System.Type converterType                       = System.Type.GetType(tca.ConverterTypeName);

                    // Only converters deriving directly from StringConverter are instantiated; any
                    // other named converter, or a name Type.GetType cannot resolve, leaves
                    // strConverter null.
                    if (converterType != null && converterType.BaseType.Equals(typeof(System.ComponentModel.StringConverter)))
                        ci.strConverter = Activator.CreateInstance(converterType) as System.ComponentModel.StringConverter;
                }

                // Determine editing method
                if     (ci.Dictionary != null)                                                          ci.editType = EditType.DropDownDictionary;
                else if (ci.ElementType.Equals(typeof(bool)))                                             ci.editType = EditType.CheckBox;
                else if (ci.ElementType.Name.StartsWith("DTBoolean"))                                     ci.editType = EditType.CheckBox;
                else if (ci.IsVariableAttribute)                                                          ci.editType = (ci.IsArray  ? EditType.DropKeyList : EditType.DropKey);
                else if (ci.ElementType.IsValueType)                                                      ci.editType = EditType.Value;
                else                                                                                      ci.editType = EditType.Text;

            }


            #endregion


            #region Value Manipulation

            /// <summary>
            /// Reads the property, selects the indexed element when arrayIndex is set, then
            /// converts temperature and pressure from the stored base unit to the user's unit and
            /// returns them as float. Other categories come back unchanged.
            /// </summary>
            private static object _getValue(Column ci, Object rowValue)
            {
                if (rowValue == null) return null;

                Object v = ci.pi.GetValue(rowValue, null);

                // Array Index? unroll.
                if (ci.arrayIndex >= 0)
                {
                    if (v is DTSingles)
                        v  = ((DTSingles) v)[ci.arrayIndex];
                    else
                        v  = ((Array) v).GetValue(ci.arrayIndex);
                }

                switch (ci.unitCategory)
                {
                    case Units.Category.Temperature:
                        {
                            double w = BaseUserPreferences.ConvertToUser(Units.Category.Temperature, ci.baseUnits, Convert.ToDouble(v));
                            v = Convert.ToSingle(w);
                        }
                        break;

                    case Units.Category.Pressure:
                        {
                            double w = BaseUserPreferences.ConvertToUser(Units.Category.Pressure, ci.baseUnits, Convert.ToDouble(v));
                            v = Convert.ToSingle(w);
                        }
                        break;
                }

                return v;
            }

            /// <summary>
            /// Converts the incoming value from user units back to base units, coerces it to the
            /// target property or element type, and writes it only when it differs from the current
            /// value. Conversion failures are ignored and the value is used as given; later
            /// failures are posted rather than thrown.
            /// </summary>
            private static void _setValue(Column ci, Object row, Object value)
            {
                // convert units
                try
                {
                    switch (ci.unitCategory)
                    {
                        case Units.Category.Temperature:
                            {
                                double v = BaseUserPreferences.ConvertToBase(Units.Category.Temperature, ci.baseUnits, Convert.ToDouble(value));
                                value = Convert.ToSingle(v);
                            }
                            break;

                        case Units.Category.Pressure:
                            {
                                double v = BaseUserPreferences.ConvertToBase(Units.Category.Pressure, ci.baseUnits, Convert.ToDouble(value));
                                value = Convert.ToSingle(v);
                            }
                            break;
                    }
                }
                catch
                {
                }


                // A null row ends the call after unit conversion, with nothing written.
                if (row == null) 
                    return;

                try
                {
                    DTSingles singleArray	= null;
                    Array valueArray        = null;
                    Type    valueType;

                    Object v = _getValue(ci, row);

                    if (ci.arrayIndex < 0)
                    {
                        // Is it a property group (IDeviceObject)? If so let it translate the object and be done with it.
                        if (ci.pi.PropertyType.GetInterface(typeof(IDeviceObject).Name) != null)
                        {
                            IDeviceObject ido = ci.pi.GetValue(row, null) as IDeviceObject;
                            ido.Translate(value);
                            return;
                        }

                        valueType = ci.pi.PropertyType;
                    }
                    else
                    {
                        Object uv = ci.pi.GetValue(row, null);

                        // DTSingles elements are written through its indexer as float; ordinary
                        // arrays use their element type.
                        if (uv is DTSingles)
                        {
                            singleArray = uv as DTSingles;
                            valueType   = typeof (float);
                        }
                        else
                        {
                            valueArray  = uv as Array;
                            valueType   = valueArray.GetType().GetElementType();
                        }
                    }

                    // Interface-typed targets are left alone; enums are built from the numeric
                    // value with Enum.ToObject, and other types go through Convert.ChangeType,
                    // e.g. a double 12.0 for an Int32 property becomes 12.
                    if (!valueType.IsInterface && !valueType.Equals(value.GetType()))
                    {
                        if (valueType.IsEnum) 
                            value = Enum.ToObject(valueType, value);
                        else
                            value = Convert.ChangeType(value, valueType);
                    }

                    // Array element changes are written into the array and the array is then
                    // assigned back to the property; plain properties are only set when they have
                    // a setter.
                    if (!value.Equals(v))
                        if (singleArray != null) singleArray[ci.arrayIndex] = (float) value;
                        else if (valueArray != null)
                        {
                            valueArray.SetValue(value, ci.arrayIndex);
                            ci.pi.SetValue(row, valueArray, null);
                        }
                        else if (ci.pi.CanWrite)
                            ci.pi.SetValue(row, value, null);
                }
                catch (Exception e)
                {
                    XPlatformInterconnect.PostException(e, true);
                }
            }


            #endregion

            #region Helper functions

            /// <summary>
            /// Stores the new width in the layout entry and recomputes the wrapped header lines for
            /// it from the current header text.
            /// </summary>
            private static void               _createHeaderSplit(Column ci, float wd)
            {
                ci.si.Width         = wd;
                ci.headerSplit  = _mend(DeviceDataTable._split(ci.HeaderText), ci.owner.iPalette, wd);
            }

            /// <summary>
            /// Greedily joins neighbouring pieces while the joined text measures narrower than the
            /// column. With pieces "Gas", "Flow", "Rate" and only "Gas Flow" fitting, the list
            /// becomes "Gas Flow", "Rate"; the result is then returned last line first.
            /// </summary>
            private static string[]           _mend(string[] values, Drawing.IPalette palette, float fixedWidth)
            {
                List <string> arr = new List<string>(values);

                int i = 0;

                // The index only advances when piece i is too wide on its own or cannot absorb the
                // next piece, so one piece can swallow several followers.
                while (i < arr.Count -1)
                {
                    float w = palette.MeasureString(arr[i]).Width;

                    if (w < fixedWidth)
                    {
                        string s = String.Format("{0} {1}", arr[i], arr[i + 1]);

                        float v = palette.MeasureString(s).Width;

                        if (v < fixedWidth)
                        {
                            arr[i] = s;
                            arr.RemoveAt(i + 1);
                        }
                        else
                            i ++;
                    }
                    else
                        i ++;
                }

                if (arr.Count > 1)  arr.Reverse();
                return arr.ToArray();
            }

            public  object            GetAttribute(Type attrType)
            {
                return Formatting.GetAttribute(this.attributes, attrType);
            }

            public  override string ToString()
            {
                return HeaderText;
            }


            #endregion
        }

        public enum EditType                    { Text, Value, CheckBox, DropKey, DropKeyList, DropDownDictionary, Undefined, };
        public enum EnumerationType             { Numbered, Pivot, SectionNaming, ArrayNaming } ;

        /// <summary>
        /// A cross-reference attribute yields Pivot only for the pivot-table section and otherwise
        /// keeps Numbered, without checking row naming. Without one, the section implementing
        /// IRowNaming gives SectionNaming, then the array itself gives ArrayNaming, else Numbered.
        /// </summary>
        public static DeviceDataTable.EnumerationType   GetEnumType(IDeviceArray iArray)
        {
            EnumerationType egt = EnumerationType.Numbered;

            object a;

            if ((a = iArray.GetAttribute(typeof(CrossReferenceAttribute))) != null) 
            { 
                if (((CrossReferenceAttribute)a).RelatedSection == SectionCode.Setup_Pivot_Table) egt = EnumerationType.Pivot; 
            }
            else if (iArray.Section.GetType().GetInterface(typeof(IRowNaming).Name, true) != null) egt = EnumerationType.SectionNaming;
            else if (iArray.GetType().GetInterface(typeof(IRowNaming).Name, true) != null)         egt = EnumerationType.ArrayNaming;
            
            return egt;                     
        }

        public Column[] UserColumns            { get { return userColumns; } }
        public Column[] SortedVisibleColumns   { get { return visibleColumns; } }


        /// <summary>
        /// Sizes each column to the widest of its header lines and, when an array is given, of its
        /// formatted row values, each measured plus 5 units of padding. A null palette keeps the
        /// current one.
        /// </summary>
        public void AutoSize(Mibedor.Devices.Drawing.IPalette pPalette, IDeviceArray iArray)
        {
            if (pPalette != null) iPalette = pPalette;

            float[] widths = new float[allColumns.Length];

            // check headers
            for (int i = 0; i < allColumns.Length; i++)
            {
                float wd = 0.0f;
                string[] hdr = _split(allColumns[i].HeaderText);

                for (int j=0; j<hdr.Length; j++)
                    wd = Math.Max(wd, iPalette.MeasureString(hdr[j]).Width + 5.0f);

                widths[i] = wd;
            }

            // check values, if we have an array

            if (iArray != null)
            {
                for (int i=0; i<iArray.Length; i++)
                {
                    Object o = iArray.GetAbsObject(i);

                    for (int j = 0; j < allColumns.Length; j++)
                    {
                        string txt = allColumns[j].GetValueText(o);
                        float wd = txt != null ? iPalette.MeasureString(txt).Width + 5.0f : 0.0f;
                        if (wd > widths[j]) widths[j] = wd;
                    }
                }
            }
          

            for (int i = 0; i < allColumns.Length; i++)
                if (widths[i] > 0) allColumns[i].Width = widths[i];

            isNew = false;
        }

        /// <summary>
        /// Returns true only when the given layout is the exact instance attached to this table.
        /// </summary>
        public bool GetDoLayoutChanged(SerializationInfo sInfo)
        {
            if (sInfo != this.serialization) return false;
            return true;
        }

        /// <summary>
        /// Builds allColumns from the type's public properties that are browsable and that the
        /// application reports as visible. The resulting order defines the ordinals saved layouts
        /// are matched against, so adding or reordering properties shifts that mapping.
        /// </summary>
        private static void _getColumns(DeviceDataTable tbl, Type t)
        {
            object o;

            List<Column> cols = new List<Column>();

            foreach (PropertyInfo pi in t.GetProperties())
            {
                Object[] attrs = Formatting.GetAllAttributes(pi);

                Column ci = (Formatting.IsBrowsable(attrs) ? new Column(tbl, pi, attrs) : null);

                // If we have a column def make sure we can see it.
                if (ci != null && tbl.iApp.GetColumnVisibility(ci.ObjectID))
                {
                    bool isAdded = false;

                    // We are looking at an array or a DTSingles so treat it special.
                    if (ci.PInfo.PropertyType.IsArray || ci.PInfo.PropertyType.Equals(typeof(DTSingles)))
                    {
                        o = Formatting.GetAttribute(attrs, typeof (CrossReferenceAttribute));

                        if (o != null)
                        {
                            if (((CrossReferenceAttribute) o).RelatedSection == SectionCode.Setup_Pivot_Table)
                            {
                                IPivotTable pivotTbl = tbl.iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;

                                for (int k = 0; k < pivotTbl.Properties.Count; k++)
                                {
                                    // Pivot table columns get one column per pivot property, and
                                    // the array index passed is the pivot property number k.
                                    Column cie = new Column(tbl, pi, attrs, k, SectionCode.Setup_Pivot_Table);
                                    cols.Add(cie);
                                }
                                isAdded = true;
                            }
                        }
                        else
                        {
                            o = Formatting.GetAttribute(attrs, typeof(FieldSizeAttribute));

                            if (o != null)
                            {
                                int cnt = ((FieldSizeAttribute)o).ElementCount;

                                // Fixed-size arrays expand into one column per element; the index
                                // is the element number.
                                for (int i = 0; i < cnt; i++)
                                    cols.Add(new Column(tbl, pi, attrs, i));

                                isAdded = true;
                            }
                        }
                    }

                    // The unexpanded column is added only when no expansion happened; for expanded
                    // properties it is discarded.
                    if (!isAdded) cols.Add(ci);
                }
            }

            tbl.allColumns = cols.ToArray();
        }

        /// <summary>
        /// Attaches the saved layout with this identity, or creates a new one and auto-sizes it
        /// when none exists.
        /// </summary>
        private static void _mapSerializationToColumns(DeviceDataTable tbl, string identity)
        {
            SerializationInfo si = null;

            if (viewInfo != null)
                for (int i = 0; i < viewInfo.Count; i++)
                    if (viewInfo[i].Identity == identity)
                    {
                        si = viewInfo[i];
                        break;
                    }


            if (si != null)
            {
                // use the info
                tbl.serialization = si;

                // Saved entries are matched by index, not by object ID. A length mismatch
                // truncates or pads the saved array and marks the configuration for saving; padded
                // slots get fresh entries below.
                if (si.Columns.Length != tbl.allColumns.Length)
                {
                    Array.Resize(ref si.Columns, tbl.allColumns.Length);
                    isSerializationDirty = true;
                }

                for (int i = 0; i < tbl.allColumns.Length; i++)
                {
                    if (si.Columns[i] == null) si.Columns[i] = new SerializationInfo.Column(i, tbl.allColumns[i]);
                    tbl.allColumns[i].Sync(si.Columns[i]);
                }

            }
            else
            {
                // create serialization
                tbl.serialization = _createSerialization(tbl, identity);
                tbl.AutoSize(null, null);
            }
        }

        /// <summary>
        /// Creates a visible layout titled with the language name of the table's object, gives
        /// every column a fresh entry, and registers the layout in viewInfo so Shutdown will save
        /// it.
        /// </summary>
        private static SerializationInfo _createSerialization(DeviceDataTable tbl, string identity)
        {
            string clsName = null;
            int    objID   = tbl.objectID;

            if (clsName == null) clsName = Language.Name(objID, tbl.iApp.Context);

            SerializationInfo si = new SerializationInfo(objID, identity);
            
            si.Title =  clsName;
            si.Visible = true;
            si.Columns = new SerializationInfo.Column[tbl.allColumns.Length];
            
            for (int i = 0; i < tbl.allColumns.Length; i++)
            {
                si.Columns[i] = new SerializationInfo.Column(i, tbl.allColumns[i]);
                tbl.allColumns[i].Sync(si.Columns[i]);
            }

            if (viewInfo == null) viewInfo = new List<SerializationInfo>();

            viewInfo.Add(si);
            isSerializationDirty = true;
            return si;
        }

        /// <summary>
        /// Splits header text on spaces, keeping words of one or two characters attached to a
        /// neighbour: "Flow at Base" gives "Flow at", "Base", and a short first word joins the next
        /// one, so "At Base Rate" gives "At Base", "Rate".
        /// </summary>
        private static string[] _split(string text)
        {
            string [] words = text.Split(new char[] {' '});
            List<string> pieces = new List<string>();

            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 2)
                    pieces.Add(words[i]);
                else
                {
                    if (pieces.Count > 0)
                        pieces[pieces.Count - 1] = String.Format("{0} {1}", pieces[pieces.Count - 1], words[i]);
                    else
                        if (i < words.Length - 1)
                    {
                        pieces.Add(String.Format("{0} {1}", words[i], words[i + 1]));
                        // The following word is consumed here even if it is short itself.
                        i ++;
                    }
                    else
                        pieces.Add(words[i]);
                }
            }

            return pieces.ToArray();
        }

        /// <summary>
        /// Orders the visible layout entries by Position with an insertion that places equal
        /// positions after those already added, then maps their ordinals back to columns. Every
        /// visible column goes into the sorted list; only those whose level is within the current
        /// user access go into the user list.
        /// </summary>
        private static void _getColumnGroups(DeviceDataTable tbl)
        {
            List<SerializationInfo.Column> sortedColumns = new List<SerializationInfo.Column>();

            for (int i = 0; i < tbl.serialization.Columns.Length; i++)
                if (tbl.serialization.Columns[i].Visible)
                {
                    bool  found = false;

                    for (int j=0; j<sortedColumns.Count; j++)
                        if (tbl.serialization.Columns[i].Position < sortedColumns[j].Position)
                        {
                            sortedColumns.Insert(j, tbl.serialization.Columns[i]);
                            found = true;
                            break;
                        }

                    if (!found)
                        sortedColumns.Add(tbl.serialization.Columns[i]);
                }

            List<Column> visibleSorted = new List<Column>();
            List<Column> usr = new List<Column>();

            for (int i = 0; i < sortedColumns.Count; i++)
            {
                int v = sortedColumns[i].Ordinal;

                visibleSorted.Add(tbl.allColumns[v]);
                if (sortedColumns[i].Level <= XPlatformInterconnect.UserAccess) usr.Add(tbl.allColumns[v]);
            }


            tbl.userColumns     = usr.ToArray();
            tbl.visibleColumns  = visibleSorted.ToArray();
        }

    } 


}
