/*
 * Shows a caption and one of two images, chosen by a value read through reflection from a results
 * object. Setting the ObjectID, Context, TextAlign, OffImage or OnImage property, or calling
 * SetAccessor, rebuilds the cached graphics. The rebuild frees the old brush and bitmaps, gets a
 * base layer from getInitialLayer, and draws the caption onto that layer. It then moves the image
 * area below the caption, centres a square in it and scales both images to that square.
 * RefreshOutput stores the current field value, and Paint uses it to choose between the on and off
 * bitmap.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Summary description for DevicePictureBox.
    /// </summary>
    /// 
    internal class DevicePictureBox : DeviceControl
    {
        /// <summary>
        /// A negative value means no language entry: Initialize then uses the device object's name
        /// as the caption, and _buildGraphic draws Text instead of a looked-up name.
        /// </summary>
        private int languageID = -1;                // device language ID or -1
        private DeviceContext context = DeviceContext.Hybrid;

        private ContentAlignment align = ContentAlignment.MiddleLeft;

        /// <summary>
        /// Read by RefreshOutput into fldValue; while null, fldValue keeps whatever SetFieldValue
        /// last stored.
        /// </summary>
        private System.Reflection.FieldInfo fld;    // device field accessor
        private object fldValue;                    // device field accessor value
        /// <summary>
        /// Image area relative to the control; after a build it is the top-left of the centred
        /// square, below any caption row.
        /// </summary>
        private Rectangle inner;

        private SolidBrush sbTxt;
        /// <summary>
        /// Height of "M" in the current Font, used both as the caption row height and for vertical
        /// text placement.
        /// </summary>
        float htM;

        Image imgOff, imgOn;
        /// <summary>
        /// Copies of imgOff/imgOn scaled to the square side; this control disposes them in
        /// _resetGraphic, while the source images are not disposed here.
        /// </summary>
        Bitmap bmpOff, bmpOn;

        public int ObjectID { get { return languageID; } set { languageID = value; _buildGraphic(); } }
        public DeviceContext Context { get { return context; } set { context = value; _buildGraphic(); } }

        public ContentAlignment TextAlign { get { return align; } set { align = value; _buildGraphic(); } }
        public Image OffImage { get { return imgOff; } set { imgOff = value; _buildGraphic(); } }
        public Image OnImage { get { return imgOn; } set { imgOn = value; _buildGraphic(); } }

        //========================================================  

        public DevicePictureBox() { }
        /// <summary>
        /// Registers the control with a designer container so it is disposed with it.
        /// </summary>
        public DevicePictureBox(System.ComponentModel.IContainer container) { container.Add(this); }

        /// <summary>
        /// Stores a value without rebuilding; it is used on the next Paint.
        /// </summary>
        public void SetFieldValue(object val) { fldValue = val; }
        public void SetAccessor(FieldInfo fi) { fld = fi; _buildGraphic(); }

        public override bool Initialize(IDeviceObject iObj)
        {
            // The name is assigned before base.Initialize, so the base sees the caption already
            // set.
            if((languageID < 0) && (iObj != null)) Text = iObj.ObjectName;
            base.Initialize(iObj);

            return didChange;
        }

        public override void RefreshOutput(ICoreResults res)
        {
            // Reflection needs res to be an instance of the field's declaring type; when no
            // accessor is set the previous value is kept.
            if (fld != null) fldValue = fld.GetValue(res);
        }

        //========================================================  
        //  device renderer methods
        //
        public override void Paint(Graphics gr, int left, int top)
        {
            // Offsets the image square by the caller's origin, so the same bitmaps can be drawn
            // onto another surface.
            int ix = left + inner.X;
            int iy = top + inner.Y;

            // The on/off choice is made only when a reading exists, the layer was built and both
            // images exist; else the off image is shown (or the on image if there is no off image).
            if ((BackgroundImage != null) && (fldValue != null) && (bmpOff != null) && (bmpOn != null))
            {
                if ((bmpOff != null) && (bmpOn != null))
                {
                    bool onImg = false;
                    // Booleans are used directly; numeric and string values are judged by their
                    // text: 0 gives "0" (off), 0.5 gives "0.5" (off), 5 or -1 give on, and an
                    // empty string gives on. Type codes not listed, such as DateTime or Object,
                    // leave the off image.
                    switch (Type.GetTypeCode(fldValue.GetType()))
                    {
                        case TypeCode.Boolean: onImg = (bool)fldValue; break;
                        case TypeCode.Char:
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
                        case TypeCode.String: onImg = !fldValue.ToString().StartsWith("0"); break;
                    }

                    // DrawImageUnscaled keeps the bitmap size, which already matches the square
                    // built in _buildGraphic.
                    if (onImg) gr.DrawImageUnscaled(bmpOn, ix, iy);
                    else gr.DrawImageUnscaled(bmpOff, ix, iy);
                }
            }
            else if (BackgroundImage != null)
            {
                // Off is preferred; the on image is drawn only when there is no off image.
                if (bmpOff != null) gr.DrawImageUnscaled(bmpOff, ix, iy);
                else if (bmpOn != null) gr.DrawImageUnscaled(bmpOn, ix, iy);
            }
        }

        protected override void _resetGraphic()
        {
            // Each resource is disposed before its reference is dropped, so repeated rebuilds do
            // not hold GDI handles.
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;

            if (sbTxt != null) sbTxt.Dispose();
            sbTxt = null;

            if (bmpOff != null) bmpOff.Dispose();
            bmpOff = null;

            if (bmpOn != null) bmpOn.Dispose();
            bmpOn = null;
        }

        protected override void _buildGraphic()
        {
            // Resetting first means a rebuild never mixes bitmaps from an earlier size or image.
            _resetGraphic();

            // The brush captures ForeColor at build time.
            sbTxt = new SolidBrush(ForeColor);

            // When no layer is returned, no bitmaps are made and no repaint is requested; inner is
            // still assigned by the out parameter.
            Graphics gr1 = getInitialLayer(this, out inner);

            if (gr1 != null)
            {
                htM = gr1.MeasureString("M", Font).Height;
                string txt = null;

                // In the designer the raw Text is shown instead of the language lookup.
                if (languageID >= 0) txt = this.DesignMode ? Text : Mibedor.Devices.Language.Name(languageID, null, context);
                else if (!string.IsNullOrEmpty(Text)) txt = Text;

                if (!string.IsNullOrEmpty(txt))
                {
                    _paintText(gr1, 0, 0, txt);

                    // The caption row is the truncated text height: an htM of 13.6 reserves 13
                    // pixels and shrinks the height by the same amount.
                    int i = (int)htM;
                    inner = new Rectangle(inner.X, inner.Y + i, inner.Width, inner.Height - i);
                }

                // ensures square graphics centred on the longer axis
                int min = Math.Min(inner.Height, inner.Width);
                int max = Math.Max(inner.Height, inner.Width);

                // This centres a square with side min on the longer axis. For a
                // 100x60 area, X moves by 50-30=20.
                if (inner.Width >= inner.Height) inner.X = inner.X + (max / 2 - min / 2);
                else inner.Y = inner.Y + (max / 2 - min / 2);

                // Both bitmaps are square with side min, so a 100x60 area gives 60x60 images.
                if(imgOff != null) bmpOff = new Bitmap(imgOff, min, min);
                if (imgOn != null) bmpOn = new Bitmap(imgOn, min, min);

                // Only the Graphics is disposed here; the layer it drew on stays in use.
                gr1.Dispose();

                // Forces a repaint so the new layer and bitmaps appear at once.
                Invalidate();
            }
        }

        //========================================================  
        //  main control overrides
        //
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Once a layer exists the default background is not painted, so it is not drawn over
            // the layer.
            if ((this.DesignMode) || (BackgroundImage == null))
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Without a layer, or in the designer, the default painting is kept and the off image
            // (or else the on image) is added, with no on/off choice.
            if ((this.DesignMode) || (BackgroundImage == null))
            {
                base.OnPaint(e);

                if (bmpOff != null) _paintImage(e.Graphics, bmpOff, inner.X, inner.Y);
                else if (bmpOn != null) _paintImage(e.Graphics, bmpOn, inner.X, inner.Y);
            }
            else Paint(e.Graphics, 0, 0);
        }

        private void _paintImage(Graphics gr, Bitmap bmp, int left, int top)
        {
            if (bmp != null)
                gr.DrawImageUnscaled(bmp, left, top);
        }

        private void _paintText(Graphics gr, int left, int top, string txt)
        {
            // Text is placed inside the control size minus BorderWidth. Example: width 100, border
            // 2 and text width 40 centred give bx = 49 - 20 = 29, while left alignment uses a
            // 2-pixel margin.
            if ((!string.IsNullOrEmpty(txt)) && (sbTxt != null))
            {
                SizeF tsz = gr.MeasureString(txt, Font);

                float bx, by;
                float w1 = this.Width - BorderWidth;
                float h1 = this.Height - BorderWidth;

                switch (align)
                {
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        bx = left + (w1 / 2F) - tsz.Width / 2F;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        bx = left + w1 - tsz.Width;
                        break;
                    default: bx = left + 2; break;
                }

                // Vertical placement uses htM rather than the measured text height; Top alignments
                // fall to the default and use top.
                switch (align)
                {
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        by = top + (h1 / 2F) - htM / 2F;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        by = top + h1 - htM;
                        break;
                    default: by = top; break;
                }

                gr.DrawString(txt, Font, sbTxt, bx, by);
            }
        }
    }
}
