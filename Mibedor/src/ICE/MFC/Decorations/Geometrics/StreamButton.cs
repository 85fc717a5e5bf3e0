/*
 * Displays one stream as a clickable tile: a title, an LED showing the stream's run state, and a
 * Continuous box that is crossed out when the stream is locked. UpdateLive reads the stream's
 * state and its command-code byte from a coordinator result, and DoUpdate then redraws. The static
 * part is built by _buildGDI into a bitmap, which also records the LED and box rectangles that
 * _displayResults and DoMouseDown rely on. A mouse press calls the application's SetStreamRun with
 * arguments chosen by where the press falls and by the locked flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Mibedor;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Stream Button Control.
    /// </summary>
    internal class StreamButton: BaseControl, IModelComponent
    {
        /// <summary>
        /// Display states; _translateState maps edbProductStreamState values onto these.
        /// </summary>
        public enum State
        {
            Idle,
            InQueue,
            Purging,
            Running
        }
        public delegate void Action(int streamIndex, bool on, bool locked);
        public StreamButton.Action OnUserPress = null;

        /// <summary>
        /// The LED images and the cross pen are shared by all instances and are created together on
        /// the first build.
        /// </summary>
        private static Bitmap bmpLedRed;
        private static Bitmap bmpLedYellow;
        private static Bitmap bmpLedGreen;
        private static Bitmap bmpLedGray;
        private static Pen penX;

        /// <summary>
        /// Bit positions within the command-code byte; UpdateLive reads bit 1 into isOn and bit 7
        /// into isLocked.
        /// </summary>
        private const int BIT_KPD = 0;
        private const int BIT_GUI = 1;
        private const int BIT_POP = 2;
        private const int BIT_CONT = 7;
        private const string defaultName = "Stream Controller";

        private bool isOn = false;
        private bool isLocked = false;

        private BorderInformation border = new BorderInformation();
        private Font titleFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Color titleColor = Color.Silver;
        private State streamState = State.Idle;

        public const int CommandLocked = 0x00000800;
        public const int CommandOn = 0x00000400;
        public const int CodeMask = 0x000000ff;

        public void UpdateLive(ICoreResults dat)
        {
            // LocalObjectIndex indexes both CommandCodes and the stream state, so a negative index
            // means no stream is attached.
            if (LocalObjectIndex >= 0)
            {
                byte code = dat.CommandCodes[LocalObjectIndex];

                streamState = _translateState(dat.GetStreamState(LocalObjectIndex));
                isOn = Miscellaneous.GetBitState(code, BIT_GUI);
                isLocked = Miscellaneous.GetBitState(code, BIT_CONT);

                updateOutput();
            }
            else
            {
                // Without a stream the flags are reset, but no redraw is requested.
                streamState = State.Idle;
                isOn = false;
                isLocked = false;
            }
        }

        public void BlinkService1Hz()
        {
        }

        public void BlinkService2Hz()
        {
        }

        /// <summary>
        /// Control border information.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public BorderInformation Border
        {
            get { return border; }
            set
            {
                if (value != null)
                {
                    border = value;
                    _resetGraphic();
                }
            }
        }

        /// <summary>
        /// Title Font.
        /// </summary>
        public Font TitleFont
        {
            get { return titleFont; }
            set
            {
                titleFont = value;
                _resetGraphic();
            }
        }

        /// <summary>
        /// Text Color for title.
        /// </summary>
        public Color TitleColor
        {
            get { return titleColor; }
            set
            {
                titleColor = value;
                _resetGraphic();
            }
        }

        public State CurrentState
        {
            get { return streamState; }
            // Setting the state redraws at once through DoUpdate.
            set { streamState = value; updateOutput(); }
        }

        // Local Copies
        private RectangleF ledRect;
        /// <summary>
        /// Bounds of the LED and of the Continuous box, in control coordinates; _buildGDI sets them
        /// and mouse points are tested against contRect.
        /// </summary>
        private RectangleF contRect;

        public StreamButton() { }
        public StreamButton(System.ComponentModel.IContainer container) { container.Add(this); }

        // Implementation
        public override void DoMouseDown(Point pt)
        {
            if (LocalObject != null)
            {
                // A control without a stream index ignores presses.
                if (LocalObjectIndex < 0) return;

                // A press in the Continuous box toggles the lock: when locked it calls
                // SetStreamRun(index, false, false), otherwise SetStreamRun(index, true, true). A
                // press anywhere else calls SetStreamRun(index, true, false).
                if (contRect.Contains(pt))
                {
                    if (isLocked) LocalObject.Section.App.SetStreamRun(LocalObjectIndex, false, false);
                    else LocalObject.Section.App.SetStreamRun(LocalObjectIndex, true, true);
                }
                else LocalObject.Section.App.SetStreamRun(LocalObjectIndex, true, false);
            }
        }

        protected override void setObject(IDeviceObject iObj)
        {
            streamState = State.Idle;
            isOn = false;
            isLocked = false;
            if (iObj != null)
            {
                // The title becomes the stream's object name, looked up with LocalObjectIndex as
                // it stands at this call.
                Text = iObj.Section.App.GetStream(LocalObjectIndex).ObjectName;
            }
        }

        protected override void _resetGraphic()
        {
            base._resetGraphic();
        }

        protected override Bitmap _buildGraphic()
        {
            return _buildGDI(this);
        }

        /// <summary>
        /// Drawn over the cached bitmap at offset x,y: one LED image chosen by state, with any
        /// unmapped state shown gray, and a cross over the Continuous box when locked.
        /// </summary>
        protected override void _displayResults(Graphics graphics, float x, float y)
        {
            switch (streamState)
            {
                case State.Running:
                    graphics.DrawImage(bmpLedGreen, new RectangleF(x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height));
                    break;

                case State.Purging:
                    graphics.DrawImage(bmpLedYellow, new RectangleF(x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height));
                    break;

                case State.InQueue:
                    graphics.DrawImage(bmpLedRed, new RectangleF(x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height));
                    break;

                default:
                    graphics.DrawImage(bmpLedGray, new RectangleF(x + ledRect.X, y + ledRect.Y, ledRect.Width, ledRect.Height));
                    break;
            }

            if (isLocked)
            {
                graphics.DrawLine(penX, x + contRect.Left, y + contRect.Top, x + contRect.Right, y + contRect.Bottom);
                graphics.DrawLine(penX, x + contRect.Left, y + contRect.Bottom, x + contRect.Right, y + contRect.Top);
            }
        }

        private void updateOutput()
        {
            DoUpdate();
        }

        private static Bitmap _buildGDI(StreamButton ctrl)
        {
            // Makes sure the shared LEDs exist before any tile is drawn with them.
            _createLeds();

            int wd = ctrl.border.Width * 3;

            // Each side must exceed three border widths; otherwise no bitmap is made and null is
            // returned.
            if (ctrl.Width > wd && ctrl.Height > wd)
            {
                Bitmap bmp = new Bitmap(ctrl.Width, ctrl.Height);

                Rectangle rect = BorderInformation.DrawBorder(bmp, ctrl.border);

                using (Graphics gr = Graphics.FromImage(bmp))
                {
                    EDrawing.ImageTile(gr, ctrl.BackgroundImage, rect);

                    // The inner area is split two thirds for the title and one third for the
                    // Continuous row. With an inner height of 60, the title is 40 high, the box is
                    // 18 by 18, and the LED is 22 by 22 (55% of 40) at the top right, one pixel
                    // in.
                    float fh = rect.Height * (2.0f / 3);
                    float fh2 = rect.Height * (1.0f / 3);

                    RectangleF rectTop = new RectangleF(rect.Left, rect.Top, rect.Width, fh);		// Title
                    RectangleF rectBot = new RectangleF(rect.Left, rect.Top + fh, rect.Width, fh2);	// Continuous Indicator

                    RectangleF rectCont = new RectangleF(rectBot.Left + 1, rectBot.Top, fh2 - 2, fh2 - 2);
                    // Copied out so that DoMouseDown and _displayResults use the same box the
                    // bitmap shows.
                    ctrl.contRect = new RectangleF(rectCont.Location, rectCont.Size);

                    gr.FillRectangle(new SolidBrush(Color.White), rectCont);
                    gr.DrawRectangle(new Pen(Color.Black), rectCont.Left, rectCont.Top, rectCont.Width, rectCont.Height);
                    gr.DrawString("Continuous", ctrl.Font, new SolidBrush(ctrl.ForeColor), rectCont.Right + 4, rectBot.Top);

                    EDrawing.DrawText(gr, ctrl.Text, ctrl.titleFont, new SolidBrush(ctrl.titleColor), rectTop);

                    fh *= (0.55f);

                    ctrl.ledRect = new RectangleF(rectTop.Right - fh - 1, rectTop.Top + 1, fh, fh);
                }

                return bmp;
            }
            else return null;
        }

        private static void _createLeds()
        {
            // Only the red bitmap is tested, because all five shared objects are created together
            // in this block.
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
            // The LED images are 32 x 32 and are scaled into ledRect when drawn.
            Bitmap bmp = new Bitmap(32, 32);

            using (Graphics gr = Graphics.FromImage(bmp))
            {
                using (SolidBrush br = new SolidBrush(color))
                {
                    gr.FillEllipse(br, 0, 0, 32, 32);
                    gr.Dispose();
                }

                gr.Dispose();
            }

            return bmp;
        }

        /// <summary>
        /// Maps the device stream state to the display state; unlisted values become Idle.
        /// </summary>
        private static State _translateState(edbProductStreamState state)
        {
            switch (state)
            {
                case edbProductStreamState.Idle: return State.Idle;
                case edbProductStreamState.Purging: return State.Purging;
                case edbProductStreamState.Queued: return State.InQueue;
                case edbProductStreamState.Running: return State.Running;
                default: return State.Idle;
            }
        }

        /// <summary>
        /// These explicit interface members forward to the control's own Location and Size.
        /// </summary>
        Point IModelComponent.Location { get => this.Location; set => this.Location = value; }
        Size IModelComponent.Size { get => this.Size; set => this.Size = value; }
    }
}
