/*
 * Collects the header files used by firmware projects found under a directory tree, groups them by
 * project folder, and saves or loads those groups in a binary format. ParseDirectory finds every
 * *.uv2 project file and reads its file entries and include paths to get a search list and a
 * main.c path. It then follows the quoted #include lines breadth-first from main.c, resolving each
 * against the search list. Each header found goes into the Record for the project's folder. Read
 * and Write, on both FilePaths and Record, must stay in the same field order, because the stream
 * carries no tags.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.ICE.MFC.ObjectParser
{
    class FilePaths
    {
        #region fields

        /// <summary>
        /// Lowercased text an include line must contain to be kept: a double-quoted name ending in
        /// .h, so angle-bracket includes never match.
        /// </summary>
        const String match = ".h\"";
        /// <summary>
        /// Prefix an include line must start with in its first column; _buildHeaderDirectory also
        /// strips it out of the text.
        /// </summary>
        const String incID = "#include";

        static readonly char[] whiteSpace = new char[] { ' ', '\t' };
        static readonly char[] roundBraces = new char[] { '(', ')' };
        #endregion

        #region properties

        /// <summary>
        /// Returns the same list the parse and Read methods fill, so a caller's changes are what
        /// Write later saves.
        /// </summary>
        public List<Record> Items { get { return items; } }

        #endregion

        #region members

        List<Record> items = new List<Record>();

        #endregion

        #region methods

        public FilePaths()
        { }

        /// <summary>
        /// A missing file is not an error: Items is simply left empty.
        /// </summary>
        public FilePaths(String fileName)
        {
            if (File.Exists(fileName))
            {
                using (BinaryReader stream = new BinaryReader(new FileStream(fileName, FileMode.Open)))
                {
                    Read(stream);
                    stream.Close();
                }
            }
        }

        #region read/write methods

        /// <summary>
        /// Layout is an Int32 record count followed by that many Record blocks. Clearing first
        /// makes a read replace the list rather than append to it.
        /// </summary>
        public void Read(BinaryReader stream)
        {
            items.Clear();

            int sz = stream.ReadInt32();
            for (int i = 0; i < sz; i++)
                items.Add(new Record(stream));
        }

        public void Write(BinaryWriter stream)
        {
            stream.Write(items.Count);
            for (int i = 0; i < items.Count; i++)
                items[i].Write(stream);
        }

        #endregion

        /// <summary>
        /// Clears Items and rebuilds it. Several project files in one folder share a single Record
        /// through _getRecord.
        /// </summary>
        public void ParseDirectory(String headDirectory)
        {
            List<String> cleanItems = new List<String>();
            items.Clear();

            String[] ary = Directory.GetFiles(headDirectory, "*.uv2", SearchOption.AllDirectories);
            foreach (String a in ary)
            {
                String mFilePath;
                // The returned list holds only the existing directories that contain headers, and
                // it grows below as headers are found; mFilePath stays null when no file entry
                // ends in main.c.
                List<String> iDirs = _parseProjectForDirectories(a, out mFilePath);
                if (mFilePath != null)
                {
                    Record record = _getRecord(Path.GetDirectoryName(a), mFilePath);

                    List<String> lines = new List<String>();
                    List<String> visited = new List<String>();
                    // Seeds the work queue with main.c's own include lines.
                    _getIncludeLines(mFilePath, lines);

                    // Queue is consumed from the front, so headers are resolved breadth-first,
                    // level by level from main.c.
                    while (lines.Count > 0)
                    {
                        String l = lines[0];
                        lines.RemoveAt(0);

                        // Directories are tried in list order and the first one holding the file
                        // wins. The bound is re-read on each pass, but the break right after
                        // iDirs.Add stops the loop before a newly added entry is visited.
                        for (int j = 0; j < iDirs.Count; j++)
                        {
                            String d = iDirs[j];
                            String fileName = _buildHeaderDirectory(d, l);

                            if (File.Exists(fileName))
                            {
                                record.Add(fileName);
                                // Record.Add ignores a duplicate path, and a header's include
                                // lines are queued only the first time it is found.
                                if (!visited.Contains(fileName))
                                {
                                    visited.Add(fileName);
                                    _getIncludeLines(fileName, lines);
                                }

                                // Must figure out directory from filename before adding,
                                // pass doesn't shorthen path to avoid ".\" ≫ "..\" 
                                iDirs.Add(Path.GetDirectoryName(fileName));
                                // Without this break the same include could be added again from
                                // later directories, and the newly appended directory would be
                                // searched too.
                                break;
                            }
                        }
                    }

                    // Drop the record if no included file was found
                    if (record.Files.Count < 1)
                    {
                        cleanItems.Add(a);
                        // Only an empty record is dropped. A record shared with an earlier project
                        // in the same folder that already holds files is kept.
                        items.Remove(record);
                    }
                }
                else
                    cleanItems.Add(a);
            }
        }

        #region private helper methods

        // Worker functions
        static List<String> _parseProjectForDirectories(String prjName, out String mainFilePath)
        {
            // Iinitialise
            mainFilePath = null;
            List<String> directories = new List<String>();
            // Entry 0 is the project's own folder and serves as the base for every relative path
            // in the project file. It is read before pruning, so it may be removed later.
            directories.Add(Path.GetDirectoryName(prjName));

            // Read file a line at a time
            StreamReader reader = new StreamReader(prjName);
            while (!reader.EndOfStream)
            {
                String headDir = null, str = reader.ReadLine();
                // A line such as File 1,1,<..\lib\main.c><main.c> keeps the text between the first
                // '<' and the next '>' and resolves it against the project folder.
                if (str.StartsWith("File"))
                {
                    str = str.Substring(str.IndexOf('<') + 1);
                    str = str.Substring(0, str.IndexOf('>'));
                    headDir = _buildHeaderDirectory(directories[0], str);
                    // Case-insensitive suffix test; if several entries match, the last one read
                    // wins.
                    if (headDir.ToLower().EndsWith("main.c"))
                        mainFilePath = headDir;
                    // Strips the file name, so the file's containing folder is what gets added to
                    // the search list.
                    headDir = _shortenDirectoryBy1Level(headDir);
                    _addPathForHeaders(headDir, directories);
                }
                else if (str.StartsWith(" ADSCINCD"))
                {
                    // Example: " ADSCINCD (inc;..\common)" becomes "inc;..\common", which splits
                    // into two paths, each resolved against the project folder.
                    str = str.Replace(" ADSCINCD", "").Trim().TrimStart(roundBraces[0]).TrimEnd(roundBraces[1]);
                    String[] ary = str.Split(';');
                    foreach (String a in ary)
                    {
                        headDir = _buildHeaderDirectory(directories[0], a);
                        _addPathForHeaders(headDir, directories);
                    }
                }
            }
            reader.Close();

            // Prune bad directories
            for (int i = 0; i < directories.Count; i++)
                if (!Directory.Exists(directories[i]) || Directory.GetFiles(directories[i], "*.h").Length < 1)
                {
                    // Keeps only folders that exist and directly hold a *.h file (subfolders are
                    // not searched). The i-- makes sure the element shifted into slot i is still
                    // checked.
                    directories.RemoveAt(i);
                    i--;
                }
            return directories;
        }

        // Unique values only
        static private void _addPathForHeaders(String path, List<String> list)
        {
            // A null path is ignored, and an exact, case-sensitive string match counts as a
            // duplicate.
            if (path != null)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i] == path)
                        return;
                list.Add(path);
            }
        }

        // Save all lines with headders in them
        static private void _getIncludeLines(String fileName, List<String> lines)
        {
            // Only lines starting exactly with "#include" are seen (an indented directive is not).
            // Kept lines are lowercased, so later lookups and stored paths use the lowercased
            // text.
            StreamReader reader = new StreamReader(fileName);
            while (!reader.EndOfStream)
            {
                String a = reader.ReadLine();
                if (a.StartsWith(incID))
                {
                    a = a.ToLower();
                    if (a.Contains(match))
                        lines.Add(a);
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Worked example on Windows with directory C:\w\p and text ..\lib\main.c: ".\" is found at
        /// index 1, the text becomes lib\main.c, and the directory shortens to C:\w, giving
        /// C:\w\lib\main.c.
        /// </summary>
        static private String _buildHeaderDirectory(String directory, String includeString)
        {
            includeString = includeString.Replace(incID, "");
            includeString = includeString.Replace("\"", "");

            int i;
            // Each ".\" drops everything up to and including it. The directory only climbs a level
            // when something came before it (i > 0), as in "..\"; a leading ".\" leaves the
            // directory alone.
            while ((i = includeString.IndexOf(".\\")) >= 0)
            {
                includeString = includeString.Substring(i + 2);
                if (i > 0)
                    directory = _shortenDirectoryBy1Level(directory);
            }
            includeString = includeString.Trim();

            return Path.Combine(directory, includeString);
        }

        /// <summary>
        /// Cuts at the last separator, so C:\w\p\main.c gives C:\w\p. The scan stops before index
        /// 0, so text with no separator after the first character comes back unchanged.
        /// </summary>
        static private String _shortenDirectoryBy1Level(String directory)
        {
            for (int i = directory.Length - 1; i > 0; i--)
                if (directory[i] == Path.DirectorySeparatorChar)
                {
                    directory = directory.Substring(0, i);
                    break;
                }
            return directory;
        }

        /// <summary>
        /// Records are matched by exact directory text. A new Record is appended and returned; an
        /// existing one keeps the main file path it was created with.
        /// </summary>
        private Record _getRecord(String filePath, String mFilePath)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i].Directory == filePath)
                    return items[i];

            items.Add(new Record(filePath, mFilePath));
            return items[items.Count - 1];
        }

        /// <summary>
        /// Extract section code names from the H file
        /// </summary>
        /// <param name="mainFileDirectory">Full location of main.c</param>
        /// <returns></returns>
        public static String[] GetSectionNames(String mainFileDirectory)
        {
            List<String> names = new List<String>();
            return names.ToArray();
        }
        #endregion

        #endregion

        #region classes

        /// <summary>
        /// One project folder with its list of header paths, plus 32 flags and 64 strings of
        /// options.
        /// </summary>
        public class Record
        {
            string dirName, mainFilePath;
            List<String> files = new List<string>();

            #region properties

            public String Directory { get { return dirName; } }
            public String MainFilePath { get { return mainFilePath; } }
            public List<String> Files { get { return files; } }

            /// <summary>
            /// The array sizes fix the binary layout (32 booleans, 64 strings), so changing either
            /// one makes earlier saved data unreadable.
            /// </summary>
            bool[] bOptions = new bool[32];
            String[] sOptions = new String[64];

            /// <summary>
            /// Stored as flag 0, so it is saved and restored with the other flags.
            /// </summary>
            public bool InhibitLoad { get { return bOptions[0]; } set { bOptions[0] = value; } }

            #endregion

            #region methods
            public Record(String pDirName, String pMainFilePath)
            {
                dirName = pDirName;
                mainFilePath = pMainFilePath;
            }

            public Record(System.IO.BinaryReader stream)
            { Read(stream); }

            /// <summary>
            /// Ignores a path already in the list, compared as exact case-sensitive text.
            /// </summary>
            public void Add(String fName)
            {
                for (int i = 0; i < files.Count; i++)
                    if (files[i] == fName)
                        return;
                files.Add(fName);
            }

            #region read/write methods

            /// <summary>
            /// Field order must mirror Write exactly: directory, file count, files, flags, then
            /// option strings.
            /// </summary>
            public void Read(BinaryReader stream)
            {
                files.Clear();
                dirName = stream.ReadString();
                int sz = stream.ReadInt32();
                for (int i = 0; i < sz; i++)
                    files.Add(stream.ReadString());

                for (int i = 0; i < bOptions.Length; i++)
                    bOptions[i] = stream.ReadBoolean();

                for (int i = 0; i < sOptions.Length; i++)
                    sOptions[i] = stream.ReadString();
            }

            public void Write(BinaryWriter stream)
            {
                stream.Write(dirName);
                stream.Write(files.Count);
                for (int i = 0; i < files.Count; i++)
                    stream.Write(files[i]);

                for (int i = 0; i < bOptions.Length; i++)
                    stream.Write(bOptions[i]);

                // BinaryWriter.Write(string) throws on null, so a null option is written as an
                // empty string and reads back as empty, not null.
                for (int i = 0; i < sOptions.Length; i++)
                    if (String.IsNullOrEmpty(sOptions[i]))
                        stream.Write(String.Empty);
                    else stream.Write(sOptions[i]);
            }

            #endregion

            /// <summary>
            /// Gives text such as "C:\proj - [12]": the directory and its file count.
            /// </summary>
            public override string ToString()
            { return String.Format("{0} - [{1}]", dirName, files.Count); }

            #endregion
        }

        #endregion
    }
}
