/*
 * Hosts a live dashboard with fixed Annunciator and Analysis Sequence tabs, plus a Modbus Master
 * tab when a serial port acts as application master. It also shows one tab per H2S card found in
 * the IO-channel results. OnContentChanged rebuilds the Modbus and module tabs and fills
 * blobVisuals in card order, and the blob refresh relies on that order to match pages to cards.
 * While the core-data listener is registered, each update goes to the child controls and starts a
 * read of the card blob, whose reply refreshes the H2S pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassF;
using static Mibedor.Devices.Hardware.ClassF.HybridX;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
    /// <summary>
    /// SectionCode.View_Status_Annunciator
    /// </summary>
    class FormDashboard : Mibedor.ICE.MFC.Desktop.DeskContent
    {
        #region V A R I A B L E S

        /// <summary>
        /// Null whenever the Modbus Master tab is absent; OnContentChanged creates the control and
        /// its tab together and removes them together.
        /// </summary>
        private UserControlMasterPollStats ctrlPollStats = null;
        /// <summary>
        /// Card results taken from the device application at the last rebuild; every successful
        /// blob reply is read into this same object.
        /// </summary>
        private IOCardsData hResBlob = null;
        /// <summary>
        /// One page per H2S card, in the same order as those cards appear in hResBlob.
        /// </summary>
        private List<UserControlIOResBase> blobVisuals = new List<UserControlIOResBase>();

        #endregion

        #region V I S U A L S

        private TabPage tabPageAnnunciator;
        private UserControlIOResAnnunciator userControlIOResAnnunciator;
        private TabControl tabControl1;
        private TabPage tabPageAnalysisSequence;
        private UserControlAnalysisSequenceX userControlAnalysisSequenceX1;

        #endregion

        #region C O R E   F U N C T I O N S

        public FormDashboard()
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            userControlIOResAnnunciator.OnContentLoad(DeviceApp as IDeviceApplicationX);
            userControlAnalysisSequenceX1.OnContentLoad(DeviceApp as IDeviceApplicationX);
        }

        public override void OnContentChanged(Mibedor.Devices.IDeviceObject pIObj)
        {
            // Rebuilds only for a null object or a change to the IO channels or master polls;
            // other changes leave the tabs as they are.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
            {
                userControlIOResAnnunciator.OnContentChanged(DeviceApp as IDeviceApplicationX);
                userControlAnalysisSequenceX1.OnContentChanged(DeviceApp as IDeviceApplicationX);

                // process Modbus visual
                bool bShowModbus = false;
                ISerialPorts serialPorts = DeviceApp[SectionCode.Setup_Serial_Port] as ISerialPorts;
                if (serialPorts != null)
                {
                    for (int i = 0; i < serialPorts.Array.Count; i++)
                    {
                        var config = serialPorts.Array[i];
                        // A single port configured as application master receiver or transmitter
                        // is enough to show the Modbus tab.
                        if (config.IsAppMasterRx || config.IsAppMasterTx)
                        {
                            bShowModbus = true;
                            break;
                        }
                    }
                }

                if (bShowModbus)
                {
                    if (ctrlPollStats == null)
                    {
                        ctrlPollStats = new UserControlMasterPollStats();
                        // Index 2 places it directly after the two designer tabs and ahead of the
                        // module tabs.
                        tabControl1.TabPages.Insert(2, createPollStats(2, ctrlPollStats));
                    }
                    ctrlPollStats.OnContentChanged(DeviceApp);
                }
                else
                {
                    // remove if it is present
                    removeTab(ctrlPollStats);
                    ctrlPollStats = null;
                }

                // Drops the module tabs of the previous rebuild but keeps the fixed and Modbus
                // tabs. With Modbus shown and two H2S cards, the pages [Annunciator, Analysis
                // Sequence, Modbus Master, H2S, H2S] are cut back to the first three.
                int firstModuleIndex = bShowModbus ? 3 : 2;
                while (tabControl1.TabPages.Count > firstModuleIndex)
                    tabControl1.TabPages.RemoveAt(tabControl1.TabPages.Count - 1);

                UserControlIOResBase newPage;

                blobVisuals.Clear();
                hResBlob = DeviceApp[SectionCode.Results_IOChannels] as IOCardsData;
                // Only Retrofit and H2SModule cards get a tab; cards of any other type are skipped
                // and get no entry in blobVisuals.
                for (int i = 0; i < hResBlob.Length; i++)
                {
                    IOCardDat module = hResBlob[i];
                    switch (module.CardType)
                    {
                        case edbCardType.Retrofit:
                            newPage = new UserControlIOResH2SModule();
                            tabControl1.TabPages.Add(createTabPage(tabControl1.TabPages.Count, newPage, "H2S"));

                            // A Retrofit card carries its data in an H2S sub-module, which the
                            // page shows like a standalone H2S card.
                            module = ((IOCardDat_Retrofit)module).H2SModule;
                            ((UserControlIOResH2SModule)newPage).OnContentChanged(module as IOCardDat_H2SModule);
                            blobVisuals.Add(newPage);
                            break;
                        case edbCardType.H2SModule:
                            newPage = new UserControlIOResH2SModule();
                            tabControl1.TabPages.Add(createTabPage(tabControl1.TabPages.Count, newPage, "H2S"));
                            ((UserControlIOResH2SModule)newPage).OnContentChanged(module as IOCardDat_H2SModule);
                            blobVisuals.Add(newPage);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// OnPrepareShow turns the listener on when the port is online, OnPrepareHide turns it off,
        /// and OnCommLinkStatusChanged follows the link state.
        /// </summary>
        public override void SetPollingState(bool state)
        {
            if (state)
                DeviceApp.AddCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCodeDataUpdate), null);
            else DeviceApp.RemoveCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCodeDataUpdate));
        }

        /// <summary>
        /// The dashboard polls the live results while it is shown and the port is open.
        /// </summary>
        public override void OnPrepareShow()
        {
            base.OnPrepareShow();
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
            // Removing the listener here means shutdown does not depend on OnPrepareHide having
            // run.
            DeviceApp.RemoveCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCodeDataUpdate));
        }

        private void onReceiveAnalysisCodeDataUpdate(IDeviceSection iSec, object asyncObj)
        {
            ICoreResultsF core = iSec as ICoreResultsF;

            userControlIOResAnnunciator.OnReceiveAnalysisCoreDataUpdate(core);
            if (ctrlPollStats != null)
                ctrlPollStats.OnReceiveAnalysisCoreDataUpdate(core);

            userControlAnalysisSequenceX1.OnReceiveAnalysisCoreDataUpdate(core);

            if (hResBlob != null)
            {
                // Requests the card blob only after a rebuild has loaded hResBlob and it reports a
                // non-zero size; the read asks for that size plus 16 and passes the reply to
                // onRecieveDataBlob.
                UInt16 size = hResBlob.AccessSize(0);
                if (size > 0)
                {
                    size += 16;
                    UInt32 key = iSec.App.CreateKey(44, 0);
                    CommAPI.Read(iSec.App.Link, null, key, size, new CommOnReceiveData(onRecieveDataBlob));
                }
            }
        }

        private void onRecieveDataBlob(CommResponseCode code, System.IO.Stream stream, object asyncObject)
        {
            // Failed reads are ignored, and the pages keep their previous values.
            if (code == CommResponseCode.Success)
            {
                if (hResBlob != null)
                {
                    // Refreshes the same IOCardsData the pages were built from, then pushes each
                    // H2S card's data to its page.
                    hResBlob.Read(stream);
                    IOCardDat module;
                    // The pages follow the H2S cards in card order; other cards have no page.
                    for (int i = 0, page = 0; i < hResBlob.Length && page < blobVisuals.Count; i++)
                    {
                        // With cards [another type, Retrofit, H2SModule], page 0 receives the
                        // Retrofit card's sub-module and page 1 receives the H2SModule card; the
                        // walk also stops once every page has been filled.
                        module = hResBlob[i];
                        switch (module.CardType)
                        {
                            case edbCardType.Retrofit:
                                ((UserControlIOResH2SModule)blobVisuals[page++]).RefreshOutput1(((IOCardDat_Retrofit)module).H2SModule);
                                break;
                            case edbCardType.H2SModule:
                                ((UserControlIOResH2SModule)blobVisuals[page++]).RefreshOutput1(module as IOCardDat_H2SModule);
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region <<  MENU  >>

        /// <summary>
        /// Adds the page at the end when state is true and it is missing, and removes it when state
        /// is false and it is present; a repeated call with the same state changes nothing.
        /// </summary>
        private void _setTabViewState(TabPage page, bool state)
        {
            int index = tabControl1.TabPages.IndexOf(page);
            if (state)
            {
                if (index < 0) tabControl1.TabPages.Add(page);
            }
            else
            {
                if (index >= 0) tabControl1.TabPages.Remove(page);
            }
        }

        #endregion

        /// <summary>
        /// Wraps the poll statistics control in a fill-docked page titled "Modbus Master"; the
        /// caller decides where to insert it.
        /// </summary>
        private TabPage createPollStats(int tabIndex, UserControlMasterPollStats ctrl)
        {
            ctrl.Dock = DockStyle.Fill;

            TabPage createPage = new TabPage();
            createPage.SuspendLayout();
            createPage.Controls.Add(ctrl);

            createPage.Location = new Point(0, 0);
            createPage.Name = "tabPageModbus";
            createPage.Size = new Size(881, 580);
            createPage.TabIndex = tabIndex;
            createPage.Text = "Modbus Master";
            createPage.UseVisualStyleBackColor = true;

            createPage.ResumeLayout();

            return createPage;
        }

        /// <summary>
        /// Builds a fill-docked page like createPollStats, but with white text and a name taken
        /// from the position the page will take. For example, the first module page is tabPage3
        /// when the Modbus tab is shown.
        /// </summary>
        private TabPage createTabPage(int tabIndex, UserControl ctrl, string text)
        {
            ctrl.Dock = DockStyle.Fill;

            TabPage createPage = new TabPage();
            createPage.SuspendLayout();
            createPage.Controls.Add(ctrl);

            createPage.ForeColor = Color.White;
            createPage.BackColor = Color.Transparent;
            createPage.Location = new Point(0, 0);
            createPage.Name = "tabPage" + tabIndex.ToString();
            createPage.Size = new Size(881, 580);
            createPage.TabIndex = tabIndex;
            createPage.Text = text;
            createPage.UseVisualStyleBackColor = true;

            createPage.ResumeLayout();

            return createPage;
        }

        private void removeTab(Control refCtrl)
        {
            if (refCtrl != null)
            {
                // The control is disposed whether or not a page holding it was found.
                int pos = findTabPageIndex(refCtrl);
                if (pos >= 0)
                    tabControl1.TabPages.RemoveAt(pos);
                refCtrl.Dispose();
            }
        }

        /// <summary>
        /// Returns the index of the first page that directly contains the control, or -1; controls
        /// nested deeper inside a page are not found.
        /// </summary>
        private int findTabPageIndex(Control refCtrl)
        {
            int i = 0;
            while (i < tabControl1.TabPages.Count)
            {
                foreach (Control ctrl in tabControl1.TabPages[i].Controls)
                    if (ctrl == refCtrl) return i;
                ++i;
            }
            return -1;
        }

        #region Windows Form Designer generated code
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
            tabPageAnnunciator = new TabPage();
            userControlIOResAnnunciator = new UserControlIOResAnnunciator();
            tabControl1 = new TabControl();
            tabPageAnalysisSequence = new TabPage();
            userControlAnalysisSequenceX1 = new UserControlAnalysisSequenceX();
            tabPageAnnunciator.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPageAnalysisSequence.SuspendLayout();
            SuspendLayout();
            // 
            // tabPageAnnunciator
            // 
            tabPageAnnunciator.Controls.Add(userControlIOResAnnunciator);
            tabPageAnnunciator.Location = new Point(4, 22);
            tabPageAnnunciator.Name = "tabPageAnnunciator";
            tabPageAnnunciator.Padding = new Padding(3);
            tabPageAnnunciator.Size = new Size(881, 580);
            tabPageAnnunciator.TabIndex = 0;
            tabPageAnnunciator.Text = "Annunciator Panel";
            tabPageAnnunciator.UseVisualStyleBackColor = true;
            // 
            // userControlIOResAnnunciator
            // 
            userControlIOResAnnunciator.BackColor = Color.Black;
            userControlIOResAnnunciator.Dock = DockStyle.Fill;
            userControlIOResAnnunciator.Location = new Point(3, 3);
            userControlIOResAnnunciator.Name = "userControlIOResAnnunciator";
            userControlIOResAnnunciator.Size = new Size(875, 574);
            userControlIOResAnnunciator.TabIndex = 0;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPageAnnunciator);
            tabControl1.Controls.Add(tabPageAnalysisSequence);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(889, 606);
            tabControl1.TabIndex = 0;
            // 
            // tabPageAnalysisSequence
            // 
            tabPageAnalysisSequence.Controls.Add(userControlAnalysisSequenceX1);
            tabPageAnalysisSequence.Location = new Point(4, 22);
            tabPageAnalysisSequence.Name = "tabPageAnalysisSequence";
            tabPageAnalysisSequence.Size = new Size(881, 580);
            tabPageAnalysisSequence.TabIndex = 1;
            tabPageAnalysisSequence.Text = "Analysis Sequence";
            tabPageAnalysisSequence.UseVisualStyleBackColor = true;
            // 
            // userControlAnalysisSequenceX1
            // 
            userControlAnalysisSequenceX1.BackColor = Color.Black;
            userControlAnalysisSequenceX1.Dock = DockStyle.Fill;
            userControlAnalysisSequenceX1.ForeColor = Color.WhiteSmoke;
            userControlAnalysisSequenceX1.Location = new Point(0, 0);
            userControlAnalysisSequenceX1.Name = "userControlAnalysisSequenceX1";
            userControlAnalysisSequenceX1.Size = new Size(881, 580);
            userControlAnalysisSequenceX1.TabIndex = 0;
            // 
            // FormDashboard
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Name = "FormDashboard";
            Size = new Size(889, 606);
            tabPageAnnunciator.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabPageAnalysisSequence.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
