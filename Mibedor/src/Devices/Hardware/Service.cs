using System;
using System.Collections.Generic;
using System.Reflection;

using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware
{
    /*=============================================================================
        Service
    =============================================================================*/

    /// <summary>
    /// The device application factory. Every application class carries a [Discovery(...)]
    /// attribute; Initialize collects them, and CreateApplication builds the class whose
    /// discovery accepts the device class, GUID, revision and option code asked for.
    /// </summary>
    public static class Service
    {
        private static List<Type> systemTypes = null;
        private static List<Discovery> productList = null;
        private static List<Type> productTypes = null;

        /// <summary>
        /// The OS UIDs of the device classes whose files this library reads.
        /// </summary>
        private static readonly string[] osUIDs = {
            ClassC.Service.UID,
            ClassD.Service.UID,
            ClassE.Service.UID,
            ClassF.Service.UID
        };

        /// <summary>
        /// Collects the types of this library and of the program, and the application classes
        /// with their discovery. It can be called again; everything is rebuilt.
        /// </summary>
        public static void Initialize()
        {
            List<Type> types = new List<Type>();
            List<Discovery> discs = new List<Discovery>();
            List<Type> appTypes = new List<Type>();

            Assembly lib = typeof(Service).Assembly;
            types.AddRange(lib.GetTypes());

            Assembly prg = Assembly.GetEntryAssembly();
            if (prg != null && prg != lib)
                types.AddRange(prg.GetTypes());

            foreach (Type type in lib.GetTypes())
            {
                DiscoveryAttribute[] attributes = type.GetCustomAttributes(typeof(DiscoveryAttribute), false) as DiscoveryAttribute[];
                for (int l = 0; l < attributes.Length; l++)
                {
                    discs.Add(attributes[l].DiscoveryInfo);
                    appTypes.Add(type);
                }
            }

            systemTypes = types;
            productList = discs;
            productTypes = appTypes;
        }

        /// <summary>
        /// The class discovery of every application this library can create, in a new list.
        /// </summary>
        public static List<Discovery> ProductList
        {
            get
            {
                if (productList == null)
                    Initialize();

                return new List<Discovery>(productList);
            }
        }

        public static IEnumerable<Type> SystemTypes
        {
            get
            {
                if (systemTypes == null)
                    Initialize();

                return systemTypes;
            }
        }

        /// <summary>
        /// Creates the application that accepts the discovery, or null when none does.
        /// </summary>
        public static IDeviceApplication CreateApplication(Discovery dInfo)
        {
            int index = _findProduct(dInfo);

            if (index < 0)
                return null;

            return Activator.CreateInstance(productTypes[index],
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { dInfo }, null) as IDeviceApplication;
        }

        /// <summary>
        /// Returns the class discovery (title and revision range) that accepts the device's
        /// discovery, or null when the application is unknown.
        /// </summary>
        public static Discovery GetClassDiscovery(Discovery dInfo)
        {
            int index = _findProduct(dInfo);

            return index < 0 ? null : productList[index];
        }

        public static DeviceClass GetDeviceClassification(Guid appID, uint rev, string optionCode)
        {
            List<Discovery> discs = ProductList;

            for (int l = 0; l < discs.Count; l++)
                if (discs[l].Equals(appID, rev, optionCode))
                    return discs[l].DeviceLink.Class;

            return DeviceClass.Unknown;
        }

        public static DeviceClass GetDeviceClassification(Discovery dInfo)
        {
            return GetDeviceClassification(dInfo.ApplicationUID, dInfo.ApplicationRevisionCode, dInfo.ApplicationOptionCode);
        }

        /// <summary>
        /// A link without a kernel version for the device class, or null for a class this
        /// library has no service for.
        /// </summary>
        public static IDeviceCommLink GetLink(DeviceClass cls)
        {
            switch (cls)
            {
                case DeviceClass.ClassC:
                    return ClassC.Service.GetDeviceLink();

                case DeviceClass.ClassD:
                    return ClassD.Service.GetDeviceLink();

                case DeviceClass.ClassE:
                    return ClassE.Service.GetDeviceLink();

                case DeviceClass.ClassF:
                    return ClassF.Service.GetDeviceLink();

                default:
                    return null;
            }
        }

        /// <summary>
        /// True when the OS UID stored in a device file belongs to a device class of this library.
        /// </summary>
        public static bool CheckUID(string osUid)
        {
            for (int l = 0; l < osUIDs.Length; l++)
                if (osUIDs[l] == osUid)
                    return true;

            return false;
        }

        /// <summary>
        /// One new application of every product.
        /// </summary>
        public static IDeviceApplication[] GetAllApplications()
        {
            List<Discovery> discs = ProductList;
            List<IDeviceApplication> apps = new List<IDeviceApplication>();

            for (int l = 0; l < discs.Count; l++)
            {
                IDeviceApplication iApp = CreateApplication(discs[l]);
                if (iApp != null)
                    apps.Add(iApp);
            }

            return apps.ToArray();
        }

        /// <summary>
        /// Every object in the application's sections, the sections included, that implements
        /// the interface, in section order and depth first.
        /// </summary>
        public static List<IDeviceObject> FindInterfacedObjects(IDeviceApplication iApp, Type interfaceType)
        {
            List<IDeviceObject> found = new List<IDeviceObject>();
            IDeviceSection[] sections = iApp.ToArray();

            for (int l = 0; l < sections.Length; l++)
                _findInterfacedObjects(sections[l], interfaceType, found);

            return found;
        }

        /// <summary>
        /// The order sections are loaded and synchronized in: the configuration sections first,
        /// then the others, each group in the order the application lists them. Missing
        /// sections are dropped.
        /// </summary>
        public static IDeviceSection[] CreateUpdateSequence(IDeviceSection[] sections)
        {
            List<IDeviceSection> sequence = new List<IDeviceSection>();

            foreach (IDeviceSection iSec in sections)
                if (iSec != null && iSec.Classification == SectionClass.Configuration)
                    sequence.Add(iSec);

            foreach (IDeviceSection iSec in sections)
                if (iSec != null && iSec.Classification != SectionClass.Configuration)
                    sequence.Add(iSec);

            return sequence.ToArray();
        }

        /// <summary>
        /// A table indexed by (int)SectionCode, with a slot for every code.
        /// </summary>
        public static IDeviceSection[] CreateLookupSectionTable(IDeviceSection[] sections)
        {
            int max = 0;

            foreach (SectionCode code in Enum.GetValues(typeof(SectionCode)))
                if ((int)code > max)
                    max = (int)code;

            IDeviceSection[] table = new IDeviceSection[max + 1];

            foreach (IDeviceSection iSec in sections)
                if (iSec != null && iSec.SectionID != SectionCode.Invalid)
                    table[(int)iSec.SectionID] = iSec;

            return table;
        }

        /// <summary>
        /// A table indexed by native code. A key holds the native code in its top 7 bits, so
        /// the table has a slot for each of the 128 codes.
        /// </summary>
        public static IDeviceSection[] CreateLookupNativeCodeTable(IDeviceSection[] sections)
        {
            IDeviceSection[] table = new IDeviceSection[128];

            foreach (IDeviceSection iSec in sections)
                if (iSec != null && iSec.NativeCode < table.Length)
                    table[iSec.NativeCode] = iSec;

            return table;
        }

        private static int _findProduct(Discovery dInfo)
        {
            if (productList == null)
                Initialize();

            for (int l = 0; l < productList.Count; l++)
                if (productList[l].Equals(dInfo))
                    return l;

            return -1;
        }

        private static void _findInterfacedObjects(IDeviceObject iObj, Type interfaceType, List<IDeviceObject> found)
        {
            if (iObj == null)
                return;

            if (interfaceType.IsInstanceOfType(iObj))
                found.Add(iObj);

            IDeviceObject[] children = iObj.Children;
            if (children != null)
                for (int l = 0; l < children.Length; l++)
                    _findInterfacedObjects(children[l], interfaceType, found);
        }
    }
}
