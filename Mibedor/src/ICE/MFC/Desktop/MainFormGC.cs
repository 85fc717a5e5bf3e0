/*
 * Main application window; this part of the form covers saving and restoring its placement,
 * showing an unsaved-changes marker on the device name, forwarding progress values, and several
 * consistency checks on the loaded application. The constructor builds the designer controls,
 * starts services, subscribes to TORRADOR_Callbacks events, fills the access-level menu and
 * control lists, and creates 32 alarm-acknowledge flags. OnLoad sets up language and report
 * services, then reads DesktopGC.config into the initial bounds and communication settings.
 * OnFormClosing unloads the device and writes the same lines back in the same order. The table
 * helpers work on sections of IApp, and the callbacks subscribed in the constructor apply a chosen
 * cycle time or remove continuous event flags.
 */
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.GCSServices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.Modcom;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Services;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using static Mibedor.Devices.DeviceEvents;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.Win32;
using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using UserAccess = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.UserAccess;
using System.Xml.XPath;

namespace Mibedor.ICE.MFC.Desktop
{
    internal partial class MainFormGC : Form
    {
        #region For incl status bar alarm simulat
        /// <summary>
        /// Open pop-out controls tracked by the form; addPopout appends with no duplicate check, so
        /// the same control can appear more than once.
        /// </summary>
        public List<GCUserControl> listOfOpenPopouts = new List<GCUserControl>();
        /// <summary>
        /// Returns the live list itself, not a copy, so callers that add or remove entries change
        /// the form's own list.
        /// </summary>
        public List<GCUserControl> returnListOfOpenPopouts()
        {
            return listOfOpenPopouts;
        }
        public void addPopout(GCUserControl popout)
        {
            listOfOpenPopouts.Add(popout);
        }
        /// <summary>
        /// Removes only the first entry whose Equals matches popout and then returns; later
        /// duplicates stay, and an absent popout leaves the list unchanged.
        /// </summary>
        public void removePopout(GCUserControl popout)
        {
            for (int popoutLocation = 0; popoutLocation < listOfOpenPopouts.Count; popoutLocation++)
            {
                GCUserControl value = listOfOpenPopouts[popoutLocation];
                if (value.Equals(popout))
                {
                    listOfOpenPopouts.Remove(value);
                    return;
                }
            }
        }
        string filePath = null;
        #endregion

        #region for simulated lockout bypass?


        /// <summary>
        /// Backing field for IApp; the table helpers below index it by SectionCode, so they need an
        /// application to be assigned before they run.
        /// </summary>
        IDeviceApplication iApp = null;
        #endregion

        #region For Incl - IsDirty property

        /// <summary>
        /// Backing field for IsDirty, read by the AnalyzerName setter to decide on the leading
        /// asterisk.
        /// </summary>
        bool isDirty = false;
        #endregion

        /// <summary>
        /// Written as the first line of the config file; OnLoad reads nothing further from a file
        /// whose first line differs.
        /// </summary>
        private const string configFileID = "41C021AE-25A0-4D55-A09E-4A397D69D739";
        private const string configFileVersion = "1.0";
        /// <summary>
        /// The path is rebuilt on each access, so the config file always sits in the executable's
        /// folder rather than the working directory.
        /// </summary>
        private string configPathName
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "DesktopGC.config");
            }
        }

        /// <summary>
        /// Placement read from the config file in OnLoad; when no file exists only initSz is set,
        /// taken from the current form size.
        /// </summary>
        private Point initPt;
        private Size initSz;
        private FormWindowState initWindowState;
        private FormWindowState WinLastState;
        public ComponentVisibilityService VisibilityService;

        private const string modeIdle = "Idle";
        private const string modeStreamSwitch = "Stream Switch";
        private const string modePurge = "Purge";
        private const string modeBuffering = "Buffering";
        private const string modeAnalysis = "Analysis";
        private const string modeFinalize = "Finalize";
        private const string haltPending = "(Halt Pending)";

        /// <summary>
        /// Standard Win32 hit-test codes for the caption and each border and corner; sending
        /// WM_NCLBUTTONDOWN with one of them after ReleaseCapture makes Windows start a move or a
        /// resize from that part of the frame.
        /// </summary>
        private const int HT_CAPTION = 2;
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        private const int WM_NCLBUTTONDOWN = 0xA1;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        private UserControl currentControl;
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
        private ToolStripMenuItem streamsToolStripMenuItem;
        private ToolStripMenuItem inputOutputToolStripMenuItem;
        private ToolStripMenuItem scanNetworkToolStripMenuItem;
        private ToolStripMenuItem addConnectionToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem clearScannedListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem editNetListToolStripMenuItem;
        private PanelProgress panelProgress;
        private ToolStripMenuItem selectToolStripMenuItem1;
        private ToolStripMenuItem averagesToolStripMenuItem;
        private Panel panelTitleBar;
        private PictureBox pictureBoxLogo;
        private Panel panel1;
        private PictureBox pictureBoxChart;
        private PictureBox pictureBoxUpload;
        private PictureBox pictureBoxDisconnect;
        private PictureBox pictureBoxConnect;
        private PictureBox pictureBoxSave;
        private PictureBox pictureBoxFolder;
        private PictureBox pictureBoxInfo;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Button pictureBoxClose;
        private Button Button_Maximize;
        private Button pictureBoxMinimize;
        public MDIPanel panelOfUserControls;
        private Label toolStripStatusLabelMode2Dat;
        private Label toolStripStatusLabelNext2Dat;
        private Label toolStripStatusLabelCycleTm2Dat;
        private Label toolStripStatusLabelAnalysisTm2Dat;
        private Label toolStripStatusLabelStream2Dat;
        private Label toolStripStatusLabelDet2Dat;
        private Label labelCommTime;
        private Label toolStripStatusLabelMode1Dat;
        private Label toolStripStatusLabelNext1Dat;
        private Label toolStripStatusLabelCycleTm1Dat;
        private Label toolStripStatusLabelAnalysisTm1Dat;
        private Label toolStripStatusLabelStream1Dat;
        private Label toolStripStatusLabelDet1Dat;
        private Label labelDeviceName;
        private Label labelMode;
        private Label labelPurgingStream;
        private Label labelCycleTime;
        private Label labelAnalysisTime;
        private Label labelOnlineStream;
        private Label labelDETStream;
        private Label labelGCName;
        private TableLayoutPanel tableLayoutPanel_StatusBar;
        private Label labelRun;
        private Label toolStripStatusLabelRunNum2Dat;
        private ToolStripMenuItem ArchivestoolStripMenuItem;
        private Label labelDateTime;
        private Label toolStripStatusLabelDateTime1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem toolStripMenuItem_CalReport;
        private ToolStripMenuItem toolStripMenuItem_AnalysisReport;
        private ToolTip toolTip_1;
        private ToolStripMenuItem FileStripMenuItem1;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem writeSavedAppToAnalyzerToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem1;
        private ToolStripMenuItem saveAsToolStripMenuItem1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem ModbusToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripMenuItem clockSyncToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_Archives;
        private ToolStripMenuItem maintenanceLogsToolStripMenuItem;
        private ToolStripMenuItem changeLogsToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem_ArchivesWindow;
        private ToolStripMenuItem toolStripMenuItem_ArchiveOptions;
        private ToolStripMenuItem userArchivveSetupToolStripMenuItem;
        private ToolStripMenuItem archiveDisplayToolStripMenuItem;
        private ToolStripMenuItem periodicSamplesToolStripMenuItem;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private Button button_StatusBarAlarm;
        private Label label1;
        private Label label_VersionNum;
        private ToolStripMenuItem toolStripMenuItem_Display;
        private ToolStripMenuItem manualToolStripMenuItem;
        private ToolStripMenuItem drawingsToolStripMenuItem;
        private ToolStripMenuItem userAccessToolStripMenuItem;
        private Label toolstripStatusLbl_AccessLvl;
        private ToolStripMenuItem spaceToolStripMenuItem;
        private ToolStripMenuItem spaceToolStripMenuItem1;
        private ToolStripComboBox autoCompleteToolStripComboBox;
        private ToolStripMenuItem alarmLogToolStripMenuItem;

        /// <summary>
        /// Exposes the same field the private helpers use directly as iApp, so setting this
        /// property is what gives those helpers their data.
        /// </summary>
        public IDeviceApplication IApp
        {
            get { return iApp; }
            set { iApp = value; }
        }

        /// <summary>
        /// The getter returns the label text without its dirty marker, and the setter adds the
        /// marker back when isDirty is true.
        /// </summary>
        public string AnalyzerName
        {
            get { return getDeviceName(); }
            set
            {
                // A Label reads back empty after null is assigned, so getDeviceName then reports
                // "Not Set".
                if (string.IsNullOrEmpty(value))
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

        private string getDeviceName()
        {
            // TrimStart removes every leading asterisk, so "*GC1" and "**GC1" both give "GC1".
            if (labelDeviceName.Text == string.Empty)
            {
                return "Not Set";
            }
            else
            {
                return labelDeviceName.Text.TrimStart('*');
            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            // Setting the value it already has does nothing, which avoids rewriting the label.
            set
            {
                if (isDirty != value)
                {
                    isDirty = value;
                    // Reading and writing AnalyzerName redraws the label with the new marker
                    // state: "GC1" becomes "*GC1" when dirty, and goes back to "GC1" when clean.
                    // With an empty label the round trip writes "Not Set" into it.
                    AnalyzerName = AnalyzerName;
                }
            }
        }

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
        /// Meant for loops: pass the last returned value back in each time. A call with 4 shows 5
        /// and returns 5.
        /// </summary>
        public float ProgressUpdate(float val)
        {
            val++;
            ProgressVal = val;
            // Lets the progress panel repaint during long work on the UI thread; other queued
            // window messages, such as clicks, are also handled before this returns.
            System.Windows.Forms.Application.DoEvents();
            return val;
        }

        #region For Incl Lockout Override
        /// <summary>
        /// Lockout-override state kept in this partial class; it starts false and is not changed in
        /// the code shown here.
        /// </summary>
        private bool dontShowMessageAgain = false;
        #endregion

        #region for progress bar

        bool showProgress = false;
        #endregion

        /// <summary>
        /// Menu items and controls grouped by access level, filled by the create*List calls in the
        /// constructor before updateUserAccess runs.
        /// </summary>
        public bool LockoutOverrideEngaged = false;
        private List<ToolStripMenuItem> OperatorMenuItems = new List<ToolStripMenuItem>();
        private List<ToolStripMenuItem> TechnicianMenuItems = new List<ToolStripMenuItem>();
        private List<ToolStripMenuItem> FactoryMenuItems = new List<ToolStripMenuItem>();
        private List<ToolStripMenuItem> NoAccessMenuItems = new List<ToolStripMenuItem>();
        private List<ToolStripMenuItem> SpecialAccessMenuItems = new List<ToolStripMenuItem>();
        private List<Control> OprControls = new List<Control>();
        private List<Control> TechControls = new List<Control>();
        private List<Control> FactoryControls = new List<Control>();
        private List<Control> SpecialControls = new List<Control>();
        private List<Control> NoAccessControls = new List<Control>();
        /// <summary>
        /// One acknowledge flag per entry, filled with 32 false values by
        /// createAcknoledgeAlarmList.
        /// </summary>
        public List<bool> AlarmAckList = new List<bool>();
        private Point pt = default(Point);
        /// <summary>
        /// Hint bubble about the status bar; it is added to the form only when
        /// BaseUserPreferences.showMessage1 is true.
        /// </summary>
        private CustomControl_SpeechBox sb = new CustomControl_SpeechBox() { messageNum = 1 };
        /// <summary>
        /// The nine top-level menu entries, added at the end of the constructor.
        /// </summary>
        private List<ToolStripMenuItem> mainMenuItems = new List<ToolStripMenuItem>();
        /// <summary>
        /// Checked by MainFormGC_Move; when it is true, the next move takes the window out of the
        /// maximized layout.
        /// </summary>
        private bool isMaximized = false;
        private Control OpenWindow = null;
        public UserAccess UserAccess = null;
        private bool setupLockoutBloc = false;
        private IContainer components = null;

        /// <summary>
        /// Instantiates the form.
        /// </summary>
        public MainFormGC()
        {
            // Must run first, because every later step touches designer-created controls such as
            // menuStrip1, timer1 and panelOfUserControls.
            InitializeComponent();

            #region Original
            InitializeServices();

            InitializeWindowMovement();

            _updateMenuColors(menuStrip1);

            iconHookups();

            timer1.Start();
            #endregion

            #region customVisibility Testing for TORRADOR
            VisibilityService = new ComponentVisibilityService(this);

            // The handlers subscribed below are how popups and access changes reach this form; the
            // cycle-end and continuous-flag handlers change IApp data directly.
            TORRADOR_Callbacks.FileTypeSelectionEvent +=
                new TORRADOR_Callbacks.FileTypeSelectionDelegate(FileTypeSelection_SubscribingMethod);

            TORRADOR_Callbacks.CycleEndSyncEvent +=
                new TORRADOR_Callbacks.CycleEndSyncDelegate(cycleTimeSync_Callback);

            TORRADOR_Callbacks.ContFlagsSyncEvent +=
                new TORRADOR_Callbacks.ContFlagsSyncDelegate(contFlagsKeepOrRemv_Callback);

            TORRADOR_Callbacks.AccessLvlChangedEvent +=
                new TORRADOR_Callbacks.AccessLvlChangedDelegate(UserAccessLvlChanged);
            #endregion
            this.SizeChanged += new EventHandler(onSizeChanged);
            this.Move += new EventHandler(MainFormGC_Move);
            this.KeyDown += new KeyEventHandler(MyForm_KeyDown);

            // The access-level lists must be filled before updateUserAccess is called on the next
            // step.
            createOperatorMenuItemList();
            createTechnicianMenuItemList();
            createFactoryMenuItemList();
            createSpecialMenuItemList();
            createNoAccessMenuItemList();
            createOperatorControlList();

            updateUserAccess();

            // Called only here; calling it again would append another 32 flags instead of
            // resetting the existing ones.
            createAcknoledgeAlarmList();

            this.menuStrip1.Renderer = new MainMenuRenderer(this);

            // The resize handler is hooked only when the bubble is shown, so the bubble stays
            // centred over the status bar, 5 pixels above the bottom of the user-control panel.
            if (BaseUserPreferences.showMessage1 == true)
            {
                this.panelOfUserControls.Resize += new EventHandler(PanelOfUserControls_Resize);
                sb.Message = "This is the Status bar, It displays important information in real time!";
                this.Controls.Add(sb);
                sb.BringToFront();
                pt = new Point((this.tableLayoutPanel_StatusBar.Width / 2), panelOfUserControls.Height - 5);
                sb.Location = pt;
            }

            mainMenuItems.Add(this.FileStripMenuItem1);
            mainMenuItems.Add(this.selectToolStripMenuItem);
            mainMenuItems.Add(this.applicationToolStripMenuItem);
            mainMenuItems.Add(this.reportsToolStripMenuItem);
            mainMenuItems.Add(this.logsToolStripMenuItem); 
            mainMenuItems.Add(this.chromatogramToolStripMenuItem);
            mainMenuItems.Add(this.toolStripMenuItem_ArchiveOptions);
            mainMenuItems.Add(this.controlToolStripMenuItem);
            mainMenuItems.Add(this.exitToolStripMenuItem);

        }

        private void ToolStripStatusLabelCycleTm1Dat_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes the bubble's anchor each time the panel resizes; for a 1000-wide status bar
        /// and a 600-high panel the bubble moves to (500, 595).
        /// </summary>
        private void PanelOfUserControls_Resize(object sender, EventArgs e)
        {
            pt = new Point((this.tableLayoutPanel_StatusBar.Width / 2), panelOfUserControls.Height - 5);
            if (sb != null)
            {
                sb.Location = pt;
            }
        }

        /// <summary>
        /// Any move while isMaximized is set returns the window to a normal 1100 by 700 window and
        /// clears the flag.
        /// </summary>
        private void MainFormGC_Move(object sender, EventArgs e)
        {
            if (isMaximized)
            {
                this.SuspendLayout();
                this.Size = new Size(1100, 700);
                this.WindowState = FormWindowState.Normal;
                this.isMaximized = false;
                // The size is set again after the state change, because switching to Normal
                // restores the saved normal bounds, and this second assignment replaces them with
                // 1100 by 700.
                this.Size = new Size(1100, 700);
                this.ResumeLayout();
            }
        }

        #region For new5 cal screen
        /// <summary>
        /// Creates calibration tables until the count is five below TablesCountMax. With a maximum
        /// of 20 and 12 existing tables, three are created and the count ends at 15. If the count
        /// is already at or above that level, nothing is created.
        /// </summary>
        private void createFixedCalTables()
        {
            IHybridMoleComponentCalTables ca = this.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            if (this != null)
            {
                while (ca.TablesCount < ca.TablesCountMax - 5)
                {
                    ca.CreateNewCalTable(false);
                }
            }
        }
        #endregion

        #region For incl pc events table

        /// <summary>
        /// Makes sure there are at least five timed-event tables. For each of the first five that
        /// has no event with code 103, it adds one whose tick value comes from the cycle times of
        /// the analyses linked to that table.
        /// </summary>
        private void createFixedEventTables()
        {
            ITimedEventTables ts = this.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            if (this != null )
            {
               
                while (ts.Tables.Count < 5)
                {
                    ts.Tables.Add();
                }
                for (int tableNum = 0; tableNum < 5; tableNum++)
                {
                    ITimedEventTable tevtable = ts.Tables[tableNum];
                    bool foundCode = false;

                    // Collects every analysis whose TimedEventTableIndex equals this table's
                    // Ordinal, together with its CycleTime string; the list is rebuilt for each
                    // table.
                    IHybridAnalyses ha = this.iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                    List<CycleEndListObj> simpleList2 = new List<CycleEndListObj>();

                    for (int x = 0; x < ha.Array.Count; x++)
                    {
                        IHybridAnalysis analysis = ha.Array[x];
                        if (analysis.TimedEventTableIndex == tevtable.Ordinal)
                        {
                            CycleEndListObj simpleTimeCreation = new CycleEndListObj()
                            {
                                analysis = analysis,
                                time = analysis.CycleTime

                            };
                            simpleList2.Add(simpleTimeCreation);
                        }
                    }

                    // Stops at the first code 103 event; a table that already has one is left
                    // unchanged.
                    for (int y = 0; y < tevtable.Events.Count; y++)
                    {

                        ITimedEvent tevt = tevtable.Events[y];
                        if (tevt.Code == 103)
                        {
                            foundCode = true;
                            break;
                        }
                    }

                    if (foundCode == false)
                    {
                        // Keeps one entry per distinct cycle time. Times "120", "120" and "180"
                        // give two entries, while "120" and "120" give one.
                        List<CycleEndListObj> simpleList = simpleList2.GroupBy(elem => elem.time).Select(group => group.First()).ToList();
                        if (simpleList.Count == 0)
                        {
                            // No analysis uses this table, so the event gets the fixed tick text
                            // "300".
                            ITimedEvent iEvent = tevtable.Events.Add() as ITimedEvent;
                            iEvent.Code = 103;
                            iEvent.TicksText = "300";
                        }
                        else
                        {
                            if(simpleList.Count == 1)
                            {
                                // Every linked analysis shares one time, so the first entry of the
                                // full list holds that shared time.
                                ITimedEvent iEvent = tevtable.Events.Add() as ITimedEvent;
                                iEvent.Code = 103;
                                iEvent.TicksText = simpleList2[0].time;
                            }
                            else
                            {
                                if (simpleList.Count > 1)
                                {
                                    // Several distinct times: the full list, duplicates included,
                                    // goes to the popup, and no event is added here;
                                    // cycleTimeSync_Callback adds it for whichever time arrives
                                    // with the table.
                                    List<object> cycleEndListObj_ = convertToListObj(simpleList2);
                                    UserControl_CycleEnd_Popup ce = new UserControl_CycleEnd_Popup(tevtable, cycleEndListObj_);
                                    ce.CenterDialog();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region for incl CF selected in event table

        /// <summary>
        /// Looks at the second WaitFor entry of each analysis; if any has a generator classed as
        /// Continuous, one popup is shown, however many analyses match.
        /// </summary>
        private void checkForContFlags()
        {
                IHybridAnalyses ha1 = this.iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                bool foundCF = false;
            for (int x = 0; x < ha1.Array.Count; x++)
            {
                IHybridAnalysis hyAnal = ha1.Array[x];
                if (hyAnal != null)
                {
                    if (hyAnal.WaitFor[1].EventFlagGenerator != null)
                    {
                        if (hyAnal.WaitFor[1].EventFlagGenerator.Event == edbClassification.Continuous)
                        {
                            foundCF = true;
                        }
                    }
                }
            }
                if (foundCF == true)
                {
                    UserControl_ContFlags_Popup cfPopup = new UserControl_ContFlags_Popup();
                    cfPopup.CenterDialog();
                }
        }

        /// <summary>
        /// Called with keepFlags false, it clears the generator and sets EventIndex to 225 on the
        /// same WaitFor entries that checkForContFlags matches. Called with true, it changes
        /// nothing.
        /// </summary>
        private void contFlagsKeepOrRemv_Callback(bool keepFlags)
        {
            if (keepFlags == false)
            {
                IHybridAnalyses ha1 = this.iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                for (int x = 0; x < ha1.Array.Count; x++)
                {
                    IHybridAnalysis hyAnal = ha1.Array[x];
                    if (hyAnal != null)
                    {
                        if (hyAnal.WaitFor[1].EventFlagGenerator != null)
                        {
                            if (hyAnal.WaitFor[1].EventFlagGenerator.Event == edbClassification.Continuous)
                            {
                                TrapAndRuncount wf = hyAnal.WaitFor[1];
                                wf.EventIndex = 225;
                                wf.EventFlagGenerator = null;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region for incl - cycle TIm sync
        /// <summary>
        /// Copies each element into a List&lt;object&gt; in the same order, so the popup's
        /// constructor can take it.
        /// </summary>
        private List<object> convertToListObj(List<CycleEndListObj> list)
        {
            List<object> returnObj = new List<object>();
            for (int x = 0; x < list.Count; x++)
            {
                object analysisListObj = list[x];
                returnObj.Add(analysisListObj);
            }
            return returnObj;
        }
        /// <summary>
        /// Adds a code 103 event with the chosen time to the given table, then sets the same time
        /// as CycleTime on every analysis linked to that table, so the event and the analyses
        /// agree.
        /// </summary>
        private void cycleTimeSync_Callback(string _time, object _tevTable)
        {
            ITimedEventTable tevtable = _tevTable as ITimedEventTable;
            
            ITimedEvent iEvent = tevtable.Events.Add() as ITimedEvent;
            iEvent.Code = 103;
            iEvent.TicksText = _time;

            IHybridAnalyses ha = this.iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            for (int x = 0; x < ha.Array.Count; x++)
            {
                IHybridAnalysis anal = ha.Array[x];
                if (anal.TimedEventTableIndex == tevtable.Ordinal)
                {
                    anal.CycleTime = _time;
                }
            }
            
        }
        #endregion
        /// <summary>
        /// The device is unloaded and CommAPI disposed before settings are written, and services
        /// are shut down after. A failed write is reported in a message box but does not stop the
        /// window from closing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            unloadDevice();
            CommAPI.Dispose();

            PointConverter pc = new PointConverter();
            SizeConverter sc = new SizeConverter();
            StreamWriter sw = null;
            try
            {
                // The line order here must match the reads in OnLoad: ID, version, location, size,
                // window state, serial select, language, the communication triple, and the last
                // file name.
                sw = new StreamWriter(this.configPathName);
                sw.WriteLine(configFileID);    // config file identifier
                sw.WriteLine(configFileVersion);    // config file version number
                // When the window is maximized or minimized, RestoreBounds is saved, so the stored
                // rectangle is always the normal-state geometry.
                if (this.WindowState == System.Windows.Forms.FormWindowState.Normal)
                {
                    // Invariant-culture strings keep the point and size parseable whatever the
                    // regional number format.
                    sw.WriteLine(pc.ConvertToInvariantString(this.Bounds.Location));
                    sw.WriteLine(sc.ConvertToInvariantString(this.Bounds.Size));
                }
                else
                {
                    sw.WriteLine(pc.ConvertToInvariantString(this.RestoreBounds.Location));
                    sw.WriteLine(sc.ConvertToInvariantString(this.RestoreBounds.Size));
                }
                sw.WriteLine(((int)this.WindowState).ToString());
                sw.WriteLine(MainFormServices.HiSpeedSerialSelect.ToString());
                sw.WriteLine(Mibedor.Devices.Language.CurrentLanguageName);
                // Written as one comma-separated line, for example "TRUE,500,20", and split back
                // into three tokens on load.
                sw.WriteLine(String.Format("{0},{1},{2}",
                    LayerSession.AutoProfile ? "TRUE" : "FALSE",
                    LayerSession.ByteArrivalTimeOut,
                    LayerSession.ByteArrivalGap));
                sw.WriteLine(DataTypes.LastFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message + " " + ex.StackTrace, "Shutdown Error");
            }
            finally
            {
                if (sw != null) sw.Close();
            }

            ShutdownServices();

            base.OnFormClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Language text must be ready before report formatting and the comm progress display,
            // which come next.
            Stream lang = UserForms.Editors.Mangle.LoadEncrypted(FileSystem.LanguageFilePath);
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            Mibedor.Devices.Language.Initialize(lang, version);
            MainFormServices.InitializeReportView();
            ReportFormatting.Initialize(FileSystem.OpenStream(FileSystem.ReportLayoutFilePath));
            
            // Starts the comm progress display in the Closed state before any connection exists.
            this.updateCommProgress(CommProgressType.Closed, 0, null);
            
            string cfgPathName = this.configPathName;
            if (File.Exists(cfgPathName) == true)
            {
                PointConverter pc = new PointConverter();
                SizeConverter sc = new SizeConverter();
                StreamReader sr = new StreamReader(cfgPathName);
                if (sr.ReadLine() == configFileID)
                {
                    // This version line is read only to move the reader on to the location line.
                    string fileVer = sr.ReadLine();
                    {
                        try
                        {
                            // Any bad line throws into the catch below. Values assigned before the
                            // failure stay set, and later ones keep their previous values.
                            Point pt = (Point)pc.ConvertFromInvariantString(sr.ReadLine());
                            Size sz = (Size)sc.ConvertFromInvariantString(sr.ReadLine());
                            FormWindowState ws = (FormWindowState)Convert.ToInt32(sr.ReadLine());

                            // Check the point and size of the restore bounds of the window
                            // to see that they are completely contained on some screen.
                            // If so, then restore the window to the last remembered position, size and state.
                            // Otherwise, just leave it where it is with a normal state
                            Screen scrn = null;
                            // Finds a screen for the saved top-left corner: first one that
                            // contains the point, then one whose horizontal span contains its X,
                            // and finally the primary screen.
                            for (int i = 0; i < Screen.AllScreens.Length; i++)
                                if (Screen.AllScreens[i].Bounds.Contains(pt))
                                {
                                    scrn = Screen.AllScreens[i];
                                    break;
                                }
                            if (scrn == null)
                            {
                                for (int i = 0; i < Screen.AllScreens.Length; i++)
                                    if (Screen.AllScreens[i].Bounds.Left <= pt.X &&
                                        Screen.AllScreens[i].Bounds.Right > pt.X)
                                    {
                                        scrn = Screen.AllScreens[i];
                                        break;
                                    }
                            }
                            if (scrn == null) scrn = Screen.PrimaryScreen;

                            Rectangle rect = new Rectangle(pt, sz);
                            // The whole saved rectangle must fit on that screen. On a 1920 by 1080
                            // screen at the origin, (100, 100) with size 800 by 600 is kept, while
                            // (1500, 100) with that size moves to the screen's corner at the
                            // current size, in a normal state.
                            if (!scrn.Bounds.Contains(rect))
                            {
                                pt = scrn.Bounds.Location;
                                sz = this.Size;
                                ws = FormWindowState.Normal;
                            }

                            initPt = pt;
                            initSz = sz;
                            initWindowState = ws;
                            // A missing or non-numeric line sets the serial select value to 0.
                            if (!Byte.TryParse(sr.ReadLine(), out MainFormServices.HiSpeedSerialSelect))
                                MainFormServices.HiSpeedSerialSelect = 0;
                            Mibedor.Devices.Language.LoadLanguage(sr.ReadLine());
                            // A line with fewer than three tokens throws IndexOutOfRangeException,
                            // which is caught below. Values that do not parse leave the current
                            // timeout or gap unchanged.
                            string[] tokens = sr.ReadLine().Split(new char[] { ',' });
                            LayerSession.AutoProfile = tokens[0] == "TRUE";
                            uint val;
                            if (UInt32.TryParse(tokens[1], out val)) LayerSession.ByteArrivalTimeOut = val;
                            if (UInt32.TryParse(tokens[2], out val)) LayerSession.ByteArrivalGap = val;
                            DataTypes.LastFileName = sr.ReadLine();
                        }
                        catch (Exception ex)
                        {
                            Program.PostException(ex, true);
                        }
                        finally
                        {
                            sr.Close();
                        }
                    }
                }
                else
                {
                    sr.Close();
                }
            }
            else
            {
                initSz = this.Size;
            }

            // Called last, so Load handlers see the initial placement and settings already read.
            base.OnLoad(e);
        }
        #region For AlarmAck, Lockout and Status Bar Alarms

        /// <summary>
        /// Appends 32 false acknowledge flags to AlarmAckList, one for each x from 1 to 32.
        /// </summary>
        private void createAcknoledgeAlarmList()
        {
            for (int x = 1; x <= 32; x++)
            {
                bool ackAlarm = false;
                this.AlarmAckList.Add(ackAlarm);
            }
        }
        #endregion
    }
}
