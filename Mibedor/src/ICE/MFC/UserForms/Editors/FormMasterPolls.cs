/*
 * Edits the polls of a Modbus master-read section of the device app. The section is taken from
 * Streams when that section implements IModbusMasterRead, and from Master Polls otherwise. On load
 * the tab strip is rebuilt with one UserControlMasterPoll per poll, and the two section-wide
 * numbers are shown. Content changes are passed to every poll view, and commit writes the two
 * numbers back and then asks each poll view to commit. Add and Remove change the poll list and the
 * tabs together, so a tab's index keeps naming its poll.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// Editor for the master poll section. The timeout and interval fields apply to the whole
    /// section, and each poll gets its own tab holding a UserControlMasterPoll.
    /// </summary>
    [Section(SectionCode.Setup_Master_Polls)]
    class FormMasterPolls : DeskContent
    {
        private Panel panel1;
        private DbButton dbButtonAdd;
        private TabControl tabControl1;
        private DbButton dbButtonRemove;
        private DbLabel dbLabel1;
        private NumericUpDown numericUpDownPollDelay;
        private DbLabel dbLabel2;
        private NumericUpDown numericUpDownPollTmout;
        /// <summary>
        /// Disposed in Dispose when set, but InitializeComponent never assigns it, so here it stays
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls. No section is read until OnContentLoad runs.
        /// </summary>
        public FormMasterPolls()
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // Each load rebuilds everything from the section, so edits that were not committed in
            // the boxes or tabs are replaced.
            _showWindow();
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            // The change is sent to every poll view, not only to the one in the selected tab.
            _updateWindow(pIObj);
        }

        public override void OnContentCommit()
        {
            base.OnContentCommit();
            // The two section-wide values are written back only when a section resolves. The poll
            // views below are committed either way.
            IModbusMasterRead pISection = getSection();
            if (pISection != null)
            {
                // The decimal from the control is narrowed to float for the device object.
                pISection.PollTmout = Convert.ToSingle(numericUpDownPollTmout.Value);
                pISection.PollInterval = Convert.ToSingle(numericUpDownPollDelay.Value);
            }
            foreach (TabPage iTabPage in tabControl1.TabPages)
            {
                // Only UserControlMasterPoll children are committed, and _addTabPage puts exactly
                // one in each tab.
                foreach (Control objCtrl in iTabPage.Controls)
                    if (objCtrl is UserControlMasterPoll) ((UserControlMasterPoll)objCtrl).OnContentCommit();
            }
        }

        private void dbButtonAdd_Click(object sender, EventArgs e)
        {
            IModbusMasterRead pISection = getSection();
            if (pISection != null)
            {
                // When CanAddItem is false the click does nothing and shows no message.
                if (pISection.Polls.CanAddItem)
                {
                    // The as-cast gives null for an item that is not an IModbusRead, and then no
                    // tab is added.
                    IModbusRead pIItem = pISection.Polls.Add() as IModbusRead;
                    // _addTabPage returns the index of the appended tab, so the new poll is
                    // selected at once.
                    if (pIItem != null) tabControl1.SelectedIndex = _addTabPage(pIItem);
                }
            }
        }

        private void _updateWindow(IDeviceObject pIObj)
        {
            foreach (TabPage iTabPage in tabControl1.TabPages)
                foreach (Control objCtrl in iTabPage.Controls)
                    if (objCtrl is UserControlMasterPoll) ((UserControlMasterPoll)objCtrl).OnContentChanged(pIObj);
        }

        private void _showWindow()
        {
            IModbusMasterRead pISection = getSection();
            // Tabs are cleared before rebuilding so that reloads do not duplicate them. A missing
            // section leaves an empty tab strip.
            tabControl1.TabPages.Clear();
            if (pISection != null)
            {
                // NumericUpDown.Value throws if the value is outside Minimum..Maximum. The timeout
                // allows 0..65, and the delay keeps the control's default range; Maximum is raised
                // to fit a larger stored value.
                decimal tmout = Convert.ToDecimal(pISection.PollTmout);
                decimal delay = Convert.ToDecimal(pISection.PollInterval);
                // Example: a stored interval of 250 against the default Maximum of 100 raises
                // Maximum to 250 before Value is set, while 2.5 leaves Maximum at 100. A raised
                // Maximum is not lowered on a later reload.
                numericUpDownPollTmout.Maximum = Math.Max(numericUpDownPollTmout.Maximum, tmout);
                numericUpDownPollDelay.Maximum = Math.Max(numericUpDownPollDelay.Maximum, delay);
                numericUpDownPollTmout.Value = tmout;
                numericUpDownPollDelay.Value = delay;
                // Tabs are added in Polls order, so tab index equals poll index. Remove depends on
                // this.
                for (int i = 0; i < pISection.Polls.Count; i++) _addTabPage(pISection.Polls[i]);
                // Each freshly built view then gets OnContentChanged(null), the same call that a
                // content change makes.
                _updateWindow(null);
                if (tabControl1.TabPages.Count > 0) tabControl1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns the index of the new tab. It matches the poll's index only while tabs mirror
        /// Polls one to one.
        /// </summary>
        private int _addTabPage(IModbusRead iPoll)
        {
            TabPage iTabPage = new TabPage();
            // The caption is the poll's ObjectName at creation time and is not updated here
            // afterwards.
            iTabPage.Text = iPoll.ObjectName;
            UserControlMasterPoll pPollView = new UserControlMasterPoll(iPoll);
            pPollView.Dock = DockStyle.Fill;
            iTabPage.Controls.Add(pPollView);
            tabControl1.TabPages.Add(iTabPage);
            return tabControl1.TabPages.Count - 1;
        }

        private void dbButtonRemove_Click(object sender, EventArgs e)
        {
            IModbusMasterRead pISection = getSection();
            if (pISection != null)
            {
                // The selected tab index is used directly as the poll index. It is -1 when there
                // is no tab.
                int index = tabControl1.SelectedIndex;
                // The upper bound also stops a removal when there are more tabs than polls.
                if (index >= 0 && index < pISection.Polls.Count)
                {
                    // The tab and the poll are removed at the same index, which keeps the two
                    // lists aligned.
                    tabControl1.TabPages.RemoveAt(index);
                    pISection.Polls.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// The Streams section takes precedence, with Master Polls as the fallback. Returns null if
        /// neither implements IModbusMasterRead.
        /// </summary>
        private IModbusMasterRead getSection()
        {
            IModbusMasterRead pISection = DeviceApp[SectionCode.Setup_Streams] as IModbusMasterRead;
            if (pISection == null) pISection = DeviceApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
            return pISection;
        }

        public override string ToString()
        {
            // The caption is looked up in the language table by id.
            return Language.Name(441);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericUpDownPollDelay = new System.Windows.Forms.NumericUpDown();
            this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.numericUpDownPollTmout = new System.Windows.Forms.NumericUpDown();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.dbButtonRemove = new Mibedor.ICE.MFC.Decorations.DbButton();
            this.dbButtonAdd = new Mibedor.ICE.MFC.Decorations.DbButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollTmout)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 35);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1001, 650);
            this.tabControl1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.numericUpDownPollDelay);
            this.panel1.Controls.Add(this.dbLabel2);
            this.panel1.Controls.Add(this.numericUpDownPollTmout);
            this.panel1.Controls.Add(this.dbLabel1);
            this.panel1.Controls.Add(this.dbButtonRemove);
            this.panel1.Controls.Add(this.dbButtonAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1001, 35);
            this.panel1.TabIndex = 1;
            // 
            // numericUpDownPollDelay
            // 
            this.numericUpDownPollDelay.DecimalPlaces = 3;
            this.numericUpDownPollDelay.Location = new System.Drawing.Point(528, 7);
            this.numericUpDownPollDelay.Name = "numericUpDownPollDelay";
            this.numericUpDownPollDelay.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownPollDelay.TabIndex = 5;
            // 
            // dbLabel2
            // 
            this.dbLabel2.ForeColor = System.Drawing.Color.White;
            this.dbLabel2.Location = new System.Drawing.Point(422, 5);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = 499;
            this.dbLabel2.Size = new System.Drawing.Size(100, 23);
            this.dbLabel2.TabIndex = 4;
            this.dbLabel2.Text = "Design";
            this.dbLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownPollTmout
            // 
            this.numericUpDownPollTmout.DecimalPlaces = 3;
            this.numericUpDownPollTmout.Location = new System.Drawing.Point(344, 7);
            this.numericUpDownPollTmout.Maximum = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericUpDownPollTmout.Name = "numericUpDownPollTmout";
            this.numericUpDownPollTmout.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownPollTmout.TabIndex = 3;
            this.numericUpDownPollTmout.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // dbLabel1
            // 
            this.dbLabel1.ForeColor = System.Drawing.Color.White;
            this.dbLabel1.Location = new System.Drawing.Point(238, 5);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 498;
            this.dbLabel1.Size = new System.Drawing.Size(100, 23);
            this.dbLabel1.TabIndex = 2;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbButtonRemove
            // 
            this.dbButtonRemove.Location = new System.Drawing.Point(140, 4);
            this.dbButtonRemove.Name = "dbButtonRemove";
            this.dbButtonRemove.ObjectID = 469;
            this.dbButtonRemove.Size = new System.Drawing.Size(75, 23);
            this.dbButtonRemove.TabIndex = 1;
            this.dbButtonRemove.Text = "Remove";
            this.dbButtonRemove.UseVisualStyleBackColor = true;
            this.dbButtonRemove.Click += new System.EventHandler(this.dbButtonRemove_Click);
            // 
            // dbButtonAdd
            // 
            this.dbButtonAdd.Location = new System.Drawing.Point(3, 5);
            this.dbButtonAdd.Name = "dbButtonAdd";
            this.dbButtonAdd.ObjectID = 452;
            this.dbButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.dbButtonAdd.TabIndex = 0;
            this.dbButtonAdd.Text = "Design";
            this.dbButtonAdd.UseVisualStyleBackColor = true;
            this.dbButtonAdd.Click += new System.EventHandler(this.dbButtonAdd_Click);
            // 
            // FormMasterPolls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "FormMasterPolls";
            this.Size = new System.Drawing.Size(1001, 685);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollTmout)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
