using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;

using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    // ReSharper disable once RedundantExtendsListEntry
    partial class UserControlBoardLayoutRevE : UserControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing) {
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
        private void InitializeComponent() {
            labelTerminalInfo = new Label();
            pictureBoxV4 = new PictureBox();
            pictureBoxV3 = new PictureBox();
            pictureBoxV2 = new PictureBox();
            pictureBoxV1 = new PictureBox();
            pictureBoxA3 = new PictureBox();
            pictureBoxA2 = new PictureBox();
            pictureBoxA1 = new PictureBox();
            pictureBoxFlexD4 = new PictureBox();
            pictureBoxFlexD3 = new PictureBox();
            pictureBoxFlexD2 = new PictureBox();
            pictureBoxFlexD1 = new PictureBox();
            pictureBoxAO1 = new PictureBox();
            pictureBoxAO2 = new PictureBox();
            pictureBoxFlexS5 = new PictureBox();
            pictureBoxFlexS4 = new PictureBox();
            pictureBoxFlexS3 = new PictureBox();
            pictureBoxFlexS2 = new PictureBox();
            pictureBoxFlexS1 = new PictureBox();
            pictureBoxR4 = new PictureBox();
            pictureBoxR3 = new PictureBox();
            pictureBoxR2 = new PictureBox();
            pictureBoxR1 = new PictureBox();
            pictureBoxHelp = new PictureBox();
            ((ISupportInitialize)pictureBoxV4).BeginInit();
            ((ISupportInitialize)pictureBoxV3).BeginInit();
            ((ISupportInitialize)pictureBoxV2).BeginInit();
            ((ISupportInitialize)pictureBoxV1).BeginInit();
            ((ISupportInitialize)pictureBoxA3).BeginInit();
            ((ISupportInitialize)pictureBoxA2).BeginInit();
            ((ISupportInitialize)pictureBoxA1).BeginInit();
            ((ISupportInitialize)pictureBoxFlexD4).BeginInit();
            ((ISupportInitialize)pictureBoxFlexD3).BeginInit();
            ((ISupportInitialize)pictureBoxFlexD2).BeginInit();
            ((ISupportInitialize)pictureBoxFlexD1).BeginInit();
            ((ISupportInitialize)pictureBoxAO1).BeginInit();
            ((ISupportInitialize)pictureBoxAO2).BeginInit();
            ((ISupportInitialize)pictureBoxFlexS5).BeginInit();
            ((ISupportInitialize)pictureBoxFlexS4).BeginInit();
            ((ISupportInitialize)pictureBoxFlexS3).BeginInit();
            ((ISupportInitialize)pictureBoxFlexS2).BeginInit();
            ((ISupportInitialize)pictureBoxFlexS1).BeginInit();
            ((ISupportInitialize)pictureBoxR4).BeginInit();
            ((ISupportInitialize)pictureBoxR3).BeginInit();
            ((ISupportInitialize)pictureBoxR2).BeginInit();
            ((ISupportInitialize)pictureBoxR1).BeginInit();
            ((ISupportInitialize)pictureBoxHelp).BeginInit();
            SuspendLayout();
            // 
            // labelTerminalInfo
            // 
            labelTerminalInfo.BackColor = Color.Transparent;
            labelTerminalInfo.ForeColor = Color.Yellow;
            labelTerminalInfo.Location = new Point(107, 97);
            labelTerminalInfo.Name = "labelTerminalInfo";
            labelTerminalInfo.Size = new Size(386, 17);
            labelTerminalInfo.TabIndex = 40;
            labelTerminalInfo.TextAlign = ContentAlignment.MiddleLeft;
            labelTerminalInfo.UseMnemonic = false;
            // 
            // pictureBoxV4
            // 
            pictureBoxV4.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxV4.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxV4.Location = new Point(595, 75);
            pictureBoxV4.Name = "pictureBoxV4";
            pictureBoxV4.Size = new Size(20, 15);
            pictureBoxV4.TabIndex = 39;
            pictureBoxV4.TabStop = false;
            // 
            // pictureBoxV3
            // 
            pictureBoxV3.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxV3.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxV3.Location = new Point(573, 75);
            pictureBoxV3.Name = "pictureBoxV3";
            pictureBoxV3.Size = new Size(20, 15);
            pictureBoxV3.TabIndex = 38;
            pictureBoxV3.TabStop = false;
            // 
            // pictureBoxV2
            // 
            pictureBoxV2.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxV2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxV2.Location = new Point(552, 75);
            pictureBoxV2.Name = "pictureBoxV2";
            pictureBoxV2.Size = new Size(20, 15);
            pictureBoxV2.TabIndex = 37;
            pictureBoxV2.TabStop = false;
            // 
            // pictureBoxV1
            // 
            pictureBoxV1.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxV1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxV1.Location = new Point(530, 75);
            pictureBoxV1.Name = "pictureBoxV1";
            pictureBoxV1.Size = new Size(20, 15);
            pictureBoxV1.TabIndex = 36;
            pictureBoxV1.TabStop = false;
            // 
            // pictureBoxA3
            // 
            pictureBoxA3.BackgroundImage = Resources.ImageSineWave;
            pictureBoxA3.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxA3.Location = new Point(157, 75);
            pictureBoxA3.Name = "pictureBoxA3";
            pictureBoxA3.Size = new Size(20, 15);
            pictureBoxA3.TabIndex = 35;
            pictureBoxA3.TabStop = false;
            // 
            // pictureBoxA2
            // 
            pictureBoxA2.BackgroundImage = Resources.ImageSineWave;
            pictureBoxA2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxA2.Location = new Point(136, 75);
            pictureBoxA2.Name = "pictureBoxA2";
            pictureBoxA2.Size = new Size(20, 15);
            pictureBoxA2.TabIndex = 34;
            pictureBoxA2.TabStop = false;
            // 
            // pictureBoxA1
            // 
            pictureBoxA1.BackgroundImage = Resources.ImageSineWave;
            pictureBoxA1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxA1.Location = new Point(102, 75);
            pictureBoxA1.Name = "pictureBoxA1";
            pictureBoxA1.Size = new Size(20, 15);
            pictureBoxA1.TabIndex = 33;
            pictureBoxA1.TabStop = false;
            // 
            // pictureBoxFlexD4
            // 
            pictureBoxFlexD4.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexD4.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexD4.Location = new Point(75, 136);
            pictureBoxFlexD4.Name = "pictureBoxFlexD4";
            pictureBoxFlexD4.Size = new Size(20, 15);
            pictureBoxFlexD4.TabIndex = 32;
            pictureBoxFlexD4.TabStop = false;
            // 
            // pictureBoxFlexD3
            // 
            pictureBoxFlexD3.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexD3.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexD3.Location = new Point(75, 114);
            pictureBoxFlexD3.Name = "pictureBoxFlexD3";
            pictureBoxFlexD3.Size = new Size(20, 15);
            pictureBoxFlexD3.TabIndex = 31;
            pictureBoxFlexD3.TabStop = false;
            // 
            // pictureBoxFlexD2
            // 
            pictureBoxFlexD2.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexD2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexD2.Location = new Point(75, 91);
            pictureBoxFlexD2.Name = "pictureBoxFlexD2";
            pictureBoxFlexD2.Size = new Size(20, 15);
            pictureBoxFlexD2.TabIndex = 30;
            pictureBoxFlexD2.TabStop = false;
            // 
            // pictureBoxFlexD1
            // 
            pictureBoxFlexD1.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexD1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexD1.Location = new Point(75, 68);
            pictureBoxFlexD1.Name = "pictureBoxFlexD1";
            pictureBoxFlexD1.Size = new Size(20, 15);
            pictureBoxFlexD1.TabIndex = 29;
            pictureBoxFlexD1.TabStop = false;
            // 
            // pictureBoxAO1
            // 
            pictureBoxAO1.BackgroundImage = Resources.ImageSineWave;
            pictureBoxAO1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxAO1.Location = new Point(99, 382);
            pictureBoxAO1.Name = "pictureBoxAO1";
            pictureBoxAO1.Size = new Size(20, 15);
            pictureBoxAO1.TabIndex = 28;
            pictureBoxAO1.TabStop = false;
            // 
            // pictureBoxAO2
            // 
            pictureBoxAO2.BackgroundImage = Resources.ImageSineWave;
            pictureBoxAO2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxAO2.Location = new Point(75, 382);
            pictureBoxAO2.Name = "pictureBoxAO2";
            pictureBoxAO2.Size = new Size(20, 15);
            pictureBoxAO2.TabIndex = 27;
            pictureBoxAO2.TabStop = false;
            // 
            // pictureBoxFlexS5
            // 
            pictureBoxFlexS5.BackgroundImage = Resources.ImageSawToothWave;
            pictureBoxFlexS5.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexS5.Location = new Point(460, 364);
            pictureBoxFlexS5.Name = "pictureBoxFlexS5";
            pictureBoxFlexS5.Size = new Size(20, 15);
            pictureBoxFlexS5.TabIndex = 26;
            pictureBoxFlexS5.TabStop = false;
            // 
            // pictureBoxFlexS4
            // 
            pictureBoxFlexS4.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexS4.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexS4.Location = new Point(435, 365);
            pictureBoxFlexS4.Name = "pictureBoxFlexS4";
            pictureBoxFlexS4.Size = new Size(20, 15);
            pictureBoxFlexS4.TabIndex = 25;
            pictureBoxFlexS4.TabStop = false;
            // 
            // pictureBoxFlexS3
            // 
            pictureBoxFlexS3.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexS3.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexS3.Location = new Point(412, 365);
            pictureBoxFlexS3.Name = "pictureBoxFlexS3";
            pictureBoxFlexS3.Size = new Size(20, 15);
            pictureBoxFlexS3.TabIndex = 24;
            pictureBoxFlexS3.TabStop = false;
            // 
            // pictureBoxFlexS2
            // 
            pictureBoxFlexS2.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexS2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexS2.Location = new Point(389, 365);
            pictureBoxFlexS2.Name = "pictureBoxFlexS2";
            pictureBoxFlexS2.Size = new Size(20, 15);
            pictureBoxFlexS2.TabIndex = 23;
            pictureBoxFlexS2.TabStop = false;
            // 
            // pictureBoxFlexS1
            // 
            pictureBoxFlexS1.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxFlexS1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxFlexS1.Location = new Point(366, 365);
            pictureBoxFlexS1.Name = "pictureBoxFlexS1";
            pictureBoxFlexS1.Size = new Size(20, 15);
            pictureBoxFlexS1.TabIndex = 22;
            pictureBoxFlexS1.TabStop = false;
            // 
            // pictureBoxR4
            // 
            pictureBoxR4.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxR4.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxR4.Location = new Point(300, 345);
            pictureBoxR4.Name = "pictureBoxR4";
            pictureBoxR4.Size = new Size(20, 15);
            pictureBoxR4.TabIndex = 21;
            pictureBoxR4.TabStop = false;
            // 
            // pictureBoxR3
            // 
            pictureBoxR3.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxR3.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxR3.Location = new Point(257, 345);
            pictureBoxR3.Name = "pictureBoxR3";
            pictureBoxR3.Size = new Size(20, 15);
            pictureBoxR3.TabIndex = 20;
            pictureBoxR3.TabStop = false;
            // 
            // pictureBoxR2
            // 
            pictureBoxR2.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxR2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxR2.Location = new Point(213, 345);
            pictureBoxR2.Name = "pictureBoxR2";
            pictureBoxR2.Size = new Size(20, 15);
            pictureBoxR2.TabIndex = 19;
            pictureBoxR2.TabStop = false;
            // 
            // pictureBoxR1
            // 
            pictureBoxR1.BackgroundImage = Resources.ImageSquareWave;
            pictureBoxR1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxR1.Location = new Point(169, 345);
            pictureBoxR1.Name = "pictureBoxR1";
            pictureBoxR1.Size = new Size(20, 15);
            pictureBoxR1.TabIndex = 18;
            pictureBoxR1.TabStop = false;
            // 
            // pictureBoxHelp
            // 
            pictureBoxHelp.BackColor = Color.Transparent;
            pictureBoxHelp.Location = new Point(107, 117);
            pictureBoxHelp.Name = "pictureBoxHelp";
            pictureBoxHelp.Size = new Size(386, 168);
            pictureBoxHelp.TabIndex = 41;
            pictureBoxHelp.TabStop = false;
            // 
            // UserControlBoardLayoutRevE
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Resources._1e_1024x768;
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(pictureBoxHelp);
            Controls.Add(labelTerminalInfo);
            Controls.Add(pictureBoxV4);
            Controls.Add(pictureBoxV3);
            Controls.Add(pictureBoxV2);
            Controls.Add(pictureBoxV1);
            Controls.Add(pictureBoxA3);
            Controls.Add(pictureBoxA2);
            Controls.Add(pictureBoxA1);
            Controls.Add(pictureBoxFlexD4);
            Controls.Add(pictureBoxFlexD3);
            Controls.Add(pictureBoxFlexD2);
            Controls.Add(pictureBoxFlexD1);
            Controls.Add(pictureBoxAO1);
            Controls.Add(pictureBoxAO2);
            Controls.Add(pictureBoxFlexS5);
            Controls.Add(pictureBoxFlexS4);
            Controls.Add(pictureBoxFlexS3);
            Controls.Add(pictureBoxFlexS2);
            Controls.Add(pictureBoxFlexS1);
            Controls.Add(pictureBoxR4);
            Controls.Add(pictureBoxR3);
            Controls.Add(pictureBoxR2);
            Controls.Add(pictureBoxR1);
            DoubleBuffered = true;
            Name = "UserControlBoardLayoutRevE";
            Size = new Size(652, 489);
            ((ISupportInitialize)pictureBoxV4).EndInit();
            ((ISupportInitialize)pictureBoxV3).EndInit();
            ((ISupportInitialize)pictureBoxV2).EndInit();
            ((ISupportInitialize)pictureBoxV1).EndInit();
            ((ISupportInitialize)pictureBoxA3).EndInit();
            ((ISupportInitialize)pictureBoxA2).EndInit();
            ((ISupportInitialize)pictureBoxA1).EndInit();
            ((ISupportInitialize)pictureBoxFlexD4).EndInit();
            ((ISupportInitialize)pictureBoxFlexD3).EndInit();
            ((ISupportInitialize)pictureBoxFlexD2).EndInit();
            ((ISupportInitialize)pictureBoxFlexD1).EndInit();
            ((ISupportInitialize)pictureBoxAO1).EndInit();
            ((ISupportInitialize)pictureBoxAO2).EndInit();
            ((ISupportInitialize)pictureBoxFlexS5).EndInit();
            ((ISupportInitialize)pictureBoxFlexS4).EndInit();
            ((ISupportInitialize)pictureBoxFlexS3).EndInit();
            ((ISupportInitialize)pictureBoxFlexS2).EndInit();
            ((ISupportInitialize)pictureBoxFlexS1).EndInit();
            ((ISupportInitialize)pictureBoxR4).EndInit();
            ((ISupportInitialize)pictureBoxR3).EndInit();
            ((ISupportInitialize)pictureBoxR2).EndInit();
            ((ISupportInitialize)pictureBoxR1).EndInit();
            ((ISupportInitialize)pictureBoxHelp).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private PictureBox pictureBoxAO1;
        private PictureBox pictureBoxAO2;
        private PictureBox pictureBoxFlexS5;
        private PictureBox pictureBoxFlexS4;
        private PictureBox pictureBoxFlexS3;
        private PictureBox pictureBoxFlexS2;
        private PictureBox pictureBoxFlexS1;
        private PictureBox pictureBoxR4;
        private PictureBox pictureBoxR3;
        private PictureBox pictureBoxR2;
        private PictureBox pictureBoxR1;
        private PictureBox pictureBoxFlexD4;
        private PictureBox pictureBoxFlexD3;
        private PictureBox pictureBoxFlexD2;
        private PictureBox pictureBoxFlexD1;
        private PictureBox pictureBoxA3;
        private PictureBox pictureBoxA2;
        private PictureBox pictureBoxA1;
        private PictureBox pictureBoxV4;
        private PictureBox pictureBoxV3;
        private PictureBox pictureBoxV2;
        private PictureBox pictureBoxV1;
        private Label labelTerminalInfo;
        private PictureBox pictureBoxHelp;
    }
}
