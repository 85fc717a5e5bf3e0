/*
 * Keeps shared drawing brushes and saves UI layout settings in binary files beside the executable:
 * list column layouts, dial scale ranges and splitter positions. Column and splitter records sit
 * in static lists that load on first use, and the whole list is written back after a change. Dial
 * scales have no cache: each get or set reads the file again, and each set writes it out in full.
 * Each store writes a 32-bit record count and then that many records. Every record type writes its
 * fields in a fixed order, and its reader must read them in the same order.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mibedor.ICE.Desktop
{
	/// <summary>
	/// Provides static functions which can be included anywhere.
	/// </summary>
	public sealed class DrawingServices
	{
		public DrawingServices()
		{
		}

		/// <summary>
		/// Created on the first read of WatermarkBrush and then reused, so every caller gets the
		/// same brush instance.
		/// </summary>
		private static SolidBrush pBwatermark = null;
		public static SolidBrush WatermarkBrush
		{
			get
			{
				if (pBwatermark == null)
					pBwatermark = new SolidBrush(SystemColors.ButtonShadow);
				return pBwatermark;
			}
		}

		/// <summary>
		/// Created on the first read of IndexAreaBrush and then reused, so every caller gets the
		/// same instance.
		/// </summary>
		private static SolidBrush pBIndexArea = null;
        
        /// <summary>
        /// Used on checkboxes and column headers indexing the section below it.
        /// </summary>
		public static SolidBrush IndexAreaBrush
		{
			get
			{
				if (pBIndexArea == null)
					pBIndexArea = new SolidBrush(SystemColors.ControlLight);
				return pBIndexArea;
			}
		}

        /// <summary>
        /// Details to define sorting methods for list columns.
        /// </summary>
        public enum ColumnOrderingType { None = 0, Ascending = 1, Decending = 2 };

        /// <summary>
        /// Details on a ListView displayed column instance.
        /// </summary>
        public struct ColumnInfo
        {
            /// <summary>
            /// links directly to the column index in a ListView class
            /// </summary>
            public int ColumnID;
            /// <summary>
            /// record in pixels of the size of the column
            /// </summary>
            public int ColumnWidth;
            /// <summary>
            /// if visible == true then the column is available.
            /// </summary>
            public bool Visble;
            /// <summary>
            /// Stores the ordering comparison sorting type for the column
            /// </summary>
            public ColumnOrderingType CmpType;
            public int ColumnSeekOrder;
            public ColumnInfo(int id, int wd, bool visible, ColumnOrderingType cTyp, int seek)
            {
                ColumnID = id;
                ColumnWidth = wd;
                Visble = visible;
                CmpType = cTyp;
                this.ColumnSeekOrder = seek;
            }
            /// <summary>
            /// Reads the fields in the order Stream writes them: id, width, Visble, CmpType as
            /// Int32, then seek. The bool takes one byte, so each column takes 4+4+1+4+4 = 17
            /// bytes.
            /// </summary>
            public ColumnInfo(BinaryReader stream) 
            {
                ColumnID = stream.ReadInt32();
                ColumnWidth = stream.ReadInt32();
                Visble = stream.ReadBoolean();
                // The cast does not check the range, so an unknown stored number becomes an enum
                // value with no name.
                CmpType = (ColumnOrderingType)stream.ReadInt32();
                ColumnSeekOrder = stream.ReadInt32();
            }
            public void Stream(BinaryWriter stream)
            {
                stream.Write(ColumnID);
                stream.Write(ColumnWidth);
                stream.Write(Visble);
                stream.Write((int)CmpType);
                stream.Write(ColumnSeekOrder);
            }
        };

        /// <summary>
        /// One saved column layout, keyed by section code, application Guid and version string,
        /// with its columns in display order.
        /// </summary>
        private class columnInfoDatabaseRecord
        {
            public SectionCode SCode;
            public Guid AppID;
            public string AppVersion;
            public List<ColumnInfo> Items;

            public columnInfoDatabaseRecord(SectionCode scode, Guid aID, string ver)
            {
                SCode = scode;
                AppID = aID;
                AppVersion = ver;
                Items = new List<ColumnInfo>();
            }
            /// <summary>
            /// Items is created before calling Stream because Stream clears it first.
            /// </summary>
            public columnInfoDatabaseRecord(BinaryReader stream) 
            {
                Items = new List<ColumnInfo>();
                Stream(stream);
            }

            /// <summary>
            /// The record is laid out as SCode as Int32, 16 Guid bytes, a length-prefixed string, a
            /// column count, then the columns. For example, version "1.0" with two columns takes
            /// 4+16+1+3+4+2×17 = 62 bytes.
            /// </summary>
            public void Stream(BinaryReader stream)
            {
                Items.Clear();
                SCode = (SectionCode)stream.ReadInt32();
                AppID = new Guid(stream.ReadBytes(16));
                AppVersion = stream.ReadString();

                int max = stream.ReadInt32();
                for (int i = 0; i < max; i++)
                    Items.Add( new ColumnInfo(stream) );
            
            }
            public void Stream(BinaryWriter stream)
            {
                stream.Write((int)SCode);
                stream.Write(AppID.ToByteArray());
                stream.Write(AppVersion);

                stream.Write(Items.Count);
                for (int i = 0; i < Items.Count; i++)
                    Items[i].Stream(stream);
            }

            /// <summary>
            /// An exact match needs all three keys to be equal; the version uses ordinal string
            /// equality.
            /// </summary>
            public bool Equals(SectionCode sCode, Guid appID, string appVer)
            {
                if (sCode == SCode)
                    if (appID == AppID)
                        if (appVer == AppVersion)
                            return true;
                return false;
            }
            /// <summary>
            /// Ignores the version; GetColumnInfo uses this as a fallback when no exact match
            /// exists.
            /// </summary>
            public bool Equals(SectionCode sCode, Guid appID)
            {
                if (sCode == SCode)
                    if (appID == AppID)
                        return true;
                return false;
            }

        }

        /// <summary>
        /// Cache of every column layout record. It stays null until GetColumnInfo or SetColumnInfo
        /// calls _cbLoad.
        /// </summary>
        private static List<columnInfoDatabaseRecord> cB = null;
               
        private static string cBFileName
        {
            get
            {
                return Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath), 
                    "column.edb");
            }
        }
        
        /// <summary>
        /// Replaces the cache contents with the records in the file. If the file is missing, the
        /// cache is left empty instead of failing.
        /// </summary>
        private static void _cbLoad()
        {
            if (cB == null) cB = new List<columnInfoDatabaseRecord>();
            else cB.Clear();

            if (File.Exists(cBFileName))
            {
                using (BinaryReader dbf = new BinaryReader(new FileStream(cBFileName, FileMode.Open)))
                {
                    int max = dbf.ReadInt32();
                    
                    for (int i = 0; i < max; i++)
                            cB.Add( new columnInfoDatabaseRecord(dbf) );

                    dbf.Close();
                }
            }
        }

        private static void _cBSave()
        {    
            if (cB == null) cB = new List<columnInfoDatabaseRecord>();
            // Writes the record count and then each record, in the same format that _cbLoad reads.
            using (BinaryWriter dbf = new BinaryWriter(new FileStream(cBFileName, FileMode.OpenOrCreate)))
            {
                dbf.Write(cB.Count);
                for (int i = 0; i < cB.Count; i++)
                    cB[i].Stream(dbf);

                dbf.Close();
            }
        }

        /// <summary>
        /// Finds a record or creates one. A new record is added to the cache but not saved here;
        /// SetColumnInfo fills it and then saves. The cache must already be loaded.
        /// </summary>
        private static columnInfoDatabaseRecord _cBGetRecord(SectionCode sCode, Guid appID, string appVer)
        {
            columnInfoDatabaseRecord q = _cBFindRecord(sCode, appID, appVer);
            if (q == null)
            {
                q = new columnInfoDatabaseRecord(sCode, appID, appVer);
                cB.Add(q);
            }
            return q;
        }

        /// <summary>
        /// Linear scan that returns the first exact match. _cBGetRecord searches before it adds, so
        /// it never creates a second record with the same keys.
        /// </summary>
        private static columnInfoDatabaseRecord _cBFindRecord(SectionCode sCode, Guid appID, string appVer)
        {
            for (int i = 0; i < cB.Count; i++)
                if (cB[i].Equals(sCode, appID, appVer))
                    return cB[i];
            return null;
        }
        /// <summary>
        /// Returns the first record, in cache order, whose section and app match, whatever its
        /// version.
        /// </summary>
        private static columnInfoDatabaseRecord _cBFindRecord(SectionCode sCode, Guid appID)
        {
            for (int i = 0; i < cB.Count; i++)
                if (cB[i].Equals(sCode, appID))
                    return cB[i];
            return null;
        }

        /// <summary>
        /// Gets the column details stored for the specified section and App ID. 
        /// </summary>
        /// <param name="appID">The App ID associated with the reference column info.</param>
        public static ColumnInfo[] GetColumnInfo(SectionCode sCode, Guid appID, string appVer)
        {
            // Loads the file on first use only; later calls use the cache.
            if (cB == null) _cbLoad(); 
            columnInfoDatabaseRecord q = _cBFindRecord(sCode, appID, appVer);
            // Version fallback: if no layout was saved for "2.0" but one exists for "1.5" with the
            // same section and app, the "1.5" columns are returned.
            if (q == null) q = _cBFindRecord(sCode, appID);
            // ToArray copies the list, and ColumnInfo is a struct, so changing the result does not
            // change the cache. Returns null when nothing matches, so callers must check.
            return (q != null)? q.Items.ToArray() : null;
        }
        
        /// <summary>
        /// Sets the column details used for the specified section and App ID. 
        /// </summary>
        /// <param name="appID">The App ID associated with the reference column info.</param>
        /// <param name="ci">The column info listing.</param>
        public static void SetColumnInfo(SectionCode sCode, Guid appID, string appVer, ColumnInfo[] ci)
        {
            if (cB == null) _cbLoad(); 
            columnInfoDatabaseRecord q = _cBGetRecord(sCode, appID, appVer);
            // The stored columns are replaced, not merged. ci must not be null; an empty array
            // saves an empty layout.
            q.Items.Clear();
            
            for(int i = 0; i < ci.Length; i++)
                q.Items.Add(ci[i]);
            
            // Writes every cached layout to the file on each call.
            _cBSave();
        }

        /// <summary>
        /// Process-wide flag that starts as true; no code in this class reads it.
        /// </summary>
        private static bool tooltipsEnabled = true;
        public static bool ToolTipsEnabled
        {
            get { return tooltipsEnabled; }
            set { tooltipsEnabled = value; }
        }


        /// <summary>
        /// A Min..Max scale for one dial, identified by Context together with Index.
        /// </summary>
        public struct DialScale
        {
            public DeviceContext Context;
            public float Min;
            public float Max;
            public int Index;

            public DialScale(float min, float max, DeviceContext ctx, int idx)
            {
                Min = min;
                Max = max;
                Context = ctx;
                Index = idx;
            }

            /// <summary>
            /// A struct constructor must assign every field before it can call an instance method,
            /// so defaults are set before Read.
            /// </summary>
            public DialScale(BinaryReader stream) 
            { 
                Context = DeviceContext.Generic;
                Min = Max = 0f; Index = 0;
                Read(stream); 
            }
            /// <summary>
            /// Copies Min, Max and Index but keeps this instance's Context.
            /// </summary>
            public void Update(DialScale ds)
            {
                Min = ds.Min;
                Max = ds.Max;
                Index = ds.Index;
            }
            /// <summary>
            /// Field order is Min, Max, Context as Int32, Index, which is 16 bytes per dial and
            /// must match Write.
            /// </summary>
            public void Read(BinaryReader stream)
            {
                Min = stream.ReadSingle();
                Max = stream.ReadSingle();
                Context = (DeviceContext)stream.ReadInt32();
                Index = stream.ReadInt32();
            }
            public void Write(BinaryWriter stream)
            {
                stream.Write(Min);
                stream.Write(Max);
                stream.Write((int)Context);
                stream.Write(Index);
            }
            /// <summary>
            /// Equality compares only Context and Index, so two dials with different Min/Max values
            /// but the same identity are equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj != null)
                    if (obj is DialScale)
                    {
                        DialScale ds = (DialScale)obj;
                        if (ds.Context == Context)
                            if (ds.Index == Index)
                            return true;
                    }
                return false;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        private static string dialDBFileName
        {
            get
            {
                return Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath),
                    "dials.edb");
            }
        }
        /// <summary>
        /// Reads the file again on every call. A missing file gives an empty list.
        /// </summary>
        private static List<DialScale> _loadDialScaling()
        {
            List<DialScale> list = new List<DialScale>();
            if (File.Exists(dialDBFileName))
            {
                using (BinaryReader dbf = new BinaryReader(new FileStream(dialDBFileName, FileMode.Open)))
                {
                    int max = dbf.ReadInt32();
                    for (int i = 0; i < max; i++)
                        list.Add(new DialScale(dbf));
                    dbf.Close();
                }
            }
            return list;
        }
        private static void _saveDialScaling(List<DialScale> list)
        {
            using (BinaryWriter dbf = new BinaryWriter(new FileStream(dialDBFileName, FileMode.OpenOrCreate)))
            {
                // Truncates the file first, so a shorter list leaves no old bytes after the new
                // data.
                dbf.BaseStream.SetLength(0);
                dbf.Write(list.Count);
                for (int i = 0; i < list.Count; i++)
                    list[i].Write(dbf);
                dbf.Close();
            }
        }
        /// <summary>
        /// A ctx whose numeric value is 0 matches any context, and the first stored dial with that
        /// index is returned. For example, ctx 0 with index 3 returns the first dial with index 3
        /// in file order.
        /// </summary>
        public static DialScale GetDialScaling(DeviceContext ctx, int index)
        {
            List<DialScale> list = _loadDialScaling();
            for (int i = 0; i < list.Count; i++)
                if (((int)ctx == 0) || (list[i].Context == ctx))
                    if (list[i].Index == index)
                        return list[i];
            // The not-found result has Min = Max = 0 and Index -1; callers can test for Index -1.
            return new DialScale(0, 0, DeviceContext.Generic, -1);
        }
        /// <summary>
        /// Matches on Context and Index, like Equals, and replaces the whole entry, or appends it
        /// if there is none. Each call reads and rewrites the whole file.
        /// </summary>
        public static void SetDialScaling(DialScale dial)
        {
            bool found = false;
            List<DialScale> list = _loadDialScaling();
            for (int i = 0; i < list.Count; i++)
                if (list[i].Context == dial.Context)
                    if (list[i].Index == dial.Index)
                    {
                        list[i] = dial;
                        found = true;
                        break;
                    }
            if (!found)
                list.Add(dial);
            _saveDialScaling(list);
        }

        /// <summary>
        /// Cache of splitter positions by name. It stays null until _splitterFindRecord calls
        /// _splitterDbLoad.
        /// </summary>
        private static List<splitterInfo> splitterDB = null;
        public class splitterInfo
        {
            public string name;
            public int pos;

            public splitterInfo(Splitter splitter, string pName)
            {
                name = pName;
                pos = splitter.SplitPosition;
            }
            public splitterInfo(BinaryReader stream)
            {
                name = stream.ReadString();
                pos = stream.ReadInt32();
            }
            public void Stream(BinaryWriter stream)
            {
                stream.Write(name);
                stream.Write(pos);
            }
            /// <summary>
            /// Returns true only when the position changed, so the caller can skip writing the
            /// file.
            /// </summary>
            public bool Update(Splitter splitter)
            {
                if (pos != splitter.SplitPosition)
                {
                    pos = splitter.SplitPosition;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Applies the stored pixel position to the splitter.
            /// </summary>
            public void Adjust(Splitter splitter)
            {
                splitter.SplitPosition = pos;
            }
        }
        private static string splitterDBFileName
        {
            get
            {
                return Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath),
                    "splitter.edb");
            }
        }
        /// <summary>
        /// Replaces the cache with the file's contents. A missing file leaves the cache empty.
        /// </summary>
        private static void _splitterDbLoad()
        {
            if (splitterDB == null) splitterDB = new List<splitterInfo>();
            else splitterDB.Clear();

            if (File.Exists(splitterDBFileName))
            {
                using (BinaryReader dbf = new BinaryReader(new FileStream(splitterDBFileName, FileMode.Open)))
                {
                    // The count is read once, in the loop initializer, before any record is read.
                    for (int i = 0, m = dbf.ReadInt32(); i < m; i++)
                        splitterDB.Add(new splitterInfo(dbf));
                    dbf.Close();
                }
            }
        }

        private static void _splitterDBSave()
        {
            if (splitterDB == null) splitterDB = new List<splitterInfo> ();
            using (BinaryWriter dbf = new BinaryWriter(new FileStream(splitterDBFileName, FileMode.OpenOrCreate)))
            {
                dbf.Write(splitterDB.Count);
                for (int i = 0; i < splitterDB.Count; i++)
                    splitterDB[i].Stream(dbf);
                dbf.Close();
            }
        }

        /// <summary>
        /// Calls _splitterFindRecord first because that call loads splitterDB; the Add below relies
        /// on it. A new name is appended and saved; an existing name is saved only if its position
        /// moved.
        /// </summary>
        public static void SplitterSaveSettings(Splitter splitter, string name)
        {
            int q = _splitterFindRecord(name);
            if (q < 0)
            {
                splitterDB.Add(new splitterInfo(splitter, name));
                _splitterDBSave();
            }
            else
            {
                if (splitterDB[q].Update(splitter))
                    _splitterDBSave();
            }
        }
        /// <summary>
        /// An unknown name leaves the splitter as it is.
        /// </summary>
        public static void SplitterLoadSettings(Splitter splitter, string name)
        {
            int q = _splitterFindRecord(name);
            if (q >= 0) splitterDB[q].Adjust(splitter);
        }
        /// <summary>
        /// Returns the index of the first entry whose name matches in a case-sensitive,
        /// culture-aware comparison, or -1 if none matches. It loads the cache on first use.
        /// </summary>
        private static int _splitterFindRecord(string name)
        {
            if (splitterDB == null)
                _splitterDbLoad();

            for (int i = 0; i < splitterDB.Count; i++)
                if (string.Compare(name, splitterDB[i].name) == 0)
                    return i;
            return -1;
        }
    }
}
