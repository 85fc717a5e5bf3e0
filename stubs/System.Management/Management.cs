// Stand-in for System.Management (Windows WMI). Mono ships the assembly but its searcher throws
// NotImplementedException, which would stop CommAPI.ScanConnections on the way to the main window.
// Here a query finds no objects, so the port scan goes on with the serial ports and the network
// list, and NetworkAdaptorSettings finds no adapters to set. Only the members the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class InvokeMethodOptions
    {
    }

    public class PropertyData
    {
        public string Name { get; internal set; }

        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly Dictionary<string, PropertyData> items = new Dictionary<string, PropertyData>();

        public PropertyData this[string propertyName]
        {
            get { return items[propertyName]; }
        }

        internal void SetValue(string propertyName, object value)
        {
            if (!items.ContainsKey(propertyName))
                items[propertyName] = new PropertyData { Name = propertyName };
            items[propertyName].Value = value;
        }

        public IEnumerator GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
    }

    public class ManagementBaseObject
    {
        public ManagementBaseObject()
        {
            Properties = new PropertyDataCollection();
        }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
            set { Properties.SetValue(propertyName, value); }
        }

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            this[propertyName] = propertyValue;
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return null;
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path) { }

        /// <summary>No WMI here: the class has no instances.</summary>
        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection();
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> items = new List<ManagementBaseObject>();

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString) { }

        /// <summary>No WMI here: the result is always empty.</summary>
        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection();
        }

        public void Dispose() { }
    }
}
