/*
 * Saves a list of records, each a block of text lines, to a binary file and reads them back. The
 * file holds a 16-byte application GUID, a length-prefixed revision string, a record count, and
 * then each record as a line count followed by its strings. Archive.Read and Save handle this
 * header and pass each record to Record.Read and Record.Write, so the order of fields on both
 * sides must match. Records are found by position, or by a class name parsed from their first
 * line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Mibedor.ICE.MFC.ObjectParser
{
    class Archive
    {
        List<Record> items = new List<Record>();
        private string fileName;
        private Guid applicationID;
        /// <summary>
        /// Revision Indicator of Archive
        /// </summary>
        private string objectVersion;

        public Archive(string pFileName, Guid appID, string pRevNumber)
        {
            fileName = pFileName;
            applicationID = appID;
            this.objectVersion = pRevNumber;
        }

        public Archive(string pFileName)
        {
            this.fileName = pFileName;
            if (File.Exists(fileName))
            {
                // Read overwrites the ID, the revision and the items from the file; if no file
                // exists, these fields keep their default values until they are set or Save is
                // called.
                using (var stream = new BinaryReader(new FileStream(fileName, FileMode.Open)))
                {
                    Read(stream);
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the archive file
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public Guid ApplicationID
        {
            get
            {
                return applicationID;
            }
            set
            {
                applicationID = value;
            }
        }

        public string Revision
        {
            get { return objectVersion; }
            set { objectVersion = value; }
        }

        /// <summary>
        /// Holds one text block; ClassName, BaseClassName and InterfaceName are parsed again from
        /// the first line on every access, and this throws if Lines is empty.
        /// </summary>
        public class Record
        {
            string[] lines;
            /// <summary>
            /// Gets the class name based on the first line in the list of lines
            /// </summary>
            public string ClassName
            {
                get
                {
                    return GetClassName(lines);
                }
            }

            public string BaseClassName
            {
                get
                {
                    return getBaseClass(lines);
                }
            }

            public string InterfaceName
            {
                get { return getInterface(lines); }
            }

            public string[] Lines
            {
                get
                {
                    return lines;
                }
                set
                {
                    lines = value;
                }
            }

            public Record(string[] pLines)
            {
                this.lines = pLines;
            }

            public Record(BinaryReader stream)
            {
                Read(stream);
            }

            public void Read(BinaryReader stream)
            {
                // The count prefix sizes the array before the strings are read, so a negative
                // count makes the allocation throw.
                int lineCount = stream.ReadInt32();
                lines = new string[lineCount];
                for (int i = 0; i < lineCount; i++)
                    lines[i] = stream.ReadString();
            }

            public void Write(BinaryWriter stream)
            {
                stream.Write(lines.Length);
                for (int i = 0; i < lines.Length; i++)
                    stream.Write(lines[i]);
            }

            /// <summary>
            /// Splits the trimmed first line on single spaces and returns the token after the first
            /// one that contains "class", for example "public class Foo : Bar" gives "Foo". If
            /// "class" is the last token, indexing a+1 throws.
            /// </summary>
            public static string GetClassName(string[] lines)
            {
                var splitLine = lines[0].Trim().Split(new char[] { ' ' });
                for (int a = 0; a < splitLine.Length; a++)
                    if (splitLine[a].Contains("class"))
                        return splitLine[a + 1];
                return null;
            }

            public override string ToString()
            {
                return GetClassName(lines);
            }

            /// <summary>
            /// Only a standalone ":" token counts; "class Foo : Bar" gives "Bar", while "class Foo
            /// : IBar" gives null because names that start with "I" are treated as interfaces.
            /// </summary>
            static string getBaseClass(string[] lines)
            {
                var splitLine = lines[0].Trim().Split(new char[] { ' ' });
                for (int a = 0; a < splitLine.Length; a++)
                    if (splitLine[a] == ":")
                        return splitLine[a + 1].StartsWith("I") ? null : splitLine[a + 1];
                return null;
            }

            /// <summary>
            /// Takes the last token of the first line; "class Foo : Bar IBaz" gives "IBaz", and
            /// "class Foo : Bar" gives null.
            /// </summary>
            static string getInterface(string[] lines)
            {
                var splitLine = lines[0].Trim().Split(new char[] { ' ' });
                var str = splitLine[splitLine.Length - 1];
                return str.StartsWith("I") ? str : null;
            }
        }

        /// <summary>
        /// Gets the object based on the specified index.
        /// </summary>
        public Record this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        public Record this[string className]
        {
            // Linear scan that returns the first record whose parsed class name matches, so with
            // duplicate names the later ones are never returned; it returns null when nothing
            // matches.
            get
            {
                for (int i = 0; i < items.Count; i++)
                    if (className == items[i].ClassName)
                        return items[i];
                return null;
            }
        }

        /// <summary>
        /// Gets the number of records in the archive
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        public void Add(Record rec)
        {
            items.Add(rec);
        }

        public void Remove(Record rec)
        {
            items.Remove(rec);
        }

        public void Read(BinaryReader stream)
        {
            // Clearing first makes a second Read replace the records instead of adding to them.
            items.Clear();
            // Guid requires exactly 16 bytes, so a truncated stream makes this constructor throw.
            applicationID = new Guid(stream.ReadBytes(16));
            objectVersion = stream.ReadString();
            int count = stream.ReadInt32();
            for (int i = 0; i < count; i++)
                items.Add(new Record(stream));
        }

        public void Save()
        {
            using (var stream = new BinaryWriter(new FileStream(fileName, FileMode.OpenOrCreate)))
            {
                // OpenOrCreate does not truncate, so without this the tail of a longer earlier
                // file would remain after the new data.
                stream.BaseStream.SetLength(0);
                stream.Write(applicationID.ToByteArray());
                // BinaryWriter cannot write a null string; a null revision is saved as empty and
                // reads back as "".
                stream.Write(objectVersion ?? string.Empty);
                stream.Write(items.Count);
                for (int i = 0; i < items.Count; i++)
                    items[i].Write(stream);
                stream.Close();
            }
        }
    }
}
