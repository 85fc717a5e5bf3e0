/*
 * Draws a command button from a cached background image that _buildGraphic makes: the caption, and
 * with ShowValue and a positive digit count, a black readout box in the lower half. Paint then
 * writes the current value into that box in fixed-point form, and greys the whole control when it
 * is locked out. Setting a layout property rebuilds the image, while a new value or lockout state
 * only repaints. A click on the control and a press forwarded through DoMouseDown call OnUserPress
 * under the same rule: left button, not locked out, and a handler set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// A command button drawn as a device graphic: its caption (or the language entry LanguageID),
    /// an optional value readout, and a lockout look. A left click calls OnUserPress unless the
    /// button is locked out.
    /// </summary>
    internal class DeviceButton : DeviceControl
    {
        /// <summary>
        /// Blocks both press paths and adds the grey shade in Paint.
        /// </summary>
        private bool isLockedOut = false;
        private bool showValue = false;
        private int showValueDigits = 0, showValueDecimals = 0;
        /// <summary>
        /// Stays null unless a readout box was laid out; Paint draws the value only when it is set,
        /// and _resetGraphic clears it.
        /// </summary>
        private string showValueFmt = null;
        private float shownValue = 0;
        private int languageID = -1;
        /// <summary>
        /// Kept in control coordinates; Paint moves it by its left/top origin.
        /// </summary>
        private RectangleF showValueRect = RectangleF.Empty;
        private SolidBrush bText = null;

        public delegate void Action();
        /// <summary>
        /// While null, presses do nothing.
        /// </summary>
        public Action OnUserPress = null;

        public DeviceButton()
        {
            _buildGraphic();
        }

        public DeviceButton(IContainer container)
        {
            _buildGraphic();
            // The designer container disposes the components it holds when it is disposed itself.
            container.Add(this);
        }

        public bool ShowValue
        {
            get { return showValue; }
            // The readout changes the layout, so the image is rebuilt; the same holds for the
            // digits, decimals and language entry below.
            set { showValue = value; _buildGraphic(); }
        }

        public int ValueDigits
        {
            get { return showValueDigits; }
            set { showValueDigits = value; _buildGraphic(); }
        }

        public int ValueDecimals
        {
            get { return showValueDecimals; }
            set { showValueDecimals = value; _buildGraphic(); }
        }

        public float ShownValue
        {
            get { return shownValue; }
            // Only the painted text changes, so a repaint is enough and the cached image is kept.
            set { shownValue = value; Invalidate(); }
        }

        public bool LockoutState
        {
            get { return isLockedOut; }
            set { isLockedOut = value; Invalidate(); }
        }

        /// <summary>
        /// Language entry of the caption; -1 keeps Text.
        /// </summary>
        public int LanguageID
        {
            get { return languageID; }
            set { languageID = value; _buildGraphic(); }
        }

        public override bool Initialize(IDeviceObject iObj)
        {
            base.Initialize(iObj);
            if (iObj != null)
                Text = iObj.ObjectName;
            return didChange;
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            // After a reset the image is rebuilt here on demand.
            if (BackgroundImage == null) _buildGraphic();
            if (BackgroundImage != null && showValueFmt != null)
            {
                // A box at (60, 15, 40, 14) painted with left 10 and top 20 is drawn at (70, 35,
                // 40, 14).
                RectangleF r = new RectangleF(showValueRect.Left + left, showValueRect.Top + top, showValueRect.Width, showValueRect.Height);
                gr.DrawString(shownValue.ToString(showValueFmt), Font, bText, r);
            }
            // A locked out button is greyed over.
            if (BackgroundImage != null && isLockedOut)
                using (SolidBrush shade = new SolidBrush(Color.FromArgb(128, Color.Gray)))
                    gr.FillRectangle(shade, left, top, Width, Height);
        }

        protected override void _resetGraphic()
        {
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
            if (bText != null) bText.Dispose();
            bText = null;
            // With the format cleared, no value is drawn until _buildGraphic lays the box out
            // again.
            showValueFmt = null;
        }

        protected override void _buildGraphic()
        {
            _resetGraphic();
            bText = new SolidBrush(ForeColor);
            Rectangle rect;
            Graphics gr = getInitialLayer(this, out rect);
            if (gr != null)
            {
                // In the designer the plain Text is shown, because the language entry is looked up
                // only at run time.
                string caption = (languageID >= 0 && !DesignMode) ? Language.Name(languageID) : Text;
                // With a readout the caption takes the top half and the value the bottom half.
                Rectangle captionRect = rect;
                if (showValue && showValueDigits > 0)
                {
                    captionRect.Height = rect.Height / 2;
                    // ValueDecimals 2 gives "F2", so 3.14159 is shown as 3.14.
                    showValueFmt = String.Format("F{0}", showValueDecimals);
                    SizeF sz = gr.MeasureString("0", Font);
                    // The box fits showValueDigits characters the width of "0", plus 4 pixels: 5
                    // digits at 8 px each give 44 px, right-aligned below the caption half. So a
                    // 40 px high rect gives a 20 px caption and a box starting 20 px down.
                    float w = sz.Width * showValueDigits + 4;
                    showValueRect = new RectangleF(rect.Right - w, rect.Top + captionRect.Height, w, sz.Height);
                    gr.FillRectangle(Brushes.Black, showValueRect);
                }
                TextRenderer.DrawText(gr, caption, Font, captionRect, ForeColor, Color.Transparent,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                gr.Dispose();
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button counts, and a locked-out button ignores it.
            if (e.Button == MouseButtons.Left && !isLockedOut && OnUserPress != null)
                OnUserPress();
        }

        /// <summary>
        /// The panels that paint their buttons themselves (the buttons hidden) hand each press
        /// here: the same rule as a click on the button.
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
        {
            if (e.Button == MouseButtons.Left && !isLockedOut && OnUserPress != null)
                OnUserPress();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _buildGraphic();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The stock background is painted only in the designer or before an image exists;
            // otherwise OnPaint covers the control with the image.
            if (DesignMode || BackgroundImage == null)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackgroundImage != null)
                e.Graphics.DrawImage(BackgroundImage, 0, 0);
            Paint(e.Graphics, 0, 0);
        }
    }

    /// <summary>
    /// The stream variant of DeviceButton; it always gets a rectangular border (see
    /// DeviceControl.getInitialLayer).
    /// </summary>
    internal class DeviceButtonStream : DeviceButton
    {
        public DeviceButtonStream() { }
        public DeviceButtonStream(IContainer container) : base(container) { }
    }
}
