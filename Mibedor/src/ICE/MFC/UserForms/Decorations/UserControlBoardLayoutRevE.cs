/*
 * Shows the board picture with small markers for each terminal's signal type, and turns mouse
 * activity into terminal events. A static table of terminal rectangles is searched by
 * `_find_terminal`, and the match, or null, is handed to the hover, mouse-down and double-click
 * events. `lastTerminalIndex` is shared by the three mouse overrides, so hover fires only when the
 * terminal under the pointer changes. `OnLoad` makes the background transparent and sets the fixed
 * markers. `SetTerminalImage` finds a terminal by label and swaps the marker of the flexible
 * digital-input or solenoid pair it belongs to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations {
    // ReSharper disable once RedundantExtendsListEntry
    internal partial class UserControlBoardLayoutRevE : UserControl
    {
        /// <summary>
        /// Passed unchanged as the last argument of every terminal entry below, together with that
        /// entry's x, y, width and height.
        /// </summary>
        private const Single Scaler = 0.636719F;

        /// <summary>
        /// Nine blocks with ids 0 to 8, matching their array positions. Terminal entries refer to
        /// them by position, so reordering this array changes which block each terminal reports.
        /// </summary>
        private static readonly IOBlockData[] bData = {
            new IOBlockData(0, "DIGITAL INPUTS"),
            new IOBlockData(1, "ANALOG INPUTS"),
            new IOBlockData(2, "SERIAL PORTS"),
            new IOBlockData(3, "I2C"),
            new IOBlockData(4, "STEPPER MOTOR"),
            new IOBlockData(5, "ANALOG OUTPUTS"),
            new IOBlockData(6, "RELAY OUTPUTS"),
            new IOBlockData(7, "SOLENOID OUTPUTS"),
            new IOBlockData(8, "POWER")
        };

        /// <summary>
        /// Sixty-four terminals whose first argument equals the array position. `SetTerminalImage`
        /// depends on those positions (0–7 and 49–58), so inserting or reordering entries moves
        /// which marker a label updates. Order also decides hit-testing where rectangles overlap,
        /// because `_find_terminal` returns the first match.
        /// </summary>
        private static readonly IOTerminalData[] tData = {
                                                           // DIGITAL INPUT
                                                           new IOTerminalData(0, bData[0], "DI-1+", 77, 104, 44, 17, Scaler),
                                                           new IOTerminalData(1, bData[0], "DI-1-", 77, 122, 44, 17, Scaler),
                                                           new IOTerminalData(2, bData[0], "DI-2+", 77, 140, 44, 17, Scaler),
                                                           new IOTerminalData(3, bData[0], "DI-2-", 77, 158, 44, 17, Scaler),
                                                           new IOTerminalData(4, bData[0], "DI-3+", 77, 176, 44, 17, Scaler),
                                                           new IOTerminalData(5, bData[0], "DI-3-", 77, 194, 44, 17, Scaler),
                                                           new IOTerminalData(6, bData[0], "DI-4+", 77, 212, 44, 17, Scaler),
                                                           new IOTerminalData(7, bData[0], "DI-4-", 77, 230, 44, 17, Scaler),
                
                                                           // ANALOG INPUT
                                                           new IOTerminalData(8, bData[1], "SEN3-", 147, 64, 18, 44, Scaler),
                                                           new IOTerminalData(9, bData[1], "SEN3+", 166, 64, 18, 44, Scaler),
                                                           new IOTerminalData(10, bData[1], "COM", 185, 64, 18, 44, Scaler),
                                                           new IOTerminalData(11, bData[1], "SEN2-", 204, 64, 18, 44, Scaler),
                                                           new IOTerminalData(12, bData[1], "SEN2+", 223, 64, 18, 44, Scaler),
                                                           new IOTerminalData(13, bData[1], "SEN1-", 242, 64, 18, 44, Scaler),
                                                           new IOTerminalData(14, bData[1], "SEN1+", 261, 64, 18, 44, Scaler),
                                                           new IOTerminalData(15, bData[1], "PWR", 280, 64, 18, 44, Scaler),
                
                                                           // SERIAL PORTS
                                                           new IOTerminalData(16, bData[2], "RS-485-2, B", 537, 64, 18, 44, Scaler),
                                                           new IOTerminalData(17, bData[2], "RS-485-2, A", 555, 64, 18, 44, Scaler),
                                                           new IOTerminalData(18, bData[2], "COM", 573, 64, 18, 44, Scaler),
                                                           new IOTerminalData(19, bData[2], "RS-485-1, B", 591, 64, 18, 44, Scaler),
                                                           new IOTerminalData(20, bData[2], "RS-485-1, A", 609, 64, 18, 44, Scaler),
                                                           new IOTerminalData(21, bData[2], "COM", 627, 64, 18, 44, Scaler),
                                                           new IOTerminalData(22, bData[2], "RS-232-0, TX", 645, 64, 18, 44, Scaler),
                                                           new IOTerminalData(23, bData[2], "RS-232-0, RX", 663, 64, 18, 44, Scaler),
                
                                                           // I2C
                                                           new IOTerminalData(24, bData[3], "COM", 732, 64, 18, 44, Scaler),
                                                           new IOTerminalData(25, bData[3], "SCL", 750, 64, 18, 44, Scaler),
                                                           new IOTerminalData(26, bData[3], "SDA", 768, 64, 18, 44, Scaler),
                                                           new IOTerminalData(27, bData[3], "VCC", 786, 64, 18, 44, Scaler),
                
                                                           // STEPPER MOTOR
                                                           new IOTerminalData(28, bData[4], "WHT", 854, 64, 18, 44, Scaler),
                                                           new IOTerminalData(29, bData[4], "BLK", 872, 64, 18, 44, Scaler),
                                                           new IOTerminalData(30, bData[4], "BLU", 890, 64, 18, 44, Scaler),
                                                           new IOTerminalData(31, bData[4], "RED", 908, 64, 18, 44, Scaler),
                                                           new IOTerminalData(32, bData[4], "PWR", 926, 64, 18, 44, Scaler),
                
                                                           // ANALOG OUTPUTS
                                                           new IOTerminalData(33, bData[5], "AO-2-", 116, 624, 18, 44, Scaler),
                                                           new IOTerminalData(34, bData[5], "AO-2+", 134, 624, 18, 44, Scaler),
                                                           new IOTerminalData(35, bData[5], "AO-1-", 152, 624, 18, 44, Scaler),
                                                           new IOTerminalData(36, bData[5], "AO-1+", 170, 624, 18, 44, Scaler),
                
                                                           // RELAY OUTPUTS
                                                           new IOTerminalData(37, bData[6], "RLY-1 NO", 264, 624, 18, 44, Scaler),
                                                           new IOTerminalData(38, bData[6], "RLY-1 COM", 282, 624, 18, 44, Scaler),
                                                           new IOTerminalData(39, bData[6], "RLY-1 NC", 300, 624, 18, 44, Scaler),
                                                           new IOTerminalData(40, bData[6], "RLY-2 NO", 318, 624, 18, 44, Scaler),
                                                           new IOTerminalData(41, bData[6], "RLY-2 COM", 336, 624, 18, 44, Scaler),
                                                           new IOTerminalData(42, bData[6], "RLY-2 NC", 354, 624, 18, 44, Scaler),
                                                           new IOTerminalData(43, bData[6], "RLY-3 NO", 372, 624, 18, 44, Scaler),
                                                           new IOTerminalData(44, bData[6], "RLY-3 COM", 390, 624, 18, 44, Scaler),
                                                           new IOTerminalData(45, bData[6], "RLY-3 NC", 408, 624, 18, 44, Scaler),
                                                           new IOTerminalData(46, bData[6], "RLY-4 NO", 426, 624, 18, 44, Scaler),
                                                           new IOTerminalData(47, bData[6], "RLY-4 COM", 444, 624, 18, 44, Scaler),
                                                           new IOTerminalData(48, bData[6], "RLY-4 NC", 462, 624, 18, 44, Scaler),
                
                                                           // SOLENOID OUTPUTS
                                                           new IOTerminalData(49, bData[7], "S1", 556, 624, 18, 44, Scaler),
                                                           new IOTerminalData(50, bData[7], "S1", 574, 624, 18, 44, Scaler),
                                                           new IOTerminalData(51, bData[7], "S2", 592, 624, 18, 44, Scaler),
                                                           new IOTerminalData(52, bData[7], "S2", 610, 624, 18, 44, Scaler),
                                                           new IOTerminalData(53, bData[7], "S3", 628, 624, 18, 44, Scaler),
                                                           new IOTerminalData(54, bData[7], "S3", 646, 624, 18, 44, Scaler),
                                                           new IOTerminalData(55, bData[7], "S4", 664, 624, 18, 44, Scaler),
                                                           new IOTerminalData(56, bData[7], "S4", 682, 624, 18, 44, Scaler),
                                                           new IOTerminalData(57, bData[7], "F1", 700, 624, 18, 44, Scaler),
                                                           new IOTerminalData(58, bData[7], "F1", 718, 624, 18, 44, Scaler),
                
                                                           // POWER
                                                           new IOTerminalData(59, bData[8], "FG - Frame Gnd", 773, 615, 33, 43, Scaler),
                                                           new IOTerminalData(60, bData[8], "F-H - Furnace Hot", 807, 615, 33, 43, Scaler),
                                                           new IOTerminalData(61, bData[8], "F-N - Furnace Neutral", 841, 615, 33, 43, Scaler),
                                                           new IOTerminalData(62, bData[8], "L-N - Line Neutral", 875, 615, 33, 43, Scaler),
                                                           new IOTerminalData(63, bData[8], "L-H - Line Hot", 909, 615, 33, 43, Scaler),
                                                       };

        /// <summary>
        /// The argument is the terminal under the pointer. For hover and mouse-down it can be null
        /// when the pointer is over no terminal.
        /// </summary>
        public delegate void TerminalEventHandler(IOTerminalData terminal);

        /// <summary>
        /// Raised only when the terminal under the pointer differs from the last one seen,
        /// including the change to null when the pointer leaves every terminal.
        /// </summary>
        public event TerminalEventHandler TerminalHoverEventHandler;
        /// <summary>
        /// Raised on every mouse-down, even when no terminal was hit, in which case the argument is
        /// null.
        /// </summary>
        public event TerminalEventHandler TerminalMouseDownEventHandler;
        /// <summary>
        /// Raised only when a terminal was hit, so handlers never receive null.
        /// </summary>
        public event TerminalEventHandler TerminalDoubleClickEventHandler;

        /// <summary>
        /// Chooses which `Misc` bitmap `SetTerminalImage` puts on a flexible marker: analog,
        /// discrete, or frequency for the saw-tooth case.
        /// </summary>
        public enum ImageType {
            Analog,
            SquareWave,
            SawTooth,
        }

        /// <summary>
        /// Gets the IO terminals.
        /// </summary>
        /// <value>The terminals.</value>
        private IOTerminalData this[Int32 index] { get { return index < 0 || index >= tData.Length ? null : tData[index]; } }


        /// <summary>
        /// Holds the terminal object last found under the pointer, not a number, and is compared by
        /// reference. All three mouse overrides write it. Starting as null means moving over empty
        /// board raises no hover until a terminal is reached.
        /// </summary>
        private IOTerminalData lastTerminalIndex = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlBoardLayoutRevE"/> class.
        /// </summary>
        public UserControlBoardLayoutRevE() {
            // Creates the child controls that `OnLoad` and the setters below write to, so it must
            // run first.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the help text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetHelpText(String text) {
            // The label has `UseMnemonic` off, so an ampersand in the text is shown as typed
            // rather than as an access-key underline.
            labelTerminalInfo.Text = text;
        }

        /// <summary>
        /// Sets the help image.
        /// </summary>
        /// <param name="img">The img.</param>
        public void SetHelpImage(Image img) {
            // The help box has no size mode set, so the image is drawn at its own size from the
            // top-left and clipped to 386×168.
            pictureBoxHelp.Image = img;
        }

        /// <summary>
        /// Sets the terminal image.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="iTyp">The i typ.</param>
        public void SetTerminalImage(String name, ImageType iTyp) {
            // Stays -1 when no label contains `name`, and then the index switch below matches
            // nothing and no marker changes.
            Int32 idx = -1;
            // Case-sensitive substring match in table order, so the first hit wins. "S1" skips
            // "SEN1-" and the RS-485 labels and lands on index 49. A name such as "COM" stops at
            // index 10, which has no marker, so nothing changes. A null name throws from
            // `String.Contains`.
            for (Int32 i = 0; i < tData.Length; i++) {
                if (!tData[i].BoardLabel.Contains(name)) {
                    continue;
                }
                idx = i;
                break;
            }

            // An `iTyp` outside the three listed values leaves this null, and the chosen marker's
            // background is then cleared.
            Image img = null;
            switch (iTyp) {
            case ImageType.SquareWave:
                img = Misc.BitmapDiscreteIO;
                break;

            case ImageType.Analog:
                img = Misc.BitmapAnalogIO;
                break;

            case ImageType.SawTooth:
                img = Misc.BitmapFrequency;
                break;
            }

            // Only the flexible digital inputs (0–7) and solenoid terminals (49–58) have
            // changeable markers. Each pair of consecutive indices shares one box. For example,
            // "DI-2" finds index 2, and "DI-2-" finds index 3; both update `pictureBoxFlexD2`.
            switch (idx) {
            case 0:
            case 1:
                pictureBoxFlexD1.BackgroundImage = img;
                break;

            case 2:
            case 3:
                pictureBoxFlexD2.BackgroundImage = img;
                break;

            case 4:
            case 5:
                pictureBoxFlexD3.BackgroundImage = img;
                break;

            case 6:
            case 7:
                pictureBoxFlexD4.BackgroundImage = img;
                break;

            case 49:
            case 50:
                pictureBoxFlexS1.BackgroundImage = img;
                break;

            case 51:
            case 52:
                pictureBoxFlexS2.BackgroundImage = img;
                break;

            case 53:
            case 54:
                pictureBoxFlexS3.BackgroundImage = img;
                break;

            case 55:
            case 56:
                pictureBoxFlexS4.BackgroundImage = img;
                break;

            case 57:
            case 58:
                pictureBoxFlexS5.BackgroundImage = img;
                break;
            }
        }

        /// <summary>
        /// The base call comes first so `Load` subscribers run before the images are replaced. The
        /// background casts assume the resource image is a `Bitmap`, and the bottom-left pixel's
        /// colour is taken as the colour to make transparent across the whole image.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // Make the background color of the image transparent.
            Color bgColor = ((Bitmap)BackgroundImage).GetPixel(0, BackgroundImage.Size.Height - 1);
            ((Bitmap)BackgroundImage).MakeTransparent(bgColor);

            // Analog In
            pictureBoxA1.BackgroundImage = Misc.BitmapAnalogIO;
            // The designer gave these boxes sine-wave resources. At load they are replaced with
            // the shared `Misc` analog bitmap, as are the analog-output boxes below.
            pictureBoxA2.BackgroundImage = Misc.BitmapAnalogIO;
            pictureBoxA3.BackgroundImage = Misc.BitmapAnalogIO;

            // Analog Out
            pictureBoxAO1.BackgroundImage = Misc.BitmapAnalogIO;
            pictureBoxAO2.BackgroundImage = Misc.BitmapAnalogIO;

            // Relay Out
            pictureBoxR1.BackgroundImage = Misc.BitmapDiscreteIO;
            // Relay markers take the discrete bitmap. `SetTerminalImage` never touches the R, V, A
            // or AO boxes, so these load-time images stay for the control's lifetime.
            pictureBoxR2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxR3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxR4.BackgroundImage = Misc.BitmapDiscreteIO;

            // The four V boxes along the top right receive the same discrete bitmap as the relays.
            pictureBoxV1.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV4.BackgroundImage = Misc.BitmapDiscreteIO;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Recording the hit here means a following mouse move over the same terminal does not
            // also raise a hover event.
            lastTerminalIndex = _find_terminal(e.Location);
            if(TerminalMouseDownEventHandler != null) TerminalMouseDownEventHandler(lastTerminalIndex);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            IOTerminalData i = _find_terminal(e.Location);
            // Fires on change only. Moving from DI-1+ to DI-1- raises hover with the DI-1- entry.
            // Further moves inside DI-1- raise nothing. Moving off all terminals raises hover once
            // with null.
            if (i != lastTerminalIndex && TerminalHoverEventHandler != null) TerminalHoverEventHandler(i);
            lastTerminalIndex = i;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            base.OnMouseDoubleClick(e);
            IOTerminalData i = _find_terminal(e.Location);
            // The null check keeps double-clicks on empty board silent, unlike mouse-down.
            if (i != null && TerminalDoubleClickEventHandler != null) TerminalDoubleClickEventHandler(i);
            // Updated even when nothing was hit, so the next move compares against this click's
            // result.
            lastTerminalIndex = i;
        }

        /// <summary>
        /// Finds the terminal.
        /// </summary>
        /// <param name="pt">The pt.</param>
        /// <returns>The terminal at the point, or null.</returns>
        private static IOTerminalData _find_terminal(Point pt) {
            // Linear scan over all 64 rectangles. The point is in this control's client
            // coordinates, as supplied by `MouseEventArgs`, and `IOTerminalData.Contains` decides
            // whether it falls inside a terminal's area.
            for (Int32 i = 0; i < tData.Length; i++) {
                if (!tData[i].Contains(pt.X, pt.Y)) {
                    continue;
                }
                return tData[i];
            }
            // Reached when no terminal contains the point. The mouse overrides pass this null
            // through to the events as described above.
            return null;
        }
    }
}
