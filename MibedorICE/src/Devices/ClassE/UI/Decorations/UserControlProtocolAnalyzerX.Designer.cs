namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    partial class UserControlProtocolAnalyzerX
    {
        private class DeviceSocket
        {
            const int bufsz = 272;
            internal const ushort Sz = 3 * sizeof(uint) + 4 * sizeof(byte) + 4 * sizeof(ushort) + 2 * bufsz;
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

            public void Read(System.IO.Stream stream)
            {
                RxMsgCount = Mibedor.ICE.Utilities.Serialization.ReadUInt32(stream);
                RxMsgFail = Mibedor.ICE.Utilities.Serialization.ReadUInt32(stream);
                TxMsgCount = Mibedor.ICE.Utilities.Serialization.ReadUInt32(stream);

                Flags = Mibedor.ICE.Utilities.Serialization.ReadByte(stream);
                Mode = Mibedor.ICE.Utilities.Serialization.ReadByte(stream);
                JobId = Mibedor.ICE.Utilities.Serialization.ReadByte(stream);
                DevAddr = Mibedor.ICE.Utilities.Serialization.ReadByte(stream);

                RxCount = Mibedor.ICE.Utilities.Serialization.ReadUInt16(stream);
                RxOffset = Mibedor.ICE.Utilities.Serialization.ReadUInt16(stream);
                TxCount = Mibedor.ICE.Utilities.Serialization.ReadUInt16(stream);
                TxOffset = Mibedor.ICE.Utilities.Serialization.ReadUInt16(stream);

                RxBuffer = Mibedor.ICE.Utilities.Serialization.ReadBytes(stream, RxBuffer);
                TxBuffer = Mibedor.ICE.Utilities.Serialization.ReadBytes(stream, TxBuffer);

            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (pollTimer != null))
            {
                pollTimer.Stop();
                pollTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelRxMsgCount = new System.Windows.Forms.Label();
            this.labelRxMsgOKCount = new System.Windows.Forms.Label();
            this.labelTxMsgCount = new System.Windows.Forms.Label();
            this.labelRx = new System.Windows.Forms.Label();
            this.labelTx = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dbCheckBoxPoll = new Mibedor.ICE.Desktop.DbControls.DbCheckBox();
            this.dbLabelTxMsgs = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.dbLabelRxMsgsFail = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.dbLabelRxMsgs = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.SuspendLayout();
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
            this.labelRx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); this.labelRx.BackColor = System.Drawing.Color.Black;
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
            this.labelTx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); this.labelTx.BackColor = System.Drawing.Color.Black;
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
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); this.label4.Location = new System.Drawing.Point(814, 5);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(618, 22);
            this.label4.TabIndex = 9;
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
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // UserControlProtocolAnalyzerX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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

        private System.ComponentModel.IContainer components = null;


        #endregion
    }
}
