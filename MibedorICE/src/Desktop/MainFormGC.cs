/*
 * Main window of a desktop editor for analyzer configurations. It opens a device link through
 * CommAPI, loads a configuration either from a file or by reading the device, and hosts one docked
 * editor control per configuration area. It also shows live analysis status in two status strips.
 * The field iApp holds the loaded configuration: loadDevice is the only method that sets it,
 * releaseDevice and unloadDevice clear it, and setMenuStates enables the menus from iApp and the
 * port state. Window placement and link timing are saved line by line to a settings file on close,
 * read back in OnLoad and applied in OnShown, while compile folds editor edits and trap targets
 * back into iApp before a save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ContentAlignment = System.Drawing.ContentAlignment;

using Mibedor.ICE.Modcom;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Communications.Layers;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Devices.ClassE.UI.TORRADOR;
using Mibedor.ICE.Properties;

namespace Mibedor.ICE.Desktop
{
    /// <summary>
    /// Holds at most one configuration at a time. Every menu action either replaces it, clears it,
    /// or works on it in place.
    /// </summary>
    internal class MainFormGC : Form
    {
        private delegate void NetScanCompletionCallback();

        /// <summary>
        /// Prompt strings for the search combo box, passed to
        /// MainFormServices.AutoCompleteInitialize along with _onScreenRequest. Each record carries
        /// null as its second value.
        /// </summary>
        static AutoComplete.Record[] userPrompts = new AutoComplete.Record[]{
                new AutoComplete.Record("Auto-cal Interval",    null),
                new AutoComplete.Record("Auto-cal On/Off",      null),
                new AutoComplete.Record("Auto-Cal Start Time",  null),
                new AutoComplete.Record("Baseline",             null),
                new AutoComplete.Record("Base press. for calcs",null),
                new AutoComplete.Record("BTU-dry On/Off",       null),
            };
        /// <summary>
        /// Path of the file the current configuration came from. It is set after a file or the
        /// startup device file is loaded, and cleared whenever the configuration is released or
        /// unloaded.
        /// </summary>
        private string filePath = null;
        /// <summary>
        /// The loaded configuration, or null when nothing is loaded. Menu handlers, compile and the
        /// live-data handler all depend on it, and setMenuStates uses it to enable the editing
        /// items.
        /// </summary>
        private IDeviceApplication iApp = null;

        /// <summary>
        /// Backing value for IsDirty. _onFieldValueChanged keeps it in step with the change log,
        /// and it decides whether AnalyzerName shows a leading "*".
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// Decided afresh at each Initialize progress event. Update events move the bar only while
        /// it is true.
        /// </summary>
        private bool showProgress = false;
        /// <summary>
        /// Objects in iApp that implement ITrap, gathered in loadDevice. compile walks this list
        /// twice, so it must be filled before compile runs with a configuration loaded.
        /// </summary>
        private List<IDeviceObject> eventTraps;

        /// <summary>
        /// Labels used by _modeToString, one per machine state. t1 is also the fallback for state 0
        /// and any unlisted state.
        /// </summary>
        private const string t1 = "Idle";
        private const string t2 = "Stream Switch";
        private const string t3 = "Purge";
        private const string t4 = "Buffering";
        private const string t5 = "Analysis";
        private const string t6 = "Finalize";
        /// <summary>
        /// Added after the state label while a halt is commanded and the machine is not in state 0.
        /// </summary>
        private const string hlting = "(Halt Pending)";

        /// <summary>
        /// A thin bar that fills from the left in proportion to Val over the range from Min to Max.
        /// Each setter calls Invalidate so the bar repaints.
        /// </summary>
        private class PanelProgress : Panel
        {
            /// <summary>
            /// The default range is 0 to 100 with Val at 0, so a new bar paints no filled area.
            /// </summary>
            private float   min = 0;
            private float   max = 100;
            private float   val = 0;
            /// <summary>
            /// Created lazily in OnPaint and kept for the life of the panel.
            /// </summary>
            private SolidBrush brush = null;

            /// <summary>
            /// The setters do not check order. A Min at or above Max just stops the bar from
            /// drawing, because of the range test in OnPaint.
            /// </summary>
            public float    Min { get { return min; } set { min = value; Invalidate(); } }
            public float    Max { get { return max; } set { max = value; Invalidate(); } }
            public float    Val { get { return val; } set { val = value; Invalidate(); } }

            /// <summary>
            /// Exactly one of the two branches paints: a drawn bar skips base.OnPaint, and base
            /// painting happens only when no bar is drawn.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                // The brush is made once from ForeColor at the first paint. Changing ForeColor
                // later does not change the bar colour.
                if (brush == null)
                    brush = new SolidBrush(ForeColor);

                // A bar is drawn only when the range is positive and Val lies inside it. Otherwise
                // only the base background is painted.
                if (max > min && min <= val && val <= max)
                {
                    float width = ClientRectangle.Width;
                    float range = max - min;
                    float temp1 = val / range;
                    // With width 200, Min 0, Max 100 and Val 25, temp1 is 0.25 and the filled
                    // width is 50 pixels.
                    float temp2 = width * temp1;

                    // The filled rectangle always starts at the left edge and spans the panel's
                    // full height.
                    e.Graphics.FillRectangle(brush, 0, 0, temp2, Height);
                }
                else
                    base.OnPaint(e);
            }
        }


        /// <summary>
        /// Written as the first line of the settings file. OnLoad compares the first line against
        /// it and ignores any file that differs.
        /// </summary>
        private const string configFileID = "41C021AE-25A0-4D55-A09E-4A397D69D739";
        /// <summary>
        /// Written as the second line of the settings file, right after the identifier.
        /// </summary>
        private const string configFileVersion = "1.0";
        /// <summary>
        /// The settings file sits beside the executable. If it cannot be written there, the catch
        /// in OnFormClosing reports the error.
        /// </summary>
        private string configPathName
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DesktopGC.config"); }
        }

        /// <summary>
        /// Read-only access to the loaded configuration for the editor controls, each of which is
        /// built with this form as its argument.
        /// </summary>
        public IDeviceApplication IApp { get { return iApp; } }
        public string AnalyzerName
        {
            // The getter returns the label text as shown, including any leading "*". This is why
            // IsDirty strips it before reassigning.
            get { return labelDeviceName.Text; }
            // A null or empty name clears the label. Otherwise a leading "*" is added while there
            // are unsaved changes.
            set
            {
                if (String.IsNullOrEmpty(value))
                    labelDeviceName.Text = null;
                else
                {
                    if (isDirty)
                        labelDeviceName.Text = "*" + value;
                    else
                        labelDeviceName.Text = value;
                }
            }
        }
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // isDirty is set before the name is reassigned. The AnalyzerName setter then adds
                // or drops the "*" based on the new state. The "*" is stripped first so it is
                // never doubled.
                if (isDirty != value)
                {
                    isDirty = value;
                    string name = AnalyzerName;
                    if (name != null && name.StartsWith("*"))
                        name = name.Substring(1);
                    AnalyzerName = name; //Update label to add/remove "*"...
                }
            }
        }
        /// <summary>
        /// ProgressMin, ProgressMax and ProgressVal pass straight through to panelProgress, so each
        /// set repaints the bar.
        /// </summary>
        public float ProgressMin
        {
            get { return panelProgress.Min; }
            set { panelProgress.Min = value; }
        }
        public float ProgressMax
        {
            get { return panelProgress.Max; }
            set { panelProgress.Max = value; }
        }
        public float ProgressVal
        {
            get { return panelProgress.Val; }
            set { panelProgress.Val = value; }
        }
        /// <summary>
        /// Moves the bar one step past the value passed in and returns the new value, so callers
        /// can chain calls. DoEvents lets the bar repaint during long work on the UI thread.
        /// </summary>
        public float ProgressUpdate(float val)
        {
            // For example, ProgressUpdate(4) sets the bar to 5 and returns 5, so the next call can
            // pass 5 and get 6.
            val++;
            ProgressVal = val;
            Application.DoEvents();
            return val;
        }

        /// <summary>
        /// The controls are built before the services start, because InitializeServices hands the
        /// search combo box and the connection submenu items to MainFormServices.
        /// </summary>
        public MainFormGC()
        {
            InitializeComponent();
            InitializeServices();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The port is closed and the configuration dropped before CommAPI is disposed, so
            // nothing still uses the link when it goes away.
            unloadDevice();
            CommAPI.Dispose();

            PointConverter pointConv = new PointConverter();
            // Closing tears down the device and the comm layer first, then saves the session
            // settings. Each WriteLine below is one line of the settings file. OnLoad reads them
            // back in exactly this order, so adding, removing or reordering a line here needs the
            // same change there.
            SizeConverter sizeConv = new SizeConverter();
            // Declared outside the try so the finally block can close the writer even when a write
            // fails midway.
            StreamWriter sw = null;
            try
            {
                // StreamWriter on a path replaces any existing settings file rather than appending
                // to it.
                sw = new StreamWriter(configPathName);
                sw.WriteLine(configFileID);
                sw.WriteLine(configFileVersion);
                if (WindowState == FormWindowState.Normal)
                {
                    // The invariant string form is used so that ConvertFromInvariantString in
                    // OnLoad reads it back whatever the current culture is.
                    sw.WriteLine(pointConv.ConvertToInvariantString(Bounds.Location));
                    sw.WriteLine(sizeConv.ConvertToInvariantString(Bounds.Size));
                }
                else
                {
                    // When the window is maximized or minimized, Bounds holds that state's
                    // rectangle. RestoreBounds gives the normal rectangle, so the next launch
                    // reopens at the size the user last had in normal state.
                    sw.WriteLine(pointConv.ConvertToInvariantString(RestoreBounds.Location));
                    sw.WriteLine(sizeConv.ConvertToInvariantString(RestoreBounds.Size));
                }
                // Stored as the enum's integer value. OnLoad turns it back with Convert.ToInt32
                // and a cast.
                sw.WriteLine(((int)WindowState).ToString());
                sw.WriteLine(MainFormServices.HiSpeedSerialSelect.ToString()); //Only came about in version 2.19
                // The language name and, below, the last file name take one line each. A null
                // string makes WriteLine write an empty line, which OnLoad reads back as an empty
                // string.
                sw.WriteLine(Language.CurrentLanguageName);
                // Written as one comma-separated line, for example "TRUE,500,20". OnLoad splits on
                // ',' and expects three fields.
                sw.WriteLine(String.Format("{0},{1},{2}", LayerSession.AutoProfile ? "TRUE" : "FALSE", LayerSession.ByteArrivalTimeOut, LayerSession.ByteArrivalGap));
                sw.WriteLine(DataTypes.LastFileName);
            }
            catch (Exception ex)
            {
                // A failure here is shown to the user but does not cancel the close.
                // base.OnFormClosing still runs.
                MessageBox.Show(this, ex.Message + " " + ex.StackTrace, "Shutdown Error");
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }

            // The base handler runs last, after the device is unloaded and the settings are
            // written.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// These carry the placement read in OnLoad over to OnShown. With no settings file, initPt
        /// is (0,0) and initWindowState is Normal, their default values.
        /// </summary>
        private Point initPt;
        private Size initSz;
        private FormWindowState initWindowState;

        /// <summary>
        /// Language is initialized before the saved language name is loaded. The Closed progress
        /// call hides both live-status strips and sets the menu states before any device exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Language.Initialize();
            updateCommProgress(CommAPI.ProgressType.Closed, 0, null);
            AnalysisReportFormatting.Initialize();

            string dotConfig = configPathName;
            if (File.Exists(dotConfig))
            {
                PointConverter pointConv = new PointConverter();
                SizeConverter sizeConv = new SizeConverter();
                // The reader is closed on every path: in the finally block when the identifier
                // matches, and in the else branch when it does not.
                StreamReader sr = new StreamReader(dotConfig);
                // The first line must be the file identifier. Any other file is closed unread, and
                // the defaults stay in place.
                if (sr.ReadLine() == configFileID)
                {
                    // The version line is read to keep the reader in step with the writer. Its
                    // value is not used to branch.
                    string configVer = sr.ReadLine();
                    try
                    {
                        // Each ReadLine takes the next line in the order OnFormClosing wrote them:
                        // location, size, then window state.
                        Point pt = (Point)pointConv.ConvertFromInvariantString(sr.ReadLine());
                        Size sz = (Size)sizeConv.ConvertFromInvariantString(sr.ReadLine());
                        // Non-numeric text makes Convert.ToInt32 throw. Control then jumps to the
                        // catch before any placement is stored in the init fields.
                        FormWindowState windowState = (FormWindowState)Convert.ToInt32(sr.ReadLine());

                        // The saved corner picks the screen. First choice is a screen that
                        // contains the point. Next is a screen whose horizontal span covers its X.
                        // The primary screen is the fallback.
                        Screen scn = null;
                        for (int idx = 0; idx < Screen.AllScreens.Length; idx++)
                            if (Screen.AllScreens[idx].Bounds.Contains(pt))
                            {
                                scn = Screen.AllScreens[idx];
                                break;
                            }

                        if (scn == null)
                        {
                            for (int idx = 0; idx < Screen.AllScreens.Length; idx++)
                                if (Screen.AllScreens[idx].Bounds.Left <= pt.X && Screen.AllScreens[idx].Bounds.Right > pt.X)
                                {
                                    scn = Screen.AllScreens[idx];
                                    break;
                                }
                        }
                        if (scn == null)
                            scn = Screen.PrimaryScreen;

                        Rectangle formRect = new Rectangle(pt, sz);
                        // If the saved rectangle does not fit wholly on the chosen screen, the
                        // window goes to that screen's top-left corner at the current form size,
                        // in Normal state. For example, a 1920-wide screen with a saved X of 1800
                        // and width 800 fails this test.
                        if (!scn.Bounds.Contains(formRect))
                        {
                            pt = scn.Bounds.Location;
                            // Size here is the form's current size at load time, so only the
                            // position and the state are reset.
                            sz = Size;
                            windowState = FormWindowState.Normal;
                        }

                        // These values are only stored here. They are applied in OnShown after the
                        // base class has shown the form.
                        initPt = pt;
                        initSz = sz;
                        initWindowState = windowState;

                        // A missing or non-numeric value selects 0. TryParse fills the out field
                        // even on failure, so this assignment only makes the default explicit.
                        if (!byte.TryParse(sr.ReadLine(), out MainFormServices.HiSpeedSerialSelect))
                            MainFormServices.HiSpeedSerialSelect = 0;

                        // The saved language name is handed to LoadLanguage. An empty line from a
                        // null name arrives as an empty string.
                        Language.LoadLanguage(sr.ReadLine());

                        // If this line has fewer than three fields, the indexing throws. The catch
                        // below reports it, and the later settings are skipped.
                        string[] tmp = sr.ReadLine().Split(new char[] { ',' });
                        // Only the exact text "TRUE" turns auto profiling on. Any other text,
                        // including "true", turns it off.
                        LayerSession.AutoProfile = tmp[0] == "TRUE";
                        uint ms;
                        // The timeout and gap values keep their current settings when the text is
                        // not a valid unsigned integer.
                        if (UInt32.TryParse(tmp[1], out ms))
                            LayerSession.ByteArrivalTimeOut = ms;
                        if (UInt32.TryParse(tmp[2], out ms))
                            LayerSession.ByteArrivalGap = ms;

                        // This is the last line read, so any extra lines after it are ignored.
                        DataTypes.LastFileName = sr.ReadLine();
                    }
                    catch (Exception ex)
                    {
                        // A bad or truncated file does not stop startup. Whatever was applied
                        // before the failing line stays applied.
                        Program.PostException(ex, true);
                    }
                    finally
                    {
                        sr.Close();
                    }
                }
                else
                    sr.Close();
            }
            else
            {
                // With no settings file, initPt keeps its default of (0,0) and initWindowState
                // keeps Normal. Setting initSz to the designer size makes OnShown keep the form's
                // original size.
                initSz = Size;
            }

            // base.OnLoad raises the Load event only after the saved settings have been applied.
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            // Bounds are applied after base.OnShown so the saved placement overrides the placement
            // chosen at first show. Manual start position stops that placement from being redone.
            base.OnShown(e);

            StartPosition = FormStartPosition.Manual;
            this.SetBounds(initPt.X, initPt.Y, initSz.Width, initSz.Height);
            // The window state is set after SetBounds, so the saved bounds are applied first and
            // the window then maximizes or minimizes from them.
            this.WindowState = initWindowState;

            // Clears the designer text "GC:" before any analyzer name is shown.
            labelDeviceName.Text = null;

            // At startup a fixed device file from the device-files directory is opened offline, if
            // it reads as an IDeviceApplication.
            string defPath = Path.Combine(FileSystem.GetDirectory(FileSystem.DirectoryOfType.DeviceFiles), "Z Sim GC v5 GPA-AGA8 Jun 2019 (neo-c5) 2Adr Modicon.device");
            // Same acceptance test as From File: only a non-null IDeviceApplication is loaded, and
            // any other result leaves the form empty.
            object obj = FileSystem.Read(defPath);
            if (obj != null && obj is IDeviceApplication)
            {
                loadDevice(obj);
                // FileSystem.LastFileName gives the path that FileSystem.Read just used.
                filePath = FileSystem.LastFileName;
                AnalyzerName = "Offline";
            }
        }

        private void InitializeServices()
        {
            // The services are started before CommAPI, and CommAPI gets this form plus
            // updateCommProgress as its progress callback.
            UserPreferences.Load();
            Service.Initialize();
            FileSystem.Initialize();
            NetDiscovery.Initialize();
            ProgramLogic.Initialize();
            CommAPI.Initialize(this, updateCommProgress);

            // The search combo box reports a chosen prompt through _onScreenRequest.
            // ConnNameChanged routes a chosen connection name to onConnectionSelected.
            MainFormServices.AutoCompleteInitialize(autoCompleteToolStripComboBox, userPrompts, _onScreenRequest);
            MainFormServices.SetNetworkDeviceList(editNetListToolStripMenuItem.DropDownItems);
            MainFormServices.ConnNameChanged = onConnectionSelected;
        }

        /// <summary>
        /// Disposes the comm layer, then shuts down the file system and network discovery services.
        /// </summary>
        private void ShutdownServices()
        {
            CommAPI.Dispose();
            FileSystem.Shutdown();
            NetDiscovery.Shutdown();
        }

        /// <summary>
        /// The connection options are rebuilt each time the submenu opens, and are measured using
        /// this form's font and a Graphics created from it.
        /// </summary>
        private void connectToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            MainFormServices.PublishCommOptions(connectToolStripMenuItem, this.Font, this.CreateGraphics());
        }
        private void onConnectionSelected(string name)
        {
            // Any open port is closed before connecting to the chosen name. A read starts only if
            // the new connection actually came online.
            if (CommAPI.PortIsOnline)
                CommAPI.PortClose();

            MainFormServices.Connect(name);

            if (CommAPI.PortIsOnline)
            {
                // The read result arrives later in onReadComplete, which loads the configuration
                // or reports the failure.
                MainFormServices.ReadFromDevice(this, onReadComplete, null);
            }
        }

        /// <summary>
        /// Disconnect unloads the configuration as well as closing the port, so afterwards iApp is
        /// null and the editing menus are disabled.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (iApp != null)
                iApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);

            // unloadDevice always returns true, so the port-close check below always runs.
            if (unloadDevice())
                if (CommAPI.PortIsOnline)
                    CommAPI.PortClose();
        }
        /// <summary>
        /// Removes the scanned entries from the Connect submenu items.
        /// </summary>
        private void clearScannedListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NetDiscovery.ClearList(connectToolStripMenuItem.DropDownItems);
        }
        private void scanNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each device the scan finds is reported through netScanDeviceArrived.
            NetDiscovery.ScanForDevices(netScanDeviceArrived);
        }
        private void addConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormServices.AddNetworkDevice();
        }
        private void netScanDeviceArrived()
        {
            // Hands this form to MainFormServices so it can handle the arrived device.
            MainFormServices.HandleDeviceArrivedEvent(this);
        }

        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline)
            {
                // The file is loaded first. The write only starts if loadDevice accepted it, which
                // leaves iApp non-null.
                loadDevice(FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles));
                // loadDevice releases any current configuration first. So, unlike From File, a
                // cancelled or rejected file here leaves nothing loaded, and no write takes place.
                if (iApp != null)
                    MainFormServices.WriteToDevice(this, onWriteOrProgramComplete, iApp);
            }
        }

        private void fromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object obj = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
            // Only a file that reads as an IDeviceApplication replaces the loaded configuration.
            // Cancelling or reading some other object leaves the current one in place.
            if (obj != null && obj is IDeviceApplication)
            {
                loadDevice(obj);
                // Only an accepted file records its path and sets the name to "Offline".
                filePath = FileSystem.LastFileName;
                AnalyzerName = "Offline";
            }
        }
        private void fromDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current configuration is dropped before reading. The port stays open so the
            // read below can start.
            releaseDevice();
            labelDeviceName.Text = null;
            if (CommAPI.PortIsOnline)
                MainFormServices.ReadFromDevice(this, onReadComplete, null);
        }

        /// <summary>
        /// The About box is positioned through Misc.CenterWindow with this form as the reference.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            Misc.CenterWindow(this, about);
        }

        private void systemCfgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same show-or-create step is used by every editor menu item below: an existing
            // editor is raised, and otherwise a new one is built with this form and docked.
            if (!showWindow(typeof(UserControlSystem)))
                addWindow(new UserControlSystem(this));
        }
        private void controlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlControl)))
                addWindow(new UserControlControl(this));
        }
        private void componentDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlComponents)))
                addWindow(new UserControlComponents(this));
        }
        private void timedEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlEvents)))
                addWindow(new UserControlEvents(this));
        }
        private void calculationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void alarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlAlarms)))
                addWindow(new UserControlAlarms(this));
        }
        private void streamsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlStreams)))
                addWindow(new UserControlStreams(this));
        }
        private void inputOutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!showWindow(typeof(UserControlHardware)))
                addWindow(new UserControlHardware(this));
        }
        private void closeApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the editor panels are removed. The loaded configuration stays in iApp.
            panelOfUserControls.Controls.Clear();
        }
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
             // Save does nothing when no configuration is loaded.
             if (iApp != null)
            {
                // compile commits the open editors into iApp. Clearing the change log and then
                // setting IsDirty to false removes the "*" from the name.
                compile();
                iApp.ChangeLogger.Items.Clear();
                IsDirty = false;
            }
        }
        private void showConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IApp != null)
            {
                // The print document is built from the loaded configuration and shown in a
                // preview, not sent straight to a printer.
                PrintDocument doc = new Mibedor.ICE.Devices.ClassE.UI.TORRADOR.GCPrint(IApp);
                // The preview window opens over this form, at the same size.
                Point pt = this.PointToScreen(Location);
                PrintPreviewDialog preview = new PrintPreviewDialog();
                preview.Document = doc;
                preview.SetDesktopBounds(pt.X, pt.Y, this.Width, this.Height);
                // Show with an owner opens the preview without blocking this form and keeps it
                // above its owner.
                preview.Show(this);
            }
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on this form, so the device teardown and the
            // settings save in OnFormClosing still run.
            Application.Exit();
        }

        /// <summary>
        /// Only one editor of each type is kept. An existing one is brought to the front instead of
        /// a second one being created.
        /// </summary>
        private bool showWindow(Type winType)
        {
            // The match uses the exact runtime type, so an instance of a derived class would not
            // count as an existing editor of the base type.
            for (int idx = 0; idx < panelOfUserControls.Controls.Count; idx++)
                if (panelOfUserControls.Controls[idx].GetType().Equals(winType))
                {
                    panelOfUserControls.Controls[idx].BringToFront();
                    return true;
                }
            return false;
        }
        /// <summary>
        /// The new editor fills the panel and is raised above any editors already there.
        /// </summary>
        private void addWindow(Control ctrl)
        {
            panelOfUserControls.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
            ctrl.BringToFront();
        }

        /// <summary>
        /// Any loaded configuration is released first. A new object is taken only when its link
        /// class and its discovery major version are both 5 or more. If either check fails, iApp
        /// stays null, and the menus show nothing loaded.
        /// </summary>
        private void loadDevice(Object obj)
        {
            // releaseDevice also removes every open editor, so editors never outlive the
            // configuration they edit.
            if (iApp != null)
                releaseDevice();

            // All three checks must pass. An object that is not an IDeviceApplication, or that
            // fails either version test, leaves iApp null.
            if (obj is IDeviceApplication)
                if ((int)((IDeviceApplication)obj).Link.Class >= 5)
                    if (((IDeviceApplication)obj).DiscoveryInfo.Major >= 5)
                    {
                        iApp = obj as IDeviceApplication;
                        // Each field change calls _onFieldValueChanged, which keeps IsDirty and
                        // the "*" in the name in step with the change log.
                        iApp.SetListener(_onFieldValueChanged);

                        Populate.InitializeVariableList(iApp);

                        //Find & initialize trap targets...
                        eventTraps = Service.FindInterfacedObjects(iApp, typeof(ITrap));
                        foreach (ITrap trap in eventTraps)
                            trap.Target = iApp.GetSystemEvent(trap.EventIndex);
                    }

            // Runs whether or not the object was accepted, so the menus match the outcome either
            // way.
            setMenuStates();
        }
        private void compile()
        {
            if (iApp != null)
            {
                // The open editors commit their pending edits before the event map is rebuilt, so
                // the rebuild sees their values.
                foreach (Control c in panelOfUserControls.Controls)
                    if (c is IGCUserControl)
                        ((IGCUserControl)c).DoCommit();

                iApp.BeginAppUpdate();

                //Manage map of monitored events... (I chose to do these before re-packing indexes...)
                List<Generator> genList = new List<Generator>(); //Unique list of event generator objects from each Trap...
                // Generators are gathered with duplicates removed by IsMatch. For example, traps
                // aimed at A, B and A give the list [A, B].
                foreach (IDeviceObject iDev in eventTraps)
                {
                    // Entries that are not traps, or whose Target is not a Generator, are left out
                    // of the gathered list.
                    ITrap iTrap = iDev as ITrap;
                    if (iTrap != null && iTrap.Target is Generator)
                    {
                        Generator gen = iTrap.Target as Generator;
                        if (_findEventMatch(genList, gen) < 0)
                            genList.Add(gen);
                    }
                }

                //Re-pack Event indexes...
                foreach (IDeviceObject iDev in eventTraps)
                {
                    ITrap iTrap = iDev as ITrap;
                    int idx = _findEventMatch(genList, iTrap.Target as Generator);
                    // For traps aimed at A, B and A, the indexes become 0, 1 and 0. A trap whose
                    // target is not a Generator gets 0xFF.
                    iTrap.EventIndex = (byte)(idx < 0 ? 0xFF : idx);
                }

                //Now assign Unique set of events to iApp...
                IMonitoredEvents iME = iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
                // The monitored-event list is rebuilt in list order, so the trap indexes above
                // point at the right entries.
                iME.MonitoredEvents.Clear();
                for (int idx = 0; idx < genList.Count; idx++)
                    iME.MonitoredEvents.AddItem(genList[idx]);

                iApp.CancelAppUpdate();
            }
        }
        /// <summary>
        /// Returns the index of the first entry matching dGen, or -1 when dGen is null or has no
        /// match.
        /// </summary>
        private static int _findEventMatch(List<Generator> list, Generator dGen)
        {
            // A linear scan where the first match wins, which is what keeps genList free of
            // duplicates during the gather step.
            if (dGen != null)
                for (int idx = 0; idx < list.Count; idx++)
                    if (list[idx].IsMatch(dGen))
                        return idx;
            return -1;
        }
        /// <summary>
        /// Closes the port, removes every editor, detaches the live-data listener and forgets the
        /// configuration and its file. It always returns true.
        /// </summary>
        private bool unloadDevice()
        {
            if (CommAPI.PortIsOnline)
                CommAPI.PortClose();

            panelOfUserControls.Controls.Clear();
            if (iApp != null)
            {
                iApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);
            }
            filePath = null;
            iApp = null;

            // Unlike releaseDevice, this also clears the analyzer name shown in the label.
            labelDeviceName.Text = null;

            return true;
        }
        /// <summary>
        /// Removes every editor, detaches the live-data listener and forgets the configuration and
        /// its file, leaving the port and the analyzer name as they are.
        /// </summary>
        private void releaseDevice()
        {
            // Used by fromDevice and loadDevice, where the port must stay open for a read or write
            // that follows.
            panelOfUserControls.Controls.Clear();
            if (iApp != null)
                iApp.RemoveCoreDataListener(onReceiveAnalysisCodeDataUIpdate);
            filePath = null;
            iApp = null;
        }

        /// <summary>
        /// Connection-only items follow the port state. Editing items follow whether a
        /// configuration is loaded.
        /// </summary>
        private void setMenuStates()
        {
            // Called on the Opened and Closed progress events and after each load, read and write,
            // so the menus follow both the port and the configuration.
            bool isOnline = CommAPI.PortIsOnline;
            bool loaded = iApp != null;
            connectToolStripMenuItem.Enabled = !isOnline;
            disconnectToolStripMenuItem.Enabled = isOnline;
            fromDeviceToolStripMenuItem.Enabled = isOnline;
            downloadToolStripMenuItem.Enabled = isOnline;
            controlToolStripMenuItem.Enabled = isOnline;
            chromatogramToolStripMenuItem.Enabled = isOnline;
            closeApplicationToolStripMenuItem.Enabled = loaded;
            systemCfgToolStripMenuItem.Enabled = loaded;
            componentDataToolStripMenuItem.Enabled = loaded;
            timedEventsToolStripMenuItem.Enabled = loaded;
            calculationsToolStripMenuItem.Enabled = loaded;
            alarmsToolStripMenuItem.Enabled = loaded;
            streamsToolStripMenuItem.Enabled = loaded;
            inputOutputToolStripMenuItem.Enabled = loaded;


            saveToolStripMenuItem.Enabled = loaded;
        }

        /// <summary>
        /// Handed to AutoCompleteInitialize as the handler for a chosen search prompt.
        /// </summary>
        private void _onScreenRequest(string userPrompt, string formName)
        {
        }

        /// <summary>
        /// The progress callback given to CommAPI.Initialize. It handles port open and close as
        /// well as transfer progress.
        /// </summary>
        private void updateCommProgress(CommAPI.ProgressType typ, int value, String message)
        {
            switch (typ)
            {
                case CommAPI.ProgressType.Closed:
                    // Closing the port hides both live-status strips, since no new core data will
                    // arrive.
                    statusStrip2.Visible = false;
                    statusStrip3.Visible = false;
                    setMenuStates();
                    break;

                case CommAPI.ProgressType.Opened:
                    setMenuStates();
                    break;

                case CommAPI.ProgressType.Initialize:
                    // The bar is used only for transfers larger than 128. For a value of 100, the
                    // bar stays unused until the next Initialize.
                    showProgress = (value > 128);
                    // Val and Min are both reset to 0 in one chained assignment. When the bar is
                    // not used, Max keeps its previous value.
                    panelProgress.Val = panelProgress.Min = 0;
                    if (showProgress)
                        panelProgress.Max = value;
                    break;

                case CommAPI.ProgressType.Update:
                    if (showProgress)
                    {
                        try
                        {
                            // Increments are added up and clamped at Max. DoEvents runs only when
                            // Max is reached, so the full bar gets painted.
                            float tmp = panelProgress.Val + value;
                            // For example, with Max 500 and Val 480, an Update of 40 gives 520,
                            // which is clamped to 500. That reaches Max and triggers DoEvents.
                            if (tmp > panelProgress.Max)
                                tmp = panelProgress.Max;
                            panelProgress.Val = tmp;

                            if (tmp == panelProgress.Max)
                                Application.DoEvents();
                        }
                        catch (Exception e)
                        {
                            Program.PostException(e, true);
                            // After one failure, updates are ignored until the next Initialize.
                            showProgress = false;
                        }
                    }
                    break;

                case CommAPI.ProgressType.Clear:
                    // Clear resets only the value. The range and showProgress stay as the last
                    // Initialize left them.
                    panelProgress.Val = 0;
                    break;
            }
        }
        private void onReadComplete(Object pIApp, String message)
        {
            // A non-null message means the read failed. The port is closed, and no configuration
            // is loaded.
            if (message != null)
            {
                CommAPI.PortClose();
                MessageBox.Show(this, message, "Read from Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                IDeviceApplication app = pIApp as IDeviceApplication;
                if (app != null)
                {
                    string[] listBoxStrings = UserControlSystem.ParseCustomerData(app.CustomerData.CustomerInfo);
                    // The first entry parsed from the customer info becomes the displayed analyzer
                    // name.
                    AnalyzerName = listBoxStrings[0];

                    loadDevice(app);

                    // The first detector strip is shown after every successful read.
                    statusStrip2.Visible = true;

                    // The second status strip is shown only when analog input 1 is a TCD.
                    IAnalogIns iAIs = app[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    if (iAIs.AnalogInputs[1].SensorClass == edbSensorClass.TCD)
                        statusStrip3.Visible = true;

                    //Add core listener delegate for (possible) update of core data...
                    app.AddCoreDataListener(onReceiveAnalysisCodeDataUIpdate, null);
                }
            }
            setMenuStates();
        }
        private void onWriteOrProgramComplete(Object pIApp, String message)
        {
            // A null message means the write succeeded. Either way the menus are refreshed
            // afterwards.
            if (message != null)
                MessageBox.Show(this, message, "Write to Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            setMenuStates();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when there is one, then lets the base form dispose
            // its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The controls are added with the fill panel first and the menu strip last. WinForms docks
        /// them in reverse order of addition, so the menu takes the top edge and the 4-pixel
        /// progress bar sits below it. The three status strips stack at the bottom, with
        /// statusStrip1 lowest, and the editor panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainFormGC));
            menuStrip1 = new MenuStrip();
            selectToolStripMenuItem = new ToolStripMenuItem();
            connectToolStripMenuItem = new ToolStripMenuItem();
            disconnectToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            scanNetworkToolStripMenuItem = new ToolStripMenuItem();
            clearScannedListToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            addConnectionToolStripMenuItem = new ToolStripMenuItem();
            editNetListToolStripMenuItem = new ToolStripMenuItem();
            applicationToolStripMenuItem = new ToolStripMenuItem();
            downloadToolStripMenuItem = new ToolStripMenuItem();
            offlineEditToolStripMenuItem = new ToolStripMenuItem();
            fromFileToolStripMenuItem = new ToolStripMenuItem();
            fromDeviceToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            inputOutputToolStripMenuItem = new ToolStripMenuItem();
            systemCfgToolStripMenuItem = new ToolStripMenuItem();
            componentDataToolStripMenuItem = new ToolStripMenuItem();
            timedEventsToolStripMenuItem = new ToolStripMenuItem();
            streamsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            alarmsToolStripMenuItem = new ToolStripMenuItem();
            calculationsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            closeApplicationToolStripMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem = new ToolStripMenuItem();
            reportsToolStripMenuItem = new ToolStripMenuItem();
            showConfigToolStripMenuItem = new ToolStripMenuItem();
            logsToolStripMenuItem = new ToolStripMenuItem();
            chromatogramToolStripMenuItem = new ToolStripMenuItem();
            controlToolStripMenuItem = new ToolStripMenuItem();
            autoCompleteToolStripComboBox = new ToolStripComboBox();
            statusStrip1 = new StatusStrip();
            labelDeviceName = new ToolStripStatusLabel();
            panelOfUserControls = new Panel();
            statusStrip3 = new StatusStrip();
            toolStripStatusLabelDet2 = new ToolStripStatusLabel();
            toolStripStatusLabelDet2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelMode2 = new ToolStripStatusLabel();
            toolStripStatusLabelMode2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelStream2 = new ToolStripStatusLabel();
            toolStripStatusLabelStream2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelNext2 = new ToolStripStatusLabel();
            toolStripStatusLabelNext2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelAnalysisTm2 = new ToolStripStatusLabel();
            toolStripStatusLabelAnalysisTm2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelCycleTm2 = new ToolStripStatusLabel();
            toolStripStatusLabelCycleTm2Dat = new ToolStripStatusLabel();
            toolStripStatusLabelRunNum2 = new ToolStripStatusLabel();
            toolStripStatusLabelRunNum2Dat = new ToolStripStatusLabel();
            statusStrip2 = new StatusStrip();
            toolStripStatusLabelDet1 = new ToolStripStatusLabel();
            toolStripStatusLabelDet1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelMode1 = new ToolStripStatusLabel();
            toolStripStatusLabelMode1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelStream1 = new ToolStripStatusLabel();
            toolStripStatusLabelStream1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelNext1 = new ToolStripStatusLabel();
            toolStripStatusLabelNext1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelAnalysisTm1 = new ToolStripStatusLabel();
            toolStripStatusLabelAnalysisTm1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelCycleTm1 = new ToolStripStatusLabel();
            toolStripStatusLabelCycleTm1Dat = new ToolStripStatusLabel();
            toolStripStatusLabelRunNum1 = new ToolStripStatusLabel();
            toolStripStatusLabelRunNum1Dat = new ToolStripStatusLabel();
            panelProgress = new PanelProgress();
            menuStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            statusStrip3.SuspendLayout();
            statusStrip2.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.BackColor = Color.DarkGray;
            menuStrip1.Items.AddRange(new ToolStripItem[] { selectToolStripMenuItem, applicationToolStripMenuItem, reportsToolStripMenuItem, logsToolStripMenuItem, chromatogramToolStripMenuItem, controlToolStripMenuItem, autoCompleteToolStripComboBox });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(765, 27);
            menuStrip1.TabIndex = 1;
            menuStrip1.Text = "menuStrip1";
            // 
            // selectToolStripMenuItem
            // 
            selectToolStripMenuItem.BackColor = Color.DarkGray;
            selectToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { connectToolStripMenuItem, disconnectToolStripMenuItem, toolStripSeparator1, scanNetworkToolStripMenuItem, clearScannedListToolStripMenuItem, toolStripSeparator2, addConnectionToolStripMenuItem, editNetListToolStripMenuItem });
            selectToolStripMenuItem.ForeColor = Color.Black;
            selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            selectToolStripMenuItem.Size = new Size(64, 23);
            selectToolStripMenuItem.Text = "Connect";
            selectToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // connectToolStripMenuItem
            // 
            connectToolStripMenuItem.Image = (Image)resources.GetObject("connectToolStripMenuItem.Image");
            connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            connectToolStripMenuItem.ShortcutKeys = Keys.C | Keys.Alt;
            connectToolStripMenuItem.ShowShortcutKeys = false;
            connectToolStripMenuItem.Size = new Size(163, 22);
            connectToolStripMenuItem.Text = "&Connect";
            connectToolStripMenuItem.DropDownOpening += connectToolStripMenuItem_DropDownOpening;
            // 
            // disconnectToolStripMenuItem
            // 
            disconnectToolStripMenuItem.Image = (Image)resources.GetObject("disconnectToolStripMenuItem.Image");
            disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            disconnectToolStripMenuItem.ShortcutKeys = Keys.D | Keys.Alt;
            disconnectToolStripMenuItem.ShowShortcutKeys = false;
            disconnectToolStripMenuItem.Size = new Size(163, 22);
            disconnectToolStripMenuItem.Text = "&Disconnect";
            disconnectToolStripMenuItem.Click += disconnectToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(160, 6);
            // 
            // scanNetworkToolStripMenuItem
            // 
            scanNetworkToolStripMenuItem.Name = "scanNetworkToolStripMenuItem";
            scanNetworkToolStripMenuItem.ShortcutKeys = Keys.S | Keys.Alt;
            scanNetworkToolStripMenuItem.ShowShortcutKeys = false;
            scanNetworkToolStripMenuItem.Size = new Size(163, 22);
            scanNetworkToolStripMenuItem.Text = "&Scan Network";
            scanNetworkToolStripMenuItem.Click += scanNetworkToolStripMenuItem_Click;
            // 
            // clearScannedListToolStripMenuItem
            // 
            clearScannedListToolStripMenuItem.Name = "clearScannedListToolStripMenuItem";
            clearScannedListToolStripMenuItem.ShortcutKeys = Keys.L | Keys.Alt;
            clearScannedListToolStripMenuItem.ShowShortcutKeys = false;
            clearScannedListToolStripMenuItem.Size = new Size(163, 22);
            clearScannedListToolStripMenuItem.Text = "C&lear Scanned List";
            clearScannedListToolStripMenuItem.Click += clearScannedListToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(160, 6);
            // 
            // addConnectionToolStripMenuItem
            // 
            addConnectionToolStripMenuItem.Name = "addConnectionToolStripMenuItem";
            addConnectionToolStripMenuItem.ShortcutKeys = Keys.A | Keys.Alt;
            addConnectionToolStripMenuItem.ShowShortcutKeys = false;
            addConnectionToolStripMenuItem.Size = new Size(163, 22);
            addConnectionToolStripMenuItem.Text = "&Add Connection";
            addConnectionToolStripMenuItem.Click += addConnectionToolStripMenuItem_Click;
            // 
            // editNetListToolStripMenuItem
            // 
            editNetListToolStripMenuItem.Name = "editNetListToolStripMenuItem";
            editNetListToolStripMenuItem.ShortcutKeys = Keys.E | Keys.Alt;
            editNetListToolStripMenuItem.ShowShortcutKeys = false;
            editNetListToolStripMenuItem.Size = new Size(163, 22);
            editNetListToolStripMenuItem.Text = "&Edit Connections";
            // 
            // applicationToolStripMenuItem
            // 
            applicationToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { downloadToolStripMenuItem, offlineEditToolStripMenuItem, toolStripSeparator3, inputOutputToolStripMenuItem, systemCfgToolStripMenuItem, componentDataToolStripMenuItem, timedEventsToolStripMenuItem, streamsToolStripMenuItem, toolStripSeparator4, alarmsToolStripMenuItem, calculationsToolStripMenuItem, toolStripSeparator5, closeApplicationToolStripMenuItem, saveToolStripMenuItem });
            applicationToolStripMenuItem.Name = "applicationToolStripMenuItem";
            applicationToolStripMenuItem.Size = new Size(93, 23);
            applicationToolStripMenuItem.Text = "Configuration";
            applicationToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // downloadToolStripMenuItem
            // 
            downloadToolStripMenuItem.Image = (Image)resources.GetObject("downloadToolStripMenuItem.Image");
            downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            downloadToolStripMenuItem.Size = new Size(201, 22);
            downloadToolStripMenuItem.Text = "Write App. to Analyzer...";
            downloadToolStripMenuItem.Click += downloadToolStripMenuItem_Click;
            // 
            // offlineEditToolStripMenuItem
            // 
            offlineEditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { fromFileToolStripMenuItem, fromDeviceToolStripMenuItem });
            offlineEditToolStripMenuItem.Image = (Image)Resources.edit;
            offlineEditToolStripMenuItem.Name = "offlineEditToolStripMenuItem";
            offlineEditToolStripMenuItem.Size = new Size(201, 22);
            offlineEditToolStripMenuItem.Text = "Offline Edit";
            // 
            // fromFileToolStripMenuItem
            // 
            fromFileToolStripMenuItem.Image = (Image)Resources.fileopen1;
            fromFileToolStripMenuItem.Name = "fromFileToolStripMenuItem";
            fromFileToolStripMenuItem.Size = new Size(150, 22);
            fromFileToolStripMenuItem.Text = "From File";
            fromFileToolStripMenuItem.Click += fromFileToolStripMenuItem_Click;
            // 
            // fromDeviceToolStripMenuItem
            // 
            fromDeviceToolStripMenuItem.Image = (Image)resources.GetObject("fromDeviceToolStripMenuItem.Image");
            fromDeviceToolStripMenuItem.Name = "fromDeviceToolStripMenuItem";
            fromDeviceToolStripMenuItem.Size = new Size(150, 22);
            fromDeviceToolStripMenuItem.Text = "From Analyzer";
            fromDeviceToolStripMenuItem.Click += fromDeviceToolStripMenuItem_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(198, 6);
            // 
            // inputOutputToolStripMenuItem
            // 
            inputOutputToolStripMenuItem.Name = "inputOutputToolStripMenuItem";
            inputOutputToolStripMenuItem.Size = new Size(201, 22);
            inputOutputToolStripMenuItem.Text = "Hardware";
            inputOutputToolStripMenuItem.Click += inputOutputToolStripMenuItem_Click;
            // 
            // systemCfgToolStripMenuItem
            // 
            systemCfgToolStripMenuItem.Name = "systemCfgToolStripMenuItem";
            systemCfgToolStripMenuItem.Size = new Size(201, 22);
            systemCfgToolStripMenuItem.Text = "System";
            systemCfgToolStripMenuItem.Click += systemCfgToolStripMenuItem_Click;
            // 
            // componentDataToolStripMenuItem
            // 
            componentDataToolStripMenuItem.Name = "componentDataToolStripMenuItem";
            componentDataToolStripMenuItem.Size = new Size(201, 22);
            componentDataToolStripMenuItem.Text = "Component Data";
            componentDataToolStripMenuItem.Click += componentDataToolStripMenuItem_Click;
            // 
            // timedEventsToolStripMenuItem
            // 
            timedEventsToolStripMenuItem.Name = "timedEventsToolStripMenuItem";
            timedEventsToolStripMenuItem.Size = new Size(201, 22);
            timedEventsToolStripMenuItem.Text = "Timed Events";
            timedEventsToolStripMenuItem.Click += timedEventsToolStripMenuItem_Click;
            // 
            // streamsToolStripMenuItem
            // 
            streamsToolStripMenuItem.Name = "streamsToolStripMenuItem";
            streamsToolStripMenuItem.Size = new Size(201, 22);
            streamsToolStripMenuItem.Text = "Streams";
            streamsToolStripMenuItem.Click += streamsToolStripMenuItem_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(198, 6);
            // 
            // alarmsToolStripMenuItem
            // 
            alarmsToolStripMenuItem.Name = "alarmsToolStripMenuItem";
            alarmsToolStripMenuItem.Size = new Size(201, 22);
            alarmsToolStripMenuItem.Text = "Alarms";
            alarmsToolStripMenuItem.Click += alarmsToolStripMenuItem_Click;
            // 
            // calculationsToolStripMenuItem
            // 
            calculationsToolStripMenuItem.Name = "calculationsToolStripMenuItem";
            calculationsToolStripMenuItem.Size = new Size(201, 22);
            calculationsToolStripMenuItem.Text = "Calculations";
            calculationsToolStripMenuItem.Click += calculationsToolStripMenuItem_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(198, 6);
            // 
            // closeApplicationToolStripMenuItem
            // 
            closeApplicationToolStripMenuItem.Image = (Image)Mibedor.ICE.Properties.Resources.fileclose;
            closeApplicationToolStripMenuItem.Name = "closeApplicationToolStripMenuItem";
            closeApplicationToolStripMenuItem.Size = new Size(201, 22);
            closeApplicationToolStripMenuItem.Text = "Close";
            closeApplicationToolStripMenuItem.ToolTipText = "Close current configuration";
            closeApplicationToolStripMenuItem.Click += closeApplicationToolStripMenuItem_Click;
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Image = (Image)Resources.filesave;
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Size = new Size(201, 22);
            saveToolStripMenuItem.Text = "Save";
            saveToolStripMenuItem.Click += saveToolStripMenuItem_Click;
            // 
            // reportsToolStripMenuItem
            // 
            reportsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { showConfigToolStripMenuItem });
            reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            reportsToolStripMenuItem.Size = new Size(59, 23);
            reportsToolStripMenuItem.Text = "Reports";
            reportsToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // showConfigToolStripMenuItem
            // 
            showConfigToolStripMenuItem.Name = "showConfigToolStripMenuItem";
            showConfigToolStripMenuItem.Size = new Size(180, 22);
            showConfigToolStripMenuItem.Text = "Configuration";
            showConfigToolStripMenuItem.Click += showConfigToolStripMenuItem_Click;
            // 
            // logsToolStripMenuItem
            // 
            logsToolStripMenuItem.Name = "logsToolStripMenuItem";
            logsToolStripMenuItem.Size = new Size(44, 23);
            logsToolStripMenuItem.Text = "Logs";
            logsToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chromatogramToolStripMenuItem
            // 
            chromatogramToolStripMenuItem.Name = "chromatogramToolStripMenuItem";
            chromatogramToolStripMenuItem.Size = new Size(101, 23);
            chromatogramToolStripMenuItem.Text = "Chromatogram";
            chromatogramToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // controlToolStripMenuItem
            // 
            controlToolStripMenuItem.Name = "controlToolStripMenuItem";
            controlToolStripMenuItem.Size = new Size(59, 23);
            controlToolStripMenuItem.Text = "Control";
            controlToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
            controlToolStripMenuItem.Click += controlToolStripMenuItem_Click;
            // 
            // autoCompleteToolStripComboBox
            // 
            autoCompleteToolStripComboBox.AutoSize = false;
            autoCompleteToolStripComboBox.Name = "autoCompleteToolStripComboBox";
            autoCompleteToolStripComboBox.Size = new Size(200, 23);
            autoCompleteToolStripComboBox.Text = "Enter search text here";
            // 
            // statusStrip1
            // 
            statusStrip1.BackColor = Color.Transparent;
            statusStrip1.ImageScalingSize = new Size(20, 20);
            statusStrip1.Items.AddRange(new ToolStripItem[] { labelDeviceName });
            statusStrip1.Location = new Point(0, 421);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(765, 22);
            statusStrip1.TabIndex = 4;
            statusStrip1.Text = "statusStrip1";
            // 
            // labelDeviceName
            // 
            labelDeviceName.BorderStyle = Border3DStyle.Etched;
            labelDeviceName.ForeColor = Color.White;
            labelDeviceName.Name = "labelDeviceName";
            labelDeviceName.Size = new Size(26, 17);
            labelDeviceName.Text = "GC:";
            labelDeviceName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelOfUserControls
            // 
            panelOfUserControls.BackColor = Color.Transparent;
            panelOfUserControls.Dock = DockStyle.Fill;
            panelOfUserControls.Location = new Point(0, 31);
            panelOfUserControls.Name = "panelOfUserControls";
            panelOfUserControls.Size = new Size(765, 346);
            panelOfUserControls.TabIndex = 5;
            // 
            // statusStrip3
            // 
            statusStrip3.BackColor = Color.Black;
            statusStrip3.Items.AddRange(new ToolStripItem[] { toolStripStatusLabelDet2, toolStripStatusLabelDet2Dat, toolStripStatusLabelMode2, toolStripStatusLabelMode2Dat, toolStripStatusLabelStream2, toolStripStatusLabelStream2Dat, toolStripStatusLabelNext2, toolStripStatusLabelNext2Dat, toolStripStatusLabelAnalysisTm2, toolStripStatusLabelAnalysisTm2Dat, toolStripStatusLabelCycleTm2, toolStripStatusLabelCycleTm2Dat, toolStripStatusLabelRunNum2, toolStripStatusLabelRunNum2Dat });
            statusStrip3.Location = new Point(0, 399);
            statusStrip3.Name = "statusStrip3";
            statusStrip3.Size = new Size(765, 22);
            statusStrip3.SizingGrip = false;
            statusStrip3.TabIndex = 6;
            statusStrip3.Text = "statusStrip3";
            // 
            // toolStripStatusLabelDet2
            // 
            toolStripStatusLabelDet2.ForeColor = Color.White;
            toolStripStatusLabelDet2.Name = "toolStripStatusLabelDet2";
            toolStripStatusLabelDet2.Size = new Size(44, 17);
            toolStripStatusLabelDet2.Text = "Det #1:";
            toolStripStatusLabelDet2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelDet2Dat
            // 
            toolStripStatusLabelDet2Dat.AutoSize = false;
            toolStripStatusLabelDet2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelDet2Dat.Name = "toolStripStatusLabelDet2Dat";
            toolStripStatusLabelDet2Dat.Size = new Size(50, 17);
            toolStripStatusLabelDet2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMode2
            // 
            toolStripStatusLabelMode2.ForeColor = Color.White;
            toolStripStatusLabelMode2.Name = "toolStripStatusLabelMode2";
            toolStripStatusLabelMode2.Size = new Size(41, 17);
            toolStripStatusLabelMode2.Text = "Mode:";
            toolStripStatusLabelMode2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMode2Dat
            // 
            toolStripStatusLabelMode2Dat.AutoSize = false;
            toolStripStatusLabelMode2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelMode2Dat.Name = "toolStripStatusLabelMode2Dat";
            toolStripStatusLabelMode2Dat.Size = new Size(130, 17);
            toolStripStatusLabelMode2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStream2
            // 
            toolStripStatusLabelStream2.ForeColor = Color.White;
            toolStripStatusLabelStream2.Name = "toolStripStatusLabelStream2";
            toolStripStatusLabelStream2.Size = new Size(50, 17);
            toolStripStatusLabelStream2.Text = "Current:";
            toolStripStatusLabelStream2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStream2Dat
            // 
            toolStripStatusLabelStream2Dat.AutoSize = false;
            toolStripStatusLabelStream2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelStream2Dat.Name = "toolStripStatusLabelStream2Dat";
            toolStripStatusLabelStream2Dat.Size = new Size(70, 17);
            toolStripStatusLabelStream2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext2
            // 
            toolStripStatusLabelNext2.ForeColor = Color.White;
            toolStripStatusLabelNext2.Name = "toolStripStatusLabelNext2";
            toolStripStatusLabelNext2.Size = new Size(34, 17);
            toolStripStatusLabelNext2.Text = "Next:";
            toolStripStatusLabelNext2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext2Dat
            // 
            toolStripStatusLabelNext2Dat.AutoSize = false;
            toolStripStatusLabelNext2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelNext2Dat.Name = "toolStripStatusLabelNext2Dat";
            toolStripStatusLabelNext2Dat.Size = new Size(70, 17);
            toolStripStatusLabelNext2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTm2
            // 
            toolStripStatusLabelAnalysisTm2.ForeColor = Color.White;
            toolStripStatusLabelAnalysisTm2.Name = "toolStripStatusLabelAnalysisTm2";
            toolStripStatusLabelAnalysisTm2.Size = new Size(51, 17);
            toolStripStatusLabelAnalysisTm2.Text = "Ana Tm:";
            toolStripStatusLabelAnalysisTm2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTm2Dat
            // 
            toolStripStatusLabelAnalysisTm2Dat.AutoSize = false;
            toolStripStatusLabelAnalysisTm2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelAnalysisTm2Dat.Name = "toolStripStatusLabelAnalysisTm2Dat";
            toolStripStatusLabelAnalysisTm2Dat.Size = new Size(30, 17);
            toolStripStatusLabelAnalysisTm2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelCycleTm2
            // 
            toolStripStatusLabelCycleTm2.ForeColor = Color.White;
            toolStripStatusLabelCycleTm2.Name = "toolStripStatusLabelCycleTm2";
            toolStripStatusLabelCycleTm2.Size = new Size(50, 17);
            toolStripStatusLabelCycleTm2.Text = "Cyc Tm:";
            toolStripStatusLabelCycleTm2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelCycleTm2Dat
            // 
            toolStripStatusLabelCycleTm2Dat.AutoSize = false;
            toolStripStatusLabelCycleTm2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelCycleTm2Dat.Name = "toolStripStatusLabelCycleTm2Dat";
            toolStripStatusLabelCycleTm2Dat.Size = new Size(30, 17);
            toolStripStatusLabelCycleTm2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelRunNum2
            // 
            toolStripStatusLabelRunNum2.AutoSize = false;
            toolStripStatusLabelRunNum2.ForeColor = Color.White;
            toolStripStatusLabelRunNum2.Name = "toolStripStatusLabelRunNum2";
            toolStripStatusLabelRunNum2.Size = new Size(31, 17);
            toolStripStatusLabelRunNum2.Text = "Run:";
            toolStripStatusLabelRunNum2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelRunNum2Dat
            // 
            toolStripStatusLabelRunNum2Dat.AutoSize = false;
            toolStripStatusLabelRunNum2Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelRunNum2Dat.Name = "toolStripStatusLabelRunNum2Dat";
            toolStripStatusLabelRunNum2Dat.Size = new Size(20, 17);
            toolStripStatusLabelRunNum2Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusStrip2
            // 
            statusStrip2.BackColor = Color.Black;
            statusStrip2.Items.AddRange(new ToolStripItem[] { toolStripStatusLabelDet1, toolStripStatusLabelDet1Dat, toolStripStatusLabelMode1, toolStripStatusLabelMode1Dat, toolStripStatusLabelStream1, toolStripStatusLabelStream1Dat, toolStripStatusLabelNext1, toolStripStatusLabelNext1Dat, toolStripStatusLabelAnalysisTm1, toolStripStatusLabelAnalysisTm1Dat, toolStripStatusLabelCycleTm1, toolStripStatusLabelCycleTm1Dat, toolStripStatusLabelRunNum1, toolStripStatusLabelRunNum1Dat });
            statusStrip2.Location = new Point(0, 377);
            statusStrip2.Name = "statusStrip2";
            statusStrip2.Size = new Size(765, 22);
            statusStrip2.SizingGrip = false;
            statusStrip2.TabIndex = 7;
            statusStrip2.Text = "statusStrip2";
            // 
            // toolStripStatusLabelDet1
            // 
            toolStripStatusLabelDet1.ForeColor = Color.White;
            toolStripStatusLabelDet1.Name = "toolStripStatusLabelDet1";
            toolStripStatusLabelDet1.Size = new Size(44, 17);
            toolStripStatusLabelDet1.Text = "Det #1:";
            toolStripStatusLabelDet1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelDet1Dat
            // 
            toolStripStatusLabelDet1Dat.AutoSize = false;
            toolStripStatusLabelDet1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelDet1Dat.Name = "toolStripStatusLabelDet1Dat";
            toolStripStatusLabelDet1Dat.Size = new Size(50, 17);
            toolStripStatusLabelDet1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMode1
            // 
            toolStripStatusLabelMode1.ForeColor = Color.White;
            toolStripStatusLabelMode1.Name = "toolStripStatusLabelMode1";
            toolStripStatusLabelMode1.Size = new Size(41, 17);
            toolStripStatusLabelMode1.Text = "Mode:";
            toolStripStatusLabelMode1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMode1Dat
            // 
            toolStripStatusLabelMode1Dat.AutoSize = false;
            toolStripStatusLabelMode1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelMode1Dat.Name = "toolStripStatusLabelMode1Dat";
            toolStripStatusLabelMode1Dat.Size = new Size(130, 17);
            toolStripStatusLabelMode1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStream1
            // 
            toolStripStatusLabelStream1.ForeColor = Color.White;
            toolStripStatusLabelStream1.Name = "toolStripStatusLabelStream1";
            toolStripStatusLabelStream1.Size = new Size(50, 17);
            toolStripStatusLabelStream1.Text = "Current:";
            toolStripStatusLabelStream1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStream1Dat
            // 
            toolStripStatusLabelStream1Dat.AutoSize = false;
            toolStripStatusLabelStream1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelStream1Dat.Name = "toolStripStatusLabelStream1Dat";
            toolStripStatusLabelStream1Dat.Size = new Size(70, 17);
            toolStripStatusLabelStream1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext1
            // 
            toolStripStatusLabelNext1.ForeColor = Color.White;
            toolStripStatusLabelNext1.Name = "toolStripStatusLabelNext1";
            toolStripStatusLabelNext1.Size = new Size(34, 17);
            toolStripStatusLabelNext1.Text = "Next:";
            toolStripStatusLabelNext1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext1Dat
            // 
            toolStripStatusLabelNext1Dat.AutoSize = false;
            toolStripStatusLabelNext1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelNext1Dat.Name = "toolStripStatusLabelNext1Dat";
            toolStripStatusLabelNext1Dat.Size = new Size(70, 17);
            toolStripStatusLabelNext1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTm1
            // 
            toolStripStatusLabelAnalysisTm1.ForeColor = Color.White;
            toolStripStatusLabelAnalysisTm1.Name = "toolStripStatusLabelAnalysisTm1";
            toolStripStatusLabelAnalysisTm1.Size = new Size(51, 17);
            toolStripStatusLabelAnalysisTm1.Text = "Ana Tm:";
            toolStripStatusLabelAnalysisTm1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTm1Dat
            // 
            toolStripStatusLabelAnalysisTm1Dat.AutoSize = false;
            toolStripStatusLabelAnalysisTm1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelAnalysisTm1Dat.Name = "toolStripStatusLabelAnalysisTm1Dat";
            toolStripStatusLabelAnalysisTm1Dat.Size = new Size(30, 17);
            toolStripStatusLabelAnalysisTm1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelCycleTm1
            // 
            toolStripStatusLabelCycleTm1.ForeColor = Color.White;
            toolStripStatusLabelCycleTm1.Name = "toolStripStatusLabelCycleTm1";
            toolStripStatusLabelCycleTm1.Size = new Size(50, 17);
            toolStripStatusLabelCycleTm1.Text = "Cyc Tm:";
            toolStripStatusLabelCycleTm1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelCycleTm1Dat
            // 
            toolStripStatusLabelCycleTm1Dat.AutoSize = false;
            toolStripStatusLabelCycleTm1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelCycleTm1Dat.Name = "toolStripStatusLabelCycleTm1Dat";
            toolStripStatusLabelCycleTm1Dat.Size = new Size(30, 17);
            toolStripStatusLabelCycleTm1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelRunNum1
            // 
            toolStripStatusLabelRunNum1.ForeColor = Color.White;
            toolStripStatusLabelRunNum1.Name = "toolStripStatusLabelRunNum1";
            toolStripStatusLabelRunNum1.Size = new Size(31, 17);
            toolStripStatusLabelRunNum1.Text = "Run:";
            toolStripStatusLabelRunNum1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelRunNum1Dat
            // 
            toolStripStatusLabelRunNum1Dat.AutoSize = false;
            toolStripStatusLabelRunNum1Dat.ForeColor = Color.Cyan;
            toolStripStatusLabelRunNum1Dat.Name = "toolStripStatusLabelRunNum1Dat";
            toolStripStatusLabelRunNum1Dat.Size = new Size(20, 17);
            toolStripStatusLabelRunNum1Dat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelProgress
            // 
            panelProgress.BackColor = Color.Transparent;
            panelProgress.Dock = DockStyle.Top;
            panelProgress.ForeColor = Color.Cyan;
            panelProgress.Location = new Point(0, 27);
            panelProgress.Max = 100F;
            panelProgress.Min = 0F;
            panelProgress.Name = "panelProgress";
            panelProgress.Size = new Size(765, 4);
            panelProgress.TabIndex = 8;
            panelProgress.Val = 0F;
            // 
            // MainFormGC
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            BackgroundImage = Resources.Mibedor_ICE__GC_;
            BackgroundImageLayout = ImageLayout.Zoom;
            ClientSize = new Size(765, 443);
            Controls.Add(panelOfUserControls);
            Controls.Add(statusStrip2);
            Controls.Add(statusStrip3);
            Controls.Add(statusStrip1);
            Controls.Add(panelProgress);
            Controls.Add(menuStrip1);
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "MainFormGC";
            Text = "Mibedor GC";
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            statusStrip3.ResumeLayout(false);
            statusStrip3.PerformLayout();
            statusStrip2.ResumeLayout(false);
            statusStrip2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void _onFieldValueChanged(IDeviceObject field)
        {
            // The form is dirty exactly while the change log has entries, so an undo back to an
            // empty log clears the "*".
            IsDirty = iApp.ChangeLogger.Items.Count > 0;
        }

        private void onReceiveAnalysisCodeDataUIpdate(IDeviceSection iSec, Object asyncObj)
        {
            // The section is taken as ICoreResultsE, and its App supplies the configuration used
            // for the stream lookups below.
            ICoreResultsE cDat = iSec as ICoreResultsE;
            IHybridAnalyses iAnalyses = cDat.App[SectionCode.Setup_Analyses] as IHybridAnalyses;
            IAnalogIns iAIs = cDat.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
            // Detector 1 shows the current stream from runtime 1, and the first entry in the
            // stream queue as the next stream.
            IProductStream iStream = cDat.App.GetStream(cDat.AnalysisRuntime1.StreamID);

            // "F2" gives two decimals, so an output of 12.3456 shows as "12.35".
            toolStripStatusLabelDet1Dat.Text = cDat.AIs[0].OutputValue.ToString("F2");
            toolStripStatusLabelMode1Dat.Text = _modeToString(cDat.AnalysisRuntime1, iStream, cDat.HaltCommanded);
            toolStripStatusLabelStream1Dat.Text = _streamToName(iStream);
            // The next stream for detector 1 is the stream of the first entry in the core data's
            // stream queue.
            toolStripStatusLabelNext1Dat.Text = _streamToName(cDat.App.GetStream(cDat.StreamQueue[0].StreamID));
            toolStripStatusLabelAnalysisTm1Dat.Text = cDat.AnalysisRuntime1.Elapsed.Text;
            toolStripStatusLabelCycleTm1Dat.Text = cDat.AnalysisRuntime1.CycleTicks.Text;
            toolStripStatusLabelRunNum1Dat.Text = cDat.AnalysisRuntime1.CurrentRunCount.ToString();

            // The second detector row is refreshed and kept visible only while analog input 1 is a
            // TCD. Otherwise the row is hidden.
            if (iAIs.AnalogInputs[1].SensorClass == edbSensorClass.TCD)
            {
                // The strip is shown on every update while the sensor is a TCD, so it reappears
                // even if something else hid it.
                statusStrip3.Visible = true;
                toolStripStatusLabelDet2Dat.Text = cDat.AIs[1].OutputValue.ToString("F2");

                // Fields for detector 2 are updated only while the analysis ID of runtime 2 is
                // below 10. Otherwise they keep their last values.
                if (cDat.AnalysisRuntime2.AnalysisID < 10) //Hack! Until ready to activate backflush analysis...
                {
                    iStream = cDat.App.GetStream(cDat.AnalysisRuntime2.StreamID);
                    toolStripStatusLabelMode2Dat.Text = _modeToString(cDat.AnalysisRuntime2, iStream, cDat.HaltCommanded);
                    toolStripStatusLabelStream2Dat.Text = _streamToName(iStream);
                    // For detector 2, the next stream is taken from the purging stream, not from
                    // the stream queue.
                    toolStripStatusLabelNext2Dat.Text = _streamToName(cDat.App.GetStream(cDat.AnalysisRuntime2.PurgingStream));
                    toolStripStatusLabelAnalysisTm2Dat.Text = cDat.AnalysisRuntime2.Elapsed.Text;
                    toolStripStatusLabelCycleTm2Dat.Text = cDat.AnalysisRuntime2.CycleTicks.Text;
                    toolStripStatusLabelRunNum2Dat.Text = cDat.AnalysisRuntime2.CurrentRunCount.ToString();
                }
            }
            else
                statusStrip3.Visible = false;

            // Every open editor also gets the same live data.
            foreach (Control c in panelOfUserControls.Controls)
                if (c is IGCUserControl)
                    ((IGCUserControl)c).UpdateLive(cDat);
        }
        /// <summary>
        /// Maps machine states 1 to 5 to their label. Any other state shows "Idle". In state 4 a
        /// non-analysis stream shows "Calibrate", and a null stream shows "Analysis".
        /// </summary>
        private static string _modeToString(IAnalysisRuntime iAna, IProductStream iStream, bool haltCommanded)
        {
            // Starts at "Idle", which covers state 0 and any state the switch does not list.
            string text = t1;

            switch (iAna.MachineState)
            {
                case 1: text = t2; break;//dbAnalysisManagerState.StreamSwitching
                case 2: text = t3; break;//dbAnalysisManagerState.Transporting
                case 3: text = t4; break;//dbAnalysisManagerState.PreparationForAnalysis
                case 4://dbAnalysisManagerState.Analyzing
                    if (iStream != null)
                        text = iStream.StrType == dbStreamType.Analysis ? t5 : "Calibrate";
                    else
                        text = t5;
                    break;
                case 5: text = t6; break;//dbAnalysisManagerState.AnalysisFinalization
            }

            // While a halt is commanded, state 0 reads "Idle" and other states get "(Halt
            // Pending)" appended, for example "Purge (Halt Pending)".
            if (haltCommanded)
            {
                // For example, with a halt commanded, state 0 gives "Idle", and state 4 on a
                // non-analysis stream gives "Calibrate (Halt Pending)".
                if (iAna.MachineState == 0)
                    text = t1;
                else
                    text = string.Format("{0} {1}", text, hlting);
            }

            return text;
        }
        /// <summary>
        /// Returns null for a missing stream, which leaves the label blank.
        /// </summary>
        private static string _streamToName(IProductStream iStream) { return iStream != null ? iStream.Name : null; }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem selectToolStripMenuItem;
        private ToolStripMenuItem applicationToolStripMenuItem;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private ToolStripMenuItem logsToolStripMenuItem;
        private ToolStripMenuItem chromatogramToolStripMenuItem;
        private ToolStripMenuItem controlToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem offlineEditToolStripMenuItem;
        private ToolStripMenuItem fromFileToolStripMenuItem;
        private ToolStripMenuItem fromDeviceToolStripMenuItem;
        private ToolStripMenuItem systemCfgToolStripMenuItem;
        private ToolStripMenuItem componentDataToolStripMenuItem;
        private ToolStripMenuItem timedEventsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem calculationsToolStripMenuItem;
        private ToolStripMenuItem alarmsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem streamsToolStripMenuItem;
        private ToolStripMenuItem inputOutputToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem closeApplicationToolStripMenuItem;
        private ToolStripMenuItem showConfigToolStripMenuItem;
        private ToolStripComboBox autoCompleteToolStripComboBox;
        private ToolStripMenuItem scanNetworkToolStripMenuItem;
        private ToolStripMenuItem addConnectionToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem clearScannedListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem editNetListToolStripMenuItem;
        private StatusStrip statusStrip1;
        /// <summary>
        /// Shows the analyzer name, with a leading "*" while there are unsaved changes.
        /// </summary>
        private ToolStripStatusLabel labelDeviceName;
        /// <summary>
        /// Hosts the docked editors. showWindow, compile and the live-data handler all walk its
        /// Controls.
        /// </summary>
        private Panel panelOfUserControls;
        /// <summary>
        /// Live status row for the second detector, shown only while analog input 1 is a TCD.
        /// </summary>
        private StatusStrip statusStrip3;
        /// <summary>
        /// Live status row for the first detector, shown after a successful read and hidden when
        /// the port closes.
        /// </summary>
        private StatusStrip statusStrip2;
        /// <summary>
        /// The thin progress bar under the menu, driven by updateCommProgress and ProgressUpdate.
        /// </summary>
        private PanelProgress panelProgress;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelAnalysisTm1;
        private ToolStripStatusLabel toolStripStatusLabelAnalysisTm1Dat;
        private ToolStripStatusLabel toolStripStatusLabelAnalysisTm2;
        private ToolStripStatusLabel toolStripStatusLabelAnalysisTm2Dat;
        private ToolStripStatusLabel toolStripStatusLabelCycleTm1;
        private ToolStripStatusLabel toolStripStatusLabelCycleTm1Dat;
        private ToolStripStatusLabel toolStripStatusLabelCycleTm2;
        private ToolStripStatusLabel toolStripStatusLabelCycleTm2Dat;
        private ToolStripStatusLabel toolStripStatusLabelDet1;
        private ToolStripStatusLabel toolStripStatusLabelDet1Dat;
        private ToolStripStatusLabel toolStripStatusLabelDet2;
        private ToolStripStatusLabel toolStripStatusLabelDet2Dat;
        private ToolStripStatusLabel toolStripStatusLabelMode1;
        private ToolStripStatusLabel toolStripStatusLabelMode1Dat;
        private ToolStripStatusLabel toolStripStatusLabelMode2;
        private ToolStripStatusLabel toolStripStatusLabelMode2Dat;
        private ToolStripStatusLabel toolStripStatusLabelNext1;
        private ToolStripStatusLabel toolStripStatusLabelNext1Dat;
        private ToolStripStatusLabel toolStripStatusLabelNext2;
        private ToolStripStatusLabel toolStripStatusLabelNext2Dat;
        private ToolStripStatusLabel toolStripStatusLabelRunNum1;
        private ToolStripStatusLabel toolStripStatusLabelRunNum1Dat;
        private ToolStripStatusLabel toolStripStatusLabelRunNum2;
        private ToolStripStatusLabel toolStripStatusLabelRunNum2Dat;
        private ToolStripStatusLabel toolStripStatusLabelStream1;
        private ToolStripStatusLabel toolStripStatusLabelStream1Dat;
        private ToolStripStatusLabel toolStripStatusLabelStream2;
        private ToolStripStatusLabel toolStripStatusLabelStream2Dat;

        /// <summary>
        /// Dispose checks this for null before disposing it.
        /// </summary>
        private IContainer components = null;
    }
}
