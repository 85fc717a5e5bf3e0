/*
 * Generates C# source text as a list of indented lines from parsed symbols. Create(CSymbol) walks
 * a symbol tree recursively and emits one class per symbol that has children, nesting the classes
 * of structured children inside their parent. Create(Project) emits an application wrapper class
 * that lists every section type. All output goes through addText, which prefixes each line with
 * tabs counted by the static tabCount that openBrace raises and closeBrace lowers, so braces must
 * be paired. One StringBuilder is passed down the recursion and is emptied by dumpText after every
 * assembled line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;


namespace Mibedor.ICE.MFC.ObjectParser
{
    internal sealed class ObjectToClass
    {
        /// <summary>
        /// Indentation depth shared by every call because it is static; each Create resets it to 1
        /// before emitting anything.
        /// </summary>
        private static int tabCount = 0;
        /// <summary>
        /// Nine tabs is the deepest indentation addText can produce: tabCount above 9 makes the
        /// String constructor throw, so nesting must stay within that depth.
        /// </summary>
        private static char[] tabs = new char[] { '\t', '\t', '\t', '\t', '\t', '\t', '\t', '\t', '\t' };

        /// <summary>
        /// Starts the recursive class generation at the given symbol with indentation 1, appending
        /// the generated lines to lines; it returns false in every case.
        /// </summary>
        public static bool Create(CSymbol symbol, List<string> lines)
        {
            StringBuilder b = new StringBuilder();
            tabCount = 1;
            _buildSymbol(symbol, lines, b);
            return false;
        }

        /// <summary>
        /// Emits one class for symbol: header, nested classes for structured children, a size
        /// constant, one field per child, interface properties, constructors and overrides. A
        /// symbol with no children produces nothing, which also ends the recursion. Whether the
        /// symbol's VariableName names a project section is decided once here and then steers the
        /// base class, constructor and overrides.
        /// </summary>
        private static void _buildSymbol(CSymbol symbol, List<string> lines, StringBuilder sb)
        {
            Project.SectionInfo s;
            bool hasNameProperty = false;
            bool hasScaling = false;
            List<CSymbol> childs;
            List<CSymbol> childObjects;              
            string typeName;

            if (symbol.ChildCount < 1)
                return;

            childs = symbol.Children;
            hasScaling = isScaler(symbol);

            childObjects = new List<CSymbol>();
            // Collects the children that need their own nested class: array children contribute
            // their resolved element type, and other children that have members contribute
            // themselves. String arrays and the VAR_ATTRIBUTE and ACCUMULATOR kinds are left out,
            // and children without members remain plain fields.
            foreach (CSymbol child in childs)
            {
                // Array children are resolved to their element type, first by type name and then
                // by variable name; if both lookups fail, elementSymbol is null and the next dereference
                // throws.
                if (child.IsArray)
                {
                    if (!String.IsNullOrEmpty(child.DeviceDataType) && child.DeviceDataType.Contains("String")) //String array
                        continue;
                    CSymbol elementSymbol = symbol.Owner.Project.SearchObjectType(child.ObjectType);
                    if (elementSymbol == null)
                        elementSymbol = symbol.Owner.Project.SearchVariableName(child.ObjectType);

                    if (elementSymbol.VariableName == "VAR_ATTRIBUTE")
                        continue;
                    if (elementSymbol.ObjectType == "VAR_ATTRIBUTE")
                        continue;

                    if (elementSymbol.ChildCount > 0)
                        childObjects.Add(elementSymbol);
                }
                else if (child.ChildCount > 0)
                {
                    if (child.ObjectType == "VAR_ATTRIBUTE")
                        continue;
                    if (child.ObjectType == "ACCUMULATOR")
                        continue;

                    childObjects.Add(child);
                }
            }

            // The builder is shared with the caller's frame; clearing it drops any leftover text
            // before this class header is assembled.
            sb.Remove(0, sb.Length);

            // A match means a section class, named from the section's ProgramName (or the
            // interface) without trimming 's' and derived from DeviceSection; otherwise the class
            // is named from VariableName and derived from DeviceObject.
            s = symbol.Owner.Project.GetSection(symbol.VariableName);
            if(s != null)
            {
                typeName = makeClassName(s.ProgramName, symbol.InterfaceName, true);
                sb.AppendFormat("class {0} : DeviceSection", typeName);
                if (!String.IsNullOrEmpty(symbol.InterfaceName))
                    sb.AppendFormat(", {0}", symbol.InterfaceName);
            }
            else
            {
                typeName = makeClassName(symbol.VariableName, symbol.InterfaceName, false);
                sb.AppendFormat("class {0} : DeviceObject", typeName);
                if (!String.IsNullOrEmpty(symbol.InterfaceName))
                    sb.AppendFormat(", {0}", symbol.InterfaceName);
            }
            dumpText(sb, lines);

            openBrace(lines);

            // Nested classes are generated after the opening brace, so they land inside this class
            // body ahead of its own members; sb is empty here because dumpText has just cleared
            // it.
            foreach (CSymbol child in childObjects)
                _buildSymbol(child, lines, sb);

            startRegion("Local constants", lines);
            addText(String.Format("internal const Int32 Sz = {0};", symbol.Size), lines);
            endRegion(lines);

            startRegion("Device Types", lines);
            // One field per child in declaration order. A child named count that is directly
            // followed by an array child is folded into that array: x skips the array and a single
            // DTArray field replaces the two. Example: [count, items (array, ArrayCount 8,
            // ObjectID 3)] with no element interface yields [ObjectID(3),DeviceArray(8, true,
            // true, true), InheritLvlUp] and then private DTArray<Item> items;. A count not
            // followed by an array is emitted as a normal field.
            for (Int32 x = 0; x < childs.Count; x++)
            {
                CSymbol t = childs[x];
                if (t.VariableName == "count")
                {
                    if ((x < childs.Count - 1) && childs[x + 1].IsArray)
                    {
                        t = childs[++x];  // ignore count and use the array type instead
                        CSymbol child = symbol.Owner.Project.SearchVariableName(t.ObjectType);
                        string tempName = t.VariableName;
                        string childClassName = makeClassName(t.VariableName, child.InterfaceName, false);

                        if (t.ObjectID >= 0)
                            sb.AppendFormat("[ObjectID({0}),", t.ObjectID);
                        else
                            sb.Append("[");

                        // With an element interface, the attribute names the generated class
                        // through typeof while the field itself is typed by the interface.
                        if (String.IsNullOrEmpty(child.InterfaceName))
                        {
                            sb.AppendFormat("DeviceArray({0}, true, true, true), InheritLvlUp]", t.ArrayCount);
                            dumpText(sb, lines);
                            addText(String.Format("private DTArray<{0}> {1};", childClassName, tempName), lines);
                        }
                        else
                        {
                            sb.AppendFormat("DeviceArray(typeof({0}), {1}, true, true, true), InheritLvlUp]", childClassName, t.ArrayCount);
                            dumpText(sb, lines);
                            addText(String.Format("private DTArray<{0}> {1};", child.InterfaceName, tempName), lines);
                        }
                    }
                    else
                        addVariableToText(t, lines, sb);
                }
                else
                    addVariableToText(t, lines, sb);
            }
            endRegion(lines);

            // Interface properties are bound to fields by name similarity in addPropertyToText,
            // which removes each matched entry from childs; the Device Types fields above were
            // already written from the full list.
            if (!String.IsNullOrEmpty(symbol.InterfaceName))
            {
                startRegion(String.Format("{0} Methods", symbol.InterfaceName), lines);
                Type iType = Utilities.GetInterfaceType(symbol);
                if (iType != null)
                {
                    PropertyInfo[] properties = iType.GetProperties();
                    foreach (PropertyInfo info in properties)
                    {
                        if (info.Name == "Name")
                            hasNameProperty = true;
                        addPropertyToText(info, childs, sb, lines);
                    }
                }

                // ConvertRaw maps raw values to engineering units as (value - inputZero) * factor
                // + outputZero, and RevertEU inverts it, truncating to Int32. Example: inputZero
                // 0, factor 0.5 and outputZero 10 turn raw 100 into 60, and RevertEU(60) gives (60
                // - 10) / 0.5 + 0 = 100. The generated class must contain fields named inputZero,
                // factor and outputZero.
                if (hasScaling)
                {
                    addText("public Single ConvertRaw(Int32 value) { return ((value - this.inputZero.Value) * this.factor.Value) + this.outputZero.Value; }", lines);
                    addText("public Single ConvertRaw(Single value) { return ((value - this.inputZero.Value) * this.factor.Value) + this.outputZero.Value; }", lines);
                    addText("public Int32 RevertEU(Single value) { return (Int32)(((value - this.outputZero.Value) / this.factor.Value) + this.inputZero.Value); }", lines);
                }

                endRegion(lines);
            }

            startRegion("Constructors", lines);
            // Section constructors take the application interface and pass the symbol's ObjectID
            // with SectionCode and OSAccessCode to the base; object constructors forward all five
            // of their arguments unchanged.
            if (s != null)
            {
                addText(String.Format("public {0}(IDeviceApplication pIApp)", typeName), lines);
                addText(String.Format("	: base(pIApp, {0}, SectionCode, (UInt32)OSAccessCode, 0)", symbol.ObjectID), lines);
            }
            else
            {
                addText(String.Format("public {0}(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)", typeName), lines);
                addText("	: base(pIObj, objId, ofs, idx, fi)", lines);
            }

            addText("{ }", lines);
            endRegion(lines);

            // Only objects get these overrides. The generated ObjectName returns the Name property
            // when it is non-empty, otherwise a localized name for the ObjectID followed by a
            // one-based ordinal, so ordinal 0 shows as #1.
            if (s == null)
            {
                if (hasNameProperty || hasScaling)
                {
                    startRegion("IDeviceObject Members", lines);

                    if (hasNameProperty)
                    {
                        addText("public override string ObjectName", lines);
                        openBrace(lines);
                            addText("get", lines);
                            openBrace(lines);
                                addText("String str = this.Name;", lines);
                                sb.Append("return !String.IsNullOrEmpty(str) ? str : String.Format(\"{0} #{1}\", ");
                                sb.AppendFormat("Language.Name({0}, this.App), this.Ordinal + 1);", symbol.ObjectID);
                                dumpText(sb, lines);
                            closeBrace(lines);
                        closeBrace(lines);
                    }

                    // Validate and Write both recompute factor through calcFactor first, so the
                    // factor that is validated and written matches the current zero and span
                    // values.
                    if (hasScaling)
                    {
                        addText("public override void Validate()", lines);
                        openBrace(lines);
                            addText("base.Validate();", lines);
                            addText("calcFactor(this);", lines);
                        closeBrace(lines);

                        addText("public override void Write(System.IO.Stream stream)", lines);
                        openBrace(lines);
                        addText("calcFactor(this);", lines);
                        addText("base.Write(stream);", lines);
                        closeBrace(lines);
                    }

                    endRegion(lines);
                }
            }

            // Sections report the fixed Sz constant as their access size, whatever recordCount is.
            if(s != null)
            {
                startRegion("IDeviceSection methods", lines);
                addText("public override UInt16 AccessSize(int recordCount) { return (ushort)Sz; }", lines);
                endRegion(lines);
            }

            if(s == null)
                addText("public override string ToString() { return this.ObjectName; }", lines);

            // calcFactor is emitted for any scaling class, section or object, and derives factor
            // from the zero and span fields through Misc.CalculateFactor.
            if(hasScaling)
            {
                startRegion("Helpers", lines);
                addText(String.Format("private static void calcFactor({0} rec)", typeName), lines);
                openBrace(lines);
                addText("rec.factor.Value = Misc.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);", lines);
                closeBrace(lines);
                endRegion(lines);
            }

            closeBrace(lines);            
        }
        /// <summary>
        /// Emits the wrapper class Rev{major}_{minor}, and inside it an Application subclass whose
        /// constructor registers ApplicationIO and then one instance per project section in
        /// Structures order, using each section's TypeName as the class to construct. Always
        /// returns true.
        /// </summary>
        public static bool Create(Project project, List<string> lines)
        {
            tabCount = 1;
            addText(String.Format("sealed class Rev{0}_{1}", project.VersionMajor, project.VersionMinor), lines);
            openBrace(lines);

                // The version bounds are emitted as the packed expressions major << 16 | minor <<
                // 8 | n, with n = 0 for the minimum and 9 for the maximum; for version 2.3 they
                // evaluate to 131840 and 131849.
                addText(String.Format("private const UInt32 _minVer = (UInt32)({0} << 16 | {1} << 8 | {2});", project.VersionMajor, project.VersionMinor, 0), lines);
                addText(String.Format("private const UInt32 _maxVer = (UInt32)({0} << 16 | {1} << 8 | {2});", project.VersionMajor, project.VersionMinor, 9), lines);

                String appName = String.Format("AppVer{0}_{1}", project.VersionMajor, project.VersionMinor);
                addText(String.Format("class {0} : Application", appName), lines);
                openBrace(lines);

                    startRegion("Local definitions", lines);
                    addText(String.Format("private static Guid _appID = new Guid(\"{0}\");", project.UID), lines);
                    addText(String.Format("private const String _appTitle = {0}", project.ApplicationTitle), lines);
                    addText(String.Format("private const String _tgtVer = \"Rev. {0}\";", project.Version), lines);
                    endRegion(lines);

                    addText(String.Format("internal static Discovery Disc = new Discovery(DeviceClass.{0}, _appID, _minVer, _maxVer, _appTitle, _tgtVer);", project.DeviceClassification), lines);
                    addText(String.Format("internal {0}(Discovery dInfo)", appName), lines);
                    openBrace(lines);

                            addText("List<IDeviceSection> list = new List<IDeviceSection>();", lines);
                            addText("list.Add(new ApplicationIO(this));", lines);
                            for (int i = 0; i < project.Structures.Count; i++)
                                addText(String.Format("list.Add(new {0}(this));", project.Structures[i].TypeName), lines);

                            addText("base._setAppAndIO(dInfo, this, list.ToArray());", lines);

                    closeBrace(lines);
                closeBrace(lines);
            closeBrace(lines);
            return true;
        }

        /// <summary>
        /// Picks the child whose name best matches propertyName, ignoring case. Over the shorter
        /// length of the two names it counts a match whenever the next unmatched property character
        /// equals the candidate character at i, so matches stay in order but may skip candidate
        /// characters. Only counts above 3 qualify, and ties keep the earlier symbol. Example:
        /// InputZero against inputZero counts 9, while Value against val counts 3 and is rejected;
        /// null means no candidate exceeded 3.
        /// </summary>
        private static CSymbol findClosestByVariableName(String propertyName, List<CSymbol> symbols)
        {
            char[] propArray = propertyName.ToUpper().ToCharArray();
            CSymbol bestSymbol = null;
            int maxMatch = 0;

            foreach (CSymbol symbol in symbols)
            {
                char[] tempArray = symbol.VariableName.ToUpper().ToCharArray();
                int matchCount = 0;
                int pos = 0;
                int minSz = Math.Min(propArray.Length, tempArray.Length);

                for (int i = 0; i < minSz; i++)
                {
                    if (propArray[pos] == tempArray[i])
                    {
                        matchCount++;
                        pos++;
                    }
                }
                if (matchCount > 3)
                {
                    if (matchCount > maxMatch)
                    {
                        bestSymbol = symbol;
                        maxMatch = matchCount;
                    }
                }
            }
            return bestSymbol;
        }
        /// <summary>
        /// The brace is written at the current depth and the depth rises afterwards, so the lines
        /// inside it get one more tab.
        /// </summary>
        private static void openBrace(List<String> lines)
        {
            addText("{", lines);
            tabCount++;
        }
        /// <summary>
        /// The depth drops before writing, so the closing brace lines up with its opening brace.
        /// </summary>
        private static void closeBrace(List<String> lines)
        {
            tabCount--;
            addText("}", lines);
        }
        /// <summary>
        /// Surrounds the region directive with blank lines; endRegion writes the matching
        /// #endregion.
        /// </summary>
        private static void startRegion(String regionName, List<String> lines)
        {
            addText(String.Empty, lines);
            addText(String.Format("#region {0}", regionName), lines);
            addText(String.Empty, lines);
        }
        private static void endRegion(List<String> lines)
        {
            addText(String.Empty, lines);
            addText("#endregion", lines);
        }
        private static void addSize(Int32 sz, List<String> lines)
        {
            startRegion("Local constants", lines);
            addText(String.Format("internal const Int32 Sz = {0};", sz), lines);
            endRegion(lines);
        }
        /// <summary>
        /// Flushes the assembled line and empties the builder. Callers rely on sb being empty
        /// afterwards because addVariableToText uses sb.Length to decide whether to open a bracket.
        /// </summary>
        private static void dumpText(StringBuilder sb, List<String> lines)
        {
            addText(sb.ToString(), lines);
            sb.Remove(0, sb.Length);
        }
        /// <summary>
        /// Every generated line passes through here and is prefixed by tabCount tabs.
        /// </summary>
        private static void addText(String text, List<String> lines)
        {
            lines.Add(String.Format("{0}{1}", new String(tabs, 0, tabCount), text));
        }
        /// <summary>
        /// Only the IAnalogIn and IAnalogOut interfaces turn on the scaling members and helpers.
        /// </summary>
        private static Boolean isScaler(CSymbol symbol)
        {
            if (!String.IsNullOrEmpty(symbol.InterfaceName))
            {
                if (symbol.InterfaceName == "IAnalogIn")
                    return true;
                if (symbol.InterfaceName == "IAnalogOut")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Emits an optional attribute line and then the field declaration. A non-negative ObjectID
        /// and any DeviceDataTypeAttributes are merged into one bracket, which works only if sb is
        /// empty on entry. Example: ObjectID 5 with attribute text X gives [ObjectID(5), X]; a
        /// negative ObjectID with no attribute text emits no attribute line.
        /// </summary>
        private static void addVariableToText(CSymbol symbol, List<String> lines, StringBuilder sb) 
        {
            if (symbol.ObjectID >= 0)
                sb.AppendFormat("[ObjectID({0})", symbol.ObjectID);

            if (!String.IsNullOrEmpty(symbol.DeviceDataTypeAttributes))
            {
                if (sb.Length < 1)
                    sb.AppendFormat("[{0}", symbol.DeviceDataTypeAttributes);
                else
                    sb.AppendFormat(", {0}", symbol.DeviceDataTypeAttributes);
            }
            if (sb.Length > 0)
            {
                sb.Append("]");
                dumpText(sb, lines);
            }

            sb.AppendFormat("private {0} {1};", symbol.DeviceDataType, symbol.VariableName);
            dumpText(sb, lines);
        }
        /// <summary>
        /// Emits one interface property whose get and set forward to .Value of the child field
        /// whose name best matches. The matched child is removed from children so no later property
        /// binds to the same field, and with no match the accessors refer to a field named unknown.
        /// Only the accessors the interface property declares are written.
        /// </summary>
        private static void addPropertyToText(PropertyInfo property, List<CSymbol> children, StringBuilder sb, List<String> lines)
        {
            String temp;
            CSymbol betterSymbol;

            // The reflected name of a generic type carries its arity and type arguments, so the
            // first type argument's simple name is cut out. That name is the text after the first
            // '[' up to the first space, taking the last dot-separated segment and trimming a
            // trailing comma.
            if (property.PropertyType.Name.Contains("TDeviceArray"))
            {
                //weird characters: `1[ICE.Device.Types.Float,ICE.Device.Types.IAnalogIn]
                String arrayType = property.PropertyType.FullName.Substring(property.PropertyType.FullName.IndexOf('[') + 1);
                String[] parts = arrayType.Split(new char[]{' '})[0].Split(new Char[] { '.' });
                arrayType = parts[parts.Length - 1].TrimEnd(new Char[] { ',' });

                temp = String.Format("public TDeviceArray<{0}> {1}", arrayType, property.Name);
            }
            else
                temp = String.Format("public {0} {1}", property.PropertyType.Name, property.Name);

            addText(temp, lines);
            openBrace(lines);
            betterSymbol = findClosestByVariableName(property.Name, children);
            if(betterSymbol != null)
            {
                children.Remove(betterSymbol);
                temp = betterSymbol.VariableName;
            }
            else
                temp = "unknown";

            if (property.CanRead)
            {
                sb.Append("get { return this.");
                sb.Append(temp);
                sb.Append(".Value; }");
                dumpText(sb, lines);
            }
            if (property.CanWrite)
            {
                sb.Append("set { this.");
                sb.Append(temp);
                sb.Append(".Value = value; }");
                dumpText(sb, lines);
            }

            closeBrace(lines);            
        }
        /// <summary>
        /// Builds the name from the interface name minus its first character when one is given,
        /// otherwise from variableName. For objects every trailing 's' is trimmed, then the first
        /// letter is upper-cased. Example: ("channels", "", false) gives Channel and (anything,
        /// "IAnalogIn", false) gives AnalogIn; an empty name throws at temp[0].
        /// </summary>
        private static String makeClassName(String variableName, String interfaceName, Boolean isSection)
        {
            String tempName = String.IsNullOrEmpty(interfaceName) ? variableName : interfaceName.Substring(1);
            if (!isSection)
                tempName = tempName.TrimEnd(new char[] { 's' });
            char[] temp = tempName.ToCharArray();
            temp[0] = Char.ToUpper(temp[0]);
            return new String(temp);
        }
    }
}
