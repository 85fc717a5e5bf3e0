/*
 * Shows Modbus master polling statistics and register values on a black double-buffered area below
 * a toolstrip, and can append each update to a CSV file. _updateSurface draws the static titles
 * and labels once onto a bitmap and records, in one RegisterGrouping per read poll and per write
 * control, the rectangles where live numbers go. OnReceiveAnalysisCoreDataUpdate copies that
 * bitmap into the buffer, then draws counters and values into the recorded rectangles. OnResize
 * reallocates the buffer and bitmap and rebuilds the layout, as does OnContentChanged.
 * Double-clicking a controllable register value opens an edit dialog for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal class UserControlMasterPollStats : UserControl
    {
        /// <summary>
        /// Layout and source for one group: the constructors set exactly one of ModbusPoll or
        /// ModbusControl and leave the other null, and Render checks them in that order.
        /// </summary>
        struct RegisterGrouping
        {
            public IModbusRead ModbusPoll;
            public IModbusControl ModbusControl;
            public RectangleF[]         TitleData;
            public RectangleF[]         RegisterData;

            public RegisterGrouping(IModbusRead pIPoll, RectangleF[] tDat, RectangleF[] rDat)
            {
                ModbusPoll = pIPoll;
                ModbusControl = null;
                TitleData = tDat;
                RegisterData = rDat;
            }
            public RegisterGrouping(IModbusControl pIPoll, RectangleF[] tDat, RectangleF[] rDat)
            {
                ModbusPoll = null;
                ModbusControl = pIPoll;
                TitleData = tDat;
                RegisterData = rDat;
            }

            /// <summary>
            /// TitleData slots 0 to 3 hold Total, NoResponse, BadData and ConsecutiveFails. The
            /// brush is green while ConsecutiveFails is 0 or 1 and turns white smoke from 2 on.
            /// </summary>
            public void Render(Graphics gr, Font font, IMasterPollStats stats, DTBytes blob)
            {
                Brush brush = (stats.ConsecutiveFails < 2) ? Brushes.LawnGreen : Brushes.WhiteSmoke;
                gr.DrawString(stats.Total.ToString(), font, brush, TitleData[0]);
                gr.DrawString(stats.NoResponse.ToString(), font, brush, TitleData[1]);
                gr.DrawString(stats.BadData.ToString(), font, brush, TitleData[2]);
                gr.DrawString(stats.ConsecutiveFails.ToString(), font, brush, TitleData[3]);

                if (ModbusPoll != null)
                {
                    // One value per RegisterData rectangle, parsed from the blob by the register
                    // at the same index in ModbusPoll.Array. An exception only replaces that one
                    // value with "Error on i", so the rest of the group still draws.
                    for (int i = 0; i < RegisterData.Length; i++)
                    {
                        string value;
                        try { value = Format(ModbusPoll.Array[i].Parse(blob)); }
                        catch { value = String.Format("Error on {0}", i); }

                        gr.DrawString(value, font, brush, RegisterData[i]);
                    }
                }
                else if (ModbusControl != null)
                {
                    // A control group has a single value rectangle and shows the control's current
                    // text rather than parsing the blob.
                    string value = ModbusControl.Va.Text;
                    gr.DrawString(value, font, brush, RegisterData[0]);
                }
            }

            /// <summary>
            /// CSV form of the poll values: each value is followed by a comma, and the caller
            /// removes the final one. Control groups append nothing.
            /// </summary>
            public void Render(StringBuilder sb, DTBytes blob)
            {
                if (ModbusPoll != null)
                {
                    for (int i = 0; i < RegisterData.Length; i++)
                    {
                        string value;
                        try { value = Format(ModbusPoll.Array[i].Parse(blob)); }
                        catch { value = String.Format("Error on {0}", i); }

                        sb.AppendFormat("{0},", value);
                    }
                }
            }

            /// <summary>
            /// Booleans become localized text through Language.Name. A null argument throws on
            /// ToString, which Render's catch turns into the error text.
            /// </summary>
            static public string Format(object obj)
            {
                if (obj is bool)
                    return Language.Name((bool)obj ? 266 : 265);

                return obj.ToString();
            }
        }

        /// <summary>
        /// Screen buffer for the area below the toolstrip; allocated in OnResize and drawn into by
        /// OnPaint and the data update.
        /// </summary>
        BufferedGraphics    grafx;
        IDeviceApplication  iApp = null;

        /// <summary>
        /// Set when the drawable area is under 10 pixels in either direction; the old buffer and
        /// bitmap are then left in place.
        /// </summary>
        bool                minimized = true;
        /// <summary>
        /// Static background of titles and labels, drawn by _updateSurface and copied under each
        /// live update.
        /// </summary>
        Bitmap              surface = null;
        /// <summary>
        /// Null until a layout is built. Poll groups come first, then control groups, and the order
        /// must match the PollStats array indices.
        /// </summary>
        RegisterGrouping[]  groups = null;
        Font                titleFont;

        /// <summary>
        /// Non-null exactly while logging is active.
        /// </summary>
        System.IO.StreamWriter      loggerFile = null;
        /// <summary>
        /// Reused for both the CSV header and each data row; it is cleared before each use.
        /// </summary>
        StringBuilder               strBuilder = new StringBuilder();
        /// <summary>
        /// Y offset of the drawing area: the toolstrip's height. Group rectangles are in bitmap
        /// coordinates and need this shift on screen.
        /// </summary>
        int surfaceTop = 0;

        private ToolStrip           toolStrip1;
        private ToolStripButton     toolStripButtonLogger;
        private ToolStripLabel      toolStripLabel1;
        private IContainer          components = null;

        public UserControlMasterPollStats()
        {
            InitializeComponent();
            titleFont = new Font(Font, FontStyle.Bold | FontStyle.Italic);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Example: a 792 by 647 control with a 25-pixel toolstrip gives a 792 by 622 area
            // starting at y = 25.
            surfaceTop = toolStrip1.ClientRectangle.Bottom;

            int height = ClientRectangle.Height - surfaceTop;
            Rectangle rect = new Rectangle(0, surfaceTop, ClientRectangle.Width, height);

            minimized = (rect.Width < 10) || (rect.Height < 10);
            if (!minimized)
            {
                // The old buffer and bitmap are disposed before new ones of the new size are made,
                // because both are sized to the area.
                if (grafx != null)
                    grafx.Dispose();
                grafx = null;

                if (surface != null)
                    surface.Dispose();
                surface = null;

                BufferedGraphicsContext context = BufferedGraphicsManager.Current;
                context.MaximumBuffer = rect.Size;
                grafx = context.Allocate(this.CreateGraphics(), rect);
                grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                surface = new Bitmap(rect.Width, rect.Height);

                _updateSurface();
            }
        }

        /// <summary>
        /// Once the buffer exists it covers the area, so the default background paint is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaint(e);
            else
            {
                if (surface != null)
                {
                    // Only the static bitmap is restored here; live values reappear on the next
                    // data update.
                    grafx.Graphics.DrawImageUnscaled(surface, 0, toolStrip1.Bottom);

                    grafx.Render();
                }
            }
        }

        /// <summary>
        /// Maps the cursor into bitmap coordinates by subtracting surfaceTop, then hit-tests only
        /// the value rectangles of poll groups. The first hit in a group ends that group's search.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (groups == null)
                return;

            Point pt = PointToClient(Cursor.Position);
            PointF fpt = new PointF(pt.X, pt.Y - surfaceTop);

            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i].ModbusPoll != null)
                {
                    for (int j = 0; j < groups[i].RegisterData.Length; j++)
                    {
                        if (groups[i].RegisterData[j].Contains(fpt))
                        {
                            // --- Parse
                            IRegisterAlias alias = groups[i].ModbusPoll.Array[j];
                            // The dialog opens only for registers that ProtocolCategories reports
                            // as controllable. It is modeless, with this control as owner, and
                            // gets the current value as a bool (false for non-bool values) plus
                            // its formatted text.
                            if (ProtocolCategories.CanControl(alias.Protocol, alias.Alias))
                            {
                                uint key = alias.App.CreateKey(0, (uint)alias.Ordinal);
                                bool val = (alias.Value is bool) ? (bool)alias.Value : false;
                                string str = RegisterGrouping.Format(alias.Value);
                                FormDialogModbusRegister form = new FormDialogModbusRegister(key, alias, val, str);
                                form.Show(this);
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Toggles logging. Starting needs the port online; CheckFileExists is off so that a new
        /// file name can be chosen.
        /// </summary>
        private void toolStripButtonLogger_Click(object sender, EventArgs e)
        {
            if (loggerFile != null)
                StopLogging();

            else if (CommAPI.PortIsOnline)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = String.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "CSV", ".csv");
                dlg.CheckFileExists = false;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    startLogger(dlg.FileName);

                    toolStripLabel1.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
                    toolStripButtonLogger.Text = "Stop Logger";
                }
            }
        }

        #region Content Notifications
        /// <summary>
        /// Only stores the application; the layout is built on the next resize or content change.
        /// </summary>
        public void OnContentLoad(IDeviceApplication pIApp)
        {
            iApp = pIApp;
        }

        public void OnContentChanged(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateSurface();
        }
        #endregion

        /// <summary>
        /// Called once per data update. The bitmap copy erases the previous values, and the groups
        /// then draw the new ones.
        /// </summary>
        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE iRes)
        {
            if (grafx != null && surface != null)
            {
                grafx.Graphics.DrawImageUnscaled(surface, 0, surfaceTop);

                if (iApp != null && groups != null)
                {
                    TDeviceArray<IMasterPollStats> data = iRes.PollStats;
                    // Shifts drawing down by the toolstrip height so that group rectangles, stored
                    // in bitmap coordinates, land below it; the shift is undone after the loop.
                    grafx.Graphics.TranslateTransform(0, surfaceTop);
                    for (int i = 0; i < groups.Length; i++)
                    {
                        // Group i reads stats entry i, so the group order (polls, then controls)
                        // must match the stats array.
                        IMasterPollStats stats = data[i];
                        groups[i].Render(grafx.Graphics, Font, stats, iRes.Datablob);
                    }
                    grafx.Graphics.TranslateTransform(0, -surfaceTop);
                }

                grafx.Render();

                if (loggerFile != null && iApp != null && groups != null)
                {
                    DateTime now = DateTime.Now;
                    strBuilder.Remove(0, strBuilder.Length);
                    // The timestamp is quoted because long date strings can contain commas, which
                    // would otherwise split the CSV column.
                    strBuilder.AppendFormat("\"{0} {1}\",", now.ToLongDateString(), now.ToLongTimeString());

                    for (int i = 0; i < groups.Length; i++)
                        if (groups[i].ModbusPoll != null)
                            groups[i].Render(strBuilder, iRes.Datablob);

                    // Removes the trailing comma. The timestamp's comma is always there, so at
                    // least one character exists to remove.
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                    loggerFile.WriteLine(strBuilder.ToString());
                }
            }
        }

        #region Data Logger
        public bool IsLogging
        {
            get { return (loggerFile != null); }
        }

        /// <summary>
        /// Close flushes the file. A failure in the Dispose that follows is ignored. The button
        /// text is reset even when no logging was active.
        /// </summary>
        public void StopLogging()
        {
            if (loggerFile != null)
            {
                loggerFile.Close();
                try { loggerFile.Dispose(); }
                catch { }
            }
            loggerFile = null;
            toolStripButtonLogger.Text = "Start Logger";
        }

        /// <summary>
        /// Opens the file in append mode and writes a header only if the file did not exist before,
        /// so appending to an old log adds no second header. Header columns are "Date" then every
        /// register name of every poll, in the same order as the row values. Any failure is posted
        /// and logging stays off.
        /// </summary>
        private void startLogger(String logName)
        {
            try
            {
                bool exists = File.Exists(logName);
                loggerFile = new StreamWriter(logName, true);

                if (!exists)
                {
                    strBuilder.Remove(0, strBuilder.Length);
                    strBuilder.Append("Date,");
                    IModbusMasterRead rmb = iApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    for (int i = 0; i < rmb.Polls.Count; i++)
                    {
                        IModbusRead read = rmb.Polls[i];
                        for (int j = 0; j < read.Array.Count; j++)
                            strBuilder.AppendFormat("{0},", read.Array[j].ObjectName);
                    }
                    // Drops the trailing comma; with no registers this removes the comma after
                    // "Date".
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                    loggerFile.WriteLine(strBuilder.ToString());
                }
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
                loggerFile = null;
            }
        }
        #endregion

        /// <summary>
        /// Clears groups first, so that without an application or bitmap no stale layout stays in
        /// use. It then redraws the bitmap and rebuilds one group per poll followed by one per
        /// control.
        /// </summary>
        void _updateSurface()
        {
            groups = null;
            if (iApp != null && surface != null)
            {
                using (Graphics gr = Graphics.FromImage(surface))
                {
                    // --- Clear
                    gr.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

                    // The height of "M" sets the height of every row and cell.
                    SizeF sizeM = gr.MeasureString("M", Font);

                    // --- Measure
                    IModbusMasterRead rm = iApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    IModbusMasterWrite wm = iApp[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
                    int num = 0;
                    if (rm != null) num += rm.Polls.Count;
                    if (wm != null) num += wm.Controls.Count;

                    groups = new RegisterGrouping[num];
                    float regNameW = gr.MeasureString(Language.Name(470), Font).Width;
                    float successW = gr.MeasureString(Language.Name(473), Font).Width;
                    float failW    = gr.MeasureString(Language.Name(472), Font).Width;
                    float badDataW = gr.MeasureString(Language.Name(474), Font).Width;
                    // A ten-digit sample string plus 2 pixels sets the width of each count cell.
                    float countW   = gr.MeasureString("4294967296", Font).Width + 2;

                    float x = 1;
                    float y = 1;
                    int j = 0;

                    // Each poll gets a title line, then a header row alternating four labels and
                    // four count cells. Example with x = 1, label width 60 and count width 70:
                    // cell 0 starts at 61, and the next label starts at 61 + 70 + 2 = 133.
                    if (rm != null)
                    {
                        for (int i = 0; i < rm.Polls.Count; i++)
                        {
                            IModbusRead read = rm.Polls[i];
                            gr.DrawString(read.Name, titleFont, Brushes.CadetBlue, x, y);
                            y += sizeM.Height + 5;

                            RectangleF[] dataRects = new RectangleF[4];
                            float dx = x;
                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, dx, y);
                            dx += regNameW;
                            dataRects[0] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, dx, y);
                            dx += successW;
                            dataRects[1] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, dx, y);
                            dx += failW;

                            dataRects[2] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, dx, y);
                            dx += badDataW;
                            dataRects[3] = new RectangleF(dx, y, countW, sizeM.Height);

                            y += sizeM.Height;
                            RectangleF[] rects = new RectangleF[read.Array.Count];
                            // Register values start a quarter of the header row's width to the
                            // right of x, and each name is right-aligned to end 2 pixels before
                            // that point. For example, a header spanning 400 pixels puts values at
                            // x + 100.
                            float adjust = (dx - x) * 0.25f;
                            float vx = x + adjust;
                            for (int m = 0; m < rects.Length; m++)
                            {
                                string alias = read.Array[m].ObjectName;
                                float tw = gr.MeasureString(alias, Font).Width + 2;
                                gr.DrawString(alias, Font, Brushes.Wheat, vx - tw, y);

                                // Value cells are 1.5 times the count width, so they can hold
                                // wider text than the counters.
                                rects[m] = new RectangleF(vx, y, countW * 1.5f, sizeM.Height);
                                y += sizeM.Height;
                                // When the next row would reach the bottom, layout wraps to a new
                                // column at the top, right of this group's last count cell. The
                                // changed x also carries over to the groups that follow.
                                if (y + sizeM.Height >= surface.Height)
                                {
                                    y = 1;
                                    x = dataRects[3].Right + 2;
                                    vx = x + adjust;
                                }
                            }

                            groups[j++] = new RegisterGrouping(read, dataRects, rects);
                        }
                    }

                    // Controls use the same header layout but only one value row, labeled with the
                    // control's object name.
                    if (wm != null)
                    {
                        for (int i = 0; i < wm.Controls.Count; i++)
                        {
                            IModbusControl control = wm.Controls[i];
                            gr.DrawString(control.Name, titleFont, Brushes.CadetBlue, x, y);
                            y += sizeM.Height + 5;

                            RectangleF[] dataRects = new RectangleF[4];
                            float dx = x;
                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, dx, y);
                            dx += regNameW;
                            dataRects[0] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, dx, y);
                            dx += successW;
                            dataRects[1] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, dx, y);
                            dx += failW;

                            dataRects[2] = new RectangleF(dx, y, countW, sizeM.Height);

                            dx += countW + 2;
                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, dx, y);
                            dx += badDataW;
                            dataRects[3] = new RectangleF(dx, y, countW, sizeM.Height);

                            y += sizeM.Height;
                            RectangleF[] rects = new RectangleF[1];
                            float adjust = (dx - x) * 0.25f;
                            float vx = x + adjust;
                            for (int m = 0; m < rects.Length; m++)
                            {
                                string alias = control.ObjectName;
                                float tw = gr.MeasureString(alias, Font).Width + 2;
                                gr.DrawString(alias, Font, Brushes.Wheat, vx - tw, y);

                                rects[m] = new RectangleF(vx, y, countW * 1.5f, sizeM.Height);
                                y += sizeM.Height;
                                if (y + sizeM.Height >= surface.Height)
                                {
                                    y = 1;
                                    x = dataRects[3].Right + 2;
                                    vx = x + adjust;
                                }
                            }

                            groups[j++] = new RegisterGrouping(control, dataRects, rects);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonLogger = new ToolStripButton();
            this.toolStripLabel1 = new ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this.toolStrip1.BackColor = Color.Transparent;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonLogger,
                this.toolStripLabel1});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(792, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            //
            // toolStripButtonLogger
            //
            this.toolStripButtonLogger.Image = Properties.Resources.xls;
            this.toolStripButtonLogger.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonLogger.Name = "toolStripButtonLogger";
            this.toolStripButtonLogger.Size = new Size(91, 22);
            this.toolStripButtonLogger.Text = "Start Logger";
            this.toolStripButtonLogger.ToolTipText = "Start Modbus Data Logger";
            this.toolStripButtonLogger.Click += new EventHandler(this.toolStripButtonLogger_Click);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(0, 22);
            //
            // UserControlMasterPollStats
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.toolStrip1);
            this.ForeColor = Color.White;
            this.Name = "UserControlMasterPollStats";
            this.Size = new Size(792, 647);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
