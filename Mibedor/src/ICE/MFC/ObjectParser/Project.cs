/*
 * Holds a parsed project: its directories, revision string and version numbers, application GUID,
 * option slots, symbol headers and memory sections. A project is built either from source files,
 * where parseMainFile reads the GUID and revision from the main file, or from a binary stream
 * through Read. In both cases getVersionCodes then splits the revision, so the revision must be
 * set first. Register installs the headers and runs findStructs, which reads section names from a
 * DCD table in files matching *.s* and resolves each section's type from C files. Read and Write
 * share one field order, and symbol searches check the default symbols before the headers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Mibedor.ICE.MFC.ObjectParser
{
    public class Project
    {
        private String prjDirectory;
        private String mainDirectory;
        private String revsion;
        private Guid guid;
        private Header defaultSymbols;
        private Header[] headers;

        private Int32 major, minor, debug;

             /// <summary>
             /// The option slots have fixed sizes because Read and Write always transfer all 32
             /// booleans and all 64 strings, so the sizes are part of the stored format. Only
             /// bOptions[0], sOptions[0] and sOptions[1] have named properties.
             /// </summary>
             private Boolean[] bOptions = new Boolean[32];
            private String[] sOptions = new String[64];

        private List<SectionInfo> apiStructures = new List<SectionInfo>();

        private const String lineID = "ApplicationID";
        private const String regFirstLine = "PC,#0";
        /// <summary>
        /// The two characters dot and backslash; findStructs strips each occurrence from a listed
        /// file path and uses it to walk up from the project directory.
        /// </summary>
        private const String goBack1DirLevel = ".\\";
        private const String escapeSeqParenthesis = "\"";

        private static char[] linesplit = new char[] { ' ', ',', '\t' };

        /// <summary>
        /// Creates a new project
        /// </summary>
        /// <param name="pPrjPath">The main project directory</param>
        /// <param name="pMFilePath">The main (startup) file</param>
        public Project(String pPrjPath, String pMFilePath)
        {
            // parseMainFile must run before getVersionCodes because it supplies the revision
            // string; headers stays null until Register is called.
            prjDirectory = pPrjPath;
            mainDirectory = pMFilePath;
            parseMainFile(mainDirectory);
            getVersionCodes();
            defaultSymbols = new Header(this);
        }
        /// <summary>
        /// Create a project from a existing file
        /// </summary>
        /// <param name="stream">The Project File (.prj)</param>
        public Project(BinaryReader stream)
        {
            // Read fills the headers and sections from the stream before the default symbol header
            // is created.
            Read(stream);
            getVersionCodes();
            defaultSymbols = new Header(this);
        }

        public String ProjectDirectory { get { return prjDirectory; } }

        public String Main { get { return mainDirectory; } }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Header[] Headers { get { return headers; } }

        public Guid UID { get { return guid; } }

        public String Version { get { return revsion; } }

        [DisplayName("Version ID 1 - Major")]
        public Int32 VersionMajor { get { return major; } }

        [DisplayName("Version ID 2 - Minor")]
        public Int32 VersionMinor { get { return minor; } }

        [DisplayName("Version ID 3 - Debug")]
        public Int32 VersionDebug { get { return debug; } }


        public Boolean InhibitLoad
        {
            get { return bOptions[0]; }
            set { bOptions[0] = value; }
        }

        /// <summary>
        /// Gets the known / discovered complex types
        /// </summary>
        public CSymbol[] DataTypes
        {
            get
            {
                // Collects every symbol whose ObjectType contains struct across all headers; the
                // result is empty while no headers are registered.
                List<CSymbol> list = new List<CSymbol>();
                if (headers != null)
                {
                    foreach (Header h in headers)
                    {
                        foreach (CSymbol s in h.Symbols)
                            if(s.ObjectType.Contains("struct"))
                                list.Add(s);
                    }
                }
                return list.ToArray();
            }
        }

        public List<SectionInfo> Structures { get { return apiStructures; } }

        [TypeConverter(typeof(Utilities.StringClassDefinitions))]
        public String DeviceClassification
        {
            get { return sOptions[0]; }
            set { sOptions[0] = value; }
        }

        public String ApplicationTitle
        {
            get { return sOptions[1]; }
            set { sOptions[1] = value; }
        }


        public CSymbol SearchVariableName(String vName)
        {
            // The default symbols are searched first, then each header in order; the first hit
            // wins and null means no match. headers must already be set because its Length is read
            // directly.
            CSymbol symbol = defaultSymbols.SearchVariableName(vName);
            for(int i = 0; symbol == null && i < headers.Length; i++)
                symbol = headers[i].SearchVariableName(vName);                
            return symbol;
        }

        public CSymbol SearchObjectType(String tName)
        {
            // Uses the same lookup order as SearchVariableName, keyed on ObjectType.
            CSymbol symbol = defaultSymbols.SearchObjectType(tName);
            for (int i = 0; symbol == null && i < headers.Length; i++)
                symbol = headers[i].SearchObjectType(tName);
            return symbol;
        }

        public SectionInfo GetSection(String typeName)
        {
            // Linear search by TypeName that returns the first match or null; ObjectToClass passes
            // a symbol's VariableName here to decide whether it becomes a section class.
            for (int x = 0; x < apiStructures.Count; x++)
                if (apiStructures[x].TypeName == typeName)
                    return apiStructures[x];
            return null;
        }

        public void Register(List<Header> pHeaders)
        {
            // Headers are installed before findStructs runs because its type-name resolution
            // searches them.
            headers = pHeaders.ToArray();
            findStructs();
        }

        /// <summary>
        /// Reads the project file from the passed stream
        /// </summary>
        /// <param name="stream">The input stream to read</param>
        public void Read(BinaryReader stream)
        {
            // Stored layout: three strings, 16 GUID bytes, 32 booleans, 64 strings, an Int32
            // header count with the headers, then an Int32 section count with the sections. Write
            // emits the same order, so any change must be made in both methods.
            prjDirectory = FixedStrings.DoStringRead(stream);
            mainDirectory = FixedStrings.DoStringRead(stream);
            revsion = FixedStrings.DoStringRead(stream);
            guid = new Guid(stream.ReadBytes(16));

            for (int b = 0; b < bOptions.Length; b++ )
                bOptions[b] = stream.ReadBoolean();
            for (int s = 0; s < sOptions.Length; s++)
                sOptions[s] = FixedStrings.DoStringRead(stream);

            Int32 count = stream.ReadInt32();
            headers = new Header[count];
            for (int i = 0; i < headers.Length; i++)
                headers[i] = new Header(this, stream);

            // Clearing first keeps a repeated Read from appending to the sections of an earlier
            // load.
            apiStructures.Clear();
            count = stream.ReadInt32();
            for (int s = 0; s < count; s++)
                apiStructures.Add(new SectionInfo(this, stream));
        }
        /// <summary>
        /// Write the current project to the passed output stream
        /// </summary>
        /// <param name="stream"> The output stream to write to</param>
        public void Write(BinaryWriter stream)
        {
            FixedStrings.DoStringWrite(stream, prjDirectory);
            FixedStrings.DoStringWrite(stream, mainDirectory);
            FixedStrings.DoStringWrite(stream, revsion);
            stream.Write(guid.ToByteArray());

            for (int b = 0; b < bOptions.Length; b++)
                stream.Write(bOptions[b]);
            for (int s = 0; s < sOptions.Length; s++)
                FixedStrings.DoStringWrite(stream, sOptions[s]);

            stream.Write(headers.Length);
            for (int i = 0; i < headers.Length; i++)
                headers[i].Write(stream);

            stream.Write(apiStructures.Count);
            for (int s = 0; s < apiStructures.Count; s++ )
                apiStructures[s].Write(stream);
        }

        public override string ToString()
        {
            // Shows the last four components of the project directory: a\b\c\d\e\f becomes
            // c\d\e\f, and shorter paths are shown from their start. At least two components are
            // needed because parts[x + 1] is always read.
            String[] parts = prjDirectory.Split(new char[] { Path.DirectorySeparatorChar });

            Int32 x = parts.Length >= 4 ? parts.Length - 4 : 0;
            String ans = Path.Combine(parts[x], parts[x + 1]);
            x += 2;
            while (x < parts.Length)
                ans = Path.Combine(ans, parts[x++]);
            return ans;
        }

        private void parseMainFile(String mainFilePath)
        {
            // Finds the first line containing ApplicationID, then processes that line and the
            // following ones until one containing Rev. Each line holding 0x is taken as the GUID:
            // it is split on spaces, commas and tabs, and each part is parsed as a hex byte into a
            // 16-byte array in the listed order. Only the first ApplicationID block is read.
            StreamReader reader = new StreamReader(mainFilePath);

            while (!reader.EndOfStream)
            {
                String line = reader.ReadLine().Trim();
                if (line.Contains(lineID))
                {
                    Boolean rDone = false;
                    while ((!rDone) && (!reader.EndOfStream))
                    {
                        if (line.IndexOf("0x") >= 0)
                        {
                            String[] parts = line.Split(linesplit, StringSplitOptions.RemoveEmptyEntries);

                            Byte[] bytes = new Byte[16];
                            for(int i = 0; i < parts.Length; i++)
                                bytes[i] = Byte.Parse(parts[i].Replace("0x", String.Empty), NumberStyles.AllowHexSpecifier);
                            guid = new Guid(bytes);
                        }
                        else if (line.Contains("Rev"))
                        {
                            // The revision starts at the first digit after Rev and runs while
                            // digits or dots continue; i - 1 and j bound it for
                            // GetTextBetweenIndexes. For a line ending in Rev 1.2.3" the digit
                            // scan puts i on the 1 and j on the quote.
                            Int32 i = line.IndexOf("Rev") + 3;
                            for (; i < line.Length; i++)
                                if (Char.IsDigit(line[i]))
                                    break;
                            Int32 j = i + 1;
                            for (; j < line.Length; j++)
                                if(!Char.IsDigit(line[j]) && (line[j] != '.'))
                                    break;
                            revsion = FixedStrings.GetTextBetweenIndexes(line, i - 1, j);
                            rDone = true;
                        }
                        line = reader.ReadLine().Trim();
                    }
                    break;
                }
            }
            reader.Close();
        }
        private void getVersionCodes()
        {
            // Splits the revision at its dots into major, minor and debug, so it must hold at
            // least three integer parts; 1.4.2 gives 1, 4 and 2.
            String [] sp = revsion.Split(new char[] { '.' });
            major = Int32.Parse(sp[0]);
            minor = Int32.Parse(sp[1]);
            debug = Int32.Parse(sp[2]);
        }
        private void findStructs()
        {
            StreamReader reader;
            Int32 i;

            // In each file matching *.s* beside the main file, the first line that starts with MOV
            // and contains PC,#0 marks a table. Seven lines are then skipped, and every later DCD
            // operand, with any ; comment removed and its original case kept, is a table entry. A
            // non-numeric operand becomes a section whose NativeCode is the entry's position
            // counted from 6, and a numeric one still advances the position. Example: DCD 0 then
            // DCD sectA after the skip gives sectA code 7.
            String directory = Path.GetDirectoryName(mainDirectory);
            String[] files = Directory.GetFiles(directory,"*.s*");
            apiStructures.Clear();
            foreach(String file in files)
            {
                reader = new StreamReader(file);
                while (!reader.EndOfStream)
                {
                    String line = reader.ReadLine().Trim().ToUpper();
                    if (line.StartsWith("MOV") && (line.Contains(regFirstLine)))
                    {
                        reader.ReadLine();
                        reader.ReadLine();
                        reader.ReadLine();
                        reader.ReadLine();
                        reader.ReadLine();
                        reader.ReadLine();
                        reader.ReadLine();
                        Int32 idx = 6;
                        while (!reader.EndOfStream)
                        {
                            line = reader.ReadLine().Trim();
                            String nline = line.ToUpper();
                            if ((i = nline.IndexOf("DCD")) >= 0)
                            {
                                line = line.Substring(i + 3).Trim();
                                if((i = line.IndexOf(';')) > 0)
                                    line = line.Substring(0, i).Trim();

                                if(!FixedStrings.IsNumber(line))
                                    apiStructures.Add(new SectionInfo(this, line, idx));
                                idx++;
                            }
                        }
                        break;
                    }
                }
                reader.Close();
            }
            if (apiStructures.Count > 0)
            {
                // Type names are resolved from the C files listed in the first .uv2 file of the
                // project directory, which must exist; each File line ending in .c> yields one
                // path.
                String[] files2 = Directory.GetFiles(prjDirectory, "*.uv2");
                reader = new StreamReader(files2[0]);
                List<String> allFiles = new List<string>();
                while (!reader.EndOfStream)
                {
                    String temp = prjDirectory;
                    String line = reader.ReadLine().Trim();
                    if (line.StartsWith("File") && (line.EndsWith(".c>")))
                    {
                        line = FixedStrings.GetTextBetweenMarkers(line, '<', '>');
                        // Each dot-backslash is stripped, and when it does not start the path, as
                        // in ..\, the base directory moves up one level. Example: ..\src\a.c
                        // becomes src\a.c under the parent of the project directory, while .\a.c
                        // stays under the project directory.
                        while ((i = line.IndexOf(goBack1DirLevel)) >= 0)
                        {
                            line = line.Substring(i + 2);
                            if (i > 0)
                                temp = _shortenDirectoryBy1Level(temp);
                        }
                        allFiles.Add(Path.Combine(temp, line));
                    }
                }
                reader.Close();

                Boolean notDone = false;
                foreach (String file in allFiles)
                {
                    reader = new StreamReader(file);
                    while (!reader.EndOfStream)
                    {
                        String line = reader.ReadLine().Trim();
                        // Each line is tested against every section still lacking a TypeName whose
                        // ProgramName appears after position 0. A const unsigned long line with
                        // sizeof takes the type inside the parentheses; otherwise the non-keyword
                        // words before the name are looked up as header variable names and the
                        // first hit becomes the TypeName.
                        foreach (SectionInfo section in apiStructures)
                        {
                            if (String.IsNullOrEmpty(section.TypeName))
                            {
                                if ((i = line.IndexOf(section.ProgramName)) > 0)
                                {
                                    if (line.StartsWith("const unsigned long") && line.Contains("sizeof"))
                                    {
                                        Int32 idx = line.IndexOf("sizeof");
                                        section.TypeName = FixedStrings.GetTextBetweenMarkers(line.Substring(idx), '(', ')');
                                    }

                                    if (String.IsNullOrEmpty(section.TypeName))
                                    {
                                        String parseString = line.Substring(0, i); // section types will be before the defined name

                                        String[] sp = parseString.Split(FixedStrings.WhiteSpace, StringSplitOptions.RemoveEmptyEntries);
                                        Boolean found = false;
                                        for (int z = 0; z < sp.Length; z++)
                                        {
                                            if (!FixedStrings.IsDefKeyword(sp[z]))
                                            {
                                                foreach (Header h in headers)
                                                {
                                                    CSymbol symbol = h.SearchVariableName(sp[z]);
                                                    if (symbol != null)
                                                    {
                                                        section.TypeName = symbol.VariableName;
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (found)
                                                break;
                                        }
                                    }
                                }
                                // notDone is never cleared, so once any line leaves a section
                                // unresolved every remaining file is read; the scan stops after
                                // the first file only if that never happened.
                                if (String.IsNullOrEmpty(section.TypeName))
                                    notDone = true;
                            }
                        }
                    }
                    reader.Close();
                    if (!notDone)
                        break;
                }
            }
        }
        private static String _shortenDirectoryBy1Level(String directory)
        {
            // Cuts the path at its last separator, so C:\a\b becomes C:\a; a path with no
            // separator after index 0 comes back unchanged.
            for (int i = directory.Length - 1; i > 0; i--)
            {
                if (directory[i] == Path.DirectorySeparatorChar)
                {
                    directory = directory.Substring(0, i);
                    break;
                }
            }
            return directory;
        }

        /// <summary>
        /// Object type
        /// </summary>
        public class SectionInfo
        {
            /// <summary>
            /// The owner is used only to expose the project directory through Project.
            /// </summary>
            private Project owner;
            private String programName;
            /// <summary>
            /// Stays empty until findStructs resolves it or Read loads it; Project.GetSection
            /// matches it against symbol names.
            /// </summary>
            private String definedTypeName;
            /// <summary>
            /// Position of the section's entry in the DCD table, counted as in findStructs.
            /// </summary>
            private Int32 nativeCode;

            public String Project { get { return owner.prjDirectory; } }

            public String ProgramName
            {
                get { return programName; }
                set { programName = value; }
            }

            public String TypeName
            {
                get { return definedTypeName; }
                set { definedTypeName = value; }
            }

            public Int32 NativeCode { get { return nativeCode; } }

            /// <summary>
            /// Initialize a memory region
            /// </summary>
            /// <param name="prj">The owning project</param>
            /// <param name="pName">The program name of this region</param>
            /// <param name="code">The type or code for this region</param>
            public SectionInfo(Project prj, String pName, Int32 code)
            {
                owner = prj;
                programName = pName;
                nativeCode = code;
            }
            public SectionInfo(Project prj, BinaryReader stream)
            {
                owner = prj;
                Read(stream);
            }

            public void Read(BinaryReader stream)
            {
                // The order must match Write: program name, type name, then an Int32 code.
                programName = FixedStrings.DoStringRead(stream);
                definedTypeName = FixedStrings.DoStringRead(stream);
                nativeCode = stream.ReadInt32();
            }
            public void Write(BinaryWriter stream)
            {
                FixedStrings.DoStringWrite(stream, programName);
                FixedStrings.DoStringWrite(stream, definedTypeName);
                stream.Write(nativeCode);
            }

            public override string ToString()
            {
                // For example, sectA with code 7 and type MyType shows as sectA #7 [MyType].
                return String.Format("{0} #{1} [{2}]", programName, nativeCode, definedTypeName);
            }
        }
    }
}
