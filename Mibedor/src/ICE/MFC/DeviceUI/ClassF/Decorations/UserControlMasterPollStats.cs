/*
 * Draws live counters and register values for each Modbus master poll and Modbus control onto a
 * double-buffered area below the tool strip, and can append each update as a CSV row. On resize
 * and on content change, _updateSurface paints the static labels onto a bitmap and records in
 * groups where each poll's or control's four counters and values go. Each
 * OnReceiveAnalysisCoreDataUpdate copies that bitmap into the buffer, draws current values into
 * the recorded rectangles, renders, and writes a row while logging is on. Double-clicking a value
 * cell opens a register dialog when its protocol allows control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
	/// <summary>
	/// ICE3000 Diagnostics User Control for Master (CLIENT) Modbus polling.
	/// </summary>
	/// <remarks>
	/// <p>Modbus Master Data Logger to CSV File</p>
	/// </remarks>
	class UserControlMasterPollStats : UserControl
	{
        /// <summary>
        /// Starting y of the layout inside the surface bitmap, which already begins below the tool
        /// strip; column wraps return y to this value.
        /// </summary>
        const int functionBarOffset = 27;

		/// <summary>
		/// Off-screen buffer over the area below the tool strip; null until the first resize that
		/// gives that area at least 10 pixels in both dimensions, and painting uses the base
		/// behavior until then.
		/// </summary>
		BufferedGraphics grafx;
		Font titleFont;
        ToolStrip toolStrip1;
        ToolStripButton toolStripButtonLogger;
        ToolStripLabel toolStripLabel1;
        Devices.IDeviceApplication iApp = null;
        /// <summary>
        /// Set by OnResize; while true, the existing buffer and bitmap are kept rather than
        /// rebuilt.
        /// </summary>
        bool minimized = true;
        /// <summary>
        /// Holds the static titles and labels; its pixel (0,0) is drawn at client point (0,
        /// surfaceTop).
        /// </summary>
        Bitmap surface = null;
        /// <summary>
        /// One entry per poll followed by one per control, in layout order; entry i is drawn with
        /// PollStats[i].
        /// </summary>
        RegisterGrouping[] groups = null;
        /// <summary>
        /// Non-null exactly while logging, which IsLogging reports.
        /// </summary>
        StreamWriter loggerFile = null;
        /// <summary>
        /// Reused for the header and every CSV row and cleared before each use.
        /// </summary>
        StringBuilder strBuilder = new StringBuilder();
        /// <summary>
        /// Client y where the surface starts, taken from the bottom of the tool strip.
        /// </summary>
        int surfaceTop = 0;

        private System.ComponentModel.IContainer components = null;

		public UserControlMasterPollStats()
		{
			InitializeComponent();
			titleFont = new Font(Font, FontStyle.Italic | FontStyle.Bold);
		}

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The render area is the client area minus the tool strip; for example a 792x647
            // control with a 25-pixel strip gives a 792x622 buffer and bitmap.
            surfaceTop = toolStrip1.ClientRectangle.Bottom;
            int heightFix = ClientRectangle.Height-surfaceTop;
            Rectangle renderRect = new Rectangle(0, surfaceTop, ClientRectangle.Width, heightFix);
            minimized = renderRect.Width < 10 || renderRect.Height < 10;
            if (minimized == false)
            {
                // The old buffer and bitmap are released before new ones of the new size are made.
                if (grafx != null)
                    grafx.Dispose();
                grafx = null;
                if (surface != null)
                    surface.Dispose();
                surface = null;

                BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
                bgc.MaximumBuffer = renderRect.Size;
                // The buffer is allocated over the render rectangle in client coordinates, which
                // is why the bitmap is later drawn at (0, surfaceTop).
                grafx = bgc.Allocate(CreateGraphics(), renderRect);
                grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                surface = new Bitmap(renderRect.Width, renderRect.Height);
                // The layout is rebuilt because column wrapping depends on the new bitmap height.
                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Once the buffer exists, the base background paint is skipped because the buffer
            // covers that area.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaint(e);
            else if (surface != null)
            {
                // A repaint restores only the static bitmap; values reappear with the next data
                // update.
                grafx.Graphics.DrawImageUnscaled(surface, 0, surfaceTop);
                grafx.Render();
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (groups == null)
                return;

            // Converted to client coordinates, less the tool strip height, to match the value
            // rectangles, which are laid out from the surface's origin.
            var mPt = PointToClient(Cursor.Position);
            var fPt = new PointF(mPt.X, mPt.Y - surfaceTop);

            for (int i = 0; i < groups.Length; i++)
            {
                // Only poll groups are hit-tested; control groups have a null ModbusPoll.
                // Rectangle j was laid out for item j of the poll's Array, so the same index
                // selects the register.
                if (groups[i].ModbusPoll != null)
                {
                    for (int j = 0; j < groups[i].RegisterData.Length; j++)
                    {
                        if (groups[i].RegisterData[j].Contains(fPt))
                        {
                            var regObj = groups[i].ModbusPoll.Array[j];
                            // A dialog opens only for registers that CanControl accepts; in either
                            // case the search of this group stops at the first matching rectangle.
                            if (ProtocolCategories.CanControl(regObj.Protocol, regObj.Alias))
                            {
                                var dKey = regObj.App.CreateKey(0, (uint)regObj.Ordinal);
                                // Non-boolean values give an unchecked state, and the text is
                                // formatted as on screen, so booleans appear as language names.
                                bool isCheck = regObj.Value is bool ? (bool)regObj.Value : false;
                                string value = RegisterGrouping.Format(regObj.Value);
                                Mibedor.ICE.MFC.UserForms.Decorations.FormDialogModbusRegister form;
                                form = new UserForms.Decorations.FormDialogModbusRegister(dKey, regObj, isCheck, value);
                                form.Show(this);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the application only; the layout is built on the next resize or OnContentChanged.
        /// </summary>
        public void OnContentLoad(IDeviceApplication pIApp)
        {
            iApp = pIApp;
        }

        public void OnContentChanged(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            // Rebuilds the layout for the new application; if no bitmap exists yet this only
            // clears groups.
            _updateSurface();
        }

        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsF iRes)
        {
            // Nothing is drawn or logged until a resize has created both the buffer and the
            // bitmap.
            if (grafx != null && surface != null)
            {
                grafx.Graphics.DrawImageUnscaled(surface, 0, surfaceTop);
                if (iApp != null && groups != null)
                {
                    TDeviceArray<IMasterPollStats> aStats = iRes.PollStats;

                    // Group rectangles are relative to the surface, so this shift places them
                    // below the tool strip, and it is undone afterwards.
                    grafx.Graphics.TranslateTransform(0, surfaceTop);
                    for (int i = 0; i < groups.Length; i++)
                    {
                        // Stats are read by group index, so PollStats is paired with the layout
                        // order: polls first, then controls.
                        IMasterPollStats pStat = aStats[i];
                        groups[i].Render(grafx.Graphics, Font, pStat, iRes.Datablob);
                    }
                    grafx.Graphics.TranslateTransform(0, -surfaceTop);
                }
                grafx.Render();
                if (loggerFile != null && iApp != null && groups != null)
                {
                    DateTime dt = DateTime.Now;
                    // Each row begins with the quoted local date and time, followed by every poll
                    // register value.
                    strBuilder.Remove(0, strBuilder.Length);
                    strBuilder.AppendFormat("\"{0} {1}\",", dt.ToLongDateString(), dt.ToLongTimeString());

                    for (int i = 0; i < groups.Length; i++)
                        groups[i].Render(strBuilder, iRes.Datablob);

                    // Drops the trailing comma left by the last field.
                    strBuilder.Remove(strBuilder.Length - 1, 1);

                    loggerFile.WriteLine(strBuilder.ToString());
                }
            }
        }

        public bool IsLogging { get { return loggerFile != null; } }
        /// <summary>
        /// Closes the file, ignores a failure of the following Dispose, and resets the button text;
        /// when not logging it only resets the text.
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
        /// Opens logName for appending. A header of Date plus every poll register's ObjectName is
        /// written only when the file did not exist, so its columns line up with the rows from
        /// Render(StringBuilder). Any exception is posted through Program.PostException and leaves
        /// loggerFile null.
        /// </summary>
        void startLogger(string logName)
        {
            try
            {
                bool header = System.IO.File.Exists(logName);

                loggerFile = new System.IO.StreamWriter(logName, true);
                if (!header)
                {
                    strBuilder.Remove(0, strBuilder.Length);
                    strBuilder.Append("Date,");
                    // Only poll registers get header columns, matching rows in which controls
                    // contribute no fields.
                    IModbusMasterRead masterRead = iApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    for (int i = 0; i < masterRead.Polls.Count; i++)
                    {
                        IModbusRead r = masterRead.Polls[i];
                        for (int j = 0; j < r.Array.Count; j++)
                            strBuilder.AppendFormat("{0},", r.Array[j].ObjectName);
                    }
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                    loggerFile.WriteLine(strBuilder.ToString());
                }
            }
            catch (Exception ex)
            {
                Program.PostException(ex, true);
                loggerFile = null;
            }
        }

        /// <summary>
        /// Clears groups and, when both an application and a bitmap exist, repaints the bitmap
        /// black and lays out every poll and then every control from the top down, starting a new
        /// column when a register row would reach the bottom.
        /// </summary>
        private void _updateSurface()
        {
            groups = null;
            if (iApp != null && surface != null)
            {
                using (Graphics gr = Graphics.FromImage(surface))
                {
                    gr.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
                    // The height of M serves as the row height for the whole layout.
                    SizeF reFont = gr.MeasureString("M", Font);

                    IModbusMasterRead mRead = iApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    IModbusMasterWrite mWrite = iApp[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;

                    int gCount = 0;
                    if (mRead != null)
                        gCount += mRead.Polls.Count;
                    if (mWrite != null)
                        gCount += mWrite.Controls.Count;

                    // Sized to the combined count of polls and controls, so k fills every slot.
                    groups = new RegisterGrouping[gCount];

                    // Label widths are measured once and shared by every group's title row.
                    float wPollFrag = gr.MeasureString(Language.Name(470), Font).Width;
                    float wSlaveFrag = gr.MeasureString(Language.Name(473), Font).Width;
                    float wResultFrag = gr.MeasureString(Language.Name(472), Font).Width;
                    float wErrorLastFrag = gr.MeasureString(Language.Name(474), Font).Width;

                    // Each counter cell fits a ten-digit number plus 2 pixels.
                    float wValue = gr.MeasureString("4294967296", Font).Width + 2;

                    float x = 1;
                    float y = functionBarOffset;
                    int k = 0;

                    if (mRead != null)
                    {
                        for (int i = 0; i < mRead.Polls.Count; i++)
                        {
                            IModbusRead r = mRead.Polls[i];
                            gr.DrawString(r.Name, titleFont, Brushes.CadetBlue, x, y);
                            y += reFont.Height + 5;

                            // Each counter cell follows its label: with label widths Lp and Ls,
                            // cell 0 starts at x+Lp and cell 1 at x+Lp+wValue+2+Ls, and so on for
                            // the other two.
                            RectangleF[] ratitle = new RectangleF[4];
                            float mx = x;

                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, mx, y);
                            mx += wPollFrag;
                            ratitle[0] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, mx, y);
                            mx += wSlaveFrag;
                            ratitle[1] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, mx, y);
                            mx += wResultFrag;
                            ratitle[2] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, mx, y);
                            mx += wErrorLastFrag;
                            ratitle[3] = new RectangleF(mx, y, wValue, reFont.Height);
                            y += reFont.Height;

                            RectangleF[] ra = new RectangleF[r.Array.Count];

                            // Register names are right-aligned against ax, a quarter of the title
                            // row's width to the right of x; each value cell starts at ax and is
                            // 1.5 value widths wide.
                            float wAlias = (mx - x) * .25f;
                            float ax = x + wAlias;
                            for (int j = 0; j < ra.Length; j++)
                            {
                                string alias = r.Array[j].ObjectName;
                                float aw = gr.MeasureString(alias, Font).Width + 2;
                                gr.DrawString(alias, Font, Brushes.Wheat, ax - aw, y);
                                ra[j] = new RectangleF(ax, y, wValue * 1.5f, reFont.Height);
                                y += reFont.Height;
                                // When the next row would reach the bitmap bottom, layout restarts
                                // at the top in a new column just right of the last counter cell.
                                if (y + reFont.Height >= surface.Height)
                                {
                                    y = functionBarOffset;
                                    x = ratitle[3].Right + 2;
                                    ax = x + wAlias;
                                }
                            }

                            groups[k++] = new RegisterGrouping(r, ratitle, ra);
                        }
                    }

                    if (mWrite != null)
                    {
                        // Controls use the same title row but have a single value cell labelled
                        // with the control's ObjectName.
                        for (int c = 0; c < mWrite.Controls.Count; c++)
                        {
                            var r = mWrite.Controls[c];
                            gr.DrawString(r.Name, titleFont, Brushes.CadetBlue, x, y);
                            y += reFont.Height + 5;

                            RectangleF[] ratitle = new RectangleF[4];
                            float mx = x;

                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, mx, y);
                            mx += wPollFrag;
                            ratitle[0] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, mx, y);
                            mx += wSlaveFrag;
                            ratitle[1] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, mx, y);
                            mx += wResultFrag;
                            ratitle[2] = new RectangleF(mx, y, wValue, reFont.Height);
                            mx += wValue + 2;

                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, mx, y);
                            mx += wErrorLastFrag;
                            ratitle[3] = new RectangleF(mx, y, wValue, reFont.Height);
                            y += reFont.Height;

                            RectangleF[] ra = new RectangleF[1];

                            float wAlias = (mx - x) * .25f;
                            float ax = x + wAlias;
                            for (int j = 0; j < ra.Length; j++)
                            {
                                string alias = r.ObjectName;
                                float aw = gr.MeasureString(alias, Font).Width + 2;
                                gr.DrawString(alias, Font, Brushes.Wheat, ax - aw, y);
                                ra[j] = new RectangleF(ax, y, wValue * 1.5f, reFont.Height);
                                y += reFont.Height;
                                if (y + reFont.Height >= surface.Height)
                                {
                                    y = functionBarOffset;
                                    x = ratitle[3].Right + 2;
                                    ax = x + wAlias;
                                }
                            }

                            groups[k++] = new RegisterGrouping(r, ratitle, ra);
                        }
                    }
                }
            }
        }

        private void toolStripButtonLogger_Click(object sender, EventArgs e)
        {
            // Toggles logging; a new log starts only while CommAPI.PortIsOnline is true, using a
            // file picked in an open dialog that also accepts names of files that do not exist
            // yet.
            if (loggerFile != null)
                StopLogging();
            else if (CommAPI.PortIsOnline)
            {
                var ofd = new OpenFileDialog();
                ofd.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "CSV", ".csv");
                ofd.CheckFileExists = false;
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    startLogger(ofd.FileName);
                    toolStripLabel1.Text = Path.GetFileNameWithoutExtension(ofd.FileName);
                    toolStripButtonLogger.Text = "Stop Logger";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonLogger = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLogger,
            this.toolStripLabel1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(792, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonLogger
            // 
            this.toolStripButtonLogger.Image = global::Mibedor.ICE.MFC.Properties.Resources.xls;
            this.toolStripButtonLogger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLogger.Name = "toolStripButtonLogger";
            this.toolStripButtonLogger.Size = new System.Drawing.Size(91, 22);
            this.toolStripButtonLogger.Text = "Start Logger";
            this.toolStripButtonLogger.ToolTipText = "Start Modbus Data Logger";
            this.toolStripButtonLogger.Click += new System.EventHandler(this.toolStripButtonLogger_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 22);
            // 
            // UserControlMasterPollStats
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.toolStrip1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "UserControlMasterPollStats";
            this.Size = new System.Drawing.Size(792, 647);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds one poll or one control, with the other left null, plus the surface rectangles for
        /// its four counters and for its values.
        /// </summary>
        struct RegisterGrouping
        {
            public IModbusRead ModbusPoll;
            public IModbusControl ModbusControl;
            public RectangleF[] TitleData;
            public RectangleF[] RegisterData;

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

            public void Render(Graphics gr, Font font, IMasterPollStats stats, DTBytes blob)
            {
                // Results Statistics
                Brush alignBrush = stats.ConsecutiveFails < 2 ? Brushes.LawnGreen : Brushes.WhiteSmoke;

                gr.DrawString(stats.Total.ToString(), font, alignBrush,
                    TitleData[0]);
                gr.DrawString(stats.NoResponse.ToString(), font, alignBrush,
                    TitleData[1]);
                gr.DrawString(stats.BadData.ToString(), font, alignBrush,
                    TitleData[2]);
                gr.DrawString(stats.ConsecutiveFails.ToString(), font, alignBrush,
                    TitleData[3]);

                if (ModbusPoll != null)
                {
                    for (int i = 0; i < RegisterData.Length; i++)
                    {
                        string strValue;
                        // A register that fails to parse shows its index in an error text, and the
                        // remaining values are still drawn.
                        try { strValue = Format(ModbusPoll.Array[i].Parse(blob)); }
                        catch { strValue = string.Format("Error on {0}", i); }
                        gr.DrawString(strValue, font, alignBrush, RegisterData[i]);
                    }
                }
                else if(ModbusControl != null)
                {
                    // A control shows the text of its Va member rather than a value parsed from
                    // the blob.
                    string strValue = ModbusControl.Va.Text;
                    gr.DrawString(strValue, font, alignBrush, RegisterData[0]);
                }
            }

            /// <summary>
            /// Appends one comma-terminated field per poll register; controls append nothing.
            /// </summary>
            public void Render(StringBuilder sb, DTBytes blob)
            {
                if (ModbusPoll != null)
                {
                    for (int i = 0; i < RegisterData.Length; i++)
                    {
                        string strValue;
                        try { strValue = Format(ModbusPoll.Array[i].Parse(blob)); }
                        catch { strValue = string.Format("Error on {0}", i); }
                        sb.AppendFormat("{0},", strValue);
                    }
                }
            }

            public static string Format(object obj)
            {
                // Booleans map to one of two language strings by value; every other value uses
                // ToString.
                if (obj is bool)
                    return Language.Name((bool)obj == false ? 265 : 266);
                return obj.ToString();
            }
        }
    }
}
