/*
 * Connects the main form to a gas-chromatograph device, loads its application into the UI, and
 * switches the pages shown in a single panel. A chosen connection goes through
 * onConnectionSelected to one of two reads: a password-record read for offline configuration, or a
 * full device read. loadDevice then normalises the application's sections (periodic sampling, an
 * IO channel, the lockout block, monitored events and per-analysis lock setpoints) and, when
 * online, starts the password dialogs. Pages open through showWindow, which reuses an existing
 * page of the requested type, and addWindow, which docks and fronts a new one. iApp, UserAccess
 * and IApp.DevicePasswordInfo are shared by these methods and are cleared together on disconnect.
 */
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.IO;
using System.Windows.Forms;
using UserAccess = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.UserAccess;
using static Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums;
using Popups = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;

namespace Mibedor.ICE.MFC.Desktop
{
    internal partial class MainFormGC : Form
    {
        #region Common Form Code

        /// <summary>
        /// Pairs each of the seven toolbar picture boxes with its own hover and leave handlers.
        /// Each += adds another delegate, so calling this method a second time would make every
        /// handler run twice per mouse event.
        /// </summary>
        void iconHookups()
        {
            pictureBoxFolder.MouseEnter += new EventHandler(this.pictureBoxFolder_OnHover);
            pictureBoxFolder.MouseLeave += new EventHandler(this.pictureBoxFolder_OnMouseLeave);

            pictureBoxSave.MouseEnter += new EventHandler(this.pictureBoxSave_OnHover);
            pictureBoxSave.MouseLeave += new EventHandler(this.pictureBoxSave_OnMouseLeave);

            pictureBoxUpload.MouseEnter += new EventHandler(this.pictureBoxUpload_OnHover);
            pictureBoxUpload.MouseLeave += new EventHandler(this.pictureBoxUpload_OnLeave);

            pictureBoxConnect.MouseEnter += new EventHandler(this.pictureBoxConnect_OnHover);
            pictureBoxConnect.MouseLeave += new EventHandler(this.pictureBoxConnect_OnMouseLeave);

            pictureBoxDisconnect.MouseEnter += new EventHandler(this.pictureBoxDisconnect_OnHover);
            pictureBoxDisconnect.MouseLeave += new EventHandler(this.pictureBoxDisconect_OnMouseLeave);

            pictureBoxChart.MouseEnter += new EventHandler(this.pictureBoxChart_OnHover);
            pictureBoxChart.MouseLeave += new EventHandler(this.pictureBoxChart_OnMouseLeave);

            pictureBoxInfo.MouseEnter += new EventHandler(this.pictureBoxInfo_OnHover);
            pictureBoxInfo.MouseLeave += new EventHandler(this.pictureBoxInfo_OnMouseLeave);
        }


        private void pictureBox_MouseEnter(object sender, EventArgs e) { }

        private void pictureBox_MouseLeave(object sender, EventArgs e) { }

        /// <summary>
        /// Status-bar handlers share one pattern: act only while the port is online and the clicked
        /// control is allowed at the current access level. A page of the target type that already
        /// exists is reused through showWindow, and only when none exists is a new one created and
        /// added.
        /// </summary>
        private void button_StatusBarAlarm_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(button_StatusBarAlarm))
            {
                if (!showWindow(typeof(UserControl_AlarmLogs)))
                    addWindow(new UserControl_AlarmLogs(this, "Alarm Log"));
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one checks neither the connection nor the access level,
        /// so the user-access page can be opened at any time.
        /// </summary>
        private void toolstripStatusLbl_AccessLvl_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.UserControl_UserAccess)))
            {
                addWindow(new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.UserControl_UserAccess(this));
            }
        }
        private void labelDeviceName_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(labelDeviceName))
            {
                if (!showWindow(typeof(UserControlSystem)))
                    addWindow(new UserControlSystem(this));
            }
        }
        /// <summary>
        /// This label and the next-stream label open the same Streams page, and showWindow matches
        /// by type, so only one Streams page is ever in the panel.
        /// </summary>
        private void toolStripStatusLabelStream1Dat_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(toolStripStatusLabelStream1Dat))
            {
                if (!showWindow(typeof(UserControlStreams)))
                    addWindow(new UserControlStreams(this, "Streams"));
            }
        }

        /// <summary>
        /// This label and the analysis-time label both lead to the single Timed Events page.
        /// </summary>
        private void toolStripStatusLabelCycleTm1Dat_Click_1(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(toolStripStatusLabelCycleTm1Dat))
            {
                if (!showWindow(typeof(UserControlEvents)))
                    addWindow(new UserControlEvents(this, "Timed Events"));
            }
        }

        private void toolStripStatusLabelNext1Dat_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(toolStripStatusLabelNext1Dat))
            {

                if (!showWindow(typeof(UserControlStreams)))
                    addWindow(new UserControlStreams(this, "Streams"));
            }
        }

        private void toolStripStatusLabelAnalysisTm1Dat_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline && isAccessLvlCompatable(toolStripStatusLabelAnalysisTm1Dat))
            {

                if (!showWindow(typeof(UserControlEvents)))
                    addWindow(new UserControlEvents(this, "Timed Events"));
            }
        }


        /// <summary>
        /// Does nothing when the port is already offline.
        /// </summary>
        public void disconnectFromDevice()
        {
            if (CommAPI.PortIsOnline)
            {
                // Delegates built on the same method and instance compare equal, so a new delegate
                // can stand for the one registered earlier.
                if (iApp != null)
                    iApp.RemoveCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCodeDataUIpdate));
                // The port is closed only when ConvertToOfflineConfig returns true. The UI reset
                // below runs either way.
                if (ConvertToOfflineConfig())
                    CommAPI.PortClose();

                // Dropping every page means showWindow cannot find a stale page from this device
                // once the next connection opens.
                panelOfUserControls.Controls.Clear();
                UserAccess = null;   //remove device password info
                IApp.DevicePasswordInfo = null;
                // Menus and the status bar are refreshed after the credentials are cleared, so
                // they show the disconnected state.
                setMenuStates();
                resetStatusbar();
            }
        }

        /// <summary>
        /// Both branches close any open port, connect by name through ConnectAbrev, and carry on
        /// only if the port actually came online. The offline-configuration branch keeps the loaded
        /// application, because iApp supplies the key and link for its password read. The normal
        /// branch unloads the application first.
        /// </summary>
        private void onConnectionSelected(string name, bool isOfflineConfig)
        {
            if (isOfflineConfig)
            {
                if (iApp != null)
                {
                }

                if (CommAPI.PortIsOnline)
                    CommAPI.PortClose();

                MainFormServices.ConnectAbrev(name);

                if (CommAPI.PortIsOnline)
                {
                    // Buttons are disabled and progress is shown before the request starts, and
                    // both stay that way until its callback runs.
                    tempDisableButtons();

                    showProgress = true;
                    // Only the password record is read here. Its bytes reach
                    // offlineWrite_Callback.
                    uint passKey = iApp.CreateKey(76u, 512u);
                    CommAPI.Read(iApp.Link, "NA", passKey, (ushort)52, offlineWrite_Callback);
                }
            }
            else
            {
                if (iApp != null)
                {
                    unloadDevice();
                }

                if (CommAPI.PortIsOnline)
                    CommAPI.PortClose();

                MainFormServices.ConnectAbrev(name);

                if (CommAPI.PortIsOnline)
                {
                    tempDisableButtons();

                    showProgress = true;
                    // The full device read finishes in onReadComplete.
                    MainFormServices.ReadFromDevice(onReadComplete, null);
                }
            }
        }

        /// <summary>
        /// On success, the stream is parsed into a Password that becomes the shared
        /// DevicePasswordInfo and the basis of a new UserAccess. A passwordless device gets the
        /// saved file uploaded at once and Technician access. Any other configuration opens a
        /// password popup whose result arrives in offlineConfigPassEntry_Callback. A failed read
        /// disconnects. A parsing exception only reports the error and leaves the port open.
        /// </summary>
        private void offlineWrite_Callback(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                try
                {
                    Password pass = new Password(1234567u, stream);
                    if (pass != null)
                    {
                        IApp.DevicePasswordInfo = pass;

                        UserAccess entryAllowedCheck = new UserAccess(IApp);
                        UserAccess = entryAllowedCheck;
                        PasswordConfiguration passwordConfig = entryAllowedCheck.GetUserPasswordConfig();
                        if (passwordConfig == LocalEnums.PasswordConfiguration.Passwordless)
                        {
                            // The upload runs before the access level is set to Technician.
                            _uploadDevice_SavedFile(onWriteOrPgmCmpl_WriteSavedApp, iApp);
                            UserAccess.SetUserAccessLevel(AccessLevel.Technician);
                        }
                        else
                        {
                            SetPasswordDelegate del = offlineConfigPassEntry_Callback;
                            Popups.UC_PasswordEntry passEntry = new Popups.UC_PasswordEntry(this, del, PasswordAction.OfflinePassEntry, pass);
                            Misc.CenterDialog(passEntry);
                        }
                    }
                }
                catch (Exception ex)
                {
                    XPlatformInterconnect.PostException(ex, true);
                    MessageBox.Show("The application was unable to read connect to the device", "Connection Error");
                }
            }
            else
            {
                MessageBox.Show("The application was unable to read connect to the device", "Connection Error");
                disconnectFromDevice();
            }
        }

        /// <summary>
        /// On success, the saved application is uploaded with the current iApp. On failure, only a
        /// message is shown and the connection stays open.
        /// </summary>
        private void offlineConfigPassEntry_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                _uploadDevice_SavedFile(onWriteOrPgmCmpl_WriteSavedApp, iApp);
            }
            else
            {
                MessageBox.Show("Access Denied", "Error");
            }
        }

        /// <summary>
        /// Bring a user control of the given type to the front if the panel already holds one
        /// </summary>
        /// <param name="winType">type of user control</param>
        /// <returns>true if a user control of that type is already in the panel</returns>
        public bool showWindow(Type winType)
        {
            // An empty panel falls straight through to false, so the caller adds a new page.
            if (panelOfUserControls.Controls.Count > 0)
            {
                for (int i = 0; i < panelOfUserControls.Controls.Count; i++)
                {
                    if (panelOfUserControls.Controls[i].GetType().Equals(winType))
                    {
                        // Controls[0] is the page currently on top, because WinForms BringToFront
                        // moves a control to index 0. That page's ValidateBeforeLeaving decides
                        // whether the switch happens. If validation fails, or the top control is
                        // not a GCUserControl, nothing moves, yet true is still returned so the
                        // caller does not add a duplicate.
                        if (panelOfUserControls.Controls[0] is GCUserControl)
                            if (((GCUserControl)panelOfUserControls.Controls[0]).ValidateBeforeLeaving())
                            {
                                panelOfUserControls.Controls[i].BringToFront();

                                // After BringToFront the requested page sits at index 0, so this
                                // reads the newly shown page and lets it refresh through
                                // OnShowing.
                                var ctrl = panelOfUserControls.Controls[0] as GCUserControl;

                                if (ctrl != null)
                                {
                                    ctrl.OnShowing();
                                }
                            }
                        // True means a page of the requested type exists, whether or not it was
                        // brought forward.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Bring a user control of the given type to the front if the panel already holds one
        /// </summary>
        /// <param name="winType">type of user control</param>
        /// <param name="win">not used</param>
        /// <returns>true if a user control of that type is already in the panel</returns>
        public bool showWindow(Type winType, GCUserControl win)
        {
            if (panelOfUserControls.Controls.Count > 0)
            {
                for (int i = 0; i < panelOfUserControls.Controls.Count; i++)
                {
                    //if the same user control already exists in the panel - bring to front
                    if (panelOfUserControls.Controls[i].GetType().Equals(winType))
                    {
                        // Same search and validation as the one-argument overload, except that the
                        // fronted page does not receive OnShowing.
                        if (panelOfUserControls.Controls[0] is GCUserControl)
                            if (((GCUserControl)panelOfUserControls.Controls[0]).ValidateBeforeLeaving())
                                panelOfUserControls.Controls[i].BringToFront();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Add's a control to the panel where the user controls are being populated
        /// </summary>
        /// <param name="ctrl">Control to add</param>
        public void addWindow(Control ctrl)
        {
            //Validate the current user control before switching away from it
            if (panelOfUserControls.Controls.Count > 0)
                if (panelOfUserControls.Controls[0] is GCUserControl)
                    ((GCUserControl)panelOfUserControls.Controls[0]).ValidateBeforeLeaving();
            // Unlike in showWindow, the validation result does not gate anything here: the new
            // control is added even if the current page fails. Docking it to fill and bringing it
            // to front puts it at index 0, so later calls treat it as the current page.
            panelOfUserControls.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
            ctrl.BringToFront();

            if (ctrl is GCUserControl)
            {
                var winView = ctrl as GCUserControl;
                // OnShowing runs only after the control is docked and on top.
                winView.OnShowing();
            }
        }

        /// <summary>
        /// Any loaded application is unloaded before the type and version checks. An object that is
        /// not an IDeviceApplication with link class and discovery major of at least 5 therefore
        /// leaves no device loaded, and only the menu states are refreshed. The section edits below
        /// run in order on the accepted application.
        /// </summary>
        private void loadDevice(object obj)
        {
            if (iApp != null)
                unloadDevice();

            if (obj is IDeviceApplication)
                if ((int)((IDeviceApplication)obj).Link.Class >= 5)
                    if (((IDeviceApplication)obj).DiscoveryInfo.Major >= 5)
                {
                    iApp = obj as IDeviceApplication;

                    iApp.SetListener(new Mibedor.Devices.OnFieldValueChanged(_onFieldValueChanged));

                    setUpPivotTable();

                    // Populate receives the application before the Populate.Validate and lockout
                    // helpers further down run against IApp.
                    Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Populate.SetApplication(iApp);

                    // Each object implementing IEventTrap is bound to the system event at its own
                    // EventIndex.
                    var iEventTraps = Devices.Hardware.Service.FindInterfacedObjects(iApp, typeof(IEventTrap));
                    foreach (IEventTrap iTrap in iEventTraps)
                        iTrap.EventFlagGenerator = iApp.GetSystemEvent(iTrap.EventIndex);

                    // Keeps only sampling entries whose variable is valid, that wait for
                    // EndOfAnalysis, and that clear on an Interval event whose IndexOf is 19, 20,
                    // 21 or 22. Every other entry is removed. After each RemoveAt, i is
                    // decremented because the next entry slides into slot i. For example, if entry
                    // 0 is removed, i becomes -1, the loop increments it to 0, and the former
                    // entry 1 is examined next.
                    IPeriodSamples isection = iApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                    for (int i = 0; i < isection.Array.Count; i++)
                    {
                        if (isection.Array[i].Variable.IsValid &&
                            isection.Array[i].WaitFor.EventFlagGenerator != null &&
                            isection.Array[i].WaitFor.EventFlagGenerator.Event == edbClassification.EndOfAnalysis &&
                            isection.Array[i].ClearOn.EventFlagGenerator != null &&
                            isection.Array[i].ClearOn.EventFlagGenerator.Event == edbClassification.Interval)
                        {
                            if (isection.Array[i].ClearOn.EventFlagGenerator.IndexOf != 19 &&
                                isection.Array[i].ClearOn.EventFlagGenerator.IndexOf != 20 &&
                                isection.Array[i].ClearOn.EventFlagGenerator.IndexOf != 21 &&
                                isection.Array[i].ClearOn.EventFlagGenerator.IndexOf != 22)
                            {
                                isection.Array.RemoveAt(i);
                                i--;
                            }
                        }
                        else
                        {
                            isection.Array.RemoveAt(i);
                            i--;
                        }
                    }

                    Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Populate.Validate(IApp);
                    createFixedCalTables();

                    createFixedEventTables();

                    checkForContFlags();
                    VariableSelect.SetApplication(iApp);

                    // A diagram set with no UI element diagrams is treated as needing setup. A
                    // baseline product is created now, and a lockout block is created below.
                    ILogicDiagrams ld = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
                    setupLockoutBloc = false;
                    if (ld.UIElementDiagrams.Count == 0)
                    {
                        setupLockoutBloc = true;

                        Hybrid.CreateBaselineProduct(DeviceContext.GasChromatograph, iApp);
                    }

                    // IO channel 38 must be a frequency input
                    IApplicationIO ioSection = iApp[Mibedor.Devices.SectionCode.Setup_IOChannels] as IApplicationIO;
                    IIOChannel freqChannel = ioSection[38];
                    // ToggleIOType is called only when the type differs, so a channel already set
                    // to Frequency is left unchanged.
                    if (freqChannel.IOType != edbChannelType.Frequency)
                        ioSection.ToggleIOType(38);

                    MainFormGC.LockoutScanHandler lckHndlr = new LockoutScanHandler(this);
                    // The code passed to the lockout handler is overwritten in both branches. It
                    // is either the fixed code used right after creating the block or whatever
                    // Populate.IsLockoutBlockSetup reports for an existing block.
                    int LckBlckSetup = 0xff;
                    if (setupLockoutBloc)
                    {
                        // Lockout Block Setup Creates AnlzrSafeLock (Discrete Out) and GCLockBlk (LogicDiag)
                        Hybrid.CreateLockoutBlock(DeviceContext.GasChromatograph, iApp);
                        LckBlckSetup = 103;
                    }
                    else
                    {
                        LckBlckSetup = Populate.IsLockoutBlockSetup(IApp);
                        // When the handler accepts the existing block, the lockout sub gate's
                        // second input lead is wired to the Ok2Run setpoint. This step is skipped
                        // if the gate is not found.
                        if (lckHndlr.CheckLckoutBlckSetup(LckBlckSetup))
                        {
                            // Find Setpoint Ok2Run
                            IVariableAttribute vOk2Run = Populate.GetSetpoint(iApp);
                            // Find the Lockout Sub Gate
                            ILogicGate lckSubgate = Populate.GetLockoutLogicSubGate(iApp);
                            if (lckSubgate != null)
                            {
                                lckSubgate.InputLeads[1].Variable = vOk2Run;
                            }
                        }

                    }

                    // Ok2RunDOindex is the index of the first discrete output named exactly
                    // AnlzrSafeLock, or stays -1 if none has that name.
                    IDiscreteOuts OutputsSection = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                    int Ok2RunDOindex = -1;
                    for (int ioIndx = 0; ioIndx < OutputsSection.DiscreteOutputs.Count; ioIndx++)
                    {
                        IDiscreteOut output = OutputsSection.DiscreteOutputs[ioIndx];
                        if (output.Name == "AnlzrSafeLock")
                        {
                            Ok2RunDOindex = ioIndx;
                            break;
                        }
                    }

                    IHybridAnalyses ISec7Analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

                    bool lockoutSetupNeedsEdit = scannStreamsForLockoutSetup(Ok2RunDOindex);  //determines if the flag lockout setup is some how messed up

                    // The handler acts only when SetupLockoutBlockReq accepts the code chosen
                    // above.
                    if (lckHndlr.SetupLockoutBlockReq(LckBlckSetup))
                    {
                        lckHndlr.Handle(LckBlckSetup);
                    }

                    // Every analysis then has its lock and unlock settings rewritten to point at
                    // the AnlzrSafeLock output.
                    changeAllStreamsLockoutSetup(ISec7Analyses);

                    // Setup Default Key
                    IGraphicDisplay icontrol = IApp[SectionCode.Setup_Display] as IGraphicDisplay;
                    // The display's top button is set to Halt on every load.
                    icontrol.TopButton = Mibedor.Devices.edbButtonFunction.Halt;

                    // Guarantees one Interval event with IndexOf 24 and one Continuous event in
                    // the monitored events. Each is appended only when a search finds none, so
                    // reloading the same application adds no duplicates.
                    IMonitoredEvents ISec5GrfE = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    bool foundIval = false;
                    for (int ifind = 0; ifind < ISec5GrfE.Array.Count; ifind++)
                    {
                        ISystemEvent mevent = ISec5GrfE.Array[ifind];
                        if (mevent.Event == edbClassification.Interval)
                        {
                            if (((Generator)mevent).IndexOf == 24)
                            {
                                foundIval = true;
                                break;
                            }
                        }
                    }
                    if (!foundIval)
                    {
                        ISystemEvent mevent = ISec5GrfE.Array.Add() as ISystemEvent;
                        mevent.Event = edbClassification.Interval;
                        ((Generator)mevent).IndexOf = 24;
                    }
                    bool foundCont = false;
                    for (int ifind = 0; ifind < ISec5GrfE.Array.Count; ifind++)
                    {
                        ISystemEvent mevent = ISec5GrfE.Array[ifind];
                        if (mevent.Event == edbClassification.Continuous)
                        {
                            foundCont = true;
                            break;
                        }
                    }
                    if (!foundCont)
                    {
                        ISystemEvent mevent = ISec5GrfE.Array.Add() as ISystemEvent;
                        mevent.Event = edbClassification.Continuous;
                    }

                    IProductStreams productStreams = IApp[SectionCode.Setup_Streams] as IProductStreams;
                    // Streams and analyses are paired by position, so analysis n is read against
                    // product stream n. For calibration streams, the two WaitFor entries end up
                    // with the same Secondary. If the second entry's EventIndex is not 0xff, the
                    // first entry copies from the second. Otherwise the second copies from the
                    // first.
                    for (int ane = 0; ane < ISec7Analyses.Array.Count; ane++)
                    {
                        IProductStream instStr = productStreams.Array[ane];
                        IHybridAnalysis anInst = ISec7Analyses.Array[ane];
                        int i2ndElmnt = anInst.WaitFor[1].EventIndex;
                        if (instStr.StrType == edbProductStreamType.Calibration)
                        {
                            if (i2ndElmnt != 0xff)
                            {
                                anInst.WaitFor[0].Secondary = anInst.WaitFor[1].Secondary;
                            }
                            else
                            {
                                anInst.WaitFor[1].Secondary = anInst.WaitFor[0].Secondary;
                            }
                        }
                    }
                    // When online and password protection is enabled, SinglePoint and MultiLevel
                    // configurations open the login popup, and any other configuration grants
                    // Technician access directly. When protection is disabled, an informational
                    // popup leads to continueToPassConfig_Callback.
                    if (CommAPI.PortIsOnline)
                    {
                        if (IApp.DevicePasswordInfo.IsPasswordProtectEnabled)
                        {
                            UserAccess = new UserAccess(IApp);
                            PasswordConfiguration passwordConfig = UserAccess.GetUserPasswordConfig();

                            if (passwordConfig == PasswordConfiguration.SinglePoint ||
                                passwordConfig == PasswordConfiguration.MultiLevel)
                            {
                                // Only have the Password Entry Dialog open here by default
                                SetPasswordDelegate del = passwordEntry_Callback;
                                Popups.UC_PasswordEntry passEntry = new Popups.UC_PasswordEntry(this, del, PasswordAction.LogIn);
                                Misc.CenterDialog(passEntry);
                            }
                            else
                            {
                                UserAccess.SetUserAccessLevel(AccessLevel.Technician);
                            }
                        }
                        else
                        {
                            PassConfigContinueDel del = continueToPassConfig_Callback;
                            Popups.UC_PasswordConfigInform passEntry = new Popups.UC_PasswordConfigInform(this, del);
                            Misc.CenterDialog(passEntry);
                        }
                    }

                }
            // Runs whether or not the object was accepted as a device.
            setMenuStates();
        }

        //Method that scanns thru the analysis streams and changes whats in them to be consistant with the hybrid upgrade (12.19.18)
        private bool scannStreamsForLockoutSetup(int Ok2RunDOindex)
        {
            IHybridAnalyses ISec7Analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            bool EditLockAnlzSafelock = false;
            for (int ian = 0; ian < ISec7Analyses.Array.Count; ian++)
            {
                IHybridAnalysis instAnlsys = ISec7Analyses.Array[ian];
                IVariableAttribute var = null;
                if (instAnlsys.LockValue.IsValid == false)
                {
                    EditLockAnlzSafelock = true;
                    break;
                }
                ICoreResultsE coreResults = iApp[SectionCode.Results_Core_System] as ICoreResultsE;
                IDeviceObject[] coreResultsObjAry = coreResults.GetActiveChildren();
                bool DOForLckExist = false;
                for (int ind = 0; ind < coreResultsObjAry.Length; ind++)
                {
                    // The lookup starts with child 32 of the core results object with ID 67 named
                    // Discrete Outputs. When that child is not named AnlzrSafeLock, the other
                    // children are searched by name instead.
                    if (coreResultsObjAry[ind].ObjectID == 67 && coreResultsObjAry[ind].ObjectName == "Discrete Outputs")
                    {
                        IDeviceObject iObj = coreResultsObjAry[ind].Children[32];
                        var = iApp.CreateVariableAttribute(coreResults.Section, iObj);
                        var.ToString();
                        if (iObj.ObjectName != "AnlzrSafeLock")
                        {
                            for (int retries = 0; retries < 2; retries++)
                            {
                                if (!DOForLckExist)
                                    DOForLckExist = findAnlzrSafeLock(ref iObj, coreResultsObjAry, ind);
                                else break;
                            }
                            // The variable is rebuilt only when a match was found. Otherwise it
                            // still refers to child 32.
                            if (DOForLckExist)
                            {
                                var = iApp.CreateVariableAttribute(coreResults.Section, iObj);
                            }
                        }
                        else DOForLckExist = true;
                        break;
                    }
                }
                // Counts as already configured only when an AnlzrSafeLock output exists in the
                // setup section, its located variable equals LockValue, and the core results
                // contain it.
                if ((Ok2RunDOindex != -1 && var.Equals(instAnlsys.LockValue)) && DOForLckExist) //stream already has something there
                {
                    // Setpoint locators are compared in serialized form: ConvertToUInt(1f) is the
                    // stored form of 1.0, and ConvertToUInt(0f) is the stored form of 0.0.
                    if (instAnlsys.LockEval == edbSetpointEvaluation.GreaterThanOrEqual &&
                        instAnlsys.LockSetpoint.Attribute == iApp.GetAttributes(edbDataTypeCode.FixedFloat) &&
                        instAnlsys.LockSetpoint.Locator == Devices.Utilities.Serialization.ConvertToUInt(1f) &&
                        instAnlsys.UnlockEval == edbSetpointEvaluation.LessThanOrEqual &&
                        instAnlsys.UnlockSetpoint.Attribute == iApp.GetAttributes(edbDataTypeCode.FixedFloat) &&
                        instAnlsys.UnlockSetpoint.Locator == Devices.Utilities.Serialization.ConvertToUInt(0f) &&
                        instAnlsys.UnlockValue.Equals(var))
                    {
                        //don't need to change anything
                    }
                    else
                    {
                        //Somewhow change
                        EditLockAnlzSafelock = true;
                    }
                }
                else
                {
                    // In both cases the stream's lock setup must be rewritten.
                    if (Ok2RunDOindex == -1)
                    {
                        //needs to be changed
                        EditLockAnlzSafelock = true;
                    }
                    else
                    {
                        //LockValue is empty and needs to be edited
                        EditLockAnlzSafelock = true;
                    }
                }
            }
            return EditLockAnlzSafelock;
        }

        /// <summary>
        /// Matches the first child whose name contains AnlzrSafeLock as a substring, so a longer
        /// name that includes it also matches. When nothing matches, it returns false and iObj
        /// keeps its incoming value.
        /// </summary>
        private bool findAnlzrSafeLock(ref IDeviceObject iObj, IDeviceObject[] objList, int j)
        {
            bool found = false;
            for (int i = 0; i < objList[j].Children.Length; i++)
            {
                if (objList[j].Children[i].ObjectName.Contains("AnlzrSafeLock"))
                {
                    found = true;
                    iObj = objList[j].Children[i];
                    break;
                }
            }
            return found;
        }
        /// <summary>
        /// For each analysis, locates the AnlzrSafeLock result variable the same way the scan does,
        /// but by exact name. It then writes lock at or above 1.0 and unlock at or below 0.0 on
        /// that variable. If the core results contain no Discrete Outputs object, var stays null
        /// and null is what gets assigned.
        /// </summary>
        private void changeAllStreamsLockoutSetup(IHybridAnalyses iSecAnalyses)
        {
            for (int ian = 0; ian < iSecAnalyses.Array.Count; ian++)
            {
                IHybridAnalysis instAnlsys = iSecAnalyses.Array[ian];
                IVariableAttribute var = null;
                ICoreResultsE coreResults = iApp[SectionCode.Results_Core_System] as ICoreResultsE;
                IDeviceObject[] coreResultsObjAry = coreResults.GetActiveChildren();
                bool foundAnlzrSafeLock = false;
                for (int ind = 0; ind < coreResultsObjAry.Length; ind++)
                {
                    if (coreResultsObjAry[ind].ObjectID == 67 && coreResultsObjAry[ind].ObjectName == "Discrete Outputs")
                    {
                        IDeviceObject iObj = coreResultsObjAry[ind].Children[32];
                        var = iApp.CreateVariableAttribute(coreResults.Section, iObj);
                        var.ToString();
                        if (iObj.ObjectName != "AnlzrSafeLock")
                        {
                            for (int i = 0; i < coreResultsObjAry[ind].Children.Length; i++)
                            {
                                if (coreResultsObjAry[ind].Children[i].ObjectName == "AnlzrSafeLock")
                                {
                                    foundAnlzrSafeLock = true;
                                    iObj = coreResultsObjAry[ind].Children[i];
                                    var = iApp.CreateVariableAttribute(coreResults.Section, iObj);
                                    break;
                                }
                            }
                            // When no child carries the name, setup discrete output 30 is renamed
                            // AnlzrSafeLock and made the only output controlled by the lockout
                            // diagram. var then still refers to the variable built from child 32.
                            if (!foundAnlzrSafeLock) //Need to do this if AnslrSafeLock does not exist
                            {
                                IDiscreteOuts iDOSec4 = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                                IDiscreteOut discreteOut = iDOSec4.DiscreteOutputs[30];
                                discreteOut.Name = "AnlzrSafeLock";


                                ILogicDiagram gcLockoutLogic = Populate.TestGetLockoutDiagram(IApp);
                                if (gcLockoutLogic != null)
                                {
                                    ulong ctrlabler = 0;
                                    // The shift is done on a 32-bit value, whose shift count C#
                                    // masks to its low five bits. The extra shift by 32 moves high
                                    // ordinals into the upper half. For example, ordinal 35 gives
                                    // 1u << 3 = 8, which becomes bit 35 after the second shift.
                                    // Ordinal 5 gives 32 directly.
                                    ulong ordMask = (ulong)(1u << discreteOut.Ordinal);
                                    if (discreteOut.Ordinal > 31)
                                        ordMask <<= 32;
                                    ctrlabler |= ordMask;
                                    // ctrlabler starts at zero, so Controls ends up with only this
                                    // one bit set, replacing any earlier mask.
                                    gcLockoutLogic.Controls = ctrlabler;
                                }

                            }
                        }
                        break;
                    }
                }
                instAnlsys.LockValue = var;
                instAnlsys.LockEval = edbSetpointEvaluation.GreaterThanOrEqual;
                instAnlsys.LockSetpoint.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                instAnlsys.LockSetpoint.Locator = Devices.Utilities.Serialization.ConvertToUInt(1f);
                instAnlsys.UnlockValue = var;
                instAnlsys.UnlockEval = edbSetpointEvaluation.LessThanOrEqual;
                instAnlsys.UnlockSetpoint.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                instAnlsys.UnlockSetpoint.Locator = Devices.Utilities.Serialization.ConvertToUInt(0f);
            }
        }

        /// <summary>
        /// Continuing opens the password configuration popup, starting from Passwordless as an
        /// initial configuration, and its result goes to passwordConfig_Callback. Declining
        /// disconnects from the device.
        /// </summary>
        private void continueToPassConfig_Callback(bool contine)
        {
            if (contine)
            {
                PassConfigDelegate del = passwordConfig_Callback;
                Popups.UC_PasswordConfig passConfig = new Popups.UC_PasswordConfig(this, del, PasswordConfiguration.Passwordless, PasswordConfigAction.InitialConfig);
                Misc.CenterDialog(passConfig);
            }
            else
            {
                disconnectFromDevice();
            }
        }

        private void passwordEntry_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                // Continue to Normal Device Poll

            }
            else
            {
                // Device in normal State

            }
        }


        /// <summary>
        /// Builds a fresh UserAccess, stores the two passwords in slots 0 and 1, serializes the
        /// valid password data, and writes it to the device under a newly created key. It then
        /// grants Technician access for every configuration and reads the password record back
        /// through test, so the in-memory copy reflects the device.
        /// </summary>
        private void passwordConfig_Callback(LocalEnums.PasswordConfiguration configuration, string pass1Text, string pass2Txt)
        {
            //Writing to device required to set password_state & key
            if (IApp != null)
            {

                UserAccess = new UserAccess(IApp);

                if (configuration == PasswordConfiguration.Passwordless)
                {
                    UserAccess.SetUserAccessLevel(AccessLevel.Technician);
                }

                //Store both passwords
                IApp.DevicePasswordInfo.ChangePassword(0, pass1Text);
                IApp.DevicePasswordInfo.ChangePassword(1, pass2Txt);

                uint changeKey = iApp.CreateKey(76u, 512u);
                System.IO.MemoryStream dataToWrite = new System.IO.MemoryStream();

                iApp.DevicePasswordInfo.WriteValid(dataToWrite);
                XPlatformInterconnect.Write(iApp.Link, "Resetting Password", changeKey, dataToWrite, null);
                UserAccess.SetUserAccessLevel(AccessLevel.Technician);

                //repull password info to get edited correct keys - password states
                uint passKey = iApp.CreateKey(76u, 512u);
                // Reading back replaces the locally edited password object with the device's
                // stored version when the read succeeds.
                CommAPI.Read(iApp.Link, "NA", passKey, (ushort)52, test);

                MessageBox.Show("Your password configuration has been set! If you want to change it you can navigate to File > View > User Access.", "Success");
            }
        }

        /// <summary>
        /// When the read fails, the locally edited DevicePasswordInfo from passwordConfig_Callback
        /// stays in place.
        /// </summary>
        private void test(CommResponseCode code, Stream stream, object asyncObj)
        {
            // The stream is parsed only when the read succeeded.
            if (code != CommResponseCode.Success)
                return;
            // Parsed the same way as in offlineWrite_Callback.
            Password pass = new Password(1234567u, stream);
            IApp.DevicePasswordInfo = pass;
        }

        #endregion
    }
}
