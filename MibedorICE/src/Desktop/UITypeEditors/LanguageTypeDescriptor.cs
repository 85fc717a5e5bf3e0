/*
 * Supplies property-grid metadata for objects derived from it, replacing reflected property names
 * and descriptions with entries from the language database. GetProperties reflects over the
 * runtime type's public properties and keeps each one that carries an ObjectIDAttribute with a
 * non-negative id and is not marked Browsable(false). Each kept property is wrapped in a
 * LanguagePropertyDescriptor built with the application given to the constructor. The collection
 * is cached per instance, so names are resolved once. Values are read and written by reflection,
 * and localized enum strings are converted back to enum values before being stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Mibedor.ICE;
using Mibedor.ICE.Types;


namespace Mibedor.ICE.Desktop.UITypeEditors
{
    class LanguageTypeDescriptor : ICustomTypeDescriptor
    {
        /// <summary>
        /// Application used to resolve display names; it is handed to every property descriptor.
        /// </summary>
        private IDeviceApplication app;
        /// <summary>
        /// Built on the first GetProperties call and reused afterwards, including for calls that
        /// pass an attribute filter.
        /// </summary>
        private PropertyDescriptorCollection cache = null;

        public LanguageTypeDescriptor(IDeviceApplication iApp)
        {
            app = iApp;
        }

        /// <summary>
        /// These queries go to TypeDescriptor with noCustomTypeDesc set to true, which returns the
        /// default reflected metadata instead of calling back into this class.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Property values are read from this object itself, so the grid edits the same instance
        /// that supplies the descriptors.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (cache == null)
            {
                List<LanguagePropertyDescriptor> lstLang = new List<LanguagePropertyDescriptor>();

                // Uses this.GetType(), so the derived class's properties are found, not only those
                // declared here.
                PropertyInfo[] props = this.GetType().GetProperties();
                for (int ix = 0; ix < props.Length; ix++)
                {
                    System.Attribute[] attrs = _getBrowseableAttributes(props[ix].GetCustomAttributes(true));
                    if (attrs != null && attrs.Length > 0)
                        lstLang.Add(new LanguagePropertyDescriptor(app, props[ix], attrs));
                }

                // Convert the list of PropertyDescriptors to a collection that the ICustomTypeDescriptor can use:
                this.cache = new PropertyDescriptorCollection((PropertyDescriptor[])lstLang.ToArray());
            }

            return cache;
        }

        /// <summary>
        /// Returns all of the property's attributes when it should be shown, otherwise null;
        /// attributes are matched by exact type. For example, ObjectID with id 12 yields the
        /// attribute array, while id -1 or a missing ObjectIDAttribute yields null.
        /// </summary>
        static Attribute[] _getBrowseableAttributes(object[] objs)
        {
            bool toReport=false;

            for (int ix = 0; ix < objs.Length; ix++)
            {
                if (objs[ix].GetType().Equals(typeof(BrowsableAttribute)))
                {
                    if (!((BrowsableAttribute)objs[ix]).Browsable)
                        return null;
                }

                else if (objs[ix].GetType().Equals(typeof(ObjectIDAttribute)))
                {
                    toReport = (((ObjectIDAttribute)objs[ix]).DbID >= 0);
                    break;
                }
            }

            if (toReport)
            {
                Attribute[] attrs = new Attribute[objs.Length];
                for (int ix = 0; ix < attrs.Length; ix++)
                    attrs[ix] = (objs[ix] as Attribute);

                return attrs;
            }

            else
                return null;
        }

        //////////////////////////////////////////////////////////////////
        // Inner class which implements a custom property descriptor

        private class LanguagePropertyDescriptor : PropertyDescriptor
        {

            IDeviceApplication iApp;
            PropertyInfo pi;
            string dispName=null, descName=null;

            /// <summary>
            /// Properties reach here only with an ObjectIDAttribute, so the name and description
            /// always come from the language lookup. A DisplayName or Description read earlier in
            /// the loop is overwritten, and any later one is never read.
            /// </summary>
            public LanguagePropertyDescriptor(IDeviceApplication pIApp,
                                              PropertyInfo ppi,
                                              System.Attribute[] attrs)
                : base(ppi.Name, attrs)
            {
                iApp = pIApp;
                pi = ppi;
                dispName = ppi.Name;

                for (int ix = 0; ix < attrs.Length; ix++)
                {
                    if (attrs[ix].GetType().Equals(typeof(ObjectIDAttribute)))
                    {
                        ObjectIDAttribute oida = (attrs[ix] as ObjectIDAttribute);
                        int dbID = oida.DbID;
                        DeviceContext ctx = oida.Context;

                        dispName = Language.Name(dbID, iApp, ctx);
                        descName = Language.Desc(dbID, ctx);
                        break;
                    }

                    else if (attrs[ix].GetType().Equals(typeof(DisplayNameAttribute)))
                        dispName = ((DisplayNameAttribute)attrs[ix]).DisplayName;

                    else if (attrs[ix].GetType().Equals(typeof(DescriptionAttribute)))
                        descName = ((DescriptionAttribute)attrs[ix]).Description;
                }
            }

            public override Type ComponentType
            {
                get { return this.pi.DeclaringType; }
            }

            public override bool IsReadOnly
            {
                // Properties without a setter show as read-only in the grid.
                get { return !this.pi.CanWrite; }
            }

            public override Type PropertyType
            {
                get { return this.pi.PropertyType; }
            }

            public override string DisplayName
            {
                get { return dispName; }
            }

            public override string Description
            {
                get { return descName; }
            }

            public override void ResetValue(object component)
            {
                // Do nothing
            }

            /// <summary>
            /// Reset is not supported, and ShouldSerializeValue below treats every value as
            /// changed.
            /// </summary>
            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override bool ShouldSerializeValue(object component)
            {
                return true;
            }

            /// <summary>
            /// Reads through reflection; a null component yields null.
            /// </summary>
            public override object GetValue(object component)
            {
                if (component != null)
                    return this.pi.GetValue(component, null);

                else
                    return null;
            }

            /// <summary>
            /// Null components are ignored; any failure while converting, setting or updating is
            /// reported through Program.PostException and not rethrown.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                if (component != null)
                {
                    // Grid edits of enum properties arrive as the localized string and are mapped
                    // back to the enum value before reflection sets them. Afterwards, components
                    // implementing IDeviceObject, found by interface name, get Update called.
                    try
                    {
                        // Convert any enums from language indirect to raw
                        if (this.pi.PropertyType.IsEnum && value is string)
                            value = Language.EnumStringToObject(this.pi.PropertyType, value as string, iApp);

                        // Set the property value
                        this.pi.SetValue(component, value, null);

                        // If this is a IDeviceObject just been updated with a value, we make sure the update function is called
                        if (component.GetType().GetInterface(typeof(IDeviceObject).Name) != null)
                            ((IDeviceObject)component).Update();
                    }

                    catch (Exception ex)
                    {
                        Program.PostException(ex, true);
                    }
                }
            }

            public override string ToString()
            {
                return pi.ToString();
            }
        }
    }
}
