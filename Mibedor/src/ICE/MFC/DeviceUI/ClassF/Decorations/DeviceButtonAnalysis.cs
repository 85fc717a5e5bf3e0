/*
 * Shows a product stream's run state as a colored lamp, a Continuous checkbox crossed with an X
 * when the stream is locked on, and an optional numeric readout. _buildGraphic paints the static
 * background into BackgroundImage and records the lamp, checkbox and readout rectangles. Paint
 * then draws the changing parts on top, using state that RefreshOutput copies from the core
 * results. The lamp bitmaps and the X pen are static, built on first use and shared by all
 * instances. A press inside the checkbox switches the locked run; a press anywhere else asks for a
 * plain run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Mibedor.Devices;
using Utilities = Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal class DeviceButtonAnalysis : DeviceControl
    {
        public delegate void Action(int streamIndex, bool on, bool locked);

        /// <summary>
        /// Each value picks a lamp color in Paint: Running is green, Purging yellow, InQueue red,
        /// and Idle (or anything else) gray.
        /// </summary>
        public enum State : int
        {
            Idle = 0,
            InQueue = 1,
            Purging = 2,
            Running = 3
        }

        private static Bitmap bmpLedRed;
        private static Bitmap bmpLedYellow;
        private static Bitmap bmpLedGreen;
        private static Bitmap bmpLedGray;
        private static Pen penX;
        /// <summary>
        /// Bit positions within a stream's command byte; RefreshOutput reads only BIT_GUI into isOn
        /// and BIT_CONT into isLockedOn.
        /// </summary>
        private const int BIT_KPD = 0;
        private const int BIT_GUI = 1;
        private const int BIT_POP = 2;
        private const int BIT_CONT = 7;
        private const string defaultName = "Stream Controller";

        private bool isOn = false;      // command on
        private bool isLockedOn = false;
        private bool isLockedOut = false;
        private State streamState = State.Idle;
        /// <summary>
        /// Both rectangles are control-local and set by _buildGraphic; Paint offsets them by its
        /// left and top, and the mouse handlers hit-test contRect.
        /// </summary>
        private RectangleF ledRect;
        private RectangleF contRect;

        private bool showValue = false;
        private int showValueDigits = 0;
        private int showValueDecimals = 0;
        /// <summary>
        /// Set by _buildGraphic only when showValue is on and showValueDigits is above zero, so
        /// until then the readout is formatted with a null format string.
        /// </summary>
        private string showValueFmt = null;
        private float shownValue = 0;
        private RectangleF showValueRect;

        public Action OnUserPress = null;

        public DeviceButtonAnalysis()
        {
            _buildGraphic();
        }

        public DeviceButtonAnalysis(IContainer container)
        {
            _buildGraphic();
            container.Add(this);
        }

        /// <summary>
        /// Changing any readout setting rebuilds the background, because the black readout box is
        /// laid out and painted there.
        /// </summary>
        public new bool ShowValue
        {
            get { return showValue; }
            set
            {
                showValue = value;
                _buildGraphic();
            }
        }

        public new int ValueDigits
        {
            get { return showValueDigits; }
            set
            {
                showValueDigits = value;
                _buildGraphic();
            }
        }

        public new int ValueDecimals
        {
            get { return showValueDecimals; }
            set
            {
                showValueDecimals = value;
                _buildGraphic();
            }
        }

        /// <summary>
        /// No rebuild here: the number is drawn fresh by each Paint over the existing box.
        /// </summary>
        public new float ShownValue
        {
            get { return shownValue; }
            set { shownValue = value; }
        }

        public bool LockoutState
        {
            get { return isLockedOut; }
            set { isLockedOut = value; }
        }

        public const int CommandLocked = 2048;
        public const int CommandOn = 1024;
        public const int CodeMask = 255;

        public override bool Initialize(IDeviceObject iObj)
        {
            base.Initialize(iObj);

            if (iObj != null)
                this.Text = iObj.ObjectName;
            return didChange;
        }

        public override void RefreshOutput(ICoreResults dat)
        {
            if (this.devObj != null)
            {
                // The command byte and stream state are both indexed by this device's Ordinal;
                // bits BIT_GUI and BIT_CONT of the byte become isOn and isLockedOn.
                byte cmd = dat.CommandCodes[devObj.Ordinal];
                streamState = _translateState(dat.GetStreamState(devObj.Ordinal));
                isOn = Utilities.Miscellaneous.GetBitState(cmd, BIT_GUI);
                isLockedOn = Utilities.Miscellaneous.GetBitState(cmd, BIT_CONT);
            }
            else
            {
                // With no device bound, the lamp falls back to gray and the checkbox X is hidden.
                this.streamState = State.Idle;
                this.isOn = isLockedOn = false;
            }
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            // The background is built lazily; if it still cannot be built, Paint draws nothing at
            // all.
            if (this.BackgroundImage == null)
                _buildGraphic();
            if (this.BackgroundImage != null)
            {
                int x = left;
                int y = top;

                switch (this.streamState)
                {
                    case State.Running:
                        // Each 32 by 32 lamp bitmap is scaled into ledRect at the given offset.
                        gr.DrawImage(bmpLedGreen, x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height);
                        break;
                    case State.Purging:
                        gr.DrawImage(bmpLedYellow, x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height);
                        break;
                    case State.InQueue:
                        gr.DrawImage(bmpLedRed, x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height);
                        break;
                    default:
                        gr.DrawImage(bmpLedGray, x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height);
                        break;
                }

                if (isLockedOn)
                {
                    // Two diagonals across contRect form the X that marks a locked-on stream.
                    gr.DrawLine(penX, x + contRect.Left, y + contRect.Top, x + contRect.Right, y + contRect.Bottom);
                    gr.DrawLine(penX, x + contRect.Left, y + contRect.Bottom, x + contRect.Right, y + contRect.Top);
                }

                if (this.showValue)
                {
                    // The text is right-aligned in the readout box; for example, ShownValue 12.5
                    // with ValueDecimals 1 uses format F1 and prints 12.5.
                    string txt = this.shownValue.ToString(this.showValueFmt);
                    SizeF size = gr.MeasureString(txt, this.Font);
                    gr.DrawString(txt, this.Font, Brushes.LawnGreen, this.showValueRect.Right - size.Width, this.showValueRect.Top + 1);
                }
            }
        }

        /// <summary>
        /// The mouse point here is relative to the container, so Bounds is subtracted before
        /// testing it against the control-local contRect. In the checkbox, a locked stream gets
        /// SetStreamRun(ordinal, false, false) and an unlocked one gets (true, true); outside it
        /// the call is (true, false).
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
        {
            if (this.Tag != null)
            {
                if (this.Tag is IHybridAnalysis)
                {
                    IHybridAnalysis stream = this.Tag as IHybridAnalysis;
                    Point pt = new Point(e.X - this.Bounds.Left, e.Y - this.Bounds.Top);
                    if (this.contRect.Contains(pt))
                    {
                        if (this.isLockedOn)
                            stream.Section.App.SetStreamRun(stream.Ordinal, false, false);
                        else   
                            stream.Section.App.SetStreamRun(stream.Ordinal, true, true);
                    }
                    else   
                        stream.Section.App.SetStreamRun(stream.Ordinal, true, false);
                }
            }
        }

        protected override void _resetGraphic()
        {
            // The old background is disposed before it is dropped, since every rebuild makes a new
            // one.
            if (BackgroundImage != null)
                BackgroundImage.Dispose();
            this.BackgroundImage = null;
        }

        /// <summary>
        /// Layout example with r.Height 60: halfH is 30 and thirdH about 20. The upper band is 30
        /// px tall, and the lower band covers 30 to 50. The checkbox is about 22 by 22 at (left+1,
        /// top+30). The lamp is 30 times 0.55, or 16.5 px square.
        /// </summary>
        protected override void _buildGraphic()
        {
            _createLeds();
            _resetGraphic();

            // setup graphics area
            Rectangle r;
            // When no drawing surface is returned, BackgroundImage stays null, and Paint and
            // OnPaint both check for that.
            Graphics gr = getInitialLayer(this, out r);
            if (gr != null)
            {
                Image img = Resources.Mesh;
                EDrawing.ImageTile(gr, img, r);
                float halfH = r.Height * 0.5F;
                float thirdH = r.Height * 0.33333334F;

                // setup rectangles
                RectangleF topRect = new RectangleF(r.Left, r.Top, r.Width, halfH);
                RectangleF botRect = new RectangleF(r.Left, r.Top + halfH, r.Width, thirdH);
                RectangleF kpdRect = new RectangleF(botRect.Left + 1, botRect.Top, thirdH + 2, thirdH + 2);
                // The checkbox drawn here is also the click target, so contRect must match
                // kpdRect.
                contRect = new RectangleF(kpdRect.Location, kpdRect.Size);

                // draw
                gr.FillRectangle(new SolidBrush(Color.White), kpdRect);
                gr.DrawRectangle(new Pen(Color.Black), kpdRect.Left, kpdRect.Top, kpdRect.Width, kpdRect.Height);
                string contText = DesignMode ? "Continuous" :  Language.Name(Utilities.Terms.Continuous);
                // The caption uses a non-bold copy of the control font and starts 2 px right of
                // the checkbox.
                gr.DrawString(contText, _toStd(this.Font), new SolidBrush(ForeColor), kpdRect.Right + 2, botRect.Top + 2);

                TextRenderer.DrawText(gr, Text, Font, r, ForeColor, Color.Transparent,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsClipping);

                // draw led
                halfH *= 0.55F;
                // The lamp is 0.55 of the half height, square, and set 1 px in from the top-right
                // corner of the upper band.
                ledRect = new RectangleF(topRect.Right - halfH - 1, topRect.Top + 1, halfH, halfH);

                if (showValue && showValueDigits > 0)
                {
                    this.showValueFmt = string.Format("F{0}", showValueDecimals);
                    SizeF size = gr.MeasureString("0", this.Font);
                    // The box is as wide as showValueDigits zeros plus 4 px; for example, a 7 px
                    // "0" with 5 digits gives 39 px, aligned to the right edge of the lower band.
                    float width = size.Width * showValueDigits + 4;

                    float x = botRect.Right - width;
                    // The +4 lowers the box so that it reaches 4 px past the bottom of the lower
                    // band.
                    float y = botRect.Bottom - size.Height + 4;
                    this.showValueRect = new RectangleF(x, y, width, size.Height);
                    gr.FillRectangle(Brushes.Black, showValueRect);
                }
            }
        }

        /// <summary>
        /// In the control's own WinForms event, e.Location is already control-local, and Tag is
        /// expected to be an IProductStream rather than an IHybridAnalysis.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (this.Tag != null)
            {
                if (this.Tag is IProductStream)
                {
                    IProductStream stream = this.Tag as IProductStream;
                    if (this.contRect.Contains(e.Location))
                    {
                        if (this.isLockedOn)
                            stream.Section.App.SetStreamRun(stream.Ordinal, false, false);
                        else 
                            stream.Section.App.SetStreamRun(stream.Ordinal, true, true);
                    }
                    else 
                        stream.Section.App.SetStreamRun(stream.Ordinal, true, false);
                }
            }
        }

        /// <summary>
        /// When a background already exists, the dynamic overlay is drawn at the origin.
        /// base.OnPaint runs only when the background could not be built.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.BackgroundImage == null)
            {
                _buildGraphic();
                if (this.BackgroundImage == null)
                    base.OnPaint(e);
            }
            else
                this.Paint(e.Graphics, 0,0);
        }

        // small helpers

        private static Font _toStd(Font f)
        {
            // A bold font is replaced by a new regular-style font built from it; any other font is
            // returned as it is.
            if (f.Bold)
            {
                return new Font(f, FontStyle.Regular);
            }
            return f;
        }

        private static void _createLeds()
        {
            // bmpLedRed serves as the marker for all four bitmaps and the pen, because they are
            // always created together.
            if (bmpLedRed == null)
            {
                bmpLedRed = _createLed(Color.Red);
                bmpLedGreen = _createLed(Color.LawnGreen);
                bmpLedYellow = _createLed(Color.Yellow);
                bmpLedGray = _createLed(Color.DarkGray);
                penX = new Pen(Color.Black, 4);
            }
        }

        private static Bitmap _createLed(Color color)
        {
            // Lamps are 32 by 32 and painted scaled into ledRect, so the whole lamp is shown
            // there.
            Bitmap map = new Bitmap(32, 32);
            using (Graphics gr = Graphics.FromImage(map))
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    gr.FillEllipse(brush, 0, 0, 32, 32);
                    gr.Dispose();
                }
                gr.Dispose();
            }
            return map;
        }

        /// <summary>
        /// Any stream state not listed here maps to Idle, which shows the gray lamp.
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
    }
}
