/*
 * Shows a board picture as a WinForms user control, with small signal-icon picture boxes over a
 * stretched background, plus a help label and help picture that callers fill in. A static table of
 * 64 terminals, each tied to one of nine blocks and given a rectangle, is hit-tested against mouse
 * positions. Those hits turn pointer moves, presses and double-clicks into terminal events for the
 * host. SetTerminalImage lets callers swap the icons of the digital-input and solenoid-output
 * boxes by terminal label, while OnLoad fixes the icons of the others. lastTerminalIndex is the
 * only per-instance state, and the mouse handlers share it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.UserForms.Decorations
{
    /// <summary>
    /// User control for the touch screen of the main form to show the GUI of the ICE Box board layout.
    /// </summary>
    internal class UserControlBoardLayoutRevE : UserControl
    {
        #region public class display contsants
        /// <summary>
        /// Passed unchanged as the last argument of every tData entry; how it affects the listed
        /// coordinates is decided inside IOTerminalData.
        /// </summary>
        private const float Scaler = 0.636719f; // rev E scaling factor

        
        /// <summary>
        /// Nine blocks, indexed 0 to 8 by position, which tData entries point at through bData[n].
        /// It must stay declared above tData, because static field initializers run in textual
        /// order; moved below, bData would still be null while tData is built and the type
        /// initializer would throw.
        /// </summary>
        private static IOBlockData[] bData = new IOBlockData[] 
        { 
            new IOBlockData (  0, "DIGITAL INPUTS"),
            new IOBlockData (  1, "ANALOG INPUTS"),
            new IOBlockData (  2, "SERIAL PORTS"),
            new IOBlockData (  3, "I2C"),
            new IOBlockData (  4, "STEPPER MOTOR"),
            new IOBlockData (  5, "ANALOG OUTPUTS"),
            new IOBlockData (  6, "RELAY OUTPUTS"),
            new IOBlockData (  7, "SOLENOID OUTPUTS"),
            new IOBlockData (  8, "POWER"),
        };

        /// <summary>
        /// Chooses the bitmap in SetTerminalImage: SquareWave gives Misc.BitmapDiscreteIO, Analog
        /// gives Misc.BitmapAnalogIO and SawTooth gives Misc.BitmapFrequency.
        /// </summary>
        public enum ImageType { Analog, SquareWave, SawTooth }
        #endregion

        #region events
        /// <summary>
        /// Receives the terminal under the pointer; hover and mouse-down handlers may get null when
        /// the pointer is over no terminal, double-click handlers never do.
        /// </summary>
        public delegate void TerminalEventHandler (IOTerminalData terminal);

        /// <summary>
        /// Raised from OnMouseMove only when the terminal under the pointer changes, including a
        /// change to null when the pointer leaves every terminal.
        /// </summary>
        public event TerminalEventHandler TerminalHoverEventHandler;

        /// <summary>
        /// Raised on every mouse press, with null when the press misses all terminals.
        /// </summary>
        public event TerminalEventHandler TerminalMouseDownEventHandler;

        /// <summary>
        /// Raised on a double-click only when the pointer is over a terminal.
        /// </summary>
        public event TerminalEventHandler TerminalDoubleClickEventHandler;
        #endregion

        #region static data
        /// <summary>
        /// Terminals in board order; SetTerminalImage switches on the array position, not on the
        /// first constructor argument, though the two match here. Each entry takes a block, a
        /// label, x, y, width, height and Scaler. Labels repeat (COM, PWR, and each solenoid label
        /// twice), so any lookup by label stops at the first matching entry.
        /// </summary>
        private static IOTerminalData[] tData = new IOTerminalData[] 
        {
            // Digital Inputs
            new IOTerminalData (  0, bData[0], "DI-1+",   77, 104, 44, 17, Scaler),
            new IOTerminalData (  1, bData[0], "DI-1-",   77, 122, 44, 17, Scaler),
            new IOTerminalData (  2, bData[0], "DI-2+",   77, 140, 44, 17, Scaler),
            new IOTerminalData (  3, bData[0], "DI-2-",   77, 158, 44, 17, Scaler),
            new IOTerminalData (  4, bData[0], "DI-3+",   77, 176, 44, 17, Scaler),
            new IOTerminalData (  5, bData[0], "DI-3-",   77, 194, 44, 17, Scaler),
            new IOTerminalData (  6, bData[0], "DI-4+",   77, 212, 44, 17, Scaler),
            new IOTerminalData (  7, bData[0], "DI-4-",   77, 230, 44, 17, Scaler),

            // Analog Inputs
            new IOTerminalData (  8, bData[1], "SEN3-",  147, 64, 18, 44, Scaler),
            new IOTerminalData (  9, bData[1], "SEN3+",  166, 64, 18, 44, Scaler),
            new IOTerminalData ( 10, bData[1], "COM",    185, 64, 18, 44, Scaler),
            new IOTerminalData ( 11, bData[1], "SEN2-",  204, 64, 18, 44, Scaler),
            new IOTerminalData ( 12, bData[1], "SEN2+",  223, 64, 18, 44, Scaler),
            new IOTerminalData ( 13, bData[1], "SEN1-",  242, 64, 18, 44, Scaler),
            new IOTerminalData ( 14, bData[1], "SEN1+",  261, 64, 18, 44, Scaler),
            new IOTerminalData ( 15, bData[1], "PWR",    280, 64, 18, 44, Scaler),

            // Serial Ports
            new IOTerminalData ( 16, bData[2], "RS-485-2, B", 537, 64, 18, 44, Scaler),
            new IOTerminalData ( 17, bData[2], "RS-485-2, A", 555, 64, 18, 44, Scaler),
            new IOTerminalData ( 18, bData[2], "COM",        573, 64, 18, 44, Scaler),
            new IOTerminalData ( 19, bData[2], "RS-485-1, B", 591, 64, 18, 44, Scaler),
            new IOTerminalData ( 20, bData[2], "RS-485-1, A", 609, 64, 18, 44, Scaler),
            new IOTerminalData ( 21, bData[2], "COM",        627, 64, 18, 44, Scaler),
            new IOTerminalData ( 22, bData[2], "RS-232-0, TX", 645, 64, 18, 44, Scaler),  
            new IOTerminalData ( 23, bData[2], "RS-232-0, RX", 663, 64, 18, 44, Scaler),  

            // I2C
            new IOTerminalData ( 24, bData[3], "COM", 732, 64, 18, 44, Scaler),    
            new IOTerminalData ( 25, bData[3], "SCL", 750, 64, 18, 44, Scaler), 
            new IOTerminalData ( 26, bData[3], "SDA", 768, 64, 18, 44, Scaler), 
            new IOTerminalData ( 27, bData[3], "VCC", 786, 64, 18, 44, Scaler), 

            // Stepper Motor
            new IOTerminalData ( 28, bData[4], "WHT", 854, 64, 18, 44, Scaler), 
            new IOTerminalData ( 29, bData[4], "BLK", 872, 64, 18, 44, Scaler), 
            new IOTerminalData ( 30, bData[4], "BLU", 890, 64, 18, 44, Scaler), 
            new IOTerminalData ( 31, bData[4], "RED", 908, 64, 18, 44, Scaler), 
            new IOTerminalData ( 32, bData[4], "PWR", 926, 64, 18, 44, Scaler), 

            // Analog Output
            new IOTerminalData ( 33, bData[5], "AO-2-",  116, 624, 18, 44, Scaler), 
            new IOTerminalData ( 34, bData[5], "AO-2+",  134, 624, 18, 44, Scaler), 
            new IOTerminalData ( 35, bData[5], "AO-1-",  152, 624, 18, 44, Scaler), 
            new IOTerminalData ( 36, bData[5], "AO-1+",  170, 624, 18, 44, Scaler), 

            // Relay Output
            new IOTerminalData ( 37, bData[6], "RLY-1 NO",   264, 624, 18, 44, Scaler), 
            new IOTerminalData ( 38, bData[6], "RLY-1 COM",  282, 624, 18, 44, Scaler), 
            new IOTerminalData ( 39, bData[6], "RLY-1 NC",   300, 624, 18, 44, Scaler), 
            new IOTerminalData ( 40, bData[6], "RLY-2 NO",   318, 624, 18, 44, Scaler), 
            new IOTerminalData ( 41, bData[6], "RLY-2 COM",  336, 624, 18, 44, Scaler), 
            new IOTerminalData ( 42, bData[6], "RLY-2 NC",   354, 624, 18, 44, Scaler), 
            new IOTerminalData ( 43, bData[6], "RLY-3 NO",   372, 624, 18, 44, Scaler), 
            new IOTerminalData ( 44, bData[6], "RLY-3 COM",  390, 624, 18, 44, Scaler), 
            new IOTerminalData ( 45, bData[6], "RLY-3 NC",   408, 624, 18, 44, Scaler), 
            new IOTerminalData ( 46, bData[6], "RLY-4 NO",   426, 624, 18, 44, Scaler), 
            new IOTerminalData ( 47, bData[6], "RLY-4 COM",  444, 624, 18, 44, Scaler), 
            new IOTerminalData ( 48, bData[6], "RLY-4 NC",   462, 624, 18, 44, Scaler), 

            // Solenoid Output
            new IOTerminalData ( 49, bData[7], "S1", 556, 624, 18, 44, Scaler), 
            new IOTerminalData ( 50, bData[7], "S1", 574, 624, 18, 44, Scaler), 
            new IOTerminalData ( 51, bData[7], "S2", 592, 624, 18, 44, Scaler), 
            new IOTerminalData ( 52, bData[7], "S2", 610, 624, 18, 44, Scaler), 
            new IOTerminalData ( 53, bData[7], "S3", 628, 624, 18, 44, Scaler), 
            new IOTerminalData ( 54, bData[7], "S3", 646, 624, 18, 44, Scaler), 
            new IOTerminalData ( 55, bData[7], "S4", 664, 624, 18, 44, Scaler), 
            new IOTerminalData ( 56, bData[7], "S4", 682, 624, 18, 44, Scaler), 
            new IOTerminalData ( 57, bData[7], "F1", 700, 624, 18, 44, Scaler), 
            new IOTerminalData ( 58, bData[7], "F1", 718, 624, 18, 44, Scaler), 

            // Power
            new IOTerminalData ( 59, bData[8], "FG - Frame Gnd",      773,   615,   33,   43,  Scaler),
            new IOTerminalData ( 60, bData[8], "F-H - Furnace Hot",   807,   615,   33,   43,  Scaler),
            new IOTerminalData ( 61, bData[8], "F-N - Furnace Neutral", 841, 615,   33,   43,  Scaler),
            new IOTerminalData ( 62, bData[8], "L-N - Line Neutral",    875, 615,   33,   43,  Scaler),
            new IOTerminalData ( 63, bData[8], "L-H - Line Hot",        909, 615,   33,   43,  Scaler),
        };

        #endregion

        #region private class constants, memnbers and methods
        /// <summary>
        /// Icon boxes drawn over the board. FlexD1 to FlexD4 and FlexS1 to FlexS5 can be changed
        /// later through SetTerminalImage; the A, AO, R and V boxes get fixed bitmaps in OnLoad.
        /// </summary>
        private PictureBox pictureBoxAO1;
        private PictureBox pictureBoxAO2;
        private PictureBox pictureBoxFlexS5;
        private PictureBox pictureBoxFlexS4;
        private PictureBox pictureBoxFlexS3;
        private PictureBox pictureBoxFlexS2;
        private PictureBox pictureBoxFlexS1;
        private PictureBox pictureBoxR4;
        private PictureBox pictureBoxR3;
        private PictureBox pictureBoxR2;
        private PictureBox pictureBoxR1;
        private PictureBox pictureBoxFlexD4;
        private PictureBox pictureBoxFlexD3;
        private PictureBox pictureBoxFlexD2;
        private PictureBox pictureBoxFlexD1;
        private PictureBox pictureBoxA3;
        private PictureBox pictureBoxA2;
        private PictureBox pictureBoxA1;
        private PictureBox pictureBoxV4;
        private PictureBox pictureBoxV3;
        private PictureBox pictureBoxV2;
        private PictureBox pictureBoxV1;
        /// <summary>
        /// Shows text from SetHelpText; UseMnemonic is off in the designer, so an ampersand is
        /// drawn as is instead of underlining the next letter.
        /// </summary>
        private Label labelTerminalInfo;
        /// <summary>
        /// Shows the image from SetHelpImage, placed just below labelTerminalInfo.
        /// </summary>
        private PictureBox pictureBoxHelp;

        /// <summary>
        /// Terminal last found under the pointer by any mouse handler, or null. OnMouseMove
        /// compares against it so hover fires only on a change; OnMouseDown and OnMouseDoubleClick
        /// also overwrite it, so a move right after a press on the same terminal raises no hover.
        /// </summary>
        private IOTerminalData lastTerminalIndex = null;

        #endregion

        #region public class methods 

        /// <summary>
        /// Builds the child controls and background through InitializeComponent; the terminal and
        /// block tables are static and shared by every instance, so nothing else is set up per
        /// instance.
        /// </summary>
        public UserControlBoardLayoutRevE()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Bounds-checked read of tData: any index below 0 or at or above tData.Length returns null
        /// instead of throwing.
        /// </summary>
        private IOTerminalData this[int index]
        {
            get { return ((index >= 0 && index < tData.Length)) ? tData[index] : null; }
        }

        public void SetHelpText (string text)
        {
            this.labelTerminalInfo.Text = text;
        }
            
        /// <summary>
        /// Passing null clears the help picture.
        /// </summary>
        public void SetHelpImage (System.Drawing.Image img)
        {
            this.pictureBoxHelp.Image = img;
        }

        /// <summary>
        /// Finds the first terminal whose BoardLabel contains name as a case-sensitive substring,
        /// then gives the matching icon box the bitmap for iTyp. Example: "S2" first matches index
        /// 51, case 51/52 sets pictureBoxFlexS2; "DI-3" matches index 4 and sets pictureBoxFlexD3.
        /// A null name throws from String.Contains.
        /// </summary>
        public void SetTerminalImage (string name, ImageType iTyp)
        {
            int terminalIndex = -1;
            for (int i = 0; i < tData.Length; i++)
                if (tData[i].BoardLabel.Contains (name))
                {
                    terminalIndex = i;
                    break;
                }

            // Stays null if iTyp is none of the three named values, and the null then clears the
            // chosen box's background.
            System.Drawing.Image bmp = null;
            switch (iTyp)
            {
                case ImageType.SquareWave:
                    bmp = Mibedor.ICE.Utilities.Misc.BitmapDiscreteIO;
                    break;

                case ImageType.Analog:
                    bmp = Mibedor.ICE.Utilities.Misc.BitmapAnalogIO;
                    break;

                case ImageType.SawTooth:
                    bmp = Mibedor.ICE.Utilities.Misc.BitmapFrequency;
                    break;
            }

            // Only terminals 0 to 7 and 49 to 58 have a box. A match elsewhere, such as "COM"
            // resolving to index 10, or no match at all (-1), falls to default and changes
            // nothing.
            switch (terminalIndex)
            {
                case  0: case  1: this.pictureBoxFlexD1.BackgroundImage = bmp; break;
                case  2: case  3: this.pictureBoxFlexD2.BackgroundImage = bmp; break;
                case  4: case  5: this.pictureBoxFlexD3.BackgroundImage = bmp; break;
                case  6: case  7: this.pictureBoxFlexD4.BackgroundImage = bmp; break;

                case 49: case 50: this.pictureBoxFlexS1.BackgroundImage = bmp; break;
                case 51: case 52: this.pictureBoxFlexS2.BackgroundImage = bmp; break;
                case 53: case 54: this.pictureBoxFlexS3.BackgroundImage = bmp; break;
                case 55: case 56: this.pictureBoxFlexS4.BackgroundImage = bmp; break;
                case 57: case 58: this.pictureBoxFlexS5.BackgroundImage = bmp; break;

                default:
                    break;
            }
        }
        #endregion

        #region overhidden methods and events
        /// <summary>
        /// base.OnLoad raises the Load event first, so Load subscribers still see the designer
        /// images.
        /// </summary>
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad (e);

            // Takes the bottom-left pixel (x 0, last row) as the key colour and makes every pixel
            // of that colour transparent in the background bitmap. The cast throws if
            // BackgroundImage is not a Bitmap, and a null BackgroundImage throws as well.
            Color color = ((System.Drawing.Bitmap)this.BackgroundImage).GetPixel (0, this.BackgroundImage.Size.Height - 1);
            ((System.Drawing.Bitmap)this.BackgroundImage).MakeTransparent (color);

            // Replaces the designer's resource images with the Misc bitmaps, the analog one for
            // the A and AO boxes.
            this.pictureBoxA1.BackgroundImage  = Utilities.Misc.BitmapAnalogIO;
            this.pictureBoxA2.BackgroundImage  = Utilities.Misc.BitmapAnalogIO;
            this.pictureBoxA3.BackgroundImage  = Utilities.Misc.BitmapAnalogIO;
            this.pictureBoxAO1.BackgroundImage = Utilities.Misc.BitmapAnalogIO;
            this.pictureBoxAO2.BackgroundImage = Utilities.Misc.BitmapAnalogIO;

            // Relay and V boxes take the discrete bitmap; the Flex boxes keep the designer images
            // until SetTerminalImage changes them.
            this.pictureBoxR1.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxR2.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxR3.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxR4.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;

            this.pictureBoxV1.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxV2.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxV3.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
            this.pictureBoxV4.BackgroundImage = Utilities.Misc.BitmapDiscreteIO;
        }

        protected override void OnMouseDown (MouseEventArgs e)
        {
            base.OnMouseDown (e);

            // Stored before the event is raised, so the next OnMouseMove over the same terminal
            // reports no hover.
            lastTerminalIndex = _find_terminal (e.Location);
            if (this.TerminalMouseDownEventHandler != null)
                this.TerminalMouseDownEventHandler (lastTerminalIndex);
        }

        protected override void OnMouseMove (MouseEventArgs e)
        {
            base.OnMouseMove (e);

            IOTerminalData terminal = _find_terminal (e.Location);
            // Moving from one terminal onto another raises hover once with the new one, further
            // moves inside it raise nothing, and leaving all terminals raises once with null.
            if (terminal != lastTerminalIndex)
            {
                if (this.TerminalHoverEventHandler != null)
                    this.TerminalHoverEventHandler (terminal);
            }

            lastTerminalIndex = terminal;
        }

        protected override void OnMouseDoubleClick (MouseEventArgs e)
        {
            base.OnMouseDoubleClick (e);
            
            // Only a hit raises the event, but the result, null included, still replaces
            // lastTerminalIndex so the next move is compared against it.
            IOTerminalData terminal = _find_terminal (e.Location);
            if (terminal != null)
            {
                if (this.TerminalDoubleClickEventHandler != null)
                    this.TerminalDoubleClickEventHandler (terminal);
            }

            lastTerminalIndex = terminal;
        }

        /// <summary>
        /// Linear scan in tData order returning the first entry whose Contains accepts the point,
        /// given in this control's client coordinates by MouseEventArgs.Location. Where rectangles
        /// overlap the lower index wins; null means no terminal was hit.
        /// </summary>
        private static IOTerminalData _find_terminal (System.Drawing.Point pt)
        {
            for (int i = 0; i < tData.Length; i++)
                if (tData[i].Contains (pt))
                    return tData[i];

            return null;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The picture boxes and label sit in Controls and are disposed by base.Dispose; the
            // components container is disposed here only when it exists.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTerminalInfo = new System.Windows.Forms.Label();
            this.pictureBoxV4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxA3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxA2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxA1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAO1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAO2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS5 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTerminalInfo
            // 
            this.labelTerminalInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelTerminalInfo.ForeColor = System.Drawing.Color.Yellow;
            this.labelTerminalInfo.Location = new System.Drawing.Point(107, 97);
            this.labelTerminalInfo.Name = "labelTerminalInfo";
            this.labelTerminalInfo.Size = new System.Drawing.Size(386, 17);
            this.labelTerminalInfo.TabIndex = 40;
            this.labelTerminalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTerminalInfo.UseMnemonic = false;
            // 
            // pictureBoxV4
            // 
            this.pictureBoxV4.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxV4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV4.Location = new System.Drawing.Point(595, 75);
            this.pictureBoxV4.Name = "pictureBoxV4";
            this.pictureBoxV4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV4.TabIndex = 39;
            this.pictureBoxV4.TabStop = false;
            // 
            // pictureBoxV3
            // 
            this.pictureBoxV3.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxV3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV3.Location = new System.Drawing.Point(573, 75);
            this.pictureBoxV3.Name = "pictureBoxV3";
            this.pictureBoxV3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV3.TabIndex = 38;
            this.pictureBoxV3.TabStop = false;
            // 
            // pictureBoxV2
            // 
            this.pictureBoxV2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxV2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV2.Location = new System.Drawing.Point(552, 75);
            this.pictureBoxV2.Name = "pictureBoxV2";
            this.pictureBoxV2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV2.TabIndex = 37;
            this.pictureBoxV2.TabStop = false;
            // 
            // pictureBoxV1
            // 
            this.pictureBoxV1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxV1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV1.Location = new System.Drawing.Point(530, 75);
            this.pictureBoxV1.Name = "pictureBoxV1";
            this.pictureBoxV1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV1.TabIndex = 36;
            this.pictureBoxV1.TabStop = false;
            // 
            // pictureBoxA3
            // 
            this.pictureBoxA3.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSineWave;
            this.pictureBoxA3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxA3.Location = new System.Drawing.Point(157, 75);
            this.pictureBoxA3.Name = "pictureBoxA3";
            this.pictureBoxA3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxA3.TabIndex = 35;
            this.pictureBoxA3.TabStop = false;
            // 
            // pictureBoxA2
            // 
            this.pictureBoxA2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSineWave;
            this.pictureBoxA2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxA2.Location = new System.Drawing.Point(136, 75);
            this.pictureBoxA2.Name = "pictureBoxA2";
            this.pictureBoxA2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxA2.TabIndex = 34;
            this.pictureBoxA2.TabStop = false;
            // 
            // pictureBoxA1
            // 
            this.pictureBoxA1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSineWave;
            this.pictureBoxA1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxA1.Location = new System.Drawing.Point(102, 75);
            this.pictureBoxA1.Name = "pictureBoxA1";
            this.pictureBoxA1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxA1.TabIndex = 33;
            this.pictureBoxA1.TabStop = false;
            // 
            // pictureBoxFlexD4
            // 
            this.pictureBoxFlexD4.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD4.Location = new System.Drawing.Point(75, 136);
            this.pictureBoxFlexD4.Name = "pictureBoxFlexD4";
            this.pictureBoxFlexD4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD4.TabIndex = 32;
            this.pictureBoxFlexD4.TabStop = false;
            // 
            // pictureBoxFlexD3
            // 
            this.pictureBoxFlexD3.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD3.Location = new System.Drawing.Point(75, 114);
            this.pictureBoxFlexD3.Name = "pictureBoxFlexD3";
            this.pictureBoxFlexD3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD3.TabIndex = 31;
            this.pictureBoxFlexD3.TabStop = false;
            // 
            // pictureBoxFlexD2
            // 
            this.pictureBoxFlexD2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD2.Location = new System.Drawing.Point(75, 91);
            this.pictureBoxFlexD2.Name = "pictureBoxFlexD2";
            this.pictureBoxFlexD2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD2.TabIndex = 30;
            this.pictureBoxFlexD2.TabStop = false;
            // 
            // pictureBoxFlexD1
            // 
            this.pictureBoxFlexD1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD1.Location = new System.Drawing.Point(75, 68);
            this.pictureBoxFlexD1.Name = "pictureBoxFlexD1";
            this.pictureBoxFlexD1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD1.TabIndex = 29;
            this.pictureBoxFlexD1.TabStop = false;
            // 
            // pictureBoxAO1
            // 
            this.pictureBoxAO1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSineWave;
            this.pictureBoxAO1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAO1.Location = new System.Drawing.Point(99, 382);
            this.pictureBoxAO1.Name = "pictureBoxAO1";
            this.pictureBoxAO1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAO1.TabIndex = 28;
            this.pictureBoxAO1.TabStop = false;
            // 
            // pictureBoxAO2
            // 
            this.pictureBoxAO2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSineWave;
            this.pictureBoxAO2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAO2.Location = new System.Drawing.Point(75, 382);
            this.pictureBoxAO2.Name = "pictureBoxAO2";
            this.pictureBoxAO2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAO2.TabIndex = 27;
            this.pictureBoxAO2.TabStop = false;
            // 
            // pictureBoxFlexS5
            // 
            this.pictureBoxFlexS5.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSawToothWave;
            this.pictureBoxFlexS5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS5.Location = new System.Drawing.Point(460, 364);
            this.pictureBoxFlexS5.Name = "pictureBoxFlexS5";
            this.pictureBoxFlexS5.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS5.TabIndex = 26;
            this.pictureBoxFlexS5.TabStop = false;
            // 
            // pictureBoxFlexS4
            // 
            this.pictureBoxFlexS4.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS4.Location = new System.Drawing.Point(435, 365);
            this.pictureBoxFlexS4.Name = "pictureBoxFlexS4";
            this.pictureBoxFlexS4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS4.TabIndex = 25;
            this.pictureBoxFlexS4.TabStop = false;
            // 
            // pictureBoxFlexS3
            // 
            this.pictureBoxFlexS3.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS3.Location = new System.Drawing.Point(412, 365);
            this.pictureBoxFlexS3.Name = "pictureBoxFlexS3";
            this.pictureBoxFlexS3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS3.TabIndex = 24;
            this.pictureBoxFlexS3.TabStop = false;
            // 
            // pictureBoxFlexS2
            // 
            this.pictureBoxFlexS2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS2.Location = new System.Drawing.Point(389, 365);
            this.pictureBoxFlexS2.Name = "pictureBoxFlexS2";
            this.pictureBoxFlexS2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS2.TabIndex = 23;
            this.pictureBoxFlexS2.TabStop = false;
            // 
            // pictureBoxFlexS1
            // 
            this.pictureBoxFlexS1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS1.Location = new System.Drawing.Point(366, 365);
            this.pictureBoxFlexS1.Name = "pictureBoxFlexS1";
            this.pictureBoxFlexS1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS1.TabIndex = 22;
            this.pictureBoxFlexS1.TabStop = false;
            // 
            // pictureBoxR4
            // 
            this.pictureBoxR4.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxR4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR4.Location = new System.Drawing.Point(300, 345);
            this.pictureBoxR4.Name = "pictureBoxR4";
            this.pictureBoxR4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR4.TabIndex = 21;
            this.pictureBoxR4.TabStop = false;
            // 
            // pictureBoxR3
            // 
            this.pictureBoxR3.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxR3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR3.Location = new System.Drawing.Point(257, 345);
            this.pictureBoxR3.Name = "pictureBoxR3";
            this.pictureBoxR3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR3.TabIndex = 20;
            this.pictureBoxR3.TabStop = false;
            // 
            // pictureBoxR2
            // 
            this.pictureBoxR2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxR2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR2.Location = new System.Drawing.Point(213, 345);
            this.pictureBoxR2.Name = "pictureBoxR2";
            this.pictureBoxR2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR2.TabIndex = 19;
            this.pictureBoxR2.TabStop = false;
            // 
            // pictureBoxR1
            // 
            this.pictureBoxR1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.ImageSquareWave;
            this.pictureBoxR1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR1.Location = new System.Drawing.Point(169, 345);
            this.pictureBoxR1.Name = "pictureBoxR1";
            this.pictureBoxR1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR1.TabIndex = 18;
            this.pictureBoxR1.TabStop = false;
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxHelp.Location = new System.Drawing.Point(107, 117);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(386, 168);
            this.pictureBoxHelp.TabIndex = 41;
            this.pictureBoxHelp.TabStop = false;
            // 
            // UserControlBoardLayoutRevE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Mibedor.ICE.Properties.Resources._1e_1024x768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pictureBoxHelp);
            this.Controls.Add(this.labelTerminalInfo);
            this.Controls.Add(this.pictureBoxV4);
            this.Controls.Add(this.pictureBoxV3);
            this.Controls.Add(this.pictureBoxV2);
            this.Controls.Add(this.pictureBoxV1);
            this.Controls.Add(this.pictureBoxA3);
            this.Controls.Add(this.pictureBoxA2);
            this.Controls.Add(this.pictureBoxA1);
            this.Controls.Add(this.pictureBoxFlexD4);
            this.Controls.Add(this.pictureBoxFlexD3);
            this.Controls.Add(this.pictureBoxFlexD2);
            this.Controls.Add(this.pictureBoxFlexD1);
            this.Controls.Add(this.pictureBoxAO1);
            this.Controls.Add(this.pictureBoxAO2);
            this.Controls.Add(this.pictureBoxFlexS5);
            this.Controls.Add(this.pictureBoxFlexS4);
            this.Controls.Add(this.pictureBoxFlexS3);
            this.Controls.Add(this.pictureBoxFlexS2);
            this.Controls.Add(this.pictureBoxFlexS1);
            this.Controls.Add(this.pictureBoxR4);
            this.Controls.Add(this.pictureBoxR3);
            this.Controls.Add(this.pictureBoxR2);
            this.Controls.Add(this.pictureBoxR1);
            this.DoubleBuffered = true;
            this.Name = "UserControlBoardLayoutRevE";
            this.Size = new System.Drawing.Size(652, 489);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxA1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #endregion
    }
}
