using System;
using System.Collections.Generic;
using System.ComponentModel;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.ObjectParser
{
    /// <summary>
    /// Links the parsed C symbols to the device library: the built-in C types, the device value
    /// type for each, and the library's interfaces and device classes offered in the grid.
    /// </summary>
    sealed class Utilities
    {
        /// <summary>
        /// The C base types, in the order CSymbol sizes them.
        /// </summary>
        static string[] baseTypes = new string[] {
            "unsigned char", "signed char", "char",
            "unsigned short", "signed short", "short",
            "unsigned int", "signed int", "int",
            "unsigned long", "signed long", "long",
            "float", "long long", "unsigned long long", "double" };

        /// <summary>
        /// Interface names of the device library, offered for CSymbol.InterfaceName.
        /// </summary>
        public class StringDataTypes : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                List<string> names = new List<string>();
                foreach (Type t in typeof(IDeviceApplication).Assembly.GetExportedTypes())
                    if (t.IsInterface) names.Add(t.Name);
                names.Sort();
                return new StandardValuesCollection(names);
            }
        }

        /// <summary>
        /// Device class names, offered for Project.DeviceClassification.
        /// </summary>
        public class StringClassDefinitions : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(Enum.GetNames(typeof(DeviceClass)));
            }
        }

        /// <summary>
        /// One symbol per C base type, so that members of a base type resolve by type name.
        /// </summary>
        public static CSymbol[] GetDefaultSymbols(Header hdr)
        {
            CSymbol[] symbols = new CSymbol[baseTypes.Length];
            for (int i = 0; i < baseTypes.Length; i++)
                symbols[i] = new CSymbol(hdr, baseTypes[i], baseTypes[i], null);
            return symbols;
        }

        /// <summary>
        /// Sets the device value type of a base-type member: a char array becomes a string, an
        /// unsigned char or float array a byte or single array with its field size. Other symbols
        /// are left as they are.
        /// </summary>
        public static void TranslateSymbolToDeviceType(CSymbol symbol)
        {
            string dType = null;
            switch (symbol.ObjectType)
            {
                case "unsigned char": dType = symbol.IsArray ? "DTBytes" : "DTByte"; break;
                case "signed char":
                case "char": dType = symbol.IsArray ? "DTANSIString" : "DTByte"; break;
                case "unsigned short": dType = "DTUInt16"; break;
                case "signed short":
                case "short": dType = "DTInt16"; break;
                case "unsigned int":
                case "unsigned long": dType = "DTUInt32"; break;
                case "signed int":
                case "int":
                case "signed long":
                case "long": dType = "DTInt32"; break;
                case "float": dType = symbol.IsArray ? "DTSingles" : "DTSingle"; break;
                case "double": dType = "DTDouble"; break;
                case "long long": dType = "DTInt64"; break;
                case "unsigned long long": dType = "DTUInt64"; break;
            }
            if (dType != null)
            {
                symbol.DeviceDataType = dType;
                if (symbol.IsArray && symbol.ArrayCount > 0)
                    symbol.DeviceDataTypeAttributes = string.Format("FieldSize({0}, {1})", symbol.Size / symbol.ArrayCount, symbol.ArrayCount);
            }
        }

        /// <summary>
        /// The device library interface named by the symbol's InterfaceName, or null.
        /// </summary>
        public static Type GetInterfaceType(CSymbol symbol)
        {
            foreach (Type t in typeof(IDeviceApplication).Assembly.GetExportedTypes())
                if (t.IsInterface && t.Name == symbol.InterfaceName) return t;
            return null;
        }
    }
}
