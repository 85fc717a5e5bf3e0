/*
 * Desk content panel showing four discrete-value display controls stacked in a column on a black
 * background, built by the designer half of this partial class; it also holds byte command codes
 * and refresh and polling flags.
 */
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.RetrofitBoad
{
    internal partial class FormRetrofitBoard : DeskContent
    {
        /// <summary>
        /// Command codes run consecutively from 16 to 25.
        /// </summary>
        private const byte RFBOARD_CMD_READRAW = 16;
        private const byte RFBOARD_CMD_SETDAC1 = 17;
        private const byte RFBOARD_CMD_SETDAC2 = 18;
        private const byte RFBOARD_CMD_SETDISCRETE = 19;
        private const byte RFBOARD_CMD_SETLTTYPE = 20;
        private const byte RFBOARD_CMD_SETMOTOR = 21;
        private const byte RFBOARD_CMD_RSTCOUNT = 22;
        private const byte RFBOARD_CMD_PWM1 = 23;
        private const byte RFBOARD_CMD_PWM2 = 24;
        private const byte RFBOARD_CMD_MTRSPEED = 25;

        private bool isUpdate = false;
        private bool needsRefresh = true;
        private bool isPolling = false;
        private int pollDelay = 0;

        public FormRetrofitBoard()
        {
            // Creates the four display fields, which stay null until this call.
            InitializeComponent();
        }
    }
}
