/*
 * Draws a live status board of Modbus master polls and controls onto a double-buffered control.
 * _updateSurface paints the static text (group titles, stat captions, register names) once onto a
 * bitmap and records, per group, the rectangles where live values go. Each data update copies that
 * bitmap into the screen buffer, has every group draw its stats and register values into its
 * rectangles, then renders the buffer. OnResize must allocate the buffer and bitmap, and
 * OnContentChanged must supply the application, before anything beyond the black background
 * appears; double-clicking a value opens a register dialog when the register can be controlled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Mibedor.ICE;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Devices.Abstract;
using Mibedor.ICE.UserForms;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    #region Symbol: UserControlMasterPollStats - The modbus is grand!
    [SymbolAttribute("CA231CC7-CB95-43D9-A0AD-1E3523784CD6")]
    internal class UserControlMasterPollStats : UserControl
    {
        #region Structure: RegisterGrouping
        /// <summary>
        /// One laid-out block on the board; each constructor sets exactly one of ModbusPoll or
        /// ModbusControl and leaves the other null, which is how Render and OnDoubleClick tell the
        /// two kinds apart. TitleData always has four rectangles for the total, no-response,
        /// bad-data and consecutive-fail counts, and RegisterData has one rectangle per register
        /// for a poll or a single one for a control.
        /// </summary>
        private struct RegisterGrouping
        {
            #region fields
            //
            public IModbusRead ModbusPoll;
            public IModbusControl ModbusControl;
            //
            public RectangleF[] TitleData;
            public RectangleF[] RegisterData;
            #endregion

            #region fabrication
            //
            public RegisterGrouping(IModbusRead pIPoll, RectangleF[] tDat, RectangleF[] rDat)
            {
                ModbusPoll = pIPoll;
                ModbusControl = null;
                TitleData = tDat;
                RegisterData = rDat;
            }
            //
            public RegisterGrouping(IModbusControl pIPoll, RectangleF[] tDat, RectangleF[] rDat)
            {
                ModbusPoll = null;
                ModbusControl = pIPoll;
                TitleData = tDat;
                RegisterData = rDat;
            }
            #endregion

            #region methods
            //
            public void Render(Graphics gr, Font font, IMasterPollStats stats, DTBytes blob)
            {
                // Values of a group with zero or one consecutive failure are drawn green; from two
                // failures on, the whole group, counters and register values, switches to the
                // neutral colour.
                Brush br = stats.ConsecutiveFails < 2 ? Brushes.LawnGreen : Brushes.WhiteSmoke;         // lawngreen instead of lime, better reading...
                gr.DrawString(stats.Total.ToString(), font, br, TitleData[0]);
                gr.DrawString(stats.NoResponse.ToString(), font, br, TitleData[1]);
                gr.DrawString(stats.BadData.ToString(), font, br, TitleData[2]);
                gr.DrawString(stats.ConsecutiveFails.ToString(), font, br, TitleData[3]);
                //
                if (ModbusPoll != null)
                {
                    // Register i is drawn into RegisterData[i], so this relies on RegisterData
                    // having been sized from the same poll's Array.Count in _updateSurface.
                    for (int i = 0; i < RegisterData.Length; i++)
                    {
                        string strng;
                        //
                        try
                        {
                            // Any exception while parsing one register from the data blob is
                            // caught, so a single bad register shows an error text in its slot
                            // without stopping the rest of the group from drawing.
                            strng = Format(ModbusPoll.Array[i].Parse(blob));
                        }
                        catch
                        {
                            strng = string.Format("Error on {0}", i);
                        }
                        //
                        gr.DrawString(strng, font, br, RegisterData[i]);
                    }
                }
                else if (ModbusControl != null)
                {
                    // A control group has no per-register parsing; it shows the text of its Va
                    // value in its only value rectangle.
                    string strng = ModbusControl.Va.Text;
                    gr.DrawString(strng, font, br, RegisterData[0]);
                }
            }

            //[2021-Apr-22] created for use by the onDoubleClick method
            public static string Format(object obj)
            {
                // Booleans become a localized word from the language table, false giving entry 265
                // and true 266; every other value falls back to its ToString.
                if (obj is bool)
                    return Language.Name(!(bool)obj ? 265 : 266);
                //
                else
                    return obj.ToString();
            }
            #endregion
        }
        #endregion

        #region fields
        //Buffer related
        private bool minimized = true;
        /// <summary>
        /// Screen buffer sized to the client area; rebuilt on each resize and used by both OnPaint
        /// and data updates.
        /// </summary>
        private BufferedGraphics grafx;
        /// <summary>
        /// Bitmap holding only the static labels; it is copied over the buffer first on every paint
        /// and update, so old values are erased before new ones are drawn.
        /// </summary>
        private Bitmap surface = null;
        private IDeviceApplication iApp = null;
        //
        private RegisterGrouping[] groups;
        /// <summary>
        /// Created once from the control's font at construction, so later changes to Font do not
        /// reach the group titles.
        /// </summary>
        private Font titleFont;
        //
        private System.ComponentModel.IContainer components = null;
        #endregion
        
        #region fabrication

        public UserControlMasterPollStats()
        {
            InitializeComponent();
            titleFont = new Font(Font, FontStyle.Bold | FontStyle.Italic);
        }
        #endregion

        #region overrides
        //
        protected override void OnResize(EventArgs e)
        {
		    base.OnResize (e);
		    //..
            Rectangle rect = ClientRectangle;
            // A client area under 10 pixels on either side skips reallocation and keeps the
            // previous buffer and bitmap.
            minimized = rect.Width < 10 || rect.Height < 10;
            if (!minimized)
            {
                if (grafx != null) grafx.Dispose();
                grafx = null;

                if (surface != null) surface.Dispose();
                surface = null;

                BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
                bgc.MaximumBuffer = rect.Size;
                // The buffer is tied to a Graphics created for this control and to the current
                // client rectangle; it must be rebuilt when the size changes, since it is drawn at
                // a fixed size.
                grafx = bgc.Allocate(CreateGraphics(), rect);
                grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                // The static bitmap is recreated at the new size, and _updateSurface redraws it,
                // because the column wrapping depends on the surface height.
                surface = new Bitmap(rect.Width, rect.Height);
                _updateSurface();						// Does the right thing when not visible.
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Once a buffer exists the background is not erased, since OnPaint covers the whole
            // client area with the bitmap.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaint(e);
			else if (surface != null) {
                // A repaint shows the static layout only; live values are drawn again at the next
                // data update.
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
				grafx.Render();
			}
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e); //raises the double click event

            if (groups == null)
                return;

            // The cursor position is read at handling time and turned into client coordinates so
            // it can be compared with the stored value rectangles.
            Point clnt = PointToClient(Cursor.Position); //offset from window position


            PointF point = new PointF(clnt.X, clnt.Y);
            // Only poll groups are hit-tested; control groups are skipped. The break leaves only
            // the register loop of the current group, and the outer loop goes on checking the
            // remaining groups.
            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i].ModbusPoll != null)
                {
                    for (int j = 0; j < groups[i].RegisterData.Length; j++)
                        if (groups[i].RegisterData[j].Contains(point))
                        {
                            IRegisterAlias alias = groups[i].ModbusPoll.Array[j];
                            //We can control this register
                            if (ProtocolCategories.CanControl(alias.Protocol, alias.Alias))
                            {
                                // The dialog receives a key built from the register's ordinal, the
                                // current value as a bool (false for any non-bool value) and its
                                // display text from Format.
                                uint key = alias.App.CreateKey(0, (uint)alias.Ordinal);
                                bool current = (alias.Value is bool) ? (bool)alias.Value : false;
                                string data = RegisterGrouping.Format(alias.Value);
                                FormDialogModbusRegister form = new FormDialogModbusRegister(key, alias, current, data);
                                form.Show(this);
                            }
                            break;
                        }
                }
            }
        }
        #endregion

        #region registered IDeviceContentE_NE
        //
        public void OnContentLoad(IDeviceApplication pIApp)
        {
            // Loading only stores the application; the layout is not built until OnContentChanged
            // or a resize calls _updateSurface.
            iApp = pIApp;
        }
        //
        public void OnContentChanged(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateSurface();
        }
        #endregion

        #region registered IDeviceDispatchE_NE
        //
        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE iRes)
        {
            // Updates arriving before the first usable resize are ignored, because neither buffer
            // exists yet.
            if (grafx != null && surface != null)
            {
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
                //
                if (iApp != null && groups != null)
                {
                    // Stats are taken by group position, so the PollStats array is expected to
                    // follow the same order as groups: polls first, then controls.
                    TDeviceArray<IMasterPollStats> arr = iRes.PollStats;
                    for (int i = 0; i < groups.Length; i++)
                    {
                        IMasterPollStats ps = arr[i];
                        groups[i].Render(grafx.Graphics, this.Font, ps, iRes.Datablob);
                    }
                }
                //
                grafx.Render();
            }
        }
        #endregion

        #region method: _updateSurface
        void _updateSurface()
        {
            // With no application or no bitmap nothing is drawn and groups keeps its earlier
            // value, which may still be null.
            if (iApp != null && surface != null)
            {
                using (Graphics gr = Graphics.FromImage(surface))
                {
                    gr.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
                    // The height of "M" is used as the row height for every line of text on the
                    // board.
                    SizeF hgt = gr.MeasureString("M", Font);
                    //
                    IModbusMasterRead rd = iApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    IModbusMasterWrite wr = iApp[SectionCode.Setup_Modbus_Controls] as IModbusMasterWrite;
                    int counter = 0;
                    if (rd != null) counter += rd.Polls.Count;
                    if (wr != null) counter += wr.Controls.Count;
                    // Example: 3 polls and 2 controls give 5 groups, with indices 0 to 2 for the
                    // polls and 3 and 4 for the controls.
                    this.groups = new RegisterGrouping[counter];
                    //
                    float width1 = gr.MeasureString(Language.Name(470), Font).Width;      // #470 is language code for "Master Poll |"
                    float width2 = gr.MeasureString(Language.Name(473), Font).Width;      // #473 is language code for "No Response |"
                    float width3 = gr.MeasureString(Language.Name(472), Font).Width;      // #472 is language code for "Bad Response |"
                    float width4 = gr.MeasureString(Language.Name(474), Font).Width;      // #474 is language code for "Consecutive Fails |"
                    float width5 = gr.MeasureString("4294967296", Font).Width + 2;        // uint32.MAX + something for padding
                    // xo and yo carry over from group to group, so each new group continues in the
                    // current column beneath the one before.
                    float xo = 1;                                                       // Left most position of the sections.
                    float yo = 1;                                                       // Remaining vertical height.

                    //Construction pass 
                    int groupcounter = 0;
                    if (rd != null)
                    {
                        for (int i = 0; i < rd.Polls.Count; i++)
                        {
                            IModbusRead pr = rd.Polls[i];
                            gr.DrawString(pr.Name, titleFont, Brushes.CadetBlue, xo, yo);
                            // A title takes one row plus 5 pixels; with a 13-pixel row the stats
                            // line starts 18 pixels below the title.
                            yo += hgt.Height + 5;
                            //
                            RectangleF[] tlst = new RectangleF[4];
                            float xi = xo;
                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, xi, yo);              // #470 is language code for "Master Poll |"
                            xi += width1;
                            // Each caption is followed by a value box as wide as the widest
                            // counter text, then 2 pixels of spacing before the next caption.
                            tlst[0] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, xi, yo);              // #473 is language code for "No Response |"
                            xi += width2;
                            tlst[1] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, xi, yo);              // #472 is language code for "Bad Response |"
                            xi += width3;
                            tlst[2] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, xi, yo);              // #474 is language code for "Consecutive Fails |"
                            xi += width4;
                            tlst[3] = new RectangleF(xi, yo, width5, hgt.Height);
                            yo += hgt.Height;
                            //..
                            RectangleF[] rlst = new RectangleF[pr.Array.Count];
                            float xe = (xi - xo) * 0.25f;
                            float xj = xo + xe;
                            for (int j = 0; j < rlst.Length; j++)
                            {
                                string strng = pr.Array[j].ObjectName;
                                float width = gr.MeasureString(strng, Font).Width + 2;
                                gr.DrawString(strng, Font, Brushes.Wheat, xj - width, yo);
                                // Value boxes are one and a half counter widths wide, leaving room
                                // for longer formatted values.
                                rlst[j] = new RectangleF(xj, yo, width5 * 1.5f, hgt.Height);
                                yo += hgt.Height;
                                //..
                                if (yo + hgt.Height >= surface.Height)
                                {
                                    yo = 1;
                                    xo = tlst[3].Right + 2;
                                    xj = xo + xe;
                                }
                            }
                            //..
                            this.groups[groupcounter++] = new RegisterGrouping(pr, tlst, rlst);
                        }
                    }
                    //
                    if (wr != null)
                    {
                        // Control groups use the same header layout as poll groups, with one
                        // register row showing the control's object name.
                        for (int i = 0; i < wr.Controls.Count; i++)
                        {
                            IModbusControl cr = wr.Controls[i];
                            gr.DrawString(cr.Name, titleFont, Brushes.CadetBlue, xo, yo);
                            yo += hgt.Height + 5;
                            //
                            RectangleF[] tlst = new RectangleF[4];
                            float xi = xo;
                            gr.DrawString(Language.Name(470), Font, Brushes.Wheat, xi, yo);              // #470 is language code for "Master Poll |"
                            xi += width1;
                            tlst[0] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(473), Font, Brushes.Wheat, xi, yo);              // #473 is language code for "No Response |"
                            xi += width2;
                            tlst[1] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(472), Font, Brushes.Wheat, xi, yo);              // #472 is language code for "Bad Response |"
                            xi += width3;
                            tlst[2] = new RectangleF(xi, yo, width5, hgt.Height);
                            xi += width5 + 2;
                            gr.DrawString(Language.Name(474), Font, Brushes.Wheat, xi, yo);              // #474 is language code for "Consecutive Fails |"
                            xi += width4;
                            tlst[3] = new RectangleF(xi, yo, width5, hgt.Height);
                            yo += hgt.Height;
                            //..
                            RectangleF[] rlst = new RectangleF[1];
                            float xe = (xi - xo) * 0.25f;
                            float xj = xo + xe;
                            for (int j = 0; j < rlst.Length; j++)
                            {
                                string strng = cr.ObjectName;
                                float width = gr.MeasureString(strng, Font).Width + 2;
                                gr.DrawString(strng, Font, Brushes.Wheat, xj - width, yo);
                                // The control's single value box is filled from the control's Va
                                // text in Render.
                                rlst[j] = new RectangleF(xj, yo, width5 * 1.5f, hgt.Height);
                                yo += hgt.Height;
                                //..
                                if (yo + hgt.Height >= surface.Height)
                                {
                                    yo = 1;
                                    xo = tlst[3].Right + 2;
                                    xj = xo + xe;
                                }
                            }
                            //..
                            this.groups[groupcounter++] = new RegisterGrouping(cr, tlst, rlst);
                        }
                    }
                }
            }
        }
        #endregion

        #region Microsoft stuff
        //
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here before the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: black background, white text and a default size of 792 by 647.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlMasterPollStats
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "UserControlMasterPollStats";
            this.Size = new System.Drawing.Size(792, 647);
            this.ResumeLayout(false);
        }
        #endregion
    }
    #endregion
}
