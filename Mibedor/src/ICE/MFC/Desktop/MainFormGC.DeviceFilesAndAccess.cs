/*
 * Loads, saves, compiles and writes device configurations for the main form, and enables or
 * disables its menus and toolbar to match the port state, the loaded application and the user's
 * access level. The form shares `iApp`, `filePath`, `UserAccess`, the comm port state from
 * `CommAPI` and the user controls in `panelOfUserControls`. Before saving or writing, `compile`
 * must run so that each user control commits its edits and the stream, archive and event sections
 * are finalized. A device write first disables the buttons, then its completion callback calls
 * `setMenuStates` to restore them. The per-level menu and control lists act as deny-lists: an item
 * found in the current level's list is disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.DeviceUI;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

using Mibedor.ICE.MFC.Services;



namespace Mibedor.ICE.MFC.Desktop
{
    partial class MainFormGC : System.Windows.Forms.Form
    {
        #region //////////////////////// PIVOT ////////////////////////

        /// <summary>
        /// Fills the pivot table with a fixed default set of entries, in the order they should
        /// appear. This only happens for a Class E device whose major number passes the check
        /// below, and only when the table is still empty, so an existing or user-edited pivot table
        /// is never replaced.
        /// </summary>
        private void setUpPivotTable()
        {
            IPivotTable pivTab = IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            Mibedor.Devices.Hardware.Discovery infoHoldr = iApp.DiscoveryInfo;
            if (infoHoldr.DeviceLink.Class == DeviceClass.ClassE)      // have to make sure were a class e.
            {
                if (infoHoldr.Major >= 7) // 7.00 and above
                {
                    IPivotTable pivt = iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    // Both a count of zero and a negative count lead to the defaults. Because
                    // entries are appended in the order shown, the `TableIndex` sequence below
                    // becomes the table's row order.
                    if (pivt.Properties.Count <= 0)
                    {
                        pivt.Properties.Clear();
                        // Each `Add` appends a new entry, and `TableIndex` then says which table
                        // the entry points at. This adds twenty entries in all.
                        IPivotItemFlex p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 42;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 65;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 15;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 26;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 72;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 10;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 35;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 14;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 70;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 37;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 51;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 39;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 59;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 55;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 54;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 57;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 56;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 52;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 34;
                        p = pivt.Properties.Add() as IPivotItemFlex; p.TableIndex = 2;//calib stat
                    }
                }
            }
        }


        #endregion

        #region core


        /// <summary>
        /// Gets the loaded `iApp` ready to be saved or written. Every user control commits its
        /// pending edits first, so the finalize steps below see the latest values. The stream,
        /// archive and system-event sections are then finalized in that order. Does nothing when no
        /// application is loaded.
        /// </summary>
        private void compile()
        {
            if (iApp != null)
            {
                foreach (Control c in panelOfUserControls.Controls)
                    if (c is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl)
                        (c as Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl).DoCommit();

                GCStreamGen.Finalize(iApp);
                Archives.Finalize(iApp);

                // Finds every object in the application that implements `IEventTrap`, so that
                // `SystemEvents.Finalize` can work from the full set of traps.
                var eventTraps = Mibedor.Devices.Hardware.Service.FindInterfacedObjects(iApp, typeof(Mibedor.Devices.IEventTrap));
                SystemEvents.Finalize(iApp, eventTraps);
            }
        }

        /// <summary>
        /// Prepares an application read from a file, rather than the loaded `iApp`, before it is
        /// written to the device. Unlike the parameterless overload, it first links each event trap
        /// to its system event in `loadedIApp`, so the traps point at that application's events.
        /// </summary>
        private void compile(IDeviceApplication loadedIApp)
        {
            if (loadedIApp != null)
            {
                var eventTraps = Mibedor.Devices.Hardware.Service.FindInterfacedObjects(loadedIApp,
                    typeof(Mibedor.Devices.IEventTrap));

                foreach (IEventTrap trap in eventTraps)
                {
                    // Looks up the generator by the trap's own `EventIndex`, so each trap is
                    // linked to the event at its index in `loadedIApp`.
                    trap.EventFlagGenerator = loadedIApp.GetSystemEvent(trap.EventIndex);
                }

                // The panel's user controls still commit here even though the target is
                // `loadedIApp`, so edits pending in the open screens are pushed before the
                // finalize steps.
                foreach (Control c in panelOfUserControls.Controls)
                    if (c is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl)
                        (c as Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl).DoCommit();

                GCStreamGen.Finalize(loadedIApp);
                Archives.Finalize(loadedIApp);
                SystemEvents.Finalize(loadedIApp, eventTraps);
            }
        }


        /// <summary>
        /// Returns the index of the first entry in `list` that `Equals` `dGen`, or -1. For example,
        /// with list [a, b, c] and `dGen` equal to b, the loop stops at x = 1 and returns 1. A null
        /// `dGen` returns -1 without scanning the list.
        /// </summary>
        private static int _findEventMatch(List<Generator> list, Generator dGen)
        {
            if (dGen != null)
            {
                for (int x = 0; x < list.Count; x++)
                    if (list[x].Equals(dGen))
                        return x;
            }
            return -1;
        }

        /// <summary>
        /// Fully unloads the current device. It closes the port, removes the screens and detaches
        /// the data listener, then forgets the file path, the application and the user access, so
        /// the form goes back to its offline, empty state. Always returns true.
        /// </summary>
        private bool unloadDevice()
        {
            // Stop comm from PC.
            if (CommAPI.PortIsOnline)
            {
                CommAPI.PortClose();
            }

            panelOfUserControls.Controls.Clear();

            // The listener must be removed while `iApp` is still set. After `iApp` is nulled
            // below, there would be no reference left to detach it from.
            if (iApp != null)
            {
                iApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);
            }
            filePath = null;
            iApp = null;
            labelDeviceName.Text = "Offline";
            UserAccess = null;
            return true;
        }

        /// <summary>
        /// Goes offline but keeps `iApp`, `filePath` and `UserAccess`, unlike `unloadDevice`, so
        /// the configuration stays loaded for offline editing and saving. The listener is detached
        /// so that no live data updates reach the loaded application. Always returns true.
        /// </summary>
        private bool ConvertToOfflineConfig()
        {
            if (CommAPI.PortIsOnline)
                CommAPI.PortClose();
            panelOfUserControls.Controls.Clear();

            if (iApp != null)
            {
                iApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);
            }

            labelDeviceName.Text = "Offline";
            return true;
        }

        #endregion

        #region menu state housing

        /// <summary>
        /// Runs when the user's access level changes. The level is read from `UserAccess` rather
        /// than from the argument, and then every menu and control is re-evaluated by
        /// `setMenuStates`.
        /// </summary>
        private void UserAccessLvlChanged(Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel accessLevel)
        {
            Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel lvl = UserAccess.GetUserAccessLevel();
            updateUserAccess();
            setMenuStates();
        }

        private void updateUserAccess()
        {
            if (UserAccess != null)
            {
                Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel accessLevelStatus = UserAccess.GetUserAccessLevel();

                switch (accessLevelStatus)
                {
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Operator:
                        break;
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Technician:
                        break;
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Factory:
                        break;
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Special:
                        break;
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.NoAccess:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the deny-list for the Operator level. `checkAccessLvlMenuItemList` returns false
        /// for any item in this list, so these menus are disabled for an operator wherever
        /// `setMenuStates` consults access.
        /// </summary>
        private void createOperatorMenuItemList()
        {
            OperatorMenuItems.Clear();

            OperatorMenuItems.Add(clockSyncToolStripMenuItem);
            OperatorMenuItems.Add(applicationToolStripMenuItem);
            OperatorMenuItems.Add(chromatogramToolStripMenuItem);
            OperatorMenuItems.Add(userArchivveSetupToolStripMenuItem);
            OperatorMenuItems.Add(testToolStripMenuItem);
            OperatorMenuItems.Add(inputOutputToolStripMenuItem);
            OperatorMenuItems.Add(systemCfgToolStripMenuItem);
        }

        /// <summary>
        /// Left empty, so `isAccessLvlCompatable` returns true for every menu item at the
        /// Technician level. The Factory and Special lists below are empty in the same way.
        /// </summary>
        private void createTechnicianMenuItemList()
        {
            TechnicianMenuItems.Clear();
        }

        private void createFactoryMenuItemList()
        {
            FactoryMenuItems.Clear();
        }

        private void createSpecialMenuItemList()
        {
            SpecialAccessMenuItems.Clear();
        }


        /// <summary>
        /// Builds the Operator deny-list for controls and status labels. This is checked only where
        /// `isAccessLvlCompatable(Control)` is called, for example on `pictureBoxUpload` in
        /// `setMenuStates`.
        /// </summary>
        private void createOperatorControlList()
        {
            OprControls.Clear();
            OprControls.Add((Control)pictureBoxUpload);
            OprControls.Add((Control)labelDeviceName);
            OprControls.Add((Control)toolStripStatusLabelStream1Dat);
            OprControls.Add((Control)toolStripStatusLabelCycleTm1Dat);
            OprControls.Add((Control)toolStripStatusLabelNext1Dat);
            OprControls.Add((Control)toolStripStatusLabelAnalysisTm1Dat);
        }

        /// <summary>
        /// Builds the deny-list used at the NoAccess level, and also for any level the switch does
        /// not recognize. Most of the top-level menus are listed, so a user without access can open
        /// almost nothing that goes through the access check.
        /// </summary>
        private void createNoAccessMenuItemList()
        {
            NoAccessMenuItems.Clear();
            NoAccessMenuItems.Add(FileStripMenuItem1);
            NoAccessMenuItems.Add(selectToolStripMenuItem);
            NoAccessMenuItems.Add(reportsToolStripMenuItem);
            NoAccessMenuItems.Add(logsToolStripMenuItem);
            NoAccessMenuItems.Add(clockSyncToolStripMenuItem);

            NoAccessMenuItems.Add(applicationToolStripMenuItem);
            NoAccessMenuItems.Add(chromatogramToolStripMenuItem);
            NoAccessMenuItems.Add(toolStripMenuItem_ArchiveOptions);

            NoAccessMenuItems.Add(testToolStripMenuItem);
            NoAccessMenuItems.Add(inputOutputToolStripMenuItem);
            NoAccessMenuItems.Add(systemCfgToolStripMenuItem);
            NoAccessMenuItems.Add(controlToolStripMenuItem);
        }


        /// <summary>
        /// Returns true when `item` may be enabled at the current access level. This is true when
        /// `UserAccess` is null, or when the item is absent from that level's deny-list. For
        /// example, at Operator level `clockSyncToolStripMenuItem` is in `OperatorMenuItems`, so
        /// this returns false.
        /// </summary>
        private bool isAccessLvlCompatable(ToolStripMenuItem item)
        {
            if (UserAccess != null)
            {
                Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel accessLevelStatus = UserAccess.GetUserAccessLevel();

                switch (accessLevelStatus)
                {
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Operator:

                        return checkAccessLvlMenuItemList(OperatorMenuItems, item);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Technician:

                        return checkAccessLvlMenuItemList(TechnicianMenuItems, item);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Factory:

                        return checkAccessLvlMenuItemList(FactoryMenuItems, item);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Special:

                        return checkAccessLvlMenuItemList(SpecialAccessMenuItems, item);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.NoAccess:

                        return checkAccessLvlMenuItemList(NoAccessMenuItems, item);
                    // An unrecognized level is treated as NoAccess, so an unknown value gets the
                    // most restrictive list.
                    default:
                        return checkAccessLvlMenuItemList(NoAccessMenuItems, item);
                }
            }
            // With no user access object at all, nothing is filtered and every item counts as
            // allowed.
            return true;
        }

        /// <summary>
        /// Works like the menu-item overload, but checks controls against the per-level control
        /// lists. Without a `UserAccess` object, every control is allowed.
        /// </summary>
        private bool isAccessLvlCompatable(Control ctrl)
        {
            if (UserAccess != null)
            {
                Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel accessLevelStatus = UserAccess.GetUserAccessLevel();

                switch (accessLevelStatus)
                {
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Operator:

                        return checkAccessLvlControlList(OprControls, ctrl);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Technician:

                        return checkAccessLvlControlList(TechControls, ctrl);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Factory:

                        return checkAccessLvlControlList(FactoryControls, ctrl);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.Special:

                        return checkAccessLvlControlList(SpecialControls, ctrl);
                    case Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel.NoAccess:

                        return checkAccessLvlControlList(NoAccessControls, ctrl);
                    default:
                        return checkAccessLvlControlList(NoAccessControls, ctrl);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false as soon as a non-null entry equals `itemToCheck`, and true otherwise. An
        /// empty list therefore allows everything. Null entries are skipped rather than compared.
        /// </summary>
        private bool checkAccessLvlControlList(List<Control> list, Control itemToCheck)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Control cntrl = list[i];
                if (cntrl != null)
                {
                    if (cntrl.Equals(itemToCheck))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when `itemToCheck` is in the deny-list and true when it is not. For
        /// example, an empty Technician list returns true for every menu item.
        /// </summary>
        private bool checkAccessLvlMenuItemList(List<ToolStripMenuItem> list, ToolStripMenuItem itemToCheck)
        {
            for (int i = 0; i < list.Count; i++)
            {
                ToolStripMenuItem tsi = list[i];
                if (tsi != null)
                {
                    if (tsi.Equals(itemToCheck))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes the enabled and visible state of every menu, toolbar picture and status label
        /// from three inputs: whether the port is online, whether an application is loaded, and the
        /// deny-list for the current access level. It is called after connect or disconnect, after
        /// reads and writes, and after access changes, so it should stay the only place that
        /// restores states after `tempDisableButtons`.
        /// </summary>
        public void setMenuStates()
        {
            bool commPortIsOnline = CommAPI.PortIsOnline;
            bool commObjectsIsLoaded = iApp != null;

            // `connect` is the inverse of the online-only items. When online it is always
            // disabled, and when offline it follows the access check.
            connectToolStripMenuItem.Enabled = (commPortIsOnline) ? false : isAccessLvlCompatable(connectToolStripMenuItem);
            disconnectToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(disconnectToolStripMenuItem) : false;
            fromDeviceToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(fromDeviceToolStripMenuItem) : false;
            downloadToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(downloadToolStripMenuItem) : false;
            writeSavedAppToAnalyzerToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(writeSavedAppToAnalyzerToolStripMenuItem) : false;
            controlToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(controlToolStripMenuItem) : false;
            // Reports only need a loaded application, from a file or the device, not a live port.
            // They are still filtered by access level.
            toolStripMenuItem_AnalysisReport.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(toolStripMenuItem_AnalysisReport);
            toolStripMenuItem_CalReport.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(toolStripMenuItem_CalReport);
            
            clockSyncToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(clockSyncToolStripMenuItem) : false;

            ArchivestoolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(ArchivestoolStripMenuItem) : false;
            ToolStripMenuItem_Archives.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(ToolStripMenuItem_Archives) : false;
            toolStripMenuItem_ArchivesWindow.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(toolStripMenuItem_ArchivesWindow) : false;
            archiveDisplayToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(archiveDisplayToolStripMenuItem) : false;
            
            // Some items, such as Display and Reports, depend only on a loaded application and
            // skip the access check entirely.
            toolStripMenuItem_Display.Enabled = commObjectsIsLoaded;

            logsToolStripMenuItem.Enabled = (commPortIsOnline) ? isAccessLvlCompatable(logsToolStripMenuItem) : false;
            reportsToolStripMenuItem.Enabled = commObjectsIsLoaded;

            // User access settings need a live port, and are not filtered by the access level they
            // control.
            userAccessToolStripMenuItem.Enabled = commPortIsOnline;
            userArchivveSetupToolStripMenuItem.Enabled = isAccessLvlCompatable(userArchivveSetupToolStripMenuItem);
            testToolStripMenuItem.Enabled = isAccessLvlCompatable(testToolStripMenuItem);

            FileStripMenuItem1.Enabled = isAccessLvlCompatable(FileStripMenuItem1);
            selectToolStripMenuItem.Enabled = isAccessLvlCompatable(selectToolStripMenuItem);

           

            // These items edit the loaded configuration, so they work offline too. Only some of
            // them also go through the access deny-lists.
            chromatogramToolStripMenuItem.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(chromatogramToolStripMenuItem);
            closeToolStripMenuItem.Enabled = commObjectsIsLoaded;
            systemCfgToolStripMenuItem.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(systemCfgToolStripMenuItem);
            componentDataToolStripMenuItem.Enabled = commObjectsIsLoaded;
            timedEventsToolStripMenuItem.Enabled = commObjectsIsLoaded;
            calculationsToolStripMenuItem.Enabled = commObjectsIsLoaded;
            alarmsToolStripMenuItem.Enabled = commObjectsIsLoaded;
            streamsToolStripMenuItem.Enabled = commObjectsIsLoaded;
            inputOutputToolStripMenuItem.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(inputOutputToolStripMenuItem);
            saveToolStripMenuItem1.Enabled = commObjectsIsLoaded;
            saveAsToolStripMenuItem1.Enabled = commObjectsIsLoaded;
            ModbusToolStripMenuItem.Enabled = commObjectsIsLoaded;
            toolStripMenuItem_ArchiveOptions.Enabled = commObjectsIsLoaded && isAccessLvlCompatable(toolStripMenuItem_ArchiveOptions);

            // leave these as is.
            labelDeviceName.Visible = true;
            // The first-stream status fields are live device data, so they are shown only while
            // the port is online.
            toolStripStatusLabelStream1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelDet1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelNext1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelAnalysisTm1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelCycleTm1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelMode1Dat.Visible = commPortIsOnline;
            toolStripStatusLabelDateTime1.Visible = commPortIsOnline;
            toolstripStatusLbl_AccessLvl.Visible = commPortIsOnline;
            // The second-stream labels are hidden when offline, but left as they are when online.
            if (!commPortIsOnline)
            {
                toolStripStatusLabelStream2Dat.Visible = false;
                toolStripStatusLabelDet2Dat.Visible = false;
                toolStripStatusLabelNext2Dat.Visible = false;
                toolStripStatusLabelAnalysisTm2Dat.Visible = false;
                toolStripStatusLabelCycleTm2Dat.Visible = false;
                toolStripStatusLabelMode2Dat.Visible = false;
            }

            // The toolbar pictures and the File, Select and Exit menus are re-enabled
            // unconditionally here. These assignments come last, so `FileStripMenuItem1` and
            // `selectToolStripMenuItem` end up enabled whatever the access check above returned.
            pictureBoxUpload.Enabled = isAccessLvlCompatable(pictureBoxUpload);
            pictureBoxInfo.Enabled = true;
            pictureBoxChart.Enabled = true;
            pictureBoxDisconnect.Enabled = true;
            pictureBoxConnect.Enabled = true;
            pictureBoxSave.Enabled = true;
            pictureBoxFolder.Enabled = true;
            FileStripMenuItem1.Enabled = true;
            selectToolStripMenuItem.Enabled = true;
            applicationToolStripMenuItem.Enabled = isAccessLvlCompatable(applicationToolStripMenuItem);
            exitToolStripMenuItem.Enabled = true;
        }

       

        /// <summary>
        /// Disables the toolbar and the main menus while a device write runs, so the user cannot
        /// start another operation. They are re-enabled only when the write's completion callback
        /// calls `setMenuStates`.
        /// </summary>
        private void tempDisableButtons()
        {
            pictureBoxUpload.Enabled = false;
            pictureBoxInfo.Enabled = false; 
            pictureBoxChart.Enabled = false; 
            pictureBoxUpload.Enabled = false;
            pictureBoxDisconnect.Enabled = false;
            pictureBoxConnect.Enabled = false;
            pictureBoxSave.Enabled = false;
            pictureBoxFolder.Enabled = false;

            FileStripMenuItem1.Enabled = false;
            selectToolStripMenuItem.Enabled = false;
            applicationToolStripMenuItem.Enabled = false;
            reportsToolStripMenuItem.Enabled = false;
            logsToolStripMenuItem.Enabled = false;
            chromatogramToolStripMenuItem.Enabled = false;
            controlToolStripMenuItem.Enabled = false;
            ArchivestoolStripMenuItem.Enabled = false;
            toolStripMenuItem_Display.Enabled = false;
            logsToolStripMenuItem.Enabled = false;
            toolStripMenuItem_ArchiveOptions.Enabled = false;
            ToolStripMenuItem_Archives.Enabled = false;
            toolStripMenuItem_ArchivesWindow.Enabled = false;
            
            exitToolStripMenuItem.Enabled = false;
        }

        #endregion

        #region main form ui

        /// <summary>
        /// Draws a 3-pixel border in a fixed blue around the form before the base class paints.
        /// Handlers of the `Paint` event, which `base.OnPaint` raises, therefore draw on top of the
        /// border. The rectangle starts at y = -1 and spans the form's full `Bounds`.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)   // with this you can paint your line
        {
            Color customColor = Color.FromArgb(54, 90, 189);
            Pen myPen = new Pen(customColor, 3f);
            e.Graphics.DrawRectangle(myPen, 0, -1, this.Bounds.Width, this.Bounds.Height);
            base.OnPaint(e);
        }

        #endregion

        #region file stuff

        private void _onScreenRequest(string userPrompt, string formName)
        {

        }

        /// <summary>
        /// Reads a saved device file and writes it to the connected analyzer. Nothing happens
        /// unless the read returned an `IDeviceApplication`, the port is online and a device
        /// application is already loaded. The user is asked to confirm unless
        /// `dontShowMessageAgain` is set, because unsaved data may be lost.
        /// </summary>
        private void writeSavedAppToAnalyzer()
        {
            object obj = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
            if (obj != null && obj is IDeviceApplication)
            {
                IDeviceApplication loadedIApp = (IDeviceApplication)obj;  // device app

                if (CommAPI.PortIsOnline && this.iApp != null)
                {
                    if (!dontShowMessageAgain)
                    {
                        DialogResult keepGoing = MessageBox.Show("Do you want to continue with this action? Unsaved data may be lost", "Write Configuration", MessageBoxButtons.YesNo);
                        if (keepGoing == DialogResult.Yes)
                        {
                            // The written object is `loadedIApp` from the file, not the current
                            // `iApp`. Completion is reported to `onWriteOrPgmCmpl_WriteSavedApp`.
                            this._uploadDevice_SavedFile(new MainFormServices.OnReadWriteComplete(this.onWriteOrPgmCmpl_WriteSavedApp), loadedIApp);

                        }
                    }
                    else
                    {
                        this._uploadDevice_SavedFile(new MainFormServices.OnReadWriteComplete(this.onWriteOrPgmCmpl_WriteSavedApp), loadedIApp);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the loaded application. `compile` runs first so that open screens commit their
        /// edits and the sections are finalized. Without it, the file could miss changes still held
        /// in the user controls.
        /// </summary>
        private void _saveToFile()
        {
            // can use either file path or the iapp version

            if (iApp != null)
            {
                compile();

                // A file opened with `_loadFromFile` keeps its path, so Save writes back to that
                // file. An application read from the device has no path, so the write goes to the
                // device-files directory instead.
                if (filePath != null)
                    FileSystem.Write(this.filePath, this.iApp);
                else
                    FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, this.iApp);

                // Clearing the change log together with the dirty flag keeps them consistent.
                // `_onFieldValueChanged` treats a non-empty log as dirty.
                iApp.ChangeLogger.Items.Clear(); // to be used for log display
                IsDirty = false;
            }
        }

        /// <summary>
        /// Like `_saveToFile`, but always writes to the device-files directory and ignores the
        /// current `filePath`. It uses `IApp` instead of `iApp` and sets the `isDirty` field
        /// directly.
        /// </summary>
        private void _saveAsToFile()
        {
            compile();
            if (IApp != null)
            {
                FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, this.IApp);
                IApp.ChangeLogger.Items.Clear(); // to be used for log display
                isDirty = false;
            }
        }


        /// <summary>
        /// Loads an application from a device file for offline editing. The chosen file name is
        /// kept in `filePath`, so a later `_saveToFile` writes back to the same file. Anything that
        /// is not an `IDeviceApplication` is ignored.
        /// </summary>
        private void _loadFromFile()
        {
            object obj = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
            if (obj != null && obj is IDeviceApplication)
            {
                loadDevice(obj);
                filePath = FileSystem.LastFileName;
                AnalyzerName = "Offline";
            }
        }
        #endregion

        #region device access

        /// <summary>
        /// Writes the loaded `iApp` to the connected device. It compiles first, disables the
        /// buttons and turns on the progress display, then hands off to
        /// `MainFormServices.WriteToDevice`. The write result arrives in
        /// `onWriteOrProgramComplete`, which restores the menus. Nothing happens when offline or
        /// when no application is loaded.
        /// </summary>
        public void _uploadDevice()
        {
            // IApp is indexed here only when it is set, like iApp just below.
            IPivotTable ipt = IApp != null ? IApp[SectionCode.Setup_Pivot_Table] as IPivotTable : null;
            if (CommAPI.PortIsOnline && iApp != null)
            {
                compile();
                tempDisableButtons();
                showProgress = true;
                MainFormServices.WriteToDevice(new MainFormServices.OnReadWriteComplete(this.onWriteOrProgramComplete), iApp);
            }
        }

        /// <summary>
        /// Compiles `appToWrite` with its own event traps linked, disables the buttons and starts
        /// the write. It does not check the port itself, so callers must check that the port is
        /// online, as `writeSavedAppToAnalyzer` does.
        /// </summary>
        private void _uploadDevice_SavedFile(MainFormServices.OnReadWriteComplete callBack, IDeviceApplication appToWrite)
        {
            compile(appToWrite);
            tempDisableButtons();
            MainFormServices.WriteToDevice(callBack, appToWrite);
        }

        /// <summary>
        /// Handles progress reports from the comm layer. Opened and Closed refresh the menus.
        /// Initialize sets up the progress bar only for large transfers. Update advances the bar,
        /// and Clear resets it.
        /// </summary>
        private void updateCommProgress(CommProgressType typ, int value, string message)
        {
            switch (typ)
            {
                case CommProgressType.Closed:       
                    setMenuStates();
                    break;
                case CommProgressType.Opened:  
                    setMenuStates();
                    break;
                case CommProgressType.Initialize:
                    // The bar is used only when the expected total exceeds 128. For example, 100
                    // leaves `showProgress` false and later Updates are ignored, while 500 sets
                    // the range from 0 to 500.
                    showProgress = value > 128;
                    if (showProgress)
                    {
                        panelProgress.Val = panelProgress.Min = 0;
                        panelProgress.Max = value;
                    }
                    break;
                case CommProgressType.Update:
                    if (showProgress)
                    {
                        try
                        {
                            // Updates carry increments, not absolute positions, and the total is
                            // clamped at `Max`. For example, with `Val` 480, `Max` 500 and an
                            // update of 40, the sum of 520 is clamped to 500.
                            float val = panelProgress.Val + value;
                            if (val > panelProgress.Max)
                                val = panelProgress.Max;

                            panelProgress.Val = val;

                            if (val == panelProgress.Max)
                                Application.DoEvents();          // forces animations and ui bits to refresh.
                        }
                        catch (Exception ex)
                        {
                            // A failure posts the exception and turns off `showProgress`, so later
                            // Update messages skip the bar instead of throwing again.
                            Program.PostException(ex, true);
                            showProgress = false;
                        }
                    }
                    break;
                case CommProgressType.Clear:
                    panelProgress.Val = 0;
                    break;
            }
        }

        /// <summary>
        /// Runs when a read from the device finishes. A non-null `message` means failure: the port
        /// is closed and the error is shown. Otherwise the returned application is loaded, named
        /// after its customer data and attached to the form's data listener. In either case the
        /// menus are recomputed at the end.
        /// </summary>
        private void onReadComplete(object pIApp, string message)
        {
            showProgress = false;
            if (message != null)
            {
                CommAPI.PortClose();
                MessageBox.Show(this, message, "Read from Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                IDeviceApplication deviceIApp = pIApp as IDeviceApplication;
                if (deviceIApp != null)
                {
                    AnalyzerName = deviceIApp.CustomerData.Name;
                    loadDevice(deviceIApp);
                    IAnalogIns analogTablesHolder = deviceIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // The listener is attached after `loadDevice`, so live analysis data starts
                    // flowing only once the application and its screens are in place.
                    deviceIApp.AddCoreDataListener(new UICoreDevice.OnReceiveSharedData(this.onReceiveAnalysisCodeDataUIpdate), null);
                }
            }
            setMenuStates();
        }

        /// <summary>
        /// Runs when `_uploadDevice` finishes. It reports success or failure to
        /// `TORRADOR_Callbacks` listeners, with a non-null `message` meaning failure, then
        /// re-enables the controls that `tempDisableButtons` turned off.
        /// </summary>
        private void onWriteOrProgramComplete(object pIApp, string message)
        {
            showProgress = false;
            if (message != null)
            {
                MessageBox.Show(this, message, "Write to Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                TORRADOR_Callbacks.Raise_WriteCompleteEvent(false);
            }
            else
            {
                TORRADOR_Callbacks.Raise_WriteCompleteEvent(true);
            }
            setMenuStates();
        }
        // private method
        private void onWriteOrPgmCmpl_WriteSavedApp(object pIApp, string message)
        {
            // After a saved file is written, failure is treated more strictly than a normal write.
            // The user access and the device password info are dropped and the device is
            // disconnected. On success, the data listener is attached to the currently loaded
            // `iApp`, not to the application that was written.
            bool proceed = true;
            if (message != null)
            {
                MessageBox.Show(this, message, "Write to Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                proceed = false;
                UserAccess = null;
                iApp.DevicePasswordInfo = null;
                disconnectFromDevice();
            }
            if (proceed)
            {
                iApp.AddCoreDataListener(new UICoreDevice.OnReceiveSharedData(this.onReceiveAnalysisCodeDataUIpdate), null);
            }
            setMenuStates();
        }

        #endregion

        #region UserControl haandling & Chromatogram

        /// <summary>
        /// Runs when a field changes. The dirty flag follows the change log, so undoing back to an
        /// empty log clears it. The changed field is then forwarded to every open user control, so
        /// other screens that show the same object refresh.
        /// </summary>
        private void _onFieldValueChanged(IDeviceObject field)
        {
            IsDirty = iApp.ChangeLogger.Items.Count > 0;
            foreach (Control c in panelOfUserControls.Controls)
                if (c is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl)
                    (c as Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.IGCUserControl).DoUpdate(field);
        }

        #endregion       
    }
}
