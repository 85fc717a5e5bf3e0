/*
 * Edits a device application's site settings: two addresses and a port usage held in the
 * IParametersHybrid of its Setup_Application section, plus a site ID read from or written to the
 * device. SetApp must run before OnContentChanged, because OnContentChanged selects the port usage
 * by index into the list that SetApp fills. OnContentChanged copies the parameters into the
 * controls, and OnContentCommit copies them back. The site ID buttons go through CommAPI only
 * while the port is online, and a read completes in onRxSiteID.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal partial class UserControlSiteSettings : UserControl
    {
        /// <summary>
        /// Stays null until the second constructor or SetApp supplies it, and while it is null the
        /// content and button methods do nothing.
        /// </summary>
        IDeviceApplication iApp = null;
        public UserControlSiteSettings()
        {
            InitializeComponent();
        }
        public UserControlSiteSettings(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            InitializeComponent();
        }
        public void SetApp(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            // The item order defines the stored NetPortUsage value: index 0 is the RS485 port and
            // index 1 is the channel, so reordering these items changes what saved values mean;
            // Clear keeps repeated SetApp calls from duplicating them.
            comboBoxNetPortUsage.Items.Clear();
            comboBoxNetPortUsage.Items.Add(Language.Name(ObjectCode.net_BAC_Port_RS485));
            comboBoxNetPortUsage.Items.Add(Language.Name(ObjectCode.Aceman_Channel));
        }
        public void OnContentChanged()
        {
            if( iApp != null )
            { 
                IParametersHybrid param = iApp[SectionCode.Setup_Application] as IParametersHybrid;
                if (param != null)
                {
                    try
                    {
                        // Setting Value outside the control's 1 to 250 range throws, so a stored
                        // PlugID of 300, for example, is shown as 1.
                        numericUpDownSlaveAddress.Value = param.PlugID;
                    }
                    catch
                    {
                        numericUpDownSlaveAddress.Value = 1;
                    }
                    try
                    {
                        // This control's Minimum keeps its default of 0, so stored values from 0
                        // to 250 display as they are and anything larger falls back to 1.
                        numericUpDownNetSlaveAddress.Value = param.NetPortAddress;
                    }
                    catch
                    {
                        numericUpDownNetSlaveAddress.Value = 1;
                    }
                    // Selects by the stored number used as an index into the items added by
                    // SetApp.
                    comboBoxNetPortUsage.SelectedIndex = param.NetPortUsage;
                }
            }
        }
        public void OnContentCommit()
        {
            if (iApp != null)
            {
                IParametersHybrid param = iApp[SectionCode.Setup_Application] as IParametersHybrid;
                if (param != null)
                {
                    try
                    {
                        param.PlugID = Convert.ToUInt16(numericUpDownSlaveAddress.Value);
                    }
                    catch
                    {
                        param.PlugID = 1;
                    }
                    try
                    {
                        param.NetPortAddress = Convert.ToUInt16(numericUpDownNetSlaveAddress.Value);
                    }
                    catch
                    {
                        param.NetPortAddress = 1;
                    }
                    try
                    {
                        // With nothing selected, SelectedIndex is -1, which Convert.ToUInt16
                        // rejects with an overflow, so the catch stores 0, the first item.
                        param.NetPortUsage = Convert.ToUInt16(comboBoxNetPortUsage.SelectedIndex);
                    }
                    catch
                    {
                        param.NetPortUsage = 0;
                    }
                }
            }
        }
        private void buttonSetSiteID_Click(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                if (!CommAPI.PortIsOnline)
                {
                    MessageBox.Show("Enable communications to device", "Site ID cannot be written", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                uint siteID;
                // Only a whole number from 0 to uint.MaxValue parses, so text such as 12.5 or -3
                // is refused before anything is sent.
                if (!uint.TryParse(textBox1.Text, out siteID))
                {
                    MessageBox.Show("Site ID format incorrect, numeric integer only", "Site ID cannot be written", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                System.IO.MemoryStream ms = new MemoryStream();
                Serialization.Write(siteID, ms);
                // Uses the same key as buttonReadSiteID.
                uint key = iApp.CreateKey(0x21, 0x44);
                CommAPI.Write(iApp.Link, null, key, ms, null);
            }
        }
        private void buttonReadSiteID_Click(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                if (!CommAPI.PortIsOnline)
                {
                    MessageBox.Show("Enable communications to device", "Site ID cannot be read", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                uint key = iApp.CreateKey(0x21, 0x44);
                // Requests 4 bytes, the size of the uint written by buttonSetSiteID; the reply
                // arrives in onRxSiteID.
                CommAPI.Read(iApp.Link, null, key, 4, onRxSiteID);
            }
        }
        void onRxSiteID(Mibedor.Devices.Communications.CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (code == Mibedor.Devices.Communications.CommResponseCode.Success)
            {
                // The 4 bytes are read back as a uint and shown in the text box, where Set Site ID
                // can send the value again.
                uint val = Serialization.ReadUInt32(stream);
                textBox1.Text = val.ToString();
            }
            else MessageBox.Show("Communications failed", "Site ID cannot be read", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void numericUpDownNetSlaveAddress_ValueChanged(object sender, EventArgs e)
        {
            // Only this control can reach 0, because its Minimum is left at the default, and then
            // the label appends the system-generated text.
            if (numericUpDownNetSlaveAddress.Value == 0)
                dbLabelNetSlaveAddress.Text = string.Format("{0} = {1}", Language.Name(ObjectCode.Net_Port_Address), Language.Name(ObjectCode.System_Generated));
            else dbLabelNetSlaveAddress.Text = Language.Name(ObjectCode.Net_Port_Address);
        }
    }
}
