/*
 * A control that edits one device's link settings and, once a connection is open, sends typed
 * characters to it. The settings are protocol, address, serial or network link, framing, baud,
 * parity and stop bits. The constructor fills a Device record with defaults, OnLoad copies it into
 * the controls through _populateInterface, and startPoll copies the controls back through
 * _collectInterface before opening an OSIApplicationLayer on the port picked from the tool strip
 * drop-down. While comms is open, each lengthening of the terminal text box writes its last
 * character as one byte, and stopPoll or Dispose closes that connection.
 */
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.Modcom;
using static Mibedor.ICE.MFC.Modcom.DataTypes;
using Mibedor.ICE.MFC.Modcom.ModcommAPI;
using Mibedor.ICE.MFC.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Hyperterm
{
    /// <summary>
    /// Default Hyperterm Modbus Polling Interface
    /// </summary>
    internal class UserControlHyperterm:UserControl
    {
        /// <summary>
        /// Flag used to guard against update during loading and initialisation
        /// </summary>
        private bool isLoading = false;

        /// <summary>
        /// Returns whether the interface can be udpated by the user input
        /// </summary>
        private bool canUpdate
        {
            // Handlers skip work while the controls are being filled or when there is no device
            // record.
            get {
                return !isLoading && (device!=null);
            }
        }

        /// <summary>
        /// Device base data record
        /// </summary>
        private Device device = null;

        /// <summary>
        /// OSI Data Link encapsulation of communications
        /// </summary>
        private OSIApplicationLayer comms = null;

        /// <summary>
        /// Stream to hold RX/TX data position until finished processing
        /// </summary>
        private System.IO.Stream stream = new MemoryStream();

        /// <summary>
        /// Length of the terminal text after its last change
        /// </summary>
        private int textLength = 0;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public UserControlHyperterm()
        {
            // The device defaults are set before the controls exist. OnLoad copies them into the
            // controls, so designer values such as baud 1200 are replaced by 9600.
            device = new Device();
            // An address of 1 equals the address control's minimum, so _populateInterface can show
            // it without clamping.
            device.Baud = 9600;
            device.Address =1;
            device.Framing = FramingOption.None;
            device.Link = LinkOption.Serial;
            device.Parity = ParityOption.None;
            device.Protocol = edbProtocolType.Modicon32;
            InitializeComponent();
            // These controls get a state before OnLoad, and _populateInterface sets them again
            // from the same record.
            checkBoxRevEndian.Checked = device.RegisterFlip;
            checkBoxRevEndian.Visible = device.Protocol==edbProtocolType.Modicon32;
            // The cast assumes ParityOption's numbering follows the item order None, Even, Odd.
            // _populateInterface later reselects the item by name, which does not depend on that
            // order.
            comboBoxParity.SelectedIndex = (int)device.Parity;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The Load event is raised before the controls are filled, so Load subscribers see the
            // designer values rather than the device's.
            base.OnLoad(e);
            // Population waits for OnLoad so that all child controls are created and sized.
            if(device!=null) _populateInterface();
        }

        /// <summary>
        /// Populate the user interface fields from the stored criteria
        /// </summary>
        private void _populateInterface()
        {
            isLoading = true;
            isLoading = false;
            // The control's own Name follows the device's Brief, and _udpateDescription refreshes
            // it the same way.
            Name = device.Brief;
            textBoxDescription.Text = device.Description;
            comboBoxProtocol.SelectedIndex = (int)device.Protocol;
            checkBoxRevEndian.Checked = device.RegisterFlip;
            // The later assignment from device.Protocol==Modicon32 below overrides this one, so
            // Rev. Endian ends up visible only for Modicon32.
            checkBoxRevEndian.Visible = device.Protocol!=edbProtocolType.Enron;
            numericUpDownAddress.Value = System.Convert.ToDecimal(device.Address);
            // Both link radios sit in panel1, so checking one unchecks the other.
            radioButtonSerial.Checked = device.Link == LinkOption.Serial;
            radioButtonNetwork.Checked = device.Link == LinkOption.Ethernet;
            checkBoxRevEndian.Visible = device.Protocol==edbProtocolType.Modicon32;
            comboBoxParity.SelectedIndex= (int)device.Parity;
            checkBoxStopBits2.Checked = device.StopBits2;
            // Network devices store framing None, which is displayed as RTU.
            if(device.Framing == FramingOption.None) radioButtonFmtRTU.Checked=true;
            else
            {
                // The RTU and ASCII radios share groupBoxSerialSettings and so exclude each other.
                radioButtonFmtRTU.Checked = device.Framing==FramingOption.RTU;
                radioButtonFmtASCII.Checked = device.Framing==FramingOption.ASCII;
            }
            // NumericUpDown rejects a value outside its Minimum and Maximum (1200..1000000 here),
            // so the stored baud must lie in that range.
            numericUpDownBaud.Value = Convert.ToDecimal(device.Baud);
            // Parity is reselected by name, which overrides the index set above. For example Even
            // finds "Even" at index 1, and a name that is not found falls back to 0 (None).
            int index = comboBoxParity.FindString(device.Parity.ToString());
            comboBoxParity.SelectedIndex = index<0? 0:index;
            // Each poll in device.Array is handed to addWindow in order.
            foreach(Poll poll in device.Array)
                addWindow(poll);
            // This runs after the link radios are set, so the serial group or the URL box matches
            // the stored link.
            _setLinkOptions();
            // The title is built from the controls, so it comes last, after baud, parity, stop
            // bits and framing are in place.
            updateGBName();

        }

        /// <summary>
        /// Writes the control values back into device, as the reverse of _populateInterface.
        /// startPoll calls it before opening a connection. The control Name and the device's polls
        /// are not written here.
        /// </summary>
        private void _collectInterface()
        {
            device.Description = textBoxDescription.Text;
            // The cast assumes the comboBoxProtocol item order (Enron, Modicon 16, Modicon 32)
            // matches the edbProtocolType values.
            device.Protocol = (edbProtocolType)comboBoxProtocol.SelectedIndex;
            device.RegisterFlip = checkBoxRevEndian.Checked;
            // The address control is limited to 1..255, so the conversion always fits a byte.
            device.Address = Convert.ToByte(numericUpDownAddress.Value);
            // Any state other than Serial checked, including neither radio checked, is stored as
            // Ethernet.
            device.Link = radioButtonSerial.Checked ? LinkOption.Serial : LinkOption.Ethernet;
            device.URL = textBoxURL.Text;
            // A network link stores framing None. _populateInterface shows None as RTU, so the
            // round trip stays consistent.
            if(radioButtonNetwork.Checked)
                device.Framing = FramingOption.None;
            else
                device.Framing = radioButtonFmtASCII.Checked? FramingOption.ASCII : FramingOption.RTU;
            // The baud control is limited to 1200..1000000, so the value fits a UInt32.
            device.Baud = Convert.ToUInt32(numericUpDownBaud.Value);
            // The indices are mapped one by one, so unlike the constructor's cast this does not
            // depend on ParityOption's numeric values.
            switch (comboBoxParity.SelectedIndex)
            {
                case 1:
                    device.Parity = ParityOption.Even;
                    break;
                case 2:
                    device.Parity = ParityOption.Odd;
                    break;
                default:
                    device.Parity = ParityOption.None;
                    break;
            }
            device.StopBits2 = checkBoxStopBits2.Checked;


        }
        /// <summary>
        /// The Poll is kept in Tag so the item can be mapped back to its record.
        /// </summary>
        private static ListViewItem _createLvi( Poll poll )
        {
            ListViewItem result = new ListViewItem(poll.ToString());
            result.Tag = poll;
            return result;
        }

        /// <summary>
        /// Exactly one of the serial settings group and the URL box is made visible, chosen only by
        /// the serial radio.
        /// </summary>
        private void _setLinkOptions()
        {
            if(radioButtonSerial.Checked)
            {
                groupBoxSerialSettings.Visible = true;
                textBoxURL.Visible = false;
            } else
            {
                groupBoxSerialSettings.Visible = false;
                textBoxURL.Visible = true;
            }
        }

        /// <summary>
        /// Attempt to update based on the latest description
        /// </summary>
        private void _udpateDescription()
        {
            // An empty description is ignored and the previous one is kept.
            if(!string.IsNullOrEmpty(textBoxDescription.Text))
            {
                device.Description = textBoxDescription.Text;
                Name = device.Brief;

            }
        }

        private void comboBoxProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 2 is "Modicon 32", so Rev. Endian is shown only for that protocol, as in the
            // constructor and _populateInterface.
            checkBoxRevEndian.Visible = comboBoxProtocol.SelectedIndex == 2;

        }

        /// <summary>
        /// Leaving the box commits the description in the same way Enter does in the KeyPress
        /// handler.
        /// </summary>
        private void textBoxDescription_Leave(object sender, EventArgs e)
        {
            if(canUpdate) _udpateDescription();
        }

        private void textBoxDescription_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 0x0d is carriage return. Enter commits the description, and marking it handled keeps
            // the multiline box from inserting a newline.
            if(canUpdate && (e.KeyChar ==0x0d))
            {
                _udpateDescription();
                e.Handled = true;
            }
        }

        private void numericUpDownAddress_ValueChanged(object sender, EventArgs e)
        {

        }

        private void radioButtonNetwork_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Acting only on the checked one runs _setLinkOptions once per switch.
            if(canUpdate&&radioButtonNetwork.Checked)
                _setLinkOptions();
        }

        /// <summary>
        /// The same single-run rule as the network handler applies, acting only for the button that
        /// became checked.
        /// </summary>
        private void radioButtonSerial_CheckedChanged(object sender, EventArgs e)
        {
            if(canUpdate&&radioButtonSerial.Checked)
                _setLinkOptions();

        }

        private void radioButtonFmtRTU_CheckedChanged(object sender, EventArgs e)
        {
            // This writes to the device straight away only when canUpdate holds. Before a
            // connection opens, _collectInterface sets Framing again from the radios.
            if(canUpdate) device.Framing = FramingOption.RTU;
        }

        private void radioButtonFmtASCII_CheckedChanged(object sender, EventArgs e)
        {
            // This handler also fires when ASCII is unchecked, so choosing RTU refreshes the title
            // too.
            updateGBName();
        }

        private void textBoxURL_TextChanged(object sender, EventArgs e)
        {

        }
        private UserControlPoll addWindow(Poll poll)
        {
            return null;
        }

       

        private void toolStripButtonStartPoll_Click(object sender, EventArgs e)
        {
            startPoll();
        }

        private void toolStripButtonStopPoll_Click(object sender, EventArgs e)
        {
            stopPoll();
        }

        private void toolStripComboBoxSerialOptions_DropDown(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the list is redrawn once and not
            // after each added item.
            toolStripComboBoxSerialOptions.BeginUpdate();
            // Clearing first removes ports found by an earlier scan that may no longer be present.
            toolStripComboBoxSerialOptions.Items.Clear();
            // Ports are rescanned on every drop-down so the list shows what is present now. Serial
            // links list only hardware ports, and network links list only Ethernet ports.
            List<PortDescription> ports = CommAPI.ScanConnections();
            Font menuItemFont = toolStripComboBoxSerialOptions.Font;
            StringFormat stringFormat = new StringFormat();
            // The Graphics object is used only to measure item text in the combo's font.
            Graphics g = CreateGraphics();
            // The filter uses the link radio as it is when the list opens, not device.Link, so
            // unsaved link changes take effect here.
            LinkOption link = radioButtonSerial.Checked ? LinkOption.Serial : LinkOption.Ethernet;
            for (int i = 0; i < ports.Count; i++)
            {
                PortDescription pd = ports[i];
                bool add = false;
                if (link == LinkOption.Serial)
                    add = pd.PType == PortType.Hardware;
                else
                    add = pd.PType == PortType.Ethernet;
                if (add)
                {
                    ToolStripMenuItem m = new ToolStripMenuItem();
                    // The item Name and Text both come from pd.ToString(), so two ports that
                    // format alike get the same Name.
                    m.Name = pd.ToString() + "ToolStripMenuItem";
                    m.Text = pd.ToString();
                    // 1000 is the largest layout width passed to MeasureString, and the measured
                    // width and height, truncated to whole pixels, set the item size.
                    SizeF measureString = g.MeasureString(pd.ToString(), menuItemFont, 1000, stringFormat);
                    m.Size = new Size((int)measureString.Width, (int)measureString.Height);
                    // The PortDescription is kept in Tag so that startPoll can recover it from the
                    // selected item.
                    m.Tag = pd;
                    toolStripComboBoxSerialOptions.Items.Add(m);
                }
            }
            toolStripComboBoxSerialOptions.EndUpdate();
        }

        /// <summary>
        /// Returns quietly when there is no device or no usable selection. Otherwise it builds the
        /// settings for the port type and stores a newly opened OSIApplicationLayer in comms, which
        /// textBox1_TextChanged writes through and stopPoll closes.
        /// </summary>
        private void startPoll()
        {
            if (device==null) return;            //Nothing to do
            if(toolStripComboBoxSerialOptions.SelectedIndex < 0) return;        // No port selected
            // Only ToolStripMenuItem entries carry a port. Any other item gives null and nothing
            // is opened.
            ToolStripMenuItem selected = toolStripComboBoxSerialOptions.Items[toolStripComboBoxSerialOptions.SelectedIndex] as ToolStripMenuItem;
            if (selected == null) return;
            // The interface is collected first so that the Link and Framing values forced below
            // take precedence over what the user picked.
            _collectInterface();//Ensure the device is upto date with the interface
            // Tag must hold a PortDescription, and the drop-down handler puts one on every item it
            // adds.
            PortDescription pd = selected.Tag as PortDescription;
            string settings;
            // Network ports use the fixed setting "502", the standard Modbus TCP port. Serial
            // ports take the baud, parity, data bits and stop bits string from getSettings.
            if (pd.PType == PortType.Ethernet)
            {
                settings = "502";
                device.Link = LinkOption.Ethernet;
                device.Framing = FramingOption.None;
                // The same port and settings string go to both the application layer and the
                // device manager passed to Open.
                comms = new OSIApplicationLayer(pd, settings);
                comms.Open(Communications.IO.IODeviceManager.GetDeviceManager(pd, settings));
            } else
            {
                // getSettings reads the controls, so the defaults give "9600,N,8,1".
                settings = getSettings();
                // Framing keeps the RTU or ASCII value that _collectInterface took from the
                // radios.
                device.Link = LinkOption.Serial;
                comms = new OSIApplicationLayer(pd, settings);
                comms.Open(Communications.IO.IODeviceManager.GetDeviceManager(pd, settings));
            }
        }

        /// <summary>
        /// Re-enables the port chooser even when no connection is open, then closes and disposes
        /// any open connection.
        /// </summary>
        private void stopPoll()
        {
            toolStripComboBoxSerialOptions.Enabled = true;
            if (comms == null) return;
            // Close is called before Dispose so the link is shut down before its resources are
            // released.
            comms.Close();
            comms.Dispose();
            // Clearing the field makes a second stop return at the null check.
            comms = null;
        }

        /// <summary>
        /// Changing the baud refreshes only the title. device.Baud is written later by
        /// _collectInterface.
        /// </summary>
        private void numericUpDownBaud_ValueChanged(object sender, EventArgs e)
        {
            updateGBName();
        }

        private void comboBoxParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateGBName();
        }

        private void checkBoxStopBits2_CheckedChanged(object sender, EventArgs e)
        {
            updateGBName();
        }

        private void updateGBName()
        {
            // Example title: "RTU @ 9600,N,8,1".
            string mode = radioButtonFmtASCII.Checked? "ASCII":"RTU";
            // getSettings reads the same ASCII radio, so the mode and the data bits always agree,
            // with ASCII paired with 7 and RTU with 8.
            groupBoxSerialSettings.Text = string.Format("{0} @ {1}", mode, getSettings());
        }

        /// <summary>
        /// Builds the string baud,parity,data bits,stop bits from the controls alone and not from
        /// device, so it reflects edits that have not been collected yet.
        /// </summary>
        private string getSettings()
        {
            // The baud control has no decimal places, so its value formats as plain digits such as
            // 19200.
            string baud = numericUpDownBaud.Value.ToString();
            string parity;
            // Index order must match the comboBoxParity items None, Even, Odd, and must match the
            // switch in _collectInterface. Any other index, including -1, maps to None.
            switch(comboBoxParity.SelectedIndex)
            {
                case 1: parity = "E";
                    break;
                case 2:
                    parity = "O";
                    break ;
                default:
                    parity = "N";
                    break ;
            }
            string words = radioButtonFmtASCII.Checked? "7":"8";
            string stops = checkBoxStopBits2.Checked? "2":"1";
            // Example: 9600 baud, Even parity, ASCII and two stop bits give "9600,E,7,2". ASCII
            // framing uses 7 data bits and RTU uses 8.
            return string.Format("{0},{1},{2},{3}", baud, parity, words, stops);

        }


        /// <summary>
        /// A byte is sent only while a connection is open. textLength is updated after every
        /// change, whether or not a byte went out, so the next event compares against the current
        /// text.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Only a longer text is a typed character; a deletion such as Backspace sends nothing.
            if (comms != null && (textBox1.Text.Length>textLength))
            {
                device.Framing = FramingOption.None;    //Ensure that everything comes through
                // Rewinding before each write means every keystroke overwrites position 0 instead
                // of appending, so the stream always holds exactly one byte.
                stream.Seek(0, SeekOrigin.Begin);

                // Only the last character of the box is sent. The cast keeps the low 8 bits of the
                // UTF-16 code unit, so 'A' (0x41) goes out as the byte 0x41.
                byte value = (byte)textBox1.Text[textBox1.Text.Length-1];
                stream.WriteByte(value);
                // The same stream instance is reused for every keystroke.
                comms.Write(stream);

            }
            // Pasting several characters at once raises the length by more than one, yet only the
            // final character was sent above.
            textLength = textBox1.Text.Length;

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // stopPoll runs only on explicit disposal, so an open connection is closed before the
            // child components are disposed.
            if (disposing)
                stopPoll();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxSerialOptions = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStartPoll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStopPoll = new System.Windows.Forms.ToolStripButton();
            this.groupBoxSerialSettings = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxParity = new System.Windows.Forms.ComboBox();
            this.checkBoxStopBits2 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonFmtRTU = new System.Windows.Forms.RadioButton();
            this.radioButtonFmtASCII = new System.Windows.Forms.RadioButton();
            this.numericUpDownBaud = new System.Windows.Forms.NumericUpDown();
            this.radioButtonNetwork = new System.Windows.Forms.RadioButton();
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
            this.checkBoxRevEndian = new System.Windows.Forms.CheckBox();
            this.radioButtonSerial = new System.Windows.Forms.RadioButton();
            this.labelAddressDesc = new System.Windows.Forms.Label();
            this.numericUpDownAddress = new System.Windows.Forms.NumericUpDown();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.groupBoxSerialSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBaud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.BackColor = System.Drawing.Color.Black;
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxDescription.ForeColor = System.Drawing.Color.White;
            this.textBoxDescription.Location = new System.Drawing.Point(0, 0);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(700, 20);
            this.textBoxDescription.TabIndex = 2;
            this.textBoxDescription.Text = "Hyperterm";
            this.textBoxDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDescription_KeyPress);
            this.textBoxDescription.Leave += new System.EventHandler(this.textBoxDescription_Leave);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.Controls.Add(this.toolStrip3);
            this.panel1.Controls.Add(this.groupBoxSerialSettings);
            this.panel1.Controls.Add(this.radioButtonNetwork);
            this.panel1.Controls.Add(this.textBoxURL);
            this.panel1.Controls.Add(this.comboBoxProtocol);
            this.panel1.Controls.Add(this.checkBoxRevEndian);
            this.panel1.Controls.Add(this.radioButtonSerial);
            this.panel1.Controls.Add(this.labelAddressDesc);
            this.panel1.Controls.Add(this.numericUpDownAddress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 125);
            this.panel1.TabIndex = 3;
            // 
            // toolStrip3
            // 
            this.toolStrip3.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxSerialOptions,
            this.toolStripSeparator2,
            this.toolStripButtonStartPoll,
            this.toolStripSeparator3,
            this.toolStripButtonStopPoll});
            this.toolStrip3.Location = new System.Drawing.Point(0, 100);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.ShowItemToolTips = false;
            this.toolStrip3.Size = new System.Drawing.Size(700, 25);
            this.toolStrip3.TabIndex = 48;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripComboBoxSerialOptions
            // 
            this.toolStripComboBoxSerialOptions.Name = "toolStripComboBoxSerialOptions";
            this.toolStripComboBoxSerialOptions.Size = new System.Drawing.Size(200, 25);
            this.toolStripComboBoxSerialOptions.DropDown += new System.EventHandler(this.toolStripComboBoxSerialOptions_DropDown);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(50, 25);
            // 
            // toolStripButtonStartPoll
            // 
            this.toolStripButtonStartPoll.Image = Resources.play;
            this.toolStripButtonStartPoll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStartPoll.Name = "toolStripButtonStartPoll";
            this.toolStripButtonStartPoll.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonStartPoll.Text = "Start";
            this.toolStripButtonStartPoll.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButtonStartPoll.Click += new System.EventHandler(this.toolStripButtonStartPoll_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AutoSize = false;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(20, 25);
            // 
            // toolStripButtonStopPoll
            // 
            this.toolStripButtonStopPoll.Image = Resources.pause;
            this.toolStripButtonStopPoll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStopPoll.Name = "toolStripButtonStopPoll";
            this.toolStripButtonStopPoll.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonStopPoll.Text = "Stop";
            this.toolStripButtonStopPoll.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButtonStopPoll.Click += new System.EventHandler(this.toolStripButtonStopPoll_Click);
            // 
            // groupBoxSerialSettings
            // 
            this.groupBoxSerialSettings.Controls.Add(this.label2);
            this.groupBoxSerialSettings.Controls.Add(this.comboBoxParity);
            this.groupBoxSerialSettings.Controls.Add(this.checkBoxStopBits2);
            this.groupBoxSerialSettings.Controls.Add(this.label1);
            this.groupBoxSerialSettings.Controls.Add(this.radioButtonFmtRTU);
            this.groupBoxSerialSettings.Controls.Add(this.radioButtonFmtASCII);
            this.groupBoxSerialSettings.Controls.Add(this.numericUpDownBaud);
            this.groupBoxSerialSettings.Location = new System.Drawing.Point(247, 6);
            this.groupBoxSerialSettings.Name = "groupBoxSerialSettings";
            this.groupBoxSerialSettings.Size = new System.Drawing.Size(317, 64);
            this.groupBoxSerialSettings.TabIndex = 47;
            this.groupBoxSerialSettings.TabStop = false;
            this.groupBoxSerialSettings.Text = "RTU(N81)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(124, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Parity";
            // 
            // comboBoxParity
            // 
            this.comboBoxParity.FormattingEnabled = true;
            this.comboBoxParity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.comboBoxParity.Location = new System.Drawing.Point(179, 34);
            this.comboBoxParity.Name = "comboBoxParity";
            this.comboBoxParity.Size = new System.Drawing.Size(94, 21);
            this.comboBoxParity.TabIndex = 23;
            this.comboBoxParity.SelectedIndexChanged += new System.EventHandler(this.comboBoxParity_SelectedIndexChanged);
            // 
            // checkBoxStopBits2
            // 
            this.checkBoxStopBits2.AutoSize = true;
            this.checkBoxStopBits2.Location = new System.Drawing.Point(12, 38);
            this.checkBoxStopBits2.Name = "checkBoxStopBits2";
            this.checkBoxStopBits2.Size = new System.Drawing.Size(77, 17);
            this.checkBoxStopBits2.TabIndex = 22;
            this.checkBoxStopBits2.Text = "2 Stop Bits";
            this.checkBoxStopBits2.UseVisualStyleBackColor = true;
            this.checkBoxStopBits2.CheckedChanged += new System.EventHandler(this.checkBoxStopBits2_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(123, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Baudrate";
            // 
            // radioButtonFmtRTU
            // 
            this.radioButtonFmtRTU.AutoSize = true;
            this.radioButtonFmtRTU.Location = new System.Drawing.Point(12, 15);
            this.radioButtonFmtRTU.Name = "radioButtonFmtRTU";
            this.radioButtonFmtRTU.Size = new System.Drawing.Size(48, 17);
            this.radioButtonFmtRTU.TabIndex = 18;
            this.radioButtonFmtRTU.TabStop = true;
            this.radioButtonFmtRTU.Text = "RTU";
            this.radioButtonFmtRTU.UseVisualStyleBackColor = true;
            this.radioButtonFmtRTU.CheckedChanged += new System.EventHandler(this.radioButtonFmtRTU_CheckedChanged);
            // 
            // radioButtonFmtASCII
            // 
            this.radioButtonFmtASCII.AutoSize = true;
            this.radioButtonFmtASCII.Location = new System.Drawing.Point(66, 15);
            this.radioButtonFmtASCII.Name = "radioButtonFmtASCII";
            this.radioButtonFmtASCII.Size = new System.Drawing.Size(52, 17);
            this.radioButtonFmtASCII.TabIndex = 19;
            this.radioButtonFmtASCII.TabStop = true;
            this.radioButtonFmtASCII.Text = "ASCII";
            this.radioButtonFmtASCII.UseVisualStyleBackColor = true;
            this.radioButtonFmtASCII.CheckedChanged += new System.EventHandler(this.radioButtonFmtASCII_CheckedChanged);
            // 
            // numericUpDownBaud
            // 
            this.numericUpDownBaud.Increment = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownBaud.Location = new System.Drawing.Point(179, 12);
            this.numericUpDownBaud.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownBaud.Minimum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownBaud.Name = "numericUpDownBaud";
            this.numericUpDownBaud.Size = new System.Drawing.Size(94, 20);
            this.numericUpDownBaud.TabIndex = 20;
            this.numericUpDownBaud.Value = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownBaud.ValueChanged += new System.EventHandler(this.numericUpDownBaud_ValueChanged);
            // 
            // radioButtonNetwork
            // 
            this.radioButtonNetwork.AutoSize = true;
            this.radioButtonNetwork.Location = new System.Drawing.Point(12, 67);
            this.radioButtonNetwork.Name = "radioButtonNetwork";
            this.radioButtonNetwork.Size = new System.Drawing.Size(87, 17);
            this.radioButtonNetwork.TabIndex = 1;
            this.radioButtonNetwork.TabStop = true;
            this.radioButtonNetwork.Text = "IP Addr/URL";
            this.radioButtonNetwork.UseVisualStyleBackColor = true;
            this.radioButtonNetwork.CheckedChanged += new System.EventHandler(this.radioButtonNetwork_CheckedChanged);
            // 
            // textBoxURL
            // 
            this.textBoxURL.Location = new System.Drawing.Point(100, 64);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(141, 20);
            this.textBoxURL.TabIndex = 4;
            this.textBoxURL.Visible = false;
            this.textBoxURL.TextChanged += new System.EventHandler(this.textBoxURL_TextChanged);
            // 
            // comboBoxProtocol
            // 
            this.comboBoxProtocol.FormattingEnabled = true;
            this.comboBoxProtocol.Items.AddRange(new object[] {
            "Enron",
            "Modicon 16",
            "Modicon 32"});
            this.comboBoxProtocol.Location = new System.Drawing.Point(7, 3);
            this.comboBoxProtocol.Name = "comboBoxProtocol";
            this.comboBoxProtocol.Size = new System.Drawing.Size(143, 21);
            this.comboBoxProtocol.TabIndex = 46;
            // 
            // checkBoxRevEndian
            // 
            this.checkBoxRevEndian.AutoSize = true;
            this.checkBoxRevEndian.Location = new System.Drawing.Point(156, 6);
            this.checkBoxRevEndian.Name = "checkBoxRevEndian";
            this.checkBoxRevEndian.Size = new System.Drawing.Size(85, 17);
            this.checkBoxRevEndian.TabIndex = 45;
            this.checkBoxRevEndian.Text = "Rev. Endian";
            this.checkBoxRevEndian.UseVisualStyleBackColor = true;
            this.checkBoxRevEndian.Visible = false;
            // 
            // radioButtonSerial
            // 
            this.radioButtonSerial.AutoSize = true;
            this.radioButtonSerial.Location = new System.Drawing.Point(12, 44);
            this.radioButtonSerial.Name = "radioButtonSerial";
            this.radioButtonSerial.Size = new System.Drawing.Size(73, 17);
            this.radioButtonSerial.TabIndex = 0;
            this.radioButtonSerial.TabStop = true;
            this.radioButtonSerial.Text = "Serial Port";
            this.radioButtonSerial.UseVisualStyleBackColor = true;
            this.radioButtonSerial.CheckedChanged += new System.EventHandler(this.radioButtonSerial_CheckedChanged);
            // 
            // labelAddressDesc
            // 
            this.labelAddressDesc.AutoSize = true;
            this.labelAddressDesc.Location = new System.Drawing.Point(3, 27);
            this.labelAddressDesc.Name = "labelAddressDesc";
            this.labelAddressDesc.Size = new System.Drawing.Size(82, 13);
            this.labelAddressDesc.TabIndex = 2;
            this.labelAddressDesc.Text = "Device Address";
            // 
            // numericUpDownAddress
            // 
            this.numericUpDownAddress.Location = new System.Drawing.Point(91, 25);
            this.numericUpDownAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddress.Name = "numericUpDownAddress";
            this.numericUpDownAddress.Size = new System.Drawing.Size(59, 20);
            this.numericUpDownAddress.TabIndex = 3;
            this.numericUpDownAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAddress.ValueChanged += new System.EventHandler(this.numericUpDownAddress_ValueChanged);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 145);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(700, 474);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // UserControlHyperterm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBoxDescription);
            this.Name = "UserControlHyperterm";
            this.Size = new System.Drawing.Size(700, 619);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.groupBoxSerialSettings.ResumeLayout(false);
            this.groupBoxSerialSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBaud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelAddressDesc;
        /// <summary>
        /// Limited to 1..255, which keeps the Convert.ToByte call in _collectInterface in range.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownAddress;
        private System.Windows.Forms.RadioButton radioButtonSerial;
        private System.Windows.Forms.TextBox textBoxURL;
        private System.Windows.Forms.RadioButton radioButtonNetwork;
        private System.Windows.Forms.RadioButton radioButtonFmtASCII;
        private System.Windows.Forms.RadioButton radioButtonFmtRTU;
        private System.Windows.Forms.CheckBox checkBoxRevEndian;
        private System.Windows.Forms.ComboBox comboBoxProtocol;
        private System.Windows.Forms.GroupBox groupBoxSerialSettings;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxParity;
        private System.Windows.Forms.CheckBox checkBoxStopBits2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Limited to 1200..1000000 and stepping by 1200 with the arrows.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownBaud;
        private System.Windows.Forms.ToolStrip toolStrip3;
        /// <summary>
        /// Holds ToolStripMenuItem entries, each tagged with a PortDescription and rebuilt every
        /// time the list drops down.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxSerialOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonStartPoll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonStopPoll;
        /// <summary>
        /// The terminal area fills the space below panel1, and characters typed into it are sent
        /// when a connection is open.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
    }
}
