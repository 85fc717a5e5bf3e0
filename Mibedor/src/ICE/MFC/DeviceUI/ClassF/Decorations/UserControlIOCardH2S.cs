/*
 * A Windows Forms panel that edits an H2S IO card with two sensors and two matching groups of
 * controls. OnContentLoad copies the card's values into the controls, OnContentCommit writes the
 * edited values back, and the Enable check boxes and Enter in a channel-name box write to the card
 * straight away. Everything reaches the card through the inherited iCard. The _Reentrancy flag,
 * shared by the load routine and the Enable handlers, stops the check-box changes made during load
 * from being written back as if the user had made them.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    /// <summary>
    /// Class UserControlIOCardH2S.
    /// Implements the <see cref="UserControlIOCard" />
    /// </summary>
    /// <seealso cref="UserControlIOCard" />
    internal class UserControlIOCardH2S : UserControlIOCard
    {
        /// <summary>
        /// True while OnContentLoad fills the controls, or while an Enable handler runs, so that
        /// any CheckedChanged event raised in that window skips its write to the card.
        /// </summary>
        private bool _Reentrancy = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlIOCardH2S"/> class.
        /// </summary>
        public UserControlIOCardH2S()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UserControlIOCardH2S"/> class.
        /// </summary>
        /// <param name="pICard">The p icard.</param>
        public UserControlIOCardH2S(IAcanthaIOCardH2SModule pICard)
          : base(pICard)
        {
            InitializeComponent();

        }


        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxEnableS1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void checkBoxEnableS1_CheckedChanged(object sender, EventArgs e)
        {
            // Does nothing during load, or when iCard is not an IAcanthaIOCardH2SModule; a null
            // iCard fails the is test as well.
            if ((!_Reentrancy) && (iCard is IAcanthaIOCardH2SModule))
            {
                _Reentrancy = true;
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                // The enable flag goes to the card at once, so OnContentCommit does not write
                // Detector1Enable or Detector2Enable.
                lCard.Detector1Enable = checkBoxEnableS1.Checked;

                labelSensor1ChannelName.Visible = checkBoxEnableS1.Checked;
                textBoxSensor1ChannelName.Visible = checkBoxEnableS1.Checked;
                // Visibility of the sync box is read back from the card property, so it follows
                // whatever value the card holds after the assignment.
                this.dbCheckBoxSensor1Sync.Visible = lCard.Detector1Enable;

                _Reentrancy = false;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxEnableS2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void checkBoxEnableS2_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the Sensor 1 handler, applied to detector 2 and the controls in the
            // second group box.
            if ((!_Reentrancy) && (iCard is IAcanthaIOCardH2SModule))
            {
                _Reentrancy = true;
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                lCard.Detector2Enable = checkBoxEnableS2.Checked;

                labelSensor2ChannelName.Visible = checkBoxEnableS2.Checked;
                textBoxSensor2ChannelName.Visible = checkBoxEnableS2.Checked;
                this.dbCheckBoxSensor2Sync.Visible = lCard.Detector2Enable;

                _Reentrancy = false;
            }
        }

        /// <summary>
        /// This method is called when [content load].
        /// </summary>
        public override void OnContentLoad()
        {
            // The base class loads its own content before this class fills the H2S-specific
            // controls.
            base.OnContentLoad();
            if (iCard is IAcanthaIOCardH2SModule)
            {
                // Setting Checked below raises CheckedChanged. The guard keeps those handlers from
                // writing the card or changing visibility, which is why visibility is set by hand
                // further down.
                _Reentrancy = true;
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                checkBoxEnableS1.Checked = lCard.Detector1Enable;
                checkBoxEnableS2.Checked = lCard.Detector2Enable;

                dbCheckBoxAnalogLowTape.Checked = lCard.LowTapeIsAnalog;
                dbTextBoxCardName.Text = lCard.Name;

                // Sensor index 0 feeds the Sensor 1 box and index 1 feeds the Sensor 2 box. Each
                // channel name is that sensor's first analog channel name.
                _updateTextBox(textBoxSensor1ChannelName, (lCard.H2SSensors.GetAbsObject(0) as IAcanthaIOCardH2SSensor));
                _updateTextBox(textBoxSensor2ChannelName, (lCard.H2SSensors.GetAbsObject(1) as IAcanthaIOCardH2SSensor));

                this.dbCheckBoxSensor1Sync.Checked = lCard.Detector1ForceTapeMove;
                this.dbCheckBoxSensor2Sync.Checked = lCard.Detector2ForceTapeMove;



                // These repeat what the Enable handlers would have done; the guard skipped the
                // handlers during load.
                labelSensor1ChannelName.Visible = lCard.Detector1Enable;
                textBoxSensor1ChannelName.Visible = lCard.Detector1Enable;
                this.dbCheckBoxSensor1Sync.Visible = lCard.Detector1Enable;
                // Both sync boxes use ObjectID 933, so Language.Name gives them the same caption.
                this.dbCheckBoxSensor1Sync.Text = Language.Name(this.dbCheckBoxSensor1Sync.ObjectID);

                labelSensor2ChannelName.Visible = lCard.Detector2Enable;
                textBoxSensor2ChannelName.Visible = lCard.Detector2Enable;
                this.dbCheckBoxSensor2Sync.Visible = lCard.Detector2Enable;
                this.dbCheckBoxSensor2Sync.Text = Language.Name(this.dbCheckBoxSensor2Sync.ObjectID);

                // InhibitStreamReset comes from the card's Setup_Application parameter section,
                // not from a card property. Commit writes it back to the same place.
                Mibedor.Devices.Hardware.ClassF.HybridX.Parameters lP = lCard.App[Mibedor.Devices.SectionCode.Setup_Application] as Mibedor.Devices.Hardware.ClassF.HybridX.Parameters;
                checkBoxInhibitStreamReset.Checked = lP.InhibitStreamReset;
                // The guard is cleared only inside the type check, which is also the only place it
                // was set.
                _Reentrancy = false;
            }
        }

        /// <summary>
        /// This method is called when [content commit].
        /// </summary>
        public override void OnContentCommit()
        {
            // Commit writes the card name, both channel names, the stream-reset flag, both
            // force-tape-move flags and the analog low-tape flag. The enable flags were already
            // written by the handlers.
            if (iCard is IAcanthaIOCardH2SModule)
            {
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                lCard.Name = dbTextBoxCardName.Text;

                _updateSensorName(textBoxSensor1ChannelName, (lCard.H2SSensors.GetAbsObject(0) as IAcanthaIOCardH2SSensor));
                _updateSensorName(textBoxSensor2ChannelName, (lCard.H2SSensors.GetAbsObject(1) as IAcanthaIOCardH2SSensor));

                Mibedor.Devices.Hardware.ClassF.HybridX.Parameters lP = lCard.App[Mibedor.Devices.SectionCode.Setup_Application] as Mibedor.Devices.Hardware.ClassF.HybridX.Parameters;
                lP.InhibitStreamReset = checkBoxInhibitStreamReset.Checked;
                lCard.Detector1ForceTapeMove = dbCheckBoxSensor1Sync.Checked;
                lCard.Detector2ForceTapeMove = dbCheckBoxSensor2Sync.Checked;
                lCard.LowTapeIsAnalog = dbCheckBoxAnalogLowTape.Checked;
            }
        }

        /// <summary>
        /// Pressing Enter stores the typed name in sensor 0's first channel right away, without
        /// waiting for commit. Setting e.Handled marks the key as consumed by this handler.
        /// </summary>
        private void textBoxSensor1ChannelName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                _updateSensorName(textBoxSensor1ChannelName, (lCard.H2SSensors.GetAbsObject(0) as IAcanthaIOCardH2SSensor));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as the Sensor 1 handler, for sensor index 1.
        /// </summary>
        private void textBoxSensor2ChannelName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                IAcanthaIOCardH2SModule lCard = iCard as IAcanthaIOCardH2SModule;
                _updateSensorName(textBoxSensor2ChannelName, (lCard.H2SSensors.GetAbsObject(1) as IAcanthaIOCardH2SSensor));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the name of the sensor's channel at absolute index 0 in AIs into the text box;
        /// _updateSensorName does the reverse.
        /// </summary>
        private static void _updateTextBox(TextBox tb, IAcanthaIOCardH2SSensor sensor)
        {
            IAcanthaIOChannelCfg lC1 = sensor.AIs.GetAbsObject(0) as IAcanthaIOChannelCfg;
            tb.Text = lC1.Name;
        }
        /// <summary>
        /// Writes the text box contents into the name of the sensor's channel at absolute index 0.
        /// This is the channel _updateTextBox reads, so one load followed by one commit returns an
        /// unedited name unchanged.
        /// </summary>
        private static void _updateSensorName(TextBox tb, IAcanthaIOCardH2SSensor sensor)
        {
            IAcanthaIOChannelCfg lC1 = sensor.AIs.GetAbsObject(0) as IAcanthaIOChannelCfg;
            lC1.Name = tb.Text;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when it exists, then lets the base control
            // dispose the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelSensor1ChannelName;
        private System.Windows.Forms.TextBox textBoxSensor1ChannelName;
        private System.Windows.Forms.CheckBox checkBoxEnableS1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelSensor2ChannelName;
        private System.Windows.Forms.TextBox textBoxSensor2ChannelName;
        private System.Windows.Forms.CheckBox checkBoxEnableS2;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These Db controls carry an ObjectID. For the two sync boxes, OnContentLoad uses that ID
        /// to look up the caption through Language.Name.
        /// </summary>
        DbTextBox dbTextBoxCardName;
        DbLabel dbLabel2;
        DbCheckBox checkBoxInhibitStreamReset;
        DbCheckBox dbCheckBoxSensor1Sync;
        DbCheckBox dbCheckBoxAnalogLowTape;
        DbCheckBox dbCheckBoxSensor2Sync;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbTextBoxCardName = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelSensor1ChannelName = new System.Windows.Forms.Label();
            this.textBoxSensor1ChannelName = new System.Windows.Forms.TextBox();
            this.checkBoxEnableS1 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableS2 = new System.Windows.Forms.CheckBox();
            this.labelSensor2ChannelName = new System.Windows.Forms.Label();
            this.textBoxSensor2ChannelName = new System.Windows.Forms.TextBox();
            this.checkBoxInhibitStreamReset = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.dbCheckBoxSensor1Sync = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.dbCheckBoxAnalogLowTape = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.dbCheckBoxSensor2Sync = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbTextBoxCardName
            // 
            this.dbTextBoxCardName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbTextBoxCardName.Location = new System.Drawing.Point(90, 0);
            this.dbTextBoxCardName.MaxLength = 18;
            this.dbTextBoxCardName.Name = "dbTextBoxCardName";
            this.dbTextBoxCardName.ObjectID = -1;
            this.dbTextBoxCardName.Size = new System.Drawing.Size(226, 20);
            this.dbTextBoxCardName.TabIndex = 1;
            // 
            // dbLabel2
            // 
            this.dbLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel2.Location = new System.Drawing.Point(0, 0);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = -1;
            this.dbLabel2.Size = new System.Drawing.Size(90, 20);
            this.dbLabel2.TabIndex = 0;
            this.dbLabel2.Text = "Card Name";
            this.dbLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelSensor1ChannelName);
            this.groupBox1.Controls.Add(this.dbCheckBoxSensor1Sync);
            this.groupBox1.Controls.Add(this.textBoxSensor1ChannelName);
            this.groupBox1.Controls.Add(this.checkBoxEnableS1);
            this.groupBox1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.Location = new System.Drawing.Point(10, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 70);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sensor #1";
            // 
            // labelSensor1ChannelName
            // 
            this.labelSensor1ChannelName.AutoSize = true;
            this.labelSensor1ChannelName.Location = new System.Drawing.Point(6, 44);
            this.labelSensor1ChannelName.Name = "labelSensor1ChannelName";
            this.labelSensor1ChannelName.Size = new System.Drawing.Size(77, 13);
            this.labelSensor1ChannelName.TabIndex = 3;
            this.labelSensor1ChannelName.Text = "Channel Name";
            // 
            // textBoxSensor1ChannelName
            // 
            this.textBoxSensor1ChannelName.BackColor = System.Drawing.Color.Black;
            this.textBoxSensor1ChannelName.ForeColor = System.Drawing.Color.White;
            this.textBoxSensor1ChannelName.Location = new System.Drawing.Point(89, 41);
            this.textBoxSensor1ChannelName.MaxLength = 18;
            this.textBoxSensor1ChannelName.Name = "textBoxSensor1ChannelName";
            this.textBoxSensor1ChannelName.Size = new System.Drawing.Size(133, 20);
            this.textBoxSensor1ChannelName.TabIndex = 2;
            this.textBoxSensor1ChannelName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSensor1ChannelName_KeyDown);
            // 
            // checkBoxEnableS1
            // 
            this.checkBoxEnableS1.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnableS1.Location = new System.Drawing.Point(1, 18);
            this.checkBoxEnableS1.Name = "checkBoxEnableS1";
            this.checkBoxEnableS1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.checkBoxEnableS1.Size = new System.Drawing.Size(73, 20);
            this.checkBoxEnableS1.TabIndex = 1;
            this.checkBoxEnableS1.Text = "Enable";
            this.checkBoxEnableS1.UseVisualStyleBackColor = true;
            this.checkBoxEnableS1.CheckedChanged += new System.EventHandler(this.checkBoxEnableS1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dbCheckBoxSensor2Sync);
            this.groupBox2.Controls.Add(this.checkBoxEnableS2);
            this.groupBox2.Controls.Add(this.labelSensor2ChannelName);
            this.groupBox2.Controls.Add(this.textBoxSensor2ChannelName);
            this.groupBox2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox2.Location = new System.Drawing.Point(263, 38);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(247, 70);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sensor #2";
            // 
            // checkBoxEnableS2
            // 
            this.checkBoxEnableS2.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnableS2.Location = new System.Drawing.Point(1, 18);
            this.checkBoxEnableS2.Name = "checkBoxEnableS2";
            this.checkBoxEnableS2.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.checkBoxEnableS2.Size = new System.Drawing.Size(73, 20);
            this.checkBoxEnableS2.TabIndex = 4;
            this.checkBoxEnableS2.Text = "Enable";
            this.checkBoxEnableS2.UseVisualStyleBackColor = true;
            this.checkBoxEnableS2.CheckedChanged += new System.EventHandler(this.checkBoxEnableS2_CheckedChanged);
            // 
            // labelSensor2ChannelName
            // 
            this.labelSensor2ChannelName.AutoSize = true;
            this.labelSensor2ChannelName.Location = new System.Drawing.Point(6, 44);
            this.labelSensor2ChannelName.Name = "labelSensor2ChannelName";
            this.labelSensor2ChannelName.Size = new System.Drawing.Size(77, 13);
            this.labelSensor2ChannelName.TabIndex = 3;
            this.labelSensor2ChannelName.Text = "Channel Name";
            // 
            // textBoxSensor2ChannelName
            // 
            this.textBoxSensor2ChannelName.BackColor = System.Drawing.Color.Black;
            this.textBoxSensor2ChannelName.ForeColor = System.Drawing.Color.White;
            this.textBoxSensor2ChannelName.Location = new System.Drawing.Point(89, 41);
            this.textBoxSensor2ChannelName.MaxLength = 18;
            this.textBoxSensor2ChannelName.Name = "textBoxSensor2ChannelName";
            this.textBoxSensor2ChannelName.Size = new System.Drawing.Size(133, 20);
            this.textBoxSensor2ChannelName.TabIndex = 2;
            this.textBoxSensor2ChannelName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSensor2ChannelName_KeyDown);
            // 
            // checkBoxInhibitStreamReset
            // 
            this.checkBoxInhibitStreamReset.AutoSize = true;
            this.checkBoxInhibitStreamReset.ForeColor = System.Drawing.Color.White;
            this.checkBoxInhibitStreamReset.Location = new System.Drawing.Point(10, 15);
            this.checkBoxInhibitStreamReset.Name = "checkBoxInhibitStreamReset";
            this.checkBoxInhibitStreamReset.ObjectID = 494;
            this.checkBoxInhibitStreamReset.Size = new System.Drawing.Size(80, 17);
            this.checkBoxInhibitStreamReset.TabIndex = 20;
            this.checkBoxInhibitStreamReset.Text = "Inhibit reset";
            this.checkBoxInhibitStreamReset.UseVisualStyleBackColor = true;
            // 
            // dbCheckBoxSensor1Sync
            // 
            this.dbCheckBoxSensor1Sync.AutoSize = true;
            this.dbCheckBoxSensor1Sync.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxSensor1Sync.Location = new System.Drawing.Point(89, 18);
            this.dbCheckBoxSensor1Sync.Name = "dbCheckBoxSensor1Sync";
            this.dbCheckBoxSensor1Sync.ObjectID = 933;
            this.dbCheckBoxSensor1Sync.Size = new System.Drawing.Size(59, 17);
            this.dbCheckBoxSensor1Sync.TabIndex = 21;
            this.dbCheckBoxSensor1Sync.Text = "Design";
            this.dbCheckBoxSensor1Sync.UseVisualStyleBackColor = true;
            // 
            // dbCheckBoxAnalogLowTape
            // 
            this.dbCheckBoxAnalogLowTape.AutoSize = true;
            this.dbCheckBoxAnalogLowTape.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxAnalogLowTape.Location = new System.Drawing.Point(213, 15);
            this.dbCheckBoxAnalogLowTape.Name = "dbCheckBoxAnalogLowTape";
            this.dbCheckBoxAnalogLowTape.ObjectID = 934;
            this.dbCheckBoxAnalogLowTape.Size = new System.Drawing.Size(59, 17);
            this.dbCheckBoxAnalogLowTape.TabIndex = 22;
            this.dbCheckBoxAnalogLowTape.Text = "Design";
            this.dbCheckBoxAnalogLowTape.UseVisualStyleBackColor = true;
            // 
            // dbCheckBoxSensor2Sync
            // 
            this.dbCheckBoxSensor2Sync.AutoSize = true;
            this.dbCheckBoxSensor2Sync.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxSensor2Sync.Location = new System.Drawing.Point(89, 18);
            this.dbCheckBoxSensor2Sync.Name = "dbCheckBoxSensor2Sync";
            this.dbCheckBoxSensor2Sync.ObjectID = 933;
            this.dbCheckBoxSensor2Sync.Size = new System.Drawing.Size(59, 17);
            this.dbCheckBoxSensor2Sync.TabIndex = 22;
            this.dbCheckBoxSensor2Sync.Text = "Design";
            this.dbCheckBoxSensor2Sync.UseVisualStyleBackColor = true;
            // 
            // UserControlIOCardH2S
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.CardNameVisble = false;
            this.Controls.Add(this.dbCheckBoxAnalogLowTape);
            this.Controls.Add(this.checkBoxInhibitStreamReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "UserControlIOCardH2S";
            this.Size = new System.Drawing.Size(640, 118);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.checkBoxInhibitStreamReset, 0);
            this.Controls.SetChildIndex(this.dbCheckBoxAnalogLowTape, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
