/*
 * Handles the main window's startup, shutdown and user commands. When shown, it restores the saved
 * window geometry; it starts and stops the shared services in a fixed order; and it routes menu
 * items and picture-box toolbar clicks to file, connection and window actions. Most window
 * handlers ask showWindow whether a control of that type is already on screen, and build a new one
 * for addWindow only when it is not. Several handlers first ask Populate.checkIfPopoutOpen and
 * refuse with a message while a popout of that page exists. CommAPI.PortIsOnline and the loaded
 * application in iApp decide which paths run, and the custom maximize and minimize buttons keep
 * their own isMaximized flag alongside WindowState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.DeviceUI;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Hardware = Mibedor.Devices.Hardware;
using Mibedor.Devices.Communications;
using System.IO;

namespace Mibedor.ICE.MFC.Desktop
{
    partial class MainFormGC : Form
    {
        /// <summary>
        /// Runs once the form is first shown and applies the geometry held in initPt, initSz and
        /// initWindowState, replacing whatever placement the form had at construction.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            StartPosition = FormStartPosition.Manual;
            // The bounds are set while the form is still in its current state and the saved state
            // is applied afterwards, so a window restored as maximized returns to these bounds
            // when it is later set back to Normal.
            this.SetBounds(initPt.X, initPt.Y, initSz.Width, initSz.Height);
            this.WindowState = initWindowState;
            labelDeviceName.Text = "Offline";
            // DoEvents processes pending window messages, so the new bounds and the Offline label
            // are painted before OnShown returns.
            Application.DoEvents();
        }

        #region Service Initialization
        /// <summary>
        /// Reads saved preferences, then starts each service the main form depends on and wires
        /// their callbacks to this form's handlers.
        /// </summary>
        private void InitializeServices()
        {
            System.IO.Stream stream = FileSystem.OpenStream(FileSystem.UserPreferencesFilePath);
            // When OpenStream returns null, no preferences are read and the current
            // BaseUserPreferences values stay as they are.
            if (stream != null)
            {
                BaseUserPreferences.Read(stream);
                stream.Close();
            }
            // The hardware service is initialized first, then the file system, network discovery,
            // program logic and communications services; CommAPI receives this form and
            // updateCommProgress as its progress callback.
            Hardware.Service.Initialize();
            FileSystem.Initialize();
            NetDiscovery.Initialize();
            ProgramLogic.Initialize();
            CommAPI.Initialize(this, new CommOnProgressUpdate(updateCommProgress));
            // Connects the toolbar combo box to autocomplete over userPrompts; the delegate passed
            // here routes screen requests back to _onScreenRequest.
            MainFormServices.AutoCompleteInitialize
            (
                autoCompleteToolStripComboBox, userPrompts, new MainFormServices.OnScreenFormReques(_onScreenRequest)
            );
            // The edit-network-list drop-down is handed to the services as the place for the
            // network device list, and ConnNameChanged is pointed at onConnectionSelected so a
            // chosen connection name reaches this form.
            MainFormServices.SetNetworkDeviceList(editNetListToolStripMenuItem.DropDownItems);
            MainFormServices.ConnNameChanged = new MainFormServices.OnConnNameChanged(onConnectionSelected);
            // The interconnect is given the same updateCommProgress callback that CommAPI received
            // above.
            MFCInterconnect i = new MFCInterconnect(new CommOnProgressUpdate(updateCommProgress));
        }

        /// <summary>
        /// Writes the current preferences to the preferences file path first, then disposes the
        /// communications API and shuts down the file system and network discovery services.
        /// </summary>
        private void ShutdownServices()
        {
            System.IO.Stream stream = FileSystem.GetStream(FileSystem.UserPreferencesFilePath);
            BaseUserPreferences.Write(stream);
            stream.Close();
            CommAPI.Dispose();
            FileSystem.Shutdown();
            NetDiscovery.Shutdown();
        }
        #endregion

        #region Menu File Operations
        /// <summary>
        /// File &gt; Open, File &gt; From File and the folder toolbar picture all call the same
        /// _loadFromFile.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _loadFromFile();
        }
        
        private void saveToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            _saveToFile();
        }
        
        private void saveAsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            _saveAsToFile();
        }
        
        /// <summary>
        /// Forwards to writeSavedAppToAnalyzer; this handler adds no checks of its own.
        /// </summary>
        private void writeSavedAppToAnalyzerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            writeSavedAppToAnalyzer();
        }
        
        /// <summary>
        /// The Download menu item calls _uploadDevice, which is also what the upload toolbar button
        /// calls when the port is online.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _uploadDevice();
        }
        
        private void fromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _loadFromFile();            
        }

        /// <summary>
        /// The current device is unloaded first, so it is cleared even when offline. When offline,
        /// nothing is read. Unloading closes the port; the same connection is opened again.
        /// </summary>
        private void fromDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The port name is taken before unloadDevice runs, because ConnectAbrev needs it after
            // unloading has closed the port.
            string connection = CommAPI.PortCurrentName;
            unloadDevice();
            MainFormServices.ConnectAbrev(connection);
            if (CommAPI.PortIsOnline)
            {
                // Buttons are disabled before the read begins; onReadComplete is the completion
                // delegate handed to ReadFromDevice, and the second argument is null.
                tempDisableButtons();
                MainFormServices.ReadFromDevice(new MainFormServices.OnReadWriteComplete(onReadComplete), null);
            }
        }
        
        /// <summary>
        /// Offers every product in the hardware service's product list as a type of new file; a
        /// null or empty list shows an error box instead of the popup.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Discovery> allProducts = Hardware.Service.ProductList;
            if ((null == allProducts) || (allProducts.Count < 1))
            {
                MessageBox.Show(this, "No Device Libraries Available", "Device Load Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {   
                // Each Discovery is copied into a List<Object> because a List<Discovery> cannot be
                // passed where a List<Object> is expected.
                List<Object> allFileTypes = new List<Object>();
                for (int i = 0; i < allProducts.Count; ++i)
                {
                    Object fileType = allProducts[i];
                    allFileTypes.Add(fileType);
                }
                FileTypeSelect_Popup f = new FileTypeSelect_Popup(this, allFileTypes);
                Misc.CenterDialog(f);
            }
        }
        #endregion

        #region Menu

        /// <summary>
        /// Calls iApp.SyncClock with the PC's local time only while the port is online; when
        /// offline, the click does nothing.
        /// </summary>
        private void clockSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (true == CommAPI.PortIsOnline)
            {
                iApp.SyncClock(System.DateTime.Now);
            }
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreferencesPopup f = new PreferencesPopup(this);
            Misc.CenterDialog(f);
        }
        
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The PDF reader is created with the clicked menu item's text, and only when
            // showWindow reports that none is on screen; most window handlers below use this same
            // show-or-add step.
            bool onScreen = showWindow(typeof(UserControl_PDF_Reader));
            if (onScreen == false)
            {
                UserControl_PDF_Reader f = new UserControl_PDF_Reader(this, ((ToolStripMenuItem)sender).Text);
                addWindow(f);
            }
        }
        
        private void drawingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_DrawingsViewer));
            if (onScreen == false)
            {
                UserControl_DrawingsViewer f = new UserControl_DrawingsViewer(this, ((ToolStripMenuItem)sender).Text);
                addWindow(f);
            }
        }
        
        private void userAccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_UserAccess));
            if (onScreen == false)
            {
                // Unlike most pages, the user access control is constructed with no title
                // argument.
                UserControl_UserAccess f = new UserControl_UserAccess(this);
                addWindow(f);
            }
        }

        /// <summary>
        /// Creates a new blank application from the chosen Discovery; an argument that is not a
        /// Discovery is ignored. If an application is already loaded, the user must answer Yes
        /// because unsaved work may be lost; with nothing loaded, it goes ahead without asking. An
        /// open connection is closed first, then the application is created, EndAppUpdate is called
        /// on it, and loadDevice takes it over.
        /// </summary>
        private void FileTypeSelection_SubscribingMethod(Object disc)
        {
            Discovery d = disc as Discovery;
            if (null != d)
            {
                bool DoIt = true;
                if (null != this.iApp)
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to create a new device file? If you have not saved your current progress might be lost", "New File", MessageBoxButtons.YesNo);
                    if (result != DialogResult.Yes) DoIt = false;
                }
                if (DoIt == true)
                {
                    if (CommAPI.PortIsOnline == true)
                    {
                        disconnectFromDevice();
                    }
                    IDeviceApplication app = Hardware.Service.CreateApplication(d);
                    app.EndAppUpdate();
                    // The tick display format is set back to ss for every new file, whatever
                    // format was selected before.
                    BaseUserPreferences.TicksFormat = BaseUserPreferences.TicksDisplayFormat.ss;
                    loadDevice(app);
                }
                else 
                {
                    // Do Nothing
                }
            }
        }

        #region Menu - Connect
        /// <summary>
        /// Rebuilds the Connect menu's communication options each time the drop-down opens, passing
        /// the form's font and a Graphics from CreateGraphics, and then applies _updateMenuColors
        /// to the rebuilt items.
        /// </summary>
        private void connectToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            MainFormServices.PublishCommOptionsAbrev(connectToolStripMenuItem, this.Font, CreateGraphics());
            _updateMenuColors(connectToolStripMenuItem);
        }
        
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            disconnectFromDevice();            
        }
        
        private void clearScannedListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the scanned entries from the Connect menu without starting a new scan.
            NetDiscovery.ClearList(connectToolStripMenuItem.DropDownItems);
        }

        private void scanNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearAndScan();
        }
        
        private void addConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Network devices are added through MainFormServices; the list it fills is the
            // drop-down registered in InitializeServices.
            MainFormServices.AddNetworkDevice();
        }
        
        private void editNetListToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passed to ScanForDevices as its ScanNetComplete delegate in clearAndScan; it forwards to
        /// HandleDeviceArrivedEvent with this form.
        /// </summary>
        private void netScanDeviceArrived()
        {
            MainFormServices.HandleDeviceArrivedEvent(this);
        }

        /// <summary>
        /// The Connect menu's scanned entries are cleared before each scan starts, and
        /// netScanDeviceArrived receives the scan's callback.
        /// </summary>
        public void clearAndScan()
        {
            NetDiscovery.ClearList(connectToolStripMenuItem.DropDownItems);
            NetDiscovery.ScanForDevices(new NetDiscovery.ScanNetComplete(netScanDeviceArrived));
        }
        #endregion

        #region Menu - Config

        /// <summary>
        /// While a popout of the components page exists, the page cannot also be opened in the main
        /// panel, and the user is told to close the popout first; otherwise the usual show-or-add
        /// step runs.
        /// </summary>
        private void componentDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControlComponents));
            if (isOpen != true)
            {
                bool onScreen = showWindow(typeof(UserControlComponents));
                if (onScreen != true) addWindow(new UserControlComponents(this, ((ToolStripMenuItem)sender).Text));
            }
            else 
            {
                ShowPopupOpenError("Components");
            }
        }
        
        /// <summary>
        /// Same popout rule as the components page, applied to the timed events page.
        /// </summary>
        private void timedEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControlEvents));
            if (isOpen != true)
            {
                UserControlEvents f = new UserControlEvents(this, ((ToolStripMenuItem)sender).Text);
                bool onScreen = showWindow(typeof(UserControlEvents));
                if (onScreen != true) addWindow(f);
            }
            else 
            {
                ShowPopupOpenError("Timed Events");
            }
        }
        
        /// <summary>
        /// Same popout rule, applied to the alarm limits layout.
        /// </summary>
        private void alarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isOpen = Populate.checkIfPopoutOpen(this, typeof(tableLayoutAlarmLimits));
            if (isOpen != true)
            {
                bool onScreen = showWindow(typeof(tableLayoutAlarmLimits));
                if (onScreen != true) addWindow(new tableLayoutAlarmLimits(this, ((ToolStripMenuItem)sender).Text));
            }
            else 
            {
                ShowPopupOpenError("Alarms");
            }
        }
        #endregion

        #region Menu - Package

        /// <summary>
        /// Picks one of two calc select pages from the loaded application's discovery info. Major 7
        /// or higher with option code ISO uses the ISO page. For example, major 7 with ISO gives
        /// UserControl_CalcSelect_ISO, while major 6 with ISO, or major 8 with any other code,
        /// gives UserControlCalcSelect. Both branches apply the popout rule and show the same error
        /// text.
        /// </summary>
        private void calcSelectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if(iApp.DiscoveryInfo.Major >= 7 && iApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
            {
                bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControl_CalcSelect_ISO));
                if (isOpen != true)
                {
                    bool onScreen = showWindow(typeof(UserControl_CalcSelect_ISO));
                    if (onScreen != true) addWindow(new UserControl_CalcSelect_ISO(this, ((ToolStripMenuItem)sender).Text));
                }
                else ShowPopupOpenError("Calc Select");
            }
            else
            {
                bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControlCalcSelect));
                if (isOpen != true)
                {
                    bool onScreen = showWindow(typeof(UserControlCalcSelect));
                    if (onScreen != true) addWindow(new UserControlCalcSelect(this, ((ToolStripMenuItem)sender).Text));
                }
                else ShowPopupOpenError("Calc Select");
            }
        }
        
        /// <summary>
        /// Calc averages has no popout check and uses only the show-or-add step, as do the Modbus
        /// and system pages below.
        /// </summary>
        private void calcAveragesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlCalcAverage));
            if (onScreen != true) addWindow(new UserControlCalcAverage(this, ((ToolStripMenuItem)sender).Text));
        }
        
        /// <summary>
        /// Same popout rule, applied to the streams page.
        /// </summary>
        private void streamsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControlStreams));
            if (isOpen != true)
            {
                bool onScreen = showWindow(typeof(UserControlStreams));
                if (onScreen != true) addWindow(new UserControlStreams(this, ((ToolStripMenuItem)sender).Text));
            }
            else ShowPopupOpenError("Streams");            
        }
        
        private void ModbusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_UserModbus));
            if (onScreen != true) addWindow(new UserControl_UserModbus(this, ((ToolStripMenuItem)sender).Text));
        }

        /// <summary>
        /// Same popout rule for the input/output page; note that the error names it Hardware.
        /// </summary>
        private void inputOutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isOpen = Populate.checkIfPopoutOpen(this, typeof(UserControlHardware));
            if (isOpen != true)
            {
                bool onScreen = showWindow(typeof(UserControlHardware));
                if (onScreen != true) addWindow(new UserControlHardware(this, ((ToolStripMenuItem)sender).Text));
            }
            else ShowPopupOpenError("Hardware");
        }

        private void systemCfgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlSystem));
            // The system page constructor takes no title argument.
            if (onScreen != true) addWindow(new UserControlSystem(this));
        }
        #endregion

        #region Menu - Display

        private void displayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_DeviceDisplay));
            if (onScreen != true) addWindow(new UserControl_DeviceDisplay(this, ((ToolStripMenuItem)sender).Text));
        }
        #endregion

        /// <summary>
        /// pageName is inserted into the message; for example, Streams gives "You have to close the
        /// Streams popout window first."
        /// </summary>
        private void ShowPopupOpenError(String pageName)
        {
            MessageBox.Show("You have to close the " + pageName + " popout window first.", "Open Window Error");
        }
        #region Menu - System

        /// <summary>
        /// The calibration report, analysis report, log and chromatogram pages below have no popout
        /// check and use only the show-or-add step.
        /// </summary>
        private void toolStripMenuItem_CalReport_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlCalibrationReportDisplay));
            if (onScreen != true) addWindow(new UserControlCalibrationReportDisplay(this, ((ToolStripMenuItem)sender).Text));
        }

        private void toolStripMenuItem_AnalysisReport_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlAnalysisReportDisplay));
            if (onScreen != true) addWindow(new UserControlAnalysisReportDisplay(this, ((ToolStripMenuItem)sender).Text));
        }

        private void maintenanceLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_MaintenanceLogs));
            if (onScreen != true) addWindow(new UserControl_MaintenanceLogs(this, ((ToolStripMenuItem)sender).Text));
        }

        private void changeLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_ChangeLog));
            if (onScreen != true) addWindow(new UserControl_ChangeLog(this, ((ToolStripMenuItem)sender).Text));
        }

        private void alarmLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_AlarmLogs));
            if (onScreen != true) addWindow(new UserControl_AlarmLogs(this, ((ToolStripMenuItem)sender).Text));
        }

        private void chromatogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlChromatogramViewer));
            if (onScreen != true)
            {
                addWindow(new UserControlChromatogramViewer(this, ((ToolStripMenuItem)sender).Text));
            }
        }

        #endregion
        
        #region Menu - Help
        private void ArchivestoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each archive handler checks for its own control type, so only an existing instance
            // of that exact type is brought forward.
            bool onScreen = showWindow(typeof(UserControlArchives));
            if (onScreen != true) addWindow(new UserControlArchives(this, ((ToolStripMenuItem)sender).Text));
        }

        private void ToolStripMenuItem_Archives_Click(object sender, EventArgs e)
        {
            // This handler and archiveDisplayToolStripMenuItem_Click both open
            // UserControl_ArchivesPage, so once the page is on screen either item shows the same
            // instance.
            bool onScreen = showWindow(typeof(UserControl_ArchivesPage));
            if (onScreen != true) addWindow(new UserControl_ArchivesPage(this, ((ToolStripMenuItem)sender).Text));
        }

        private void toolStripMenuItem_ArchivesWindow_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_ArchivesWindow));
            if (onScreen != true) addWindow(new UserControl_ArchivesWindow(this, ((ToolStripMenuItem)sender).Text));
        }

        private void archiveDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_ArchivesPage));
            if (onScreen != true) addWindow(new UserControl_ArchivesPage(this, ((ToolStripMenuItem)sender).Text));
        }

        private void userArchivveSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_UserArchivesSetup));
            if (onScreen != true) addWindow(new UserControl_UserArchivesSetup(this, ((ToolStripMenuItem)sender).Text));

        }

        private void periodicSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_PeriodicSamp));
            if (onScreen != true) addWindow(new UserControl_PeriodicSamp(this, ((ToolStripMenuItem)sender).Text));
        }
        #endregion

        #region Button - Other
        /// <summary>
        /// The test window follows the same show-or-add step, titled by the clicked item's text.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_TestWindow1));
            if (onScreen != true) addWindow(new UserControl_TestWindow1(this, ((ToolStripMenuItem)sender).Text));
        }

        private void controlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControlControl));
            // The control page constructor takes no title argument.
            if (onScreen != true) addWindow(new UserControlControl(this));
        }

        /// <summary>
        /// Does the same as displayToolStripMenuItem_Click, so both items share one
        /// UserControl_DeviceDisplay instance once it exists.
        /// </summary>
        private void toolStripMenuItem_Display_Click(object sender, EventArgs e)
        {
            bool onScreen = showWindow(typeof(UserControl_DeviceDisplay));
            if (onScreen != true) addWindow(new UserControl_DeviceDisplay(this, ((ToolStripMenuItem)sender).Text));
        }

        /// <summary>
        /// Exits only after the user presses OK; the close toolbar picture exits without asking.
        /// </summary>
        private void exitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to proceed? This will close the application", "Do you want to proceed?", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                Application.Exit();
            }           
        }

        /// <summary>
        /// Closes the current file: every control in the panel is removed before the device is
        /// unloaded, then the status bar is reset and the menu states are recomputed.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panelOfUserControls.Controls.Clear();
            unloadDevice();
            resetStatusbar();
            setMenuStates();
        }
  
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The toolbar info picture opens the same AboutBox, centered on this form.
            AboutBox about = new AboutBox();
            Misc.CenterWindow(this, about);
        }
        #endregion
        #endregion
        private void showConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (null != IApp)
            {
            }
        }
        #region Picturebox Actions
        private void pictureBoxFolder_Click(object sender, EventArgs e)
        {
            _loadFromFile();
        }

        /// <summary>
        /// Hover and leave switch the folder picture between its brown and white images; each
        /// toolbar picture below has a similar pair of image handlers.
        /// </summary>
        private void pictureBoxFolder_OnHover(object sender, EventArgs e)
        {
            pictureBoxFolder.Image = Mibedor.ICE.MFC.Properties.Resources.NewFile_Test_TORRADOR_Brown;
        }

        private void pictureBoxFolder_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxFolder.Image = Mibedor.ICE.MFC.Properties.Resources.NewFile_Test_TORRADOR_White;
        }

        private void pictureBoxSave_Click(object sender, EventArgs e)
        {
            _saveToFile();
        }

        private void pictureBoxSave_OnHover(object sender, EventArgs e)
        {
            pictureBoxSave.Image = Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_Brown;
        }

        private void pictureBoxSave_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxSave.Image = Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_White;
        }

        private void pictureBoxConnect_Click(object sender, EventArgs e)
        {
            // Opens the connection popup with false; the upload button opens the same popup with
            // true when writing an offline config.
            ConnectPopup f = new ConnectPopup(this, false);
            Misc.CenterDialog(f);
        }

        private void pictureBoxConnect_OnHover(object sender, EventArgs e)
        {
            pictureBoxConnect.Image = Mibedor.ICE.MFC.Properties.Resources.Connect_TORRADOR_Brown;
        }

        private void pictureBoxConnect_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxConnect.Image = Mibedor.ICE.MFC.Properties.Resources.Connect_TORRADOR;
        }

        private void pictureBoxDisconnect_Click(object sender, EventArgs e)
        {
            disconnectFromDevice();
        }

        private void pictureBoxDisconnect_OnHover(object sender, EventArgs e)
        {
            pictureBoxDisconnect.Image = Mibedor.ICE.MFC.Properties.Resources.Disconnect_TORRADOR_Brown;
        }

        private void pictureBoxDisconect_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxDisconnect.Image = Mibedor.ICE.MFC.Properties.Resources.Disconnect_TORRADOR;
        }

        private void pictureBoxUpload_Click(object sender, EventArgs e)
        {
            // This if statement checks to see if the application is connected to a device.
            // If the application is not connected to a device, it will ask the user if they want to choose a device to send the current application too.
            // If the user says yes; The user will be forwarded to the ConnectPopup where the user can search for a device to send the current config too.
            // If the user says no; The MessageBox will close.
            if (CommAPI.PortIsOnline == false)
            {
                // With no application in iApp there is nothing to write, so an error box is shown
                // in place of the connection popup.
                if (iApp != null)
                {
                    DialogResult result = MessageBox.Show("You are about to write an offline config\n\nThis will write the current offline config onto a device, if you want to proceed, select the device you want to write to.\n\n", "Write Offline Config to Device?", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        ConnectPopup f = new ConnectPopup(this, true);
                        Misc.CenterDialog(f);
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    MessageBox.Show("A file needs to be loaded before it can be written to a device.", "Error");
                }
            }
            else
            {
                // When online, _uploadDevice runs without any confirmation prompt.
                _uploadDevice();
            }
        }

        private void pictureBoxUpload_OnHover(object sender, EventArgs e)
        {
            pictureBoxUpload.Image = Mibedor.ICE.MFC.Properties.Resources.Upload_TORRADOR_Brown;
        }

        private void pictureBoxUpload_OnLeave(object sender, EventArgs e)
        {
            pictureBoxUpload.Image = Mibedor.ICE.MFC.Properties.Resources.Upload_TORRADOR;
        }

        /// <summary>
        /// Uses the chromatogram menu item's Enabled state as the gate. When it is enabled, the
        /// viewer is shown or added, titled by the picture box's Text. When it is disabled,
        /// isAccessLvlCompatable on that menu item picks the message: an incompatible access level
        /// gives Access Denied, and otherwise the user is told to connect or open a file.
        /// </summary>
        private void pictureBoxChart_Click(object sender, EventArgs e)
        {
            if (chromatogramToolStripMenuItem.Enabled == true)
            {
                bool onScreen = showWindow(typeof(UserControlChromatogramViewer));
                if (onScreen != true)
                {
                    UserControlChromatogramViewer f = new UserControlChromatogramViewer(this, ((PictureBox)sender).Text);
                    addWindow(f);
                }
            }
            else
            {
                bool isAccessCompatable = isAccessLvlCompatable(chromatogramToolStripMenuItem);
                if (isAccessCompatable == false)
                {
                    MessageBox.Show("You do not have the required access level to proceed with this action.", "Access Denied");
                }
                else
                {
                    MessageBox.Show("You must connect to a device or open a config file first.", "Not Connected Error");
                }
            }
        }

        private void pictureBoxChart_OnHover(object sender, EventArgs e)
        {
            pictureBoxChart.Image = Mibedor.ICE.MFC.Properties.Resources.Chromatogram_TORRADOR_Brown;
        }

        private void pictureBoxChart_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxChart.Image = Mibedor.ICE.MFC.Properties.Resources.Chromatogram;
        }

        private void pictureBoxInfo_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            Misc.CenterWindow(this, about);
        }

        private void pictureBoxInfo_OnHover(object sender, EventArgs e)
        {
            pictureBoxInfo.Image = Mibedor.ICE.MFC.Properties.Resources.HelpIcon_TORRADOR_Brown;
        }

        private void pictureBoxInfo_OnMouseLeave(object sender, EventArgs e)
        {
            pictureBoxInfo.Image = Mibedor.ICE.MFC.Properties.Resources.HelpIcon_TORRADOR;
        }

        /// <summary>
        /// Exits at once, unlike the Exit menu item, which asks for confirmation first.
        /// </summary>
        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void Button_Maximize_Click(object sender, EventArgs e)
        {
            maximizeWindowFunctionality();
        }
        #endregion

        /// <summary>
        /// A custom maximize toggled by isMaximized rather than WindowState. Maximizing takes the
        /// size from the working area of the screen holding the form's handle, which leaves out
        /// taskbars, and moves the form to the top-left of the current screen's bounds. For
        /// example, a 1920x1080 screen with a 40-pixel bottom taskbar gives a 1920x1040 form at
        /// that screen's origin. Restoring sets a fixed 1100x700 size and Normal state, then
        /// centers the form.
        /// </summary>
        private void maximizeWindowFunctionality()
        {
            if (isMaximized == false) // The window is not maximized
            {
                // Layout is suspended so the move and resize are laid out once, when ResumeLayout
                // runs.
                this.SuspendLayout();
                Rectangle workingRectangle = Screen.FromHandle(this.Handle).WorkingArea;
                // Only the working area's size is used below, so its location is zeroed here.
                workingRectangle.Location = new Point(0, 0);
                Screen screen = Screen.FromControl(this);
                this.Location = new Point(screen.Bounds.Location.X, screen.Bounds.Location.Y);
                Size panelSize = new Size(workingRectangle.Width, workingRectangle.Height);
                this.Size = panelSize;
                isMaximized = true;
                this.ResumeLayout();
            }
            else // The window is maximized
            {
                this.SuspendLayout();
                this.Size = new Size(1100, 700);
                this.WindowState = FormWindowState.Normal;
                isMaximized = false;
                this.CenterToScreen();
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Turns size changes into window-state notices. OnWindowStateChanged is raised, and
        /// WinLastState updated, only when WindowState differs from the last value seen. For
        /// example, going from Minimized to Normal raises it once, while dragging the edge of a
        /// Normal window raises nothing.
        /// </summary>
        private void onSizeChanged(object sender, EventArgs e)
        {
            if (WindowState != WinLastState)
            {
                WinLastState = WindowState;
                OnWindowStateChanged(e); // normal minimized maximized
            }
        }

        /// <summary>
        /// Only a change to Normal raises the restore-minimized-screen callback; changes to
        /// Minimized or Maximized raise nothing here.
        /// </summary>
        protected void OnWindowStateChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                TORRADOR_Callbacks.Raise_RestoreMinimizedScreenEvent();
            }
        }

        /// <summary>
        /// Toggles minimizing: a minimized form goes back to Normal, and any other form is
        /// minimized. isMaximized is left unchanged, so the custom maximize button keeps its
        /// earlier view of the form.
        /// </summary>
        private void pictureBoxMinimize_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                if (isMaximized == true)
                {
                    this.WindowState = FormWindowState.Minimized;
                    this.WindowState = FormWindowState.Minimized;
                }
                else
                {
                    this.WindowState = FormWindowState.Minimized;
                }
            }
            else this.WindowState = FormWindowState.Normal;
        }
    }
}
