/*
 * Polls one device serial port's socket area and shows its message counters and buffer contents as
 * hex. SetParameters picks the port and the application link; polling cannot start until it has
 * been called. While the poll checkbox is checked, a 500 ms timer requests DeviceSocket.Sz bytes
 * through CommAPI.Read. The onRxData callback parses the reply into one reused DeviceSocket and
 * refreshes the labels.
 */
using System.Windows.Forms;
using Mibedor.ICE.Desktop.DbControls;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    partial class UserControlProtocolAnalyzerX : UserControl
    {
        private System.Windows.Forms.Timer pollTimer;

        private int pollImout = 10;

        private DbCheckBox dbCheckBoxPoll;
        private DbLabel dbLabelRxMsgs;
        private DbLabel dbLabelRxMsgsFail;
        private DbLabel dbLabelTxMsgs;
        private Label labelRxMsgCount;
        private Label labelRxMsgOKCount;
        private Label labelTxMsgCount;
        private Label labelRx;
        private Label labelTx;
        private Label label4;

        public UserControlProtocolAnalyzerX()
        {
            InitializeComponent();
            pollTimer = new System.Windows.Forms.Timer();
            pollTimer.Interval = 500;
            pollTimer.Tick += new System.EventHandler(pollTimer_Tick);
        }

        private uint areaOffset = 0;
        private IDeviceApplication iApp = null;

        public void SetParameters(int index, IDeviceApplication pIApp)
        {
            // Each port index owns a separate 1 MiB area: index 2 gives 2 << 20 = 0x200000.
            areaOffset = (uint)(index << 20);
            iApp = pIApp;

            object field = iApp[SectionCode.Setup_Serial_Port];
            ISerialPorts ports = field as ISerialPorts;
            if (ports != null)
            {
                ISerialPort port = ports.Array[index] as ISerialPort;
                if (port != null)
                {
                    // An empty or null port name leaves the designer text in place.
                    if (port.ObjectName != null && port.ObjectName.Length > 0)
                    {
                        dbCheckBoxPoll.Text = port.ObjectName;
                    }
                }
            }
        }

        private void checkBoxPoll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Without an application link there is nothing to read from, so the timer stays off.
            if (iApp != null)
                pollTimer.Enabled = dbCheckBoxPoll.Checked;
            else 
                pollTimer.Enabled = false;
        }

        private void pollTimer_Tick(object sender, System.EventArgs e)
        {
            if (iApp != null)
            {
                // The key combines the serial API access code with this port's area offset.
                uint pKey = DeviceCore.CreateKey(OSAccessCode.OS_Serial_API, areaOffset);
                CommAPI.Read(iApp.Link, null, pKey, DeviceSocket.Sz, new CommAPI.OnReceiveData(onRxData));
            }
        }

        /// <summary>
        /// Shared across callbacks; each successful read overwrites every field.
        /// </summary>
        DeviceSocket soc = new DeviceSocket();

        private void onRxData(CommAPI.ResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                soc.Read(stream);

                labelRxMsgCount.Text = soc.RxMsgCount.ToString();
                labelRxMsgOKCount.Text = soc.RxMsgFail.ToString();
                labelTxMsgCount.Text = soc.TxMsgCount.ToString();

                // Rx always shows its first 32 bytes, while Tx shows TxCount bytes, or 64 when
                // TxCount is zero.
                labelRx.Text = _getHex("Rx:", soc.RxBuffer, 32);

                int count = (soc.TxCount > 0) ? (int)soc.TxCount : 64;
                labelTx.Text = _getHex("Tx:", soc.TxBuffer, count);
            }
        }

        private static string _getHex(string preText, byte[] stream, int count)
        {
            // The count is capped at the buffer size, so a count of 300 becomes 272.
            if (count > stream.Length)
                count = stream.Length;

            System.Text.StringBuilder stb = new System.Text.StringBuilder(preText);

            // A second byte of 0x09 or 0x0A replaces the dump with a label. The count > 1 check
            // guarantees that index 1 exists.
            if ((count > 1) && (stream[1] == 0x09 || stream[1] == 0x0A))
                stb.Append("Config. Message");
            else
                for (int i = 0; i < count; i++)
                {
                    // Bytes are written as uppercase hex pairs with no separator, so 0x01, 0xAB
                    // gives "01AB".
                    stb.AppendFormat("{0:X2}", stream[i]);
                }

            return stb.ToString();
        }

    }
}
