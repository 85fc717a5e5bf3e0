/*
 * Main desktop window that hosts device and tool pages as tabs, drives device communication from
 * its menus and toolbar, and restores its session between runs. The constructor queues
 * command-line files and starts the services. OnLoad reads the language, report and window
 * settings from Desktop.config, and OnShown applies the saved bounds, runs the access check and
 * then opens the queued files through loadDevice. loadDevice decides whether an incoming
 * application gets a new BasketDevice tab, replaces a tab's owner, merges into it, or is
 * translated into it after the user confirms. Read, write and program requests disable the Read
 * and Write buttons until their completion callback runs on the UI thread, where the form also
 * updates the progress bar and link image. OnFormClosing writes preferences and then
 * Desktop.config, in the exact line order OnLoad reads back, before it stops the services.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.DeviceUI.ClassF.ADS131M08Demo;
using Mibedor.ICE.MFC.DeviceUI.ClassF.RetrofitBoad;
using Mibedor.ICE.MFC.DeviceUI.ClassF.TCDSensor;
using Mibedor.ICE.MFC.Hyperterm;
using Mibedor.ICE.MFC.Modcom;
using Mibedor.ICE.MFC.ObjectParser;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Calculations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Editors;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Tests;

namespace Mibedor.ICE.MFC.Desktop
{
    /// <summary>
    /// Device pages in tabControlApps are BasketDevice controls, and tool pages are other controls
    /// added through AddPage. Lookups walk tabControlApps.Controls up to TabCount and skip anything
    /// that is not a BasketDevice.
    /// </summary>
    internal class MainFormICE : Form
    {
        /// <summary>
        /// Written as the first line of Desktop.config and compared with the first line on load. If
        /// they differ, the file is closed and no saved setting is applied.
        /// </summary>
        private const string configFileID = "F8DE2D27-A618-4AF6-89C0-23814FB60F1A";
        /// <summary>
        /// Written as the second line. On load, a match means the next line is a count of saved
        /// paths. Any other value makes the loader use the older layout, which has exactly one path
        /// line.
        /// </summary>
        private const string configFileVersion = "2.0";

        /// <summary>
        /// Indexed by link state: 0 idle, 1 receive, 2 transmit, matching the cases in
        /// updateCommProgress.
        /// </summary>
        private static Bitmap[] linkStateImages = new Bitmap[]{new Bitmap(Resources.commIdle),
                                                              new Bitmap(Resources.commRx),
                                                              new Bitmap(Resources.commTx)};

        /// <summary>
        /// Printer and page setup both go through this object, and OnFormClosing persists its
        /// settings with SaveSettings after Desktop.config is written.
        /// </summary>
        private Printer printer = new Printer();
        /// <summary>
        /// promptUserSave asks only while this is true, and otherwise returns OK without a prompt.
        /// </summary>
        private bool isFileDirty = false;
        /// <summary>
        /// Default splitter positions that loadDevice passes to every new BasketDevice. OnLoad
        /// replaces them from Desktop.config, and OnFormClosing replaces them with the active
        /// device page's splitters before saving.
        /// </summary>
        private int splitterPosMenu = 45;
        private int splitterPosCal = 75;
        /// <summary>
        /// This value's config line comes after the serial-speed line, so a file that ends before
        /// it keeps the default of 250.
        /// </summary>
        private int splitterPosVars = 250;

        /// <summary>
        /// OnLoad fills these three fields and OnShown applies them. They are stored in between
        /// because OnLoad runs before the form is shown.
        /// </summary>
        private System.Drawing.Point initPt;
        private System.Drawing.Size initSz;
        private System.Windows.Forms.FormWindowState initWindowState;
        /// <summary>
        /// Starts with the command-line paths from the constructor. OnLoad adds the saved paths
        /// only when this list is still empty, and OnShown opens every entry.
        /// </summary>
        private System.Collections.Generic.List<string> openFileList = new System.Collections.Generic.List<string>();

        private const string productBrief = "Mibedor ICE";
        private const string optionsMenuItemName = "user options";

        /// <summary>
        /// The Initialize progress case sets this, and the Update case reads it. An exception
        /// during an update clears it, so later updates leave the bar alone until the next
        /// Initialize.
        /// </summary>
        private bool showProgress = false;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private CustomTabControl tabControlApps;
        private ToolStripMenuItem reportingToolStripMenuItem;
        private ToolStripMenuItem chartOpenMenuItem;

        /// <summary>
        /// Desktop.config sits beside the executable. It is read once in OnLoad and fully rewritten
        /// on every close.
        /// </summary>
        private string configPathName
        { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Desktop.config"); } }

        /// <summary>
        /// Sets both the caption and labelOnlineName. loadDevice calls this for new tabs and owner
        /// resets, so the title follows the most recently loaded application rather than the
        /// selected tab.
        /// </summary>
        public void ShowTitle(IDeviceApplication iApp)
        {
            // Device details are shown only for tabs bound to a live device. Files and classes
            // show just the product name.
            if (iApp != null && iApp.DiscoveryInfo.InstanceMethod == Discovery.Source.Device)
            {
                labelOnlineName.Text = iApp.CustomerData.Name;
                Text = string.Format("{0} - {1}", productBrief, iApp.CustomerData.Desc);
            }
            else
            {
                labelOnlineName.Text = null;
                Text = productBrief;
            }
        }

        /// <summary>
        /// InitializeComponent must run before InitializeServices, because the services receive
        /// controls it creates, such as the Network drop-down item collection.
        /// </summary>
        public MainFormICE(string[] filesToOpen)
        {
            // Paths are only stored here. Opening them waits until OnShown, after the config has
            // been read and the access check has passed.
            if (filesToOpen != null)
                openFileList.AddRange(filesToOpen);

            InitializeComponent();
            InitializeServices();
            DevicePropertyTemplate.Initialize();

            fileMenuItemProgrammer.Image = Resources.HexBurn.ToBitmap();
            fileMenuItemPageSetup.Image = Resources.OutputWindow.ToBitmap();

            // CommAPI calls this hook when a port is found invalid. The hook runs the same toggle
            // as the Connect button.
            CommAPI.OnInvalidPortException = OnInvalidPortException;

            // Gives the tab control a reference back to this form.
            this.tabControlApps.SetMainForm(this);

            AnalysisTools.GetIdentity(17, 2u);
        }

        /// <summary>
        /// Builds one Language menu entry per name in the options array. Each entry's text is later
        /// passed unchanged to Language.LoadLanguage, so the names must match what the language
        /// database accepts.
        /// </summary>
        private void InitializeLanguageOptions()
        {
            // A null list hides the Language menu entirely.
            string[] options = Mibedor.Devices.Language.LanguageOptions;

            if (options != null)
            {
                for (int i = 0; i < options.Length; i++)
                {
                    System.Windows.Forms.ToolStripMenuItem txt = new System.Windows.Forms.ToolStripMenuItem(options[i]);
                    txt.Click += menuItemLanguagem_Click;
                    toolStripMenuItemLanguage.DropDownItems.Add(txt);
                    // Visibility is set inside the loop, so a non-null but empty array leaves the
                    // menu's visibility as it was.
                    toolStripMenuItemLanguage.Visible = true;
                }
            }
            else
                toolStripMenuItemLanguage.Visible = false;
        }

        /// <summary>
        /// The clicked item's text is the language name. Tabs are refreshed through
        /// OnLanguageChange only when LoadLanguage reports success.
        /// </summary>
        private void menuItemLanguagem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
                if (Mibedor.Devices.Language.LoadLanguage(((ToolStripMenuItem)sender).Text))
                    OnLanguageChange();
        }

        /// <summary>
        /// Builds the Options menu from the user option flags. OnLoad calls it after
        /// Language.Initialize because some item text is looked up in the language database.
        /// </summary>
        private void InitializeUserOptions()
        {
            System.Windows.Forms.ToolStripMenuItem item = new ToolStripMenuItem("Options");
            item.Name = optionsMenuItemName;

            // Each block below adds items only when its permission or role flag is set.
            if (Mibedor.Devices.BaseUserOptions.CanEditUserKeys)
            {
                System.Windows.Forms.ToolStripItem txt;

                txt = item.DropDownItems.Add("Edit User Keys");
                txt.Click += keyEdit_click;

                // Both the item text and the tooltip come from the language database.
                txt = item.DropDownItems.Add(Mibedor.Devices.Language.Name(561));
                txt.ToolTipText = Mibedor.Devices.Language.Desc(561);
                txt.Click += miSecure_Click;
            }

            if (Mibedor.Devices.BaseUserOptions.CanEditLanguageDB)
            {
                System.Windows.Forms.ToolStripItem txt;

                txt = item.DropDownItems.Add("Edit Language Database");
                txt.Click += languageEdit_click;
            }

            if (Mibedor.Devices.BaseUserOptions.IsMasterComputer)
            {
                System.Windows.Forms.ToolStripItem tool;

                tool = item.DropDownItems.Add("Object Parser");
                tool.Click += new System.EventHandler(objectParse_click);

                tool = item.DropDownItems.Add("Garbage Collection");
                tool.Click += garbage_collect;

                // Master-computer test windows are added to the Help menu, not to Options.
                tool = menuItemHelp.DropDownItems.Add("Test Window 1");
                tool.Click += test1WindowToolStripMenuItem_Click;

                tool = menuItemHelp.DropDownItems.Add("Test Window 2");
                tool.Click += test2WindowToolStripMenuItem_Click;

                tool = item.DropDownItems.Add("Generate Logo");
                tool.Click += generateLogo_Click;
            }

            // The five items from here down are added whatever the permission flags are.
            System.Windows.Forms.ToolStripItem miReport = item.DropDownItems.Add("Formatting");
            miReport.Click += reportingToolStripMenuItem_Click;

            System.Windows.Forms.ToolStripItem miMod = item.DropDownItems.Add("Modcom");
            miMod.Click += modcom_click;

            System.Windows.Forms.ToolStripItem miGPAps = item.DropDownItems.Add("GPA Calculations");
            miGPAps.Click += gpa_click;

            System.Windows.Forms.ToolStripItem miBuild = item.DropDownItems.Add("GPA Component Builder");
            miBuild.Click += gpaMix_click;

            System.Windows.Forms.ToolStripItem miADS = item.DropDownItems.Add("ADS131M08 Demo");
            miADS.Click += ads131m08demo_click;

            // Five items are always added above, so this test always passes.
            if (item.DropDownItems.Count > 0)
            {
                // Inserts the menu before the last top-level item. Math.Max keeps the index at 0
                // when the strip is empty.
                int indexInsertAt = Math.Max(0, this.menuStrip1.Items.Count - 1);
                // The designer's top-level order is File, View, Device, Network, Help. With five
                // items the index is 4, so Options lands between Network and Help.
                this.menuStrip1.Items.Insert(indexInsertAt, item);
            }
        }

        /// <summary>
        /// Opens the device security dialog for the selected device tab. Nothing happens when no
        /// device tab is selected or the user lacks key-editing rights.
        /// </summary>
        private void miSecure_Click(object sender, EventArgs e)
        {
            BasketDevice open = _getActiveWindow();

            if (open != null && Mibedor.Devices.BaseUserOptions.CanEditUserKeys)
            {
                // The secure dialog is offered only for devices of ClassE or above.
                if (open.App.Link.Class >= DeviceClass.ClassE)
                {
                    Mibedor.ICE.MFC.UserForms.Dialogs.DialogDeviceSecure d = new ICE.MFC.UserForms.Dialogs.DialogDeviceSecure(open.App);
                    d.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Forces a full garbage collection on demand from the Options menu.
        /// </summary>
        private void garbage_collect(object sender, EventArgs e)
    => System.GC.Collect();

        /// <summary>
        /// Each click adds a new editor instance as a new tab. Tabs already open are not reused.
        /// </summary>
        private void languageEdit_click(object sender, System.EventArgs e)
    => tabControlApps.AddPage(new FormLanguageEditor(), "Language Editor");

        private void keyEdit_click(object sender, System.EventArgs e)
        => tabControlApps.AddPage(new FormKeyEditor(), "Key Editor");

        private void objectParse_click(object sender, System.EventArgs e)
    => tabControlApps.AddPage(new ObjectParser.ObjectParser(), "Object Parser");

        private void modcom_click(object sender, System.EventArgs e)
        => tabControlApps.AddPage(new FormModcom(), "Modcom");

        private void gpa_click(object sender, System.EventArgs e)
    => tabControlApps.AddPage(new FormGPAEmerson(), "GPAps Calculations");

        private void gpaMix_click(object sender, System.EventArgs e)
    => tabControlApps.AddPage(new FormGPA2145_16(), "GPA Component Builder");

        private void hyperterm_click(object sender, System.EventArgs e)
    => tabControlApps.AddPage(new UserControlHyperterm(), "Hyperterm");

        private void ads131m08demo_click(object sender, EventArgs e)
        {
            tabControlApps.AddPage(new ADS131M08Demo(), "ADC Demo Test");
        }

        private void tcdsensor_click(object sender, EventArgs e)
        {
            tabControlApps.AddPage(new FormTCDSensor(), "TCD Sensor Test");
        }

        private void retrofitboard_click(object sender, EventArgs e)
        {
            tabControlApps.AddPage(new FormRetrofitBoard(), "Retrofit Board Test");
        }
        /// <summary>
        /// Loads user preferences before any service starts. A null stream means there is no
        /// preferences file, and the defaults stay in place.
        /// </summary>
        private void InitializeServices()
        {
            // settings init
            Stream stream = FileSystem.OpenStream(FileSystem.UserPreferencesFilePath);
            if (stream != null)
            {
                Mibedor.Devices.BaseUserPreferences.Read(stream);
                stream.Close();
            }

            // service init
            Service.Initialize();
            // FileSystem.OpenStream is already used above, before FileSystem.Initialize runs here,
            // so the preferences read depends only on what OpenStream needs at that point.
            FileSystem.Initialize();
            NetDiscovery.Initialize();
            ProgramLogic.Initialize();
            // CommAPI gets this form and updateCommProgress. Progress calls may come from other
            // threads, and updateCommProgress marshals them itself.
            CommAPI.Initialize(this, updateCommProgress);
            // When the connection name changes, the services call _setConnectionName, which
            // rewrites the port label in the status strip.
            MainFormServices.ConnNameChanged = _setConnectionName;
            // The Network drop-down's item collection is handed to the services, so device entries
            // they manage appear directly under that menu.
            MainFormServices.SetNetworkDeviceList(menuItemNetwork.DropDown.Items);

            // interconnect init
            new MFCInterconnect(updateCommProgress);
            // component recipes
            if (File.Exists(FileSystem.ComponentRecipes))
            {
                // The using block disposes the stream even if the load throws.
                using (Stream recipeStream = FileSystem.OpenStream(FileSystem.ComponentRecipes))
                {
                    // Recipe tables are loaded only when the recipe file exists. Otherwise
                    // GPA2145_Tables keeps whatever state it starts with.
                    GPA2145_Tables.Load(recipeStream);
                    recipeStream.Close();
                }
            }
        }

        /// <summary>
        /// Stops the interconnect and communications first, then the view, file, discovery and
        /// voice services. It is called only at the end of OnFormClosing.
        /// </summary>
        private void ShutdownServices()
        {
            XPlatformInterconnect.Shutdown();
            CommAPI.Dispose();
            ViewSystem.Shutdown();
            FileSystem.Shutdown();
            NetDiscovery.Shutdown();
            Voice.Shutdown();

        }

        /// <summary>
        /// Simulates a Connect button click with null arguments, so an online port is closed and an
        /// offline one is reconnected using the label text.
        /// </summary>
        void OnInvalidPortException()
        {
            // Toggles the connection through the same path as the toolbar button.
            toolStripButtonConnect_Click(null, null);
        }

        /// <summary>
        /// Saves preferences, the active page's state and the session file, then stops the
        /// services. e.Cancel is never set here, so the close is never vetoed by this override.
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            // Preferences are written first, before the active page shuts down and before the
            // config file is written.
            Stream writeLanguageStream = FileSystem.GetStream(
                                    FileSystem.UserPreferencesFilePath);
            // GetStream is used here for writing, while OnLoad and InitializeServices use
            // OpenStream for reading.
            Mibedor.Devices.BaseUserPreferences.Write(writeLanguageStream);
            writeLanguageStream.Close();

            // save changes on current document
            BasketDevice page = _getActiveWindow();

            // With no device tab selected, for example when a tool page is selected, the page
            // shutdown step is skipped entirely.
            if (page != null)
            {
                // Splitter positions are taken from the active device page only. If no device page
                // is active, the values loaded at startup are saved unchanged.
                splitterPosMenu = page.SplitterMenu;
                splitterPosCal = page.SplitterCal;
                splitterPosVars = page.SplitterVariables;

                // The page is shut down before the open-file list is collected, so the list reads
                // the page's file name after OnShutdown has run.
                page.OnShutdown();
            }

            // configuration write
            PointConverter ptc = new PointConverter();
            // These converters format the window location and size in culture-invariant form, so
            // OnLoad parses them the same way under any regional settings.
            SizeConverter szc = new SizeConverter();
            // The writer starts as null, so finally closes it only if the constructor succeeded.
            StreamWriter writer = null;

            try
            {
                // This StreamWriter constructor replaces any existing Desktop.config, so every
                // close rewrites the whole file.
                writer = new StreamWriter(configPathName);

                // The line order here is the file format that OnLoad reads back. Append new fields
                // only at the end, because OnLoad reads the tail fields one by one while the
                // stream has not ended, which lets shorter files still load.
                writer.WriteLine(configFileID);
                writer.WriteLine(configFileVersion);

                // Collected before anything is written so the count line can come first. Example:
                // two saved device tabs and one tool tab give the lines "2", path A, path B.
                List<string> fileOpenList = new List<string>();
                // Only device tabs that have a file name are listed. Unsaved and non-device tabs
                // are not reopened.
                for (int i = 0; i < tabControlApps.TabCount; i++)
                    if (tabControlApps.Controls[i] is IBasketDevice && ((IBasketDevice)tabControlApps.Controls[i]).HasFileName)
                        fileOpenList.Add(((IBasketDevice)tabControlApps.Controls[i]).FileName);

                // OnLoad reads exactly this many following lines as paths, so the count must match
                // the number of path lines written.
                writer.WriteLine(fileOpenList.Count.ToString());
                foreach (String openFilePath in fileOpenList)
                    writer.WriteLine(openFilePath);

                // When the window is maximized or minimized, Bounds does not hold the normal-state
                // size, so RestoreBounds is saved instead.
                if (this.WindowState == FormWindowState.Normal)
                {
                    // For a normal window the current bounds are already the size and position to
                    // restore.
                    writer.WriteLine(ptc.ConvertToInvariantString(this.Bounds.Location));
                    writer.WriteLine(szc.ConvertToInvariantString(this.Bounds.Size));
                }
                else
                {
                    writer.WriteLine(ptc.ConvertToInvariantString(RestoreBounds.Location));
                    writer.WriteLine(szc.ConvertToInvariantString(RestoreBounds.Size));
                }
                // The state is stored as an integer, and OnLoad converts it back with
                // Convert.ToInt32.
                writer.WriteLine(((int)this.WindowState).ToString());
                // Boolean.ToString writes True or False, which Boolean.Parse reads back on load.
                writer.WriteLine(toolStrip1.Visible.ToString());
                writer.WriteLine(statusStrip1.Visible.ToString());
                // Saved either from the active page or from the value loaded at startup.
                writer.WriteLine(splitterPosMenu.ToString());

                string commLabel = labelCommPort.Text;
                // Every field must fit on one line, so line breaks in the port label are flattened
                // to spaces.
                commLabel = commLabel.Replace('\r', ' ');
                commLabel = commLabel.Replace('\n', ' ');
                // The label text is saved as it is displayed, and OnLoad passes it back to
                // _setConnectionName to look up the connection.
                writer.WriteLine(commLabel);
                // This fixed line holds its slot so later fields stay at their positions. OnLoad
                // reads it into line3 and ignores it.
                writer.WriteLine("Chart Scaling is depricated");
                // Written as a number. On load, the literal true is also accepted and read as 1.
                writer.WriteLine(MainFormServices.HiSpeedSerialSelect.ToString());
                writer.WriteLine(splitterPosVars.ToString());
                // Written as a name that Language.LoadLanguage accepts on the next start.
                writer.WriteLine(Mibedor.Devices.Language.CurrentLanguageName);
                // The flag is written as TRUE or FALSE, with the two timing values after it. For
                // example, "FALSE,100,5" is split on commas into three parts on load.
                writer.WriteLine(string.Format("{0},{1},{2}", LayerSession.AutoProfile ? "TRUE" : "FALSE", LayerSession.ByteArrivalTimeOut, LayerSession.ByteArrivalGap));
                writer.WriteLine(Mibedor.ICE.MFC.Modcom.DataTypes.LastFileName);
                // This is the last field. OnLoad reads it only while the stream has not ended, so
                // older files without it keep the default.
                writer.WriteLine(splitterPosCal.ToString());
            }
            catch (Exception ex1)
            {
                // A failure here is shown to the user but does not cancel the close. The remaining
                // shutdown steps still run.
                MessageBox.Show(this, ex1.Message + " " + ex1.StackTrace, "Shutdown Error");
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            // Printer settings are saved separately from Desktop.config and still run when writing
            // the config failed.
            printer.SaveSettings();
            // Services are stopped only after everything that depends on them has been saved.
            ShutdownServices();

            // The base handler is called last, after all saving and service shutdown.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// base.OnLoad runs first, and then the view system is initialized before anything that
        /// builds report views.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ViewSystem.Initialize();

            // language init
            {
                // The executing assembly's version string is passed with the language stream, and
                // the language menus are built right after so they see the loaded database.
                Stream langStream = Mangle.LoadEncrypted(FileSystem.LanguageFilePath);
                string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Mibedor.Devices.Language.Initialize(langStream, version);
                InitializeLanguageOptions();
                InitializeUserOptions();
            }

            // graph init
            MainFormServices.InitializeReportView();

            // Report formatting is initialized from the report layout file before any device tab
            // exists.
            Mibedor.Devices.ReportFormatting.Initialize(FileSystem.OpenStream(FileSystem.ReportLayoutFilePath));

            // report status
            updateCommProgress(CommProgressType.Closed, 0, null);
            // Resets the port label before the config supplies a saved connection name.
            _setConnectionName(null, false);

            // Starts with an empty tab control, so only files opened in OnShown become tabs.
            tabControlApps.Clear();

            string fileListToOpen = configPathName;
            if (File.Exists(fileListToOpen))
            {
                PointConverter ptc = new PointConverter();
                SizeConverter szc = new SizeConverter();
                // The reader is closed in every branch: in finally when the ID matches, and in the
                // else branch when it does not.
                StreamReader reader = new StreamReader(fileListToOpen);
                // The reader must consume lines in exactly the order OnFormClosing writes them.
                // The first line is an identity check, so a file from something else is closed
                // without reading any setting.
                if (reader.ReadLine() == configFileID)
                {
                    string line = reader.ReadLine();
                    if (line == configFileVersion)
                    {
                        // The count is parsed with TryParse, so a damaged count line reads no
                        // paths instead of throwing.
                        Int32.TryParse(reader.ReadLine(), out int count);
                        // Files named on the command line take precedence over the saved list. The
                        // saved paths are still read so the reader stays positioned on the window
                        // fields that follow.
                        bool restoreDirtyFile = openFileList.Count > 0;
                        // If the count line does not parse, count stays 0 and no paths are read.
                        while (count-- > 0)
                        {
                            // Each path line is consumed even when it is discarded, which keeps
                            // the reader aligned with the window fields.
                            string restorePath = reader.ReadLine();
                            if (!restoreDirtyFile)
                                openFileList.Add(restorePath);
                        }
                    }
                    else // support for original version
                        openFileList.Add(reader.ReadLine());

                    try
                    {
                        // Any parse failure from here on, such as Boolean.Parse on a bad line,
                        // jumps to the catch. Every setting after that point keeps its current
                        // value, and the reader is still closed in finally.
                        Point initLocation = (Point)ptc.ConvertFromInvariantString(reader.ReadLine());
                        Size initSize = (Size)szc.ConvertFromInvariantString(reader.ReadLine());
                        // The window state is written as an integer and cast straight back to the
                        // enum.
                        FormWindowState winState = (FormWindowState)Convert.ToInt32(reader.ReadLine());

                        // Remains null until one of the searches below finds a screen.
                        Screen screen = null;

                        // The saved window is placed on the first screen whose bounds contain its
                        // top-left corner.
                        for (int i = 0; i < Screen.AllScreens.Length; i++)
                            if (Screen.AllScreens[i].Bounds.Contains(initLocation))
                            {
                                screen = Screen.AllScreens[i];
                                break;
                            }

                        // If no screen contains the corner, for example because it sits just above
                        // a monitor, the first screen whose horizontal span includes X is used
                        // instead.
                        if (screen == null)
                        {
                            for (int i = 0; i < Screen.AllScreens.Length; i++)
                            {
                                if (Screen.AllScreens[i].Bounds.Left <= initLocation.X &&
                                    Screen.AllScreens[i].Bounds.Right > initLocation.X)
                                {
                                    screen = Screen.AllScreens[i];
                                    break;
                                }
                            }
                        }

                        // The primary screen is the last fallback, so screen is never null past
                        // this point.
                        if (screen == null)
                            screen = Screen.PrimaryScreen;

                        // The check below uses the full saved rectangle, not just the corner that
                        // chose the screen.
                        Rectangle initRect = new Rectangle(initLocation, initSize);
                        // The whole rectangle must fit on the chosen screen. Example: at
                        // (1900,100) with size 800x600 on a 1920-wide screen it overflows, so the
                        // window resets to the screen origin at the current form size in Normal
                        // state.
                        if (!screen.Bounds.Contains(initRect))
                        {
                            // The window falls back to the chosen screen's origin, the form's
                            // current size and the Normal state, so a maximized state from an
                            // unusable layout is dropped.
                            initLocation = screen.Bounds.Location;
                            initSize = this.Size;
                            winState = FormWindowState.Normal;
                        }

                        // These values are only stored here. OnShown applies them after the form
                        // becomes visible.
                        initPt = initLocation;
                        initSz = initSize;
                        initWindowState = winState;

                        // Boolean.Parse throws on anything other than true or false, ignoring
                        // case, which jumps to the catch and skips every later field.
                        toolStrip1.Visible = Boolean.Parse(reader.ReadLine());
                        statusStrip1.Visible = Boolean.Parse(reader.ReadLine());
                        // When TryParse fails, it writes 0 into the field rather than keeping the
                        // default, so an unreadable value becomes 0.
                        Int32.TryParse(reader.ReadLine(), out splitterPosMenu);
                        // The saved label text is used as the connection name, and the label is
                        // then rewritten from whatever CommAPI.GetConnection returns for it.
                        _setConnectionName(reader.ReadLine(), false);

                        // This line is read only to move past the fixed placeholder slot.
                        string line3 = reader.ReadLine();
                        // Each later field is read only if the file still has lines, so files
                        // written with fewer fields load with defaults for the rest.
                        if (!reader.EndOfStream)
                        {
                            string fastBlock = reader.ReadLine();

                            // The literal "true" is accepted as the value 1. Any other text is
                            // parsed as a byte, and anything unparsable becomes 0.
                            if (fastBlock == "true")
                                MainFormServices.HiSpeedSerialSelect = 1;
                            else if (!Byte.TryParse(fastBlock, out MainFormServices.HiSpeedSerialSelect))
                                MainFormServices.HiSpeedSerialSelect = 0;

                            if (!reader.EndOfStream)
                            {
                                // As with the menu splitter, a line that does not parse sets this
                                // value to 0.
                                Int32.TryParse(reader.ReadLine(), out splitterPosVars);

                                if (!reader.EndOfStream)
                                {
                                    // The returned success flag is not used. No tab refresh is
                                    // needed here because the tab control was cleared above and no
                                    // device page exists yet.
                                    Mibedor.Devices.Language.LoadLanguage(reader.ReadLine());

                                    if (!reader.EndOfStream)
                                    {
                                        // Expects three comma-separated fields in the form
                                        // TRUE/FALSE,timeout,gap, as written on shutdown. A field
                                        // that fails to parse leaves the current LayerSession
                                        // value in place.
                                        string[] info = reader.ReadLine().Split(',');
                                        // Only the exact uppercase TRUE turns auto profiling on.
                                        // Any other text, including lowercase true, turns it off.
                                        LayerSession.AutoProfile = info[0] == "TRUE";

                                        // A line with fewer than three comma-separated parts
                                        // throws here when the index is read, which skips the
                                        // remaining fields through the catch.
                                        if (UInt32.TryParse(info[1], out uint uiPack))
                                            LayerSession.ByteArrivalTimeOut = uiPack;
                                        if (UInt32.TryParse(info[2], out uiPack))
                                            LayerSession.ByteArrivalGap = uiPack;

                                        if (!reader.EndOfStream)
                                        {
                                            // Restores the last file name used by the Modcom data
                                            // types.
                                            Mibedor.ICE.MFC.Modcom.DataTypes.LastFileName = reader.ReadLine();

                                            if (!reader.EndOfStream)
                                            {
                                                // Reading ends with this field. Any lines after it
                                                // are ignored.
                                                Int32.TryParse(reader.ReadLine(), out splitterPosCal);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        // The exception is reported through the program's handler. Settings
                        // applied before the failure stay applied.
                        Program.PostException(ex2, true);
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
                else
                    reader.Close();
            }
            else
            {
                // Without a config file, initPt stays at (0,0) and initWindowState keeps its
                // default of Normal. Only the size is taken from the designer.
                initSz = Size;
            }
        }

        /// <summary>
        /// Runs after the form is first shown. It applies the window bounds saved by OnLoad and
        /// decides whether the session may continue.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // StartPosition must be Manual so the restored bounds are not overridden by automatic
            // placement.
            StartPosition = FormStartPosition.Manual;
            // Bounds are set before the window state, so maximizing afterwards keeps the saved
            // normal bounds for a later restore.
            SetBounds(initPt.X, initPt.Y, initSz.Width, initSz.Height);
            WindowState = initWindowState;

            // Stays false unless a branch below grants access. A false value exits the
            // application.
            bool pass = false;

            // A master computer gets Level5 access with no password prompt.
            if (Mibedor.Devices.BaseUserOptions.IsMasterComputer)
            {
                pass = true;
                Mibedor.Devices.XPlatformInterconnect.UserAccess = Mibedor.Devices.UserAccess.Level5;
            }
            else if (Mibedor.Devices.BaseUserPreferences.UsePassword)
            {
                // The dialog's UserText is checked against the stored login only when the dialog
                // closes with OK.
                Mibedor.ICE.MFC.UserForms.Dialogs.DialogKeyPassword getPass = new DialogKeyPassword("Password");

                // Cancelling the dialog leaves pass false, so the application exits.
                if (UserForms.Decorations.Misc.CenterDialog(getPass) == DialogResult.OK)
                {
                    Mibedor.Devices.XPlatformInterconnect.UserAccess = Mibedor.Devices.UserAccess.Level4;
                    // Access is set to Level4 whenever the dialog returns OK. Whether startup
                    // continues depends only on IsLoginOk.
                    pass = Mibedor.Devices.BaseUserPreferences.IsLoginOk(getPass.UserText);
                }
            }
            else
            {
                // Without password use, every user gets Level4 access and startup continues.
                Mibedor.Devices.XPlatformInterconnect.UserAccess = Mibedor.Devices.UserAccess.Level4;
                pass = true;
            }

            // If the user fails the access check, the application exits before any device file is
            // loaded.
            if (!pass)
                Application.Exit();
            else
            {
                // Loads command-line files, or the files restored from the config, after the
                // access check has passed.
                foreach (string filePath in openFileList)
                    loadDevice(filePath);
            }
        }

        /// <summary>
        /// For key-down messages, the message's text form is searched for two fixed substrings, and
        /// a match shows the executable path. The message is always passed on to the base handler,
        /// so normal key processing is unchanged.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // This is to test out some event discovery
            if (m.Msg == (int)Helper.WindowsMessage.WM_KEYDOWN)
            {
                string test = m.ToString();

                if (test.Contains("wparam=0x44"))
                    if (test.Contains("lparam=0x60200001"))
                        MessageBox.Show(this, Application.ExecutablePath, "Executing Location", MessageBoxButtons.OK);
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Reads any file through FileSystem and ignores results that are not device applications.
        /// The tab's file name comes from FileSystem.LastFileName after the read.
        /// </summary>
        private void loadDevice(string fullPath)
        {
            object obj = FileSystem.Read(fullPath);

            if (obj != null)
                if (obj is IDeviceApplication)
                    loadDevice((IDeviceApplication)obj, FileSystem.LastFileName);
        }

        /// <summary>
        /// Either creates a tab for the application or folds it into an existing tab with the same
        /// application UID. Which one happens depends on how the existing tab was created, as set
        /// out in the switch below.
        /// </summary>
        private void loadDevice(IDeviceApplication iAppSrc, string fullPath)
        {
            if (iAppSrc != null)
            {
                // Set only by branches that need the user's consent to translate one application
                // into another.
                bool isApplicationDifferent = false;

                // A tab for the same application UID is reused rather than opened a second time.
                BasketDevice device = _getActiveWindow(iAppSrc.DiscoveryInfo.ApplicationUID);

                if (device == null)
                {
                    // New tabs receive the current splitter defaults. The tab title comes from the
                    // discovery info's ToStringRev.
                    device = new BasketDevice(iAppSrc, fullPath, splitterPosMenu, splitterPosVars, splitterPosCal);
                    tabControlApps.AddPage(device, iAppSrc.DiscoveryInfo.ToStringRev());
                    ShowTitle(iAppSrc);
                }
                else
                {
                    // The switch is on how the existing tab was created, not on the source of the
                    // incoming application.
                    switch (device.App.DiscoveryInfo.InstanceMethod)
                    {
                        case Discovery.Source.Class:
                        case Discovery.Source.File:

                            // For class- or file-based tabs, identical discovery info means the
                            // new data replaces the tab's owner. A config match is merged into the
                            // existing app and returns early, skipping SetLoadedBasket.
                            if (device.App.DiscoveryInfo.Equals(iAppSrc.DiscoveryInfo))
                            {
                                // Identical discovery info means the tab keeps its place but takes
                                // the incoming application and file path as its owner.
                                device.ResetOwner(iAppSrc, fullPath);
                                ShowTitle(iAppSrc);
                            }
                            else
                            {
                                if (Discovery.IsConfigMatch(device.App.DiscoveryInfo, iAppSrc.DiscoveryInfo))
                                {
                                    // The merge writes into device.App, so the page has to reload
                                    // its contents afterwards.
                                    ApplicationSerialization.Merge(device.App, iAppSrc, new MemoryStream());
                                    device.ContentsLoad();
                                    return;
                                }
                                else
                                    isApplicationDifferent = true;
                            }
                            // Reaching this break means either an owner reset, which falls through
                            // to SetLoadedBasket, or a pending translation.
                            break;

                        // A device-bound tab keeps its live application. Offline files with a
                        // matching config are merged into it.
                        case Discovery.Source.Device:

                            // A tab bound to a live device that receives a file with a matching
                            // config merges the file into the device's data instead of replacing
                            // it.
                            if (iAppSrc.DiscoveryInfo.InstanceMethod == Discovery.Source.File && fullPath != null) // offline mode
                            {
                                if (Discovery.IsConfigMatch(device.App.DiscoveryInfo, iAppSrc.DiscoveryInfo))
                                {
                                    ApplicationSerialization.Merge(device.App, iAppSrc, new MemoryStream());
                                    device.ContentsLoad();
                                    return;
                                }
                            }

                            // Reached for any source that is not an offline file with a path, such
                            // as a fresh read from the device, or when the config does not match.
                            if (iAppSrc.DiscoveryInfo.Equals(device.App.DiscoveryInfo))
                                device.ResetOwner(iAppSrc, fullPath);
                            else
                                isApplicationDifferent = true;
                            break;
                    }

                    // When the applications differ, the user must confirm before the source is
                    // translated into the existing app. Answering No leaves the tab unchanged.
                    if (isApplicationDifferent)
                    {
                        // The prompt text and caption are looked up in the language database for
                        // the incoming application.
                        if (MessageBox.Show(this, Mibedor.Devices.Language.Desc(309, iAppSrc), Mibedor.Devices.Language.Name(309, iAppSrc), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                            return;

                        // Translation copies the source into the existing application, and
                        // ContentsLoad redraws the page from it.
                        MainFormServices.TranslateApplications(device.App, iAppSrc);
                        device.ContentsLoad();
                    }
                }
                // Reached for a new tab, an owner reset, or a translation, but not after an early
                // merge return or a declined translation.
                MainFormServices.SetLoadedBasket(device);
            }
        }

        /// <summary>
        /// Returns the selected tab only when it is a device page. A selected tool page gives null,
        /// so device commands do nothing while one is selected.
        /// </summary>
        private BasketDevice _getActiveWindow()
        {
            if (tabControlApps.TabCount > 0)
                if (tabControlApps.SelectedTab is BasketDevice)
                    return tabControlApps.SelectedTab as BasketDevice;
            return null;
        }

        /// <summary>
        /// Returns the first device tab whose discovery info compares equal to the given
        /// application UID, using Discovery's Equals with a Guid argument.
        /// </summary>
        private BasketDevice _getActiveWindow(System.Guid appID)
        {
            for (int i = 0; i < tabControlApps.TabCount; i++)
                if (tabControlApps.Controls[i] is BasketDevice)
                    if (((BasketDevice)tabControlApps.Controls[i]).App.DiscoveryInfo.Equals(appID))
                        return tabControlApps.Controls[i] as BasketDevice;

            return null;
        }

        /// <summary>
        /// Same search as the UID overload, but it compares against a whole Discovery value.
        /// </summary>
        private BasketDevice _getActiveWindow(Mibedor.Devices.Hardware.Discovery disc)
        {
            for (int i = 0; i < tabControlApps.TabCount; i++)
                if (tabControlApps.Controls[i] is BasketDevice)
                    if (((BasketDevice)tabControlApps.Controls[i]).App.DiscoveryInfo.Equals(disc))
                        return tabControlApps.Controls[i] as BasketDevice;
            return null;
        }
        #region WindowUserCommands

        /// <summary>
        /// Returns OK without asking when nothing is marked dirty. Otherwise it returns the user's
        /// Yes, No or Cancel, and saves the active page first on Yes.
        /// </summary>
        public DialogResult promptUserSave(string text)
        {
            DialogResult result = DialogResult.OK;
            if (isFileDirty)
            {
                result = MessageBox.Show(this, "File modified, do you wish to save current configuration",
                    text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                    fileMenuItemSave_Click(null, null);
            }

            return result;
        }

        /// <summary>
        /// Attempts to connect if the port is offline, then reports whether the port is online
        /// afterwards.
        /// </summary>
        private bool InitializeCommAccess()
        {
            // Connecting uses the same toggle as the toolbar button, so it tries the port named in
            // the status label.
            if (!CommAPI.PortIsOnline)
                toolStripButtonConnect_Click(null, null);

            return CommAPI.PortIsOnline;
        }

        /// <summary>
        /// Rebuilds File menu visibility each time the menu opens, based on the selected page. With
        /// no device page, only New, Open, Programmer and the fixed items remain. A file or class
        /// page hides only the device separator.
        /// </summary>
        private void menuItemFile_Opening(object sender, System.EventArgs e)
        {
            BasketDevice page = _getActiveWindow();

            if (page == null)
            {
                fileMenuItemClose.Visible = false;
                fileMenuItemSeparatorSave.Visible = false;
                fileMenuItemSave.Visible = false;
                fileMenuItemSaveAs.Visible = false;
                fileMenuItemSeparatorDevice.Visible = false;
                fileMenuItemImport.Visible = false;
                fileMenuItemProgrammer.Visible = true;
                fileMenuItemExportComms.Visible = false;
                fileMenuItemImportComms.Visible = false;
            }
            else if (page.App.DiscoveryInfo.InstanceMethod == Discovery.Source.Device)
            {
                fileMenuItemClose.Visible = true;
                fileMenuItemSeparatorSave.Visible = true;
                fileMenuItemSave.Visible = true;
                fileMenuItemSaveAs.Visible = true;
                fileMenuItemSeparatorDevice.Visible = true;
                fileMenuItemImport.Visible = true;
                fileMenuItemProgrammer.Visible = true;

                if (BaseUserOptions.IsMasterComputer)
                {
                    fileMenuItemExportComms.Visible = false;
                    fileMenuItemImportComms.Visible = false;
                }
                else
                {
                    fileMenuItemExportComms.Visible = false;
                    fileMenuItemImportComms.Visible = false;
                }
            }
            else
            {
                fileMenuItemClose.Visible = true;
                fileMenuItemSeparatorSave.Visible = true;
                fileMenuItemSave.Visible = true;
                fileMenuItemSaveAs.Visible = true;
                fileMenuItemSeparatorDevice.Visible = false;
                fileMenuItemImport.Visible = true;
                fileMenuItemProgrammer.Visible = true;

                if (BaseUserOptions.IsMasterComputer)
                {
                    fileMenuItemExportComms.Visible = false;
                    fileMenuItemImportComms.Visible = false;
                }
                else
                {
                    fileMenuItemExportComms.Visible = false;
                    fileMenuItemImportComms.Visible = false;
                }
            }
        }

        /// <summary>
        /// Creates a blank application from the installed product list. When no libraries are
        /// present, it shows an error instead.
        /// </summary>
        private void fileMenuItemNew_Click(object sender, EventArgs e)
        {
            List<Discovery> sortList = Mibedor.Devices.Hardware.Service.ProductList;

            if (sortList == null || sortList.Count < 1)
                MessageBox.Show(this, "No Device Libraries Available",
                                      "Device Load Error",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
            else
            {
                Discovery newRef = null;
                foreach (Discovery testRef in sortList)
                {
                    // Takes the first ClassE library with major version 4 or higher. If none
                    // exists, nothing happens and no message is shown.
                    if (testRef.DeviceLink.Class == DeviceClass.ClassE)
                    {
                        if (testRef.Major >= 4)
                        {
                            newRef = testRef;
                            break;
                        }
                    }
                }

                if (newRef != null)
                {
                    // The new application comes from the chosen library's discovery entry.
                    IDeviceApplication iApp = Service.CreateApplication(newRef);
                    // EndAppUpdate is called before the app is handed to a page.
                    iApp.EndAppUpdate();
                    // No path is given, so the page has no file name and its first Save goes
                    // through Save As.
                    loadDevice(iApp, null);
                }
            }
        }

        /// <summary>
        /// Unlike loadDevice by path, Open removes any tab with the same UID first, so the file
        /// always gets a fresh tab instead of a merge or translation.
        /// </summary>
        private void fileMenuItemOpen_Click(object sender, EventArgs e)
        {
            object obj = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);

            if (obj != null)
            {
                if (obj is IDeviceApplication)
                {
                    // Search for existing file       
                    IDeviceApplication iApp = obj as IDeviceApplication;

                    // remove dups
                    BasketDevice old = _getActiveWindow(iApp.DiscoveryInfo.ApplicationUID);
                    // An existing tab with the same UID is removed first so that loadDevice
                    // creates a new tab instead of merging into the old one.
                    if (old != null)
                    {
                        tabControlApps.RemovePage(old);
                    }

                    // FileSystem.LastFileName, set by the read above, becomes the tab's file name.
                    loadDevice((IDeviceApplication)obj, FileSystem.LastFileName);
                }
            }
        }

        /// <summary>
        /// The File menu hides Close when no device page is selected.
        /// </summary>
        private void fileMenuItemClose_Click(object sender, EventArgs e)
        {
            tabControlApps.RemovePage(_getActiveWindow());
        }

        /// <summary>
        /// Save falls back to Save As when the page has no file name yet.
        /// </summary>
        private void fileMenuItemSave_Click(object sender, EventArgs e)
        {
            _saveDeviceInfo(_getActiveWindow());
        }

        private void fileMenuItemSaveAs_Click(object sender, EventArgs e)
        {
            _saveDeviceInfoAs(_getActiveWindow());
        }

        /// <summary>
        /// Writes the OS UID and discovery reference only, and only when the application has a
        /// communications setup section. The section data itself is not written here, unlike the
        /// menu export.
        /// </summary>
        public static void WriteCommunicationsSetupToFile(Stream stream, IDeviceApplication iApp)
        {
            IDeviceSection appSec = iApp[SectionCode.Setup_Communications];
            if (appSec != null)
            {
                Serialization.Write(iApp.OperatingSystemUID, stream);
                iApp.DiscoveryInfo.SaveFileReference(stream);
            }
        }
        /// <summary>
        /// Exports the active device's communications section to a file the user picks, and
        /// remembers the chosen directory for the next dialog.
        /// </summary>
        private void fileMenuItemExportComms_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getActiveWindow();
            if (page != null && page.App != null)
            {
                // Nothing is exported when the application has no communications setup section.
                IDeviceSection appSection = page.App[SectionCode.Setup_Communications];

                if (appSection != null)
                {
                    SaveFileDialog saveFileDialogBox = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.CommsList);
                    if (saveFileDialogBox.ShowDialog() == DialogResult.OK)
                    {
                        FileSystem.SetDirectory(saveFileDialogBox.FileName, FileSystem.DirectoryOfType.CommsList);

                        using (FileStream stream = new FileStream(saveFileDialogBox.FileName, FileMode.OpenOrCreate))
                        {
                            // OpenOrCreate does not truncate an existing file, so the length is
                            // cleared to stop old trailing bytes from surviving.
                            stream.SetLength(0);

                            // Export order is OS UID, then discovery reference, then section.
                            // Import reads in this same order.
                            Serialization.Write(page.App.OperatingSystemUID, stream);
                            page.App.DiscoveryInfo.SaveFileReference(stream);
                            appSection.Write(stream);

                            stream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports a communications section exported by the handler above, and applies it only to a
        /// device with the same OS UID and discovery info.
        /// </summary>
        private void fileMenuItemImportComms_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getActiveWindow();

            if (page != null && page.App != null)
            {
                IDeviceSection appSection = page.App[SectionCode.Setup_Communications];
                if (appSection != null)
                {
                    OpenFileDialog openFileDialogBox = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.CommsList);
                    if (openFileDialogBox.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = openFileDialogBox.FileName;

                        if (File.Exists(fileName))
                        {
                            FileSystem.SetDirectory(openFileDialogBox.FileName, FileSystem.DirectoryOfType.CommsList);

                            // The file's existence was checked above, so OpenOrCreate opens the
                            // existing file here.
                            using (FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate))
                            {
                                // The file is read in export order, starting with the OS UID
                                // string.
                                string OsUID = Serialization.ReadString(stream);
                                // Both the OS UID and the discovery info must match before the
                                // section is read. On a mismatch the stream is not read any
                                // further.
                                if (OsUID != page.App.OperatingSystemUID)
                                    MessageBox.Show("Device versions do not match", "Error Loading Setup", MessageBoxButtons.OK);
                                else
                                {
                                    Discovery idInfo = Discovery.CreateFromFile(stream);

                                    if (!page.App.DiscoveryInfo.Equals(idInfo))
                                        MessageBox.Show("Device versions do not match", "Error Loading Setup", MessageBoxButtons.OK);
                                    else
                                    {
                                        // The section is read in place in the active application,
                                        // then the page is redrawn from it.
                                        appSection.Read(stream);
                                        page.ContentsLoad();
                                    }
                                }

                                stream.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports a whole configuration from another device file by translating it into the active
        /// page's application. No confirmation prompt is shown, unlike the translation path in
        /// loadDevice.
        /// </summary>
        private void fileMenuItemImport_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getActiveWindow();

            if (page != null)
            {
                // Search for existing file       
                object obj = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);

                if (obj != null)
                {
                    if (obj is IDeviceApplication)
                    {
                        MainFormServices.TranslateApplications(page.App, obj as IDeviceApplication);
                        page.ContentsLoad();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the device programmer only when the port is online or can be brought online. The
        /// Read and Write buttons stay disabled until onWriteOrProgramComplete runs.
        /// </summary>
        private void fileMenuItemProgrammer_Click(object sender, EventArgs e)
        {
            if (InitializeCommAccess())
            {
                _setReadWriteAccessButtons(false);
                MainFormServices.ProgramDevice(this, onWriteOrProgramComplete);
            }
        }

        private void fileMenuItemPrinterSetup_Click(object sender, EventArgs e)
        {
            printer.PrinterSetup(this);
        }

        private void fileMenuItemPageSetup_Click(object sender, EventArgs e)
        {
            printer.PageSetup(this);
        }

        private void fileMenuItemExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        #endregion

        #region "ToolBarCommands"
        private void toolStripButtonCommOptions_DropDownOpening(object sender, EventArgs e)
        {
            // The comm options list is rebuilt each time the drop-down opens, measured with this
            // form's font and a graphics object from CreateGraphics.
            MainFormServices.PublishCommOptions(this.toolStripButtonCommOptions, this.Font, this.CreateGraphics());
        }

        /// <summary>
        /// A toggle: offline connects to the connection named in the port label, and online closes
        /// the port.
        /// </summary>
        private void toolStripButtonConnect_Click(object sender, EventArgs e)
        {
            if (!CommAPI.PortIsOnline)
                MainFormServices.Connect(this.labelCommPort.Text);
            else
                CommAPI.PortClose();
        }

        /// <summary>
        /// Reading works with or without a device tab. With no device page selected, a null
        /// environment application is passed.
        /// </summary>
        private void toolStripButtonDeviceRead_Click(object sender, EventArgs e)
        {
            if (InitializeCommAccess())
            {
                _setReadWriteAccessButtons(false);

                BasketDevice page = _getActiveWindow();
                IDeviceApplication iAppEnv = null;
                if (page != null)
                    iAppEnv = page.App;

                // The result arrives in onReadComplete, which re-enables the buttons and opens or
                // merges the data read.
                MainFormServices.ReadFromDevice(onReadComplete, iAppEnv);
            }
        }

        /// <summary>
        /// Writing needs a selected device page, and its committed contents are sent to the device.
        /// </summary>
        private void toolStripButtonDeviceWrite_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getActiveWindow();

            if (page != null)
            {
                // Edits are committed before the connection check, so they reach the app even if
                // connecting fails.
                page.ContentsCommit();

                if (InitializeCommAccess())
                {
                    _setReadWriteAccessButtons(false);
                    MainFormServices.WriteToDevice(onWriteOrProgramComplete, page.App);
                }
            }
        }

        /// <summary>
        /// The device clock is set from the PC's local time when the port can be brought online.
        /// </summary>
        private void toolStripButtonClockSync_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getActiveWindow();

            if (page != null)
                if (InitializeCommAccess())
                    page.App.SyncClock(DateTime.Now);
        }

        private void toolStripTextboxGlobalAddress_TextChanged(object sender, EventArgs e)
        {
            // Only text that parses to 0-255 is accepted. Text such as "256" or "abc" is replaced
            // with the current address, which raises this handler again with valid text.
            if (Byte.TryParse(toolStripTextboxGlobalAddress.Text, out byte newAddress))
                CommAPI.DeviceConnectionAddress = newAddress;
            else
                toolStripTextboxGlobalAddress.Text = CommAPI.DeviceConnectionAddress.ToString();
        }

        #endregion

        #region "Interconnect"

        /// <summary>
        /// Delegate types used with Invoke so the same handler can re-enter itself on the UI
        /// thread.
        /// </summary>
        private delegate void StateButtonCallback(bool state);
        private delegate void _commComplete(object pIApp, string message);

        /// <summary>
        /// Re-enables the transfer buttons, then either reports the error message or loads the data
        /// read. A non-null message always means failure, whatever pIApp holds.
        /// </summary>
        private void onReadComplete(object pIApp, string message)
        {
            // Completion may arrive on a worker thread, so the call is marshalled to the UI thread
            // before any control is touched.
            if (this.InvokeRequired)
            {
                _commComplete write = new _commComplete(onReadComplete);
                this.Invoke(write, new object[] { pIApp, message });
            }
            else
            {
                _setReadWriteAccessButtons(true);

                if (message != null)
                    MessageBox.Show(this, message, "Read from Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    // A successful read goes through loadDevice with no path, so the merge and
                    // replace rules there decide which tab receives it.
                    if (pIApp is IDeviceApplication)
                        loadDevice(pIApp as IDeviceApplication, null);
                }
            }
        }

        /// <summary>
        /// Same marshalling pattern as onReadComplete, but a success needs no further action beyond
        /// re-enabling the buttons.
        /// </summary>
        private void onWriteOrProgramComplete(object pIApp, string message)
        {
            if (this.InvokeRequired)
            {
                _commComplete write = new _commComplete(onWriteOrProgramComplete);
                this.Invoke(write, new object[] { pIApp, message });
            }
            else
            {
                _setReadWriteAccessButtons(true);

                if (message != null)
                    MessageBox.Show(this, message, "Write to Device Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A null message clears the general status label instead of setting it to null.
        /// </summary>
        public void ShowInfoMessage(string msg)
        {
            labelStatusGeneral.Text = msg == null ? string.Empty : msg;
        }

        /// <summary>
        /// The port label shows the connection's description, or the fixed text "No Port Selected"
        /// when CommAPI returns null for the name.
        /// </summary>
        private void _setConnectionName(string name, bool IsOfflineConfig)
        {
            PortDescription info = CommAPI.GetConnection(name);
            labelCommPort.Text = info != null ? info.ToString() : "No Port Selected";
        }

        /// <summary>
        /// Handles every progress type reported by CommAPI and the interconnect. Calls from other
        /// threads are re-invoked on the UI thread before any control changes.
        /// </summary>
        void updateCommProgress(CommProgressType typ, int value, string message)
        {
            if (this.InvokeRequired)
            {
                CommOnProgressUpdate callBack = new CommOnProgressUpdate(updateCommProgress);
                this.Invoke(callBack, new object[] { typ, value, message });
            }
            else
            {

                switch (typ)
                {
                    case CommProgressType.Closed:
                        // There may be no device tab, so the null-conditional call skips
                        // notification in that case.
                        _getActiveWindow()?.OnCommLinkStatusChanged(false);
                        // The Connect button's checked state and tooltip show whether the port is
                        // open.
                        toolStripButtonConnect.CheckState = CheckState.Unchecked;
                        toolStripButtonConnect.BackColor = Color.FromName("Control");
                        toolStripButtonConnect.ToolTipText = "Connect to device";
                        progressbarComm.Visible = false;
                        lableCommImage.Visible = false;
                        break;

                    case CommProgressType.Opened:
                        _getActiveWindow()?.OnCommLinkStatusChanged(true);
                        toolStripButtonConnect.CheckState = CheckState.Checked;
                        toolStripButtonConnect.BackColor = Color.GhostWhite;
                        toolStripButtonConnect.ToolTipText = "Disconnect from device";
                        progressbarComm.Visible = true;
                        lableCommImage.Visible = true;
                        break;

                    case CommProgressType.Initialize:
                        progressbarComm.Style = ProgressBarStyle.Continuous;
                        // Progress is shown only when the total is above 128. For example, a total
                        // of 100 leaves the bar unchanged during updates.
                        showProgress = (value > 128);
                        // The chained assignment sets Minimum to 0 and then Value to 0, so the bar
                        // restarts empty even when showProgress is false.
                        progressbarComm.Value = progressbarComm.Minimum = 0;
                        if (showProgress)
                            progressbarComm.Maximum = value;
                        break;

                    case CommProgressType.Update:
                        if (showProgress)
                        {
                            try
                            {
                                // The sum is clamped to Maximum. Example: value 90 plus 20 with
                                // Maximum 100 gives 100.
                                int tempValue = progressbarComm.Value + value;
                                if (tempValue > progressbarComm.Maximum)
                                    tempValue = progressbarComm.Maximum;

                                progressbarComm.Value = tempValue;
                                // DoEvents runs at completion so the full bar is painted before
                                // the UI thread moves on.
                                if (tempValue == progressbarComm.Maximum)
                                    Application.DoEvents();
                            }
                            catch (Exception ex)
                            {
                                Program.PostException(ex, true);
                                showProgress = false;
                            }
                        }
                        break;

                    case CommProgressType.Clear:
                        // Clear resets the value only. It does not change Maximum or showProgress.
                        progressbarComm.Value = 0;
                        break;

                    case CommProgressType.Idle:
                        // The idle, receive and transmit cases pick images by the index order in
                        // linkStateImages.
                        lableCommImage.Image = linkStateImages[0];
                        break;

                    case CommProgressType.Receive:
                        lableCommImage.Image = linkStateImages[1];
                        break;

                    case CommProgressType.Transmit:
                        lableCommImage.Image = linkStateImages[2];
                        break;

                    case CommProgressType.Message:
                        // A Message update replaces the general status text, and a null message is
                        // assigned as it is.
                        labelStatusGeneral.Text = message;
                        break;
                }
            }
        }

        /// <summary>
        /// Clears status and progress both when a transfer starts and when it finishes.
        /// </summary>
        private void _setReadWriteAccessButtons(bool state)
        {
            // Transfer start and completion callbacks may arrive on other threads, so this also
            // marshals to the UI thread.
            if (this.InvokeRequired)
            {
                StateButtonCallback callBack = new StateButtonCallback(_setReadWriteAccessButtons);
                this.Invoke(callBack, new object[] { state });
            }
            else
            {
                toolStripButtonDeviceRead.Enabled = state;
                toolStripButtonDeviceWrite.Enabled = state;
                // Status text and progress are cleared both when a transfer starts and when it
                // finishes.
                labelStatusGeneral.Text = string.Empty;
                progressbarComm.Value = 0;
            }
        }
        /// <summary>
        /// Busy is inferred from the Read button, which stays disabled from the start of a transfer
        /// until its completion callback runs.
        /// </summary>
        public bool IsLoaderBusy
        {
            get
            { return toolStripButtonDeviceRead.Enabled == false; }
        }

        #endregion

        private void toolStripMenuItemAddNetworkDevice_Click(object sender, EventArgs e)
        {
            // Adding a network device is handled by the services, which own the Network menu's
            // item list.
            MainFormServices.AddNetworkDevice();
        }

        /// <summary>
        /// Opens a modeless customer info dialog only when the selected device supports customer
        /// info.
        /// </summary>
        private void menuItemCustomer_Click(object sender, EventArgs e)
        {
            BasketDevice open = _getActiveWindow();

            if (open != null)
                if (open.App.SupportsCustomerInfo)
                    new UserForms.Dialogs.DialogCustomerInfo(open.App).Show(this);//open customer info
        }

        /// <summary>
        /// Opens a modeless factory calibration form only when the selected device supports factory
        /// calibration.
        /// </summary>
        private void menuItemCalCode_Click(object sender, EventArgs e)
        {
            BasketDevice open = _getActiveWindow();

            if (open != null)
                if (open.App.SupportsFactoryCal)
                {
                    Mibedor.ICE.MFC.UserForms.Dialogs.FormFactoryCal factoryCal = new Mibedor.ICE.MFC.UserForms.Dialogs.FormFactoryCal(open.App);
                    factoryCal.Show(this);//open factory cal
                }
        }

        private void helpMenuItemAbout_Click(object sender, EventArgs e)
        {
            // The About box is shown centered through the shared decoration helper.
            AboutBox about = new AboutBox();
            UserForms.Decorations.Misc.CenterWindow(about);
        }

        private void test1WindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestForm1 test = new TestForm1();
            test.Show(this);
        }

        /// <summary>
        /// The test form is bound to the selected device's application, and nothing opens without a
        /// device page.
        /// </summary>
        private void test2WindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BasketDevice open = _getActiveWindow();

            if (open != null)
            {
                TestForm3 test = new TestForm3(open.App);
                test.Show(this);
            }
        }

        /// <summary>
        /// The scan reports arrivals through _netScanDeviceArrived, which passes this form to the
        /// services' arrival handler.
        /// </summary>
        private void networkMenuItemScan_Click(object sender, EventArgs e)
        {
            NetDiscovery.ScanForDevices(_netScanDeviceArrived);
        }

        private void _netScanDeviceArrived()
        {
            MainFormServices.HandleDeviceArrivedEvent(this);
        }

        private void networkMenuItemClearList_Click(object sender, EventArgs e)
        {
            // Clears the scanned entries from the Network drop-down's item collection.
            NetDiscovery.ClearList(this.menuItemNetwork.DropDown.Items);
        }

        private void generateLogo_Click(object sender, EventArgs e)
        {
            EmbeddedLogoGenerator.Execute();
        }

        /// <summary>
        /// Saves to the page's existing file name, and first-time saves go through
        /// _saveDeviceInfoAs. A null page does nothing.
        /// </summary>
        private void _saveDeviceInfo(BasketDevice page)
        {
            // Save existing file

            if (page != null)
            {
                if (!page.HasFileName)
                    _saveDeviceInfoAs(page);
                else //on resave
                {
                    // Pending edits are committed so that the file matches what the page shows.
                    page.ContentsCommit();
                    // FileSystem.Write is called with the page's stored file name and the page's
                    // application.
                    FileSystem.Write(page.FileName, page.App);
                }
            }
        }

        /// <summary>
        /// Commits the page, then lets FileSystem choose a path with its device-files dialog. The
        /// page's file name and marquee change only when the write reports success.
        /// </summary>
        private void _saveDeviceInfoAs(BasketDevice page)
        {
            if (page != null)
            {
                page.ContentsCommit();
                // Select a file                
                if (FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, page.App))
                {
                    // LastFileName holds the path just written, and it becomes the page's file
                    // name for later plain saves and for Desktop.config.
                    page.FileName = FileSystem.LastFileName;
                    page.SetMarqueeText();
                }
            }
        }

        /// <summary>
        /// Toggles the global info flag and the button's check mark. Only the selected device page
        /// gets the new tooltip state immediately.
        /// </summary>
        private void toolStripButtonSystemInfo_Click(object sender, EventArgs e)
        {
            Mibedor.Devices.BaseUserOptions.InfoEnabled = !Mibedor.Devices.BaseUserOptions.InfoEnabled;
            toolStripButtonSystemInfo.Checked = Mibedor.Devices.BaseUserOptions.InfoEnabled;
            BasketDevice open = _getActiveWindow();
            if (open != null)
                open.SetToolTipState(Mibedor.Devices.BaseUserOptions.InfoEnabled);
        }

        /// <summary>
        /// Called after a language load succeeds. Every device tab is refreshed, not just the
        /// selected one.
        /// </summary>
        public void OnLanguageChange()
        {
            for (int i = 0; i < tabControlApps.TabCount; i++)
                if (tabControlApps.Controls[i] is BasketDevice)
                    ((BasketDevice)tabControlApps.Controls[i]).OnLanguageChange();
        }

        /// <summary>
        /// The preferences dialog gets the selected device page, which may be null.
        /// </summary>
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserForms.Dialogs.DialogUserPreferences d = new DialogUserPreferences(_getActiveWindow());

            if (d.ShowDialog(this) == DialogResult.OK)
            {
                // Units are refreshed only when the dialog is confirmed.
                for (int i = 0; i < tabControlApps.TabCount; i++)
                    if (tabControlApps.Controls[i] is BasketDevice)
                        ((BasketDevice)tabControlApps.Controls[i]).OnUnitChange();
            }
        }

        private void serialPortSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the serial timing dialog through the shared centering helper.
            DialogSerialTiming d = new DialogSerialTiming();
            UserForms.Decorations.Misc.CenterWindow(d);
        }


        private void tabControlApps_ControlAdded(object sender, ControlEventArgs e)
        {
            // Any added page makes the tab control visible again.
            tabControlApps.Visible = true;
        }

        private void tabControlApps_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (tabControlApps.TabCount == 1)
                tabControlApps.Visible = false;
        }

        /// <summary>
        /// The viewing options dialog needs a view configuration, which exists only after a grid
        /// has been shown.
        /// </summary>
        private void reportingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DeviceDataTable.ViewConfiguration == null)
                MessageBox.Show("Before editing a grid, please bring it up on the UI first",
                                "View Configuration Database Empty",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            else
            {
                DialogViewingOptions d = new DialogViewingOptions();
                UserForms.Decorations.Misc.CenterWindow(this, d);
            }
        }

        private void chartOpenMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialogBox = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
            // Only existing files can be chosen, so the FileStream below opens a file that the
            // dialog has already seen.
            openFileDialogBox.CheckFileExists = true;

            if (openFileDialogBox.ShowDialog() == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(openFileDialogBox.FileName))
                {
                    FileSystem.SetDirectory(openFileDialogBox.FileName, FileSystem.DirectoryOfType.ChartingFiles);

                    labelStatusGeneral.Text = "Loading";

                    ChartRecorder record = null;
                    // The stream is closed right after construction, so ChartRecorder must read
                    // everything it needs inside its constructor.
                    using (BinaryReader reader = new BinaryReader(new FileStream(openFileDialogBox.FileName, FileMode.Open)))
                    {
                        try
                        {
                            // ChartRecorder receives the file name, the open stream and
                            // onLoaderCallback for status updates while it reads.
                            record = new ChartRecorder(null, openFileDialogBox.FileName, reader.BaseStream, null, onLoaderCallback);
                        }
                        catch
                        {
                            // Any failure while loading is reported only as the generic message
                            // below.
                            record = null;
                        }
                        // The stream is closed here, and the BinaryReader is disposed again at the
                        // end of the using block.
                        reader.BaseStream.Close();
                    }

                    if (record == null)
                        MessageBox.Show("Unable to load chart", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        loadDevice(record.IAppEnv, null);

                    // The status label shows Loading only for the duration of the chart load, and
                    // onLoaderCallback replaces it with progress text meanwhile.
                    labelStatusGeneral.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Called by ChartRecorder during loading. The cycle index is not used here.
        /// </summary>
        private void onLoaderCallback(string updateText, int cycleIndex)
        {
            labelStatusGeneral.Text = updateText;
            // DoEvents lets the status text repaint during a long load on the UI thread. It also
            // lets other UI events run in the middle of the load.
            Application.DoEvents();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components so Dispose can release them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Its text is both the visible port description and the connection name saved to
        /// Desktop.config.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel labelCommPort;
        private System.Windows.Forms.ToolStripProgressBar progressbarComm;
        private System.Windows.Forms.ToolStripStatusLabel lableCommImage;
        private System.Windows.Forms.ToolStripStatusLabel lableCommStatus;
        private System.Windows.Forms.ToolStripStatusLabel labelStatusGeneral;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSpeech;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOnlineDevice;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDevice;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButtonCommOptions;
        private System.Windows.Forms.ToolStripButton toolStripButtonConnect;
        /// <summary>
        /// Its Enabled state also drives IsLoaderBusy, so it must be disabled for the whole of
        /// every transfer.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonDeviceRead;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeviceWrite;
        private System.Windows.Forms.ToolStripButton toolStripButtonClockSync;
        /// <summary>
        /// Holds the device address typed by the user, and its TextChanged handler pushes valid
        /// values to CommAPI.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox toolStripTextboxGlobalAddress;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemNew;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemClose;
        private System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorSave;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemSaveAs;
        private System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorDevice;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemImport;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemProgrammer;
        private System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorPrint;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemPrintSetup;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemPageSetup;
        private System.Windows.Forms.ToolStripSeparator separatorMenuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem menuItemView;
        private System.Windows.Forms.ToolStripMenuItem menuItemDevice;
        private System.Windows.Forms.ToolStripMenuItem deviceMenuItemCustomer;
        private System.Windows.Forms.ToolStripMenuItem deviceMenuItemCalCode;
        /// <summary>
        /// Its drop-down item collection is shared with the services, which add discovered network
        /// devices to it.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem menuItemNetwork;
        private System.Windows.Forms.ToolStripMenuItem networkMenuItemScan;
        private System.Windows.Forms.ToolStripMenuItem networkMenuItemClearList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// InitializeUserOptions adds the test window items to this menu for master computers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItemAbout;
        private System.Windows.Forms.Label labelOnlineName;
        private System.Windows.Forms.ToolStripButton toolStripButtonSystemInfo;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        /// <summary>
        /// Filled by InitializeLanguageOptions, and hidden when no language options exist.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLanguage;
        private System.Windows.Forms.ToolStripMenuItem serialPortSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddNetworkDevice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemExportComms;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItemImportComms;

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, menus and toolbar wiring. The top-level menu order here decides
        /// where InitializeUserOptions inserts Options. The address box's text is set before its
        /// TextChanged handler is attached, so the initial 255 does not reach CommAPI. The Device
        /// menu starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormICE));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelSpeech = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelCommPort = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressbarComm = new System.Windows.Forms.ToolStripProgressBar();
            this.lableCommImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.lableCommStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelStatusGeneral = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelOnlineDevice = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelDevice = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelOnlineName = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCommOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButtonConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeviceRead = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeviceWrite = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClockSync = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextboxGlobalAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonSystemInfo = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.chartOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemSeparatorSave = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemSeparatorDevice = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemExportComms = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemImportComms = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemProgrammer = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemSeparatorPrint = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenuItemPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorMenuFilePrint = new System.Windows.Forms.ToolStripSeparator();
            this.fileMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialPortSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceMenuItemCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceMenuItemCalCode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNetwork = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddNetworkDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.networkMenuItemScan = new System.Windows.Forms.ToolStripMenuItem();
            this.networkMenuItemClearList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tabControlApps = new Mibedor.ICE.MFC.Decorations.Geometrics.CustomTabControl();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelSpeech,
            this.labelCommPort,
            this.progressbarComm,
            this.lableCommImage,
            this.lableCommStatus,
            this.labelStatusGeneral,
            this.toolStripStatusLabelOnlineDevice,
            this.toolStripStatusLabelDevice});
            this.statusStrip1.Location = new System.Drawing.Point(0, 457);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(694, 25);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelSpeech
            // 
            this.toolStripStatusLabelSpeech.AutoSize = false;
            this.toolStripStatusLabelSpeech.Image = global::Mibedor.ICE.MFC.Properties.Resources.Microphone;
            this.toolStripStatusLabelSpeech.Name = "toolStripStatusLabelSpeech";
            this.toolStripStatusLabelSpeech.Size = new System.Drawing.Size(17, 20);
            this.toolStripStatusLabelSpeech.Visible = false;
            // 
            // labelCommPort
            // 
            this.labelCommPort.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.labelCommPort.ForeColor = System.Drawing.Color.White;
            this.labelCommPort.Name = "labelCommPort";
            this.labelCommPort.Size = new System.Drawing.Size(95, 20);
            this.labelCommPort.Text = "No Port Selected";
            this.labelCommPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressbarComm
            // 
            this.progressbarComm.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.progressbarComm.Name = "progressbarComm";
            this.progressbarComm.Size = new System.Drawing.Size(300, 19);
            this.progressbarComm.Visible = false;
            // 
            // lableCommImage
            // 
            this.lableCommImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lableCommImage.ForeColor = System.Drawing.Color.White;
            this.lableCommImage.Image = global::Mibedor.ICE.MFC.Properties.Resources.commIdle;
            this.lableCommImage.Name = "lableCommImage";
            this.lableCommImage.Size = new System.Drawing.Size(20, 20);
            this.lableCommImage.Text = "toolStripStatusLabel2";
            // 
            // lableCommStatus
            // 
            this.lableCommStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lableCommStatus.Name = "lableCommStatus";
            this.lableCommStatus.Size = new System.Drawing.Size(0, 20);
            this.lableCommStatus.Text = "toolStripStatusLabel1";
            // 
            // labelStatusGeneral
            // 
            this.labelStatusGeneral.ForeColor = System.Drawing.Color.White;
            this.labelStatusGeneral.Name = "labelStatusGeneral";
            this.labelStatusGeneral.Size = new System.Drawing.Size(10, 20);
            this.labelStatusGeneral.Text = " ";
            // 
            // toolStripStatusLabelOnlineDevice
            // 
            this.toolStripStatusLabelOnlineDevice.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabelOnlineDevice.Name = "toolStripStatusLabelOnlineDevice";
            this.toolStripStatusLabelOnlineDevice.Size = new System.Drawing.Size(0, 20);
            // 
            // toolStripStatusLabelDevice
            // 
            this.toolStripStatusLabelDevice.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabelDevice.Name = "toolStripStatusLabelDevice";
            this.toolStripStatusLabelDevice.Size = new System.Drawing.Size(13, 20);
            this.toolStripStatusLabelDevice.Text = "  ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.labelOnlineName);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(694, 24);
            this.panel1.TabIndex = 5;
            // 
            // labelOnlineName
            // 
            this.labelOnlineName.BackColor = System.Drawing.Color.Transparent;
            this.labelOnlineName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOnlineName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOnlineName.ForeColor = System.Drawing.Color.White;
            this.labelOnlineName.Location = new System.Drawing.Point(442, 0);
            this.labelOnlineName.Name = "labelOnlineName";
            this.labelOnlineName.Size = new System.Drawing.Size(252, 24);
            this.labelOnlineName.TabIndex = 4;
            this.labelOnlineName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Black;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCommOptions,
            this.toolStripButtonConnect,
            this.toolStripButtonDeviceRead,
            this.toolStripButtonDeviceWrite,
            this.toolStripButtonClockSync,
            this.toolStripTextboxGlobalAddress,
            this.toolStripButtonSystemInfo});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(197, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(245, 24);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonCommOptions
            // 
            this.toolStripButtonCommOptions.AutoSize = false;
            this.toolStripButtonCommOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonCommOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCommOptions.Image = global::Mibedor.ICE.MFC.Properties.Resources.about_kde;
            this.toolStripButtonCommOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCommOptions.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonCommOptions.Name = "toolStripButtonCommOptions";
            this.toolStripButtonCommOptions.Size = new System.Drawing.Size(45, 49);
            this.toolStripButtonCommOptions.Text = "Select Communication Port";
            this.toolStripButtonCommOptions.DropDownOpening += new System.EventHandler(this.toolStripButtonCommOptions_DropDownOpening);
            // 
            // toolStripButtonConnect
            // 
            this.toolStripButtonConnect.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonConnect.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.connected;
            this.toolStripButtonConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripButtonConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonConnect.Name = "toolStripButtonConnect";
            this.toolStripButtonConnect.Size = new System.Drawing.Size(23, 21);
            this.toolStripButtonConnect.Text = "Connect";
            this.toolStripButtonConnect.Click += new System.EventHandler(this.toolStripButtonConnect_Click);
            // 
            // toolStripButtonDeviceRead
            // 
            this.toolStripButtonDeviceRead.AutoSize = false;
            this.toolStripButtonDeviceRead.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDeviceRead.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.gotopage;
            this.toolStripButtonDeviceRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripButtonDeviceRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeviceRead.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeviceRead.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonDeviceRead.Name = "toolStripButtonDeviceRead";
            this.toolStripButtonDeviceRead.Size = new System.Drawing.Size(36, 48);
            this.toolStripButtonDeviceRead.Text = "Read";
            this.toolStripButtonDeviceRead.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDeviceRead.ToolTipText = "Read Data from device";
            this.toolStripButtonDeviceRead.Click += new System.EventHandler(this.toolStripButtonDeviceRead_Click);
            // 
            // toolStripButtonDeviceWrite
            // 
            this.toolStripButtonDeviceWrite.AutoSize = false;
            this.toolStripButtonDeviceWrite.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDeviceWrite.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.gotopage2;
            this.toolStripButtonDeviceWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripButtonDeviceWrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeviceWrite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeviceWrite.Name = "toolStripButtonDeviceWrite";
            this.toolStripButtonDeviceWrite.Size = new System.Drawing.Size(37, 48);
            this.toolStripButtonDeviceWrite.Text = "Write";
            this.toolStripButtonDeviceWrite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDeviceWrite.ToolTipText = "Write Data to device";
            this.toolStripButtonDeviceWrite.Click += new System.EventHandler(this.toolStripButtonDeviceWrite_Click);
            // 
            // toolStripButtonClockSync
            // 
            this.toolStripButtonClockSync.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonClockSync.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.kalarm;
            this.toolStripButtonClockSync.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripButtonClockSync.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClockSync.Name = "toolStripButtonClockSync";
            this.toolStripButtonClockSync.Size = new System.Drawing.Size(23, 21);
            this.toolStripButtonClockSync.Text = "Sync.";
            this.toolStripButtonClockSync.ToolTipText = "Sync. device clock to PC";
            this.toolStripButtonClockSync.Click += new System.EventHandler(this.toolStripButtonClockSync_Click);
            // 
            // toolStripTextboxGlobalAddress
            // 
            this.toolStripTextboxGlobalAddress.BackColor = System.Drawing.Color.DimGray;
            this.toolStripTextboxGlobalAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTextboxGlobalAddress.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripTextboxGlobalAddress.ForeColor = System.Drawing.Color.White;
            this.toolStripTextboxGlobalAddress.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripTextboxGlobalAddress.Name = "toolStripTextboxGlobalAddress";
            this.toolStripTextboxGlobalAddress.Size = new System.Drawing.Size(40, 24);
            this.toolStripTextboxGlobalAddress.Text = "255";
            this.toolStripTextboxGlobalAddress.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolStripTextboxGlobalAddress.ToolTipText = "Address of connecting device (255 for any device)";
            this.toolStripTextboxGlobalAddress.TextChanged += new System.EventHandler(this.toolStripTextboxGlobalAddress_TextChanged);
            // 
            // toolStripButtonSystemInfo
            // 
            this.toolStripButtonSystemInfo.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonSystemInfo.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.info;
            this.toolStripButtonSystemInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripButtonSystemInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSystemInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSystemInfo.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripButtonSystemInfo.Name = "toolStripButtonSystemInfo";
            this.toolStripButtonSystemInfo.Size = new System.Drawing.Size(23, 24);
            this.toolStripButtonSystemInfo.Text = "Enable/disable information popups";
            this.toolStripButtonSystemInfo.Click += new System.EventHandler(this.toolStripButtonSystemInfo_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.White;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemDevice,
            this.menuItemNetwork,
            this.menuItemHelp});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip1.Size = new System.Drawing.Size(197, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuItemFile
            // 
            this.menuItemFile.BackColor = System.Drawing.Color.White;
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItemNew,
            this.fileMenuItemOpen,
            this.chartOpenMenuItem,
            this.fileMenuItemClose,
            this.fileMenuItemSeparatorSave,
            this.fileMenuItemSave,
            this.fileMenuItemSaveAs,
            this.fileMenuItemSeparatorDevice,
            this.fileMenuItemImport,
            this.fileMenuItemExportComms,
            this.fileMenuItemImportComms,
            this.fileMenuItemProgrammer,
            this.fileMenuItemSeparatorPrint,
            this.fileMenuItemPrintSetup,
            this.fileMenuItemPageSetup,
            this.toolStripMenuItemLanguage,
            this.separatorMenuFilePrint,
            this.fileMenuItemExit});
            this.menuItemFile.ForeColor = System.Drawing.Color.Black;
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Size = new System.Drawing.Size(37, 20);
            this.menuItemFile.Text = "&File";
            this.menuItemFile.DropDownOpening += new System.EventHandler(this.menuItemFile_Opening);
            // 
            // fileMenuItemNew
            // 
            this.fileMenuItemNew.Image = global::Mibedor.ICE.MFC.Properties.Resources.filenew;
            this.fileMenuItemNew.Name = "fileMenuItemNew";
            this.fileMenuItemNew.ShortcutKeyDisplayString = "(n)";
            this.fileMenuItemNew.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemNew.Text = "&New...";
            this.fileMenuItemNew.Click += new System.EventHandler(this.fileMenuItemNew_Click);
            // 
            // fileMenuItemOpen
            // 
            this.fileMenuItemOpen.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileopen1;
            this.fileMenuItemOpen.Name = "fileMenuItemOpen";
            this.fileMenuItemOpen.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemOpen.Text = "&Open...";
            this.fileMenuItemOpen.Click += new System.EventHandler(this.fileMenuItemOpen_Click);
            // 
            // chartOpenMenuItem
            // 
            this.chartOpenMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.ksysguard;
            this.chartOpenMenuItem.Name = "chartOpenMenuItem";
            this.chartOpenMenuItem.Size = new System.Drawing.Size(196, 22);
            this.chartOpenMenuItem.Text = "Chart...";
            this.chartOpenMenuItem.Click += new System.EventHandler(this.chartOpenMenuItem_Click);
            // 
            // fileMenuItemClose
            // 
            this.fileMenuItemClose.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileclose;
            this.fileMenuItemClose.Name = "fileMenuItemClose";
            this.fileMenuItemClose.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemClose.Text = "&Close";
            this.fileMenuItemClose.Click += new System.EventHandler(this.fileMenuItemClose_Click);
            // 
            // fileMenuItemSeparatorSave
            // 
            this.fileMenuItemSeparatorSave.Name = "fileMenuItemSeparatorSave";
            this.fileMenuItemSeparatorSave.Size = new System.Drawing.Size(193, 6);
            // 
            // fileMenuItemSave
            // 
            this.fileMenuItemSave.Image = ((System.Drawing.Image)(resources.GetObject("fileMenuItemSave.Image")));
            this.fileMenuItemSave.Name = "fileMenuItemSave";
            this.fileMenuItemSave.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemSave.Text = "&Save";
            this.fileMenuItemSave.Click += new System.EventHandler(this.fileMenuItemSave_Click);
            // 
            // fileMenuItemSaveAs
            // 
            this.fileMenuItemSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("fileMenuItemSaveAs.Image")));
            this.fileMenuItemSaveAs.Name = "fileMenuItemSaveAs";
            this.fileMenuItemSaveAs.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemSaveAs.Text = "S&ave As...";
            this.fileMenuItemSaveAs.Click += new System.EventHandler(this.fileMenuItemSaveAs_Click);
            // 
            // fileMenuItemSeparatorDevice
            // 
            this.fileMenuItemSeparatorDevice.Name = "fileMenuItemSeparatorDevice";
            this.fileMenuItemSeparatorDevice.Size = new System.Drawing.Size(193, 6);
            // 
            // fileMenuItemImport
            // 
            this.fileMenuItemImport.Name = "fileMenuItemImport";
            this.fileMenuItemImport.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemImport.Text = "Import Device Config...";
            this.fileMenuItemImport.ToolTipText = "Import Configuration from a different device";
            this.fileMenuItemImport.Click += new System.EventHandler(this.fileMenuItemImport_Click);
            // 
            // fileMenuItemExportComms
            // 
            this.fileMenuItemExportComms.Name = "fileMenuItemExportComms";
            this.fileMenuItemExportComms.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemExportComms.Text = "Export Comms...";
            this.fileMenuItemExportComms.Visible = false;
            this.fileMenuItemExportComms.Click += new System.EventHandler(this.fileMenuItemExportComms_Click);
            // 
            // fileMenuItemImportComms
            // 
            this.fileMenuItemImportComms.Name = "fileMenuItemImportComms";
            this.fileMenuItemImportComms.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemImportComms.Text = "Import Comms...";
            this.fileMenuItemImportComms.Visible = false;
            this.fileMenuItemImportComms.Click += new System.EventHandler(this.fileMenuItemImportComms_Click);
            // 
            // fileMenuItemProgrammer
            // 
            this.fileMenuItemProgrammer.Name = "fileMenuItemProgrammer";
            this.fileMenuItemProgrammer.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemProgrammer.Text = "Device Programmer...";
            this.fileMenuItemProgrammer.Click += new System.EventHandler(this.fileMenuItemProgrammer_Click);
            // 
            // fileMenuItemSeparatorPrint
            // 
            this.fileMenuItemSeparatorPrint.Name = "fileMenuItemSeparatorPrint";
            this.fileMenuItemSeparatorPrint.Size = new System.Drawing.Size(193, 6);
            // 
            // fileMenuItemPrintSetup
            // 
            this.fileMenuItemPrintSetup.Image = global::Mibedor.ICE.MFC.Properties.Resources.device_printer;
            this.fileMenuItemPrintSetup.ImageTransparentColor = System.Drawing.Color.Silver;
            this.fileMenuItemPrintSetup.Name = "fileMenuItemPrintSetup";
            this.fileMenuItemPrintSetup.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemPrintSetup.Text = "Printer Setup...";
            this.fileMenuItemPrintSetup.Click += new System.EventHandler(this.fileMenuItemPrinterSetup_Click);
            // 
            // fileMenuItemPageSetup
            // 
            this.fileMenuItemPageSetup.Name = "fileMenuItemPageSetup";
            this.fileMenuItemPageSetup.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemPageSetup.Text = "Page Setup...";
            this.fileMenuItemPageSetup.Click += new System.EventHandler(this.fileMenuItemPageSetup_Click);
            // 
            // toolStripMenuItemLanguage
            // 
            this.toolStripMenuItemLanguage.Name = "toolStripMenuItemLanguage";
            this.toolStripMenuItemLanguage.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItemLanguage.Text = "Language";
            this.toolStripMenuItemLanguage.ToolTipText = "Select language from list";
            // 
            // separatorMenuFilePrint
            // 
            this.separatorMenuFilePrint.Name = "separatorMenuFilePrint";
            this.separatorMenuFilePrint.Size = new System.Drawing.Size(193, 6);
            // 
            // fileMenuItemExit
            // 
            this.fileMenuItemExit.Image = global::Mibedor.ICE.MFC.Properties.Resources.exit;
            this.fileMenuItemExit.Name = "fileMenuItemExit";
            this.fileMenuItemExit.Size = new System.Drawing.Size(196, 22);
            this.fileMenuItemExit.Text = "E&xit";
            this.fileMenuItemExit.Click += new System.EventHandler(this.fileMenuItemExit_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.BackColor = System.Drawing.Color.White;
            this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.serialPortSetupToolStripMenuItem,
            this.reportingToolStripMenuItem});
            this.menuItemView.ForeColor = System.Drawing.Color.Black;
            this.menuItemView.Name = "menuItemView";
            this.menuItemView.Size = new System.Drawing.Size(44, 20);
            this.menuItemView.Text = "View";
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.userpref;
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences...";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // serialPortSetupToolStripMenuItem
            // 
            this.serialPortSetupToolStripMenuItem.Name = "serialPortSetupToolStripMenuItem";
            this.serialPortSetupToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.serialPortSetupToolStripMenuItem.Text = "Serial Port Setup...";
            this.serialPortSetupToolStripMenuItem.Click += new System.EventHandler(this.serialPortSetupToolStripMenuItem_Click);
            // 
            // reportingToolStripMenuItem
            // 
            this.reportingToolStripMenuItem.Name = "reportingToolStripMenuItem";
            this.reportingToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.reportingToolStripMenuItem.Text = "Reporting...";
            this.reportingToolStripMenuItem.Click += new System.EventHandler(this.reportingToolStripMenuItem_Click);
            // 
            // menuItemDevice
            // 
            this.menuItemDevice.BackColor = System.Drawing.Color.White;
            this.menuItemDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceMenuItemCustomer,
            this.deviceMenuItemCalCode});
            this.menuItemDevice.ForeColor = System.Drawing.Color.Black;
            this.menuItemDevice.Name = "menuItemDevice";
            this.menuItemDevice.Size = new System.Drawing.Size(54, 20);
            this.menuItemDevice.Text = "&Device";
            this.menuItemDevice.Visible = false;
            // 
            // deviceMenuItemCustomer
            // 
            this.deviceMenuItemCustomer.Name = "deviceMenuItemCustomer";
            this.deviceMenuItemCustomer.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.U)));
            this.deviceMenuItemCustomer.ShowShortcutKeys = false;
            this.deviceMenuItemCustomer.Size = new System.Drawing.Size(165, 22);
            this.deviceMenuItemCustomer.Text = "Customer Info...";
            this.deviceMenuItemCustomer.Click += new System.EventHandler(this.menuItemCustomer_Click);
            // 
            // deviceMenuItemCalCode
            // 
            this.deviceMenuItemCalCode.Name = "deviceMenuItemCalCode";
            this.deviceMenuItemCalCode.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.L)));
            this.deviceMenuItemCalCode.ShowShortcutKeys = false;
            this.deviceMenuItemCalCode.Size = new System.Drawing.Size(165, 22);
            this.deviceMenuItemCalCode.Text = "Calibration Code...";
            this.deviceMenuItemCalCode.Click += new System.EventHandler(this.menuItemCalCode_Click);
            // 
            // menuItemNetwork
            // 
            this.menuItemNetwork.BackColor = System.Drawing.Color.White;
            this.menuItemNetwork.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddNetworkDevice,
            this.toolStripSeparator3,
            this.networkMenuItemScan,
            this.networkMenuItemClearList,
            this.toolStripSeparator1});
            this.menuItemNetwork.ForeColor = System.Drawing.Color.Black;
            this.menuItemNetwork.Name = "menuItemNetwork";
            this.menuItemNetwork.Size = new System.Drawing.Size(64, 20);
            this.menuItemNetwork.Text = "Network";
            // 
            // toolStripMenuItemAddNetworkDevice
            // 
            this.toolStripMenuItemAddNetworkDevice.Name = "toolStripMenuItemAddNetworkDevice";
            this.toolStripMenuItemAddNetworkDevice.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItemAddNetworkDevice.Text = "Add New...";
            this.toolStripMenuItemAddNetworkDevice.Click += new System.EventHandler(this.toolStripMenuItemAddNetworkDevice_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(167, 6);
            // 
            // networkMenuItemScan
            // 
            this.networkMenuItemScan.Name = "networkMenuItemScan";
            this.networkMenuItemScan.Size = new System.Drawing.Size(170, 22);
            this.networkMenuItemScan.Text = "Scan Network";
            this.networkMenuItemScan.Click += new System.EventHandler(this.networkMenuItemScan_Click);
            // 
            // networkMenuItemClearList
            // 
            this.networkMenuItemClearList.Name = "networkMenuItemClearList";
            this.networkMenuItemClearList.Size = new System.Drawing.Size(170, 22);
            this.networkMenuItemClearList.Text = "Clear Scanned List";
            this.networkMenuItemClearList.Click += new System.EventHandler(this.networkMenuItemClearList_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.BackColor = System.Drawing.Color.White;
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuItemAbout});
            this.menuItemHelp.ForeColor = System.Drawing.Color.Black;
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Size = new System.Drawing.Size(44, 20);
            this.menuItemHelp.Text = "&Help";
            // 
            // helpMenuItemAbout
            // 
            this.helpMenuItemAbout.Image = global::Mibedor.ICE.MFC.Properties.Resources.info;
            this.helpMenuItemAbout.Name = "helpMenuItemAbout";
            this.helpMenuItemAbout.Size = new System.Drawing.Size(116, 22);
            this.helpMenuItemAbout.Text = "About...";
            this.helpMenuItemAbout.Click += new System.EventHandler(this.helpMenuItemAbout_Click);
            // 
            // tabControlApps
            // 
            this.tabControlApps.BackColor = System.Drawing.Color.Transparent;
            this.tabControlApps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlApps.Location = new System.Drawing.Point(0, 24);
            this.tabControlApps.Margin = new System.Windows.Forms.Padding(4);
            this.tabControlApps.Name = "tabControlApps";
            this.tabControlApps.SelectedIndex = -1;
            this.tabControlApps.Size = new System.Drawing.Size(694, 433);
            this.tabControlApps.TabIndex = 6;
            // 
            // MainFormICE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Mibedor_Logo_Inverse_NoBG;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(694, 482);
            this.Controls.Add(this.tabControlApps);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainFormICE";
            this.Text = productBrief;
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
