using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Mibedor.Devices.TypeConverters
{
    /// <summary>
    /// TypeConverter for Alarm names
    /// </summary>
    public class AlarmNameConverter : LanguageConverter
    {
        /// <summary>
        /// AlarmNameConverter constructor
        /// </summary>
        public AlarmNameConverter()
            : base()
        { }

        /// <summary>
        /// Creates a list of Alarm names
        /// </summary>
        /// <param name="context">context of which to create the list</param>
        /// <returns>string array of Alarm names</returns>
        public override string[] _getList(ITypeDescriptorContext context)
        {
            // With no context there is no instance to read names from, so the drop-down gets no
            // list.
            if (context == null)
                return null;

            // Stays null unless the instance is a generator wrapper whose application has alarm
            // setups, so callers must handle a null list.
            string[] sa = null;

            // Only generator wrappers reach the device application, through evt.Section.App; any
            // other instance yields no list.
            if (context.Instance is DeviceEvents.GeneratorWrapper)
            {
                DeviceEvents.GeneratorWrapper gw = context.Instance as DeviceEvents.GeneratorWrapper;
                // The "as" cast gives null when the setup-alarms section is missing or of another
                // type, and the next check treats that as "no list".
                IAlarms alarms = gw.evt.Section.App[SectionCode.Setup_Alarms] as IAlarms;
                // An empty alarm list returns null rather than an empty array.
                if (alarms != null && alarms.AlarmSetups.Length > 0)
                {
                    // The array is sized from the setup count, so each alarm setup fills one slot,
                    // in the device's order.
                    sa = new string[alarms.AlarmSetups.Count];
                    for (int i = 0; i < sa.Length; i++)
                        sa[i] = alarms.AlarmSetups[i].ToString();
                }
            }

            // Null when nothing was found; otherwise one display string per alarm setup.
            return sa;
        }
    }

    /// <summary>
    /// TypeConverter for input sensor names
    /// </summary>
    public class SensorNameConverter : LanguageConverter
    {
        /// <summary>
        /// SensorNameConverter constructor
        /// </summary>
        public SensorNameConverter()
            : base()
        { }

        /// <summary>
        /// Creates a list of input sensor names
        /// </summary>
        /// <param name="context">context of which to create the list</param>
        /// <returns>string array of input sensor names</returns>
        public override string[] _getList(ITypeDescriptorContext context)
        {
            // With no context there is no instance to read sensor names from.
            if (context == null)
                return null;

            string[] sa = null;

            // Only generator wrappers carry the device application needed to find the sensors.
            if (context.Instance is DeviceEvents.GeneratorWrapper)
            {
                // The device application decides where the sensor list lives: class F devices keep
                // it in the IO-channel setup, all others in the analog-input setup.
                IDeviceApplication dApp = (context.Instance as DeviceEvents.GeneratorWrapper).evt.Section.App;
                // Class F sensors come from IO cards and use their Name; other classes use the
                // analog input's ToString.
                if (dApp.Link.Class == DeviceClass.ClassF)
                {
                    // Null when the IO-channel section is missing or of another type, which leaves
                    // the list null.
                    IAcanthaIOCards ioCrds = dApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
                    if (ioCrds != null && ioCrds.Sensors.Count > 0)
                    {
                        sa = new string[ioCrds.Sensors.Count];
                        for (int i = 0; i < sa.Length; i++)
                            sa[i] = ioCrds.Sensors[i].Name;
                    }
                }
                else
                {
                    // Null when the analog-input section is missing or of another type, which
                    // leaves the list null.
                    IAnalogIns analogIns = dApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    if (analogIns != null && analogIns.AnalogInputs.Length > 0)
                    {
                        sa = new string[analogIns.AnalogInputs.Count];
                        for (int i = 0; i < sa.Length; i++)
                            sa[i] = analogIns.AnalogInputs[i].ToString();
                    }
                }
            }

            // Null when no sensors were found; an empty sensor collection also gives null rather
            // than an empty array.
            return sa;
        }
    }

    /// <summary>
    /// Facade class that provides custom property
    /// grids based on device applications and
    /// supported language.
    /// </summary>
    class LanguageTypeDescriptor : ICustomTypeDescriptor
    {
        /// <summary>
        /// Built on the first GetProperties call and reused afterwards, so names and descriptions
        /// are looked up once per descriptor instance.
        /// </summary>
        PropertyDescriptorCollection cache = null;
        IDeviceApplication app;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="iApp">DeviceApplication instance</param>
        public LanguageTypeDescriptor(IDeviceApplication iApp)
        {
            app = iApp;
        }

        /// <summary>
        /// gets the type descriptor's attributes
        /// </summary>
        /// <returns>type descriptor's attributes</returns>
        public AttributeCollection GetAttributes()
        {
            // Passing true skips this custom descriptor and reads the default metadata, which
            // avoids calling back into this same implementation.
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// gets the type descriptor's class name
        /// </summary>
        /// <returns>type descriptor's class name</returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// gets the type descriptor's component name
        /// </summary>
        /// <returns>type descriptor's component name</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// gets the type descriptor's converter
        /// </summary>
        /// <returns>type descriptor's converter</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// gets the type descriptor's default event
        /// </summary>
        /// <returns>type descriptor's default event</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// gets the type descriptor's default property
        /// </summary>
        /// <returns>type descriptor's default property</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// gets the type descriptor's editor
        /// </summary>
        /// <param name="editorBaseType">type of edit to perform</param>
        /// <returns>type descriptor's editor</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// gets the type descriptor's events based on an attribute set
        /// </summary>
        /// <param name="attributes">attributes to be applied</param>
        /// <returns>type descriptor's events</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return null;
        }

        /// <summary>
        /// gets the type descriptor's events
        /// </summary>
        /// <returns>type descriptor's events</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        
        /// <summary>
        /// gets the type descriptor's Property Owner
        /// </summary>
        /// <param name="pd">property descriptor</param>
        /// <returns>this</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Properties are declared on this facade type, so this instance is the component every
            // descriptor reads from and writes to.
            return this;
        }

        /// <summary>
        /// gets the type descriptor's properties based on an attribute set
        /// </summary>
        /// <param name="attributes">attributes to be applied</param>
        /// <returns>type descriptor's properties</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the grid always gets the same cached set.
            return GetProperties();
        }

        /// <summary>
        /// gets the type descriptor's properties
        /// </summary>
        /// <returns>type descriptor's properties</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Later calls return the first result, even if the attributes passed differ.
            if (cache != null)
                return cache;

            List<PropertyDescriptor> pdList = new List<PropertyDescriptor>();

            // Only public instance properties of the runtime type are considered, so subclasses
            // supply the properties the grid shows.
            PropertyInfo[] props = this.GetType().GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                // Null means the property is hidden: it is marked not browsable, or it has no
                // usable ObjectID.
                Attribute[] attrs = _getBrowseableAttributes(props[i].GetCustomAttributes(true));

                // Properties whose attributes are filtered out never reach the grid.
                if (attrs != null && attrs.Length > 0)
                    pdList.Add(new LanguagePropertyDescriptor(app, props[i], attrs));
            }

            // Everything after the first call depends on this snapshot, so properties added or
            // changed later in this instance are not picked up.
            cache = new PropertyDescriptorCollection(pdList.ToArray());
            return cache;
        }

        /// <summary>
        /// gets attributes marked browseable
        /// </summary>
        /// <param name="objs">array of objects to search</param>
        /// <returns>array of objects marked browseable</returns>
        static Attribute[] _getBrowseableAttributes(object[] objs)
        {
            // A property is shown only when an ObjectID with a DbID of zero or more is found.
            bool include = false;

            for (int i = 0; i < objs.Length; i++)
            {
                // Exact type matches are used, so subclasses of these attributes are not
                // recognised.
                if (objs[i].GetType().Equals(typeof(BrowsableAttribute)))
                {
                    // Browsable(false) hides the property at once, but only when it comes before
                    // the ObjectID in attribute order.
                    if (!(objs[i] as BrowsableAttribute).Browsable)
                        return null;
                }
                else if (objs[i].GetType().Equals(typeof(ObjectIDAttribute)))
                {
                    // A negative DbID hides the property. The scan stops at the first ObjectID, so
                    // a Browsable(false) after it is not seen.
                    include = (objs[i] as ObjectIDAttribute).DbID >= 0;
                    break;
                }
            }

            // Every attribute is passed on, not just the ObjectID, so DisplayName, Description and
            // editors still reach the descriptor.
            if (include)
            {
                // Entries that are not attributes become null in this array.
                Attribute[] attrs = new Attribute[objs.Length];
                for (int i = 0; i < attrs.Length; i++)
                    attrs[i] = objs[i] as Attribute;
                return attrs;
            }
            else
                return null;
        }

        /// <summary>
        /// custom property descriptor based on properties
        /// </summary>
        class LanguagePropertyDescriptor : PropertyDescriptor
        {
            IDeviceApplication iApp;
            PropertyInfo pi;
            string dispName = null;
            string descName = null;

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="pIApp">DeviceApplication instance</param>
            /// <param name="ppi">PropertyInfo instance</param>
            /// <param name="attrs">attribute array to apply to property descriptor</param>
            public LanguagePropertyDescriptor(IDeviceApplication pIApp, PropertyInfo ppi, Attribute[] attrs) :
                base(ppi.Name, attrs)
            {
                // The application is kept so that enum strings typed in the grid can be mapped
                // back to values in SetValue.
                iApp = pIApp;
                pi = ppi;
                // The property name is the fallback display name when no ObjectID or DisplayName
                // attribute is present.
                dispName = ppi.Name;

                // Attribute order matters: an ObjectID ends the scan, so a DisplayName or
                // Description after it is ignored, while one before it is overwritten by the
                // localized text.
                for (int i = 0; i < attrs.Length; i++)
                {
                    if (attrs[i].GetType().Equals(typeof(ObjectIDAttribute)))
                    {
                        ObjectIDAttribute oidAttr = attrs[i] as ObjectIDAttribute;
                        int dbID = oidAttr.DbID;
                        DeviceContext context = oidAttr.Context;
                        // The display name depends on the device application and context; the
                        // description depends only on the id and context.
                        dispName = Language.Name(dbID, iApp, context);
                        descName = Language.Desc(dbID, context);
                        break;
                    }
                    else if (attrs[i].GetType().Equals(typeof(DisplayNameAttribute)))
                        dispName = (attrs[i] as DisplayNameAttribute).DisplayName;
                    else if (attrs[i].GetType().Equals(typeof(DescriptionAttribute)))
                        descName = (attrs[i] as DescriptionAttribute).Description;
                }
            }

            /// <summary>
            /// gets the Component Type
            /// </summary>
            public override Type ComponentType
            {
                get { return pi.DeclaringType; }
            }

            /// <summary>
            /// gets whether the Property is ReadOnly
            /// </summary>
            public override bool IsReadOnly
            {
                // Properties without a setter show as read-only in the grid.
                get { return !pi.CanWrite; }
            }

            /// <summary>
            /// gets the Property Type
            /// </summary>
            public override Type PropertyType
            {
                get { return pi.PropertyType; }
            }

            /// <summary>
            /// gets the Display Name
            /// </summary>
            public override string DisplayName
            {
                get { return dispName; }
            }

            /// <summary>
            /// gets the Description
            /// </summary>
            public override string Description
            {
                get { return descName; }
            }

            /// <summary>
            /// resets the callback to its default value
            /// </summary>
            /// <param name="component">callback to restore to default</param>
            public override void ResetValue(object component) { }

            /// <summary>
            /// checks whether the callback can be reset
            /// </summary>
            /// <param name="component">callback in question of being reset</param>
            /// <returns>whether the callback can be reset</returns>
            public override bool CanResetValue(object component)
            {
                // Reset is never offered, so the grid never calls ResetValue.
                return false;
            }

            /// <summary>
            /// checks whether the callback should be serialized
            /// </summary>
            /// <param name="component">callback in question should be serialized</param>
            /// <returns>whether callback should be serialized</returns>
            public override bool ShouldSerializeValue(object component)
            {
                // Values are always reported as needing to be serialized.
                return true;
            }

            /// <summary>
            /// gets the callback's value
            /// </summary>
            /// <param name="component">callback in question requested it's value</param>
            /// <returns>callback's value</returns>
            public override object GetValue(object component)
            {
                // A null component shows an empty value instead of throwing from reflection.
                if (component != null)
                    return pi.GetValue(component, null);
                return null;
            }

            /// <summary>
            /// sets the callback's value
            /// </summary>
            /// <param name="component">callback in question being set</param>
            /// <param name="value">value to set callback to</param>
            public override void SetValue(object component, object value)
            {
                if (component != null)
                {
                    try
                    {
                        // The grid passes enum values as their localized text; this maps them back
                        // to the enum type before the setter sees them.
                        if (pi.PropertyType.IsEnum && value is string)
                            value = Language.EnumStringToObject(pi.PropertyType, value as string, iApp);

                        // Any failure in the conversion or the setter ends up in the catch below,
                        // so the Update call is skipped and the grid gets no exception.
                        pi.SetValue(component, value, null);

                        // Only objects that implement IDeviceObject are told to push the change to
                        // the device; the interface is matched by name.
                        if (component.GetType().GetInterface(typeof(IDeviceObject).Name) != null)
                            (component as IDeviceObject).Update();
                    }
                    catch (Exception ex)
                    {
                        // Errors are sent to the shared exception handler instead of reaching the
                        // property grid.
                        XPlatformInterconnect.PostException(ex, true);
                    }
                }
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns>string</returns>
            public override string ToString()
            {
                return pi.ToString();
            }
        }
    }
}
