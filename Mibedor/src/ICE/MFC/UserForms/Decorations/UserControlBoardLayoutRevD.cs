/*
 * Shows a board picture as a user control and turns mouse positions over it into terminal events.
 * A static table of terminal entries, each tied to a block descriptor, is scanned by
 * _find_terminal for the first entry whose Contains accepts the cursor point. Mouse down, move and
 * double click each run that scan and raise their event with the entry found, or null. The three
 * mouse handlers share lastTerminalIndex, so mouse move raises the hover event only when the
 * terminal under the cursor changes. OnLoad replaces the designer's indicator images with Misc
 * bitmaps, and the host fills the help label and help picture through SetHelpText and
 * SetHelpImage.
 */
using System;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Properties;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	partial class UserControlBoardLayoutRevD : UserControl
    {
        /// <summary>
        /// Passed as the last constructor argument to every entry of tData. Changing it changes all
        /// terminal entries together; no entry uses its own factor.
        /// </summary>
        private const float Scaler = 0.6367187500f;

        /// <summary>
        /// Mouse down and hover can pass null when the cursor is over no terminal, so subscribers
        /// must handle null. Double click never passes null.
        /// </summary>
        public delegate void TerminalEventHandler(IOTerminalData terminal);
        /// <summary>
        /// Raised only when the terminal under the cursor differs from the previous one. This
        /// includes moving from a terminal to empty board, which raises it with null.
        /// </summary>
        public event TerminalEventHandler TerminalHoverEventHandler;
        /// <summary>
        /// Raised on every mouse down, even outside all terminals, in which case the argument is
        /// null.
        /// </summary>
        public event TerminalEventHandler TerminalMouseDownEventHandler;
        /// <summary>
        /// Raised only when the double click lands on a terminal; a double click on empty board
        /// raises nothing.
        /// </summary>
        public event TerminalEventHandler TerminalDoubleClickEventHandler;

        /// <summary>
        /// Despite its name, this holds the terminal entry last found, not an index. It starts as
        /// null, so the first move onto any terminal counts as a change. All three mouse handlers
        /// overwrite it.
        /// </summary>
        private IOTerminalData lastTerminalIndex = null;
        /// <summary>
        /// Static and shared by every instance. tData fetches blocks with bData[(int)IOBlocks.X],
        /// so each entry's array position must equal its IOBlocks value. Reordering entries, or
        /// adding one out of enum order, attaches terminals to the wrong block or throws
        /// IndexOutOfRangeException. The field must also stay above tData, because static
        /// initializers run in text order and tData reads bData while it is being built. The two
        /// serial blocks share a label but keep separate ids.
        /// </summary>
        private static IOBlockData[] bData = new IOBlockData[]
        {
            new IOBlockData((int)IOBlocks.DIGITAL_INPUTS,   "Digital Inputs"),
            new IOBlockData((int)IOBlocks.ANALOG_INPUTS,    "ANALOG INPUTS"),
            new IOBlockData((int)IOBlocks.SERIAL_CONFIG1,   "SERIAL PORTS"),
            new IOBlockData((int)IOBlocks.SERIAL_CONFIG4,   "SERIAL PORTS"),
            new IOBlockData((int)IOBlocks.I2C,              "I2C"),
            new IOBlockData((int)IOBlocks.STEPPER_MOTOR,    "STEPPER MOTOR"),
            new IOBlockData((int)IOBlocks.ANALOG_OUTPUTS,   "Analog Outputs"),
            new IOBlockData((int)IOBlocks.RELAY_OUTPUTS,    "Relay Outputs"),
            new IOBlockData((int)IOBlocks.SFO_OUTPUTS,      "Solenoid & Furnace Outputs"),
            new IOBlockData((int)IOBlocks.POWERSUPPLY,      "Power")
        };
        /// <summary>
        /// Each entry gives an IO id, its owning block, a display label, x, y, width, height and
        /// the shared Scaler. Entries within a row step evenly: the digital inputs rise by 18 in y
        /// with height 17 (104, 122, 140 …), and most header terminals advance by 18 in x.
        /// _find_terminal returns the first entry that contains the point, so if two rectangles
        /// overlap, the one listed earlier wins. The indexer and the scan use array position, not
        /// the IO id.
        /// </summary>
        private static IOTerminalData[] tData = new IOTerminalData[]
        {
            /* DIGITAL INPUTS */
            new IOTerminalData((int)IO.DI_1P,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-1+",                            77,  104, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_1N,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-1-",                            77,  122, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_2P,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-2+",                            77,  140, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_2N,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-2-",                            77,  158, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_3P,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-3+",                            77,  176, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_3N,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-3-",                            77,  194, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_4P,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-4+",                            77,  212, 44,  17, Scaler),
            new IOTerminalData((int)IO.DI_4N,            bData[(int)IOBlocks.DIGITAL_INPUTS],          "DI-4-",                            77,  230, 44,  17, Scaler),
            /* ANALOG INPUT */
            new IOTerminalData((int)IO.AI_PWR,           bData[(int)IOBlocks.ANALOG_INPUTS],            "PWR",                              164, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.AI_SENP,          bData[(int)IOBlocks.ANALOG_INPUTS],            "SEN+",                             182, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.AI_SENN,          bData[(int)IOBlocks.ANALOG_INPUTS],            "SEN-",                             200, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.AI_COM,           bData[(int)IOBlocks.ANALOG_INPUTS],            "COM",                              218, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.AI_P,             bData[(int)IOBlocks.ANALOG_INPUTS],            "4-20+",                            236, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.AI_N,             bData[(int)IOBlocks.ANALOG_INPUTS],            "4-20-",                            254, 72, 17,  38, Scaler),
            /* SERIAL PORTS - RS232-0, RS485-1 */
            new IOTerminalData((int)IO.RS485_1_COM,      bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-485-1 COM",                     339, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.RS485_1_B,        bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-485-1, B",                      357, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.RS485_1_A,        bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-485-1, A",                      375, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.RS232_0_COM,      bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-232-0 COM",                     393, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.RS232_0_TX,       bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-232-0, TX",                     411, 72, 17,  38, Scaler),
            new IOTerminalData((int)IO.RS232_0_RX,       bData[(int)IOBlocks.SERIAL_CONFIG1],           "RS-232-0, RX",                     429, 72, 17,  38, Scaler),
            /* SERIAL PORTS -RS485-2, RS485-3 */
            new IOTerminalData((int)IO.RS485_3_COM,      bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-3 COM",                     540, 100, 17, 38, Scaler),
            new IOTerminalData((int)IO.RS485_3_B,        bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-3, B",                      558, 100, 17, 38, Scaler),
            new IOTerminalData((int)IO.RS485_3_A,        bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-3, A",                      576, 100, 17, 38, Scaler),
            new IOTerminalData((int)IO.RS485_2_COM,      bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-2 COM",                     594, 100, 17, 38, Scaler),
            new IOTerminalData((int)IO.RS485_2_B,        bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-2, B",                      612, 100, 17, 38, Scaler),
            new IOTerminalData((int)IO.RS485_2_A,        bData[(int)IOBlocks.SERIAL_CONFIG4],           "RS-485-2, A",                      630, 100, 17, 38, Scaler),
            /* I2C */
            new IOTerminalData((int)IO.I2C_COM,          bData[(int)IOBlocks.I2C],                      "COM",                              733, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.I2C_SCL,          bData[(int)IOBlocks.I2C],                      "SCL",                              751, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.I2C_SDA,          bData[(int)IOBlocks.I2C],                      "SDA",                              769, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.I2C_VCC,          bData[(int)IOBlocks.I2C],                      "VCC",                              787, 72,  17, 38, Scaler),
            /* STEPPER MOTOR */
            new IOTerminalData((int)IO.STP_WHT,          bData[(int)IOBlocks.STEPPER_MOTOR],            "WHT",                              856, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.STP_BLK,          bData[(int)IOBlocks.STEPPER_MOTOR],            "BLK",                              874, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.STP_BLU,          bData[(int)IOBlocks.STEPPER_MOTOR],            "BLU",                              892, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.STP_RED,          bData[(int)IOBlocks.STEPPER_MOTOR],            "RED",                              910, 72,  17, 38, Scaler),
            new IOTerminalData((int)IO.STP_PWR,          bData[(int)IOBlocks.STEPPER_MOTOR],            "PWR",                              928, 72,  17, 38, Scaler),
            /* ANALOG OUTPUT */
            new IOTerminalData((int)IO.AO_2N,            bData[(int)IOBlocks.ANALOG_OUTPUTS],           "AO-2-",                            117, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.AO_2P,            bData[(int)IOBlocks.ANALOG_OUTPUTS],           "AO-2+",                            135, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.AO_1N,            bData[(int)IOBlocks.ANALOG_OUTPUTS],           "AO-1-",                            153, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.AO_1P,            bData[(int)IOBlocks.ANALOG_OUTPUTS],           "AO-1+",                            171, 624, 17, 38, Scaler),
            /* RELAY OUTPUT */
            new IOTerminalData((int)IO.RLY_1NO,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-1 NO",                         264, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_1COM,         bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-1 COM",                        282, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_1NC,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-1 NC",                         300, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_2NO,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-2 NO",                         318, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_2COM,         bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-2 COM",                        336, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_2NC,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-2 NC",                         354, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_3NO,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-3 NO",                         372, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_3COM,         bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-3 COM",                        390, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_3NC,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-3 NC",                         408, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_4NO,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-4 NO",                         426, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_4COM,         bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-4 COM",                        444, 624, 17, 38, Scaler),
            new IOTerminalData((int)IO.RLY_4NC,          bData[(int)IOBlocks.RELAY_OUTPUTS],            "RLY-4 NC",                         462, 624, 17, 38, Scaler),
            /* SFO OUTPUT */
            new IOTerminalData((int)IO.SFO_S1_1,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S1",                               556, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S1_2,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S1",                               574, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S2_1,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S2",                               592, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S2_2,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S2",                               610, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S3_1,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S3",                               628, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S3_2,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S3",                               646, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S4_1,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S4",                               664, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_S4_2,         bData[(int)IOBlocks.SFO_OUTPUTS],              "S4",                               682, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_F1_1,         bData[(int)IOBlocks.SFO_OUTPUTS],              "F1",                               700, 624, 12, 38, Scaler),
            new IOTerminalData((int)IO.SFO_F1_2,         bData[(int)IOBlocks.SFO_OUTPUTS],              "F1",                               718, 624, 12, 38, Scaler),
            /* POWER */
            new IOTerminalData((int)IO.PWR_FG,           bData[(int)IOBlocks.POWERSUPPLY],              "FG - Frame Gnd",                   773, 615, 33, 43, Scaler),
            new IOTerminalData((int)IO.PWR_FH,           bData[(int)IOBlocks.POWERSUPPLY],              "F-H - Furnace Hot",                807, 615, 33, 43, Scaler),
            new IOTerminalData((int)IO.PWR_FN,           bData[(int)IOBlocks.POWERSUPPLY],              "F-N - Furnace Neutral",            841, 615, 33, 43, Scaler),
            new IOTerminalData((int)IO.PWR_LN,           bData[(int)IOBlocks.POWERSUPPLY],              "L-N - Line Neutral",               875, 615, 33, 43, Scaler),
            new IOTerminalData((int)IO.PWR_LH,           bData[(int)IOBlocks.POWERSUPPLY],              "L-H - Line Hot",                   909, 615, 23, 43, Scaler),
        };
     
        /// <summary>
        /// Only builds the designer children. Their indicator backgrounds stay the designer
        /// resources until OnLoad replaces them.
        /// </summary>
        public UserControlBoardLayoutRevD ()
        {
			InitializeComponent ();
		}

        /// <summary>
        /// Looks up by array position and returns null instead of throwing when the index is out of
        /// range. For example, this[-1] and this[tData.Length] both give null, while this[0] gives
        /// the DI-1+ entry.
        /// </summary>
        private IOTerminalData this[int index]
        {
            get { return index < 0 || index >= tData.Length ? null : tData[index]; }
        }

        /// <summary>
        /// labelTerminalInfo has UseMnemonic set to false, so an ampersand is shown as written. A
        /// block name such as "Solenoid &amp; Furnace Outputs" therefore displays its ampersand
        /// instead of underlining the next letter.
        /// </summary>
        public void SetHelpText(string text)
        {
            labelTerminalInfo.Text = text;
        }
        /// <summary>
        /// pictureBoxHelp is a 384 by 172 box over the board, just below the help label. Passing
        /// null clears the displayed image.
        /// </summary>
        public void SetHelpImage(System.Drawing.Image img)
        {
            pictureBoxHelp.Image = img;
        }
        /// <summary>
        /// The base call comes first, so Load subscribers still see the designer images. The swap
        /// happens after they run.
        /// </summary>
        protected override void OnLoad(EventArgs e) 
        {
            base.OnLoad(e);

            // The analog input and output indicators get BitmapAnalogIO.
            pictureBoxAI1.BackgroundImage = Misc.BitmapAnalogIO;
            pictureBoxAI2.BackgroundImage = Misc.BitmapAnalogIO;

            pictureBoxAO1.BackgroundImage = Misc.BitmapAnalogIO;
            pictureBoxAO2.BackgroundImage = Misc.BitmapAnalogIO;

            // All discrete channel indicators get BitmapDiscreteIO: FlexD1–4, R1–4, V1–4 and
            // FlexS1–4.
            pictureBoxFlexD1.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexD2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexD3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexD4.BackgroundImage = Misc.BitmapDiscreteIO;

            pictureBoxR1.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxR2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxR3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxR4.BackgroundImage = Misc.BitmapDiscreteIO;

            pictureBoxV1.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxV4.BackgroundImage = Misc.BitmapDiscreteIO;

            pictureBoxFlexS1.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexS2.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexS3.BackgroundImage = Misc.BitmapDiscreteIO;
            pictureBoxFlexS4.BackgroundImage = Misc.BitmapDiscreteIO;
            // FlexS5 alone gets BitmapFrequency instead of the discrete image.
            pictureBoxFlexS5.BackgroundImage = Misc.BitmapFrequency;
        }

        /// <summary>
        /// Runs the base handler before the terminal event, so ordinary MouseDown subscribers are
        /// notified first.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Storing the hit here means a following move over the same terminal does not raise a
            // hover event for it.
            lastTerminalIndex = _find_terminal(e.Location);
            if (TerminalMouseDownEventHandler != null) TerminalMouseDownEventHandler(lastTerminalIndex);
        }
        /// <summary>
        /// Raises hover only when the hit changes. For example, moving across DI-1+ raises hover
        /// once on entry, then nothing until the cursor leaves, at which point it raises with the
        /// next terminal or with null.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IOTerminalData index = _find_terminal(e.Location);
            if (index != lastTerminalIndex && TerminalHoverEventHandler != null) TerminalHoverEventHandler(index);
            // Updated even when nobody subscribes. A subscriber added while the cursor rests on a
            // terminal hears nothing until the terminal under the cursor changes.
            lastTerminalIndex = index;
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            IOTerminalData index = _find_terminal(e.Location);
            // A miss raises nothing here, but lastTerminalIndex is still set to null below. The
            // next move onto any terminal is therefore reported as a change.
            if (index != null && TerminalDoubleClickEventHandler != null) TerminalDoubleClickEventHandler(index);
            lastTerminalIndex = index;
        }

        /// <summary>
        /// Scans the whole table linearly in declaration order, using the client-area point taken
        /// from MouseEventArgs.Location. It returns the first entry whose Contains accepts the
        /// point, or null when none does or the table is empty. It is static because it reads only
        /// the static table.
        /// </summary>
        private static IOTerminalData _find_terminal(System.Drawing.Point pt)
        {
            for (int i = 0; i < tData.Length; i++)
                if (tData[i].Contains(pt.X, pt.Y)) return tData[i];
            return null;
        }
    }
}
