/*
 * Parses a C header file into a list of symbols (defines, enums and their members, and structs
 * with their fields), and saves or loads those symbols and a fixed set of option slots through
 * binary streams. The path constructor gets comment-free lines from _getPureLines and dispatches
 * on the keyword that starts the first remaining line. Each symbol constructor removes the lines
 * it uses from the shared list, so the parse loop moves forward only by removing lines. Struct
 * sizes start at -1 and are summed later by Resolve, once every header is loaded. Read and Write
 * use the same field order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mibedor.ICE.MFC.ObjectParser
{
	public class Header
	{
		// Options
		bool[] bOptions = new bool[32];
		/// <summary>
		/// Both option arrays are written and read element by element, so their lengths (32 and 64)
		/// fix the binary layout, and changing either makes existing streams unreadable.
		/// </summary>
		string[] sOptions = new string[64];

		string directory;
		string fileName;
		/// <summary>
		/// Top-level symbols of this header, sorted by VariableName after a file parse; set by
		/// every constructor.
		/// </summary>
		CSymbol[] symbols;
		Project owner;

		#region Admin

		/// <summary>
		/// The constructor and nested classes refer to entries by position (0 #include, 1 #define,
		/// 2 typedef, 3 struct, 4 enum), so the order must stay as it is.
		/// </summary>
		static string[] definitions = new string[] { "#include", "#define", "typedef", "struct", "enum", "extern" };

		public string Directory { get { return directory; } }
		public string FileName { get { return fileName; } }
		[Browsable(false)]
		public string FilePath { get { return Path.Combine(directory, fileName); } }
		[Browsable(false)]
		public string Name { get { return fileName.Substring(0, fileName.Length - 2); } }
		[Browsable(false)]
		public bool IsResolved
		{
			get
			{
				// True only when every symbol is resolved; an empty array counts as resolved.
				for (int i = 0; i < symbols.Length; i++)
					if (!symbols[i].IsResolved) return false;
				return true;
			}
		}

		[Browsable(false)]
		public CSymbol[] Symbols { get { return symbols; } }

		public string ProjectName { get { return owner.ToString(); } }
		public Project Project { get { return owner; } }

		#endregion

		#region Constructors

		public Header(Project pPrj, string filePath)
		{
			owner = pPrj;
			directory = Path.GetDirectoryName(filePath);
			fileName = Path.GetFileName(filePath);

			List<string> lines = _getPureLines(filePath);
			List<CSymbol> syms = new List<CSymbol>();
			// Each branch either removes the head line or hands the list to a constructor that
			// removes lines, which is what lets the loop end.
			while (lines.Count > 0)
			{
				string head = lines[0];
				try
				{
					// Enum is tested before typedef, so a bare "enum X {" is flattened into its
					// member symbols, while "typedef enum" is kept as a single Enumeration symbol.
					if (head.StartsWith(definitions[0])) // #include
						lines.RemoveAt(0);
					else if (head.StartsWith(definitions[1])) // #define
						syms.Add(new Define(this, lines));
					else if (head.StartsWith(definitions[4])) // enum
					{
						Enumeration en = new Enumeration(this, lines);
						syms.AddRange(en.ToArray());
					}
					else if (head.StartsWith(definitions[2])) // typedef
					{
						// A typedef struct line with ';' and no '{', such as "typedef struct foo
						// foo_t;", is a forward declaration and is skipped.
						if (head.Contains(definitions[3]) && head.IndexOf(';') >= 0 && head.IndexOf('{') < 0) // struct forward declaration
							lines.RemoveAt(0);
						else if (head.Contains(definitions[3])) // struct
							syms.Add(new Structure(this, lines));
						else if (head.Contains(definitions[4])) // enum
							syms.Add(new Enumeration(this, lines));
						else
							lines.RemoveAt(0);
					}
					else
						lines.RemoveAt(0);
				}
				catch (Exception e)
				{
					// The exception is posted and parsing goes on with whatever lines remain.
					Program.PostException(e, true);
				}
			}
			// Orders symbols by VariableName using string.Compare's culture-sensitive comparison.
			syms.Sort(new sorter());

			// copy symbols for later resolution
			symbols = syms.ToArray();
		}

		public Header(Project pPrj, BinaryReader stream)
		{
			owner = pPrj;
			Read(stream);
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public Header(Project pPrj)
		{
			owner = pPrj;
			directory = string.Empty;
			fileName = string.Empty;
			symbols = Utilities.GetDefaultSymbols(this);
		}

		#endregion

		#region ParseForm_TypedefEntity

		/// <summary>
		/// Reads the entity name from the text after the keyword, then drops lines up to the
		/// opening brace. For "struct point {" the text is "point {", '{' is at 6, and nameLen 5
		/// gives "point". Without a brace the whole text becomes the name. Names of one character
		/// or less leave name null.
		/// </summary>
		private static void _beginBraceEntity(string keyword, List<string> lines, out string name, out string comment)
		{
			name = null;

			// Parse name line
			int t = lines[0].IndexOf(keyword) + keyword.Length;
			string dataIn = _parseCommentFromString(lines[0].Substring(t, lines[0].Length - t), out comment);
			t = dataIn.IndexOf('{');
			// The minus one drops the space expected before the brace.
			int nameLen = t >= 0 ? t - 1 : dataIn.Length;
			if (nameLen > 1) name = dataIn.Substring(0, nameLen);

			// Remove lines until we reach bracket
			while (lines.Count > 0 && lines[0].IndexOf('{') < 0)
				lines.RemoveAt(0);
			// Whatever follows '{' on the brace line is put back as the new first line, so a
			// member written on the same line as the brace is still parsed.
			if (lines.Count > 0)
			{
				t = lines[0].IndexOf('{');
				dataIn = lines[0].Substring(t + 1);
				lines.RemoveAt(0);
				if (!string.IsNullOrEmpty(dataIn))
					lines.Insert(0, dataIn);
			}
		}

		// Splits a trailing line comment off the input
		private static string _parseCommentFromString(string input, out string comment)
		{
			comment = null;
			// The comment is the text after the first "//", without the slashes. It stays null
			// when there is none, and the code part is returned trimmed.
			int pos = input.IndexOf("//");
			if (pos >= 0)
			{
				comment = input.Substring(pos + 2);
				input = input.Substring(0, pos);
			}
			return input.Trim();
		}

		#endregion

		/// <summary>
		/// The full header list is passed so that symbols can find types declared in other headers;
		/// resolved symbols are skipped, so repeated passes only retry the rest.
		/// </summary>
		public void Resolve(List<Header> list)
		{
			for (int i = 0; i < symbols.Length; i++)
				if (!symbols[i].IsResolved)
					symbols[i].Resolve(list);
		}

		public CSymbol[] GetUnresolved()
		{
			List<CSymbol> list = new List<CSymbol>();
			for (int i = 0; i < symbols.Length; i++)
				if (!symbols[i].IsResolved)
					list.Add(symbols[i]);
			return list.ToArray();
		}

		public CSymbol SearchVariableName(string vName)
		{
			return CSymbol.SearchByVariableName(vName, symbols);
		}

		public CSymbol SearchObjectType(string tName)
		{
			return CSymbol.SearchByObjectType(tName, symbols);
		}

		public void Read(BinaryReader stream)
		{
			// Field order here must match Write exactly.
			directory = FixedStrings.DoStringRead(stream);
			fileName = FixedStrings.DoStringRead(stream);
			for (int i = 0; i < bOptions.Length; i++)
				bOptions[i] = stream.ReadBoolean();
			for (int i = 0; i < sOptions.Length; i++)
				sOptions[i] = FixedStrings.DoStringRead(stream);

			int count = stream.ReadInt32();
			// A zero or negative count gives an empty array rather than null.
			if (count > 0)
			{
				symbols = new CSymbol[count];
				for (int i = 0; i < count; i++)
					symbols[i] = new CSymbol(this, stream);
			}
			else
				symbols = new CSymbol[0];
		}

		public void Write(BinaryWriter stream)
		{
			FixedStrings.DoStringWrite(stream, directory);
			FixedStrings.DoStringWrite(stream, fileName);
			for (int i = 0; i < bOptions.Length; i++)
				stream.Write(bOptions[i]);
			for (int i = 0; i < sOptions.Length; i++)
				FixedStrings.DoStringWrite(stream, sOptions[i]);

			// Null symbols are written as a count of 0, which Read turns back into an empty array.
			stream.Write(symbols != null ? symbols.Length : 0);
			if (symbols != null)
			{
				for (int i = 0; i < symbols.Length; i++)
					symbols[i].Write(stream);
			}
		}

		public override string ToString()
		{
			return fileName.Substring(0, fileName.Length - 2);
		}

		// Reads the file and returns its lines without comments
		private static List<string> _getPureLines(string filePath)
		{
			// Returns null when the file does not exist.
			if (!File.Exists(filePath))
				return null;

			using (StreamReader reader = new StreamReader(filePath))
			{
				List<string> lines = new List<string>();
				int commentDepth = 0;
				while (!reader.EndOfStream)
				{
					int pos;
					string lineComment;
					// Line comments are removed before block markers are looked at.
					string line = _parseCommentFromString(reader.ReadLine().Trim(), out lineComment);
					if (string.IsNullOrEmpty(line))
						continue;

					if ((pos = line.IndexOf("/*")) >= 0)
					{
						commentDepth++;
						int endPos = line.IndexOf("*/");
						string tail = endPos > pos ? line.Substring(endPos + 2) : null;
						line = line.Substring(0, pos);
						if (tail != null)
						{
							line += tail;
							commentDepth--;
						}
						else if (endPos < 0)
						{
							if (!string.IsNullOrEmpty(line) && commentDepth == 1)
								lines.Add(line);
							continue;
						}
					}
					if (string.IsNullOrEmpty(line))
						continue;

					// Closes a block comment opened on an earlier line, keeping only the text
					// after the marker.
					if ((pos = line.IndexOf("*/")) >= 0)
					{
						commentDepth--;
						line = line.Substring(pos + 2);
					}
					if (!string.IsNullOrEmpty(line) && commentDepth == 0)
						lines.Add(line);
				}
				return lines;
			}
		}


		private class Define : CSymbol
		{
			/// <summary>
			/// "#define MAX 10 // limit" gives name "MAX" and passes "10" to CreateEquation, which
			/// sets value. A bare "#define FOO" uses "FOO" as both name and value.
			/// </summary>
			public Define(Header pHdr, List<string> lines)
				: base(pHdr)
			{
				// Clipping the keyword from the input line
				string contents = lines[0].Replace(definitions[1], string.Empty);

				contents = _parseCommentFromString(contents, out comment);
				lines.RemoveAt(0);

				typName = Header.definitions[1];
				objectSize = 0;
				int pos = contents.IndexOfAny(FixedStrings.WhiteSpace);
				if (pos < 0)
				{
					variableName = contents;
					value = contents;
				}
				else
				{
					variableName = contents.Substring(0, pos);
					contents = contents.Substring(pos + 1);
					equation = CSymbol.CreateEquation(contents, out value);
				}
			}
		}

		private class Structure : CSymbol
		{
			public Structure(Header pHdr, List<string> lines)
				: base(pHdr)
			{
				_parseStruct(this, lines);
			}

			/// <summary>
			/// objectSize -1 marks an unsized struct. Each pass resolves members with the full
			/// header list and sums their Size only once all members are resolved; otherwise the
			/// size stays -1 and the next call tries again. Members of size 4 and 4 give 8.
			/// </summary>
			public override void Resolve(List<Header> list)
			{
				if (this.objectSize < 0)
				{
					int numResolved = 0;
					for (int i = 0; i < symbols.Length; i++)
					{
						if (!symbols[i].IsResolved)
							symbols[i].Resolve(list);
						if (symbols[i].IsResolved) numResolved++;
					}
					if (numResolved == symbols.Length)
					{
						objectSize = 0;
						for (int i = 0; i < symbols.Length; i++)
							objectSize += symbols[i].Size;
					}
				}
			}

			// Parses out a trailing typedef struct ending with the
			// contents between braces.
			private static void _parseStruct(Header.Structure parent, List<string> lines)
			{
				List<CSymbol> symsRx = new List<CSymbol>();

				// First entity in a struct is the type name
				parent.typName = Header.definitions[3]; // struct
				// The -1 size marks the struct as unresolved until Resolve sums its members.
				parent.objectSize = -1; // Loading file, resolve after all headers are loaded

				// First user line should be the object type name
				string dataNow;
				string dataNext;
				_beginBraceEntity("struct", lines, out parent.variableName, out dataNext);
				int slashPos;
				string[] lineEntries;
				bool done = false;
				while (!done && lines.Count > 0)
				{
					dataNow = _parseCommentFromString(lines[0], out dataNext);

					// A nested brace starts a sub-struct; the line is not removed here because the
					// nested constructor must read it and consumes lines through its own closing
					// brace.
					if (dataNow.IndexOf('{') >= 0)
					{
						Header.Structure substructure = new Header.Structure(parent.Owner, lines);
						symsRx.Add(substructure);
					}
					else
					{
						lines.RemoveAt(0);
						if ((slashPos = dataNow.IndexOf('}')) >= 0)
						{
							done = true;
							// For "} point_t;" the ';' at 9 lies more than two characters past '}'
							// at 0, so the text between the markers becomes the struct's name.
							if (dataNow.IndexOf(';') > slashPos + 2) // has an instance name
								parent.variableName = FixedStrings.GetTextBetweenMarkers(dataNow, '}', ';');
							dataNow = dataNow.Substring(0, slashPos);
						}
						if (!string.IsNullOrEmpty(dataNow))
						{
							// Preprocessor conditionals inside a struct are kept as their own
							// symbols.
							if (dataNow.StartsWith("#if") || dataNow.StartsWith("#endif"))
								symsRx.Add(new CSymbol(parent.owner, dataNow, dataNow, dataNext, 0, 0));
							else
							{
								string type;
								lineEntries = _parseVariableLineEntry(dataNow, out type);
								foreach (string entry in lineEntries)
								{
									dataNow = entry.TrimEnd(new char[] { ';' });

									if (type.Contains("(*"))
										symsRx.Add(new CSymbol(parent.owner, type, dataNow.Trim(), dataNext, 0, 4));
									else if (dataNow.StartsWith("*"))
										symsRx.Add(new CSymbol(parent.owner, type, dataNow.TrimStart(new char[] { '*' }).Trim(), dataNext, 0, 4));
									else if ((slashPos = dataNow.IndexOf('[')) >= 0)
									{
										string amt = FixedStrings.GetTextBetweenMarkers(dataNow, '[', ']');
										// Members with empty brackets are not added.
										if (!string.IsNullOrEmpty(amt))
											symsRx.Add(new CSymbol(parent.owner, type, dataNow.Substring(0, slashPos), dataNext, amt, true));
									}
									else
										symsRx.Add(new CSymbol(parent.owner, type, dataNow, dataNext));

									// A ';' ends the declaration, so any entries after it on the
									// same line are not read.
									if (entry.IndexOf(';') >= 0)
										break;
								}
							}
						}
					}
				}

				parent.symbols = symsRx.ToArray();
			}

			/// <summary>
			/// Splits a member line into its type and one or more name entries.
			/// </summary>
			private static string[] _parseVariableLineEntry(string str, out string dataTypeName)
			{
				dataTypeName = null;

				// (*handlerFunctions[0])(mHeaderType)  // (*handlerFunctions[1])(void) 
				if (str.EndsWith(");"))
				{
					List<string> lineEntries = new List<string>();
					// For "void (*cb)(int);" splitPos is 9, giving type "void (*cb)" and the
					// single entry "(int);".
					int splitPos = str.IndexOf(")(");
					dataTypeName = str.Substring(0, splitPos + 1).Trim();
					lineEntries.Add(str.Substring(splitPos + 1, str.Length - (splitPos + 1)));
					return lineEntries.ToArray();
				}
				else
				{
					// Take quick result for data entities: spaces aren't allowed in variable names
					List<string> lines = new List<string>(str.Split(FixedStrings.LineSplit, StringSplitOptions.RemoveEmptyEntries));
					char[] label = lines[0].ToCharArray();
					// Scans back from the end to the last whitespace, then past any whitespace and
					// '*' before it, so pointer stars stay with the name. For "unsigned int *ptr;"
					// the name part is "*ptr;" and the type is "unsigned int".
					int nameLen = label.Length - 1;
					for (; nameLen > 0; nameLen--)
						if (FixedStrings.IsWhiteSpace(label[nameLen]))
							break;
					int nameStart = nameLen + 1;
					for (; nameLen > 0; nameLen--)
					{
						if (label[nameLen] == '*')
							nameStart = nameLen;
						else if (!FixedStrings.IsWhiteSpace(label[nameLen]))
							break;
					}
					string typ = new string(label, nameStart, label.Length - nameStart);
					dataTypeName = new string(label, 0, nameLen + 1);
					if (dataTypeName.StartsWith("const "))
						dataTypeName = dataTypeName.Replace("const ", string.Empty);
					lines.RemoveAt(0);
					// Only the first piece carries the type; the other pieces after the split keep
					// their own text as names.
					lines.Insert(0, typ);
					return lines.ToArray();
				}
			}
		}

		// e.g. enum MMOBJ_type_list { TYP_ANALOG = 0, };
        private class Enumeration : CSymbol
        {
            public Enumeration(Header pHdr, List<string> lines) : base(pHdr)
            {
                parseLines(this, lines);
            }

            /// <summary>
            /// Returns the member symbols; the header constructor uses this to flatten a plain enum
            /// into its own list.
            /// </summary>
            public CSymbol[] ToArray() { return symbols; }

            public CSymbol Find(string name)
            {
                for (int i = 0; i < symbols.Length; i++)
                    if (symbols[i].VariableName == name)
                        return symbols[i];
                return null;
            }

            private static void parseLines(Enumeration parent, List<string> lines)
            {
                List<CSymbol> syms = new List<CSymbol>();
                parent.typName = Header.definitions[4]; // is an enum
                // The enum itself gets size 1.
                parent.objectSize = 1;

                // First user line should be the enum name
                string dataNow, dataNext;
                _beginBraceEntity("enum", lines, out parent.variableName, out dataNext);

                // Analyze remaining lines
                int slashPos;
                // The counter starts at 0, is reset by an explicit value and goes up by one after
                // each member: "A, B = 0x10, C" gives 0, 16 and 17.
                int currenVal = 0;
                List<string> dataEntries = new List<string>();
                bool done = false;
                while (!done && lines.Count > 0)
                {
                    dataNow = _parseCommentFromString(lines[0], out dataNext);
                    lines.RemoveAt(0);
                    if ((slashPos = dataNow.IndexOf('}')) >= 0)
                    {
                        done = true;
                        if (dataNow.IndexOf(';') > slashPos + 2) // has an instance name
                            parent.variableName = FixedStrings.GetTextBetweenMarkers(dataNow, '}', ';');
                        dataNow = dataNow.Substring(0, slashPos);
                    }

                    dataEntries.Clear();
                    dataEntries.AddRange(dataNow.Split(','));
                    foreach (string token in dataEntries)
                    {
                        // The line's trailing comment goes to its first member, and dataNext is
                        // cleared after each token, so later members on that line get no comment.
                        if (dataNext == null)
                            dataNow = _parseCommentFromString(token, out dataNext);
                        else
                            dataNow = token;

                        if ((slashPos = dataNow.IndexOf('{')) >= 0)
                            dataNow = dataNow.Substring(slashPos + 1);
                        string[] lineEntries = dataNow.Trim().TrimEnd(new char[] { ',', '}', ';' }).Split(FixedStrings.WhiteSpace, StringSplitOptions.RemoveEmptyEntries);
                        if (lineEntries.Length > 0 && lineEntries[0].Length > 0)
                        {
                            string name = lineEntries[0];
                            // Tokens are split on whitespace, so an assignment is recognized only
                            // when "=" stands as its own token.
                            if (lineEntries.Length > 1 && lineEntries[1] == "=")
                            {
                                if (lineEntries[2].StartsWith("0x"))
                                    currenVal = int.Parse(lineEntries[2].Substring(2), System.Globalization.NumberStyles.HexNumber);
                                else
                                    currenVal = int.Parse(lineEntries[2]);
                            }

                            CSymbol newsym =
                                    new CSymbol(parent.owner, "enum", name, dataNext, currenVal);
                            syms.Add(newsym);
                            currenVal++;
                        }
                        dataNext = null;
                    }
                }

                // Remember symbol entries
                parent.symbols = syms.ToArray();

                // detect variable name if not one
                if (parent.variableName == null)
                {
                    // With no name, the longest common prefix of the member names is used, with
                    // trailing '_' trimmed, provided it is more than one character. TYP_ANALOG and
                    // TYP_DIGITAL differ at index 4, which gives "TYP_" and then "TYP".
                    char[] arr0 = parent.symbols[0].VariableName.ToCharArray();
                    int n = arr0.Length - 1;
                    foreach (CSymbol s in parent.symbols)
                    {
                        n = System.Math.Min(n, s.VariableName.Length);
                        for (int i = 0; i < n; i++)
                            if (s.VariableName[i] != arr0[i])
                            {
                                n = i;
                                break;
                            }
                    }
                    if (n > 1)
                        parent.variableName = new string(arr0, 0, n).TrimEnd(new char[] { '_' });

                }
            }
        }

		/// <summary>
		/// Orders symbols by VariableName for the sort at the end of the path constructor.
		/// </summary>
		class sorter : Comparer<CSymbol>
		{
			public override int Compare(CSymbol x, CSymbol y)
			{
				return string.Compare(x.VariableName, y.VariableName);
			}

		}


	}
}
