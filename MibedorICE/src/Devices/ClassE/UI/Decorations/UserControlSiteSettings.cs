/*
 * A WinForms user control that edits a device application's hybrid controller parameters and reads
 * or writes the device's site ID. SetApp stores the application and fills the port-usage list.
 * OnContentChanged then copies PlugID, NetPortAddress and NetPortUsage from the setup section into
 * the controls, and OnContentCommit copies the control values back. Both do nothing when no
 * application is set or when the setup section is not IParametersHybrid. The two site ID buttons
 * do not touch those parameters: they talk to the device directly through CommAPI, both using the
 * key built from 33 and 68, and a read's answer arrives later in onRxSiteID.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Desktop.DbControls;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal class UserControlSiteSettings : UserControl
    {
        /// <summary>
        /// Stays null until the second constructor or SetApp supplies it, and every public method
        /// and button handler checks it first and does nothing while it is null.
        /// </summary>
        IDeviceApplication iApp;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown numericUpDownSlaveAddress;
        private DbLabel dbLabel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox1;
        private DbLabel dbLabel2;
        private System.Windows.Forms.Button buttonSetSiteID;
        private System.Windows.Forms.Button buttonReadSiteID;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.NumericUpDown numericUpDownNetSlaveAddress;
        private DbLabel dbLabelNetSlaveAddress;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox comboBoxNetPortUsage;
        private DbLabel dbLabel4;
        private System.ComponentModel.IContainer components = null;

        #region Public interface

        /// <summary>
        /// Leaves iApp null, so the control does nothing until SetApp is called.
        /// </summary>
        public UserControlSiteSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the application but leaves the port-usage list empty, so SetApp is still needed
        /// before OnContentChanged selects an index.
        /// </summary>
        public UserControlSiteSettings(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the port-usage items, so it must run before OnContentChanged sets
        /// SelectedIndex. The item order fixes the stored values.
        /// </summary>
        public void SetApp(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            // Clearing first keeps repeated SetApp calls from adding the two items again.
            comboBoxNetPortUsage.Items.Clear();
            comboBoxNetPortUsage.Items.Add(Language.Name(456));
            comboBoxNetPortUsage.Items.Add(Language.Name(742));

        }

        #region Hybrid controller parameters

        public void OnContentChanged()
        {
            if (iApp != null)
            {
                // The as cast gives null for a section that is not IParametersHybrid, and the
                // following check turns that into a silent no-op.
                IParametersHybrid iHybrid = iApp[SectionCode.Setup_Application] as IParametersHybrid;
                if (iHybrid != null)
                {
                    try
                    {
                        // Assigning a value outside the control's 1..250 range throws, so an
                        // out-of-range stored PlugID falls back to 1.
                        numericUpDownSlaveAddress.Value = iHybrid.PlugID;
                    }
                    catch
                    {
                        numericUpDownSlaveAddress.Value = 1;
                    }

                    try
                    {
                        // This control allows 0..250. A stored address above 250 throws and falls
                        // back to 1.
                        numericUpDownNetSlaveAddress.Value = iHybrid.NetPortAddress;
                    }
                    catch
                    {
                        // This control's minimum is 0, but the fallback is still 1; for example, a
                        // stored address of 300 throws and the control shows 1.
                        numericUpDownNetSlaveAddress.Value = 1;
                    }
                    // The index is the NetPortUsage value: 0 is the first item added in SetApp and
                    // 1 is the second. This needs SetApp to have filled the list first, and has no
                    // fallback if the value is out of range.
                    comboBoxNetPortUsage.SelectedIndex = (int)iHybrid.NetPortUsage;                    
                }
            }

        }

        public void OnContentCommit()
        {
            if (iApp != null)
            {
                IParametersHybrid iHybrid = iApp[SectionCode.Setup_Application] as IParametersHybrid;
                if (iHybrid != null)
                {
                    // The controls' bounds keep these values within 1..250 and 0..250, so the
                    // conversions to 16 bits always fit.
                    iHybrid.PlugID = Convert.ToUInt16(numericUpDownSlaveAddress.Value);
                    iHybrid.NetPortAddress = Convert.ToUInt16(numericUpDownNetSlaveAddress.Value);
                    // SelectedIndex is -1 when nothing is selected, and Convert.ToUInt16 throws on
                    // -1. Without a selection the stored NetPortUsage is kept.
                    if (comboBoxNetPortUsage.SelectedIndex >= 0)
                        iHybrid.NetPortUsage = Convert.ToUInt16(comboBoxNetPortUsage.SelectedIndex);
                }
            }

        }

        #endregion

        #endregion Public interface

        /// <summary>
        /// Writes the typed site ID to the device over the live link. It needs a set application
        /// and an online port, and the text must parse as an unsigned 32-bit integer.
        /// </summary>
        private void buttonSetSiteID_Click(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                if (!CommAPI.PortIsOnline)
                {
                    MessageBox.Show("Enable communications to device", "Site ID cannot be written", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Text to value

                uint siteID;

                // uint.TryParse rejects empty text, negative numbers, decimals and anything above
                // 4294967295, so only a full uint is ever serialized.
                if (!uint.TryParse(textBox1.Text, out siteID))
                {
                    MessageBox.Show("Site ID format incorrect, numeric integer only", "Site ID cannot be written", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Build stream
                MemoryStream mem = new MemoryStream();

                // The stream carries the uint on its own, the same 4 bytes that the read path asks
                // for.
                Serialization.Write(siteID, mem);

                // Build message
                uint key = iApp.CreateKey(33u, 68u);

                // Fire and forget: with no completion callback, a failed write shows the user
                // nothing.
                CommAPI.Write(iApp.Link, null, key, mem, null);
            }

        }

        /// <summary>
        /// Only sends the request; the text box is filled later, when onRxSiteID receives a Success
        /// code.
        /// </summary>
        private void buttonReadSiteID_Click(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                if (!CommAPI.PortIsOnline)
                {
                    MessageBox.Show("Enable communications to device", "Site ID cannot be read", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Build message
                uint key = iApp.CreateKey(33u, 68u);
                // Uses the same key as the write, and the length 4 matches the serialized uint
                // that onRxSiteID reads back.
                CommAPI.Read(iApp.Link, null, key, 4, onRxSiteID);
            }

        }

        /// <summary>
        /// The stream is read only on Success. Any other response code leaves the text box
        /// unchanged.
        /// </summary>
        void onRxSiteID(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                uint siteID = Serialization.ReadUInt32(stream);
                // The value is shown in decimal, the same form the write handler parses, so a
                // value just read can be written back unchanged.
                textBox1.Text = siteID.ToString();
            }
            else
                MessageBox.Show("Communications failed", "Site ID cannot be read", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// This handler runs on user edits and also when OnContentChanged loads a different value,
        /// so the label follows both.
        /// </summary>
        private void numericUpDownNetSlaveAddress_ValueChanged(object sender, EventArgs e)
        {
            // Address 0 adds a second name to the label. Every other value shows the plain label.
            if (numericUpDownNetSlaveAddress.Value == 0)
                dbLabelNetSlaveAddress.Text = String.Format("{0} = {1}", Language.Name(747), Language.Name(744));
            else
                dbLabelNetSlaveAddress.Text = Language.Name(747);
        }

        /// <summary>
        /// The container is disposed only on an explicit dispose, and the base call then releases
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Every panel docks to Top, and they are added to the control in reverse order (panel4
        /// first), which stacks panel1 at the top. Inside each panel, the left-docked label is
        /// added last, so it sits at x = 0. numericUpDownSlaveAddress allows 1..250, while
        /// numericUpDownNetSlaveAddress sets only a maximum, so its minimum stays at the default of
        /// 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericUpDownSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabel1 = new DbLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonReadSiteID = new System.Windows.Forms.Button();
            this.buttonSetSiteID = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dbLabel2 = new DbLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.numericUpDownNetSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabelNetSlaveAddress = new DbLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboBoxNetPortUsage = new System.Windows.Forms.ComboBox();
            this.dbLabel4 = new DbLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNetSlaveAddress)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.numericUpDownSlaveAddress);
            this.panel1.Controls.Add(this.dbLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 24);
            this.panel1.TabIndex = 25;
            // 
            // numericUpDownSlaveAddress
            // 
            this.numericUpDownSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownSlaveAddress.Location = new System.Drawing.Point(153, 0);
            this.numericUpDownSlaveAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Name = "numericUpDownSlaveAddress";
            this.numericUpDownSlaveAddress.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownSlaveAddress.TabIndex = 2;
            this.numericUpDownSlaveAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dbLabel1
            // 
            this.dbLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 744;
            this.dbLabel1.Size = new System.Drawing.Size(153, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Design";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.buttonReadSiteID);
            this.panel2.Controls.Add(this.buttonSetSiteID);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.dbLabel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(498, 24);
            this.panel2.TabIndex = 26;
            // 
            // buttonReadSiteID
            // 
            this.buttonReadSiteID.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonReadSiteID.Location = new System.Drawing.Point(377, 0);
            this.buttonReadSiteID.Name = "buttonReadSiteID";
            this.buttonReadSiteID.Size = new System.Drawing.Size(112, 20);
            this.buttonReadSiteID.TabIndex = 3;
            this.buttonReadSiteID.Text = "Read Site ID";
            this.buttonReadSiteID.UseVisualStyleBackColor = true;
            this.buttonReadSiteID.Click += new System.EventHandler(this.buttonReadSiteID_Click);
            // 
            // buttonSetSiteID
            // 
            this.buttonSetSiteID.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonSetSiteID.Location = new System.Drawing.Point(265, 0);
            this.buttonSetSiteID.Name = "buttonSetSiteID";
            this.buttonSetSiteID.Size = new System.Drawing.Size(112, 20);
            this.buttonSetSiteID.TabIndex = 2;
            this.buttonSetSiteID.Text = "Set Site ID";
            this.buttonSetSiteID.UseVisualStyleBackColor = true;
            this.buttonSetSiteID.Click += new System.EventHandler(this.buttonSetSiteID_Click);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBox1.Location = new System.Drawing.Point(153, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(112, 20);
            this.textBox1.TabIndex = 1;
            // 
            // dbLabel2
            // 
            this.dbLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel2.Location = new System.Drawing.Point(0, 0);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = 745;
            this.dbLabel2.Size = new System.Drawing.Size(153, 20);
            this.dbLabel2.TabIndex = 0;
            this.dbLabel2.Text = "Design";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.numericUpDownNetSlaveAddress);
            this.panel3.Controls.Add(this.dbLabelNetSlaveAddress);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 48);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(498, 24);
            this.panel3.TabIndex = 27;
            // 
            // numericUpDownNetSlaveAddress
            // 
            this.numericUpDownNetSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownNetSlaveAddress.Location = new System.Drawing.Point(153, 0);
            this.numericUpDownNetSlaveAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownNetSlaveAddress.Name = "numericUpDownNetSlaveAddress";
            this.numericUpDownNetSlaveAddress.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownNetSlaveAddress.TabIndex = 2;
            this.numericUpDownNetSlaveAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNetSlaveAddress.ValueChanged += new System.EventHandler(this.numericUpDownNetSlaveAddress_ValueChanged);
            // 
            // dbLabelNetSlaveAddress
            // 
            this.dbLabelNetSlaveAddress.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabelNetSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelNetSlaveAddress.Location = new System.Drawing.Point(0, 0);
            this.dbLabelNetSlaveAddress.Name = "dbLabelNetSlaveAddress";
            this.dbLabelNetSlaveAddress.ObjectID = 747;
            this.dbLabelNetSlaveAddress.Size = new System.Drawing.Size(153, 20);
            this.dbLabelNetSlaveAddress.TabIndex = 0;
            this.dbLabelNetSlaveAddress.Text = "Design";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.comboBoxNetPortUsage);
            this.panel4.Controls.Add(this.dbLabel4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 72);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(498, 24);
            this.panel4.TabIndex = 28;
            // 
            // comboBoxNetPortUsage
            // 
            this.comboBoxNetPortUsage.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxNetPortUsage.FormattingEnabled = true;
            this.comboBoxNetPortUsage.Location = new System.Drawing.Point(153, 0);
            this.comboBoxNetPortUsage.Name = "comboBoxNetPortUsage";
            this.comboBoxNetPortUsage.Size = new System.Drawing.Size(161, 21);
            this.comboBoxNetPortUsage.TabIndex = 1;
            // 
            // dbLabel4
            // 
            this.dbLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel4.Location = new System.Drawing.Point(0, 0);
            this.dbLabel4.Name = "dbLabel4";
            this.dbLabel4.ObjectID = 748;
            this.dbLabel4.Size = new System.Drawing.Size(153, 20);
            this.dbLabel4.TabIndex = 0;
            this.dbLabel4.Text = "Design";
            // 
            // UserControlSiteSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlSiteSettings";
            this.Size = new System.Drawing.Size(498, 103);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNetSlaveAddress)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
