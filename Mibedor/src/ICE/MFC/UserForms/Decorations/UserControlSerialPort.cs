/*
 * Edits one serial port's enable flag, name, baud rate, framing and usage. _populate copies the
 * ISerialPort into the controls and OnContentCommit writes them back. RegisterObject must supply
 * the port first, because both methods use rPort. Changing the usage combo commits every field and
 * asks the application to update the port's section; the isLoading flag stops that while _populate
 * itself sets the combos. For the port with Ordinal 2, an active remote display connection
 * disables the control and forces fixed settings into the port.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class UserControlSerialPort : UserControl
    {
        /// <summary>
        /// Indices into dbComboBoxPortFraming; they match the order in which the constructor adds
        /// the items.
        /// </summary>
        const int op0_None = 0;
        const int op1_RTU = 1;
        const int op2_ASCII = 2;

        /// <summary>
        /// Indices into dbComboBoxPortUsage. Index 4 exists only after RegisterObject adds the
        /// Remote Display entry for ClassE devices.
        /// </summary>
        const int op0_System = 0;
        const int op1_ApplicationOnly = 1;
        const int op2_ApplicationTx = 2;
        const int op3_ApplicationRx = 3;
        const int op4_ApplicationRmtDisp = 4;

        ISerialPort rPort = null;
        bool isLoading = false;

        public UserControlSerialPort()
        {
            InitializeComponent();

            // populate list ports
            dbComboBoxPortFraming.Items.Clear();
            dbComboBoxPortFraming.Items.Add(Language.Name(454));
            dbComboBoxPortFraming.Items.Add(Language.Name(440));    // RTU
            dbComboBoxPortFraming.Items.Add(Language.Name(439));    // ASCII

            dbComboBoxPortUsage.Items.Clear();
            dbComboBoxPortUsage.Items.Add(Language.Name(456));
            dbComboBoxPortUsage.Items.Add(Language.Name(457));      // Application
            dbComboBoxPortUsage.Items.Add(Language.Name(458));      // Application Tx
            dbComboBoxPortUsage.Items.Add(Language.Name(459));      // Application Rx
            dbComboBoxPortUsage.SelectedIndexChanged += dbComboBoxPortUsage_SelectedIndexChanged;
        }

        /// <summary>
        /// The Items.Count check stops repeated registrations from adding Remote Display more than
        /// once. _populate then reads rPort directly, so rec must be non-null.
        /// </summary>
        public void RegisterObject(ISerialPort rec)
        {
            rPort = rec;
            if (rec != null)
                if (rec.App.Link.Class == DeviceClass.ClassE)
                    if (dbComboBoxPortUsage.Items.Count < 5)
                        dbComboBoxPortUsage.Items.Add(Language.Name(354));   // Remote Display
            _populate();
        }

        public void OnContentChanged()
        {
            _populate();
        }

        public void OnContentCommit()
        {
            if (rPort != null)
            {   // ISerialPort
                rPort.IsEnabled = dbCheckBoxPortEnable.Checked;
                rPort.Name = textBoxPortName.Text;
                // The spinner is limited to 1200..115200 in the designer, so the converted value
                // stays in that range.
                rPort.BaudRate = Convert.ToUInt32(numericUpDownPortBaudRate.Value);
                // A SelectedIndex of 0 or -1 (nothing selected) reaches default and clears both
                // framing flags.
                switch (dbComboBoxPortFraming.SelectedIndex)
                {
                    case op1_RTU:
                        rPort.IsRTU = true;
                        rPort.IsAscii = false;
                        break;
                    case op2_ASCII:
                        rPort.IsRTU = false;
                        rPort.IsAscii = true;
                        break;
                    default:
                        rPort.IsRTU = rPort.IsAscii = false;
                        break;
                }
                // Index 0 and -1 reach default and clear all three usage flags; case 4 writes only
                // IsRemoteDisplay here.
                switch (dbComboBoxPortUsage.SelectedIndex)
                {
                    case op3_ApplicationRx:
                        rPort.IsAppMasterTx = false;
                        rPort.IsAppMasterRx = true;
                        rPort.IsRemoteDisplay = false;
                        break;
                    case op2_ApplicationTx:
                        rPort.IsAppMasterTx = true;
                        rPort.IsAppMasterRx = false;
                        rPort.IsRemoteDisplay = false;
                        break;
                    case op1_ApplicationOnly:
                        rPort.IsAppMasterTx = true;
                        rPort.IsAppMasterRx = true;
                        rPort.IsRemoteDisplay = false;
                        break;
                    // Setting the remote display flag also clears the application Tx/Rx flags.
                    case op4_ApplicationRmtDisp:
                        rPort.IsRemoteDisplay = true;
                        break;
                    default:
                        rPort.IsAppMasterTx = false;
                        rPort.IsAppMasterRx = false;
                        rPort.IsRemoteDisplay = false;
                        break;
                }
            }
        }

        private void _populate()
        {
            isLoading = true;
            // When the display uses a remote connection, the fixed values are written into the
            // port model itself, not just the controls. Enabled is set before the name is copied
            // to the text box, so the caption handler sees the right state.
            if (rPort.Ordinal == 2)
            {
                IGraphicDisplay iGD = rPort.App[SectionCode.Setup_Display] as IGraphicDisplay;
                if (iGD != null)
                {
                    if (iGD.UseRemoteConnection)
                    {
                        Enabled = false;
                        rPort.Name = Language.Name(354, iGD.App); // Remote Display
                        rPort.IsEnabled = true;
                        rPort.BaudRate = 57600;
                        rPort.IsRTU = true;
                        rPort.IsAppMasterRx = false;
                        rPort.IsAppMasterTx = false;
                    }
                    else Enabled = true;
                }
            }

            dbCheckBoxPortEnable.Checked = rPort.IsEnabled;
            textBoxPortName.Text = rPort.Name;
            // Setting Value outside Minimum..Maximum throws, so, for example, a stored 230400
            // falls back to the 1200 minimum.
            try { numericUpDownPortBaudRate.Value = Convert.ToDecimal(rPort.BaudRate); }
            catch { numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Minimum; }
            if (rPort.IsRTU) dbComboBoxPortFraming.SelectedIndex = op1_RTU;
            else if (rPort.IsAscii) dbComboBoxPortFraming.SelectedIndex = op2_ASCII;
            else dbComboBoxPortFraming.SelectedIndex = op0_None;
            // Tx and Rx together map to Application. Remote display is chosen only when neither
            // application flag is set.
            if (rPort.IsAppMasterTx && rPort.IsAppMasterRx) dbComboBoxPortUsage.SelectedIndex = op1_ApplicationOnly;
            else if (rPort.IsAppMasterRx) dbComboBoxPortUsage.SelectedIndex = op3_ApplicationRx;
            else if (rPort.IsAppMasterTx) dbComboBoxPortUsage.SelectedIndex = op2_ApplicationTx;
            else if (rPort.IsRemoteDisplay) dbComboBoxPortUsage.SelectedIndex = op4_ApplicationRmtDisp;     // Remote display
            else dbComboBoxPortUsage.SelectedIndex = op0_System;
            isLoading = false;
        }

        /// <summary>
        /// Mirrors the name into the parent's caption. While the control is disabled by a remote
        /// display, the localized Remote Display name is shown instead.
        /// </summary>
        private void textBoxPortName_TextChanged(object sender, EventArgs e)
        {
            if (rPort != null)
                if (Parent != null)
                    if (Enabled) Parent.Text = textBoxPortName.Text;
                    else Parent.Text = Language.Name(354, rPort.Section.App);
        }

        /// <summary>
        /// Reacts only to user changes. Choosing Remote Display sets the flag and reloads the
        /// controls first, then OnContentCommit writes all fields back and Update pushes the port's
        /// section to the application.
        /// </summary>
        private void dbComboBoxPortUsage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                if (dbComboBoxPortUsage.SelectedIndex == op4_ApplicationRmtDisp)
                {   // remote display mode
                    rPort.IsRemoteDisplay = true;
                    _populate();
                }
                else rPort.IsRemoteDisplay = false;
                OnContentCommit();
                rPort.App.Update(rPort.Section);
            }
        }

    }
}
