/*
 * Models one parsed C declaration (a define, an enum member, a typed variable or a structure with
 * child symbols) along with its byte size, its value and any arithmetic expression still waiting
 * on other symbols. A symbol is built from parsed strings, where CreateEquation breaks the
 * expression text into tokens, or loaded from a binary stream by Read. Read and Write handle the
 * same fields in the same order, and children are handled recursively. Resolve replaces names in
 * the token list with values found across the given headers, evaluates the tokens with _accum once
 * every token is numeric or an operator, and then fills in an unknown size from the symbol named
 * by the type. _getDiffs compares two symbol trees and produces readable lines, which back both
 * Difference and Equals.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.ObjectParser
{
    public class CSymbol
    {
        /// <summary>
        /// Header that owns the symbol; Project reads its ProjectName, and children loaded by Read
        /// are given the same owner.
        /// </summary>
        protected Header owner;
        protected string typName;
        protected string variableName;
        protected string comment;
        /// <summary>
        /// Byte size: 0 for define and enum, -1 while the type is unknown, and element size times
        /// count for arrays once the count is known.
        /// </summary>
        protected int objectSize;
        /// <summary>
        /// Numeric text for defines and enum members, or the result of evaluating the equation; for
        /// arrays built from a count expression it holds the count text.
        /// </summary>
        protected string value;
        /// <summary>
        /// Tokens of an expression still to be evaluated; null when there was no expression, when
        /// it was a single number, or after _resolve has evaluated it. It is never written by
        /// Write, so symbols loaded by Read always have it null.
        /// </summary>
        protected List<string> equation;
        protected bool isArray;
        protected int arrayCount;
        /// <summary>
        /// Null rather than an empty array when there are no children; Read sets null for a count
        /// of zero or less.
        /// </summary>
        protected CSymbol[] symbols;     //children


        /// <summary>
        /// Get the project name for the symbol
        /// </summary>
        public string Project { get { return owner.ProjectName; } }
        
        /// <summary>
        /// Provide info on header that owns this
        /// </summary>
        public Header Owner { get { return owner; } }
        
        /// <summary>
        /// Get virtual address variable name
        /// </summary>
        public string VariableName { get { return variableName; } }
        
        /// <summary>
        /// Get comment placed after issuing comment
        /// </summary>
        public string Comment { get { return comment; } }
        
        /// <summary>
        /// Get the CSymbol version of the Language object type
        /// </summary>
        public string ObjectType { get { return typName; } }
        
        /// <summary>
        /// Get the string value for the symbol
        /// </summary>
        public string Value { get { return value; } }
        
        /// <summary>
        /// Get the sizeof value
        /// </summary>
        public int Size { get { return objectSize; } }
        
        /// <summary>
        /// Check to see if symbol is resolved
        /// </summary>
        [Browsable(false)]
        public bool IsResolved { get { return objectSize >= 0 && equation == null; } }
        
        /// <summary>
        /// Get symbol children
        /// </summary>
        [Browsable(false)]
        public CSymbol[] Symbols { get { return symbols; } }

        /// <summary>
        /// Get children list
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public List<CSymbol> Children
        {
            // Each read returns a new list copied from the array, so editing the list leaves
            // symbols unchanged; assignments are ignored.
            get { return symbols != null ? new List<CSymbol>(symbols) : null; }
            set { }
        }

        /// <summary>
        /// Get Child Count
        /// </summary>
        public int ChildCount { get { return symbols == null ? 0 : symbols.Length; } }

        /// <summary>
        /// Is Array Variable
        /// </summary>
        public bool IsArray { get { return isArray; } }

        /// <summary>
        /// Get Array Element Count
        /// </summary>
        public int ArrayCount { get { return arrayCount; } }

        /// <summary>
        /// Get/Set ObjectID
        /// </summary>
        [Category("Definitions")]
        public int ObjectID { get
            {
                // The ID is kept as text in string option slot 0; an empty slot reads as -1.
                return sOptions[0] == null ?
                    -1 : int.Parse(sOptions[0]);
            }
            // A negative ID clears slot 0, so it reads back as -1.
            set { sOptions[0] = value >= 0 ? value.ToString() : null; }
        }

        /// <summary>
        /// Get/Set DeviceDataType
        /// </summary>
        [Category("Definitions")]
        public string DeviceDataType
        {
            // Slots 1 to 3 back this property and the next two; SetStringOption can overwrite
            // these same slots by index.
            get { return sOptions[1]; }
            set { sOptions[1] = value; }
        }
        /// <summary>
        /// Get/Set DeviceDataTypeAttributes
        /// </summary>
        [Category("Definitions")]
        public string DeviceDataTypeAttributes
        {
            get { return sOptions[2]; }
            set { sOptions[2] = value; }
        }
        /// <summary>
        /// Get/Set InterfaceName
        /// </summary>
        [Category("Definitions")]
        [TypeConverter(typeof(Utilities.StringDataTypes))]
        public string InterfaceName
        {
            get { return sOptions[3]; }
            set { sOptions[3] = value; }
        }

        /// <summary>
        ///  Virtual Address Bool Option flags
        /// </summary>
        private bool[] bOptions = new bool[32];
        
        /// <summary>
        ///  Virtual Address String Option flags
        /// </summary>
        private string[] sOptions = new string[64];

        /// <summary>
        /// All other fields keep their defaults, so the size is 0 and equation is null, and
        /// IsResolved reports true.
        /// </summary>
        public CSymbol(Header pHdr)
        {
            owner = pHdr;
        }

        /// <summary>
        /// Loads the whole record, children included, from the current stream position.
        /// </summary>
        public CSymbol(Header pHdr, BinaryReader stream)
        {
            owner = pHdr;
            Read(stream);
        }

        /// <summary>
        /// Types missing from the _getSize table get size -1, which Resolve later tries to fill
        /// from a symbol named like the type.
        /// </summary>
        public CSymbol(Header pHdr, string tName, string vName, string pComment)
        {
            owner = pHdr;
            variableName = vName;
            typName = tName;
            comment = pComment;
            objectSize = _getSize(tName);
        }

        public CSymbol(Header pHdr, string tName, string vName, string pComment, int enumValue)
        {
            owner = pHdr;
            variableName = vName;
            typName = tName;
            comment = pComment;
            objectSize = _getSize(tName);
            // Enum members store their number as decimal text, e.g. 3 becomes "3".
            value = enumValue.ToString();
        }

        public CSymbol(Header pHdr, string tName, string vName, string pComment, int enumValue, int objSz)
        {
            owner = pHdr;
            variableName = vName;
            typName = tName;
            comment = pComment;
            // The size passed in replaces the table lookup by type name.
            objectSize = objSz;
            value = enumValue.ToString();

        }

        public CSymbol(Header pHdr, string tName, string vName, string pComment, string pEquation)
        {
            owner = pHdr;
            variableName = vName;
            typName = tName;
            comment = pComment;
            objectSize = _getSize(tName);
            // A plain number such as "16" becomes value and leaves equation null; anything else,
            // such as "SIZE * 2", stays as tokens with value null.
            equation = CreateEquation(pEquation, out value);
        }

        public CSymbol(Header pHdr, string tName, string vName, string pComment, string pEquation, bool pIsArray)
        {
            owner = pHdr;
            variableName = vName;
            typName = tName;
            comment = pComment;
            objectSize = _getSize(tName);
            equation = CreateEquation(pEquation, out value);
            isArray = pIsArray;
            // A count that is already a number is applied now, e.g. "unsigned short" with "8"
            // gives arrayCount 8 and size 16. Otherwise the count is left for _resolve, and an
            // unknown element size (-1) is not multiplied.
            if (value != null)
            {
                arrayCount = int.Parse(value);
                if (objectSize > 0)
                    objectSize = _getSize(tName) * arrayCount;
            }
            
        }

        public void Read(BinaryReader stream)
        {
            // The field order here must match Write exactly: type, name, comment, size, value,
            // array flag, count, 32 flags, 64 strings, child count, then the children.
            typName = FixedStrings.DoStringRead(stream);
            variableName = FixedStrings.DoStringRead(stream);
            comment = FixedStrings.DoStringRead(stream);
            objectSize = stream.ReadInt32();
            value = FixedStrings.DoStringRead(stream);
            isArray = stream.ReadBoolean();
            arrayCount = stream.ReadInt32();
            for (int i = 0; i < bOptions.Length; i++)
                bOptions[i] = stream.ReadBoolean();
            for (int i = 0; i < sOptions.Length; i++)
                sOptions[i] = FixedStrings.DoStringRead(stream);

            // Each child record follows directly in the stream and is read by a nested constructor
            // call that shares this owner.
            int symbolCount = stream.ReadInt32();
            if (symbolCount > 0)
            {
                symbols = new CSymbol[symbolCount];
                for (int i = 0; i < symbolCount; i++)
                    symbols[i] = new CSymbol(owner, stream);
            }
            else
                symbols = null;
        }

        public void Write(BinaryWriter stream)
        {
            FixedStrings.DoStringWrite(stream, typName);
            FixedStrings.DoStringWrite(stream, variableName);
            FixedStrings.DoStringWrite(stream, comment);
            stream.Write(objectSize);
            FixedStrings.DoStringWrite(stream, value);
            stream.Write(isArray);
            stream.Write(arrayCount);
            for (int i = 0; i < bOptions.Length; i++)
                stream.Write(bOptions[i]);
            for (int i = 0; i < sOptions.Length; i++)
                FixedStrings.DoStringWrite(stream, sOptions[i]);

            // A null child array is written as count 0, which Read turns back into null.
            stream.Write(symbols != null ? symbols.Length : 0);
            if (symbols != null)
            {
                for (int i = 0; i < symbols.Length; i++)
                    symbols[i].Write(stream);
            }
        }

        public virtual void Resolve(List<Header> list)
        {
            // Only this symbol is resolved; _resolve does not descend into children.
            _resolve(this, list);
        }

        public string[] Difference(CSymbol symbol)
        {
            // Null means no difference was found; otherwise one readable line per difference.
            return _findDiff(this, symbol);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Compares type, name, size, array flag, value and children by name. Comment,
            // arrayCount and option slots are not compared. A null or non-CSymbol argument gives
            // false.
            return obj is CSymbol ? _findDiff(this, obj as CSymbol) == null : false;
        }

        public override string ToString()
        {
            // Size 0 (define or enum) shows the value, e.g. "MAX 10 limit"; any other size shows
            // the size instead.
            if (objectSize == 0)
                return string.Format("{0} {1} {2}", variableName, value, comment);
            else
                return string.Format("{0} {1} {2}", variableName, objectSize, comment);
        }

        /// <summary>
        /// Lookup a symbol in a list by its variable name
        /// </summary>
        /// <param name="vName"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static CSymbol SearchByVariableName(string vName, CSymbol[] list)
        {
            // O(N) - Yeah iffy, but probably rarely called
            for (int i = 0; i < list.Length; i++)
                if (list[i].variableName == vName)
                    return list[i];

            // Returns the first match in array order by exact string comparison, or null when
            // nothing matches.
            return null;
        }

        /// <summary>
        /// Lookup a symbol in a list by its type name
        /// </summary>
        /// <param name="tName"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static CSymbol SearchByObjectType(string tName, CSymbol[] list)
        {

            // Same linear first-match scan as SearchByVariableName, keyed on the type name.
            for (int i = 0; i < list.Length; i++)
                if (list[i].typName == tName)
                    return list[i];

            return null;
        }

        /// <summary>
        /// Mark virtual addresses for more detailed info
        /// </summary>
        /// <param name="str"></param>
        /// <param name="index"></param>
        public void SetStringOption(string str, int index)
        {
            // The index must lie within the 64 string slots; slots 0 to 3 are the ObjectID,
            // DeviceDataType, DeviceDataTypeAttributes and InterfaceName properties.
            sOptions[index] = str;
        }
        #region Private Methods

        /// <summary>
        /// Note: We could us delegates and events for OO compliance
        ///       but for prototyping it makes me ill.
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        private static string[] _findDiff(CSymbol s1, CSymbol s2)
        {
            List<string> list = new List<string>();
            _getDiffs(s1, s2, list);
            // Null instead of an empty array lets Equals test for null.
            return list.Count > 0 ? list.ToArray() : null;
        }

        private static void _getDiffs(CSymbol s1, CSymbol s2, List<string> list)
        {
            // If either side is null nothing is recorded, so that pair counts as having no
            // differences.
            if(s1 != null && s2 != null)
            { 
                // Each differing field adds one line naming both projects, e.g. "Size: A=4 vs.
                // B=2".
                if (s1.typName != s2.typName)
                    list.Add(string.Format("Data Type: {0}={1} vs. {2}={3}",
                        s1.Project, s1.typName, s2.Project, s2.typName));
                if (s1.variableName != s2.variableName)
                    list.Add(string.Format("Program Name: {0}={1} vs. {2}={3}",
                        s1.Project, s1.variableName, s2.Project, s2.variableName));
                if (s1.objectSize != s2.objectSize)
                    list.Add(string.Format("Size: {0}={1} vs. {2}={3}",
                        s1.Project, s1.objectSize, s2.Project, s2.objectSize));
                if (s1.isArray != s2.isArray)
                    list.Add(string.Format("Array: {0}={1} vs. {2}={3}",
                        s1.Project, s1.isArray, s2.Project, s2.isArray));
                // The null cases are checked first so that the string comparison below only runs
                // on two values.
                if (s1.value == null && s2.value != null)
                    list.Add(string.Format("Value: {0}=null vs. {1}={2}",
                        s1.Project, s2.Project, s2.value));
                else if (s1.value != null && s2.value == null)
                    list.Add(string.Format("Value: {0}={1} vs. {2}=null",
                        s1.Project, s1.value, s2.Project));
                else if (s1.value != null && s2.value != null && s1.value != s2.value)
                    list.Add(string.Format("Value: {0}={1} vs. {2}={3}",
                        s1.Project, s1.value, s2.Project, s2.value));

                if (s1.symbols == null && s2.symbols != null)
                    list.Add("Simple vs. Complex");
                else if (s1.symbols != null && s2.symbols == null)
                    list.Add("Complex vs. simple");
                else if (s1.symbols != null && s2.symbols != null)
                {
                    // Children of s1 whose name has no direct child of the same name in s2; only2
                    // is the reverse.
                    List<CSymbol> only1 = new List<CSymbol>();
                    foreach( CSymbol cs in s1.symbols)
                        if (_find(cs.variableName, s2) == null)
                            only1.Add(cs);

                    List<CSymbol> only2 = new List<CSymbol>();
                    foreach (CSymbol cs in s2.symbols)
                        if (_find(cs.variableName, s1) == null)
                            only2.Add(cs);

                    // The side with more children (s1 on a tie) drives the loop, and each of its
                    // children is matched by name in the other, so child order does not affect the
                    // result.
                    CSymbol one = s1.symbols.Length >= s2.symbols.Length ? s1 : s2;
                    CSymbol other = s1.symbols.Length >= s2.symbols.Length ? s2 : s1;

                    for (int i = 0; i < one.symbols.Length; i++)
                    {
                        CSymbol s = _find(one.symbols[i].variableName, other);
                        if (s != null)
                        {
                            // The header line is inserted only if the recursive call added lines,
                            // so children that match leave no trace.
                            int idx = list.Count;
                            _getDiffs(one.symbols[i], s, list);
                            if (list.Count > idx)
                                list.Insert(idx, string.Format("{0} ---------------------------------", one.symbols[i].ToString()));
                        }
                    }

                    if(only1.Count > 0)
                    {
                        // Names listed here exist in s1 but not in s2; the next block lists the
                        // reverse.
                        list.Add(string.Format("----- Missing in {0} ----------", s2.Project));
                        foreach (CSymbol cs in only1)
                            list.Add(cs.variableName);
                    }

                    if(only2.Count > 0)
                    {
                        list.Add(string.Format("----- Missing in {0} ----------", s1.Project));
                        foreach (CSymbol cs in only2)
                            list.Add(cs.variableName);
                    }
                }
            }
        }

        private static int _getSize(string valueTypeName)
        {
            // Exact string match only; for example "long" maps to 4 bytes, and any spelling not
            // listed returns -1.
            if (valueTypeName == "define")
                return 0;
            else if (valueTypeName == "enum")
                return 0;
            else if (valueTypeName == "unsigned char")
                return 1;
            else if (valueTypeName == "signed char")
                return 1;
            else if (valueTypeName == "char")
                return 1;
            else if (valueTypeName == "unsigned short")
                return 2;
            else if (valueTypeName == "signed short")
                return 2;
            else if (valueTypeName == "short")
                return 2;
            else if (valueTypeName == "unsigned int")
                return 4;
            else if (valueTypeName == "signed int")
                return 4;
            else if (valueTypeName == "int")
                return 4;
            else if (valueTypeName == "unsigned long")
                return 4;
            else if (valueTypeName == "signed long")
                return 4;
            else if (valueTypeName == "long")
                return 4;
            else if (valueTypeName == "float")
                return 4;
            else if (valueTypeName == "long long")
                return 8;
            else if (valueTypeName == "unsigned long long")
                return 8;
            else if (valueTypeName == "double")
                return 8;
            else
                return -1;    // unknown
        }

        private static void _resolve(CSymbol symbol, List<Header> list)
        {
            if(symbol.equation != null)
            {
                //resolve keywords in equation
                int resolved = 0;
                // Counts tokens that are already usable. A name found in any header is replaced in
                // place by that symbol's value, or by its size when it has no value, and is
                // counted only if the replacement is numeric. Replacements persist, so a later
                // call continues from partial progress.
                for (int i = 0; i < symbol.equation.Count; i++)
                {
                    if (FixedStrings.IsLineOperator(symbol.equation[i]))
                    {
                        resolved++;
                    }
                    else if (FixedStrings.IsNumber(symbol.equation[i]))
                    {
                        resolved++;
                    }
                    else if (FixedStrings.IsKeyword(symbol.equation[i]))
                    {
                        resolved++; //its good
                    }
                    else
                    {
                        // Names not found, or found but still unresolved, stay as they are so a
                        // later Resolve pass can retry after other symbols resolve.
                        CSymbol s = _find(symbol.equation[i], list);
                        if(s != null && s.IsResolved)
                        {
                            symbol.equation[i] = s.value != null ? 
                                s.value.ToString() : s.objectSize.ToString();

                            if (FixedStrings.IsNumber(symbol.equation[i]))
                                resolved++;
                        }
                    }
                }

                // if everything resolves we can calc
                if(resolved == symbol.equation.Count)
                {
                    int endAt;
                    float fval = _accum(symbol.equation, 0, out endAt);
                    // Truncates toward zero, e.g. 2.5 becomes 2.
                    int val = (int)fval;

                    if (symbol.isArray)
                    {
                        // For arrays the result is the element count, e.g. size 4 with a count of
                        // 10 gives size 40; value is not changed here.
                        symbol.arrayCount = val;
                        if (symbol.objectSize > 0)
                            symbol.objectSize *= symbol.arrayCount;
                    }
                    else
                    {
                        // Whole results are stored as integer text, e.g. 12.0 becomes "12", and
                        // others as float text, e.g. "2.5".
                        if(Math.IEEERemainder((double)fval, 1) == 0)
                            symbol.value = val.ToString();
                        else
                            symbol.value = fval.ToString();
                    }

                    //done with equation
                    symbol.equation = null;
                }
            }


            // Second phase: the size is unknown and no expression is pending, so the size is
            // copied from the symbol named like the type. For example, a struct of size 6 used in
            // an array with count 3 gives 18.
            if (symbol.objectSize < 0 && symbol.equation == null)
            {
               try{ 
                    CSymbol s = _find(symbol.ObjectType, list);
                    if (s != null && s.IsResolved)
                    {
                        if (symbol.isArray)
                            symbol.objectSize = s.objectSize * symbol.arrayCount;
                        else
                            symbol.objectSize = s.objectSize;
                    }
               }catch(Exception ex)
               {
                    // Any exception is reported through Program.PostException, and the size stays
                    // -1.
                    Program.PostException(ex, true);
               }
           }
        }

        /// <summary>
        /// Searches only the direct children of parent by variable name; it returns null when there
        /// are no children or no match.
        /// </summary>
        private static CSymbol _find(string name, CSymbol parent)
        {
            CSymbol symbol = null;
            if (parent.symbols != null)
            {
                for (int i = 0; i < parent.symbols.Length; i++)
                    if (parent.symbols[i].variableName == name)
                        return parent.symbols[i];
            }

            return symbol;
        }

        /// <summary>
        /// Headers are searched in list order, and the first header that returns a symbol wins.
        /// </summary>
        private static CSymbol _find(string name, List<Header> list)
        {
            CSymbol symbol = null;

            for(int i=0; i<list.Count; i++)
            {
                symbol = list[i].SearchVariableName(name);
                if (symbol != null)
                    break;
            }

            return symbol;
        }

        /// <summary>
        /// Evaluates strictly left to right with no operator precedence, starting from 0 with '+'.
        /// Each number is applied with the last operator seen, e.g. "2 + 3 * 4" gives (0+2+3)*4 =
        /// 20, and a leading "- 5" gives -5. endAt returns the position after the last token
        /// consumed.
        /// </summary>
        private static float _accum(List<string> equation, int startAt, out int endAt)
        {
            float val = 0.0f;
            float term;
            char mathOp = '+';
            endAt = startAt;

            while (endAt < equation.Count)
            {
                string c = equation[endAt++];

                if (FixedStrings.IsLineOperator(c))
                {
                    // Operator characters other than these six leave the state unchanged.
                    switch (c[0])
                    {
                        case '(':
                            // The bracketed part is evaluated as one term and resumes after its
                            // ')', e.g. "2 * ( 3 + 4 )" gives 2*7 = 14.
                            term = _accum(equation, endAt, out endAt);
                            switch (mathOp)
                            {
                                case '+': val += term; break;
                                case '-': val -= term; break;
                                case '*': val *= term; break;
                                case '/': val /= term; break;                                                
                            }
                            break;
                        case ')':
                            // Ends the current bracket level; at the outermost level it stops
                            // evaluation at that point.
                            return val;
                        case '+':
                            mathOp = c[0];
                            break;
                        case '-':
                            mathOp = c[0];
                            break;
                        case '*':
                            mathOp = c[0];
                            break;
                        case '/':
                            mathOp = c[0];
                            break;
                    }
                }
                else if (FixedStrings.IsNumber(c))
                {
                    // Hexadecimal literals are already decimal text by this point because
                    // CreateEquation converted them.
                    term = float.Parse(c);
                    switch (mathOp)
                    {
                        case '+': val += term; break;
                        case '-': val -= term; break;
                        case '*': val *= term; break;
                        case '/': val /= term; break;
                    }
                }
                else if (FixedStrings.IsKeyword(c))
                {
                    // should not get here unless its a bug
                }
            }

            return val;
        }

        #endregion

        /// <summary>
        /// Create an equation from our test fixture strings..
        /// </summary>
        /// <param name="pEquation"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<string> CreateEquation(string pEquation, out string value)
        {
            // Splits the text into tokens: operator characters, numbers (hexadecimal converted to
            // decimal text) and runs of identifier characters, e.g. "SIZE*2" becomes "SIZE", "*",
            // "2".
            value = null;   //init

            if (!string.IsNullOrEmpty(pEquation))
            {
                List<string> list = new List<string>();
                char[] str = pEquation.ToCharArray();

                for (int i = 0; i < str.Length;)
                {
                    if (FixedStrings.IsWhiteSpace(str[i]))
                    {
                        i++;
                        continue;
                    }
                    else if (FixedStrings.IsLineOperator(str[i]))
                    {
                        // Each operator character becomes its own one-character token.
                        list.Add(new string(str, i, 1));
                        i++;
                    }
                    else if (str[i] == '0' && i< (str.Length - 2) && str[i+1] == 'x')
                    {
                        i += 2; //advance beyond
                        int start = i;
                        while (i < str.Length)
                        {
                            if (FixedStrings.IsHexdigit(str[i]))
                                i++;
                            else
                            {
                                break;
                            }
                        }

                        // The hexadecimal digits are stored as decimal text, e.g. "0x1F" becomes
                        // "31"; eight digits with the top bit set come out negative, e.g.
                        // 0xFFFFFFFF gives -1.
                        int ival = int.Parse(new string(str, start, i - start), System.Globalization.NumberStyles.HexNumber);
                        list.Add(ival.ToString());
                    }
                    else if (Char.IsDigit(str[i]) || str[i] == '.')
                    {
                        // A run of digits and dots is kept as written, e.g. "1.5" stays "1.5".
                        int start = i;
                        while (i < str.Length)
                        {
                            if (Char.IsDigit(str[i]) || str[i] == '.')
                                i++;
                            else
                                break;
                        }

                        list.Add(new string(str, start, i - start));
                    }
                    else //keyword parse
                    {
                        int start = i;
                        while (i < str.Length)
                        {
                            // IsValidCText receives each character's offset within the current
                            // token.
                            if (FixedStrings.IsValidCText(str[i], i - start))
                                i++;
                            else
                                break;
                        }

                        // A character that no rule accepts becomes a one-character token, so the
                        // loop always advances.
                        if (i == start)
                            i++;

                        list.Add(new string(str, start, i - start));
                    }
                }

                // A lone number such as "16" becomes value with a null list, which marks the
                // symbol as resolved; "(16)" stays a three-token equation.
                if(list.Count == 1 && FixedStrings.IsNumber(list[0]))
                {
                    value = list[0];
                    list = null;
                }

                return list;
            }
            else
                return null;
        }
    }
}
