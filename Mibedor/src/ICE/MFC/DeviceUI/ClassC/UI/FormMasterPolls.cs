/*
 * A desk page for editing Modbus master poll settings: a shared poll timeout and interval, one tab
 * per poll, and a grid of control objects. OnLoad gives sectionTab1 the _getView factory, which
 * builds each poll's editor from the device's poll list by page index. OnContentChanged reloads
 * everything when passed null; otherwise it only reacts to changes in the polls section. In both
 * cases it then passes the notification to each poll editor tab. OnContentCommit writes the two
 * numeric values back and relays the commit to the tabs, and OnLanguageChange relays to the tabs
 * the same way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.UI
{
    /// <summary>
    /// The same section code is the key for the DeviceApp lookups below, whose result is read as
    /// IModbusMasterRead.
    /// </summary>
    [Section(SectionCode.Setup_Master_Polls)]
    class FormMasterPolls : DeskContent
    {
        #region Variables
        private System.Windows.Forms.Panel panel1;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel2;
        private System.Windows.Forms.NumericUpDown numericUpDownTmout;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionTab sectionTab1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        #endregion


        public FormMasterPolls()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Gives sectionTab1 the callback it uses to build each poll's tab content from a page
            // index.
            sectionTab1.RegisterHandler(_getView);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);                  
            // A null object means a full reload, so the Control tab's grid is filled from the
            // Setup_Modbus_Controls section's Controls list.
            if (pIObj == null)
                sectionGrid1.OnContentLoad(((IModbusMasterWrite)DeviceApp[SectionCode.Setup_Modbus_Controls]).Controls);

            // The polls section is refreshed on a full reload or when the changed object belongs
            // to it. Changes to other sections go straight to the forwarding loop.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
            {
                IModbusMasterRead cl = DeviceApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                if (pIObj == null)
                {                                        
                    // Tabs are cleared before a full reload. The array branch below calls
                    // OnContentLoad without clearing.
                    sectionTab1.TabPages.Clear();
                    sectionTab1.OnContentLoad(cl.Polls);
                    // Value must lie within the control's Minimum and Maximum (0 to 100 by default,
                    // since the designer sets neither), so Maximum is raised to fit a larger stored value.
                    decimal tmout = Convert.ToDecimal(cl.PollTmout);
                    decimal interval = Convert.ToDecimal(cl.PollInterval);
                    // Maximum is raised before Value is set, because a Value above Maximum throws.
                    // A stored timeout of 250 gives Maximum 250 and Value 250, while 30 leaves
                    // Maximum at 100.
                    numericUpDownTmout.Maximum = Math.Max(numericUpDownTmout.Maximum, tmout);
                    numericUpDownInterval.Maximum = Math.Max(numericUpDownInterval.Maximum, interval);
                    numericUpDownTmout.Value = tmout;
                    numericUpDownInterval.Value = interval;
                }
                else if (pIObj.IsArray)
                    sectionTab1.OnContentLoad(cl.Polls);
            }
            
            // Only tabs whose first control is a UserControlMasterPoll get the notification, and
            // they get it even when the polls section was not reloaded.
            foreach (TabPage tab in sectionTab1.TabPages)
                if (tab.Controls.Count > 0 && tab.Controls[0]  is UserControlMasterPoll)
                    ((UserControlMasterPoll)tab.Controls[0]).OnContentChanged(pIObj);   
        }

        public override void OnContentCommit()
        {
            base.OnContentCommit();
            IModbusMasterRead cl = DeviceApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
            // If the section is not an IModbusMasterRead, the shared values are skipped but each
            // tab still commits.
            if (cl != null)
            {                                
                // The editors hold decimals with one decimal place and are stored as floats, so
                // 2.5 becomes 2.5f.
                cl.PollTmout = Convert.ToSingle(numericUpDownTmout.Value);
                cl.PollInterval = Convert.ToSingle(numericUpDownInterval.Value);
            }

            foreach (TabPage tab in sectionTab1.TabPages)
                if (tab.Controls.Count > 0 && tab.Controls[0] is UserControlMasterPoll)
                    ((UserControlMasterPoll)tab.Controls[0]).OnContentCommit();
        }

        public override void OnLanguageChange()
        {
            base.OnLanguageChange();
            foreach (TabPage tab in sectionTab1.TabPages)
                if (tab.Controls.Count > 0 && tab.Controls[0] is UserControlMasterPoll)
                    ((UserControlMasterPoll)tab.Controls[0]).OnLanguageChange();  
        }
        
        #region Views

        /// <summary>
        /// Callback function to create a usercontrol for current tab index
        /// </summary>
        private Control _getView(TabControl tCtrl, int pageIndex, IDeviceArray pIArray)
        {
            IModbusMasterRead mp = DeviceApp[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
            if (mp != null)
            {              
                // An index outside the poll list returns null. With three polls, for example,
                // pageIndex 3 yields no control.
                if (pageIndex >= 0 && pageIndex < mp.Polls.Count)
                {
                    IModbusRead mr = mp.Polls[pageIndex];
                    if (mr != null)
                    {
                        UserControlMasterPoll uc = new UserControlMasterPoll(mr);
                        // The editor is added to a tab titled with the poll's ObjectName, filled
                        // from mr, and then returned to sectionTab1.
                        MediaControl.AddTab(tCtrl, uc, mr.ObjectName);                        
                        uc.OnContentChanged(mr); 
                        return uc;
                    }
                }
            }
            return null;
        }
        
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the second top-level tab (index 1, Control) shows the variable database as
            // DatabaseDynamic. Any other tab uses Selected.
            SetVariableDatabaseVisible(tabControl1.SelectedIndex == 1 ? DatabaseDisplayStyle.DatabaseDynamic : DatabaseDisplayStyle.Selected);
        } 

        #endregion

        
        public override string ToString()
        {
            // The page title is taken from language entry 441.
            return Mibedor.Devices.Language.Name(441);
        }

        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child controls are released by base.Dispose, so only the designer's components
            // container is handled here.
            if (disposing && (components != null))
            {                            
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.numericUpDownTmout = new System.Windows.Forms.NumericUpDown();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.sectionTab1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionTab();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTmout)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.numericUpDownInterval);
            this.panel1.Controls.Add(this.dbLabel2);
            this.panel1.Controls.Add(this.numericUpDownTmout);
            this.panel1.Controls.Add(this.dbLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1001, 35);
            this.panel1.TabIndex = 1;
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.DecimalPlaces = 1;
            this.numericUpDownInterval.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownInterval.Location = new System.Drawing.Point(263, 7);
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(84, 20);
            this.numericUpDownInterval.TabIndex = 5;
            // 
            // dbLabel2
            // 
            this.dbLabel2.AutoSize = true;
            this.dbLabel2.Location = new System.Drawing.Point(353, 11);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = 499;
            this.dbLabel2.Size = new System.Drawing.Size(40, 13);
            this.dbLabel2.TabIndex = 4;
            this.dbLabel2.Text = "Design";
            this.dbLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTmout
            // 
            this.numericUpDownTmout.DecimalPlaces = 1;
            this.numericUpDownTmout.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownTmout.Location = new System.Drawing.Point(3, 7);
            this.numericUpDownTmout.Name = "numericUpDownTmout";
            this.numericUpDownTmout.Size = new System.Drawing.Size(84, 20);
            this.numericUpDownTmout.TabIndex = 3;
            // 
            // dbLabel1
            // 
            this.dbLabel1.AutoSize = true;
            this.dbLabel1.Location = new System.Drawing.Point(93, 11);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 498;
            this.dbLabel1.Size = new System.Drawing.Size(40, 13);
            this.dbLabel1.TabIndex = 2;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sectionTab1
            // 
            this.sectionTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionTab1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.sectionTab1.Location = new System.Drawing.Point(3, 3);
            this.sectionTab1.Name = "sectionTab1";
            this.sectionTab1.SelectedIndex = 0;
            this.sectionTab1.Size = new System.Drawing.Size(987, 618);
            this.sectionTab1.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 35);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1001, 650);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.sectionTab1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(993, 624);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Poll";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.sectionGrid1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(993, 624);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Control";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(3, 3);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(987, 618);
            this.sectionGrid1.TabIndex = 0;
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
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTmout)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }

}
