/*
 * Defines four WinForms controls. DevicePictureBox draws an optional caption and a square on or
 * off image, picked by the value of a result field read through reflection. DeviceTimer draws a
 * device object's text, centred vertically. SectionTab keeps its tab pages in step with an
 * IDeviceArray and owner-draws close and add glyphs. ToolStripNumericUpDown hosts a
 * UserControlCulling in a tool strip and forwards its value changes. The two device controls share
 * a cycle: every property setter calls _buildGraphic, which first calls _resetGraphic to dispose
 * old brushes and bitmaps and then rebuilds them from getInitialLayer. Paint(gr, left, top) draws
 * onto an outside surface, while OnPaint uses the control's own.
 */
using System;
using System.ComponentModel; // attributes

//
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.CoreTypes; // CResult class

//
using System.ComponentModel.Design; // component testing class
using System.IO;//file resource object
using System.Reflection;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;

using System.Drawing;
using System.Drawing.Imaging; // ColorMatrix class
using System.Drawing.Drawing2D; // Matrix et al


//
namespace Mibedor.ICE.Desktop.Geometrics
{
    /// <summary>
    /// Shows a caption line above a square image; at runtime the image is bmpOn or bmpOff, chosen
    /// by the current field value.
    /// </summary>
    internal class DevicePictureBox : DeviceControl
    {
        #region Fields (10)

        /// <summary>
        /// Accessor of the result field shown by this control
        /// </summary>
        private System.Reflection.FieldInfo fld;
        /// stores value of the associated field
        private object fldValue;
        /// relative rectangle space available for image
        private System.Drawing.Rectangle inner;
        /// brush for text drawing
        private System.Drawing.SolidBrush sbTxt;
        /// height of one M character 
        private float htM;

        /// stores off LC image
        private Image imgOff, imgOn;
        /// stores sized off LC image
        private Bitmap bmpOff, bmpOn;


        /// <summary>
        /// A negative value means the caption is the control's Text; zero or more means the caption
        /// is looked up through Language.Name, except in design mode. It is exposed as ObjectID.
        /// </summary>
        private int languageID = -1;
        ///  designs to reflect default context
        private DeviceContext context = DeviceContext.Generic;
        ///  alignment of text
        private System.Drawing.ContentAlignment align = System.Drawing.ContentAlignment.MiddleLeft;


        #endregion

        #region ctors (2)

        public DevicePictureBox()
        {
        }

        public DevicePictureBox(IContainer container)
        {
            // Registers the control with the designer's container so that it is disposed along
            // with that container.
            container.Add(this);
        }

        #endregion

        #region Properties (5)

        public int ObjectID
        {
            get { return languageID; }
            // Each setter rebuilds the caption and the sized bitmaps at once, so setting several
            // properties in a row rebuilds once per property.
            set { languageID = value; _buildGraphic(); }
        }

        public DeviceContext Context
        {
            get { return context; }
            set { context = value; _buildGraphic(); }
        }

        public System.Drawing.ContentAlignment TextAlign
        {
            get { return align; }
            set { align = value; _buildGraphic(); }
        }

        public System.Drawing.Image OffImage
        {
            get { return imgOff; }
            set { imgOff = value; _buildGraphic(); }
        }

        public System.Drawing.Image OnImage
        {
            get { return imgOn; }
            set { imgOn = value; _buildGraphic(); }
        }

        #endregion

        #region Methods (
        //
        //
        // Public Methods 

        public void SetFieldValue(object val)
        {
            // Only stores the value; nothing is rebuilt or invalidated, so the new state shows at
            // the next paint.
            fldValue = val;
        }

        public void SetAccessor(System.Reflection.FieldInfo fi)
        {
            fld = fi;
            // Rebuilds even though the accessor does not affect layout, which also repaints the
            // control.
            _buildGraphic();
        }

        public override bool Initialize(IDeviceObject iObj)
        {
            // Takes the object's name as caption only when no language ID is set, and before the
            // base call, so the base sees the new Text.
            if (languageID < 0 && iObj != null)
            {
                Text = iObj.ObjectName;
            }
            base.Initialize(iObj);
            return didChange;
        }

        public override void RefreshOutput(ICoreResults res)
        {
            // Reads the field from the results object through reflection; without an accessor, the
            // value given to SetFieldValue stays.
            if (fld != null)
                fldValue = fld.GetValue(res);
        }

        public override void Paint(System.Drawing.Graphics gr, int left, int top)
        {
            // Adds the image area's offset inside the control to the caller's origin, so the same
            // method serves the control itself (0,0) and an outside surface.
            int bx = left + inner.X;
            int by = top + inner.Y;

            // The on/off choice needs a value and both sized bitmaps; otherwise control falls to
            // the branch below, which shows whichever single image exists.
            if (BackgroundImage != null && fldValue != null && bmpOff != null && bmpOn != null)
            {
                if (bmpOff != null && bmpOn != null)
                {
                    // Types not listed below (DateTime, objects, DBNull) leave this false, so they
                    // always show the off image.
                    bool valOn = false;//<- is zero by default. All other values at by default
                    TypeCode tc=Type.GetTypeCode(fldValue.GetType());
                    switch (tc)
                    {
                        case TypeCode.Boolean:
                            valOn=(bool)fldValue;
                            break;
                        case TypeCode.Char: //converts to ASCII value
                        case TypeCode.Byte:
                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                        case TypeCode.Int32:
                        case TypeCode.UInt32:
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                        case TypeCode.Single:
                        case TypeCode.Double:
                        case TypeCode.Decimal:
                        case TypeCode.String:
                            // The test is on text: 5 gives "5", which is on; 0 gives "0", which is
                            // off; 0.5 gives "0.5", which is off; -1 gives "-1", which is on; an
                            // empty string is on. A char is tested as its own one-character text,
                            // so only '0' is off.
                            valOn=!fldValue.ToString().StartsWith("0");
                            break;

                        default:
                            break;
                    }
                    
                    if (valOn)
                        gr.DrawImageUnscaled(bmpOn, bx, by);
                    else
                        gr.DrawImageUnscaled(bmpOff, bx, by);
                }
            }
            else if (BackgroundImage != null)
            {
                // The off image is preferred when no value is known.
                if(bmpOff!=null)
                    gr.DrawImageUnscaled(bmpOff, bx, by);
                else if(bmpOn!=null)
                    gr.DrawImageUnscaled(bmpOn, bx, by);
            }
        }

        /// <summary>
        /// Disposes each drawing resource and sets it to null, so the Paint paths skip it and
        /// repeated calls do no harm.
        /// </summary>
        protected override void _resetGraphic()
        {
            if (BackgroundImage != null)
                BackgroundImage.Dispose();
            BackgroundImage = null;


            if (sbTxt != null)
                sbTxt.Dispose();
            sbTxt = null;

            if (bmpOff != null)
                bmpOff.Dispose();
            bmpOff = null;

            if (bmpOn != null)
                bmpOn.Dispose();
            bmpOn = null;
        }

        protected override void _buildGraphic()
        {
            // erase old
            _resetGraphic();

            // refresh with new settings
            sbTxt = new System.Drawing.SolidBrush(ForeColor);
            // When no layer is returned, nothing is rebuilt and, after the reset above, Paint
            // draws nothing until a later rebuild succeeds.
            Graphics gr = getInitialLayer(this, out inner);
            if (gr != null)
            {
                // get height of m 
                htM = gr.MeasureString("M", Font).Height;

                string drawname = null;
                // Without a language ID the caption is Text; with one, design mode still shows
                // Text and runtime shows the translated name for the current context.
                if(languageID<0)
                {
                    if (!string.IsNullOrEmpty(Text))
                        drawname = Text;
                }
                else // needs translation
                    drawname = this.DesignMode 
                        ? Text 
                        : Language.Name(languageID, null, context); 

                // The caption is drawn at the top of the layer, and the image area then loses one
                // line height. Example: inner (0,0,40,60) with htM 14.7 gives htm 14 and inner
                // (0,14,40,46).
                if (!string.IsNullOrEmpty(drawname))
                {
                    _paintText(gr, 0, 0, drawname);
                    // update inner rectangle first
                    int htm = (int)htM;
                    inner = new System.Drawing.Rectangle(inner.X, inner.Y + htm, inner.Width, inner.Height - htm);
                }

                // work out image sizes
                int wi = Math.Min(inner.Height, inner.Width);
                // wi is the shorter side, so the bitmap is a square that fits. The shift is always
                // applied to X. Example: width 80, height 46 gives wi 46, hi 80, X += 40-23 = 17,
                // which centres the square horizontally.
                int hi = Math.Max(inner.Height, inner.Width);

                // center inside
                inner.X = inner.X + (hi / 2 - wi / 2);

                // Each bitmap is a scaled wi×wi copy; the source images stay owned by the caller
                // and are not disposed here.
                if (imgOff != null)
                    bmpOff = new System.Drawing.Bitmap(imgOff, wi, wi);
                // 
                if (imgOn != null)
                    bmpOn = new System.Drawing.Bitmap(imgOn, wi, wi);
                // The layer graphics is released here; the bitmaps it measured for are kept until
                // the next reset.
                gr.Dispose();
                Invalidate();
            }
        }

        #region Runtime window paint event handlers

        /// <summary>
        /// At runtime, with a background image set, the base background is skipped so Paint's
        /// output is not cleared.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (this.DesignMode || BackgroundImage == null)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // In design mode, or with no background image, the base paints first and then a static
            // image (off preferred) goes at the image area. Otherwise Paint chooses the image by
            // value.
            if (this.DesignMode || BackgroundImage == null)
            {
                base.OnPaint(e);

                // there seems to be some problem with drawimage unscaled because
                // left and top are not managed, so we have the usercontrols collect
                // these...
                if (bmpOff != null )
                    _paintImage(e.Graphics, bmpOff, inner.X, inner.Y);
                else if (bmpOn != null)
                    _paintImage(e.Graphics, bmpOn, inner.X, inner.Y);
            }
            else
                Paint(e.Graphics, 0, 0);
        }

        #endregion

        #region Paint helpers

        private void _paintImage(System.Drawing.Graphics gr, 
                                System.Drawing.Bitmap bmp,
                                int left, int top)
        {
            if (bmp != null)
                gr.DrawImageUnscaled(bmp, left, top);
        }

        /// <summary>
        /// Places the caption by TextAlign, horizontally first and then vertically; values outside
        /// the listed ones fall to left and to middle.
        /// </summary>
        private void _paintText(System.Drawing.Graphics gr,
                                    int left, int top,
                                    string txt)
        {
            if (!string.IsNullOrEmpty(txt))
            {
                if (sbTxt != null)
                {
                    SizeF szf = gr.MeasureString(txt, Font);

                    float xo, yo;
                    // Alignment uses the whole control less BorderWidth, not the image area.
                    // Example: Width 100, BorderWidth 2, text 30 wide, centred gives xo = 49 - 15
                    // = 34.
                    float width = (float)(Width - BorderWidth);
                    float height = (float)(Height - BorderWidth);

                    switch (align)
                    {
                        default:
                        case System.Drawing.ContentAlignment.TopLeft:
                        case System.Drawing.ContentAlignment.MiddleLeft:
                        case System.Drawing.ContentAlignment.BottomLeft:
                            xo = left + 2;
                            break;
                        case System.Drawing.ContentAlignment.TopCenter:
                        case System.Drawing.ContentAlignment.MiddleCenter:
                        case System.Drawing.ContentAlignment.BottomCenter:
                            xo = left + width / 2.0f - szf.Width / 2.0f;
                            break;
                        case System.Drawing.ContentAlignment.TopRight:
                        case System.Drawing.ContentAlignment.MiddleRight:
                        case System.Drawing.ContentAlignment.BottomRight:
                            xo = left + width - szf.Width;
                            break;
                    }
                    switch (align)
                    {
                        case System.Drawing.ContentAlignment.TopLeft:
                        case System.Drawing.ContentAlignment.TopCenter:
                        case System.Drawing.ContentAlignment.TopRight:
                            yo = top;
                            break;
                        default:
                        case System.Drawing.ContentAlignment.MiddleLeft:
                        case System.Drawing.ContentAlignment.MiddleCenter:
                        case System.Drawing.ContentAlignment.MiddleRight:
                            // Vertical placement uses the height of "M" taken in _buildGraphic,
                            // not the measured height of this text.
                            yo = top + height / 2.0f - htM / 2.0f;
                            break;
                        case System.Drawing.ContentAlignment.BottomLeft:
                        case System.Drawing.ContentAlignment.BottomCenter:
                        case System.Drawing.ContentAlignment.BottomRight:
                            yo = top +height -  htM ;
                            break;
                    }
                    gr.DrawString(txt, Font, sbTxt, xo, yo);
                }
            }
        }
        #endregion



        #endregion
    }

    /// <summary>
    /// Shows a duration text taken from the device object at each paint; before any object is set,
    /// it shows a zero duration.
    /// </summary>
    internal class DeviceTimer : DeviceControl
    {

        private System.Drawing.SolidBrush bText = null;
        /// <summary>
        /// Vertical offset that centres the text, computed in _buildGraphic.
        /// </summary>
        private float yOfs = 0.0f;


        public DeviceTimer()
        {
        }

        public DeviceTimer(IContainer container)
        {
            container.Add(this);
        }

        // overrides
        public override bool Initialize(IDeviceObject iObj)
        {
            // The base call comes first, so the base sees the old Text; the object's ToString then
            // becomes Text.
            base.Initialize(iObj);
            if (iObj != null)
                Text = iObj.ToString();
            return didChange;
        }

        /// <summary>
        /// Left empty because Paint reads devObj.Text directly each time.
        /// </summary>
        public override void RefreshOutput(ICoreResults res)
        {
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            string duration = devObj == null ? "0:00.00" : devObj.Text;

            // Draws only when a background image exists; since OnPaint always routes here, without
            // one the control shows just its background.
            if (BackgroundImage != null)
            {
                float xo = left;
                float yo = top + yOfs;
                gr.DrawString(duration, Font, bText, xo, yo);
            }
        }

        protected override void _resetGraphic()
        {
            if (BackgroundImage != null)
                BackgroundImage.Dispose();
            BackgroundImage = null;

            if (bText != null)
                bText.Dispose();
            bText = null;
        }

        protected override void _buildGraphic()
        {
            // erase old
            _resetGraphic();

            // build new
            bText = new System.Drawing.SolidBrush(ForeColor);

            Rectangle rc;
            Graphics gr = getInitialLayer(this, out rc);
            if (gr != null)
            {
                // Despite its name, wd is the height of "00". Example: rc.Height 30 and text
                // height 18 give gap 12 and yOfs 6; text taller than rc gives a negative offset.
                float wd = gr.MeasureString("00", Font).Height;
                float gap = ((float)rc.Height - wd);
                yOfs = gap / 2.0f; // center vertically
            }

            // Invalidates even when no layer was returned, unlike DevicePictureBox.
            Invalidate();
        }

        #region Runtime window paint event handlers

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (this.DesignMode || BackgroundImage == null)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Paint(e.Graphics, 0, 0);
        }

        #endregion


    }

    /// <summary>
    /// Tab control with one page per array item, each holding the viewer the callback returns. When
    /// the array allows more items, a trailing empty page serves as the "+" add tab. A click on a
    /// page's close area removes the item.
    /// </summary>
    internal class SectionTab : System.Windows.Forms.TabControl
    {

        #region Properties (1)
        /// <summary>
        /// Returns the viewer for one item; null stops page creation in UpdateContent.
        /// </summary>
        public delegate Control OnGetViewer(int itemIndex, IDeviceArray pIArray);



        #endregion

        #region Fields (7)

        private IDeviceArray iArray = null;
        private OnGetViewer getViewCallback = null;
        
        private System.Drawing.Image imgClose = null;
        private System.Drawing.Image imgNew = null;
        /// <summary>
        /// Set up on the first OnDrawItem from tab 0's height; backBy is the strip at a tab's right
        /// edge that counts as the close button.
        /// </summary>
        private System.Drawing.RectangleF imageRect;
        private float imageRectPadding;
        private float backBy;

        /// <summary>
        /// Guards against re-entry: UpdateContent and OnMouseDown do nothing while a rebuild or
        /// removal is under way.
        /// </summary>
        private bool isSuspended = false;
        /// <summary>
        /// Set while a click adds an item; if UpdateContent runs meanwhile, it selects the tab just
        /// before the "+" tab.
        /// </summary>
        private bool isAddLocal = false;
        #endregion

        #region Constructors (1)


        public SectionTab()
        {
            // Owner drawing routes tab painting to OnDrawItem; the padding widens tabs to leave
            // room for the glyph.
            DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            Padding = new Point(18, 0);
        }
        #endregion

        #region Methods (4)

        // Public Methods (1) 

        public void RegisterHandler(OnGetViewer getCallback)
        {
            getViewCallback = getCallback;
        }

        public void UpdateContent(IDeviceObject pIObj, IDeviceArray pIArray)
        {
            // The array is stored even when the rebuild below is skipped.
            iArray = pIArray;
            if (! isSuspended)
            {
                // Rebuilds only when no object is given or the object belongs to the array's
                // section; pIArray must be non-null whenever pIObj is.
                if (pIObj == null || pIObj.Section.SectionID == pIArray.Section.SectionID)
                {
                    isSuspended = true;
                    this.SuspendLayout();
                    if (iArray != null && getViewCallback != null)
                    {
                        // remove left over bank
                        if (TabCount>0 && TabPages[this.TabCount - 1].Controls.Count == 0)
                            TabPages.RemoveAt(TabCount - 1);

                        int idxSel = SelectedIndex;
                        //kill fast as possible
                        while (TabCount > iArray.Count)
                            TabPages.RemoveAt(TabCount- 1);
                        // add slow
                        while (TabCount < iArray.Count)
                            if (! _doGetPage(TabCount))
                                break;
                        // update localisation
                        foreach (TabPage tp in TabPages)
                            _updateLanguage(tp);

                        // update selected index
                        if (TabPages.Count < 1)
                            SelectedIndex = -1;
                        else if (idxSel < 0)
                            SelectedIndex = 0;
                        else if (idxSel >= TabPages.Count)
                            SelectedIndex = TabPages.Count - 1;
                        else
                            SelectedIndex = idxSel;
                        
                        // add empty tab
                        if (TabCount < iArray.Length)
                            TabPages.Add(string.Empty);
                    }
                    else
                        TabPages.Clear();
                    this.ResumeLayout();
                    isSuspended = false;
                }
                // Example: after an add that leaves 4 item pages plus "+", that is 5 tabs, so
                // index 3 is selected.
                if (isAddLocal)
                    if (TabCount > 2)
                        SelectedIndex = TabCount - 2;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!isSuspended)
            {
                if (iArray != null)
                {
                    int tabIndex = _getTabFromMousePosition(e.Location);
                    if (tabIndex >= 0)
                    {
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        { // add or remove tab, hit test depends on tab width
                            // Only pages with a viewer can be removed, and only by a click inside
                            // backBy of the tab's right edge. Example: right edge 200 and backBy
                            // 18 means X of 182 or more.
                            if (TabPages[tabIndex].Controls.Count > 0) // remove page from array!
                            {
                                Rectangle hitRect = GetTabRect(tabIndex);
                                float x = (float)hitRect.Right - backBy;
                                if (e.X >= x)
                                {
                                    // BeginUpdate is paired with EndUpdate in finally, and
                                    // isSuspended is cleared there too, so a failed removal, which
                                    // is posted, still leaves both states reset.
                                    iArray.App.BeginUpdate();
                                    isSuspended = true;
                                    try
                                    {
                                        iArray.RemoveAt(tabIndex);
                                        TabPages.RemoveAt(tabIndex);
                                    }
                                    catch (Exception ex)
                                    {
                                        Program.PostException(ex, true);
                                    }
                                    finally
                                    {
                                        
                                        isSuspended = false;
                                        iArray.App.EndUpdate(iArray);
                                    }
                                }
                            }
                            else if (iArray.CanAddItem && getViewCallback!=null) // add page to static array
                            {
                                iArray.App.BeginUpdate();
                                isAddLocal = true;
                                try
                                {
                                    iArray.Add();
                                }
                                catch (Exception ex)
                                {
                                    Program.PostException(ex, true);
                                }
                                finally
                                {
                                    iArray.App.EndUpdate(iArray);
                                    iArray.Update();
                                    isAddLocal = false;
                                }
                            }
                        }
                        else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        {
                            // A right click selects only real item pages.
                            if (TabPages[tabIndex].Controls.Count > 0)
                                SelectedIndex = tabIndex;
                        }
                    }
                }
            }
            // Always called, so the base click handling also runs after any add or remove.
            base.OnMouseDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Sizes the glyph once to 80% of tab height. Example: height 20 gives wd 16, padding
            // 2, backBy 18.
            if (imgClose == null)
            {
                Rectangle rc0 = GetTabRect(0);
                // locally resize image!!
                float wd = (float)rc0.Height * 0.8f;

                // work out where to place this mother
                imageRectPadding = ((float)rc0.Height - wd) / 2.0f;
                backBy = wd + imageRectPadding;

                imageRect = new System.Drawing.RectangleF(0, 0, wd, wd);

                // load resources
                imgClose = Mibedor.ICE.Properties.Resources.fileclose;
                imgNew = Mibedor.ICE.Properties.Resources.filenew;
            }
            if (e.Index < TabPages.Count)
            {
                float x = e.Bounds.X;
                // The vertical middle of the tab, later raised by part of the text height.
                float y = e.Bounds.Y + e.Bounds.Height / 2; // middle sensing


                string text;
                // An empty page shows "+" with the new-file icon just to its right.
                if (TabPages[e.Index].Controls.Count == 0) // spoof tab
                {
                    text = "+";
                    SizeF sfOfs = e.Graphics.MeasureString(text, this.Font);
                    imageRect.Location = new PointF(x+sfOfs.Width+2, e.Bounds.Y + imageRectPadding);

                    e.Graphics.DrawImage(imgNew, imageRect);
                    y -= e.Graphics.MeasureString(text, this.Font).Height / 2.0f;
                    e.Graphics.DrawString(text, this.Font, Brushes.DarkGray, x, y);
                }
                else
                {
                    text = TabPages[e.Index].Text;
                    // Raised by a third, not half, of the text height.
                    y -= e.Graphics.MeasureString(text, this.Font).Height / 3.0f;

                    // The selected tab gets a filled background and white text, and its icon moves
                    // 2 px further left and one more padding down.
                    if (e.Index == SelectedIndex)
                    {
                        e.Graphics.FillRectangle(Brushes.CadetBlue, e.Bounds);
                        imageRect.Location = new PointF((float)e.Bounds.Right - (backBy + 2), e.Bounds.Y + imageRectPadding*2);
                        e.Graphics.DrawImage(imgClose, imageRect);
                        e.Graphics.DrawString(text, this.Font, Brushes.White, x+2, y);
                    }
                    else
                    {
                        imageRect.Location = new PointF((float)e.Bounds.Right - (backBy), e.Bounds.Y + imageRectPadding);
                        e.Graphics.DrawImage(imgClose, imageRect);
                        e.Graphics.DrawString(text, this.Font, Brushes.Black, x, y);
                    }
                }
            }
        }

        // Private Methods (3) 

        private bool _doGetPage(int pageIndex)
        {
            // Creates one page for the index; the caption is padded with spaces to widen the tab
            // for the close icon.
            Control ctl = getViewCallback(pageIndex, iArray);
            if (ctl != null)
            {
                TabPage tp = new TabPage(string.Format("{0}           ", ctl.Text));
                ctl.Dock = System.Windows.Forms.DockStyle.Fill;
                tp.Controls.Add(ctl);
                TabPages.Add(tp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the whole control tree, telling every control that supports it about the language
        /// change through the array's application.
        /// </summary>
        private void _updateLanguage(Control ctrl)
        {
            if (ctrl is Desktop.DbControls.IObjectDatabaseCompliant)
                ((Desktop.DbControls.IObjectDatabaseCompliant)ctrl).OnLanguageChange(iArray.App);

            foreach (Control ct in ctrl.Controls)
                _updateLanguage(ct);
        }

        /// <summary>
        /// Returns the first tab whose rectangle holds the point, or -1 when none does.
        /// </summary>
        private int _getTabFromMousePosition(Point location)
        {
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(location))
                    return i;
            return -1;
        }
        #endregion

    }



    /// <summary>
    /// Improved numeric updown for tool stripping
    /// </summary>
    internal class ToolStripNumericUpDown : ToolStripControlHost
    {

        #region Constructors (1)


        /// <summary>
        /// Hosts a new UserControlCulling; the rest of the class reaches it through myInstance.
        /// </summary>
        public ToolStripNumericUpDown()
            : base(new UserControlCulling())
        {

        }
        #endregion

        #region Methods (5)

        // Protected Methods (2) 

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            // myInstance is set only here, so the members below do nothing until the host has
            // subscribed its control.
            this.myInstance = control as UserControlCulling;
            if (myInstance != null)
                this.myInstance.UpDownController.ValueChanged
                    += new EventHandler(ToolStripNumericUpDown_ValueChanged);

        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            // Detaches the handler but keeps myInstance, so ObjectID and OnLanguageChange still
            // reach the control.
            if (myInstance != null)
                this.myInstance.UpDownController.ValueChanged
                    -=new EventHandler(ToolStripNumericUpDown_ValueChanged);
        }

        private void ToolStripNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Changes made in SetLimits are not reported to the callback.
            if (!isLoading)
            {
                if (myInstance != null && onValueChanged != null)
                {
                    // Convert.ToInt32 on a decimal rounds to nearest, ties to even, so 2.5 becomes
                    // 2.
                    int v = Convert.ToInt32(myInstance.UpDownController.Value);
                    onValueChanged(v);
                }
            }
        }

        // Public Methods (3) 


        public int ObjectID
        {
            // Returns -1 while no control is hosted.
            get { return this.myInstance == null ? -1 : this.myInstance.ObjectID; }
            set { if (this.myInstance != null) this.myInstance.ObjectID = value; }
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            if (myInstance != null)
                myInstance.OnLanguageChange(pIApp);
        }





        /// <summary>
        /// One callback only; each RegisterCallback replaces the previous one.
        /// </summary>
        private ToolStripNumericUpDown.OnValueChanged onValueChanged;
        public delegate void OnValueChanged(int newValue);

        public void RegisterCallback(OnValueChanged callback)
        {
            onValueChanged = callback;
        }

        public void SetLimits(int minValue, int maxValue,int value)
        {
            // Mutes the callback while limits and value change; finally clears the flag even after
            // an exception.
            isLoading = true;
            try
            {
                if (myInstance != null)
                {
                    NumericUpDown nud = myInstance.UpDownController;
                    // Minimum, Maximum and Value are set inside BeginInit/EndInit, and Value is
                    // set again after EndInit so it is applied under the final limits. Any
                    // exception is posted rather than thrown.
                    nud.BeginInit();
                    nud.Minimum = Convert.ToDecimal(minValue);
                    nud.Maximum = Convert.ToDecimal(maxValue);
                    nud.Value = Convert.ToDecimal(value);
                    nud.EndInit();
                    nud.Value = Convert.ToDecimal(value);
                }
            }
            catch (Exception ex)
            {                
                Program.PostException(ex, true);
            }
            finally
            { 
                isLoading = false; 
            }
        }

        #endregion
        private UserControlCulling myInstance ;
        private bool isLoading = false;
    } // class
}
