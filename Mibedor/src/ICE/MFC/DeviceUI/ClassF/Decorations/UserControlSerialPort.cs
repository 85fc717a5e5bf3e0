/*
 * Shows one serial port's settings in a WinForms control and writes them back. OnContentChanged
 * copies the port's name, baud rate, framing, usage, parity, stop bits and slave address into the
 * controls, and OnContentCommit copies the control values back onto the same port. The combo boxes
 * carry meaning only through their indexes, so the item order added in the constructor must match
 * the op constants and the switches. Changing the usage commits at once and asks the port's App to
 * update its Section.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using System;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal partial class UserControlSerialPort : UserControl
    {
        public UserControlSerialPort()
        {
            InitializeComponent();
        }

        IAcanthaIOSerialPort iPort = null;
        /// <summary>
        /// The order of the items added below fixes each index's meaning. Framing is 0 none, 1 RTU,
        /// 2 ASCII; parity is 0 none, 1 odd, 2 even; usage follows the op0 to op3 constants.
        /// </summary>
        public UserControlSerialPort(IAcanthaIOSerialPort pIPort, string boardName)
        {
            iPort = pIPort;
            this.InitializeComponent();
            this.labelBoardName.Text = boardName;
            dbComboBoxPortFraming.Items.Clear();
            dbComboBoxPortFraming.Items.Add(Language.Name(454));
            dbComboBoxPortFraming.Items.Add(Language.Name(440));
            dbComboBoxPortFraming.Items.Add(Language.Name(439));
            dbComboBoxPortUsage.SelectedIndexChanged += new EventHandler(dbComboBoxPortUsage_SelectedIndexChanged);

            dbComboBoxParity.Items.Clear();
            dbComboBoxParity.Items.Add("No Parity");
            dbComboBoxParity.Items.Add("Odd Parity");
            dbComboBoxParity.Items.Add("Even Parity");

            dbComboBoxPortUsage.Items.Clear();
            dbComboBoxPortUsage.Items.Add(Language.Name(223));
            dbComboBoxPortUsage.Items.Add(Language.Name(742));
            dbComboBoxPortUsage.Items.Add(Language.Name(897));
            dbComboBoxPortUsage.Items.Add(Language.Name(457));
        }

        public void OnContentChanged()
        {
            // Setting SelectedIndex below raises the usage combo's SelectedIndexChanged; this flag
            // stops that handler from committing half-loaded values back to the port.
            isLoading = true;
            textBoxPortName.Text = iPort.Name;
            try
            {
                // The NumericUpDown setter throws for values outside 1200..115200, so a rate such
                // as 230400 falls back to the 1200 minimum.
                numericUpDownPortBaudRate.Value = Convert.ToDecimal(iPort.BaudRate);
            }
            catch
            {
                numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Minimum;
            }

            // RTU is tested first, so a port with both flags set shows as RTU.
            if (iPort.IsRTU)
                dbComboBoxPortFraming.SelectedIndex = 1;
            else if (iPort.IsAscii)
                dbComboBoxPortFraming.SelectedIndex = 2;
            else
                dbComboBoxPortFraming.SelectedIndex = 0;

            switch (iPort.PortUsage)
            {
                case edbPortUsage.Sim2251_GPA: dbComboBoxPortUsage.SelectedIndex = 1; break;
                case edbPortUsage.Sim2251_ISO: dbComboBoxPortUsage.SelectedIndex = 2; break;
                case edbPortUsage.Application: dbComboBoxPortUsage.SelectedIndex = 3; break;
                default: dbComboBoxPortUsage.SelectedIndex = 0; break;
            }

            try
            {
                // An address above 250 throws and is shown as 0 instead.
                numericUpDownSlaveAddress.Value = iPort.SlaveAddress;
            }
            catch
            {
                numericUpDownSlaveAddress.Value = 0;
            }
            // Called directly because ValueChanged does not fire when the value is already the
            // same, and the label must still be refreshed.
            numericUpDownSlaveAddress_ValueChanged(null, null);

            // A parity with no matching case leaves the earlier selection in place.
            switch(iPort.Parity)
            {
                case edbParityType.None: dbComboBoxParity.SelectedIndex = 0; break;
                case edbParityType.Odd: dbComboBoxParity.SelectedIndex = 1; break;
                case edbParityType.Even: dbComboBoxParity.SelectedIndex = 2; break;
            }

            checkBox2StopBits.Checked = iPort.StopBits2;
            isLoading = false;
        }

        /// <summary>
        /// Indexes of the framing combo box.
        /// </summary>
        const int op0_None = 0;
        const int op1_RTU = 1;
        const int op2_ASCII = 2;

        /// <summary>
        /// Indexes of the usage combo box.
        /// </summary>
        const int op0_UserModbus = 0;
        const int op1_Simm2251_GPA = 1;
        const int op2_Simm2251_ISO = 2;
        const int op3_Application = 3;


        public void OnContentCommit()
        {
            if (iPort != null)
            {
                // Committing always enables the port and clears its remote-display flag, whatever
                // it was before.
                iPort.IsEnabled = true;
                iPort.Name = textBoxPortName.Text;
                iPort.BaudRate = Convert.ToUInt32(numericUpDownPortBaudRate.Value);
                // An index of -1, meaning nothing is selected, falls to the default case and
                // clears both RTU and ASCII.
                switch (dbComboBoxPortFraming.SelectedIndex)
                {
                    case op1_RTU: iPort.IsRTU = true; iPort.IsAscii = false; break;
                    case op2_ASCII: iPort.IsRTU = false; iPort.IsAscii = true; break;
                    default: iPort.IsRTU = iPort.IsAscii = false; break;
                }

                iPort.IsRemoteDisplay = false;

                switch (dbComboBoxPortUsage.SelectedIndex)
                {
                    case op1_Simm2251_GPA: iPort.PortUsage = edbPortUsage.Sim2251_GPA; break;
                    case op2_Simm2251_ISO: iPort.PortUsage = edbPortUsage.Sim2251_ISO; break;
                    case op3_Application: iPort.PortUsage = edbPortUsage.Application; break;
                    default: iPort.PortUsage = edbPortUsage.UserModbus; break;
                }

                // An index of -1 leaves the port's parity unchanged.
                switch (dbComboBoxParity.SelectedIndex)
                {
                    case 0: iPort.Parity = edbParityType.None; break;
                    case 1: iPort.Parity = edbParityType.Odd; break;
                    case 2: iPort.Parity = edbParityType.Even; break;
                }
                iPort.StopBits2 = checkBox2StopBits.Checked;
                // The spinner is capped at 250, so the UInt16 conversion cannot overflow.
                iPort.SlaveAddress = Convert.ToUInt16(numericUpDownSlaveAddress.Value);
            }
        }

        private void textBoxPortName_TextChanged(object sender, EventArgs e)
        {
            // While enabled, the parent's caption follows the typed port name; otherwise it shows
            // a fixed language text.
            if (iPort != null)
                if (Parent != null)
                    if (Enabled)
                        Parent.Text = textBoxPortName.Text;
                    else
                        Parent.Text = Language.Name(354, iPort.Section.App);
        }

        bool isLoading = false;
        private void dbComboBoxPortUsage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                iPort.IsRemoteDisplay = false;
                OnContentCommit();
                iPort.App.Update(iPort.Section);
            }
        }

        private void numericUpDownSlaveAddress_ValueChanged(object sender, EventArgs e)
        {
            // Address 0 gets an extra explanatory text after the label.
            if (numericUpDownSlaveAddress.Value == 0 && iPort != null)
                dbLabelSlaveAddress.Text = string.Format("{0} = {1}", Language.Name(743), Language.Name(744));
            else
                dbLabelSlaveAddress.Text = Language.Name(743);
        }
    }
}
