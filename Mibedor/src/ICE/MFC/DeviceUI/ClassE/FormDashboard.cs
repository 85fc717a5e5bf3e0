/*
 * Shows four decoration controls on tab pages and passes the host's lifecycle calls on to them.
 * Content load and content change hand DeviceApp to each control in a fixed order: IO, sequence,
 * poll stats, enunciator. While polling is on, each core-data callback passes the same results
 * object to all four in that order. Polling is a listener subscription on DeviceApp: it is added
 * at show only when the port is online, removed at hide, follows link status in between, and is
 * removed at shutdown before the poll-stats control stops logging. Content change also shows or
 * hides the Modbus tab from the serial-port setup.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// Tabbed dashboard that forwards load, content-change and poll events to its four decoration
    /// controls.
    /// </summary>
    internal class FormDashboard : DeskContent
    {
        public FormDashboard()
        {
            InitializeComponent();
        }
        public override void OnContentLoad()
        {
            userControlIO1.OnContentLoad(DeviceApp);
            userControlSeq1.OnContentLoad(DeviceApp);
            userControlMasterPollStats1.OnContentLoad(DeviceApp);
            userControlEnunciator1.OnContentLoad(DeviceApp);
        }
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            userControlIO1.OnContentChanged(DeviceApp);
            userControlSeq1.OnContentChanged(DeviceApp);
            userControlMasterPollStats1.OnContentChanged(DeviceApp);
            userControlEnunciator1.OnContentChanged(DeviceApp);

            // Starting from false means an empty port array hides the tab, the same as having no
            // master port.
            bool isEnabled = false;

            // If the serial-port section is missing or not ISerialPorts, the Modbus tab is hidden.
            // Otherwise one port acting as master, receiving or sending, is enough to show it.
            if (DeviceApp[SectionCode.Setup_Serial_Port] is ISerialPorts serialObjs)
            {
                for (int i = 0; i < serialObjs.Array.Count; i++)
                {
                    if (serialObjs.Array [i].IsAppMasterRx || serialObjs.Array [i].IsAppMasterTx)
                    {
                        isEnabled = true;

                        break;
                    }
                }
            }

            // A removed tab page stays referenced by its field, so it can be re-added later.
            // Re-adding appends it as the last tab.
            _setTabViewState(tabPageModbus, isEnabled);
        }
        /// <summary>
        /// Adding and removing pass the same method group, so the remove call names the same
        /// handler that was added.
        /// </summary>
        public override void SetPollingState(bool state)
        {
            if (state)
                DeviceApp.AddCoreDataListener(onReceiveAnalysisCodeDataUIpdate, null);
            else
                DeviceApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);
        }
        /// <summary>
        /// The dashboard polls the live results while it is shown and the port is open.
        /// </summary>
        public override void OnPrepareShow()
        {
            base.OnPrepareShow();
            // When the port is offline here, nothing subscribes. Polling starts later through
            // OnCommLinkStatusChanged when the link comes up.
            if (CommAPI.PortIsOnline) SetPollingState(true);
        }
        public override void OnPrepareHide()
        {
            SetPollingState(false);
        }
        public override void OnCommLinkStatusChanged(bool newState)
        {
            SetPollingState(newState);
        }
        public override void OnPrepareShutdown()
        {
            base.OnPrepareShutdown();

            // Unsubscribe whatever the current polling state, since shutdown may come while
            // polling is on.
            DeviceApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);

            // Unsubscribing first means this form routes no new poll update to the stats control
            // once its logging has stopped.
            userControlMasterPollStats1.StopLogging();
        }
        // Event fired whenever the IODevice Thread Polling occurs.
        void onReceiveAnalysisCodeDataUIpdate(IDeviceSection iSec, object asyncObj)
        {
            // results is null when the section is not ICoreResultsE, and that null is still passed
            // to every control.
            var results = iSec as ICoreResultsE;

            // All four controls get the same results reference. A control that changes it would
            // affect the controls called after it.
            userControlIO1.OnReceiveAnalysisCoreDataUpdate(results);
            userControlSeq1.OnReceiveAnalysisCoreDataUpdate(results);
            userControlMasterPollStats1.OnReceiveAnalysisCoreDataUpdate(results);
            userControlEnunciator1.OnReceiveAnalysisCoreDataUpdate(results);
        }
        void _setTabViewState(TabPage page, bool state)
        {
            // IndexOf returns -1 for a detached page. These checks stop a page from being added
            // twice or removed when absent.
            int index = tabControl1.TabPages.IndexOf(page);

            // For example, passing false for a page that is already detached gives index -1, so
            // neither branch changes the collection.
            if (state)
            {
                if (index < 0)
                    tabControl1.TabPages.Add(page);
            }
            else
            {
                if (index >= 0)
                    tabControl1.TabPages.Remove(page);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The shown code never assigns components, so it stays null and only base.Dispose
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageIO = new System.Windows.Forms.TabPage();
            this.userControlIO1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlIO();
            this.tabPageEnunciator = new System.Windows.Forms.TabPage();
            this.userControlEnunciator1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlEnuciator();
            this.tabPageSeq = new System.Windows.Forms.TabPage();
            this.userControlSeq1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlSeq();
            this.tabPageModbus = new System.Windows.Forms.TabPage();
            this.userControlMasterPollStats1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlMasterPollStats();
            this.tabControl1.SuspendLayout();
            this.tabPageIO.SuspendLayout();
            this.tabPageEnunciator.SuspendLayout();
            this.tabPageSeq.SuspendLayout();
            this.tabPageModbus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageIO);
            this.tabControl1.Controls.Add(this.tabPageEnunciator);
            this.tabControl1.Controls.Add(this.tabPageSeq);
            this.tabControl1.Controls.Add(this.tabPageModbus);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(889, 606);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageIO
            // 
            this.tabPageIO.Controls.Add(this.userControlIO1);
            this.tabPageIO.Location = new System.Drawing.Point(4, 22);
            this.tabPageIO.Name = "tabPageIO";
            this.tabPageIO.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIO.Size = new System.Drawing.Size(881, 580);
            this.tabPageIO.TabIndex = 0;
            this.tabPageIO.Text = "System IO";
            this.tabPageIO.UseVisualStyleBackColor = true;
            // 
            // userControlIO1
            // 
            this.userControlIO1.BackColor = System.Drawing.Color.Black;
            this.userControlIO1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlIO1.Location = new System.Drawing.Point(3, 3);
            this.userControlIO1.Name = "userControlIO1";
            this.userControlIO1.Size = new System.Drawing.Size(875, 574);
            this.userControlIO1.TabIndex = 0;
            // 
            // tabPageEnunciator
            // 
            this.tabPageEnunciator.BackColor = System.Drawing.Color.Black;
            this.tabPageEnunciator.Controls.Add(this.userControlEnunciator1);
            this.tabPageEnunciator.Location = new System.Drawing.Point(4, 22);
            this.tabPageEnunciator.Name = "tabPageEnunciator";
            this.tabPageEnunciator.Size = new System.Drawing.Size(881, 580);
            this.tabPageEnunciator.TabIndex = 3;
            this.tabPageEnunciator.Text = "Enunciator";
            // 
            // userControlEnunciator1
            // 
            this.userControlEnunciator1.BackColor = System.Drawing.Color.Black;
            this.userControlEnunciator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlEnunciator1.Location = new System.Drawing.Point(0, 0);
            this.userControlEnunciator1.Name = "userControlEnunciator1";
            this.userControlEnunciator1.Size = new System.Drawing.Size(881, 580);
            this.userControlEnunciator1.TabIndex = 0;
            // 
            // tabPageSeq
            // 
            this.tabPageSeq.Controls.Add(this.userControlSeq1);
            this.tabPageSeq.Location = new System.Drawing.Point(4, 22);
            this.tabPageSeq.Name = "tabPageSeq";
            this.tabPageSeq.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSeq.Size = new System.Drawing.Size(881, 580);
            this.tabPageSeq.TabIndex = 1;
            this.tabPageSeq.Text = "Analysis Sequence";
            this.tabPageSeq.UseVisualStyleBackColor = true;
            // 
            // userControlSeq1
            // 
            this.userControlSeq1.BackColor = System.Drawing.Color.Black;
            this.userControlSeq1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlSeq1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.userControlSeq1.Location = new System.Drawing.Point(3, 3);
            this.userControlSeq1.Name = "userControlSeq1";
            this.userControlSeq1.Size = new System.Drawing.Size(875, 574);
            this.userControlSeq1.TabIndex = 0;
            // 
            // tabPageModbus
            // 
            this.tabPageModbus.Controls.Add(this.userControlMasterPollStats1);
            this.tabPageModbus.Location = new System.Drawing.Point(4, 22);
            this.tabPageModbus.Name = "tabPageModbus";
            this.tabPageModbus.Size = new System.Drawing.Size(881, 580);
            this.tabPageModbus.TabIndex = 2;
            this.tabPageModbus.Text = "Modbus Master";
            this.tabPageModbus.UseVisualStyleBackColor = true;
            // 
            // userControlMasterPollStats1
            // 
            this.userControlMasterPollStats1.BackColor = System.Drawing.Color.Black;
            this.userControlMasterPollStats1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlMasterPollStats1.ForeColor = System.Drawing.Color.White;
            this.userControlMasterPollStats1.Location = new System.Drawing.Point(0, 0);
            this.userControlMasterPollStats1.Name = "userControlMasterPollStats1";
            this.userControlMasterPollStats1.Size = new System.Drawing.Size(881, 580);
            this.userControlMasterPollStats1.TabIndex = 0;
            // 
            // FormDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "FormDashboard";
            this.Size = new System.Drawing.Size(889, 606);
            this.tabControl1.ResumeLayout(false);
            this.tabPageIO.ResumeLayout(false);
            this.tabPageEnunciator.ResumeLayout(false);
            this.tabPageSeq.ResumeLayout(false);
            this.tabPageModbus.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        TabControl tabControl1;
        TabPage tabPageIO;
        TabPage tabPageSeq;
        TabPage tabPageModbus;
        UserControlIO userControlIO1;
        UserControlSeq userControlSeq1;
        /// <summary>
        /// Besides poll updates, this is the only control that is told to stop logging at shutdown.
        /// </summary>
        UserControlMasterPollStats userControlMasterPollStats1;
        TabPage tabPageEnunciator;
        UserControlEnuciator userControlEnunciator1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        IContainer components = null;
    }
}
