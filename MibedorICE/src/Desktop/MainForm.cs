/*
 * Hosts the desktop shell that opens device configurations as tab pages, drives the serial or
 * Ethernet link to a device, and keeps window and session settings between runs. At startup the
 * constructor and InitializeServices bring up shared services, OnLoad restores settings from
 * Desktop.config, and OnShown applies the window bounds, checks the login and opens the queued
 * files through loadDevice. Device reads, writes and programming all pass through _exeAccessInit,
 * which opens the port, disables the Read and Write buttons and gives CommAPI a callback chain;
 * the chain ends by loading the result into a tab or by re-enabling the buttons. The progress,
 * status and button methods check InvokeRequired and marshal through Invoke, so they can be called
 * from communication callbacks. OnFormClosing writes the settings file in the same line order that
 * OnLoad reads it back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Mibedor.ICE.Communications;
using Mibedor.ICE.Communications.Layers;
using Mibedor.ICE.Communications.Network;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Devices.ClassE;
using Mibedor.ICE.Services;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.Types;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.UserForms.Dialogs;
using Mibedor.ICE.UserForms.Diagnostics;
using Mibedor.ICE.UserForms.Editors;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Classes;

using Mibedor.ICE.Modcom;
using Mibedor.ICE.ObjectParser;
using Mibedor.ICE.Devices.ClassE.UI;

namespace Mibedor.ICE.Desktop
  {
  partial class MainForm : Form
    {
    /// <summary>
    /// Written as the first line of Desktop.config and compared on load; if the first line differs,
    /// OnLoad skips every saved setting and only closes the file.
    /// </summary>
    private const string configFileID = "F8DE2D27-A618-4AF6-89C0-23814FB60F1A";
    /// <summary>
    /// Only a version "2.0" file carries a counted list of open files; with any other second line,
    /// OnLoad treats the next line as a single file path.
    /// </summary>
    private const string configFileVersion = "2.0";
    private const string productBrief = "Mibedor ICE";

    /// <summary>
    /// The printer and page setup menu items work on this instance, and its settings are saved in
    /// OnFormClosing.
    /// </summary>
    private Printer printer = new Printer();
    /// <summary>
    /// initPt, initSz and initWindowState are worked out in OnLoad from the saved and
    /// screen-checked bounds, then applied in OnShown.
    /// </summary>
    private Point initPt;
    private Size initSz;
    private FormWindowState initWindowState;
    /// <summary>
    /// promptUserSave asks about saving only while this is true.
    /// </summary>
    private bool isFileDirty = false;
    private const string optionsMenuItemName = "user options";
    /// <summary>
    /// Splitter positions handed to each new BasketDevice page; OnFormClosing copies them back from
    /// the active page, and both are written to the config file.
    /// </summary>
    private int splitterPosMenu = 45;
    private int splitterPosVars = 250;
    /// <summary>
    /// Serial speed choice: 0 gives 9600, 1 gives 57600 and 2 gives 115200 baud in
    /// toolStripButtonConnect_Click, and the Comm Options drop-down checks the matching item.
    /// </summary>
    private byte hiSpeedSerialSelect = 0;
    /// <summary>
    /// Filled from the command line in the constructor and, when that gave nothing, from the saved
    /// list in OnLoad; OnShown opens each entry after the login check.
    /// </summary>
    private List<string> openFileList = new List<string>();

    /// <summary>
    /// Set while a connection error box is open, so a second error raised during that modal loop
    /// does not open another box.
    /// </summary>
    private bool commErrorActive = false;
    /// <summary>
    /// True only when the transfer size given to CommInitializeProgress is above 128;
    /// CommUpdateProgress does nothing while it is false.
    /// </summary>
    private bool showProgress = false;

    /// <summary>
    /// Built on the first link state change and shared by every MainForm instance; index 0 is idle,
    /// 1 is receive and 2 is transmit.
    /// </summary>
    private static Bitmap[] linkStateImages = null;

    /// <summary>
    /// These delegates let the progress, status, button and scan methods call themselves again on
    /// the UI thread through Control.Invoke.
    /// </summary>
    private delegate void MessageCallback(string msg);
    private delegate void NetScanCompletionCallback();
    private delegate void ProgressBarCallback(int value);
    private delegate void StateButtonCallback(bool state);

    public MainForm(string[] filesToOpen)
      {
      // Files named on the command line are queued before any control exists; they are opened only
      // in OnShown, after the login check.
      if (filesToOpen != null)
        openFileList.AddRange(filesToOpen);

      InitializeComponent();
      // InitializeServices runs after InitializeComponent because it fills the Network menu and
      // passes this form to CommAPI and to the link image callback.
      InitializeServices();

      fileMenuItemProgrammer.Image = Properties.Resources.HexBurn.ToBitmap();
      fileMenuItemPageSetup.Image = Properties.Resources.OutputWindow.ToBitmap();
      // A port failure reported by CommAPI goes to OnInvalidPortException, which runs the Connect
      // toggle again.
      CommAPI.OnInvalidPortException = new CommAPI.InvalidPortException(OnInvalidPortException);
      } // Constructor

    /// <summary>
    /// Adds one Language submenu item for each name in Language.LanguageOptions, each wired to
    /// menuItemLanguagem_Click; a null list hides the submenu, and an empty array adds nothing and
    /// leaves its visibility as it was.
    /// </summary>
    void InitializeLanguageOptions()
      {
      string[] languageOptions = Language.LanguageOptions;
      if (languageOptions != null)
        {
        for (int i = 0; i != languageOptions.Length; ++i)
          {
          ToolStripMenuItem miLanguage = new ToolStripMenuItem(languageOptions[i]);
          miLanguage.Click += new EventHandler(menuItemLanguagem_Click);
          toolStripMenuItemLanguage.DropDownItems.Add(miLanguage);
          toolStripMenuItemLanguage.Visible = true;
          }
        }
      else
        toolStripMenuItemLanguage.Visible = false;
      } // InitializeLanguageOptions

    /// <summary>
    /// The clicked item's text is the language name; only a successful load triggers
    /// OnLanguageChange, which refreshes every open BasketDevice page.
    /// </summary>
    void menuItemLanguagem_Click(object sender, EventArgs e)
      {
      if (sender is ToolStripMenuItem)
        if (Language.LoadLanguage((sender as ToolStripMenuItem).Text))
          OnLanguageChange();
      } // menuItemLanguagem_Click

    /// <summary>
    /// Builds an Options menu whose entries depend on UserOptions rights: the key and secure-device
    /// items need CanEditUserKeys, the language editor needs CanEditLanguageDB, and the media
    /// player, object parser, garbage collection and two Help test windows need IsMasterComputer.
    /// </summary>
    void InitializeUserOptions()
      {
      ToolStripMenuItem toolMenu = new ToolStripMenuItem("Options");
      toolMenu.Name = optionsMenuItemName;

      if (UserOptions.CanEditUserKeys)
        {
        ToolStripItem miKeyEdit = toolMenu.DropDownItems.Add("Edit User Keys");
        miKeyEdit.Click += new EventHandler(keyEdit_click);

        // The text and tooltip come from language entry 561, so they follow the loaded language.
        ToolStripItem miSecure = toolMenu.DropDownItems.Add(Language.Name(561));
        miSecure.ToolTipText = Language.Desc(561);
        miSecure.Click += new EventHandler(miSecure_Click);
        }

      if (UserOptions.CanEditLanguageDB)
        {
        ToolStripItem miLanguageDB = toolMenu.DropDownItems.Add("Edit Language Database");
        miLanguageDB.Click += new EventHandler(languageEdit_click);
        }

      if (UserOptions.IsMasterComputer)
        {
        ToolStripItem miMediaPlayer = toolMenu.DropDownItems.Add("Show Media Player");
        miMediaPlayer.Click += new EventHandler(mediaplayer_click);

        ToolStripItem miObjectParser = toolMenu.DropDownItems.Add("Object Parser");
        miObjectParser.Click += new EventHandler(objectParse_click);

        ToolStripItem miGarbageCollect = toolMenu.DropDownItems.Add("Garbage Collection");
        miGarbageCollect.Click += new EventHandler(garbage_collect);

        // These two test windows go into the Help menu, not into Options.
        ToolStripItem miTest1Window = menuItemHelp.DropDownItems.Add("Test Window 1");
        miTest1Window.Click += new EventHandler(test1WindowToolStripMenuItem_Click);

        ToolStripItem miTest2Window = menuItemHelp.DropDownItems.Add("Test Window 2");
        miTest2Window.Click += new EventHandler(test2WindowToolStripMenuItem_Click);
        }

      // Chart View, Modcom, AGA5 and Analysis Results are added for every user.
      ToolStripItem miChartView = toolMenu.DropDownItems.Add("Chart View");
      miChartView.Click += new EventHandler(chartView_Click);

      ToolStripItem miModcom = toolMenu.DropDownItems.Add("Modcom");
      miModcom.Click += new EventHandler(modcom_click);

      ToolStripItem miAGA5 = toolMenu.DropDownItems.Add("AGA5");
      miAGA5.Click += new EventHandler(aga5_click);

      ToolStripItem miAnalysisViewer = toolMenu.DropDownItems.Add("Analysis Results");
      miAnalysisViewer.Click += new EventHandler(analysisResultsViewer_Click);

      // The menu is inserted before the last top-level item, which in the designer order is Help;
      // Math.Max keeps the index at 0 on an empty strip.
      if (toolMenu.DropDownItems.Count > 0)
        {
        int idx = Math.Max(0, menuStrip1.Items.Count - 1);
        menuStrip1.Items.Insert(idx, toolMenu);
        }

      // Items added after the insertion still appear, because the same menu object is already in
      // the strip.
      ToolStripItem miSkinView = toolMenu.DropDownItems.Add("Skin View");
      miSkinView.Click += new EventHandler(skinview_Click);

      ToolStripItem miTimedEvents = toolMenu.DropDownItems.Add("Timed Events Table");
      miTimedEvents.Click += new EventHandler(timedEventsTable_Click);


      } // InitializeUserOptions

    void skinview_Click(object sender, EventArgs e)
      {
      }

    void timedEventsTable_Click(object sender, EventArgs e)
      {
      }



    /// <summary>
    /// Each tool opens as a new tab page through tabControlApps.AddPage with a fixed caption;
    /// opening one twice adds a second page.
    /// </summary>
    void chartView_Click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new FormViewCharts(), "Chart View");
      }

    /// <summary>
    /// Acts only on the selected BasketDevice tab, and checks CanEditUserKeys again before showing
    /// the modal secure dialog.
    /// </summary>
    void miSecure_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (UserOptions.CanEditUserKeys)
          {
          DialogDeviceSecure dlgSecure = new DialogDeviceSecure(variableView.App);
          dlgSecure.ShowDialog(this);
          }
      } // miSecure_Click

    /// <summary>
    /// Forces a full garbage collection on demand; the menu entry exists only on a master computer.
    /// </summary>
    void garbage_collect(object sender, EventArgs e)
      {
      GC.Collect();
      }

    /// <summary>
    /// The Show Media Player entry opens TestForm1, the same form as Test Window 1, modeless and
    /// owned by this form.
    /// </summary>
    void mediaplayer_click(object sender, EventArgs e)
      {
      TestForm1 frm = new TestForm1();
      frm.Show(this);
      }

    void superItem_Click(object sender, EventArgs e)
      {
      }

    void objectParse_click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new ObjectParser.ObjectParser(), "Object Parser");
      }

    void languageEdit_click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new FormLanguageEditor(), "Language Editor");
      }

    void keyEdit_click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new FormKeyEditor(), "Key Editor");
      }


    void modcom_click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new FormModcom(), "Modcom");
      }


    void aga5_click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new AGA5Calculator.FormAGA5(), "AGA 5");
      }

    void analysisResultsViewer_Click(object sender, EventArgs e)
      {
      tabControlApps.AddPage(new FormReportAnalysis(true), "Analysis Results");
      }




    // Initialization and shutdown of application support  
    void InitializeServices()
      {
      // Preferences load before the services start; CommAPI gets this form, NetDiscovery fills the
      // Network menu with its list and the edit and delete handlers, and OSIApplicationLayer
      // reports link state changes to CommSetLinkImage.
      UserPreferences.Load();

      Service.Initialize();
      FileSystem.Initialize();
      NetDiscovery.Initialize();
      ProgramLogic.Initialize();

      CommAPI.Initialize(this);

      NetDiscovery.PopulateList(menuItemNetwork.DropDown.Items,
        new EventHandler(menuItemNetDeviceEdit_Click), new EventHandler(menuItemNetDeviceDelete_Click));

      OSIApplicationLayer.SetImageCallback(this, new OSIApplicationLayer.LinkStateChange(CommSetLinkImage));
      } // InitializeServices

    void ShutdownServices()
      {
      // Called at the end of OnFormClosing, after the settings file is written and the printer
      // settings are saved; the port layer is disposed before the other services shut down.
      CommAPI.Dispose();

      ViewSystem.Shutdown();
      FileSystem.Shutdown();
      NetDiscovery.Shutdown();
      Voice.Shutdown();
      } // ShutdownServices

    /// <summary>
    /// Reuses the Connect button handler: with the port offline it tries to open it again and
    /// reports any error, and with the port online it closes it.
    /// </summary>
    void OnInvalidPortException()
      {
      toolStripButtonConnect_Click(null, null);
      } // OnInvalidPortException

    protected override void OnFormClosing(FormClosingEventArgs e)
      {
      // The active page's splitter positions are captured before it is shut down, so the values
      // saved below are those of the tab selected at exit.
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        {
        splitterPosMenu = variableView.SplitterMenu;
        splitterPosVars = variableView.SplitterVariables;
        variableView.OnShutdown();
        }

      PointConverter ptConv = new PointConverter();
      SizeConverter szConv = new SizeConverter();
      StreamWriter sw = null;

      // Line order here must match the reads in OnLoad: ID, version, file count and paths,
      // location, size, window state, tool strip and status strip visibility, menu splitter, port
      // label, a filler line, speed choice, variables splitter, language, session timing, then the
      // Modcom and AGA5 last file names.
      try
        {
        sw = new StreamWriter(configPathName);
        sw.WriteLine(configFileID);
        sw.WriteLine(configFileVersion);

        List<string> pgList = new List<string>();
        // Only pages that are IBasketDevice and already have a file name are listed; pages without
        // a file name do not reopen at the next start.
        for (int i = 0; i < tabControlApps.TabCount; ++i)
          if (tabControlApps.Controls[i] is IBasketDevice)
            if ((tabControlApps.Controls[i] as IBasketDevice).HasFileName)
              pgList.Add((tabControlApps.Controls[i] as IBasketDevice).FileName);

        sw.WriteLine(pgList.Count.ToString());
        foreach (string s in pgList)
          sw.WriteLine(s);

        // When the window is maximized or minimized, RestoreBounds is saved, so the next start
        // restores the normal-size rectangle and then applies the saved state.
        if (this.WindowState == FormWindowState.Normal)
          {
          sw.WriteLine(ptConv.ConvertToInvariantString(this.Bounds.Location));
          sw.WriteLine(szConv.ConvertToInvariantString(this.Bounds.Size));
          }
        else
          {
          sw.WriteLine(ptConv.ConvertToInvariantString(this.RestoreBounds.Location));
          sw.WriteLine(szConv.ConvertToInvariantString(this.RestoreBounds.Size));
          }

        sw.WriteLine(((int)this.WindowState).ToString());
        sw.WriteLine(toolStrip1.Visible.ToString());
        sw.WriteLine(statusStrip1.Visible.ToString());
        sw.WriteLine(splitterPosMenu.ToString());
        // The port is stored as the label text, which is also what toolStripButtonConnect_Click
        // uses to look the port up.
        sw.WriteLine(labelCommPort.Text);
        // A fixed filler line keeps the lines after it where OnLoad expects them; OnLoad reads it
        // into bizarreString and ignores it.
        sw.WriteLine("Chart Scaling is depricated");
        sw.WriteLine(hiSpeedSerialSelect.ToString());
        sw.WriteLine(splitterPosVars.ToString());
        sw.WriteLine(Language.CurrentLanguageName);
        // Written as, for example, "TRUE,500,20"; OnLoad splits on commas and parses the second
        // and third fields as uint.
        sw.WriteLine(string.Format("{0},{1},{2}",
          LayerSession.AutoProfile ? "TRUE" : "FALSE",
          LayerSession.ByteArrivalTimeOut,
          LayerSession.ByteArrivalGap));
        sw.WriteLine(Modcom.DataTypes.LastFileName);
        sw.WriteLine(AGA5Calculator.AGA5DataProfile.LastFileName);
        sw.Close();
        }
      catch (Exception exc)
        {
        // Any error while writing the file is shown with its stack trace; closing still goes on to
        // save the printer settings and shut the services down.
        MessageBox.Show(this, exc.Message + " " + exc.StackTrace, "Shutdown Error");
        }
      finally
        {
        if (sw != null) sw.Close();
        }

      printer.SaveSettings();

      ShutdownServices();

      base.OnFormClosing(e);
      }
      
    protected override void OnLoad(EventArgs e)
      {
      base.OnLoad(e);

      // initialize App objects that require active window
      ViewSystem.Initialize();
      // Language is initialized before the language and options menus are built, because the
      // Options menu takes item text from Language.Name and Language.Desc.
      Language.Initialize();
      InitializeLanguageOptions();
      InitializeUserOptions();

      AnalysisReportFormatting.Initialize();

      // ensure display setups are valid
      ShowCommProgress(false);

      // The port label and the tabs start empty, and the saved values read below then replace
      // them.
      _setConnectionName(null);
      tabControlApps.Clear();



      string fileName = configPathName;
      if (File.Exists(fileName))
        {
        PointConverter ptConv = new PointConverter();
        SizeConverter szConv = new SizeConverter();
        StreamReader sr = new StreamReader(fileName);

        // A first line that does not match skips every saved setting.
        if (sr.ReadLine() == configFileID)
          {
          string versionLevel = sr.ReadLine();
          if (versionLevel == configFileVersion)
            {
            int i;
            // A missing or non-numeric count parses to 0, so no path lines are read.
            int.TryParse(sr.ReadLine(), out i);
            // Command-line files take precedence: the saved paths are still read to keep the
            // reader on the right line, but are queued only when the command line gave none.
            // Example: with two files on the command line and three saved, three lines are read
            // and dropped.
            bool added = openFileList.Count > 0;

            for (; i > 0; --i)
              {
              string filePath = sr.ReadLine();
              if (!added)
                openFileList.Add(filePath);
              }
            }
          else
            openFileList.Add(sr.ReadLine());

          try
            {
            // Location, size and state are parsed inside the try; a malformed value posts the
            // exception and skips every later setting.
            Point pt = (Point)ptConv.ConvertFromInvariantString(sr.ReadLine());
            Size sz = (Size)szConv.ConvertFromInvariantString(sr.ReadLine());

            // The window state is stored as its integer value.
            FormWindowState fws = (FormWindowState)Convert.ToInt32(sr.ReadLine());

            //ensure location
            Screen ptScreen = null;
            // The screen is chosen in three steps: first the one containing the saved top-left
            // corner, then any screen whose horizontal span holds its X, then the primary screen.
            for (int i = 0; i < Screen.AllScreens.Length; ++i)
              if (Screen.AllScreens[i].Bounds.Contains(pt))
                {
                ptScreen = Screen.AllScreens[i];
                break;
                }

            if (ptScreen == null)
              for (int i = 0; i < Screen.AllScreens.Length; ++i)
                if (Screen.AllScreens[i].Bounds.Left <= pt.X &&
                    Screen.AllScreens[i].Bounds.Right > pt.X )
                  {
                  ptScreen = Screen.AllScreens[i];
                  break;
                  }

            if (ptScreen == null)
              ptScreen = Screen.PrimaryScreen;

            // If the whole saved rectangle does not fit on the chosen screen, the window moves to
            // that screen's corner at its current size, in Normal state. Example: a 1200x800
            // window saved at 1900,50 on a single 1920-wide screen is reset, because its right
            // edge reaches 3100.
            Rectangle rcCheck = new Rectangle(pt, sz);

            if (!ptScreen.Bounds.Contains(rcCheck))
              {
              pt = ptScreen.Bounds.Location;
              sz = this.Size;
              fws = FormWindowState.Normal;
              }

            initPt = pt;
            initSz = sz;
            initWindowState = fws;

            toolStrip1.Visible = bool.Parse(sr.ReadLine());
            statusStrip1.Visible = bool.Parse(sr.ReadLine());
            // When the line is not a number, TryParse leaves 0 in splitterPosMenu, not the default
            // 45.
            int.TryParse(sr.ReadLine(), out splitterPosMenu);

            // Restores the port label; a name for which CommAPI.GetConnection returns null shows
            // "No Port Selected".
            _setConnectionName(sr.ReadLine());

            string bizarreString = sr.ReadLine(); ;

            // Every setting after this point is optional; the nested EndOfStream checks let a file
            // that ends early keep the current values for the rest.
            if(!sr.EndOfStream)
              {
              // The speed line accepts the word "true" as 1, or a numeric byte; anything else
              // gives 0.
              string fastPort = sr.ReadLine();
              if (fastPort == "true")
                hiSpeedSerialSelect = 1;
              else if (!byte.TryParse(fastPort, out hiSpeedSerialSelect))
                hiSpeedSerialSelect = 0;

              if (!sr.EndOfStream)
                {
                int.TryParse(sr.ReadLine(), out splitterPosVars);

                if(!sr.EndOfStream)
                  {
                  // Loads the saved language by name before any page is opened.
                  Language.LoadLanguage(sr.ReadLine());

                  if (!sr.EndOfStream)
                    {
                    // The fields are TRUE or FALSE, the byte arrival timeout and the byte arrival
                    // gap; a number that does not parse keeps the current LayerSession value.
                    string[] s = sr.ReadLine().Split(new char[] { ',' });
                    LayerSession.AutoProfile = s[0] == "TRUE";
                    uint u;
                    if (uint.TryParse(s[1], out u))
                      LayerSession.ByteArrivalTimeOut = u;
                    if (uint.TryParse(s[2], out u))
                      LayerSession.ByteArrivalGap = u;

                    if (!sr.EndOfStream)
                      {
                      // Restores the last file names used by the Modcom and AGA5 tools.
                      Modcom.DataTypes.LastFileName = sr.ReadLine();

                      if (!sr.EndOfStream)
                        {
                        AGA5Calculator.AGA5DataProfile.LastFileName = sr.ReadLine();
                        }
                      }
                    }
                  }
                }
              }
            sr.Close();
            }
          catch (Exception exc)
            {
            Program.PostException(exc, true);
            }
          }
        sr.Close();
        }
      else
        {
        // Without a config file the window keeps its designer size, initPt stays at 0,0 and
        // initWindowState stays Normal.
        initSz = Size;
        }
      } // OnLoad

    protected override void OnShown(EventArgs e)
      {
      base.OnShown(e);

      // A manual start position lets SetBounds place the window exactly at the bounds chosen in
      // OnLoad.
      StartPosition = FormStartPosition.Manual;

      this.SetBounds(initPt.X, initPt.Y, initSz.Width, initSz.Height);
      WindowState = initWindowState;

      bool okToStart = false;
      // A master computer skips the password. Otherwise the prompt appears only when UsePassword
      // is set, and cancelling or a rejected entry exits the application before any file opens.
      if (UserOptions.IsMasterComputer)
        okToStart = true;
      else
        if (UserPreferences.UsePassword)
          {
          DialogKeyPassword frmPasswd = new DialogKeyPassword("Password");
          if (Misc.CenterDialog(frmPasswd) == DialogResult.OK)
            {
            okToStart = UserPreferences.IsLoginOk(frmPasswd.UserText);
            }
          }
        else
          okToStart = true;

      if (!okToStart)
        Application.Exit();
      else
        {
        // Each queued path goes through loadDevice, so a second file for an application already
        // open in a BasketDevice tab is folded into that tab.
        foreach (string s in openFileList)
          loadDevice(s);
        }
      }

    protected override bool ProcessKeyPreview(ref Message m)
      {
      // Matches a key-down message by its ToString text; for the matching key and modifier
      // combination the executable path is shown. The message always goes on to the base handler.
      if (m.Msg == 0x100)
        {
        string debug = m.ToString();
        if (debug.Contains("wparam=0x44"))  // 'D'
          if (debug.Contains("lparam=0x60200001"))  // CTRL-ALT-SHIFT
            {
            MessageBox.Show(this, Application.ExecutablePath, "Executing Location", MessageBoxButtons.OK);
            }
        }
      return base.ProcessKeyPreview(ref m);
      }




    // Application level business logic
    void loadDevice(string fullPath)
      {
      // Reads a file through FileSystem and opens it only if the result is a device application;
      // the path passed on is FileSystem.LastFileName, not the argument.
      object o = FileSystem.Read(fullPath);
      if (o != null)
        if (o is IDeviceApplication)
          loadDevice((IDeviceApplication)o, FileSystem.LastFileName);
      } // loadDevice

    /// <summary>
    /// Opens a device application in a new tab, or folds it into an open tab whose application
    /// already matches it.
    /// </summary>
    void loadDevice(IDeviceApplication iAppSrc, string fullPath)
      {
      if (iAppSrc != null)
        {
        bool MergeOption=false ;
        // test to see if the window is already active and handle the configuraton load if it is
        BasketDevice variableView = _getActiveWindow(iAppSrc.DiscoveryInfo.ApplicationUID);
        if (variableView == null)
          {
          // In BTU_App skin mode only ClassE links get a SkinBTU page; other device classes open
          // nothing in that mode.
          UserPreferences.SkinMode skinMode = UserPreferences.CurrentMode;
          if (skinMode == UserPreferences.SkinMode.BTU_App)
            {
            if (iAppSrc.Link.Class == DeviceClass.ClassE)
              {
              Control ctl = new Devices.ClassE.Skin.BTU_App.UI.SkinBTU(iAppSrc, fullPath, splitterPosMenu, splitterPosVars);
              tabControlApps.AddPage(ctl, iAppSrc.DiscoveryInfo.ToStringRev());
              showTitle(iAppSrc);
              }
            }
          else
            {
            BasketDevice device = new BasketDevice(iAppSrc, fullPath, splitterPosMenu, splitterPosVars);
            tabControlApps.AddPage(device, iAppSrc.DiscoveryInfo.ToStringRev());
            showTitle(iAppSrc);
            }
          }
        else
          {
          // The branch depends on how the open tab's application was created. From a class or
          // file: an equal discovery replaces the owner, a config match merges, and anything else
          // asks before translating. From a device: a loaded file with a config match merges, an
          // equal discovery replaces the owner, and anything else asks.
          switch (variableView.App.DiscoveryInfo.InstanceMethod)
            {
            case Discovery.Source.Class:
            case Discovery.Source.File:
              if (variableView.App.DiscoveryInfo.Equals(iAppSrc.DiscoveryInfo))
                {
                variableView.ResetOwner(iAppSrc, fullPath);
                showTitle(iAppSrc);
                }
              else
                {
                if (Discovery.IsConfigMatch(variableView.App.DiscoveryInfo, iAppSrc.DiscoveryInfo))
                  {
                  // Merging copies the configuration sections as raw data and reloads the page
                  // contents; the return skips the merge prompt below.
                  mergeApplications(variableView.App, iAppSrc);
                  variableView.ContentsLoad();
                  return;
                  }
                else MergeOption = true;
                }
              break;

            case Discovery.Source.Device:
              if (iAppSrc.DiscoveryInfo.InstanceMethod == Discovery.Source.File && fullPath != null)
                {
                if (Discovery.IsConfigMatch(variableView.App.DiscoveryInfo, iAppSrc.DiscoveryInfo))
                  {
                  mergeApplications(variableView.App, iAppSrc);
                  variableView.ContentsLoad();
                  return;
                  }
                }

              if (iAppSrc.DiscoveryInfo.Equals(variableView.App.DiscoveryInfo))
                variableView.ResetOwner(iAppSrc, fullPath);
              else
                  MergeOption = true;
              break;
            }

          // The user can refuse here; Yes translates the configuration sections into the open
          // application and reloads the page.
          if (MergeOption)
            {
            if (MessageBox.Show(this, Language.Desc(309, iAppSrc),
              Language.Name(309, iAppSrc), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) ==
              DialogResult.No)
              return;

            translateApplications(variableView.App, iAppSrc);
            variableView.ContentsLoad();
            }
          }
        }
      } // loadDevice

    /// <summary>
    /// Returns the selected tab only when it is a BasketDevice; any other page type gives null, so
    /// menu actions that need a device do nothing there.
    /// </summary>
    BasketDevice _getActiveWindow()
      {
      if (tabControlApps.TabCount > 0)
        if (tabControlApps.SelectedTab is BasketDevice)
          return tabControlApps.SelectedTab as BasketDevice;

      return null;
      } // _getActiveWindow

    /// <summary>
    /// Scans the tab pages in order and returns the first BasketDevice whose DiscoveryInfo.Equals
    /// the given ID, or null.
    /// </summary>
    BasketDevice _getActiveWindow(Guid appID)
      {
      for (int i = 0; i < tabControlApps.TabCount; ++i)
        if (tabControlApps.Controls[i] is BasketDevice)
          if (((BasketDevice)tabControlApps.Controls[i]).App.DiscoveryInfo.Equals(appID))
            return tabControlApps.Controls[i] as BasketDevice;

      return null;
      } // _getActiveWindow

    /// <summary>
    /// The same scan as the Guid overload, comparing against a Discovery.
    /// </summary>
    BasketDevice _getActiveWindow(Discovery disc)
      {
      for (int i = 0; i < tabControlApps.TabCount; ++i)
        if (tabControlApps.Controls[i] is BasketDevice)
          if (((BasketDevice)tabControlApps.Controls[i]).App.DiscoveryInfo.Equals(disc))
            return tabControlApps.Controls[i] as BasketDevice;

      return null;
      } // _getActiveWindow

    /// <summary>
    /// Returns OK when nothing is pending; otherwise returns the Yes, No or Cancel answer, and
    /// saves the active page first on Yes.
    /// </summary>
    public DialogResult promptUserSave(string text)
      {
      DialogResult rvl = DialogResult.OK;

      if (isFileDirty)
        {
        rvl = MessageBox.Show(this,
          "File modified, do you wish to save current configuration",
          text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

        if (rvl == DialogResult.Yes)
          fileMenuItemSave_Click(null, null);
        }

      return rvl;
      } // promptUserSave

    /// <summary>
    /// Tries to open the port when it is offline, then reports whether it is online; Read, Write,
    /// Programmer and clock sync go ahead only when this returns true.
    /// </summary>
    bool InitializeCommAccess()
      {

      if (!CommAPI.PortIsOnline)
        toolStripButtonConnect_Click(null, null);

      return CommAPI.PortIsOnline;
      }



    // Main Window Events
    void menuItemFile_Opening(object sender, EventArgs e)
      {
      // Items are shown according to the open page. With no device tab, only New, Open, Programmer
      // and the print, language and exit items remain. Any device tab shows the close, save,
      // import and comms items, and the device separator only for pages read from a device.
      BasketDevice variableView = _getActiveWindow();
      if (variableView == null)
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
      else
        {
        if (variableView.App.DiscoveryInfo.InstanceMethod == Discovery.Source.Device)
          {
          fileMenuItemClose.Visible = true;
          fileMenuItemSeparatorSave.Visible = true;
          fileMenuItemSave.Visible = true;
          fileMenuItemSaveAs.Visible = true;
          fileMenuItemSeparatorDevice.Visible = true;
          fileMenuItemImport.Visible = true;
          fileMenuItemProgrammer.Visible = true;
          fileMenuItemExportComms.Visible = true;
          fileMenuItemImportComms.Visible = true;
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
          fileMenuItemExportComms.Visible = true;
          fileMenuItemImportComms.Visible = true;
          }
        }
      } // menuItemFile_Opening

    public void fileMenuItemNew_Click(object sender, EventArgs e)
      {
      // Needs at least one product from Service.ProductList; the selection dialog gets the active
      // tab's discovery, or null when no device tab is open.
      List<Discovery> discs = Devices.Service.ProductList;
      if (discs == null || discs.Count < 1)
        MessageBox.Show(this, "No Device Libraries Available", "Device Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      else
        {
        Discovery disc = null; ;
        BasketDevice variableView = _getActiveWindow();
        if (variableView != null) disc = variableView.App.DiscoveryInfo;

        DialogDeviceSelect frmDeviceSelect= new DialogDeviceSelect(discs, disc);
        if (frmDeviceSelect.ShowDialog(this) == DialogResult.OK)
          {
          IDeviceApplication iApp = Service.CreateApplication(frmDeviceSelect.Selected);
          // EndAppUpdate is called on the new application before loadDevice, which gets a null
          // path, so the page starts without a file name.
          iApp.EndAppUpdate();
          loadDevice(iApp, null);
          }
        }
      } // fileMenuItemNew_Click



    public void fileMenuItemOpen_Click(object sender, EventArgs e)
      {
      object o = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
      if (o != null)
        if (o is IDeviceApplication)
          loadDevice((IDeviceApplication)o, FileSystem.LastFileName);
      } // fileMenuItemOpen_Click

    void fileMenuItemClose_Click(object sender, EventArgs e)
      {
      _closeDeviceWindow();
      } // fileMenuItemClose_Click

    public void fileMenuItemSave_Click(object sender, EventArgs e)
      {
      _saveDeviceInfo(_getActiveWindow());
      } // fileMenuItemSave_Click

    public void fileMenuItemSaveAs_Click(object sender, EventArgs e)
      {
      _saveDeviceInfoAs(_getActiveWindow());
      } // fileMenuItemSaveAs_Click


    /// <summary>
    /// Writes the operating system ID and the discovery file reference, the same header that
    /// fileMenuItemExportComms writes, and writes nothing when the application has no
    /// communications section.
    /// </summary>
    public static void WriteCommunicationsSetupToFile(Stream stream, IDeviceApplication iApp)
      {
      IDeviceSection section = iApp[SectionCode.Setup_Communications];
      if (section != null)
        {
        Serialization.Write(iApp.OperatingSystemUID, stream);
        iApp.DiscoveryInfo.SaveFileReference(stream);
        }
      }

    /// <summary>
    /// Exports the active tab's communications section as the operating system ID, then the
    /// discovery file reference, then the section data; fileMenuItemImportComms reads them in the
    /// same order.
    /// </summary>
    void fileMenuItemExportComms_Click(object sender, EventArgs e)
      {
      BasketDevice variableView= _getActiveWindow();
      if (variableView != null)
        if (variableView.App != null)
          {
          IDeviceSection section= variableView.App[SectionCode.Setup_Communications];
          if (section != null)
            {
            SaveFileDialog dlg = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.CommsList);

            if (dlg.ShowDialog() == DialogResult.OK)
              {
              FileSystem.SetDirectory(dlg.FileName, FileSystem.DirectoryOfType.CommsList);

              using (FileStream fs = new FileStream(dlg.FileName, FileMode.OpenOrCreate))
              {
              // OpenOrCreate keeps the old bytes, so the length is cut to zero first; otherwise a
              // shorter export would leave trailing data from an earlier one.
              fs.SetLength(0);
              Serialization.Write(variableView.App.OperatingSystemUID, fs);
              variableView.App.DiscoveryInfo.SaveFileReference(fs);
              section.Write(fs);
              fs.Close();
              }
              }
            }
          }
      }

    /// <summary>
    /// Import accepts a file only when both its operating system ID and its discovery match the
    /// active application; either mismatch shows an error and leaves the section unchanged.
    /// </summary>
    void fileMenuItemImportComms_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (variableView.App != null)
          {
          IDeviceSection section = variableView.App[SectionCode.Setup_Communications];
          if (section != null)
            {
            OpenFileDialog dlg = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.CommsList);

            if (dlg.ShowDialog() == DialogResult.OK)
              {
              if (File.Exists(dlg.FileName))
                {
                FileSystem.SetDirectory(dlg.FileName, FileSystem.DirectoryOfType.CommsList);

                using (FileStream fs = new FileStream(dlg.FileName, FileMode.OpenOrCreate))
                  {
                  string s = Serialization.ReadString(fs);
                  if (s != variableView.App.OperatingSystemUID)
                    MessageBox.Show("Device versions do not match", "Error Loading Setup", MessageBoxButtons.OK);
                  else
                    {
                    Discovery disc = Discovery.CreateFromFile(fs);
                    if (!variableView.App.DiscoveryInfo.Equals(disc))
                      MessageBox.Show("Device versions do not match", "Error Loading Setup", MessageBoxButtons.OK);
                    else
                      {
                      // Reading overwrites the section in place; ContentsLoad then refreshes the
                      // page from the application.
                      section.Read(fs);
                      variableView.ContentsLoad();
                      }
                    }
                  fs.Close();
                  }
                }
              }
            }
          }
      }
    /// <summary>
    /// Imports configuration from any device file into the active tab by translation, without
    /// asking first; files that are not device applications are ignored.
    /// </summary>
    void fileMenuItemImport_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        {
        object o = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
        if (o != null && o is IDeviceApplication)
          {
          translateApplications(variableView.App, o as IDeviceApplication);
          variableView.ContentsLoad();
          }
        }
      } // fileMenuItemImport_Click

    /// <summary>
    /// Starts the same port and device search as Read, but the found callback runs the hex
    /// programmer instead.
    /// </summary>
    void fileMenuItemProgrammer_Click(object sender, EventArgs e)
      {
      _exeAccessInit(new CommAPI.OnDeviceFound(_onProgramFoundKernel));
      } // fileMenuItemProgrammer_Click

    void fileMenuItemPrinterSetup_Click(object sender, EventArgs e)
      {
      printer.PrinterSetup(this);
      } // fileMenuItemPrintSetup_Click

    void fileMenuItemPageSetup_Click(object sender, EventArgs e)
      {
      printer.PageSetup(this);
      } // fileMenuItemPageSetup_Click

    void fileMenuItemExit_Click(object sender, EventArgs e)
      {
      Application.Exit();
      }



    /// <summary>
    /// The drop-down is rebuilt each time it opens: three speed choices with the current one
    /// checked, a separator, then one item per connection from CommAPI.ScanConnections, each tagged
    /// with its PortDescription.
    /// </summary>
    void toolStripButtonCommOptions_DropDownOpening(object sender, EventArgs e)
      {
      toolStripButtonCommOptions.DropDown.Items.Clear();

      List<PortDescription> list = CommAPI.ScanConnections();

      // create base rates

      ToolStripMenuItem miLowSpeed = new ToolStripMenuItem("Standard");
      miLowSpeed.Name = "stdoption";
      miLowSpeed.Click += new EventHandler(toolStripButtonLoSpeed_Click);
      miLowSpeed.Checked = (hiSpeedSerialSelect == 0);
      toolStripButtonCommOptions.DropDown.Items.Add(miLowSpeed);

      ToolStripMenuItem miHiSpeed = new ToolStripMenuItem("Hi-Speed");
      miHiSpeed.Name = "hioption";
      miHiSpeed.Click += new EventHandler(toolStripButtonHiSpeed_Click);
      miHiSpeed.Checked = (hiSpeedSerialSelect == 1);
      toolStripButtonCommOptions.DropDown.Items.Add(miHiSpeed);

      ToolStripMenuItem miUSBSpeed = new ToolStripMenuItem("USB-Speed");
      miUSBSpeed.Name = "usboption";
      miUSBSpeed.Click += new EventHandler(toolStripButtonUSBSpeed_Click);
      miUSBSpeed.Checked = (hiSpeedSerialSelect == 2);
      toolStripButtonCommOptions.DropDown.Items.Add(miUSBSpeed);

      toolStripButtonCommOptions.DropDown.Items.Add(new ToolStripSeparator());

      // create connections

      Font fnt = toolStripButtonCommOptions.Font;
      StringFormat fmt = new StringFormat();

      // A Graphics for this form measures each name, so each item gets a size that fits its text
      // within a 1000-pixel width.
      Graphics gp = this.CreateGraphics();

      for (int i = 0; i < list.Count; ++i)
        {
        PortDescription pd = list[i];

        ToolStripMenuItem miCommItem = new ToolStripMenuItem();
        miCommItem.Name = pd.ToString() + "ToolStripMenuItem";
        miCommItem.Text = pd.ToString();

        SizeF sz = gp.MeasureString(pd.ToString(), fnt, 1000, fmt);
        miCommItem.Size = new Size((int)sz.Width, (int)sz.Height);

        miCommItem.Click += new EventHandler(toolStripButtonCommDropDown_Click);
        miCommItem.Tag = pd;

        toolStripButtonCommOptions.DropDown.Items.Add(miCommItem);
        }
      } // toolStripButtonCommOptions_DropDownOpening

    /// <summary>
    /// Changing the speed closes the port, so the next Connect reopens it with the new setting;
    /// picking the current speed does nothing. The Hi-Speed and Standard handlers below work the
    /// same way.
    /// </summary>
    void toolStripButtonUSBSpeed_Click(object sender, EventArgs e)
      {
      if (hiSpeedSerialSelect != 2)
        {
        hiSpeedSerialSelect = 2;

        CommAPI.PortClose();
        }
      } // toolStripButtonUSBSpeed_Click

    void toolStripButtonHiSpeed_Click(object sender, EventArgs e)
      {
      if (hiSpeedSerialSelect != 1)
        {
        hiSpeedSerialSelect = 1;

        CommAPI.PortClose();
        }
      } // toolStripButtonHiSpeed_Click

    void toolStripButtonLoSpeed_Click(object sender, EventArgs e)
      {
      if (hiSpeedSerialSelect != 0)
        {
        hiSpeedSerialSelect = 0;

        CommAPI.PortClose();
        }
      } // toolStripButtonLoSpeed_Click

    /// <summary>
    /// Choosing a different port closes the current one and stores the name in the port label,
    /// which Connect later uses to find the port; choosing the same port leaves the link alone.
    /// </summary>
    void toolStripButtonCommDropDown_Click(object sender, EventArgs e)
      {
      string s = (sender as ToolStripMenuItem).Text;

      if (s != CommAPI.PortCurrentName)
        {
        CommAPI.PortClose();

        _setConnectionName(s);
        SetConnectStatus(false);
        }
      } // toolStripButtonCommDropDown_Click

    /// <summary>
    /// Toggles the link. Offline: builds the setting from hiSpeedSerialSelect (for example, 2 gives
    /// "115200,N,8,1"), finds the port and opens it, reporting each PortError in one box. Online:
    /// closes the port. Either way the status text is cleared and the button state follows
    /// PortIsOnline.
    /// </summary>
    void toolStripButtonConnect_Click(object sender, EventArgs e)
      {
      if (!CommAPI.PortIsOnline)
        {
        string cfg;

        switch (hiSpeedSerialSelect)
          {
          case 1:
            cfg = "57600,N,8,1";
            break;

          case 2:
            cfg = "115200,N,8,1";
            break;

          default:
            cfg = "9600,N,8,1";
            break;
          }

        // The port is looked up by the label text, so the connect target is whatever
        // _setConnectionName or the saved config put there; pd is null when GetConnection finds
        // nothing.
        PortDescription pd = CommAPI.GetConnection(labelCommPort.Text);
        if (pd != null)
          if (pd.PType == PortType.Ethernet)
            {
            cfg = "9670";
            SetConnectStatus(true);
            CommShowMessage("Connecting");
            }


        switch (CommAPI.PortOpen(pd, cfg))
          {
          case CommAPI.PortError.InvalidPort:
            _showCommError("Select a connection type from the 'Select Connection' Icon before attempting to connect to the device");
            break;

          case CommAPI.PortError.InvalidParameter:
            _showCommError("Inlvaid parmeters for selected port");
            break;

          case CommAPI.PortError.PortError:
            _showCommError("Requested Port could not be opened");
            break;
          }
        } 
      else
        CommAPI.PortClose();

      CommShowMessage(null);
      SetConnectStatus(CommAPI.PortIsOnline);
      } // toolStripButtonConnect_Click

    /// <summary>
    /// Reading needs no open tab; the found application is loaded, or merged into a matching tab,
    /// when the read completes.
    /// </summary>
    void toolStripButtonDeviceRead_Click(object sender, EventArgs e)
      {
      _exeAccessInit(new CommAPI.OnDeviceFound(_onReadFoundKernel));
      } // toolStripButtonDeviceRead_Click

    void toolStripButtonDeviceWrite_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        {
        // Page edits are committed into the application before the device search starts, so the
        // write sends what is on screen.
        variableView.ContentsCommit();

        _exeAccessInit(new CommAPI.OnDeviceFound(_onWriteFoundKernel));
        }
      } // toolStripButtonDeviceWrite_Click

    /// <summary>
    /// Sets the device clock from the PC's local time, opening the port first if needed.
    /// </summary>
    void toolStripButtonClockSync_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (InitializeCommAccess())
          variableView.App.SyncClock(DateTime.Now);
      } // toolStripButtonClockSync_Click

    /// <summary>
    /// Only values from 0 to 255 are accepted; anything else, including an empty box or 300, puts
    /// the current CommAPI address back in the box.
    /// </summary>
    void toolStripTextboxGlobalAddress_TextChanged(object sender, EventArgs e)
      {
      byte b;
      if (byte.TryParse(toolStripTextboxGlobalAddress.Text, out b))
        CommAPI.DeviceConnectionAddress = b;
      else
        toolStripTextboxGlobalAddress.Text = CommAPI.DeviceConnectionAddress.ToString();
      } // toolStripTextboxGlobalAddress_TextChanged

    public void ShowInfoMessage(string msg)
      {
      labelStatusGeneral.Text = msg == null ? string.Empty : msg;
      } // ShowInfoMessage


    // Communications progress bar indications

    public void ShowCommProgress(bool state)
      {
      // Acts only on the UI thread; a call from another thread changes nothing here.
      if (!this.InvokeRequired)
        {
        progressbarComm.Visible = state;
        lableCommImage.Visible = state;
        }
      } // ShowCommProgress

    /// <summary>
    /// Also shows or hides the progress bar and link image to match the connection state; like
    /// ShowCommProgress, it acts only on the UI thread.
    /// </summary>
    public void SetConnectStatus(bool state)
      {
      if (!this.InvokeRequired)
        {
        if (!state)
          {
          toolStripButtonConnect.CheckState = CheckState.Unchecked ;
          toolStripButtonConnect.BackColor = Color.FromName("Control");
          toolStripButtonConnect.ToolTipText = "Connect to device" ;
          ShowCommProgress(false);
          }
        else
          {
          toolStripButtonConnect.CheckState = CheckState.Checked;
          toolStripButtonConnect.BackColor = Color.GhostWhite;
          toolStripButtonConnect.ToolTipText = "Disconnect from device";
          ShowCommProgress(true);
          }
        }
      } // SetConnectStatus

    /// <summary>
    /// The label shows the PortDescription text when CommAPI knows the name, and "No Port Selected"
    /// otherwise.
    /// </summary>
    void _setConnectionName(string name)
      {
      PortDescription pd = CommAPI.GetConnection(name );
      labelCommPort.Text = pd != null ? pd.ToString() : "No Port Selected" ;
      }

    void _showCommError(string info)
      {
      if (!commErrorActive)
        {
        commErrorActive = true;
        MessageBox.Show(this, info, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
        commErrorActive = false;
        }
      }

    /// <summary>
    /// Resets the bar to 0 and uses the value as its maximum only when it is above 128. Example:
    /// 100 keeps updates off; 1000 sets Maximum to 1000.
    /// </summary>
    public void CommInitializeProgress(int value)
      {
      if (this.InvokeRequired)
        {
        ProgressBarCallback callBack = new ProgressBarCallback(CommInitializeProgress);
        Invoke(callBack, new object[] { value });
        }
      else
        {
        progressbarComm.Style = ProgressBarStyle.Continuous;
        showProgress = value > 128;
        progressbarComm.Value = progressbarComm.Minimum = 0;
        if (showProgress)
          progressbarComm.Maximum = value;
        }
      } // CommInitializeProgress

    /// <summary>
    /// Adds the value to the bar and stops at Maximum. Example with Maximum 1000: steps of 400 give
    /// 400, 800, then 1000 instead of 1200, and reaching the maximum pumps pending messages once.
    /// Any failure posts the exception and stops further updates.
    /// </summary>
    public void CommUpdateProgress(int value)
      {
      if (showProgress)
        {
        if (this.InvokeRequired)
          {
          ProgressBarCallback callBack = new ProgressBarCallback(CommUpdateProgress);
          Invoke(callBack, new object[] { value });
          }
        else
          {
          try
            {
            int itemp = progressbarComm.Value + value;
            if (itemp > progressbarComm.Maximum)
              itemp = progressbarComm.Maximum;

            progressbarComm.Value = itemp;
            if (itemp == progressbarComm.Maximum)
              Application.DoEvents();
            }
          catch (Exception exc)
            {
            Program.PostException(exc, true);
            showProgress = false;
            }
          }
        }
      } // CommUpdateProgress

    public void CommClearProgress()
      {
      progressbarComm.Value = 0;
      } // CommClearProgress

    /// <summary>
    /// Marshals to the UI thread, then writes the text to the general status label.
    /// </summary>
    public void CommShowMessage(string msg)
      {
      if (this.InvokeRequired)
        {
        MessageCallback messageCallback = new MessageCallback(CommShowMessage);
        Invoke(messageCallback, new object[] { msg });
        }
      else
        labelStatusGeneral.Text = msg;
      } // CommShowMessage

    /// <summary>
    /// The images are copied from the resources once; a state not listed below leaves the current
    /// image.
    /// </summary>
    void CommSetLinkImage(OSIApplicationLayer.LinkState state)
      {
      if (linkStateImages == null)
        {
        linkStateImages = new Bitmap[3];
        linkStateImages[0] = new Bitmap(Properties.Resources.commIdle);
        linkStateImages[1] = new Bitmap(Properties.Resources.commRx);
        linkStateImages[2] = new Bitmap(Properties.Resources.commTx);
        }

      switch (state)
        {
        case OSIApplicationLayer.LinkState.Idle:
          lableCommImage.Image = linkStateImages[0];
          break;

        case OSIApplicationLayer.LinkState.Receive:
          lableCommImage.Image = linkStateImages[1];
          break;

        case OSIApplicationLayer.LinkState.Transmit:
          lableCommImage.Image = linkStateImages[2];
          break;
        }
      } // CommSetLinkImage


    /// <summary>
    /// Disabling the Read and Write buttons marks the loader busy (see IsLoaderBusy); every change
    /// also clears the status text and the progress bar.
    /// </summary>
    void _setReadWriteAccessButtons(bool state)
      {
      if (this.InvokeRequired)
        {
        StateButtonCallback stateButtonCallBack = new StateButtonCallback(_setReadWriteAccessButtons);
        Invoke(stateButtonCallBack, new object[] { state });
        }
      else
        {
        toolStripButtonDeviceRead.Enabled = state;
        toolStripButtonDeviceWrite.Enabled = state;

        labelStatusGeneral.Text = string.Empty;
        progressbarComm.Value = 0;
        }
      }





    /// <summary>
    /// Scan completion callback: it runs itself again on the UI thread and rebuilds the Network
    /// menu from NetDiscovery. Invoke failures are posted, not thrown.
    /// </summary>
    void _netScanDeviceArrived()
      {
      if (this.InvokeRequired)
        {
        NetScanCompletionCallback netScanCompletionCallback = new NetScanCompletionCallback(_netScanDeviceArrived);
        try
          {
          Invoke(netScanCompletionCallback, null);
          }
        catch (Exception exc)
          {
          Program.PostException(exc, true);
          }
        }
      else
        {
        NetDiscovery.PopulateList(menuItemNetwork.DropDown.Items,
          new EventHandler(menuItemNetDeviceEdit_Click),
          new EventHandler(menuItemNetDeviceDelete_Click));
        }
      }

    /// <summary>
    /// Busy while the Read button is disabled, which _exeAccessInit sets until a callback
    /// re-enables it.
    /// </summary>
    public bool IsLoaderBusy
      {
      get { return !toolStripButtonDeviceRead.Enabled; }
      } // IsLoaderBusy

    public object Keyboard
      {
      get;
      private set;
      }







    // menuNetwork
    void menuItemNetDeviceEdit_Click(object sender, EventArgs e)
      {
      // The clicked Edit item is a child of the device entry, so the DiscoveryTelegrams.Record is
      // taken from the parent item's Tag.
      if (sender is ToolStripMenuItem)
        {
        ToolStripMenuItem miSender = sender as ToolStripMenuItem;
        miSender = miSender.OwnerItem as ToolStripMenuItem;

        if (miSender.Tag is DiscoveryTelegrams.Record)
          Misc.CenterWindow(new FormNetDeviceConfig(miSender.Tag as DiscoveryTelegrams.Record));
        }
      } // menuItemNetDeviceEdit_Click

    void menuItemNetDeviceDelete_Click(object sender, EventArgs e)
      {
      if (sender is ToolStripMenuItem)
        {
        ToolStripMenuItem miSender = sender as ToolStripMenuItem;
        miSender = miSender.OwnerItem as ToolStripMenuItem;

        // Removes the record from the discovery list and rebuilds the Network menu, so the entry
        // disappears.
        if (miSender.Tag is DiscoveryTelegrams.Record)
          {
          DiscoveryTelegrams.Record rec = miSender.Tag as DiscoveryTelegrams.Record;
          DiscoveryTelegrams targets = NetDiscovery.GetDiscoveries();
          targets.Remove(rec);
          NetDiscovery.PopulateList(menuItemNetwork.DropDown.Items,
            new EventHandler(menuItemNetDeviceEdit_Click),
            new EventHandler(menuItemNetDeviceDelete_Click));
          }
        }
      } // menuItemNetDeviceDelete_Click

    /// <summary>
    /// The list is saved and the menu rebuilt only when the create dialog reports a change.
    /// </summary>
    void toolStripMenuItemAddNetworkDevice_Click(object sender, EventArgs e)
      {
      DiscoveryTelegrams targets = NetDiscovery.GetDiscoveries();

      FormNetDeviceCreate frm = new FormNetDeviceCreate(targets);
      Misc.CenterDialog(frm);

      if (frm.DidChange)
        {
        targets.Save();

        NetDiscovery.PopulateList(menuItemNetwork.DropDown.Items,
          new EventHandler(menuItemNetDeviceEdit_Click),
          new EventHandler(menuItemNetDeviceDelete_Click));
        }
      } // toolStripMenuItemAddNetworkDevice_Click

    // menuDevice
    void menuItemCustomer_Click(object sender, EventArgs e)
      {
      // The customer and calibration windows open only for an active device tab whose application
      // supports them.
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (variableView.App.SupportsCustomerInfo)
          new FormCustomerInfo(variableView.App).Show(this) ;
      } // menuItemCustomer_Click

    void menuItemCalCode_Click(object sender, EventArgs e)
      {
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (variableView.App.SupportsFactoryCal)
          new FormFactoryCal(variableView.App).Show(this);
      } // menuItemCalCode_Click

    // menuHelp
    void helpMenuItemAbout_Click(object sender, EventArgs e)
      {
      AboutBox aboutBox = new AboutBox();
      Misc.CenterWindow(aboutBox);
      } // helpMenuItemAbout_Click

    void test1WindowToolStripMenuItem_Click(object sender, EventArgs e)
      {
      TestForm1 frm = new TestForm1();
      frm.Show(this);
      }
    /// <summary>
    /// Test Window 2 gets the active device application when one is open, and opens without one
    /// otherwise.
    /// </summary>
    void test2WindowToolStripMenuItem_Click(object sender, EventArgs e)
      {
      TestForm2 frm = new TestForm2();
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null) frm.SetApp(variableView.App, 0);
      frm.Show(this);
      }

    // menu

    void networkMenuItemScan_Click(object sender, EventArgs e)
      {
      // NetDiscovery runs the scan and calls _netScanDeviceArrived when it is done.
      NetDiscovery.ScanForDevices(new NetDiscovery.ScanNetComplete(_netScanDeviceArrived));
      }

    void networkMenuItemClearList_Click(object sender, EventArgs e)
      {
      NetDiscovery.ClearList(menuItemNetwork.DropDown.Items);
      } // networkMenuItemClearList_Click

    void _closeDeviceWindow()
      {
      _closeDeviceWindow(_getActiveWindow());
      }

    void _closeDeviceWindow(Guid appID)
      {
      _closeDeviceWindow(_getActiveWindow(appID));
      }

    /// <summary>
    /// The page is shut down, hidden, removed and disposed in that order; the title is reset even
    /// when no page was passed.
    /// </summary>
    void _closeDeviceWindow(BasketDevice page)
      {
      if (page != null)
        {
        page.OnShutdown();
        page.Hide();
        tabControlApps.RemovePage(page);
        page.Dispose();
        }
      showTitle(null);
      } // _closeDeviceWindow

    /// <summary>
    /// A page without a file name goes to Save As; otherwise its edits are committed and written to
    /// the existing path.
    /// </summary>
    void _saveDeviceInfo(BasketDevice page)
      {
      if (page != null)
        if (!page.HasFileName)
          _saveDeviceInfoAs(page);
        else
          {
          page.ContentsCommit();
          FileSystem.Write(page.FileName, page.App);
          }
      } // _saveDeviceInfo

    /// <summary>
    /// The page takes the new file name and marquee text only when FileSystem.Write returns true.
    /// </summary>
    void _saveDeviceInfoAs(BasketDevice page)
      {
      if (page != null)
        {
        page.ContentsCommit();
        if (FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, page.App))
          {
          page.FileName = FileSystem.LastFileName;
          page.SetMarqueeText();
          }
        }
      } // _saveDeviceInfoAs

    /// <summary>
    /// Copies configuration sections from the source into the matching destination sections by
    /// Translate and Validate, inside Begin and EndAppUpdate, while a status window counts them.
    /// Example: with 4 configuration sections the window shows 0 to 3 with section names, then 4
    /// with no text, and the sleeps add 0.9 seconds. Sections missing from the destination are
    /// skipped; errors are posted and the loop goes on.
    /// </summary>
    void translateApplications(IDeviceApplication iAppDst, IDeviceApplication iAppSrc)
      {
      if (iAppDst != null && iAppSrc != null)
        {
        iAppDst.BeginAppUpdate();

        IDeviceSection[] ss = iAppSrc.ToArray();
        int max = 0;
        foreach (IDeviceSection iSec in ss)
          if (iSec.Classification == SectionClass.Configuration)
            max++;

        FormCompletionStatus frm = new FormCompletionStatus("Merge", max);

        frm.Show(this);

        int I = 0;
        foreach (IDeviceSection iSec in ss)
          {
          if (iSec.Classification == SectionClass.Configuration)
            {
            frm.UpdateProgress(I++, iSec.ToString());
            Thread.Sleep(100);

            try
              {
              IDeviceSection iSecTrans = iAppDst[iSec.SectionID];
              if (iSecTrans != null)
                {
                iSecTrans.Translate(iSec);
                iSecTrans.Validate();
                }
              }
            catch (Exception exc)
              {
              Program.PostException(exc, true);
              }
            }
          }

        frm.UpdateProgress(I++, String.Empty);

        Thread.Sleep(500);
        frm.Close();

        iAppDst.EndAppUpdate();
        }
      } // transalteApplications

    /// <summary>
    /// Copies raw data instead of translating: each configuration section is written to a reused
    /// memory stream, rewound, read into the destination section with the same ID, then validated.
    /// loadDevice calls this only after Discovery.IsConfigMatch, and uses translateApplications
    /// otherwise.
    /// </summary>
    void mergeApplications(IDeviceApplication iAppDst, IDeviceApplication iAppSrc)
      {
      if (iAppDst != null && iAppSrc != null)
        {
        iAppDst.BeginAppUpdate();

        MemoryStream ms = new MemoryStream();
        IDeviceSection[] ss = iAppSrc.ToArray();

        foreach (IDeviceSection iSecSrc in ss)
          {
          if (iSecSrc.Classification == SectionClass.Configuration)
            {
            try
              {
              // The stream is emptied before each section, so bytes left from a longer earlier
              // section are not read.
              ms.SetLength(0);
              iSecSrc.Write(ms);

              IDeviceSection iSecDst = iAppDst[iSecSrc.SectionID];
              if (iSecDst != null)
                {
                ms.Seek(0, SeekOrigin.Begin);
                iSecDst.Read(ms);
                iSecDst.Validate();
                }
              }
            catch (Exception exc)
              {
              Program.PostException(exc, true);
              }
            }
          }


        iAppDst.EndAppUpdate();
        }
      } // mergeApplications

    /// <summary>
    /// Lets the user pick a device file and translates one section from it into the destination
    /// inside BeginUpdate. It returns true after a translation and false when either application
    /// lacks the section or the file is not a device application; CancelUpdates is called only when
    /// the source lacks the section.
    /// </summary>
    public static bool ImportSectionFromFile(IDeviceApplication iAppDst, SectionCode sCode)
      {
      if (iAppDst != null)
        {
        IDeviceSection iSecDst = iAppDst[sCode];
        if (iSecDst != null)
          {
          object o = FileSystem.Read(FileSystem.DirectoryOfType.DeviceFiles);
          if (o is IDeviceApplication)
            {
            iAppDst.BeginUpdate();

            IDeviceApplication iAppSrc = o as IDeviceApplication;
            IDeviceSection iSecSrc = iAppSrc[sCode];
            if (iSecSrc != null)
              {
              iSecDst.Translate(iSecSrc);
              return true;
              }

            iAppDst.CancelUpdates();
            }
          }
        }

      return false;
      } // ImportSectionFromFile

    /// <summary>
    /// Toggles information popups for the whole application and applies the new state to the active
    /// tab only.
    /// </summary>
    void toolStripButtonSystemInfo_Click(object sender, EventArgs e)
      {
      UserOptions.InfoEnabled = !UserOptions.InfoEnabled;
      toolStripButtonSystemInfo.Checked = UserOptions.InfoEnabled;
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null) variableView.SetToolTipState(UserOptions.InfoEnabled);
      }

    #region init for I/O support

    /// <summary>
    /// Shared start for Read, Write and Programmer: once the port is online, the buttons are
    /// disabled and CommAPI.TestForDevice gets the callback. A failed open leaves the buttons as
    /// they were.
    /// </summary>
    void _exeAccessInit(CommAPI.OnDeviceFound callback)
      {
      if (InitializeCommAccess())
        {
        _setReadWriteAccessButtons(false);
        CommAPI.TestForDevice(callback);
        }
      } // _exeAccessInit

    #endregion init for I/O support

    #region device aquisition callbacks

    /// <summary>
    /// A false result from DiscoverDevice re-enables the buttons here; otherwise
    /// _onReadFoundApplication continues the chain.
    /// </summary>
    void _onReadFoundKernel(IDeviceLink iLink)
      {
      if (!Service.DiscoverDevice(iLink, new Service.OnDiscoveryFound(_onReadFoundApplication)))
        _setReadWriteAccessButtons(true);
      } // _onReadFoundKernel


    /// <summary>
    /// Reads into the existing tab's application when one shows an equal discovery, and otherwise
    /// into a new application from Service.CreateApplication; both paths end in _onReadComplete.
    /// </summary>
    void _onReadFoundApplication(Types.Classes.Discovery disc, string errorMessage)
      {
      if (errorMessage != null)
        {
        if (disc != null) errorMessage = String.Format("{0} - {1}", errorMessage, disc.ToDetails());
        MessageBox.Show(this, errorMessage, "Discovery Failed",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        _setReadWriteAccessButtons(true);
        return;
        }

      BasketDevice variableView = _getActiveWindow(disc);
      if (variableView != null)
        if (variableView.App.DiscoveryInfo.Equals(disc))
          {
          variableView.App.ConfigRead(new OnConfigActionComplete(_onReadComplete));
          return;
          }

      IDeviceApplication svc = Service.CreateApplication(disc);
      svc.ConfigRead(new OnConfigActionComplete(_onReadComplete));
      }

    /// <summary>
    /// The buttons are re-enabled first. An empty message means success, and the application goes
    /// through loadDevice with no path, which may merge it into an open tab.
    /// </summary>
    void _onReadComplete(IDeviceApplication iApp, string message, string caption)
      {
      _setReadWriteAccessButtons(true);

      // if error
      if (!string.IsNullOrEmpty(message))
        MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      else
        {
        loadDevice(iApp, null);
        }
      }

    void _onWriteFoundKernel(IDeviceLink iLink)
      {
      if (!Service.DiscoverDevice(iLink, new Service.OnDiscoveryFound(_onWriteFoundApplication)))
        _setReadWriteAccessButtons(true);
      } // _onWriteFoundKernel

    void _onWriteFoundApplication(Types.Classes.Discovery disc, string errorMessage)
      {
      if (errorMessage != null)
        {
        if (disc != null) errorMessage = String.Format("{0} - {1}", errorMessage, disc.ToDetails());
        MessageBox.Show(this, errorMessage, "Discovery Failed",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        _setReadWriteAccessButtons(true);
        return;
        }

      // A write goes only to the device shown in the active tab. A mismatch shows the message and
      // re-enables the buttons, and no write happens. With no active tab, only the buttons are
      // re-enabled.
      BasketDevice variableView = _getActiveWindow();
      if (variableView != null)
        if (variableView.App.DiscoveryInfo.Equals(disc))
          variableView.App.ConfigWrite(new OnConfigActionComplete(_onWriteComplete));
        else
          {
          MessageBox.Show(this, Language.Desc(208, DeviceContext.Generic),
          Language.Name(208, null, DeviceContext.Generic), MessageBoxButtons.OK, MessageBoxIcon.Error);
          _setReadWriteAccessButtons(true);
          return;
          }
      if (variableView == null)
        _setReadWriteAccessButtons(true);
      } // _onWriteFoundApplication


    /// <summary>
    /// Any non-null message, even an empty one, is shown as an error; the buttons are re-enabled in
    /// every case.
    /// </summary>
    void _onWriteComplete(IDeviceApplication svc, string message, string caption)
      {
      // if error
      if (message != null)
        MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

      _setReadWriteAccessButtons(true);
      } // _onWriteComplete


    /// <summary>
    /// The buttons are re-enabled before programming starts; when ProgramDevice returns true, all
    /// CommAPI polls are aborted.
    /// </summary>
    void _onProgramFoundKernel(IDeviceLink iLink)
      {
      _setReadWriteAccessButtons(true);

      if (Service.ProgramDevice(iLink, new DialogHexBurner(), this))
        {
        CommAPI.AbortAllPolls();
        } // if
      } // _onProgramFoundKernel

    #endregion device aquisition callbacks

    /// <summary>
    /// Desktop.config sits in the executable's folder.
    /// </summary>
    private string configPathName
      {
      get
        {
        return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Desktop.config");
        }
      } // configPathName

    /// <summary>
    /// Only applications read from a device show customer info in the header label and the window
    /// title; other applications, and null, reset both to the product name.
    /// </summary>
    void showTitle(IDeviceApplication iApp)
      {
      if (iApp != null)
        if (iApp.DiscoveryInfo.InstanceMethod == Discovery.Source.Device)
          {
          labelOnlineName.Text = iApp.CustomerData.CustomerInfo;
          Text = string.Format("{0} - {1}", productBrief, iApp.CustomerData.CustomerInfo);
          return;
          }

      labelOnlineName.Text = null;
      Text = productBrief;
      } // showTitle

    /// <summary>
    /// Passes a language change to every BasketDevice tab; other page types are skipped.
    /// </summary>
    public void OnLanguageChange()
      {
      for (int i = 0; i < tabControlApps.TabCount; ++i)
        if (tabControlApps.Controls[i] is BasketDevice)
          ((BasketDevice)tabControlApps.Controls[i]).OnLanguageChange();
      } // OnLanguageChange

    /// <summary>
    /// After OK, each BasketDevice tab gets OnUnitChange so it can follow the new preferences.
    /// </summary>
    void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
      {
      FormUserPreferences frm = new FormUserPreferences();
      if (frm.ShowDialog(this) == DialogResult.OK)
        {
        for (int i = 0; i < tabControlApps.TabCount; ++i)
          if (tabControlApps.Controls[i] is BasketDevice)
            ((BasketDevice)tabControlApps.Controls[i]).OnUnitChange();
        }
      } // preferencesToolStripMenuItem_Click

    void serialPortSetupToolStripMenuItem_Click(object sender, EventArgs e)
      {
      DialogSerialTiming dlg = new DialogSerialTiming();
      Misc.CenterWindow(dlg);
      } // serialPortSetupToolStripMenuItem_Click

    void tabControlApps_ControlAdded(object sender, ControlEventArgs e)
      {
      tabControlApps.Visible = true;
      } // tabControlApps_ControlAdded

    /// <summary>
    /// Hides the tab control when TabCount reads 1 as the removal event fires.
    /// </summary>
    void tabControlApps_ControlRemoved(object sender, ControlEventArgs e)
      {
      if (tabControlApps.TabCount == 1)
        tabControlApps.Visible = false;
      } // tabControlApps_ControlRemoved
    }
  }
