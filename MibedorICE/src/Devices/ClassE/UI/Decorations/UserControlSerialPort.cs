/*
 * Binds one ISerialPort to a WinForms panel and copies its settings in both directions.
 * RegisterObject stores the port and calls _populate, which copies the port into the controls, and
 * OnContentChanged runs the same reload again. OnContentCommit writes every control back to the
 * port. Changing the usage combo commits at once and asks the owning application to update the
 * port's section. _populate and that handler share the isLoading flag, and port ordinal 2 can be
 * forced into a fixed remote setup during load.
 */
using System;
using System.Windows.Forms;

using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Devices.ClassE.Interfaces;
using Mibedor.ICE.Desktop.DbControls;


namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    class UserControlSerialPort : UserControl
    {
        /// <summary>
        /// The bound port. While it is null, _populate and OnContentCommit return without touching
        /// anything.
        /// </summary>
        ISerialPort rPort = null;
        Panel panelPort;
        Panel panelPortUsage;
        DbComboBox dbComboBoxPortUsage;
        DbLabel dbLabelPortUsage;
        /// <summary>
        /// Framing indices must match the order the items are added in the constructor.
        /// </summary>
        const int op0_None = 0;
        const int op1_RTU = 1;
        const int op2_ASCII = 2;
        Panel panelPortFraming;
        DbComboBox dbComboBoxPortFraming;
        DbLabel dbLabelPortFraming;
        Panel panelPortBaudRate;
        NumericUpDown numericUpDownPortBaudRate;
        DbLabel dbLabelPortBaudRate;
        Panel panelPortName;
        TextBox textBoxPortName;
        DbLabel dbLabelPollName;
        Panel panelPortEnable;
        DbCheckBox dbCheckBoxPortEnable;
        CheckBox checkBox2StopBits;
        Panel panelParity;
        DbComboBox dbComboBoxParity;
        DbLabel dbLabel1;
        /// <summary>
        /// Set while _populate fills the controls, so the usage handler does not commit half-loaded
        /// values.
        /// </summary>
        bool isLoading = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Usage indices must match the item order. Index 4 exists only after RegisterObject
        /// appends the remote entry.
        /// </summary>
        const int op0_System = 0;
        const int op1_ApplicationOnly = 1;
        const int op2_ApplicationTx = 2;
        const int op3_ApplicationRx = 3;
        const int op4_ApplicationRmtDisp = 4;

        /// <summary>
        /// Items are added only after InitializeComponent creates the combos. Parity items must
        /// stay in the order None, Odd, Even, because OnContentCommit and _populate map them by the
        /// literal indices 0, 1 and 2.
        /// </summary>
        public UserControlSerialPort()
        {
            InitializeComponent();

            dbComboBoxPortFraming.Items.Clear();
            dbComboBoxPortFraming.Items.Add(Language.Name(EDB.COMM_PORT_FRAMING_NONE));
            dbComboBoxPortFraming.Items.Add(Language.Name(EDB.COMM_PORT_FRAMING_RTU));
            dbComboBoxPortFraming.Items.Add(Language.Name(EDB.COMM_PORT_FRAMING_ASCII));

            dbComboBoxPortUsage.Items.Clear();
            dbComboBoxPortUsage.Items.Add(Language.Name(EDB.COMM_PORT_USAGE_SYSTEM));
            dbComboBoxPortUsage.Items.Add(Language.Name(EDB.COMM_PORT_USAGE_APPLICATION_ONLY));
            dbComboBoxPortUsage.Items.Add(Language.Name(EDB.COMM_PORT_USAGE_APPLICATION_TX));
            dbComboBoxPortUsage.Items.Add(Language.Name(EDB.COMM_PORT_USAGE_APPLICATION_RX));
            // The handler is attached only after the four usage items exist, so filling the list
            // cannot trigger a commit.
            dbComboBoxPortUsage.SelectedIndexChanged += new EventHandler(dbComboBoxPortUsage_SelectedIndexChanged);

            dbComboBoxParity.Items.Clear();
            dbComboBoxParity.Items.Add("No Parity");
            dbComboBoxParity.Items.Add("Odd Parity");
            dbComboBoxParity.Items.Add("Even Parity");
        }

        /// <summary>
        /// Passing null clears the binding, and _populate then returns early, so the controls keep
        /// whatever they last showed. The fifth usage entry is added only for ClassE devices; other
        /// ports offer four usage items.
        /// </summary>
        public void RegisterObject(ISerialPort rec)
        {
            rPort = rec;
            if (rec != null)
            {
                if (rec.App.Link.Class == DeviceClass.ClassE)
                {
                    // The count check keeps repeated registration from adding the remote entry
                    // twice.
                    if (dbComboBoxPortUsage.Items.Count < 5) dbComboBoxPortUsage.Items.Add(Language.Name(EDB.CLASSE_PORT_USE_REMOTE));
                }
            }
            // This runs after the remote entry is appended, so a port already flagged as remote
            // display can select index 4.
            _populate();
        }

        /// <summary>
        /// Reloads the controls from the bound port. isLoading stops the selections made here from
        /// committing back.
        /// </summary>
        public void OnContentChanged()
        {
            _populate();
        }

        /// <summary>
        /// Copies every control into the port in one pass. Nothing is sent to the application here;
        /// only the usage handler calls App.Update.
        /// </summary>
        public void OnContentCommit()
        {
            if (rPort != null)
            {
                rPort.IsEnabled = dbCheckBoxPortEnable.Checked;
                rPort.Name = textBoxPortName.Text;
                // The control limits this to 1200..115200 in steps of 1200, so the conversion to
                // uint always fits.
                rPort.BaudRate = Convert.ToUInt32(numericUpDownPortBaudRate.Value);

                switch (dbComboBoxPortFraming.SelectedIndex)
                {
                    // RTU and ASCII are kept mutually exclusive. None or no selection (-1) clears
                    // both flags.
                    case op1_RTU: rPort.IsRTU = true; rPort.IsAscii = false; break;
                    case op2_ASCII: rPort.IsRTU = false; rPort.IsAscii = true; break;
                    default: rPort.IsRTU = rPort.IsAscii = false; break;
                }

                // Each branch writes all three flags, so only one combination can result. Index 0
                // and -1 fall to default and clear all three. Index 1 sets Tx and Rx, 2 sets Tx
                // only, 3 sets Rx only, and 4 sets only the remote display flag.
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

                    case op4_ApplicationRmtDisp:
                        rPort.IsAppMasterTx = false;
                        rPort.IsAppMasterRx = false;
                        rPort.IsRemoteDisplay = true;
                        break;

                    default:
                        rPort.IsAppMasterTx = false;
                        rPort.IsAppMasterRx = false;
                        rPort.IsRemoteDisplay = false;
                        break;
                }
                // Any other index, including -1, leaves Parity unchanged.
                switch (dbComboBoxParity.SelectedIndex)
                {
                    case 0: rPort.Parity = edbParityType.None; break;
                    case 1: rPort.Parity = edbParityType.Odd; break;
                    case 2: rPort.Parity = edbParityType.Even; break;
                }
                // Written unconditionally; the check box has no third state.
                rPort.StopBits2 = checkBox2StopBits.Checked;
            }
        }

        /// <summary>
        /// Copies the port into the controls, wrapped in isLoading so the usage handler ignores the
        /// selection changes made here.
        /// </summary>
        private void _populate()
        {
            if (rPort == null) return;
            isLoading = true;

            // When the display uses a remote connection, port ordinal 2 is locked. The control is
            // disabled and the port itself is overwritten during load: enabled, 57600 baud, RTU,
            // application Tx and Rx off.
            if (rPort.Ordinal == 2)
            {
                // If the setup display section is missing or is not an IGraphicDisplay, the cast
                // gives null. Enabled then keeps its current value, as it also does for every
                // ordinal other than 2.
                IGraphicDisplay iDis = rPort.App[SectionCode.Setup_Display] as IGraphicDisplay;
                if (iDis != null)
                {
                    if (iDis.UseRemoteConnection)
                    {
                        this.Enabled = false;
                        // The stored name becomes the remote label, so the text box assignment
                        // below shows that label instead of a user name.
                        rPort.Name = Language.Name(EDB.CLASSE_PORT_USE_REMOTE, iDis.App);
                        rPort.IsEnabled = true;
                        rPort.BaudRate = 57600;
                        rPort.IsRTU = true;
                        rPort.IsAppMasterRx = false;
                        rPort.IsAppMasterTx = false;
                    }
                    else this.Enabled = true;
                }
            }

            // Setting the check box here changes only the control; the port is written again only
            // on commit.
            dbCheckBoxPortEnable.Checked = rPort.IsEnabled;
            // This assignment raises TextChanged, which also refreshes the parent's caption.
            textBoxPortName.Text = rPort.Name;
            // A stored rate outside the control's range throws when assigned. It then falls back
            // to the minimum, so 230400 shows as 1200.
            try
            {
                numericUpDownPortBaudRate.Value = Convert.ToDecimal(rPort.BaudRate);
            }
            catch
            {
                numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Value = numericUpDownPortBaudRate.Minimum;
            }

            // If both IsRTU and IsAscii are set, RTU wins because it is tested first.
            if (rPort.IsRTU)
                dbComboBoxPortFraming.SelectedIndex = op1_RTU;
            else if (rPort.IsAscii)
                dbComboBoxPortFraming.SelectedIndex = op2_ASCII;
            else
                dbComboBoxPortFraming.SelectedIndex = op0_None;

            // Order matters. Tx and Rx together are tested before each alone, and the remote
            // display flag only shows when neither Tx nor Rx is set.
            if (rPort.IsAppMasterTx && rPort.IsAppMasterRx)
                dbComboBoxPortUsage.SelectedIndex = op1_ApplicationOnly;
            else if (rPort.IsAppMasterRx)
                dbComboBoxPortUsage.SelectedIndex = op3_ApplicationRx;
            else if (rPort.IsAppMasterTx)
                dbComboBoxPortUsage.SelectedIndex = op2_ApplicationTx;
            else if (rPort.IsRemoteDisplay)
                dbComboBoxPortUsage.SelectedIndex = op4_ApplicationRmtDisp;
            else
                dbComboBoxPortUsage.SelectedIndex = op0_System;

            // Parity values other than these three keep the previous selection.
            switch (rPort.Parity)
            {
                case edbParityType.None: dbComboBoxParity.SelectedIndex = 0; break;
                case edbParityType.Odd: dbComboBoxParity.SelectedIndex = 1; break;
                case edbParityType.Even: dbComboBoxParity.SelectedIndex = 2; break;
            }

            // Runs last before the flag is cleared, so any event raised by this assignment still
            // sees isLoading set.
            checkBox2StopBits.Checked = rPort.StopBits2;

            isLoading = false;
        }

        /// <summary>
        /// Raised both by typing and by _populate's assignment. It only updates the caption; the
        /// port's Name changes only through OnContentCommit or _populate.
        /// </summary>
        private void textBoxPortName_TextChanged(object sender, EventArgs e)
        {
            // The parent's caption follows the port name. While the control is disabled for remote
            // use, it shows the remote label instead.
            if (rPort != null)
                if (this.Parent != null)
                    if (this.Enabled) this.Parent.Text = textBoxPortName.Text;
                    else this.Parent.Text = Language.Name(EDB.CLASSE_PORT_USE_REMOTE, rPort.Section.App);
        }
        
        /// <summary>
        /// A usage change commits every field at once and pushes a section update, not just the
        /// usage.
        /// </summary>
        void dbComboBoxPortUsage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                // The literal 4 is the same index as op4_ApplicationRmtDisp. After the flags are
                // set, the reload keeps index 4 selected, because Tx and Rx are both false. For
                // ordinal 2 the reload can also apply the remote lock.
                if (dbComboBoxPortUsage.SelectedIndex == 4)
                {
                    rPort.IsAppMasterTx = false;
                    rPort.IsAppMasterRx = false;
                    rPort.IsRemoteDisplay = true;
                    // _populate sets isLoading, so the selections it makes do not re-enter this
                    // handler.
                    _populate();
                }
                else rPort.IsRemoteDisplay = false;
                // Controls are written to the port before the section update, so the update
                // carries the new values, including fields the user changed but had not committed
                // yet.
                OnContentCommit();
                rPort.App.Update(rPort.Section);
            }
        }

        #region Dispose
        /// <summary>
        /// Releases the designer container when there is one, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelPort = new System.Windows.Forms.Panel();
            this.checkBox2StopBits = new System.Windows.Forms.CheckBox();
            this.panelParity = new System.Windows.Forms.Panel();
            this.dbComboBoxParity = new Mibedor.ICE.Desktop.DbControls.DbComboBox();
            this.dbLabel1 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.panelPortUsage = new System.Windows.Forms.Panel();
            this.dbComboBoxPortUsage = new Mibedor.ICE.Desktop.DbControls.DbComboBox();
            this.dbLabelPortUsage = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.panelPortFraming = new System.Windows.Forms.Panel();
            this.dbComboBoxPortFraming = new Mibedor.ICE.Desktop.DbControls.DbComboBox();
            this.dbLabelPortFraming = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.panelPortBaudRate = new System.Windows.Forms.Panel();
            this.numericUpDownPortBaudRate = new System.Windows.Forms.NumericUpDown();
            this.dbLabelPortBaudRate = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.panelPortName = new System.Windows.Forms.Panel();
            this.textBoxPortName = new System.Windows.Forms.TextBox();
            this.dbLabelPollName = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.panelPortEnable = new System.Windows.Forms.Panel();
            this.dbCheckBoxPortEnable = new Mibedor.ICE.Desktop.DbControls.DbCheckBox();
            this.panelPort.SuspendLayout();
            this.panelParity.SuspendLayout();
            this.panelPortUsage.SuspendLayout();
            this.panelPortFraming.SuspendLayout();
            this.panelPortBaudRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).BeginInit();
            this.panelPortName.SuspendLayout();
            this.panelPortEnable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.checkBox2StopBits);
            this.panelPort.Controls.Add(this.panelParity);
            this.panelPort.Controls.Add(this.panelPortUsage);
            this.panelPort.Controls.Add(this.panelPortFraming);
            this.panelPort.Controls.Add(this.panelPortBaudRate);
            this.panelPort.Controls.Add(this.panelPortName);
            this.panelPort.Controls.Add(this.panelPortEnable);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPort.Location = new System.Drawing.Point(0, 0);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(293, 263);
            this.panelPort.TabIndex = 17;
            // 
            // checkBox2StopBits
            // 
            this.checkBox2StopBits.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBox2StopBits.Location = new System.Drawing.Point(0, 144);
            this.checkBox2StopBits.Name = "checkBox2StopBits";
            this.checkBox2StopBits.Size = new System.Drawing.Size(293, 24);
            this.checkBox2StopBits.TabIndex = 23;
            this.checkBox2StopBits.Text = "Use 2 Stopbits";
            this.checkBox2StopBits.UseVisualStyleBackColor = true;
            // 
            // panelParity
            // 
            this.panelParity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelParity.Controls.Add(this.dbComboBoxParity);
            this.panelParity.Controls.Add(this.dbLabel1);
            this.panelParity.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParity.Location = new System.Drawing.Point(0, 120);
            this.panelParity.Name = "panelParity";
            this.panelParity.Size = new System.Drawing.Size(293, 24);
            this.panelParity.TabIndex = 22;
            // 
            // dbComboBoxParity
            // 
            this.dbComboBoxParity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxParity.FormattingEnabled = true;
            this.dbComboBoxParity.Location = new System.Drawing.Point(103, 0);
            this.dbComboBoxParity.Name = "dbComboBoxParity";
            this.dbComboBoxParity.ObjectID = -1;
            this.dbComboBoxParity.Size = new System.Drawing.Size(186, 21);
            this.dbComboBoxParity.TabIndex = 1;
            // 
            // dbLabel1
            // 
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 455;
            this.dbLabel1.Size = new System.Drawing.Size(103, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Parity";
            // 
            // panelPortUsage
            // 
            this.panelPortUsage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortUsage.Controls.Add(this.dbComboBoxPortUsage);
            this.panelPortUsage.Controls.Add(this.dbLabelPortUsage);
            this.panelPortUsage.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortUsage.Location = new System.Drawing.Point(0, 96);
            this.panelPortUsage.Name = "panelPortUsage";
            this.panelPortUsage.Size = new System.Drawing.Size(293, 24);
            this.panelPortUsage.TabIndex = 21;
            // 
            // dbComboBoxPortUsage
            // 
            this.dbComboBoxPortUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortUsage.FormattingEnabled = true;
            this.dbComboBoxPortUsage.Location = new System.Drawing.Point(103, 0);
            this.dbComboBoxPortUsage.Name = "dbComboBoxPortUsage";
            this.dbComboBoxPortUsage.ObjectID = -1;
            this.dbComboBoxPortUsage.Size = new System.Drawing.Size(186, 21);
            this.dbComboBoxPortUsage.TabIndex = 1;
            // 
            // dbLabelPortUsage
            // 
            this.dbLabelPortUsage.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortUsage.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortUsage.Name = "dbLabelPortUsage";
            this.dbLabelPortUsage.ObjectID = 455;
            this.dbLabelPortUsage.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortUsage.TabIndex = 0;
            this.dbLabelPortUsage.Text = "Usage";
            // 
            // panelPortFraming
            // 
            this.panelPortFraming.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortFraming.Controls.Add(this.dbComboBoxPortFraming);
            this.panelPortFraming.Controls.Add(this.dbLabelPortFraming);
            this.panelPortFraming.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortFraming.Location = new System.Drawing.Point(0, 72);
            this.panelPortFraming.Name = "panelPortFraming";
            this.panelPortFraming.Size = new System.Drawing.Size(293, 24);
            this.panelPortFraming.TabIndex = 20;
            // 
            // dbComboBoxPortFraming
            // 
            this.dbComboBoxPortFraming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortFraming.FormattingEnabled = true;
            this.dbComboBoxPortFraming.Location = new System.Drawing.Point(103, 0);
            this.dbComboBoxPortFraming.Name = "dbComboBoxPortFraming";
            this.dbComboBoxPortFraming.ObjectID = -1;
            this.dbComboBoxPortFraming.Size = new System.Drawing.Size(186, 21);
            this.dbComboBoxPortFraming.TabIndex = 1;
            // 
            // dbLabelPortFraming
            // 
            this.dbLabelPortFraming.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortFraming.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortFraming.Name = "dbLabelPortFraming";
            this.dbLabelPortFraming.ObjectID = 453;
            this.dbLabelPortFraming.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortFraming.TabIndex = 0;
            this.dbLabelPortFraming.Text = "Framing";
            // 
            // panelPortBaudRate
            // 
            this.panelPortBaudRate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortBaudRate.Controls.Add(this.numericUpDownPortBaudRate);
            this.panelPortBaudRate.Controls.Add(this.dbLabelPortBaudRate);
            this.panelPortBaudRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortBaudRate.Location = new System.Drawing.Point(0, 48);
            this.panelPortBaudRate.Name = "panelPortBaudRate";
            this.panelPortBaudRate.Size = new System.Drawing.Size(293, 24);
            this.panelPortBaudRate.TabIndex = 18;
            // 
            // numericUpDownPortBaudRate
            // 
            this.numericUpDownPortBaudRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownPortBaudRate.Increment = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Location = new System.Drawing.Point(103, 0);
            this.numericUpDownPortBaudRate.Maximum = new decimal(new int[] {
            115200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Minimum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Name = "numericUpDownPortBaudRate";
            this.numericUpDownPortBaudRate.Size = new System.Drawing.Size(186, 20);
            this.numericUpDownPortBaudRate.TabIndex = 1;
            this.numericUpDownPortBaudRate.Value = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            // 
            // dbLabelPortBaudRate
            // 
            this.dbLabelPortBaudRate.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortBaudRate.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortBaudRate.Name = "dbLabelPortBaudRate";
            this.dbLabelPortBaudRate.ObjectID = 437;
            this.dbLabelPortBaudRate.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortBaudRate.TabIndex = 0;
            this.dbLabelPortBaudRate.Text = "Baud Rate";
            // 
            // panelPortName
            // 
            this.panelPortName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortName.Controls.Add(this.textBoxPortName);
            this.panelPortName.Controls.Add(this.dbLabelPollName);
            this.panelPortName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortName.Location = new System.Drawing.Point(0, 24);
            this.panelPortName.Name = "panelPortName";
            this.panelPortName.Size = new System.Drawing.Size(293, 24);
            this.panelPortName.TabIndex = 17;
            // 
            // textBoxPortName
            // 
            this.textBoxPortName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPortName.Location = new System.Drawing.Point(103, 0);
            this.textBoxPortName.MaxLength = 16;
            this.textBoxPortName.Name = "textBoxPortName";
            this.textBoxPortName.Size = new System.Drawing.Size(186, 20);
            this.textBoxPortName.TabIndex = 1;
            this.textBoxPortName.TextChanged += new System.EventHandler(this.textBoxPortName_TextChanged);
            // 
            // dbLabelPollName
            // 
            this.dbLabelPollName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollName.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollName.Name = "dbLabelPollName";
            this.dbLabelPollName.ObjectID = 436;
            this.dbLabelPollName.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPollName.TabIndex = 0;
            this.dbLabelPollName.Text = "Name";
            // 
            // panelPortEnable
            // 
            this.panelPortEnable.Controls.Add(this.dbCheckBoxPortEnable);
            this.panelPortEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortEnable.Location = new System.Drawing.Point(0, 0);
            this.panelPortEnable.Name = "panelPortEnable";
            this.panelPortEnable.Size = new System.Drawing.Size(293, 24);
            this.panelPortEnable.TabIndex = 19;
            // 
            // dbCheckBoxPortEnable
            // 
            this.dbCheckBoxPortEnable.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbCheckBoxPortEnable.Location = new System.Drawing.Point(0, 0);
            this.dbCheckBoxPortEnable.Name = "dbCheckBoxPortEnable";
            this.dbCheckBoxPortEnable.ObjectID = 438;
            this.dbCheckBoxPortEnable.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dbCheckBoxPortEnable.Size = new System.Drawing.Size(122, 24);
            this.dbCheckBoxPortEnable.TabIndex = 0;
            this.dbCheckBoxPortEnable.Text = "Enable";
            this.dbCheckBoxPortEnable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.dbCheckBoxPortEnable.UseVisualStyleBackColor = true;
            // 
            // UserControlSerialPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panelPort);
            this.Name = "UserControlSerialPort";
            this.Size = new System.Drawing.Size(401, 263);
            this.panelPort.ResumeLayout(false);
            this.panelParity.ResumeLayout(false);
            this.panelPortUsage.ResumeLayout(false);
            this.panelPortFraming.ResumeLayout(false);
            this.panelPortBaudRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).EndInit();
            this.panelPortName.ResumeLayout(false);
            this.panelPortName.PerformLayout();
            this.panelPortEnable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
