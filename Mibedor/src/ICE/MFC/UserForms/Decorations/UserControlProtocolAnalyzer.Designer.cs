namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    partial class UserControlProtocolAnalyzer
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRxMsgCount = new System.Windows.Forms.Label();
            this.labelRxMsgOKCount = new System.Windows.Forms.Label();
            this.labelTxMsgCount = new System.Windows.Forms.Label();
            this.checkBoxPoll = new System.Windows.Forms.CheckBox();
            this.labelRx = new System.Windows.Forms.Label();
            this.labelTx = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(129, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Rx Msgs";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(309, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Rx Msgs OK";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(487, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Tx Msgs";
            // 
            // labelRxMsgCount
            // 
            this.labelRxMsgCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRxMsgCount.Location = new System.Drawing.Point(200, 5);
            this.labelRxMsgCount.Name = "labelRxMsgCount";
            this.labelRxMsgCount.Size = new System.Drawing.Size(100, 17);
            this.labelRxMsgCount.TabIndex = 3;
            this.labelRxMsgCount.Text = "0";
            // 
            // labelRxMsgOKCount
            // 
            this.labelRxMsgOKCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRxMsgOKCount.Location = new System.Drawing.Point(380, 5);
            this.labelRxMsgOKCount.Name = "labelRxMsgOKCount";
            this.labelRxMsgOKCount.Size = new System.Drawing.Size(100, 17);
            this.labelRxMsgOKCount.TabIndex = 4;
            this.labelRxMsgOKCount.Text = "0";
            // 
            // labelTxMsgCount
            // 
            this.labelTxMsgCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTxMsgCount.Location = new System.Drawing.Point(558, 5);
            this.labelTxMsgCount.Name = "labelTxMsgCount";
            this.labelTxMsgCount.Size = new System.Drawing.Size(100, 17);
            this.labelTxMsgCount.TabIndex = 5;
            this.labelTxMsgCount.Text = "0";
            // 
            // checkBoxPoll
            // 
            this.checkBoxPoll.AutoSize = true;
            this.checkBoxPoll.Location = new System.Drawing.Point(3, 6);
            this.checkBoxPoll.Name = "checkBoxPoll";
            this.checkBoxPoll.Size = new System.Drawing.Size(43, 17);
            this.checkBoxPoll.TabIndex = 6;
            this.checkBoxPoll.Text = "Poll";
            this.checkBoxPoll.UseVisualStyleBackColor = true;
            this.checkBoxPoll.CheckedChanged += new System.EventHandler(this.checkBoxPoll_CheckedChanged);
            // 
            // labelRx
            // 
            this.labelRx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelRx.Location = new System.Drawing.Point(7, 30);
            this.labelRx.Name = "labelRx";
            this.labelRx.Size = new System.Drawing.Size(713, 28);
            this.labelRx.TabIndex = 7;
            this.labelRx.Text = "->";
            // 
            // labelTx
            // 
            this.labelTx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTx.Location = new System.Drawing.Point(7, 61);
            this.labelTx.Name = "labelTx";
            this.labelTx.Size = new System.Drawing.Size(713, 28);
            this.labelTx.TabIndex = 8;
            this.labelTx.Text = "<-";
            // 
            // UserControlProtocolAnalyzer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.labelTx);
            this.Controls.Add(this.labelRx);
            this.Controls.Add(this.checkBoxPoll);
            this.Controls.Add(this.labelTxMsgCount);
            this.Controls.Add(this.labelRxMsgOKCount);
            this.Controls.Add(this.labelRxMsgCount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "UserControlProtocolAnalyzer";
            this.Size = new System.Drawing.Size(729, 95);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer pollTimer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelRxMsgCount;
        private System.Windows.Forms.Label labelRxMsgOKCount;
        private System.Windows.Forms.Label labelTxMsgCount;
        private System.Windows.Forms.CheckBox checkBoxPoll;
        private System.Windows.Forms.Label labelRx;
        private System.Windows.Forms.Label labelTx;
    }
}
