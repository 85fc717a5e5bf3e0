/*
 * Edits one serial-port record in a WinForms control. RegisterObject binds the record and builds
 * the usage list, _populate copies the record's fields into the controls, and OnContentCommit
 * writes the controls back into the record. isLoading is raised while the code sets selections
 * itself, so the usage combo's handler does not commit half-loaded values. For port ordinal 2,
 * _populate may overwrite the record with fixed settings and disable the control. A user change of
 * usage commits every field and asks the record's App to update the port's section.
 */
namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    using Mibedor.Devices;
    using System;
    using System.Windows.Forms;

    internal partial class UserControlSerialPort : UserControl
    {
        /// <summary>
        /// Bound record, null until RegisterObject. _populate and the usage handler read it without
        /// a null check, so both expect a record to have been registered first.
        /// </summary>
        private ISerialPort rPort = null;
        /// <summary>
        /// True while code, not the user, sets control values; checked only by the usage combo
        /// handler.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Framing indices, in the order the constructor adds the framing items: 0 none, 1 RTU, 2
        /// ASCII.
        /// </summary>
        private const int op0_None = 0;
        private const int op1_RTU = 1;
        private const int op2_ASCII = 2;
        /// <summary>
        /// Usage indices in the order RegisterObject adds items; index 2 exists only when that
        /// method adds the third item.
        /// </summary>
        private const int op0_System = 0;
        private const int op1_ApplicationOnly = 1;
        private const int op5_Simm2251 = 2;
        private System.Windows.Forms.Panel panelPort;
        private System.Windows.Forms.Panel panelPortUsage;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPortUsage;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortUsage;
        private System.Windows.Forms.Panel panelPortFraming;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPortFraming;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortFraming;
        private System.Windows.Forms.Panel panelPortBaudRate;
        private System.Windows.Forms.NumericUpDown numericUpDownPortBaudRate;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortBaudRate;
        private System.Windows.Forms.Panel panelPortName;
        private System.Windows.Forms.TextBox textBoxPortName;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollName;
        private System.Windows.Forms.Panel panelPortEnable;
        private Mibedor.ICE.MFC.Decorations.DbCheckBox dbCheckBoxPortEnable;
        private System.Windows.Forms.CheckBox checkBox2StopBits;
        private System.Windows.Forms.Panel panelParity;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxParity;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
        private System.Windows.Forms.Panel panelSlaveAddress;
        private System.Windows.Forms.NumericUpDown numericUpDownSlaveAddress;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelSlaveAddress;

        /// <summary>
        /// Framing and parity lists are filled here, and the order of the Add calls fixes the
        /// indices that OnContentCommit and _populate map to and from.
        /// </summary>
        public UserControlSerialPort()
            : base()
        {
            this.InitializeComponent();
            this.dbComboBoxPortFraming.Items.Clear();
            this.dbComboBoxPortFraming.Items.Add(Mibedor.Devices.Language.Name(454));
            this.dbComboBoxPortFraming.Items.Add(Mibedor.Devices.Language.Name(440));
            this.dbComboBoxPortFraming.Items.Add(Mibedor.Devices.Language.Name(439));
            // The usage list itself is filled in RegisterObject, because its third entry depends
            // on the record.
            this.dbComboBoxPortUsage.SelectedIndexChanged += new System.EventHandler(this.dbComboBoxPortUsage_SelectedIndexChanged);
            this.dbComboBoxParity.Items.Clear();
            this.dbComboBoxParity.Items.Add("No Parity");
            this.dbComboBoxParity.Items.Add("Odd Parity");
            this.dbComboBoxParity.Items.Add("Even Parity");
        }
        /// <summary>
        /// The usage list is rebuilt under isLoading so the usage handler cannot commit while items
        /// change.
        /// </summary>
        public void RegisterObject(ISerialPort rec)
        {
            this.isLoading = true;
            this.rPort = rec;
            this.dbComboBoxPortUsage.Items.Clear();
            this.dbComboBoxPortUsage.Items.Add(Mibedor.Devices.Language.Name(456));
            this.dbComboBoxPortUsage.Items.Add(Mibedor.Devices.Language.Name(457));
            // The third usage entry and the slave-address row, hidden by the designer, appear only
            // for a ClassE link whose discovery major is 5 or more; for example, major 4 leaves
            // two entries and no address row.
            if ((rec != null) && (rec.App.Link.Class == DeviceClass.ClassE))
            {
                if (rec.App.DiscoveryInfo.Major >= 5)
                {
                    this.dbComboBoxPortUsage.Items.Add(Mibedor.Devices.Language.Name(742));
                    this.panelSlaveAddress.Visible = true;
                }
            }
            // Cleared before _populate, which raises and clears the flag again itself.
            this.isLoading = false;
            this._populate();
        }
        public void OnContentChanged()
        {
            this._populate();
        }
        /// <summary>
        /// Does nothing without a record. A framing index of 0 or -1 clears both framing flags, and
        /// a usage index of 0 or -1 clears all four usage flags. A parity index of -1 leaves Parity
        /// unchanged.
        /// </summary>
        public void OnContentCommit()
        {
            if (rPort != null)
            {
                this.rPort.IsEnabled = this.dbCheckBoxPortEnable.Checked;
                this.rPort.Name = this.textBoxPortName.Text;
                // The control's limits keep the value between 1200 and 115200, so the conversion
                // to UInt32 fits.
                this.rPort.BaudRate = System.Convert.ToUInt32(this.numericUpDownPortBaudRate.Value);
                switch (this.dbComboBoxPortFraming.SelectedIndex)
                {
                    case op1_RTU:
                        this.rPort.IsRTU = true;
                        this.rPort.IsAscii = false;
                        break;
                    case op2_ASCII:
                        this.rPort.IsRTU = false;
                        this.rPort.IsAscii = true;
                        break;
                    default:
                        this.rPort.IsRTU = this.rPort.IsAscii = false;
                        break;
                }
                switch (this.dbComboBoxPortUsage.SelectedIndex)
                {
                    case op1_ApplicationOnly:
                        this.rPort.IsAppMasterTx = true;
                        this.rPort.IsAppMasterRx = true;
                        this.rPort.IsRemoteDisplay = false;
                        this.rPort.IsSim2251 = false;
                        break;
                    case op5_Simm2251:
                        this.rPort.IsAppMasterTx = false;
                        this.rPort.IsAppMasterRx = false;
                        this.rPort.IsRemoteDisplay = false;
                        this.rPort.IsSim2251 = true;
                        break;
                    default:
                        this.rPort.IsAppMasterTx = false;
                        this.rPort.IsAppMasterRx = false;
                        this.rPort.IsRemoteDisplay = false;
                        this.rPort.IsSim2251 = false;
                        break;
                }
                switch (this.dbComboBoxParity.SelectedIndex)
                {
                    case 0:
                        this.rPort.Parity = edbParityType.None;
                        break;
                    case 1:
                        this.rPort.Parity = edbParityType.Odd;
                        break;
                    case 2:
                        this.rPort.Parity = edbParityType.Even;
                        break;
                }
                this.rPort.StopBits2 = this.checkBox2StopBits.Checked;
                // The address control is limited to 0..250, which fits UInt16.
                this.rPort.SlaveAddress = System.Convert.ToUInt16(this.numericUpDownSlaveAddress.Value);
            }
        }
        private void _populate()
        {
            this.isLoading = true;
            // For ordinal 2, when the setup display section is an IGraphicDisplay using a remote
            // connection, the record itself is overwritten with enabled, 57600 baud, RTU and no
            // app-master flags, and the whole control is disabled. These writes happen before the
            // controls are loaded, so the controls show the forced values. If the section is not
            // an IGraphicDisplay, Enabled is left as it was.
            if (this.rPort.Ordinal == 2)
            {
                IGraphicDisplay stdDisplay = this.rPort.App[SectionCode.Setup_Display] as IGraphicDisplay;
                if (stdDisplay != null)
                {
                    if (stdDisplay.UseRemoteConnection)
                    {
                        this.Enabled = false;
                        this.rPort.Name = Mibedor.Devices.Language.Name(354, stdDisplay.App);
                        this.rPort.IsEnabled = true;
                        this.rPort.BaudRate = 57600;
                        this.rPort.IsRTU = true;
                        this.rPort.IsAppMasterRx = false;
                        this.rPort.IsAppMasterTx = false;
                    }
                    else
                        this.Enabled = true;
                }
            }
            this.dbCheckBoxPortEnable.Checked = this.rPort.IsEnabled;
            this.textBoxPortName.Text = this.rPort.Name;
            // Setting Value outside Minimum..Maximum throws; for example, a stored 230400 falls
            // back to 1200. The increment only affects the arrow steps, so 9600 loads as is.
            try
            {
                this.numericUpDownPortBaudRate.Value = System.Convert.ToDecimal(this.rPort.BaudRate);
            }
            catch
            {
                this.numericUpDownPortBaudRate.Value = this.numericUpDownPortBaudRate.Value = this.numericUpDownPortBaudRate.Minimum;
            }
            // RTU wins when both framing flags are set.
            if (this.rPort.IsRTU)
                this.dbComboBoxPortFraming.SelectedIndex = 1;
            else if (this.rPort.IsAscii)
                this.dbComboBoxPortFraming.SelectedIndex = 2;
            else
                this.dbComboBoxPortFraming.SelectedIndex = 0;
            // Any app-master flag maps to index 1. The remote-display and no-flag cases both map
            // to index 0, so saving from index 0 clears IsRemoteDisplay.
            if (this.rPort.IsSim2251)
                this.dbComboBoxPortUsage.SelectedIndex = 2;
            else if (this.rPort.IsAppMasterTx && this.rPort.IsAppMasterRx)
                this.dbComboBoxPortUsage.SelectedIndex = 1;
            else if (this.rPort.IsAppMasterRx)
                this.dbComboBoxPortUsage.SelectedIndex = 1;
            else if (this.rPort.IsAppMasterTx)
                this.dbComboBoxPortUsage.SelectedIndex = 1;
            else if (this.rPort.IsRemoteDisplay)
                this.dbComboBoxPortUsage.SelectedIndex = 0;
            else
                this.dbComboBoxPortUsage.SelectedIndex = 0;
            // A stored address above 250 falls back to 0.
            try
            {
                this.numericUpDownSlaveAddress.Value = this.rPort.SlaveAddress;
            }
            catch
            {
                this.numericUpDownSlaveAddress.Value = 0;
            }
            // Called directly because setting Value to its current value raises no ValueChanged,
            // and the label text must still match the loaded address.
            this.numericUpDownSlaveAddress_ValueChanged(null, null);
            // An unmatched Parity value leaves the previous selection in place.
            switch (this.rPort.Parity)
            {
                case edbParityType.None:
                    this.dbComboBoxParity.SelectedIndex = 0;
                    break;
                case edbParityType.Odd:
                    this.dbComboBoxParity.SelectedIndex = 1;
                    break;
                case edbParityType.Even:
                    this.dbComboBoxParity.SelectedIndex = 2;
                    break;
            }
            this.checkBox2StopBits.Checked = this.rPort.StopBits2;
            this.isLoading = false;
        }
        /// <summary>
        /// Mirrors the port name into the parent's Text. While the control is disabled by the
        /// remote-display case, the parent gets the fixed localized name instead.
        /// </summary>
        private void textBoxPortName_TextChanged(object sender, System.EventArgs e)
        {
            if ((this.rPort != null) && (this.Parent != null))
            {
                if (this.Enabled)
                    this.Parent.Text = this.textBoxPortName.Text;
                else
                    this.Parent.Text = Mibedor.Devices.Language.Name(354, this.rPort.Section.App);
            }
        }
        /// <summary>
        /// Only user changes commit. Because OnContentCommit writes every field, changing usage
        /// also saves any pending edits to the name, baud rate, framing, parity, stop bits and
        /// address before the section update.
        /// </summary>
        private void dbComboBoxPortUsage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!this.isLoading)
            {
                // OnContentCommit also clears IsRemoteDisplay in every usage branch, so this holds
                // even if the commit's switch changes.
                this.rPort.IsRemoteDisplay = false;
                this.OnContentCommit();
                this.rPort.App.Update(this.rPort.Section);
            }
        }
        /// <summary>
        /// Appends extra text to the label when the address is 0 and a record is bound. The sender
        /// and args are unused, so _populate calls it with nulls.
        /// </summary>
        private void numericUpDownSlaveAddress_ValueChanged(object sender, System.EventArgs e)
        {
            if ((this.numericUpDownSlaveAddress.Value == 0) && (this.rPort != null))
                this.dbLabelSlaveAddress.Text = string.Format("{0} = {1}", Mibedor.Devices.Language.Name(743), Mibedor.Devices.Language.Name(744));
            else
                this.dbLabelSlaveAddress.Text = Mibedor.Devices.Language.Name(743);
        }
    }
}
