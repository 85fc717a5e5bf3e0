/*
 * Shows live traffic counters and raw buffer bytes for one serial port's protocol socket on a
 * device. SetParameters must run first: it stores the application and the port's area offset, and
 * until then the Poll box cannot start the timer. While polling is on, a 500 ms timer issues an
 * asynchronous read of socketsz bytes. onRxData parses the reply into the shared DeviceSocket and
 * refreshes the labels. The pollImout counter spaces the reads so a new one goes out only after a
 * reply arrives or ten ticks pass; Dispose stops and releases the timer.
 */
using System;
using System.Windows.Forms;
using System.Text;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class UserControlProtocolAnalyzer : UserControl
    {
        /// <summary>
        /// Holds one snapshot of the device socket record; Read fills the fields in wire order and
        /// each successful poll overwrites the previous values.
        /// </summary>
        private class DeviceSocket
        {
            public uint    rxMsgCount;              /* Incomming messages received */
            public uint    rxMsgPass;               /* Incomming messages processed */
            public uint    txMsgCount;              /* Outgoing messages transmitted */
            public byte    flags;                   /* Multiple flags */
            public byte    mode;
            public ushort  rxCount;                 /* Bytes in receive stream */
            public ushort  txCount;                 /* Bytes in transmit stream */
            public ushort  txOffset;                /* Transfer count in multi-packet messages */
            public byte[]  rxBuffer = new byte[bufsz];    /* Receive buffer */
            public byte[]  txBuffer = new byte[bufsz];    /* Transmit buffer */

            /// <summary>
            /// Field order here must match the device record exactly; reading the fields in a
            /// different order shifts every value after the change.
            /// </summary>
            public void Read(System.IO.Stream stream)
            {
                this.rxMsgCount = Serialization.ReadUInt32(stream);
                this.rxMsgPass = Serialization.ReadUInt32(stream);
                this.txMsgCount = Serialization.ReadUInt32(stream);
                this.flags = Serialization.ReadByte(stream);
                this.mode = Serialization.ReadByte(stream);
                this.rxCount = Serialization.ReadUInt16(stream);
                this.txCount = Serialization.ReadUInt16(stream);
                this.txOffset = Serialization.ReadUInt16(stream);
                this.rxBuffer = Serialization.ReadBytes(stream, rxBuffer);
                this.txBuffer = Serialization.ReadBytes(stream, txBuffer);
            }
        }

        /// <summary>
        /// These sizes are tied together: the header is 4+4+4+1+1+2+2+2 = 20 bytes, and 20 plus two
        /// buffers of bufsz (272) bytes gives 564, which is socketsz, so changing one size means
        /// changing the others.
        /// </summary>
        const int bufsz = 256 + 16;
        const int socketsz = 560 + 4;

        /// <summary>
        /// Starts at 10 so the first tick after polling is switched on sends a read at once.
        /// </summary>
        int         pollImout = 10;
        /// <summary>
        /// Each port gets its own 1 MiB window in the key space, for example index 1 gives 1
        /// &lt;&lt; 20 = 0x100000.
        /// </summary>
        uint        areaOffset = 0;
        IDeviceApplication iApp = null;
        DeviceSocket    soc = new DeviceSocket();

        public UserControlProtocolAnalyzer()
        {
            InitializeComponent();
            pollTimer = new Timer();
            pollTimer.Interval = 500;
            pollTimer.Tick += new EventHandler(pollTimer_Tick);
        }

        public void SetParameters(int index, IDeviceApplication pIApp)
        {
            // The same index also selects the port in the serial-port array; its ObjectName, if
            // not empty, replaces the Poll caption.
            areaOffset = (uint)(index << 20);
            iApp = pIApp;
            ISerialPorts pSerialPorts = iApp[SectionCode.Setup_Serial_Port] as ISerialPorts;
            if (pSerialPorts != null)
            {
                ISerialPort pSerialPort = pSerialPorts.Array[index];
                if (pSerialPort != null)
                    if (!String.IsNullOrEmpty(pSerialPort.ObjectName)) checkBoxPoll.Text = pSerialPort.ObjectName;
            }
        }

        /// <summary>
        /// If the box is checked before SetParameters, the timer stays off, and this check is not
        /// repeated until the box is toggled again.
        /// </summary>
        private void checkBoxPoll_CheckedChanged(object sender, EventArgs e)
        {
            if (iApp != null)   // not initialized --> crash
                pollTimer.Enabled = checkBoxPoll.Checked;
            else pollTimer.Enabled = false;
        }

        private void pollTimer_Tick(object sender, EventArgs e)
        {
            if (iApp != null)   // not initialized --> crash
            {
                // Counts ticks since the last read was sent. After a read pollImout is 0, so with
                // no reply it takes ten ticks to climb back to 10, and the eleventh tick (about
                // 5.5 s) sends the read again.
                if (pollImout < 10)
                    pollImout++;
                else
                {
                    // The port's socket in the serial API area, access code 107 in every device class.
                    pollImout = 0;
                    CommAPI.Read(iApp.Link, null, iApp.CreateKey(107, areaOffset), socketsz, onRxData);
                }
            }
        }

        /// <summary>
        /// Runs when the read completes. On any code other than Success, the labels keep their
        /// previous values.
        /// </summary>
        private void onRxData(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                soc.Read(stream);
                labelRxMsgCount.Text = soc.rxMsgCount.ToString();
                labelRxMsgOKCount.Text = soc.rxMsgPass.ToString();
                labelTxMsgCount.Text = soc.txMsgCount.ToString();
                labelRx.Text = _getHex("->", soc.rxBuffer);
                labelTx.Text = _getHex("<-", soc.txBuffer);
            }
            // Reset even on failure, so the next tick sends a fresh read instead of waiting out
            // the ten-tick timeout.
            pollImout = 10;
        }

        /// <summary>
        /// Example: preText "-&gt;" with bytes {0x0A, 0xFF} gives "-&gt;0AFF". Every byte of the
        /// array is printed and rxCount or txCount is not applied, so a 272-byte buffer adds 544
        /// characters.
        /// </summary>
        private static string _getHex(string preText, byte[] stream)
        {
            StringBuilder sb = new StringBuilder(preText);
            for (int ring = 0; ring < stream.Length; ring++)
                sb.AppendFormat("{0:X2}", stream[ring]);
            return sb.ToString();
        }
    }
}
