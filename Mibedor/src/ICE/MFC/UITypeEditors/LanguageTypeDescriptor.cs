/*
 * Supplies a property grid with a filtered, translated view of the properties of this object's
 * runtime type. GetProperties uses reflection once and caches the result. It keeps only properties
 * whose attributes include an ObjectIDAttribute with DbID 0 or more and that were not rejected by
 * a Browsable(false) found earlier in the scan. Each kept property is wrapped in
 * LanguagePropertyDescriptor, which takes its name and description from Language by that DbID and
 * context. The same descriptor converts enum text on writes and then calls Update on device
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UITypeEditors
{
    internal class LanguageTypeDescriptor : ICustomTypeDescriptor
    {
        public LanguageTypeDescriptor(IDeviceApplication iApp)
        {
            app = iApp;
        }

        #region ICustomTypeDesc Implementation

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

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns this object, so the grid passes it as the component to each descriptor's
        /// GetValue and SetValue.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The filter attributes are ignored; every caller gets the same cached set.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // The set is built once per instance, so properties that this check would decide
            // differently later are not re-evaluated.
            if (cache == null)
            {
                List<PropertyDescriptor> props = new List<PropertyDescriptor>();

                PropertyInfo[] pis = this.GetType().GetProperties();
                for (int i = 0; i < pis.Length; i++)
                {
                    // GetProperties() reflects on the runtime type, so public properties of
                    // derived classes are included.
                    Attribute[] attrs = _getBrowseableAttributes(pis[i].GetCustomAttributes(true));
                    if (attrs != null && attrs.Length > 0)
                    {
                        props.Add(new LanguagePropertyDescriptor(app, pis[i], attrs));
                    }
                }

                cache = new PropertyDescriptorCollection(props.ToArray());
            }

            return cache;
        }
        #endregion

        #region Private Methods

        private static Attribute[] _getBrowseableAttributes(Object[] objs)
        {
            bool found = false;
            for(int i=0; i<objs.Length; i++)
            {
                // Browsable(false) rejects the property only if it comes before the first
                // ObjectIDAttribute, because scanning stops there.
                if(objs[i].GetType().Equals(typeof(BrowsableAttribute)))
                {
                    if (((BrowsableAttribute)objs[i]).Browsable == false)
                        return null;
                }
                else if (objs[i].GetType().Equals(typeof(ObjectIDAttribute)))
                {
                    // A negative DbID leaves found false and hides the property.
                    found = ((ObjectIDAttribute)objs[i]).DbID >= 0;
                    break;
                }
            }

            if(found)
            {
                // Every attribute of the property is passed on, so other attributes still reach
                // the grid.
                Attribute[] attrs = new Attribute[objs.Length];
                for (int i = 0; i < attrs.Length; i++)
                {
                    attrs[i] = objs[i] as Attribute;
                }

                return attrs;
            }
            else
                return null;
        }
        #endregion 

        #region Private Classes
        private class LanguagePropertyDescriptor : PropertyDescriptor
        {
            public LanguagePropertyDescriptor(IDeviceApplication pIApp, PropertyInfo ppi, Attribute[] attrs)
                : base(ppi.Name, attrs)
            {
                iApp = pIApp;
                pi = ppi;

                // default names
                dispName = ppi.Name;
                
                // look overrides
                for (int i = 0; i < attrs.Length; i++)
                {
                    // An ObjectIDAttribute replaces any name and description seen before it with
                    // Language lookups and ends the scan, so DisplayName or Description attributes
                    // after it are ignored.
                    if (attrs[i].GetType().Equals(typeof(ObjectIDAttribute)))
                    {
                        ObjectIDAttribute attr = attrs[i] as ObjectIDAttribute;
                        
                        int dbId = attr.DbID;
                        DeviceContext context = attr.Context;

                        dispName = Language.Name(dbId, iApp, context);
                        descName = Language.Desc(dbId, context);
                        
                        break;
                    }
                    else if (attrs[i].GetType().Equals(typeof(DisplayNameAttribute)))
                        dispName = ((DisplayNameAttribute)attrs[i]).DisplayName;
                    else if (attrs[i].GetType().Equals(typeof(DescriptionAttribute)))
                        descName = ((DescriptionAttribute)attrs[i]).Description;
                }
            }

            #region PropertyDescriptor Implementation

            public override Type ComponentType
            {
                get
                {
                    return pi.DeclaringType;
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Properties without a setter are shown as read-only.
                    return !pi.CanWrite;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return pi.PropertyType;
                }
            }

            public override string DisplayName
            {
                get
                {
                    return dispName;
                }
            }

            public override string Description
            {
                get
                {
                    return descName;
                }
            }

            public override void ResetValue(object component)
            {
            }

            public override bool CanResetValue(object component)
            {
                // Values can never be reset; ResetValue above does nothing.
                return false;
            }

            public override bool ShouldSerializeValue(object component)
            {
                // Reports every value as differing from its default.
                return true;
            }

            public override object GetValue(object component)
            {
                if (component != null)
                    return pi.GetValue(component, null);
                else
                    return null;
            }

            public override void SetValue(object component, object value)
            {
                if (component != null)
                {
                    try
                    {
                        // Enum values edited as text are turned back into enum values by Language
                        // using the current application.
                        if (pi.PropertyType.IsEnum && value is string)
                            value = Language.EnumStringToObject(pi.PropertyType, value as string, iApp);

                        pi.SetValue(component, value, null);

                        // The IDeviceObject check uses the interface name, and Update runs only
                        // after the value was set without error.
                        if(component.GetType().GetInterface(typeof(IDeviceObject).Name) != null)
                            ((IDeviceObject)component).Update();
                    }
                    catch (Exception ex)
                    {
                        // Failures are reported through Program.PostException and are not
                        // rethrown, so the property keeps its previous value.
                        Program.PostException(ex, true);
                    }
                }
            }

            public override string ToString()
            {
                return pi.ToString();
            }

            #endregion

            #region Private Data

            IDeviceApplication iApp;
            PropertyInfo pi;
            string dispName = null;
            string descName = null;
            #endregion 

        }//LanguagePropertyDescriptor

        #endregion

        /// <summary>
        /// Application passed to every property descriptor for name lookups and enum conversion.
        /// </summary>
        private IDeviceApplication app;
        /// <summary>
        /// Built on first use by GetProperties and reused afterwards.
        /// </summary>
        PropertyDescriptorCollection cache = null;

    }
}//Mibedor.ICE.MFC.UITypeEditors
