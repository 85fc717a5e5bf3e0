/*
 * Shows one tab per serial port of the device, each holding a UserControlSerialPort bound to its
 * port. Loading the content, and the changes named in the existing comment, rebuild every tab from
 * the device and discard views that have not been committed. A commit visits every control on
 * every tab and commits each serial port view it finds.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Serial_Port)]
    class FormSerialPorts : DeskContent
    {
        private TabControl tabControl1;
        private System.ComponentModel.IContainer components = null;

        public FormSerialPorts()
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            _showWindow();
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            // A general change, or one to the ports or to the display (whose remote connection
            // fixes port 2), rebuilds all tabs from the device; other changes keep pending edits.
            if (pIObj == null || pIObj.Section?.SectionID == SectionCode.Setup_Serial_Port || pIObj.Section?.SectionID == SectionCode.Setup_Display) _showWindow();
        }

        public override void OnContentCommit()
        {
            base.OnContentCommit();
            // Each tab's whole control collection is scanned, not only its first control.
            foreach (TabPage iTabPage in tabControl1.TabPages)
            {
                foreach (Control objCtrl in iTabPage.Controls)
                    if (objCtrl is UserControlSerialPort)
                        ((UserControlSerialPort)objCtrl).OnContentCommit();
            }
        }

        /// <summary>
        /// The tabs are cleared before the section is checked, so without an ISerialPorts section
        /// the control is left empty. The first tab is selected whenever any port exists.
        /// </summary>
        private void _showWindow()
        {
            ISerialPorts pISection = DeviceApp[SectionCode.Setup_Serial_Port] as ISerialPorts;
            tabControl1.TabPages.Clear();
            if (pISection != null)
            {
                ISerialPorts iArray = pISection;
                for (int i = 0; i < iArray.Array.Count; i++) _addTabPage(iArray.Array[i]);
                if (tabControl1.TabPages.Count > 0) tabControl1.SelectedIndex = 0;
            }
        }

        private void _addTabPage(ISerialPort iPort)
        {
            TabPage iTabPage = new TabPage();
            // The tab caption comes from the port's ObjectName, not from an index.
            iTabPage.Text = iPort.ObjectName;
            UserControlSerialPort pIView = new UserControlSerialPort();
            // The view is bound to its port before it is docked and placed on the page.
            pIView.RegisterObject(iPort);
            pIView.Dock = DockStyle.Fill;
            iTabPage.Controls.Add(pIView);
            tabControl1.TabPages.Add(iTabPage);
        }

        public override string ToString()
        {
            return Language.Name(435);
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
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(636, 654);
            this.tabControl1.TabIndex = 0;
            // 
            // FormSerialPorts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "FormSerialPorts";
            this.Size = new System.Drawing.Size(636, 654);
            this.ResumeLayout(false);

        }
    }
}
