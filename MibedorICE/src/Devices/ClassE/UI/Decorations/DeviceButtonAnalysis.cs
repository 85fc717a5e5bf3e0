/*
 * A stream-control button for a device panel. _buildGraphic draws a cached background layer
 * holding a tiled mesh, the caption, a "Continuous" box and an optional black value box, and it
 * records where the LED, the box and the value go. RefreshOutput reads this device's command byte
 * and stream state from the core results. Paint then draws the LED colour for that state, an X
 * over the box when continuous lock is set, and the value. Mouse presses call SetStreamRun: a
 * press inside the box toggles continuous running, and a press anywhere else requests a plain run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal class DeviceButtonAnalysis : DeviceControl
    {
        #region Constant Identifiers
        /// <summary>
        /// Bit positions inside the per-stream command byte. RefreshOutput reads BIT_GUI into isOn
        /// and BIT_CONT, the top bit of the byte, into isLockedOn.
        /// </summary>
        private const int BIT_KPD = 0;
        private const int BIT_GUI = 1;
        private const int BIT_POP = 2;
        private const int BIT_CONT = 7;

        private const string defaultName = "Stream Controller";

        #endregion

        #region State enumeration

        /// <summary>
        /// Display state that picks the LED colour in Paint: Running is green, Purging yellow,
        /// InQueue red, and any other value gray.
        /// </summary>
        public enum State : int
        {
            Idle = 0,
            InQueue = 1,
            Purging = 2,
            Running = 3
        }

        #endregion

        #region Properties
        public bool ShowValue
        {
            get
            {
                return showValue;
            }
            set
            {
                showValue = value;
                // Rebuilds the background, because showValue decides whether the black value box
                // is laid out and the format string is set.
                this._buildGraphic();
            }
        }

        public int ValueDigits
        {
            get
            {
                return showValueDigits;
            }
            set
            {
                showValueDigits = value;
                // The digit count sets the value box width: the width of "0" times digits, plus 4.
                this._buildGraphic();
            }
        }

        public int ValueDecimals
        {
            get
            {
                return showValueDecimals;
            }
            set
            {
                showValueDecimals = value;
                // Becomes the "F<n>" format on the next build; for example, 2 gives "F2", so
                // 3.14159 is shown as "3.14".
                this._buildGraphic();
            }
        }

        public float ShownValue
        {
            get
            {
                return shownValue;
            }
            set
            {
                // No rebuild is needed, because the value is drawn at paint time over the prebuilt
                // box and only a repaint is required.
                shownValue = value;
            }
        }
        #endregion


        #region Action delegate
        public delegate void Action(int streamIndex, bool on, bool locked);
        #endregion

        #region Fields
        private bool isOn = false;
        private bool isLockedOn = false;
        private bool isLockedOut = false;
        private State streamState = State.Idle;

        /// <summary>
        /// These LED bitmaps and the X pen are shared by every instance and are created together
        /// once, by _createLeds.
        /// </summary>
        private static Bitmap bmpLedRed = null;
        private static Bitmap bmpLedYellow = null;
        private static Bitmap bmpLedGreen = null;
        private static Bitmap bmpLedGray = null;
        private static Pen penX = null;

        private bool showValue = false;
        private int showValueDigits = 0;
        private int showValueDecimals = 0;
        private string showValueFmt = null;
        private float shownValue = 0f;

        /// <summary>
        /// Set by _buildGraphic in the layer's coordinates; Paint shifts them by its left/top
        /// offset, and the mouse handlers hit-test against contRect.
        /// </summary>
        private RectangleF ledRect, contRect, showValueRect;

        public Action OnUserPress = null;

        #endregion


        #region Command codes (bit position constants)
        /// <summary>
        /// Flag bits above the low byte that CodeMask keeps; for example, 0x0C05 &amp; CodeMask
        /// gives 0x05.
        /// </summary>
        public const int CommandLocked = 0x0800;
        public const int CommandOn = 0x0400;

        public const int CodeMask = 0x00FF;
        #endregion

        #region Constructor/Initialization

        public DeviceButtonAnalysis()
            : base()
        {
            this._buildGraphic();
        }

        public DeviceButtonAnalysis(System.ComponentModel.IContainer container)
        {
            this._buildGraphic();
            // Registering with the container ties this control's disposal to that container.
            container.Add(this);
        }



        #region LockoutState property
        public bool LockoutState
        {
            set
            {
                isLockedOut = value;
            }

            get
            {
                return this.isLockedOut;
            }
        }
        #endregion

        #region base (Initialize) override
        public override bool Initialize(IDeviceObject iObj)
        {
            base.Initialize(iObj);
            if(iObj != null)
                Text = iObj.ObjectName;

            // Returns the base class's didChange flag; setting Text here does not affect it.
            return this.didChange;
        }
        #endregion

        #region base (RefreshOutput) override
        public override void RefreshOutput(Types.Interfaces.ICoreResults dat)
        {
            if (devObj != null)
            {
                // The command byte and the stream state are both looked up by this device object's
                // ordinal.
                byte curCode = dat.CommandCodes[devObj.Ordinal];
                streamState = _translateState(dat.GetStreamState(devObj.Ordinal));
                isOn = Misc.GetBitState(curCode, BIT_GUI);
                isLockedOn = Misc.GetBitState(curCode, BIT_CONT);
            }
            else
            {
                // With no device object bound, the indicators reset, so Paint shows a gray LED
                // with no X.
                streamState = State.Idle;
                isOn = isLockedOn = false;
            }
        }
        #endregion

        #region base (Paint method) override

        public override void Paint(Graphics gr, int left, int top)
        {
            // Rebuilds lazily after a reset. If the build yields no background, nothing is
            // painted.
            if (BackgroundImage == null)
                this._buildGraphic();

            if (BackgroundImage != null)
            {
                int ofsX = left;
                int ofsY = top;

                // Each LED bitmap, drawn at 32×32, is scaled into ledRect after being shifted by
                // the caller's offset.
                switch (streamState)
                {
                    case State.Running:
                        gr.DrawImage(bmpLedGreen, new RectangleF(ofsX + ledRect.Left, ofsY + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    case State.Purging:
                        gr.DrawImage(bmpLedYellow, new RectangleF(ofsX + ledRect.Left, ofsY + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    case State.InQueue:
                        gr.DrawImage(bmpLedRed, new RectangleF(ofsX + ledRect.Left, ofsY + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    default:
                        gr.DrawImage(bmpLedGray, new RectangleF(ofsX + ledRect.Left, ofsY + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                }


                // Two diagonals from corner to corner across the box mark continuous mode as
                // active.
                if (isLockedOn)
                {
                    gr.DrawLine(penX, ofsX + contRect.Left, ofsY + contRect.Top, ofsX + contRect.Right, ofsY + contRect.Bottom);
                    gr.DrawLine(penX, ofsX + contRect.Left, ofsY + contRect.Bottom, ofsX + contRect.Right, ofsY + contRect.Top);
                }

                if (showValue)
                {
                    // Right-aligned to the value box: with a box right edge of 100 and a string
                    // width of 30, the text starts at x = 70.
                    string valStr = shownValue.ToString(showValueFmt);
                    SizeF szMsr = gr.MeasureString(valStr, this.Font);
                    gr.DrawString(valStr, this.Font, Brushes.LawnGreen, showValueRect.Right - szMsr.Width, showValueRect.Top + 1f);
                }
            }
        }

        #endregion

        #region base (DoMouseDown method) override
        public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
        {
            if (Tag != null && Tag is IHybridAnalysis)
            {
                IHybridAnalysis iAna = Tag as IHybridAnalysis;
                // Converts the host's coordinates to this control's by subtracting the Bounds
                // origin, so the point can be tested against contRect.
                Point ptPanel = new Point(e.X - Bounds.Left, e.Y - Bounds.Top);

                if (contRect.Contains(ptPanel))
                {
                    // Inside the box, a locked stream is switched off and unlocked, and an
                    // unlocked one is switched on and locked. Outside the box, the stream is
                    // switched on without a lock.
                    if (isLockedOn)
                        iAna.Section.App.SetStreamRun(iAna.Ordinal, false, false);
                    else
                        iAna.Section.App.SetStreamRun(iAna.Ordinal, true, true);
                }
                else
                    iAna.Section.App.SetStreamRun(iAna.Ordinal, true, false);
            }
        }

        #endregion

        #region base (_resetGraphic method) override
        protected override void _resetGraphic()
        {
            // Disposes the old image before dropping the reference, releasing its GDI resources
            // instead of waiting for finalization.
            if (this.BackgroundImage != null)
                this.BackgroundImage.Dispose();

            this.BackgroundImage = null;
        }
        #endregion

        #region base (_buildGraphic method) override
        protected override void _buildGraphic()
        {
            // LEDs come first, then the old layer is discarded before a new one is obtained. If
            // getInitialLayer returns null, nothing is laid out and the rectangles keep their
            // previous values.
            _createLeds();
            this._resetGraphic();

            Rectangle boundsTransformed;
            Graphics gr = DeviceControl.getInitialLayer(this, out boundsTransformed);

            if (gr != null)
            {
                
                Image bg = Mibedor.ICE.Properties.Resources.Mesh;
                EDrawing.ImageTile(gr, bg, boundsTransformed);

                // Layout: the top half is the button area and the next third is the bar holding
                // the box. For a height of 60, h = 30 and r = 20, giving a 22×22 box at the top of
                // the bar.
                float h = (boundsTransformed.Height) * 0.5f;
                float r = (boundsTransformed.Height) * (1f / 3f);

                RectangleF buttonRect = new RectangleF(boundsTransformed.Left, boundsTransformed.Top, boundsTransformed.Width, h);
                RectangleF wideBar = new RectangleF(boundsTransformed.Left, boundsTransformed.Top + h, boundsTransformed.Width, r);
                RectangleF contButton = new RectangleF(wideBar.Left + 1f, wideBar.Top, r + 2, r + 2);
                contRect = new RectangleF(contButton.Location, contButton.Size);

                gr.FillRectangle(new SolidBrush(Color.White), contButton);
                gr.DrawRectangle(new Pen(Color.Black), contButton.Left, contButton.Top, contButton.Width, contButton.Height);
                // Shows fixed text in the designer and otherwise a name from Language.
                string strCont = DesignMode ? "Continuous" : Language.Name(263, this);
                // _toStd keeps the box label regular weight even when the control's font is bold.
                gr.DrawString(strCont, _toStd(Font), new SolidBrush(this.ForeColor),
                    contButton.Right + 2, wideBar.Top + 2);

                TextRenderer.DrawText(gr, Text, Font, boundsTransformed, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter
                    | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsClipping);

                // The LED is 55% of the button-area height, inset 1 pixel from the top right; for
                // h = 30 that is a 16.5 square.
                h = h * 0.55f;
                ledRect = new RectangleF(buttonRect.Right - h - 1, buttonRect.Top + 1f, h, h);

                // The value box is laid out only when ShowValue is set and the digit count is
                // positive; with 0 digits, the format and rectangle are left unchanged.
                if(showValue && showValueDigits > 0)
                {
                    showValueFmt = string.Format("F{0}", showValueDecimals);
                    SizeF szDigit = gr.MeasureString("0", this.Font);
                    // For example, a digit width of 8 with 5 digits gives w = 44, right-aligned to
                    // the bar.
                    float w = szDigit.Width * showValueDigits + 4;
                    float x = wideBar.Right - w;
                    float y = wideBar.Bottom - szDigit.Height + 4;

                    showValueRect = new RectangleF(x, y, w, szDigit.Height);

                    gr.FillRectangle(Brushes.Black, showValueRect);
                }
            }
        }

        #endregion

        #region base (OnMouseDown method) override
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Standalone path: e.Location is already control-local, so no Bounds offset is
            // subtracted, unlike in DoMouseDown.
            if (Tag != null && Tag is IProductStream)
            {
                IProductStream iPS = Tag as IProductStream;
                if (contRect.Contains(e.Location))
                {
                    if (isLockedOn)
                        iPS.Section.App.SetStreamRun(iPS.Ordinal, false, false);
                    else
                        iPS.Section.App.SetStreamRun(iPS.Ordinal, true, true);
                }
                else
                    iPS.Section.App.SetStreamRun(iPS.Ordinal, true, false);
            }
        }
        #endregion

        #region base (OnPaint method) override
        protected override void OnPaint(PaintEventArgs e)
        {
            // Builds lazily. If the build still yields no background, the default control
            // rendering is used.
            if (BackgroundImage == null)
            {
                this._buildGraphic();
                //if background image still null, just call base for default rendering
                if (BackgroundImage == null)
                    base.OnPaint(e);
            }
            else
                Paint(e.Graphics, 0, 0);
        }
        #endregion
        #endregion

        #region Overridable property members

        #region Instance Methods
        /// <summary>
        /// Returns a new regular-weight Font when the input is bold; otherwise it returns the same
        /// instance.
        /// </summary>
        private static Font _toStd(Font f)
        {
            if(f.Bold)
            {
                Font res = new Font(f, FontStyle.Regular);
                return res;
            }
            else
                return f;
        }

        #endregion

        #region Static Methods

        private static void _createLeds()
        {
            // Checking only bmpLedRed covers all four bitmaps and the pen, because they are
            // created together.
            if (bmpLedRed == null)
            {
                bmpLedRed = _createLed(Color.Red);
                bmpLedGreen = _createLed(Color.LawnGreen);
                bmpLedYellow = _createLed(Color.Yellow);
                bmpLedGray = _createLed(Color.DarkGray);

                penX = new Pen(Color.Black, 4f);
            }
        }

        private static Bitmap _createLed(Color color)
        {
            // Lamps are drawn at 32×32 and scaled into ledRect when painted.
            Bitmap bmp = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillEllipse(brush, 0, 0, 32, 32);
                    g.Dispose();
                }

                g.Dispose();
            }

            return bmp;
        }


        /// <summary>
        /// Maps the core stream states onto the display states; any unrecognised value falls back
        /// to Idle.
        /// </summary>
        private static State _translateState(edbProductStreamState state)
        {
            switch (state)
            {
                case edbProductStreamState.Idle:
                    return State.Idle;
                case edbProductStreamState.Purging:
                    return State.Purging;
                case edbProductStreamState.Queued:
                    return State.InQueue;
                case edbProductStreamState.Running:
                    return State.Running;
                default:
                    return State.Idle;
            }
        }
        #endregion

        #endregion
    }
}
