/*
 * Shows live counters and buffer contents for one serial channel of a device in a WinForms panel.
 * SetParameters stores the application, picks the channel's area offset and names the poll check
 * box; checking the box then starts a 500 ms timer. Each tick sends a read of a fixed-size block
 * for that channel and passes onRxData as the receive callback. On success, the reply is parsed
 * into the shared DeviceSocket and the labels are refreshed, with buffers rendered through
 * _getHex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal class UserControlProtocolAnalyzerX : UserControl
    {
        private class DeviceSocket
        {
            /// <summary>
            /// Size of each of the two trailing buffers; changing it also changes the 568-byte
            /// total held in Sz.
            /// </summary>
            private const int bufsz = 272;
            /// <summary>
            /// 24-byte header (three uints, four bytes, four ushorts) plus two 272-byte buffers
            /// gives 568 bytes per read.
            /// </summary>
            internal const ushort Sz = 568;
            public uint RxMsgCount;
            public uint RxMsgFail;
            public uint TxMsgCount;
            public byte Flags;
            public byte Mode;
            public byte JobId;
            public byte DevAddr;
            public ushort RxCount;
            public ushort RxOffset;
            public ushort TxCount;
            public ushort TxOffset;
            public byte[] RxBuffer = new byte[bufsz];
            public byte[] TxBuffer = new byte[bufsz];

            /// <summary>
            /// Copies the members of the stream to the current object.
            /// </summary>
            /// <param name="stream">The stream that contains the data matching the offset of the members in the current object.</param>
            public void Read(Stream stream)
            {
                // The calls follow the reply layout: three 32-bit counters, four single bytes,
                // four 16-bit values, then both buffers. Reordering any call shifts every later
                // field.
                RxMsgCount = Serialization.ReadUInt32(stream);
                RxMsgFail = Serialization.ReadUInt32(stream);
                TxMsgCount = Serialization.ReadUInt32(stream);

                Flags = Serialization.ReadByte(stream);
                Mode = Serialization.ReadByte(stream);
                JobId = Serialization.ReadByte(stream);
                DevAddr = Serialization.ReadByte(stream);

                RxCount = Serialization.ReadUInt16(stream);
                RxOffset = Serialization.ReadUInt16(stream);
                TxCount = Serialization.ReadUInt16(stream);
                TxOffset = Serialization.ReadUInt16(stream);

                // The returned array replaces the field, so the next Read passes in whatever array
                // this call returned.
                RxBuffer = Serialization.ReadBytes(stream, RxBuffer);
                TxBuffer = Serialization.ReadBytes(stream, TxBuffer);
            }

        }

        private System.Windows.Forms.Timer pollTimer;
        private Mibedor.ICE.MFC.Decorations.DbCheckBox dbCheckBoxPoll;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelRxMsgs;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelRxMsgsFail;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelTxMsgs;
        private System.Windows.Forms.Label labelRxMsgCount;
        private System.Windows.Forms.Label labelRxMsgOKCount;
        private System.Windows.Forms.Label labelTxMsgCount;
        private System.Windows.Forms.Label labelRx;
        private System.Windows.Forms.Label labelTx;
        private System.Windows.Forms.Label label4;
        int pollImout = 10; 
        uint areaOffset = 0;
        IDeviceApplication iApp = null;
        /// <summary>
        /// One instance is reused for every successful reply, so its fields always hold the most
        /// recent good read.
        /// </summary>
        DeviceSocket soc = new DeviceSocket();
        private System.ComponentModel.IContainer components = null;

        public UserControlProtocolAnalyzerX()
        {
             InitializeComponent();
            // Serial port poll timer
            pollTimer = new System.Windows.Forms.Timer();
            // 500 ms makes the panel poll twice a second while the box is checked.
            pollTimer.Interval = 500;
            pollTimer.Tick += new EventHandler(pollTimer_Tick);
        }

        /// <summary>
        /// index selects both the serial port entry and the area offset, so the two always refer to
        /// the same channel.
        /// </summary>
        public void SetParameters(int index, IDeviceApplication pIApp)
        {
            // Each channel's area starts 1 MiB apart; index 2 gives offset 0x200000.
            areaOffset = (uint)(index << 20);
            // iApp is stored before the port lookup, so polling can start even when no serial-port
            // section is returned.
            iApp = pIApp;
            ISerialPorts ports = iApp[SectionCode.Setup_Serial_Port] as ISerialPorts;
            if (ports != null)
            {
                ISerialPort serialPort = ports.Array[index];
                // Without a port object or a name, the check box keeps its designer text.
                if (serialPort != null && !string.IsNullOrEmpty(serialPort.ObjectName))
                    dbCheckBoxPoll.Text = serialPort.ObjectName;
            }
        }

        private void checkBoxPoll_CheckedChanged(object sender, EventArgs e)
        {
            // Polling cannot start before SetParameters has supplied an application.
            if (iApp != null)
                pollTimer.Enabled = dbCheckBoxPoll.Checked;
            else
                pollTimer.Enabled = false;
        }

        private void pollTimer_Tick(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                // The key combines the serial-API access code with this channel's area offset, so
                // each panel reads only its own channel's block.
                uint addr = DeviceCore.CreateKey(OSAccessCode.OS_Serial_API, areaOffset);
                // A new request goes out on every tick without checking whether an earlier one has
                // answered.
                CommAPI.Read(iApp.Link, null, addr, DeviceSocket.Sz, new CommOnReceiveData(onRxData));
            }
        }

        private void onRxData(CommResponseCode code, Stream stream, object asyncObj)
        {
            // On any other response code, the labels keep the last good values.
            if (code == CommResponseCode.Success)
            {
                // Read consumes the header and both buffers in sequence, so the stream has to
                // supply all Sz bytes of the block.
                soc.Read(stream);

                labelRxMsgCount.Text = soc.RxMsgCount.ToString();
                labelRxMsgOKCount.Text = soc.RxMsgFail.ToString();
                labelTxMsgCount.Text = soc.TxMsgCount.ToString();

                // The received frame is always shown as at most its first 32 bytes.
                labelRx.Text = _getHex("Rx:", soc.RxBuffer, 32);
                // TxCount is unsigned, so this fallback applies only when it is zero, and then the
                // first 64 bytes are shown.
                int count = soc.TxCount <= 0 ? 64 : soc.TxCount;
                labelTx.Text = _getHex("Tx:", soc.TxBuffer, count);
            }
        }

        /// <summary>
        /// Builds preText followed by count bytes, each as two uppercase hex digits with no
        /// separator. For example, bytes 0x01 and 0xAB with count 2 give "Rx:01AB".
        /// </summary>
        private static string _getHex(string preText, byte[] stream, int count )
        {
            // Clamping keeps a device-reported count from indexing past the buffer.
            if (count > stream.Length)
                count = stream.Length;

            StringBuilder sb = new StringBuilder(preText);

            // A second byte of 9 or 10 marks a configuration message, which is shown by label
            // instead of as hex.
            if (count > 1 && (stream[1] == 9 || stream[1] == 10))
                sb.Append("Config. Message");
            else
            {
                for (int i = 0; i < count; i++)
                {
                    sb.AppendFormat("{0:X2}", stream[i]);
                }
            }

            return sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Stopping the timer before disposing it keeps later ticks from sending reads for a
            // disposed control.
            if (disposing && (pollTimer != null))
            {
                pollTimer.Stop();
                pollTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the top row holds the poll check box and three caption and value label
        /// pairs. The two black full-width labels below carry the Rx and Tx hex lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbCheckBoxPoll = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.dbLabelTxMsgs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.dbLabelRxMsgsFail = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.dbLabelRxMsgs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.labelRxMsgCount = new System.Windows.Forms.Label();
            this.labelRxMsgOKCount = new System.Windows.Forms.Label();
            this.labelTxMsgCount = new System.Windows.Forms.Label();
            this.labelRx = new System.Windows.Forms.Label();
            this.labelTx = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dbCheckBoxPoll
            // 
            this.dbCheckBoxPoll.Location = new System.Drawing.Point(4, 5);
            this.dbCheckBoxPoll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dbCheckBoxPoll.Name = "dbCheckBoxPoll";
            this.dbCheckBoxPoll.ObjectID = 551;
            this.dbCheckBoxPoll.Size = new System.Drawing.Size(110, 23);
            this.dbCheckBoxPoll.TabIndex = 6;
            this.dbCheckBoxPoll.Text = "Design";
            this.dbCheckBoxPoll.UseVisualStyleBackColor = true;
            this.dbCheckBoxPoll.CheckedChanged += new System.EventHandler(this.checkBoxPoll_CheckedChanged);
            // 
            // dbLabelTxMsgs
            // 
            this.dbLabelTxMsgs.Location = new System.Drawing.Point(580, 5);
            this.dbLabelTxMsgs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dbLabelTxMsgs.Name = "dbLabelTxMsgs";
            this.dbLabelTxMsgs.ObjectID = 554;
            this.dbLabelTxMsgs.Size = new System.Drawing.Size(105, 22);
            this.dbLabelTxMsgs.TabIndex = 2;
            this.dbLabelTxMsgs.Text = "Design";
            this.dbLabelTxMsgs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbLabelRxMsgsFail
            // 
            this.dbLabelRxMsgsFail.Location = new System.Drawing.Point(350, 5);
            this.dbLabelRxMsgsFail.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dbLabelRxMsgsFail.Name = "dbLabelRxMsgsFail";
            this.dbLabelRxMsgsFail.ObjectID = 553;
            this.dbLabelRxMsgsFail.Size = new System.Drawing.Size(105, 22);
            this.dbLabelRxMsgsFail.TabIndex = 1;
            this.dbLabelRxMsgsFail.Text = "Design";
            this.dbLabelRxMsgsFail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbLabelRxMsgs
            // 
            this.dbLabelRxMsgs.Location = new System.Drawing.Point(117, 5);
            this.dbLabelRxMsgs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dbLabelRxMsgs.Name = "dbLabelRxMsgs";
            this.dbLabelRxMsgs.ObjectID = 552;
            this.dbLabelRxMsgs.Size = new System.Drawing.Size(105, 22);
            this.dbLabelRxMsgs.TabIndex = 0;
            this.dbLabelRxMsgs.Text = "Design";
            this.dbLabelRxMsgs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelRxMsgCount
            // 
            this.labelRxMsgCount.Location = new System.Drawing.Point(226, 3);
            this.labelRxMsgCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRxMsgCount.Name = "labelRxMsgCount";
            this.labelRxMsgCount.Size = new System.Drawing.Size(117, 23);
            this.labelRxMsgCount.TabIndex = 3;
            this.labelRxMsgCount.Text = "0";
            this.labelRxMsgCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelRxMsgOKCount
            // 
            this.labelRxMsgOKCount.Location = new System.Drawing.Point(459, 3);
            this.labelRxMsgOKCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRxMsgOKCount.Name = "labelRxMsgOKCount";
            this.labelRxMsgOKCount.Size = new System.Drawing.Size(117, 23);
            this.labelRxMsgOKCount.TabIndex = 4;
            this.labelRxMsgOKCount.Text = "0";
            this.labelRxMsgOKCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelTxMsgCount
            // 
            this.labelTxMsgCount.Location = new System.Drawing.Point(688, 3);
            this.labelTxMsgCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTxMsgCount.Name = "labelTxMsgCount";
            this.labelTxMsgCount.Size = new System.Drawing.Size(117, 23);
            this.labelTxMsgCount.TabIndex = 5;
            this.labelTxMsgCount.Text = "0";
            this.labelTxMsgCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelRx
            // 
            this.labelRx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRx.BackColor = System.Drawing.Color.Black;
            this.labelRx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRx.ForeColor = System.Drawing.Color.White;
            this.labelRx.Location = new System.Drawing.Point(4, 31);
            this.labelRx.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRx.Name = "labelRx";
            this.labelRx.Size = new System.Drawing.Size(1430, 42);
            this.labelRx.TabIndex = 7;
            this.labelRx.Text = "->";
            // 
            // labelTx
            // 
            this.labelTx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTx.BackColor = System.Drawing.Color.Black;
            this.labelTx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTx.ForeColor = System.Drawing.Color.White;
            this.labelTx.Location = new System.Drawing.Point(4, 75);
            this.labelTx.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTx.Name = "labelTx";
            this.labelTx.Size = new System.Drawing.Size(1430, 42);
            this.labelTx.TabIndex = 8;
            this.labelTx.Text = "<-";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(814, 5);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(618, 22);
            this.label4.TabIndex = 9;
            // 
            // UserControlProtocolAnalyzerX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelTx);
            this.Controls.Add(this.labelRx);
            this.Controls.Add(this.dbCheckBoxPoll);
            this.Controls.Add(this.labelTxMsgCount);
            this.Controls.Add(this.labelRxMsgOKCount);
            this.Controls.Add(this.labelRxMsgCount);
            this.Controls.Add(this.dbLabelTxMsgs);
            this.Controls.Add(this.dbLabelRxMsgsFail);
            this.Controls.Add(this.dbLabelRxMsgs);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UserControlProtocolAnalyzerX";
            this.Size = new System.Drawing.Size(1444, 120);
            this.ResumeLayout(false);

        }
    }
}
