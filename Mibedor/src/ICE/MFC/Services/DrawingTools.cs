/*
 * Supplies shared brushes, pens, colours and default fonts for owner-drawn controls, and keeps
 * dial scale ranges and splitter positions in two binary files next to the executable. It also
 * folds menu items into submenus and adapts a System.Drawing Graphics to the IPalette drawing
 * interface. Dial records are read from disk again on every lookup, and the whole list is
 * rewritten on every change. Splitter records are loaded once into a static list and written back
 * only when a position differs. Palette keeps a pen position (X, Y, margins), a current font and a
 * per-instance cache of converted fonts with their measured line heights, so text and lines drawn
 * through it share one Graphics and one set of colours.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Drawing;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// 绘图工具类
    /// </summary>
    internal sealed class DrawingTools
    {
        /// <summary>
        /// Every brush, pen and colour below is a single static instance handed out by the matching
        /// property, so all callers share it and disposing one would break later drawing elsewhere.
        /// </summary>
        private static System.Drawing.SolidBrush pBIndexArea = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 16, 16, 16));
        private static System.Drawing.SolidBrush pBIndexText = new System.Drawing.SolidBrush(System.Drawing.Color.WhiteSmoke);
        private static System.Drawing.SolidBrush pBGridArea = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 32, 32, 32));
        private static System.Drawing.SolidBrush pBGridText = new System.Drawing.SolidBrush(System.Drawing.Color.White);
        private static System.Drawing.SolidBrush pBPanelArea = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 16, 16, 16));//深灰色
        private static System.Drawing.SolidBrush pBwatermark = null;
        private static System.Drawing.Color pCDdImg1 = System.Drawing.Color.FromArgb(96, 96, 96);
        private static System.Drawing.Color pCDdImg2 = System.Drawing.Color.Black;
        private static System.Drawing.Pen pPDdImg = new System.Drawing.Pen(System.Drawing.Color.Silver);
        private static System.Drawing.SolidBrush pBDdImg = new System.Drawing.SolidBrush(System.Drawing.Color.Silver);
        private static System.Drawing.SolidBrush pBDdTextUnselected = new System.Drawing.SolidBrush(System.Drawing.Color.WhiteSmoke);
        private static System.Drawing.SolidBrush pBDdTextSelected = new System.Drawing.SolidBrush(System.Drawing.Color.Cyan);
        private static System.Drawing.SolidBrush pBHilite = new System.Drawing.SolidBrush(System.Drawing.SystemColors.HighlightText);

        /// <summary>
        /// Created on first access from the system button-shadow colour and then reused on each
        /// later call.
        /// </summary>
        public static System.Drawing.SolidBrush WatermarkBrush{ get{ if( pBwatermark == null ) pBwatermark = new System.Drawing.SolidBrush( System.Drawing.SystemColors.ButtonShadow); return pBwatermark; }}
        public static System.Drawing.SolidBrush IndexAreaBrush{ get{return pBIndexArea;}}
        public static System.Drawing.SolidBrush IndexTextBrush{ get{return pBIndexText;}}
        public static System.Drawing.SolidBrush GridAreaBrush{ get{return pBGridArea;}}
        public static System.Drawing.SolidBrush GridTextBrush{ get{return pBGridText;}}
        public static System.Drawing.SolidBrush PanelAreaBrush{ get{return pBPanelArea;}}
        public static System.Drawing.SolidBrush PanelTextBrush{ get{return pBDdTextUnselected;}}
        public static System.Drawing.Color DropdownBackground1{ get{return pCDdImg1;}}
        public static System.Drawing.Color DropdownBackground2{ get{return pCDdImg2;}}
        public static System.Drawing.Pen DropdownImagePen{ get{return pPDdImg;}}
        public static System.Drawing.Brush DropdownImageBrush{ get{return pBDdImg;}}
        public static System.Drawing.Brush DropDownTextUnselectedBrush{ get{return pBDdTextUnselected;}}
        public static System.Drawing.Brush DropDownTextSelectedBrush{ get{return pBDdTextSelected;}}
        public static System.Drawing.Brush BoxTextSelected{ get{return pBHilite;}}
        /// <summary>
        /// Backed by tooltipsEnabled, which starts as true.
        /// </summary>
        public static bool ToolTipsEnabled{get{return tooltipsEnabled;} set{tooltipsEnabled = value;}}
        /// <summary>
        /// 返回Dial设置文件路径
        /// </summary>
        private static string dialDBFileName { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "dials.edb"); } }
        /// <summary>
        /// 列表
        /// 读取dial的设置记录 Min Max Context
        /// </summary>
        /// <returns></returns>
        private static System.Collections.Generic.List<DialScale> _loadDialScaling()
        {
            // An empty list is returned when the file is absent, so a missing file reads as no
            // saved dials.
            System.Collections.Generic.List<DialScale> dbItems = new System.Collections.Generic.List<DialScale>();
            if (File.Exists(dialDBFileName) == true)
            {
                // Layout is an Int32 count followed by that many 16-byte DialScale records (two
                // floats and two Int32 values), so a file with two dials is 4 + 2 × 16 = 36 bytes;
                // a count larger than the records present makes a read throw at the end of the
                // stream.
                using (var reader = new BinaryReader(new FileStream(dialDBFileName, FileMode.Open)))
                {
                    int nItems = reader.ReadInt32();
                    for (int i = 0; i < nItems; i++)
                        dbItems.Add(new DialScale(reader));
                    reader.Close();
                }
            }
            return dbItems;
        }
        /// <summary>
        /// 保存时行的设置列表
        /// </summary>
        /// <param name="list"></param>
        private static void _saveDialScaling(System.Collections.Generic.List<DialScale> list)
        {
            // OpenOrCreate keeps any existing content, so the stream is truncated before writing;
            // otherwise a shorter list would leave old records after the new ones.
            using (var writer = new BinaryWriter(new FileStream(dialDBFileName, FileMode.OpenOrCreate)))
            {
                writer.BaseStream.SetLength(0); //Reset the file.
                // The count goes first because _loadDialScaling reads it to know how many records
                // follow.
                writer.Write(list.Count);
                for (int i = 0; i < list.Count; i++)
                    list[i].Write(writer);
                writer.Close();
            }
        }
        /// <summary>
        /// 获取Dial刻度信息(因为现在没有办法查询，所以将其保存在文件中)
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static DialScale GetDialScaling(DeviceContext ctx, int index)
        {
            // The file is re-read on every call, so values written by SetDialScaling are seen at
            // once without any cache to refresh.
            System.Collections.Generic.List<DialScale> dbItems = _loadDialScaling(); //Read dbItems from a file.
            for( int i=0; i<dbItems.Count; i++ )
            {
                // DeviceContext.All acts as a wildcard that matches any stored context; otherwise
                // both context and index must match, and the first match in file order wins.
                if ((ctx == DeviceContext.All || dbItems[i].Context == ctx) && dbItems[i].Index == index) 
                    return dbItems[i];
            }
            // Not found gives Min = Max = 0, context Hybrid and Index -1, so callers can test
            // Index < 0 to tell a missing entry from a saved one.
            return new DialScale(0, 0, DeviceContext.Hybrid, -1);
        }
        /// <summary>
        /// 设置dial的刻度信息
        /// </summary>
        /// <param name="dial"></param>
        public static void SetDialScaling(DialScale dial)
        {
            bool updated = false;
            // Records are keyed by the pair (Context, Index); unlike in GetDialScaling,
            // DeviceContext.All here is only an ordinary key value, not a wildcard.
            System.Collections.Generic.List<DialScale> dbItems = _loadDialScaling(); //Read dbItems from a file.
            for( int i=0; i<dbItems.Count; i++ )
            {
                if (dbItems[i].Context == dial.Context && dbItems[i].Index == dial.Index)
                {
                    // The whole struct is replaced, so Min and Max from the new value overwrite
                    // the stored range.
                    dbItems[i] = dial;
                    updated = true;
                    break;
                }
            }
            // A new key is appended at the end, which places it after older records in file order.
            if( !updated )
                dbItems.Add( dial );
            // Rewrites the full list, so each call costs one full read and one full write of the
            // file.
            _saveDialScaling(dbItems);               //Save the dbItems to a file.
        }

        /// <summary>
        /// 返回Splitter等设置文件路径
        /// </summary>
        private static string splitterDBFileName { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "splitter.edb"); } }
        /// <summary>
        /// Splitter DB
        /// </summary>
        private static System.Collections.Generic.List<splitterInfo> splitterDB = null;
        /// <summary>
        /// 从文件中加载Splitter记录形成一个Dn
        /// </summary>
        private static void _splitterDbLoad()
        {
            // Filled lazily by _splitterFindRecord while the list is still null; an existing list
            // is cleared first so reloading does not duplicate entries.
            if( splitterDB == null )
                splitterDB = new System.Collections.Generic.List<splitterInfo>();
            else
              splitterDB.Clear();
            if (File.Exists(splitterDBFileName) == true)
            {
                // Each record is a length-prefixed string name followed by an Int32 position,
                // matching splitterInfo.Stream.
                using (var reader = new BinaryReader(new FileStream(splitterDBFileName, FileMode.Open)))
                {
                    int nItems = reader.ReadInt32();
                    for (int i = 0; i < nItems; i++)
                        splitterDB.Add(new splitterInfo(reader));
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// 保存Splitter设置信息到文件
        /// </summary>
        private static void _splitterDBSave()
        {
            if( splitterDB == null )
                splitterDB = new System.Collections.Generic.List<splitterInfo>();
            // Writes the count and then each record with splitterInfo.Stream, in list order.
            using (var writer = new BinaryWriter(new FileStream(splitterDBFileName, FileMode.OpenOrCreate)))
            {
                writer.Write(splitterDB.Count);
                for (int i = 0; i < splitterDB.Count; i++)
                    splitterDB[i].Stream(writer);
                writer.Close();
            }
        }
        /// <summary>
        /// One saved splitter: a lookup name and the SplitPosition it had when stored or last
        /// updated.
        /// </summary>
        public class splitterInfo{
            public string name;
            public int pos;
            public splitterInfo(System.Windows.Forms.Splitter splitter, string pName)
            {
                name = pName;
                pos = splitter.SplitPosition;
            }
            /// <summary>
            /// Field order must match Stream: name first, then pos.
            /// </summary>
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
            /// Returns true only when the position changed, which lets SplitterSaveSettings skip
            /// the file write when nothing moved.
            /// </summary>
            public bool Update(System.Windows.Forms.Splitter splitter)
            {
                if( this.pos != splitter.SplitPosition )
                {
                    this.pos = splitter.SplitPosition;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Applies the stored position back to the control.
            /// </summary>
            public void Adjust(System.Windows.Forms.Splitter splitter)
            {
                splitter.SplitPosition = this.pos;
            }
        }
        /// <summary>
        /// 保存Splitter和Setting参数到文件
        /// </summary>
        /// <param name="splitter"></param>
        /// <param name="name"></param>
        public static void SplitterSaveSettings(System.Windows.Forms.Splitter splitter, string name)
        {
            // _splitterFindRecord loads splitterDB on first use, so the list is non-null by the
            // time the Add below runs.
            int rec = _splitterFindRecord(name);
            if( rec < 0 )
            {
                // A new name is added and the file saved at once; for example, saving "left" at
                // 200 twice writes only the first time, and a later move to 250 writes again
                // through Update.
                splitterDB.Add(new splitterInfo(splitter, name));
                _splitterDBSave();          //Save dbItems to a file.
            }
            else
            {
                if(splitterDB[rec].Update(splitter)) _splitterDBSave();
            }
        }
        /// <summary>
        /// 从文件中调出save过的数据
        /// </summary>
        /// <param name="splitter"></param>
        /// <param name="name"></param>
        public static void SplitterLoadSettings(System.Windows.Forms.Splitter splitter, string name)
        {
            // Unknown names leave the splitter unchanged, so its initial position stays until a
            // value has been saved.
            int rec = _splitterFindRecord(name);
            if (rec >= 0) splitterDB[rec].Adjust(splitter);
        }
        private static int _splitterFindRecord(string name)
        {
            // The file is read only once per process; later lookups use the in-memory list that
            // the save path keeps up to date.
            if (splitterDB == null) _splitterDbLoad();
            // string.Compare here is the case-sensitive, culture-aware overload, so "Left" and
            // "left" are separate records.
            for( int i=0; i<splitterDB.Count; i++ )
                if (string.Compare(name, splitterDB[i].name) == 0) return i;
            return -1;
        }
        /// <summary>
        /// A saved scale range for one dial, identified by Context and Index; on disk it is Min,
        /// Max, Context as Int32, then Index.
        /// </summary>
        public struct DialScale
        {
            public DeviceContext Context;
            public float Min;
            public float Max;
            public int Index;

            public DialScale(float min, float max, DeviceContext ctx, int idx)
            { Min = min; Max = max; Context = ctx; Index = idx; }
            /// <summary>
            /// Fields are zeroed first because a struct constructor must assign them all before
            /// Read can be called on this.
            /// </summary>
            public DialScale(BinaryReader stream)
            { Context = DeviceContext.Hybrid; Min = Max = 0; Index = 0; Read(stream); }
            /// <summary>
            /// Copies range and index but leaves Context as it was.
            /// </summary>
            public void Update(DialScale ds)
            { Min = ds.Min; Max = ds.Max; Index = ds.Index; }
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
            /// Equality ignores Min and Max: two scales with the same Context and Index are equal
            /// even if their ranges differ.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj != null && obj is DialScale)
                {
                    DialScale aNObj = (DialScale)obj;
                    if (aNObj.Context == Context && aNObj.Index == Index)
                        return true;
                }
                return false;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        private static bool tooltipsEnabled = true;



        /// <summary>
        /// 默认标题字体
        /// </summary>
        public static Font TitleFont { get { return new Font("Microsoft Sans Serif", 12, "Bold | Italic", -16777216); } }
        /// <summary>
        /// 默认副标题字体
        /// </summary>
        public static Font SubTitleFont { get { return new Font("Microsoft Sans Serif", 9.25f, "Bold", -16777216);  } }
        /// <summary>
        /// 正文
        /// </summary>
        public static Font TextFont { get { return new Font("Microsoft Sans Serif", 8, "Regular", -16777216); } }




        /// <summary>
        /// Gathers items by the first space-separated word of their text and rebuilds the
        /// collection; groups of three or more go into a new submenu titled with that word, smaller
        /// groups stay flat, all in first-seen order. Every entry must be a ToolStripMenuItem,
        /// since the foreach casts each one.
        /// </summary>
        public static void Group(ToolStripItemCollection collection, string name)
        {
            List<List<ToolStripMenuItem>> groups = new List<List<ToolStripMenuItem>>();
            foreach (ToolStripMenuItem item in collection)
            {
                string title = item.Text.Split(' ')[0];
                bool foundSubgroup = false;
                for (int i = 0; i < groups.Count && !foundSubgroup; i++)
                {
                    // An item joins a group when that group's first item's full text starts with
                    // the item's first word; for example "Engine Speed" starts a group, then "Eng
                    // Temp" (word "Eng") joins it because "Engine Speed" starts with "Eng".
                    if (groups[i][0].Text.StartsWith(title))
                    {
                        groups[i].Add(item);
                        foundSubgroup = true;
                    }
                }
                if (!foundSubgroup)
                {
                    List<ToolStripMenuItem> sublist = new List<ToolStripMenuItem>();
                    sublist.Add(item);
                    groups.Add(sublist);
                }
            }
            // Clearing is needed before re-adding because the same items are put back, directly or
            // inside folders, in group order.
            collection.Clear();
            foreach (List<ToolStripMenuItem> group in groups)
            {
                // With groups of sizes 2 and 4, the two items return to the top level and the four
                // go into one folder.
                if (group.Count < 3)
                {
                    collection.AddRange(group.ToArray());
                }
                else
                {
                    string title = group[0].Text.Split(' ')[0];
                    ToolStripMenuItem folder = new ToolStripMenuItem(title);
                    // Every folder created in one call gets the same Name, so callers can find all
                    // of them by that name.
                    folder.Name = name;
                    folder.DropDownItems.AddRange(group.ToArray());
                    collection.Add(folder);
                }
            }
        }
        /// <summary>
        /// Same grouping as the collection overload, but items with empty text are skipped and each
        /// folder's dropdown is wired so clicks inside it reach callback.
        /// </summary>
        public static void Group(ContextMenuStrip cm, string name, ToolStripItemClickedEventHandler callback)
        {
            List<List<ToolStripMenuItem>> groups = new List<List<ToolStripMenuItem>>();
            foreach (ToolStripMenuItem item in cm.Items)
            {
                // Empty-text items join no group, so they are gone once the menu is cleared and
                // rebuilt.
                if (!string.IsNullOrEmpty(item.Text))
                {
                    string title = item.Text.Split(' ')[0];
                    bool foundSubgroup = false;
                    for (int i = 0; i < groups.Count && !foundSubgroup; i++)
                    {
                        if (groups[i][0].Text.StartsWith(title))
                        {
                            groups[i].Add(item);
                            foundSubgroup = true;
                        }
                    }
                    if (!foundSubgroup)
                    {
                        List<ToolStripMenuItem> sublist = new List<ToolStripMenuItem>();
                        sublist.Add(item);
                        groups.Add(sublist);
                    }
                }
            }
            cm.Items.Clear();
            foreach (List<ToolStripMenuItem> group in groups)
            {
                if (group.Count < 3)
                {
                    cm.Items.AddRange(group.ToArray());
                }
                else
                {
                    string title = group[0].Text.Split(' ')[0];
                    ToolStripMenuItem folder = new ToolStripMenuItem(title);
                    // Sharing the menu's ImageList lets items keep showing images indexed from it
                    // after they move into the folder.
                    folder.DropDown.ImageList = cm.ImageList;
                    // Items inside a folder report clicks on the folder's dropdown rather than on
                    // cm, so the same callback is attached there.
                    folder.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(callback.Invoke);
                    folder.Name = name;
                    folder.DropDownItems.AddRange(group.ToArray());
                    cm.Items.Add(folder);
                }
            }
        }

        /// <summary>
        /// 定制Devices SDK重载， 该类可以使开发者方便的获取屏幕绘图的相关信息
        /// </summary>
        public class Palette : IPalette
        {
            /// <summary>
            /// Pairs an IPalette font with its System.Drawing counterpart and the line height
            /// measured once with the Graphics current at creation.
            /// </summary>
            private class MyFont
            {
                public Font DFont;
                public System.Drawing.Font Font;
                public float LineHeight;
                public MyFont(Font param, System.Drawing.Graphics gr)
                { DFont = param; Font = CreateFont(param); LineHeight = GetLineHeight(gr, Font); }
            }
            /// <summary>
            /// x and y are the drawing cursor: CarrigeReturn moves x back to LeftMargin, LineFeed
            /// advances y and Tab advances x, so text is laid out line by line.
            /// </summary>
            private float x, y, leftMargin, rightMargin;
            public float LeftMargin { get { return leftMargin; } set { leftMargin = value; } }
            public float RightMargin { get { return rightMargin; } set { rightMargin = value; } }
            private int textColor = 0;
            /// <summary>
            /// A new brush is created only when the colour actually changes, so repeated SetFont
            /// calls with the same colour reuse the current brush.
            /// </summary>
            public int TextColorARGB { get { return textColor; } set { if (textColor != value) { textColor = value; textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(textColor)); } } }
            private int lineColor = 0;

            /// <summary>
            /// Replacing the pen resets its width and dash style to the defaults, so
            /// DrawingPenWidth and DrawingPenIsDashed have to be set after the colour.
            /// </summary>
            public int DrawingPenColorARGB { get { return lineColor; } set { if (lineColor != value) { lineColor = value; linePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(lineColor)); } } }
            public float DrawingPenWidth { get { return linePen.Width; } set { linePen.Width = value; } }
            public float X { get { return x; } set { x = value; } }
            public float Y { get { return y; } set { y = value; } }

            private MyFont font;
            /// <summary>
            /// Cache of every font converted by this palette, searched linearly by getMatch;
            /// entries are never removed.
            /// </summary>
            private System.Collections.Generic.List<MyFont> fList = new System.Collections.Generic.List<MyFont>();
            private System.Drawing.Graphics gr;
            private System.Drawing.Brush textBrush;
            private System.Drawing.Pen linePen;

            /// <summary>
            /// 使用Devices SDK绘图
            /// </summary>
            /// <param name="gr"></param>
            /// <param name="font"></param>
            public Palette(System.Drawing.Graphics gr, Font font)
            {
                // The Graphics must be set before SetFont, because creating a new cached font
                // measures its line height with it.
                this.gr = gr;
                this.LeftMargin = 0;
                this.SetFont(font);
                // The line pen starts in the font's colour.
                this.DrawingPenColorARGB = font.Color.Argb;
            }
            /// <summary>
            /// 使用系统绘图
            /// </summary>
            /// <param name="gr"></param>
            /// <param name="font"></param>
            /// <param name="color"></param>
            public Palette(System.Drawing.Graphics gr, System.Drawing.Font font, System.Drawing.Color color)
            {
                this.gr = gr;
                this.LeftMargin = 0;
                // FontStyle.ToString gives names such as "Bold" or "Bold, Italic"; CreateFont maps
                // each listed name back.
                SetFont(new Font(font.FontFamily.Name, font.Size, font.Style.ToString(), color.ToArgb()));
                // Text and lines both start in the given colour.
                this.DrawingPenColorARGB = color.ToArgb();
            }

            public Font GetFont() { return font.DFont; }

            /// <summary>
            /// Comes from the cached entry, so it reflects the Graphics in use when that font was
            /// first matched.
            /// </summary>
            public float TextHeight { get { return font.LineHeight; } }
            public void CarrigeReturn() { x = LeftMargin; }
            public void LineFeed(float ht) { y += ht; }
            public void Tab(float width) { x += width; }
            /// <summary>
            /// The text colour follows the font on every call, even when the font itself is
            /// unchanged and the cached entry is kept.
            /// </summary>
            public void SetFont(Font dFont)
            {
                TextColorARGB = dFont.Color.Argb;
                if (font == null || !font.DFont.Equals(dFont))
                    font = getMatch(dFont);
            }
            public System.Drawing.SizeF MeasureString(string text, System.Drawing.Font font)
            {
                return gr.MeasureString(text, font);
            }
            public Mibedor.Devices.Drawing.SizeF MeasureString(string text)
            {
                // Width is measured from the text, but height is the fixed line height, so
                // one-line and multi-line strings report the same height.
                return new Mibedor.Devices.Drawing.SizeF(gr.MeasureString(text, font.Font).Width, font.LineHeight);
            }
            public void DrawString(string Text, float X, float Y)
            {
                gr.DrawString(Text, font.Font, textBrush, X, Y);
            }
            public void DrawString(string Text, Mibedor.Devices.Drawing.RectangleF dRect)
            {
                // The rectangle overload lets GDI+ wrap the text inside its bounds.
                System.Drawing.RectangleF winRect = new System.Drawing.RectangleF(dRect.X, dRect.Y, dRect.Width, dRect.Height);
                gr.DrawString(Text, font.Font, textBrush, winRect);
            }
            public void FillRectangle(int argb, Mibedor.Devices.Drawing.RectangleF rect)
            {
                FillRectangle(argb, rect.X, rect.Y, rect.Width, rect.Height);
            }
            public void FillRectangle(int argb, float X, float Y, float Width, float Height)
            {
                // A short-lived brush is made per call and disposed at once, unlike textBrush,
                // which is kept and reused.
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(argb)))
                    gr.FillRectangle(brush, X, Y, Width, Height);
            }

            public void DrawLine(float X1, float Y1, float X2, float Y2)
            {
                gr.DrawLine(linePen, X1, Y1, X2, Y2);
            }
            public bool DrawingPenIsDashed
            {
                // Only DashStyle.Dash reads as dashed; setting false restores a solid line.
                get { return (linePen.DashStyle == System.Drawing.Drawing2D.DashStyle.Dash); }
                set { linePen.DashStyle = (value) ? System.Drawing.Drawing2D.DashStyle.Dash : System.Drawing.Drawing2D.DashStyle.Solid; }
            }
            public System.Drawing.Brush TextBrush { get { return textBrush; } }

            public static float GetLineHeight(System.Drawing.Graphics gr, System.Drawing.Font font)
            {
                // Measures "0M" to get a height covering tall capitals and digits, then adds 2 as
                // spacing between lines.
                return gr.MeasureString("0M", font).Height + 2;
            }
            /// <summary>
            /// Style holds FontStyle names such as "Bold", joined by '|' or ','; names that match
            /// none are ignored, and no match gives Regular.
            /// </summary>
            public static System.Drawing.Font CreateFont(Font dFont)
            {
                // Regular is zero, so OR-ing matched styles onto it gives exactly the listed
                // styles.
                System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
                // GetNames and GetValues list FontStyle members in the same order, so index i in
                // one selects the matching value in the other.
                string[] fNames = System.Enum.GetNames(typeof(System.Drawing.FontStyle));
                // For example "Bold | Italic" splits into "Bold " and " Italic", each trimmed and
                // matched, giving Bold | Italic; a null Style is treated as empty and yields
                // Regular.
                foreach (string part in (dFont.Style ?? "").Split('|', ','))
                for (int i = 0; i < fNames.Length; i++)
                {
                    if (fNames[i] == part.Trim())
                    {
                        System.Array a1 = System.Enum.GetValues(typeof(System.Drawing.FontStyle));
                        fs |= (System.Drawing.FontStyle)System.Enum.ToObject(typeof(System.Drawing.FontStyle), a1.GetValue(i));
                        // After a match the search moves on to the next listed part.
                        break;
                    }
                }
                return new System.Drawing.Font(dFont.FamilyName, dFont.Size, fs);
            }

            public void SetGraphics(System.Drawing.Graphics gr)
            {
                // Replacing the Graphics does not remeasure cached fonts; their line heights stay
                // as measured with the earlier Graphics.
                this.gr = gr;
            }

            #region IPalette 成员


            /// <summary>
            /// 返回给定字体的行高度
            /// </summary>
            /// <param name="font"></param>
            public float GetLineHeight(Font font)
            {
                // Uses, and if needed adds to, the palette's font cache without changing the
                // current font.
                return getMatch(font).LineHeight;
            }

            #endregion
            private MyFont getMatch(Font dFont)
            {
                // Relies on the Font type's Equals to decide whether two descriptions are the same
                // font.
                for (int i = 0; i < fList.Count; i++)
                    if (fList[i].DFont.Equals(dFont))
                        return fList[i];
                // A miss creates the System.Drawing font and measures its line height with the
                // current Graphics before caching it.
                MyFont NFont = new MyFont(dFont, gr);
                fList.Add(NFont);
                return NFont;
            }
        }
    }
}
