namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	partial class UserControlBoardLayoutRevD
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelTerminalInfo = new System.Windows.Forms.Label();
            this.pictureBoxV4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxV1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAI2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAI1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexD1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAO1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxAO2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS5 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxFlexS1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxR1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAI2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAI1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTerminalInfo
            // 
            this.labelTerminalInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelTerminalInfo.ForeColor = System.Drawing.Color.Yellow;
            this.labelTerminalInfo.Location = new System.Drawing.Point(107, 94);
            this.labelTerminalInfo.Name = "labelTerminalInfo";
            this.labelTerminalInfo.Size = new System.Drawing.Size(384, 17);
            this.labelTerminalInfo.TabIndex = 40;
            this.labelTerminalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTerminalInfo.UseMnemonic = false;
            // 
            // pictureBoxV4
            // 
            this.pictureBoxV4.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxV4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV4.Location = new System.Drawing.Point(600, 74);
            this.pictureBoxV4.Name = "pictureBoxV4";
            this.pictureBoxV4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV4.TabIndex = 39;
            this.pictureBoxV4.TabStop = false;
            // 
            // pictureBoxV3
            // 
            this.pictureBoxV3.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxV3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV3.Location = new System.Drawing.Point(577, 74);
            this.pictureBoxV3.Name = "pictureBoxV3";
            this.pictureBoxV3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV3.TabIndex = 38;
            this.pictureBoxV3.TabStop = false;
            // 
            // pictureBoxV2
            // 
            this.pictureBoxV2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxV2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV2.Location = new System.Drawing.Point(554, 74);
            this.pictureBoxV2.Name = "pictureBoxV2";
            this.pictureBoxV2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV2.TabIndex = 37;
            this.pictureBoxV2.TabStop = false;
            // 
            // pictureBoxV1
            // 
            this.pictureBoxV1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxV1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxV1.Location = new System.Drawing.Point(531, 74);
            this.pictureBoxV1.Name = "pictureBoxV1";
            this.pictureBoxV1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxV1.TabIndex = 36;
            this.pictureBoxV1.TabStop = false;
            // 
            // pictureBoxAI2
            // 
            this.pictureBoxAI2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSineWave;
            this.pictureBoxAI2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAI2.Location = new System.Drawing.Point(145, 73);
            this.pictureBoxAI2.Name = "pictureBoxAI2";
            this.pictureBoxAI2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAI2.TabIndex = 35;
            this.pictureBoxAI2.TabStop = false;
            // 
            // pictureBoxAI1
            // 
            this.pictureBoxAI1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSineWave;
            this.pictureBoxAI1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAI1.Location = new System.Drawing.Point(115, 73);
            this.pictureBoxAI1.Name = "pictureBoxAI1";
            this.pictureBoxAI1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAI1.TabIndex = 34;
            this.pictureBoxAI1.TabStop = false;
            // 
            // pictureBoxFlexD4
            // 
            this.pictureBoxFlexD4.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD4.Location = new System.Drawing.Point(80, 135);
            this.pictureBoxFlexD4.Name = "pictureBoxFlexD4";
            this.pictureBoxFlexD4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD4.TabIndex = 32;
            this.pictureBoxFlexD4.TabStop = false;
            // 
            // pictureBoxFlexD3
            // 
            this.pictureBoxFlexD3.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD3.Location = new System.Drawing.Point(80, 113);
            this.pictureBoxFlexD3.Name = "pictureBoxFlexD3";
            this.pictureBoxFlexD3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD3.TabIndex = 31;
            this.pictureBoxFlexD3.TabStop = false;
            // 
            // pictureBoxFlexD2
            // 
            this.pictureBoxFlexD2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD2.Location = new System.Drawing.Point(80, 90);
            this.pictureBoxFlexD2.Name = "pictureBoxFlexD2";
            this.pictureBoxFlexD2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD2.TabIndex = 30;
            this.pictureBoxFlexD2.TabStop = false;
            // 
            // pictureBoxFlexD1
            // 
            this.pictureBoxFlexD1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexD1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexD1.Location = new System.Drawing.Point(80, 67);
            this.pictureBoxFlexD1.Name = "pictureBoxFlexD1";
            this.pictureBoxFlexD1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexD1.TabIndex = 29;
            this.pictureBoxFlexD1.TabStop = false;
            // 
            // pictureBoxAO1
            // 
            this.pictureBoxAO1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSineWave;
            this.pictureBoxAO1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAO1.Location = new System.Drawing.Point(100, 383);
            this.pictureBoxAO1.Name = "pictureBoxAO1";
            this.pictureBoxAO1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAO1.TabIndex = 28;
            this.pictureBoxAO1.TabStop = false;
            // 
            // pictureBoxAO2
            // 
            this.pictureBoxAO2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSineWave;
            this.pictureBoxAO2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAO2.Location = new System.Drawing.Point(76, 383);
            this.pictureBoxAO2.Name = "pictureBoxAO2";
            this.pictureBoxAO2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxAO2.TabIndex = 27;
            this.pictureBoxAO2.TabStop = false;
            // 
            // pictureBoxFlexS5
            // 
            this.pictureBoxFlexS5.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSawToothWave;
            this.pictureBoxFlexS5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS5.Location = new System.Drawing.Point(459, 366);
            this.pictureBoxFlexS5.Name = "pictureBoxFlexS5";
            this.pictureBoxFlexS5.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS5.TabIndex = 26;
            this.pictureBoxFlexS5.TabStop = false;
            // 
            // pictureBoxFlexS4
            // 
            this.pictureBoxFlexS4.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS4.Location = new System.Drawing.Point(433, 366);
            this.pictureBoxFlexS4.Name = "pictureBoxFlexS4";
            this.pictureBoxFlexS4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS4.TabIndex = 25;
            this.pictureBoxFlexS4.TabStop = false;
            // 
            // pictureBoxFlexS3
            // 
            this.pictureBoxFlexS3.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS3.Location = new System.Drawing.Point(411, 366);
            this.pictureBoxFlexS3.Name = "pictureBoxFlexS3";
            this.pictureBoxFlexS3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS3.TabIndex = 24;
            this.pictureBoxFlexS3.TabStop = false;
            // 
            // pictureBoxFlexS2
            // 
            this.pictureBoxFlexS2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS2.Location = new System.Drawing.Point(389, 366);
            this.pictureBoxFlexS2.Name = "pictureBoxFlexS2";
            this.pictureBoxFlexS2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS2.TabIndex = 23;
            this.pictureBoxFlexS2.TabStop = false;
            // 
            // pictureBoxFlexS1
            // 
            this.pictureBoxFlexS1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxFlexS1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFlexS1.Location = new System.Drawing.Point(366, 366);
            this.pictureBoxFlexS1.Name = "pictureBoxFlexS1";
            this.pictureBoxFlexS1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxFlexS1.TabIndex = 22;
            this.pictureBoxFlexS1.TabStop = false;
            // 
            // pictureBoxR4
            // 
            this.pictureBoxR4.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxR4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR4.Location = new System.Drawing.Point(299, 346);
            this.pictureBoxR4.Name = "pictureBoxR4";
            this.pictureBoxR4.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR4.TabIndex = 21;
            this.pictureBoxR4.TabStop = false;
            // 
            // pictureBoxR3
            // 
            this.pictureBoxR3.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxR3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR3.Location = new System.Drawing.Point(256, 346);
            this.pictureBoxR3.Name = "pictureBoxR3";
            this.pictureBoxR3.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR3.TabIndex = 20;
            this.pictureBoxR3.TabStop = false;
            // 
            // pictureBoxR2
            // 
            this.pictureBoxR2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxR2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR2.Location = new System.Drawing.Point(214, 346);
            this.pictureBoxR2.Name = "pictureBoxR2";
            this.pictureBoxR2.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR2.TabIndex = 19;
            this.pictureBoxR2.TabStop = false;
            // 
            // pictureBoxR1
            // 
            this.pictureBoxR1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ImageSquareWave;
            this.pictureBoxR1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxR1.Location = new System.Drawing.Point(170, 346);
            this.pictureBoxR1.Name = "pictureBoxR1";
            this.pictureBoxR1.Size = new System.Drawing.Size(20, 15);
            this.pictureBoxR1.TabIndex = 18;
            this.pictureBoxR1.TabStop = false;
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxHelp.Location = new System.Drawing.Point(107, 114);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(384, 172);
            this.pictureBoxHelp.TabIndex = 41;
            this.pictureBoxHelp.TabStop = false;
            // 
            // UserControlBoardLayoutRevD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources._1d;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pictureBoxHelp);
            this.Controls.Add(this.labelTerminalInfo);
            this.Controls.Add(this.pictureBoxV4);
            this.Controls.Add(this.pictureBoxV3);
            this.Controls.Add(this.pictureBoxV2);
            this.Controls.Add(this.pictureBoxV1);
            this.Controls.Add(this.pictureBoxAI2);
            this.Controls.Add(this.pictureBoxAI1);
            this.Controls.Add(this.pictureBoxFlexD4);
            this.Controls.Add(this.pictureBoxFlexD3);
            this.Controls.Add(this.pictureBoxFlexD2);
            this.Controls.Add(this.pictureBoxFlexD1);
            this.Controls.Add(this.pictureBoxAO1);
            this.Controls.Add(this.pictureBoxAO2);
            this.Controls.Add(this.pictureBoxFlexS5);
            this.Controls.Add(this.pictureBoxFlexS4);
            this.Controls.Add(this.pictureBoxFlexS3);
            this.Controls.Add(this.pictureBoxFlexS2);
            this.Controls.Add(this.pictureBoxFlexS1);
            this.Controls.Add(this.pictureBoxR4);
            this.Controls.Add(this.pictureBoxR3);
            this.Controls.Add(this.pictureBoxR2);
            this.Controls.Add(this.pictureBoxR1);
            this.DoubleBuffered = true;
            this.Name = "UserControlBoardLayoutRevD";
            this.Size = new System.Drawing.Size(652, 489);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxV1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAI2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAI1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexD1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAO2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFlexS1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxR1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            this.ResumeLayout(false);

		}

        private System.Windows.Forms.PictureBox pictureBoxAO1;
        private System.Windows.Forms.PictureBox pictureBoxAO2;
        private System.Windows.Forms.PictureBox pictureBoxFlexS5;
        private System.Windows.Forms.PictureBox pictureBoxFlexS4;
        private System.Windows.Forms.PictureBox pictureBoxFlexS3;
        private System.Windows.Forms.PictureBox pictureBoxFlexS2;
        private System.Windows.Forms.PictureBox pictureBoxFlexS1;
        private System.Windows.Forms.PictureBox pictureBoxR4;
        private System.Windows.Forms.PictureBox pictureBoxR3;
        private System.Windows.Forms.PictureBox pictureBoxR2;
        private System.Windows.Forms.PictureBox pictureBoxR1;
        private System.Windows.Forms.PictureBox pictureBoxFlexD4;
        private System.Windows.Forms.PictureBox pictureBoxFlexD3;
        private System.Windows.Forms.PictureBox pictureBoxFlexD2;
        private System.Windows.Forms.PictureBox pictureBoxFlexD1;
        private System.Windows.Forms.PictureBox pictureBoxAI2;
        private System.Windows.Forms.PictureBox pictureBoxAI1;
        private System.Windows.Forms.PictureBox pictureBoxV4;
        private System.Windows.Forms.PictureBox pictureBoxV3;
        private System.Windows.Forms.PictureBox pictureBoxV2;
        private System.Windows.Forms.PictureBox pictureBoxV1;
        private System.Windows.Forms.Label labelTerminalInfo;
        private System.Windows.Forms.PictureBox pictureBoxHelp;

		#endregion
	}
}
