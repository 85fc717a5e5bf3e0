/*
 * Two WinForms controls live here. The first shows a report in a vertically scrolling view.
 * Assigning a report builds a GraphicDocument measured with the control's own graphics and sets
 * the scroll range from its height. The wheel, keys, scroll bar and explicit positioning all pass
 * through one clamping setter, which stores the offset used for painting. The second is a
 * panel-based slider: it paints a bar into a cached background bitmap, draws a thumb over it at a
 * position proportional to a float value, and reports mouse-driven changes through a callback,
 * rebuilding its bitmaps and value-to-pixel ratio on every resize.
 */
using System;

using Mibedor.ICE.MFC.Services;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Printing;
using static Mibedor.ICE.MFC.Services.Reporting;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal class UserControlScrollableReportView : UserControl
    {
        /// <summary>
        /// Formatted form of the current report, or null when none is loaded; GetPrintDocument and
        /// SetVerticalPosition expect a report to be loaded.
        /// </summary>
        GraphicDocument gDoc = null;

        public ReportDocument Value
        {
            get 
            {
                return gDoc != null ? gDoc.Doc : null;      
            }
            // The previous formatted document is disposed before being replaced, and assigning
            // null only releases it. A new report is laid out with a temporary Graphics from this
            // control; the scroll range is set from the layout, the right margin from the current
            // width, and the view returns to the top.
            set
            {
                if (gDoc != null) gDoc.Dispose();
                gDoc = null;

                if (value != null)
                {
                    using (var g = this.CreateGraphics())
                    {
                        gDoc = new GraphicDocument(value, g, DrawingTools.TextFont);
                        _setScrollInfo();
                        gDoc.LeftMargin = 2;
                        gDoc.RightMargin = this.Width;
                        // The control is widened to the layout width plus 100, so a 600-wide
                        // layout makes it 700 wide.
                        this.Width = gDoc.Width + 100;
                        g.Dispose();
                    }
                    this.Focus();
                    // Returning to the top keeps a new report from opening at the old report's
                    // offset; when no scroll bar is needed this sets topLine to 0 and repaints.
                    _setVerticalScroll(0);
                }
            }
            
        }

        public GraphicDocument Format
        {
            get
            {
                return gDoc;
            }
        }

        /// <summary>
        /// largeMove and smallMove are recomputed from the document height in _setScrollInfo, so
        /// these starting values only apply before a report is loaded. topLine is the vertical
        /// offset handed to the document's drawing.
        /// </summary>
        int largeMove = 10; //vertical scrolling unit
        int smallMove = 1;
        float topLine = 0;

        public UserControlScrollableReportView()
            : base()
        {
            // Double buffering limits flicker, since every scroll step invalidates the whole view.
            this.DoubleBuffered = true;

            this.Dock = DockStyle.Fill;
            this.VerticalScroll.Enabled = true;
            this.Scroll += new ScrollEventHandler(MyReportView_Scroll);
        }
        
        public PrintDocument GetPrintDocument(string title)
        {
            return new PrintedReportDocument(title, gDoc.Doc.Title[0], gDoc.Doc);
        }
        
        /// <summary>
        /// Converts an area-break index into a y coordinate of the layout and scrolls there,
        /// subject to the usual clamp.
        /// </summary>
        public void SetVerticalPosition(int areaBreakIndex)
        {
            float y = gDoc.CalculateYAtAreaBreak(areaBreakIndex);
            _setVerticalScroll((int)y);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Delta is positive when the wheel turns away from the user, so negating it moves
            // toward the top; a standard notch of 120 shifts the offset by 120 before clamping.
            _moveVerticalScroll(-e.Delta);

        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Whether the scroll bar shows depends on the control height, so a resize must
            // recompute it.
            if (gDoc != null) _setScrollInfo();
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            // Only key-down messages are inspected, and each listed code maps to a large step, a
            // small step, or the first or last position. The message still goes on to the base
            // handler afterwards.
            if (msg.Msg == (int)Helper.WindowsMessage.WM_KEYDOWN)
            {
                switch ((int)msg.WParam)
                {
                    case 0x21: _moveVerticalScroll(-largeMove); break;
                    case 0x22: _moveVerticalScroll(largeMove); break;
                    // Maximum minus Height is the largest allowed offset, the same bound
                    // _setVerticalScroll enforces.
                    case 0x23: _setVerticalScroll(VerticalScroll.Maximum - this.Height); break; //end
                    case 0x24: _setVerticalScroll(0); break; //home
                    case 0x26: _moveVerticalScroll(-smallMove); break;
                    case 0x28: _moveVerticalScroll(smallMove); break;
                }
            }

            // let the normal handler process the keypress
            return base.PreProcessMessage(ref msg);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Parent.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            this.Parent.Focus();
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.Parent?.Focus();
            base.OnMouseEnter(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.DesignMode) base.OnPaint(e);
            // Painting happens only when a report is loaded; the clip rectangle and current offset
            // are handed to the document's own drawing.
            if (gDoc != null) gDoc.Draw(e.Graphics, e.ClipRectangle, topLine);
        }

        private void MyReportView_Scroll(object sender, ScrollEventArgs e)
        {
            switch (e.Type)
            {
                case ScrollEventType.LargeDecrement: _moveVerticalScroll(-largeMove); break;
                case ScrollEventType.LargeIncrement: _moveVerticalScroll(largeMove); break;
                case ScrollEventType.SmallDecrement: _moveVerticalScroll(-smallMove); break;
                case ScrollEventType.SmallIncrement: _moveVerticalScroll(smallMove); break;
                // ThumbTrack carries an absolute position, so it is turned into a difference from
                // the current value and goes through the same clamp as stepped moves; other event
                // types are not handled here.
                case ScrollEventType.ThumbTrack: _moveVerticalScroll(e.NewValue - VerticalScroll.Value); break;
            }
        }

        private void _moveVerticalScroll(int adder)
        {
            _setVerticalScroll(VerticalScroll.Value + adder);
        }

        /// <summary>
        /// Clamps the request to [Minimum, Maximum − Height] and repaints only on change. For
        /// example, Maximum 3010 and a 400-high control give a ceiling of 2610, so a request of
        /// 3000 becomes 2610. topLine is set from the clamped value after the scroll bar assignment
        /// is attempted.
        /// </summary>
        private void _setVerticalScroll(int newValue)
        {
            if (VerticalScroll.Visible)
            {
                if (newValue < VerticalScroll.Minimum) newValue = VerticalScroll.Minimum;
                else if (newValue > VerticalScroll.Maximum - this.Height) newValue = VerticalScroll.Maximum - this.Height;
                if (newValue != VerticalScroll.Value)
                {

                    try
                    {
                        VerticalScroll.Value = newValue;
                    }
                    catch { }
                    topLine = newValue;
                    Invalidate();
                }
            }
            else
            {  //no scrolling required (nowhere to go)		
                // With no visible scroll bar the whole document fits, so painting starts at the
                // top.
                topLine = 0;
                this.Invalidate();
            }

        }

        private void _setScrollInfo()
        {
            if (gDoc != null)
            {
                AutoScroll = false;

                // Ten units beyond the layout height leave a small margin below the last line at
                // the end of the range.
                int maxVertical = gDoc.Height + 10;

                this.VerticalScroll.Minimum = 0;
                this.VerticalScroll.Maximum = maxVertical;
                // The bar is shown only when the layout is taller than the control, and hiding it
                // resets topLine so nothing stays scrolled off the top.
                VerticalScroll.Visible = (gDoc.Height > this.Height);
                if (!VerticalScroll.Visible) topLine = 0;
                AutoScroll = true;

                // Step sizes scale with the range: largeMove is a twentieth and smallMove a
                // two-hundredth, each with a floor and a ceiling. A height of 3000 gives range
                // 3010 and steps 150 and 15. A height of 10000 gives 10010, so 500 and 50 are
                // capped to 200 and 20.
                largeMove = Math.Max(10, maxVertical / 20);
                smallMove = Math.Max(1, maxVertical / 200);
                if (largeMove > 200) largeMove = 200;
                if (smallMove > 20) smallMove = 20;
            }
        }
    }

    /// <summary>
    /// Shows a value between Minimum and Maximum as a thumb image along a bar. Orientation follows
    /// the panel's shape, and dragging with the mouse sets the value and calls Callback.
    /// </summary>
    public class ChartSlider : Panel
    {

        private const int padSize = 4;

        public delegate void OnValueChanged(float value);
        /// <summary>
        /// Called with the new value during mouse input before Value is updated, so reading Value
        /// inside it still gives the previous value; setting Value does not call it.
        /// </summary>
        public OnValueChanged Callback;

        private enum Orientation
        {
            Vertical,
            Horizontal
        }

        private Orientation orientation;
        /// <summary>
        /// The bar's rectangle in client coordinates; its length along the orientation axis is the
        /// travel mapped onto the value range.
        /// </summary>
        private Rectangle slider;

        private Bitmap needle;
        private int needleCenterOffset;

        /// <summary>
        /// Pixels of travel per value unit, maintained by SetScaling.
        /// </summary>
        private float scalingFactor = 1;
        private int rangeMax = 100;
        private int rangeMin = 0;

        /// <summary>
        /// Graphics from CreateGraphics, used to redraw immediately while dragging; it is recreated
        /// on each InitializeGrafx.
        /// </summary>
        private Graphics grafx;

        private float currentValue;

        #region properties

        public int Maximum
        {
            get { return rangeMax; }
            set
            {
                rangeMax = value;
                SetScaling();
            }
        }
        public int Minimum
        {
            get { return rangeMin; }
            set
            {
                rangeMin = value;
                SetScaling();
            }
        }
        public float Value
        {
            get { return currentValue; }
            // Not clamped here; DisplayGrafx clamps currentValue to the range when it draws.
            set
            {
                currentValue = value;
                this.Invalidate();
            }
        }
        #endregion

        public ChartSlider()
            : base()
        {
            InitializeGrafx();
        }
        public ChartSlider(System.ComponentModel.IContainer container)
            : base()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeGrafx();
        }

        /// <summary>
        /// Rebuilds all drawing state from the current size. The old Graphics, background and thumb
        /// are disposed. When both sides exceed 5 pixels, the panel is horizontal if wider than
        /// tall, the bar is laid out with 4-pixel end padding and painted into BackgroundImage, and
        /// a square thumb is prepared. Smaller panels keep needle null, so no thumb is drawn.
        /// </summary>
        public void InitializeGrafx()
        {
            if (grafx != null) grafx.Dispose();
            grafx = null;

            if (this.BackgroundImage != null) this.BackgroundImage.Dispose();
            this.BackgroundImage = null;

            if (needle != null) needle.Dispose();
            needle = null;

            if (this.Width > 5 && this.Height > 5)
            {
                Bitmap bNeedle = new Bitmap(Properties.Resources.SliderThumb);
                orientation = this.Width > this.Height ? Orientation.Horizontal : Orientation.Vertical;
                // The bar is a third of the cross dimension thick and centred: a 200×30 horizontal
                // panel gets bar (4, 10, 192, 10). In the vertical case the thumb image is turned
                // a quarter turn.
                int borderWidth = this.Height / 3;
                int thumbWidth = this.Width / 3;
                int sliderAdder;
                int sliderRightLength;

                if (orientation == Orientation.Vertical)
                {
                    sliderAdder = this.Width / 2 - thumbWidth / 2;
                    slider = new Rectangle(sliderAdder, padSize, thumbWidth, this.Height - padSize * 2);
                    sliderAdder = padSize;
                    sliderRightLength = this.Width;
                    bNeedle.RotateFlip(RotateFlipType.Rotate90FlipNone);

                }
                else
                {
                    sliderAdder = padSize;
                    sliderRightLength = this.Height;
                    slider = new Rectangle(sliderAdder, this.Height / 2 - borderWidth / 2, this.Width - padSize * 2, borderWidth);
                }

                this.BackgroundImage = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics gr = Graphics.FromImage(BackgroundImage))
                {
                    gr.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width, this.Height);
                    gr.FillRectangle(new SolidBrush(this.ForeColor), slider);
                }

                // The thumb is square, sized to the cross dimension but no larger than the
                // resource image. When smaller, the image is scaled into it at a 2-pixel inset;
                // otherwise it is drawn at natural size.
                int NeedleWidth = (int)orientation == (int)Orientation.Vertical ? this.Width : this.Height;
                if (NeedleWidth > bNeedle.Width) NeedleWidth = bNeedle.Width;
                needle = new Bitmap(NeedleWidth, NeedleWidth, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                if (orientation == Orientation.Vertical)
                    needleCenterOffset = this.Width / 2 - needle.Width / 2 - 2;
                else
                    needleCenterOffset = this.Height / 2 - needle.Height / 2 - 2;

                // The colour of the thumb image's top-left pixel becomes transparent.
                bNeedle.MakeTransparent(bNeedle.GetPixel(0, 0));
                using (Graphics gr = Graphics.FromImage(needle))
                {
                    gr.FillRectangle(Brushes.Transparent, 0, 0, needle.Width, needle.Height);
                    if (NeedleWidth < bNeedle.Width)
                        gr.DrawImage(bNeedle, 2, 2, sliderRightLength, sliderRightLength);
                    else
                        gr.DrawImage(bNeedle, 0, 0);
                }
            }

            grafx = this.CreateGraphics();
            // The ratio depends on the new bar length, so it is recomputed last.
            SetScaling();

        }

        //Write the control 
        private void DisplayGrafx(Graphics gr)
        {

            // bounds checking
            if (currentValue < rangeMin) currentValue = rangeMin;
            if (currentValue > rangeMax) currentValue = rangeMax;

            // displays needle representing current value

            if (needle != null)
            {
                // With a 192-pixel bar and range 0–100 the factor is 1.92, so value 50 lands 96
                // pixels along. Subtracting half of a 20-wide thumb and adding the bar start of 4
                // draws the thumb at 90.
                float position = (currentValue - rangeMin) * scalingFactor;
                position -= needle.Width / 2;
                if (orientation == Orientation.Vertical)
                {
                    position += slider.Y;
                    gr.DrawImage(needle, needleCenterOffset, position);
                }
                else
                {
                    position += slider.X;
                    gr.DrawImage(needle, position, needleCenterOffset);
                }
            }

        }

        /// <summary>
        /// Calculates the slider travel / value range ratio
        /// </summary>
        private void SetScaling()
        {

            // The previous factor is kept when the bar has no length or Minimum equals Maximum, so
            // the ratio is only replaced by a finite, non-zero value.
            float sliderLength = (int)orientation == (int)Orientation.Vertical ? slider.Height : slider.Width;
            float rangeLength = rangeMax - rangeMin;

            if (sliderLength != 0 && rangeLength != 0)
            {
                scalingFactor = sliderLength / rangeLength;
                Invalidate();
            }
        }


        /// <summary>
        /// Inverse of the drawing mapping: the pointer coordinate along the bar, minus the bar
        /// start, clamped to [0, bar length], divided by scalingFactor, plus Minimum. With bar
        /// start 4, factor 1.92 and range 0–100, x = 100 gives 96 / 1.92 = 50.
        /// </summary>
        private void MousePositionToCurrentValue(Point pt)
        {

            // determine the position of pt from the top of the control
            int Position = (int)orientation == (int)Orientation.Vertical ? pt.Y : pt.X;

            Position -= (int)orientation == (int)Orientation.Vertical ? slider.Top : slider.Left;

            int SliderLength = (int)orientation == (int)Orientation.Vertical ? slider.Height : slider.Width; ;

            // bounds check
            if (Position < 0) Position = 0;
            if (Position > SliderLength) Position = SliderLength;

            // scaling to current value and remember it
            float newValue = Position / scalingFactor + rangeMin;

            if (newValue != currentValue)
            {
                if (Callback != null) Callback(newValue);
                currentValue = newValue;
                // The cached background is redrawn first to erase the old thumb, then the thumb is
                // drawn at the new value straight onto the control.
                grafx.DrawImageUnscaled(BackgroundImage, 0, 0);
                DisplayGrafx(grafx);
            }


        }

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            DisplayGrafx(e.Graphics);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.BackgroundImage != null)
                e.Graphics.DrawImageUnscaled(this.BackgroundImage, 0, 0);
            else
                base.OnPaintBackground(e);
            if (this.DesignMode) DisplayGrafx(e.Graphics);
        }
        protected override void OnResize(EventArgs eventargs)
        {
            // The bitmaps and bar layout depend on the panel size, so any resize rebuilds them.
            InitializeGrafx();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Capturing the mouse keeps OnMouseMove delivering positions while dragging outside
            // the panel, where the clamp pins the value at the ends; releasing the button ends the
            // drag.
            this.Capture = true;
            this.Cursor = Cursors.Hand;
            MousePositionToCurrentValue(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.Capture = false;
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.Capture)
                MousePositionToCurrentValue(e.Location);
        }
        #endregion
    }


}
