using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using System.Management;
using System.Speech.Synthesis;
using System.Speech.AudioFormat;
using Timer = System.Windows.Forms.Timer;
using TextBox = System.Windows.Forms.TextBox;
using System.Threading;
using ListView = System.Windows.Forms.ListView;
using ToolTip = System.Windows.Forms.ToolTip;

namespace Mibedor.ICE.MFC.Desktop
{
    internal partial class MainFormGC : Form
    {
        /// <summary>
        /// Builds the borderless main window; the title bar buttons stand in for the hidden control
        /// box. Dock order follows the Controls.Add order, so the fill panel is added first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormGC));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clockSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.scanNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearScannedListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editNetListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeSavedAppToAnalyzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.offlineEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.inputOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemCfgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.componentDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timedEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.streamsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ModbusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alarmsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.averagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Display = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CalReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_AnalysisReport = new System.Windows.Forms.ToolStripMenuItem();
            this.logsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maintenanceLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alarmLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chromatogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ArchiveOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.userArchivveSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.archiveDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.periodicSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ArchivesWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Archives = new System.Windows.Forms.ToolStripMenuItem();
            this.ArchivestoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoCompleteToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.panelProgress = new MainFormGC.PanelProgress();
            this.panelTitleBar = new System.Windows.Forms.Panel();
            this.label_VersionNum = new System.Windows.Forms.Label();
            this.pictureBoxMinimize = new System.Windows.Forms.Button();
            this.Button_Maximize = new System.Windows.Forms.Button();
            this.pictureBoxClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxChart = new System.Windows.Forms.PictureBox();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.pictureBoxUpload = new System.Windows.Forms.PictureBox();
            this.pictureBoxDisconnect = new System.Windows.Forms.PictureBox();
            this.pictureBoxConnect = new System.Windows.Forms.PictureBox();
            this.pictureBoxSave = new System.Windows.Forms.PictureBox();
            this.pictureBoxFolder = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelOfUserControls = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.MDIPanel();
            this.toolStripStatusLabelMode2Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelNext2Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelCycleTm2Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelAnalysisTm2Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelStream2Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelDet2Dat = new System.Windows.Forms.Label();
            this.labelCommTime = new System.Windows.Forms.Label();
            this.toolStripStatusLabelMode1Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelNext1Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelCycleTm1Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelAnalysisTm1Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelStream1Dat = new System.Windows.Forms.Label();
            this.toolStripStatusLabelDet1Dat = new System.Windows.Forms.Label();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.labelMode = new System.Windows.Forms.Label();
            this.labelPurgingStream = new System.Windows.Forms.Label();
            this.labelCycleTime = new System.Windows.Forms.Label();
            this.labelAnalysisTime = new System.Windows.Forms.Label();
            this.labelOnlineStream = new System.Windows.Forms.Label();
            this.labelDETStream = new System.Windows.Forms.Label();
            this.labelGCName = new System.Windows.Forms.Label();
            this.tableLayoutPanel_StatusBar = new System.Windows.Forms.TableLayoutPanel();
            this.toolstripStatusLbl_AccessLvl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripStatusLabelDateTime1 = new System.Windows.Forms.Label();
            this.labelDateTime = new System.Windows.Forms.Label();
            this.labelRun = new System.Windows.Forms.Label();
            this.toolStripStatusLabelRunNum2Dat = new System.Windows.Forms.Label();
            this.button_StatusBarAlarm = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip_1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.panelTitleBar.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisconnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.tableLayoutPanel_StatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileStripMenuItem1,
            this.selectToolStripMenuItem,
            this.applicationToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.logsToolStripMenuItem,
            this.chromatogramToolStripMenuItem,
            this.toolStripMenuItem_ArchiveOptions,
            this.controlToolStripMenuItem,
            this.toolStripMenuItem_ArchivesWindow,
            this.ToolStripMenuItem_Archives,
            this.ArchivestoolStripMenuItem,
            this.spaceToolStripMenuItem,
            this.spaceToolStripMenuItem1,
            this.exitToolStripMenuItem,
            this.autoCompleteToolStripComboBox});
            this.menuStrip1.Location = new System.Drawing.Point(3, 55);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(9, 5, 0, 5);
            this.menuStrip1.Size = new System.Drawing.Size(165, 885);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // FileStripMenuItem1
            // 
            this.FileStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.saveToolStripMenuItem1,
            this.saveAsToolStripMenuItem1,
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.clockSyncToolStripMenuItem});
            this.FileStripMenuItem1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileStripMenuItem1.ForeColor = System.Drawing.Color.White;
            this.FileStripMenuItem1.Name = "FileStripMenuItem1";
            this.FileStripMenuItem1.Size = new System.Drawing.Size(146, 29);
            this.FileStripMenuItem1.Text = "File";
            this.FileStripMenuItem1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(205, 34);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem1
            // 
            this.saveToolStripMenuItem1.Image = global::Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_White;
            this.saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
            this.saveToolStripMenuItem1.Size = new System.Drawing.Size(205, 34);
            this.saveToolStripMenuItem1.Text = "Save";
            this.saveToolStripMenuItem1.Click += new System.EventHandler(this.saveToolStripMenuItem1_Click);
            // 
            // saveAsToolStripMenuItem1
            // 
            this.saveAsToolStripMenuItem1.Image = global::Mibedor.ICE.MFC.Properties.Resources.SaveAs_TORRADOR_White;
            this.saveAsToolStripMenuItem1.Name = "saveAsToolStripMenuItem1";
            this.saveAsToolStripMenuItem1.Size = new System.Drawing.Size(205, 34);
            this.saveAsToolStripMenuItem1.Text = "Save As";
            this.saveAsToolStripMenuItem1.Click += new System.EventHandler(this.saveAsToolStripMenuItem1_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.FileFolder;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(205, 34);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.ExitIcon_TORRADOR_White;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(205, 34);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.manualToolStripMenuItem,
            this.drawingsToolStripMenuItem,
            this.userAccessToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(205, 34);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(214, 34);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(214, 34);
            this.manualToolStripMenuItem.Text = "Manual";
            this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // drawingsToolStripMenuItem
            // 
            this.drawingsToolStripMenuItem.Name = "drawingsToolStripMenuItem";
            this.drawingsToolStripMenuItem.Size = new System.Drawing.Size(214, 34);
            this.drawingsToolStripMenuItem.Text = "Drawings";
            this.drawingsToolStripMenuItem.Click += new System.EventHandler(this.drawingsToolStripMenuItem_Click);
            // 
            // userAccessToolStripMenuItem
            // 
            this.userAccessToolStripMenuItem.Name = "userAccessToolStripMenuItem";
            this.userAccessToolStripMenuItem.Size = new System.Drawing.Size(214, 34);
            this.userAccessToolStripMenuItem.Text = "User Access";
            this.userAccessToolStripMenuItem.Click += new System.EventHandler(this.userAccessToolStripMenuItem_Click);
            // 
            // clockSyncToolStripMenuItem
            // 
            this.clockSyncToolStripMenuItem.Name = "clockSyncToolStripMenuItem";
            this.clockSyncToolStripMenuItem.Size = new System.Drawing.Size(205, 34);
            this.clockSyncToolStripMenuItem.Text = "Clock Sync";
            this.clockSyncToolStripMenuItem.Click += new System.EventHandler(this.clockSyncToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.selectToolStripMenuItem.Checked = true;
            this.selectToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.selectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator1,
            this.scanNetworkToolStripMenuItem,
            this.clearScannedListToolStripMenuItem,
            this.toolStripSeparator2,
            this.addConnectionToolStripMenuItem,
            this.editNetListToolStripMenuItem});
            this.selectToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.selectToolStripMenuItem.Text = "Connect";
            this.selectToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.Connect_TORRADOR;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Alt)));
            this.connectToolStripMenuItem.ShowShortcutKeys = false;
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.connectToolStripMenuItem.Text = "&Connect";
            this.connectToolStripMenuItem.DropDownOpening += new System.EventHandler(this.connectToolStripMenuItem_DropDownOpening);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.Disconnect_TORRADOR;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Alt)));
            this.disconnectToolStripMenuItem.ShowShortcutKeys = false;
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.disconnectToolStripMenuItem.Text = "&Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(253, 6);
            // 
            // scanNetworkToolStripMenuItem
            // 
            this.scanNetworkToolStripMenuItem.Name = "scanNetworkToolStripMenuItem";
            this.scanNetworkToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.scanNetworkToolStripMenuItem.ShowShortcutKeys = false;
            this.scanNetworkToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.scanNetworkToolStripMenuItem.Text = "&Scan Network";
            this.scanNetworkToolStripMenuItem.Click += new System.EventHandler(this.scanNetworkToolStripMenuItem_Click);
            // 
            // clearScannedListToolStripMenuItem
            // 
            this.clearScannedListToolStripMenuItem.Name = "clearScannedListToolStripMenuItem";
            this.clearScannedListToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Alt)));
            this.clearScannedListToolStripMenuItem.ShowShortcutKeys = false;
            this.clearScannedListToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.clearScannedListToolStripMenuItem.Text = "C&lear Scanned List";
            this.clearScannedListToolStripMenuItem.Click += new System.EventHandler(this.clearScannedListToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // addConnectionToolStripMenuItem
            // 
            this.addConnectionToolStripMenuItem.Name = "addConnectionToolStripMenuItem";
            this.addConnectionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
            this.addConnectionToolStripMenuItem.ShowShortcutKeys = false;
            this.addConnectionToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.addConnectionToolStripMenuItem.Text = "&Add Connection";
            this.addConnectionToolStripMenuItem.Click += new System.EventHandler(this.addConnectionToolStripMenuItem_Click);
            // 
            // editNetListToolStripMenuItem
            // 
            this.editNetListToolStripMenuItem.Name = "editNetListToolStripMenuItem";
            this.editNetListToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
            this.editNetListToolStripMenuItem.ShowShortcutKeys = false;
            this.editNetListToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.editNetListToolStripMenuItem.Text = "&Edit Connections";
            this.editNetListToolStripMenuItem.Click += new System.EventHandler(this.editNetListToolStripMenuItem_Click);
            // 
            // applicationToolStripMenuItem
            // 
            this.applicationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadToolStripMenuItem,
            this.writeSavedAppToAnalyzerToolStripMenuItem,
            this.offlineEditToolStripMenuItem,
            this.toolStripSeparator3,
            this.inputOutputToolStripMenuItem,
            this.systemCfgToolStripMenuItem,
            this.componentDataToolStripMenuItem,
            this.timedEventsToolStripMenuItem,
            this.streamsToolStripMenuItem,
            this.ModbusToolStripMenuItem,
            this.alarmsToolStripMenuItem,
            this.calculationsToolStripMenuItem,
            this.toolStripMenuItem_Display});
            this.applicationToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.applicationToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.applicationToolStripMenuItem.Name = "applicationToolStripMenuItem";
            this.applicationToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.applicationToolStripMenuItem.Text = "Configuration";
            this.applicationToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.Upload_TORRADOR;
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.downloadToolStripMenuItem.Text = "Write Config to Device";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
            // 
            // writeSavedAppToAnalyzerToolStripMenuItem
            // 
            this.writeSavedAppToAnalyzerToolStripMenuItem.Name = "writeSavedAppToAnalyzerToolStripMenuItem";
            this.writeSavedAppToAnalyzerToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.writeSavedAppToAnalyzerToolStripMenuItem.Text = "Write Saved Config to Device";
            this.writeSavedAppToAnalyzerToolStripMenuItem.Visible = false;
            this.writeSavedAppToAnalyzerToolStripMenuItem.Click += new System.EventHandler(this.writeSavedAppToAnalyzerToolStripMenuItem_Click);
            // 
            // offlineEditToolStripMenuItem
            // 
            this.offlineEditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromFileToolStripMenuItem,
            this.fromDeviceToolStripMenuItem});
            this.offlineEditToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.WriteIcon_TORRADOR_White;
            this.offlineEditToolStripMenuItem.Name = "offlineEditToolStripMenuItem";
            this.offlineEditToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.offlineEditToolStripMenuItem.Text = "Offline Edit";
            this.offlineEditToolStripMenuItem.Visible = false;
            // 
            // fromFileToolStripMenuItem
            // 
            this.fromFileToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.NewFile_Test_TORRADOR_White;
            this.fromFileToolStripMenuItem.Name = "fromFileToolStripMenuItem";
            this.fromFileToolStripMenuItem.Size = new System.Drawing.Size(237, 34);
            this.fromFileToolStripMenuItem.Text = "From File";
            this.fromFileToolStripMenuItem.Click += new System.EventHandler(this.fromFileToolStripMenuItem_Click);
            // 
            // fromDeviceToolStripMenuItem
            // 
            this.fromDeviceToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.Download_TORRADOR;
            this.fromDeviceToolStripMenuItem.Name = "fromDeviceToolStripMenuItem";
            this.fromDeviceToolStripMenuItem.Size = new System.Drawing.Size(237, 34);
            this.fromDeviceToolStripMenuItem.Text = "From Analyzer";
            this.fromDeviceToolStripMenuItem.Visible = false;
            this.fromDeviceToolStripMenuItem.Click += new System.EventHandler(this.fromDeviceToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.BackColor = System.Drawing.Color.RoyalBlue;
            this.toolStripSeparator3.ForeColor = System.Drawing.Color.White;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(360, 6);
            // 
            // inputOutputToolStripMenuItem
            // 
            this.inputOutputToolStripMenuItem.Name = "inputOutputToolStripMenuItem";
            this.inputOutputToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.inputOutputToolStripMenuItem.Text = "Hardware";
            this.inputOutputToolStripMenuItem.Click += new System.EventHandler(this.inputOutputToolStripMenuItem_Click);
            // 
            // systemCfgToolStripMenuItem
            // 
            this.systemCfgToolStripMenuItem.Name = "systemCfgToolStripMenuItem";
            this.systemCfgToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.systemCfgToolStripMenuItem.Text = "System";
            this.systemCfgToolStripMenuItem.Click += new System.EventHandler(this.systemCfgToolStripMenuItem_Click);
            // 
            // componentDataToolStripMenuItem
            // 
            this.componentDataToolStripMenuItem.Name = "componentDataToolStripMenuItem";
            this.componentDataToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.componentDataToolStripMenuItem.Text = "Component Data";
            this.componentDataToolStripMenuItem.Click += new System.EventHandler(this.componentDataToolStripMenuItem_Click);
            // 
            // timedEventsToolStripMenuItem
            // 
            this.timedEventsToolStripMenuItem.Name = "timedEventsToolStripMenuItem";
            this.timedEventsToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.timedEventsToolStripMenuItem.Text = "Timed Events";
            this.timedEventsToolStripMenuItem.Click += new System.EventHandler(this.timedEventsToolStripMenuItem_Click);
            // 
            // streamsToolStripMenuItem
            // 
            this.streamsToolStripMenuItem.Name = "streamsToolStripMenuItem";
            this.streamsToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.streamsToolStripMenuItem.Text = "Streams";
            this.streamsToolStripMenuItem.Click += new System.EventHandler(this.streamsToolStripMenuItem_Click);
            // 
            // ModbusToolStripMenuItem
            // 
            this.ModbusToolStripMenuItem.Name = "ModbusToolStripMenuItem";
            this.ModbusToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.ModbusToolStripMenuItem.Text = "User Modbus";
            this.ModbusToolStripMenuItem.Click += new System.EventHandler(this.ModbusToolStripMenuItem_Click);
            // 
            // alarmsToolStripMenuItem
            // 
            this.alarmsToolStripMenuItem.Name = "alarmsToolStripMenuItem";
            this.alarmsToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.alarmsToolStripMenuItem.Text = "Alarms";
            this.alarmsToolStripMenuItem.Click += new System.EventHandler(this.alarmsToolStripMenuItem_Click);
            // 
            // calculationsToolStripMenuItem
            // 
            this.calculationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectToolStripMenuItem1,
            this.averagesToolStripMenuItem});
            this.calculationsToolStripMenuItem.Name = "calculationsToolStripMenuItem";
            this.calculationsToolStripMenuItem.Size = new System.Drawing.Size(363, 34);
            this.calculationsToolStripMenuItem.Text = "Calculations";
            // 
            // selectToolStripMenuItem1
            // 
            this.selectToolStripMenuItem1.Name = "selectToolStripMenuItem1";
            this.selectToolStripMenuItem1.Size = new System.Drawing.Size(193, 34);
            this.selectToolStripMenuItem1.Text = "Select";
            this.selectToolStripMenuItem1.Click += new System.EventHandler(this.calcSelectToolStripMenuItem1_Click);
            // 
            // averagesToolStripMenuItem
            // 
            this.averagesToolStripMenuItem.Name = "averagesToolStripMenuItem";
            this.averagesToolStripMenuItem.Size = new System.Drawing.Size(193, 34);
            this.averagesToolStripMenuItem.Text = "Averages";
            this.averagesToolStripMenuItem.Visible = false;
            this.averagesToolStripMenuItem.Click += new System.EventHandler(this.calcAveragesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_Display
            // 
            this.toolStripMenuItem_Display.Name = "toolStripMenuItem_Display";
            this.toolStripMenuItem_Display.Size = new System.Drawing.Size(363, 34);
            this.toolStripMenuItem_Display.Text = "Display";
            this.toolStripMenuItem_Display.Click += new System.EventHandler(this.displayToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_CalReport,
            this.toolStripMenuItem_AnalysisReport});
            this.reportsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportsToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.reportsToolStripMenuItem.Text = "Reports";
            this.reportsToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripMenuItem_CalReport
            // 
            this.toolStripMenuItem_CalReport.Name = "toolStripMenuItem_CalReport";
            this.toolStripMenuItem_CalReport.Size = new System.Drawing.Size(207, 34);
            this.toolStripMenuItem_CalReport.Text = "Calibration";
            this.toolStripMenuItem_CalReport.Click += new System.EventHandler(this.toolStripMenuItem_CalReport_Click);
            // 
            // toolStripMenuItem_AnalysisReport
            // 
            this.toolStripMenuItem_AnalysisReport.Name = "toolStripMenuItem_AnalysisReport";
            this.toolStripMenuItem_AnalysisReport.Size = new System.Drawing.Size(207, 34);
            this.toolStripMenuItem_AnalysisReport.Text = "Analysis";
            this.toolStripMenuItem_AnalysisReport.Click += new System.EventHandler(this.toolStripMenuItem_AnalysisReport_Click);
            // 
            // logsToolStripMenuItem
            // 
            this.logsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maintenanceLogsToolStripMenuItem,
            this.changeLogsToolStripMenuItem,
            this.alarmLogToolStripMenuItem});
            this.logsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logsToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.logsToolStripMenuItem.Name = "logsToolStripMenuItem";
            this.logsToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.logsToolStripMenuItem.Text = "Logs";
            this.logsToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // maintenanceLogsToolStripMenuItem
            // 
            this.maintenanceLogsToolStripMenuItem.Name = "maintenanceLogsToolStripMenuItem";
            this.maintenanceLogsToolStripMenuItem.Size = new System.Drawing.Size(269, 34);
            this.maintenanceLogsToolStripMenuItem.Text = "Maintenance Logs";
            this.maintenanceLogsToolStripMenuItem.Click += new System.EventHandler(this.maintenanceLogsToolStripMenuItem_Click);
            // 
            // changeLogsToolStripMenuItem
            // 
            this.changeLogsToolStripMenuItem.Name = "changeLogsToolStripMenuItem";
            this.changeLogsToolStripMenuItem.Size = new System.Drawing.Size(269, 34);
            this.changeLogsToolStripMenuItem.Text = "Change Logs";
            this.changeLogsToolStripMenuItem.Click += new System.EventHandler(this.changeLogsToolStripMenuItem_Click);
            // 
            // alarmLogToolStripMenuItem
            // 
            this.alarmLogToolStripMenuItem.Name = "alarmLogToolStripMenuItem";
            this.alarmLogToolStripMenuItem.Size = new System.Drawing.Size(269, 34);
            this.alarmLogToolStripMenuItem.Text = "Alarm Log";
            this.alarmLogToolStripMenuItem.Click += new System.EventHandler(this.alarmLogToolStripMenuItem_Click);
            // 
            // chromatogramToolStripMenuItem
            // 
            this.chromatogramToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chromatogramToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.chromatogramToolStripMenuItem.Name = "chromatogramToolStripMenuItem";
            this.chromatogramToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.chromatogramToolStripMenuItem.Text = "Chromatogram";
            this.chromatogramToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chromatogramToolStripMenuItem.Click += new System.EventHandler(this.chromatogramToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_ArchiveOptions
            // 
            this.toolStripMenuItem_ArchiveOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userArchivveSetupToolStripMenuItem,
            this.archiveDisplayToolStripMenuItem,
            this.periodicSamplesToolStripMenuItem,
            this.testToolStripMenuItem});
            this.toolStripMenuItem_ArchiveOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem_ArchiveOptions.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem_ArchiveOptions.Name = "toolStripMenuItem_ArchiveOptions";
            this.toolStripMenuItem_ArchiveOptions.Size = new System.Drawing.Size(146, 29);
            this.toolStripMenuItem_ArchiveOptions.Text = "Archives";
            this.toolStripMenuItem_ArchiveOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userArchivveSetupToolStripMenuItem
            // 
            this.userArchivveSetupToolStripMenuItem.Name = "userArchivveSetupToolStripMenuItem";
            this.userArchivveSetupToolStripMenuItem.Size = new System.Drawing.Size(301, 34);
            this.userArchivveSetupToolStripMenuItem.Text = "User Archive Setup";
            this.userArchivveSetupToolStripMenuItem.Click += new System.EventHandler(this.userArchivveSetupToolStripMenuItem_Click);
            // 
            // archiveDisplayToolStripMenuItem
            // 
            this.archiveDisplayToolStripMenuItem.Name = "archiveDisplayToolStripMenuItem";
            this.archiveDisplayToolStripMenuItem.Size = new System.Drawing.Size(301, 34);
            this.archiveDisplayToolStripMenuItem.Text = "Archive Display";
            this.archiveDisplayToolStripMenuItem.Click += new System.EventHandler(this.archiveDisplayToolStripMenuItem_Click);
            // 
            // periodicSamplesToolStripMenuItem
            // 
            this.periodicSamplesToolStripMenuItem.Name = "periodicSamplesToolStripMenuItem";
            this.periodicSamplesToolStripMenuItem.Size = new System.Drawing.Size(301, 34);
            this.periodicSamplesToolStripMenuItem.Text = "Periodic Samples(Old)";
            this.periodicSamplesToolStripMenuItem.Visible = false;
            this.periodicSamplesToolStripMenuItem.Click += new System.EventHandler(this.periodicSamplesToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(301, 34);
            this.testToolStripMenuItem.Text = "Periodic Samples";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // controlToolStripMenuItem
            // 
            this.controlToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.controlToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.controlToolStripMenuItem.Name = "controlToolStripMenuItem";
            this.controlToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.controlToolStripMenuItem.Text = "Control";
            this.controlToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.controlToolStripMenuItem.Click += new System.EventHandler(this.controlToolStripMenuItem_Click);
            // 
            // toolStripMenuItem_ArchivesWindow
            // 
            this.toolStripMenuItem_ArchivesWindow.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem_ArchivesWindow.Name = "toolStripMenuItem_ArchivesWindow";
            this.toolStripMenuItem_ArchivesWindow.Size = new System.Drawing.Size(292, 29);
            this.toolStripMenuItem_ArchivesWindow.Text = "Archives";
            this.toolStripMenuItem_ArchivesWindow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItem_ArchivesWindow.Visible = false;
            this.toolStripMenuItem_ArchivesWindow.Click += new System.EventHandler(this.toolStripMenuItem_ArchivesWindow_Click);
            // 
            // ToolStripMenuItem_Archives
            // 
            this.ToolStripMenuItem_Archives.ForeColor = System.Drawing.Color.White;
            this.ToolStripMenuItem_Archives.Name = "ToolStripMenuItem_Archives";
            this.ToolStripMenuItem_Archives.Size = new System.Drawing.Size(292, 29);
            this.ToolStripMenuItem_Archives.Text = "Archives(Old 2)";
            this.ToolStripMenuItem_Archives.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ToolStripMenuItem_Archives.Visible = false;
            this.ToolStripMenuItem_Archives.Click += new System.EventHandler(this.ToolStripMenuItem_Archives_Click);
            // 
            // ArchivestoolStripMenuItem
            // 
            this.ArchivestoolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.ArchivestoolStripMenuItem.Name = "ArchivestoolStripMenuItem";
            this.ArchivestoolStripMenuItem.Size = new System.Drawing.Size(292, 29);
            this.ArchivestoolStripMenuItem.Text = "Archives(old)";
            this.ArchivestoolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ArchivestoolStripMenuItem.Visible = false;
            this.ArchivestoolStripMenuItem.Click += new System.EventHandler(this.ArchivestoolStripMenuItem_Click);
            // 
            // spaceToolStripMenuItem
            // 
            this.spaceToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.spaceToolStripMenuItem.Name = "spaceToolStripMenuItem";
            this.spaceToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.spaceToolStripMenuItem.Text = "space";
            // 
            // spaceToolStripMenuItem1
            // 
            this.spaceToolStripMenuItem1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.spaceToolStripMenuItem1.Name = "spaceToolStripMenuItem1";
            this.spaceToolStripMenuItem1.Size = new System.Drawing.Size(146, 29);
            this.spaceToolStripMenuItem1.Text = "space";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click_1);
            // 
            // autoCompleteToolStripComboBox
            // 
            this.autoCompleteToolStripComboBox.AutoSize = false;
            this.autoCompleteToolStripComboBox.Name = "autoCompleteToolStripComboBox";
            this.autoCompleteToolStripComboBox.Size = new System.Drawing.Size(298, 33);
            this.autoCompleteToolStripComboBox.Text = "Enter search text here";
            this.autoCompleteToolStripComboBox.Visible = false;
            // 
            // panelProgress
            // 
            this.panelProgress.BackColor = System.Drawing.Color.Transparent;
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProgress.ForeColor = System.Drawing.Color.Cyan;
            this.panelProgress.Location = new System.Drawing.Point(168, 55);
            this.panelProgress.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.panelProgress.Max = 100F;
            this.panelProgress.Min = 0F;
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(1614, 66);
            this.panelProgress.TabIndex = 8;
            this.panelProgress.Val = 0F;
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.panelTitleBar.Controls.Add(this.label_VersionNum);
            this.panelTitleBar.Controls.Add(this.pictureBoxMinimize);
            this.panelTitleBar.Controls.Add(this.Button_Maximize);
            this.panelTitleBar.Controls.Add(this.pictureBoxClose);
            this.panelTitleBar.Controls.Add(this.panel1);
            this.panelTitleBar.Controls.Add(this.pictureBoxLogo);
            this.panelTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitleBar.Location = new System.Drawing.Point(3, 0);
            this.panelTitleBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.Size = new System.Drawing.Size(1779, 55);
            this.panelTitleBar.TabIndex = 9;
            // 
            // label_VersionNum
            // 
            this.label_VersionNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_VersionNum.AutoSize = true;
            this.label_VersionNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.label_VersionNum.ForeColor = System.Drawing.Color.White;
            this.label_VersionNum.Location = new System.Drawing.Point(1510, 14);
            this.label_VersionNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_VersionNum.Name = "label_VersionNum";
            this.label_VersionNum.Size = new System.Drawing.Size(103, 20);
            this.label_VersionNum.TabIndex = 14;
            this.label_VersionNum.Text = "GCS v1.0.0.0";
            // 
            // pictureBoxMinimize
            // 
            this.pictureBoxMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxMinimize.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMinimize.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.MinimizeIcon_White;
            this.pictureBoxMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxMinimize.FlatAppearance.BorderSize = 0;
            this.pictureBoxMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pictureBoxMinimize.Location = new System.Drawing.Point(1650, 11);
            this.pictureBoxMinimize.Name = "pictureBoxMinimize";
            this.pictureBoxMinimize.Size = new System.Drawing.Size(21, 23);
            this.pictureBoxMinimize.TabIndex = 14;
            this.pictureBoxMinimize.UseVisualStyleBackColor = false;
            this.pictureBoxMinimize.Click += new System.EventHandler(this.pictureBoxMinimize_Click);
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Maximize.BackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.MazimizeIcon_White;
            this.Button_Maximize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Maximize.Location = new System.Drawing.Point(1692, 11);
            this.Button_Maximize.Name = "Button_Maximize";
            this.Button_Maximize.Size = new System.Drawing.Size(21, 23);
            this.Button_Maximize.TabIndex = 17;
            this.Button_Maximize.UseVisualStyleBackColor = false;
            this.Button_Maximize.Click += new System.EventHandler(this.Button_Maximize_Click);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxClose.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxClose.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.closeIcon_White;
            this.pictureBoxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxClose.FlatAppearance.BorderSize = 0;
            this.pictureBoxClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pictureBoxClose.Location = new System.Drawing.Point(1734, 11);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(21, 23);
            this.pictureBoxClose.TabIndex = 5;
            this.pictureBoxClose.UseVisualStyleBackColor = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBoxChart);
            this.panel1.Controls.Add(this.pictureBoxInfo);
            this.panel1.Controls.Add(this.pictureBoxUpload);
            this.panel1.Controls.Add(this.pictureBoxDisconnect);
            this.panel1.Controls.Add(this.pictureBoxConnect);
            this.panel1.Controls.Add(this.pictureBoxSave);
            this.panel1.Controls.Add(this.pictureBoxFolder);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(160, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 55);
            this.panel1.TabIndex = 13;
            // 
            // pictureBoxChart
            // 
            this.pictureBoxChart.Image = global::Mibedor.ICE.MFC.Properties.Resources.Chromatogram;
            this.pictureBoxChart.Location = new System.Drawing.Point(253, 4);
            this.pictureBoxChart.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxChart.Name = "pictureBoxChart";
            this.pictureBoxChart.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxChart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxChart.TabIndex = 5;
            this.pictureBoxChart.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxChart, "Chromatogram Window");
            this.pictureBoxChart.Click += new System.EventHandler(this.pictureBoxChart_Click);
            this.pictureBoxChart.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxChart.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.Image = global::Mibedor.ICE.MFC.Properties.Resources.HelpIcon_TORRADOR;
            this.pictureBoxInfo.Location = new System.Drawing.Point(306, 4);
            this.pictureBoxInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxInfo.TabIndex = 6;
            this.pictureBoxInfo.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxInfo, "Help Window");
            this.pictureBoxInfo.Click += new System.EventHandler(this.pictureBoxInfo_Click);
            this.pictureBoxInfo.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxInfo.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxUpload
            // 
            this.pictureBoxUpload.Image = global::Mibedor.ICE.MFC.Properties.Resources.Upload_TORRADOR;
            this.pictureBoxUpload.Location = new System.Drawing.Point(200, 4);
            this.pictureBoxUpload.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxUpload.Name = "pictureBoxUpload";
            this.pictureBoxUpload.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxUpload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxUpload.TabIndex = 4;
            this.pictureBoxUpload.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxUpload, "Write Config To Device");
            this.pictureBoxUpload.Click += new System.EventHandler(this.pictureBoxUpload_Click);
            this.pictureBoxUpload.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxUpload.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxDisconnect
            // 
            this.pictureBoxDisconnect.Image = global::Mibedor.ICE.MFC.Properties.Resources.Disconnect_TORRADOR;
            this.pictureBoxDisconnect.Location = new System.Drawing.Point(147, 5);
            this.pictureBoxDisconnect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxDisconnect.Name = "pictureBoxDisconnect";
            this.pictureBoxDisconnect.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxDisconnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDisconnect.TabIndex = 3;
            this.pictureBoxDisconnect.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxDisconnect, "Disconnect From Device");
            this.pictureBoxDisconnect.Click += new System.EventHandler(this.pictureBoxDisconnect_Click);
            this.pictureBoxDisconnect.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxDisconnect.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxConnect
            // 
            this.pictureBoxConnect.Image = global::Mibedor.ICE.MFC.Properties.Resources.Connect_TORRADOR;
            this.pictureBoxConnect.Location = new System.Drawing.Point(103, 5);
            this.pictureBoxConnect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxConnect.Name = "pictureBoxConnect";
            this.pictureBoxConnect.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxConnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxConnect.TabIndex = 2;
            this.pictureBoxConnect.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxConnect, "Connect To Device");
            this.pictureBoxConnect.Click += new System.EventHandler(this.pictureBoxConnect_Click);
            this.pictureBoxConnect.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxConnect.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxSave
            // 
            this.pictureBoxSave.Image = global::Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_White;
            this.pictureBoxSave.Location = new System.Drawing.Point(59, 5);
            this.pictureBoxSave.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxSave.Name = "pictureBoxSave";
            this.pictureBoxSave.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSave.TabIndex = 1;
            this.pictureBoxSave.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxSave, "Save To File");
            this.pictureBoxSave.Click += new System.EventHandler(this.pictureBoxSave_Click);
            this.pictureBoxSave.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxSave.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxFolder
            // 
            this.pictureBoxFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.pictureBoxFolder.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFolder.Image")));
            this.pictureBoxFolder.Location = new System.Drawing.Point(6, 5);
            this.pictureBoxFolder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxFolder.Name = "pictureBoxFolder";
            this.pictureBoxFolder.Size = new System.Drawing.Size(45, 46);
            this.pictureBoxFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxFolder.TabIndex = 0;
            this.pictureBoxFolder.TabStop = false;
            this.toolTip_1.SetToolTip(this.pictureBoxFolder, "Open File\r\n");
            this.pictureBoxFolder.Click += new System.EventHandler(this.pictureBoxFolder_Click);
            this.pictureBoxFolder.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxFolder.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxLogo.Image = global::Mibedor.ICE.MFC.Properties.Resources.MibedorMenuButtonLogo2_TORRADOR_White;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(160, 55);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 10;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
            // 
            // panelOfUserControls
            // 
            this.panelOfUserControls.BackColor = System.Drawing.Color.Transparent;
            this.panelOfUserControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelOfUserControls.Location = new System.Drawing.Point(168, 121);
            this.panelOfUserControls.Margin = new System.Windows.Forms.Padding(9, 12, 9, 12);
            this.panelOfUserControls.Name = "panelOfUserControls";
            this.panelOfUserControls.Size = new System.Drawing.Size(1614, 819);
            this.panelOfUserControls.TabIndex = 10;
            this.panelOfUserControls.Load += new System.EventHandler(this.panelOfUserControls_Load);
            // 
            // toolStripStatusLabelMode2Dat
            // 
            this.toolStripStatusLabelMode2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelMode2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelMode2Dat.Location = new System.Drawing.Point(989, 59);
            this.toolStripStatusLabelMode2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelMode2Dat.Name = "toolStripStatusLabelMode2Dat";
            this.toolStripStatusLabelMode2Dat.Size = new System.Drawing.Size(144, 24);
            this.toolStripStatusLabelMode2Dat.TabIndex = 23;
            this.toolStripStatusLabelMode2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext2Dat
            // 
            this.toolStripStatusLabelNext2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelNext2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelNext2Dat.Location = new System.Drawing.Point(484, 59);
            this.toolStripStatusLabelNext2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelNext2Dat.Name = "toolStripStatusLabelNext2Dat";
            this.toolStripStatusLabelNext2Dat.Size = new System.Drawing.Size(217, 24);
            this.toolStripStatusLabelNext2Dat.TabIndex = 22;
            this.toolStripStatusLabelNext2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelNext2Dat.Visible = false;
            // 
            // toolStripStatusLabelCycleTm2Dat
            // 
            this.toolStripStatusLabelCycleTm2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelCycleTm2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelCycleTm2Dat.Location = new System.Drawing.Point(859, 59);
            this.toolStripStatusLabelCycleTm2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelCycleTm2Dat.Name = "toolStripStatusLabelCycleTm2Dat";
            this.toolStripStatusLabelCycleTm2Dat.Size = new System.Drawing.Size(122, 24);
            this.toolStripStatusLabelCycleTm2Dat.TabIndex = 20;
            this.toolStripStatusLabelCycleTm2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTm2Dat
            // 
            this.toolStripStatusLabelAnalysisTm2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelAnalysisTm2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelAnalysisTm2Dat.Location = new System.Drawing.Point(709, 59);
            this.toolStripStatusLabelAnalysisTm2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelAnalysisTm2Dat.Name = "toolStripStatusLabelAnalysisTm2Dat";
            this.toolStripStatusLabelAnalysisTm2Dat.Size = new System.Drawing.Size(142, 24);
            this.toolStripStatusLabelAnalysisTm2Dat.TabIndex = 19;
            this.toolStripStatusLabelAnalysisTm2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStream2Dat
            // 
            this.toolStripStatusLabelStream2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelStream2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelStream2Dat.Location = new System.Drawing.Point(259, 59);
            this.toolStripStatusLabelStream2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelStream2Dat.Name = "toolStripStatusLabelStream2Dat";
            this.toolStripStatusLabelStream2Dat.Size = new System.Drawing.Size(217, 24);
            this.toolStripStatusLabelStream2Dat.TabIndex = 18;
            this.toolStripStatusLabelStream2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelDet2Dat
            // 
            this.toolStripStatusLabelDet2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelDet2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelDet2Dat.Location = new System.Drawing.Point(184, 59);
            this.toolStripStatusLabelDet2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelDet2Dat.Name = "toolStripStatusLabelDet2Dat";
            this.toolStripStatusLabelDet2Dat.Size = new System.Drawing.Size(67, 24);
            this.toolStripStatusLabelDet2Dat.TabIndex = 17;
            this.toolStripStatusLabelDet2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCommTime
            // 
            this.labelCommTime.BackColor = System.Drawing.Color.White;
            this.labelCommTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCommTime.Location = new System.Drawing.Point(4, 59);
            this.labelCommTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCommTime.Name = "labelCommTime";
            this.labelCommTime.Size = new System.Drawing.Size(172, 24);
            this.labelCommTime.TabIndex = 16;
            this.labelCommTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMode1Dat
            // 
            this.toolStripStatusLabelMode1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelMode1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelMode1Dat.Location = new System.Drawing.Point(989, 31);
            this.toolStripStatusLabelMode1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelMode1Dat.Name = "toolStripStatusLabelMode1Dat";
            this.toolStripStatusLabelMode1Dat.Size = new System.Drawing.Size(144, 28);
            this.toolStripStatusLabelMode1Dat.TabIndex = 15;
            this.toolStripStatusLabelMode1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelNext1Dat
            // 
            this.toolStripStatusLabelNext1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelNext1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelNext1Dat.Location = new System.Drawing.Point(484, 31);
            this.toolStripStatusLabelNext1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelNext1Dat.Name = "toolStripStatusLabelNext1Dat";
            this.toolStripStatusLabelNext1Dat.Size = new System.Drawing.Size(217, 28);
            this.toolStripStatusLabelNext1Dat.TabIndex = 14;
            this.toolStripStatusLabelNext1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelNext1Dat.Click += new System.EventHandler(this.toolStripStatusLabelNext1Dat_Click);
            // 
            // toolStripStatusLabelCycleTm1Dat
            // 
            this.toolStripStatusLabelCycleTm1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelCycleTm1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelCycleTm1Dat.Location = new System.Drawing.Point(859, 31);
            this.toolStripStatusLabelCycleTm1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelCycleTm1Dat.Name = "toolStripStatusLabelCycleTm1Dat";
            this.toolStripStatusLabelCycleTm1Dat.Size = new System.Drawing.Size(122, 28);
            this.toolStripStatusLabelCycleTm1Dat.TabIndex = 12;
            this.toolStripStatusLabelCycleTm1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelCycleTm1Dat.Click += new System.EventHandler(this.toolStripStatusLabelCycleTm1Dat_Click_1);
            // 
            // toolStripStatusLabelAnalysisTm1Dat
            // 
            this.toolStripStatusLabelAnalysisTm1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelAnalysisTm1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelAnalysisTm1Dat.Location = new System.Drawing.Point(709, 31);
            this.toolStripStatusLabelAnalysisTm1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelAnalysisTm1Dat.Name = "toolStripStatusLabelAnalysisTm1Dat";
            this.toolStripStatusLabelAnalysisTm1Dat.Size = new System.Drawing.Size(142, 28);
            this.toolStripStatusLabelAnalysisTm1Dat.TabIndex = 11;
            this.toolStripStatusLabelAnalysisTm1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelAnalysisTm1Dat.Click += new System.EventHandler(this.toolStripStatusLabelAnalysisTm1Dat_Click);
            // 
            // toolStripStatusLabelStream1Dat
            // 
            this.toolStripStatusLabelStream1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelStream1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelStream1Dat.Location = new System.Drawing.Point(259, 31);
            this.toolStripStatusLabelStream1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelStream1Dat.Name = "toolStripStatusLabelStream1Dat";
            this.toolStripStatusLabelStream1Dat.Size = new System.Drawing.Size(217, 28);
            this.toolStripStatusLabelStream1Dat.TabIndex = 10;
            this.toolStripStatusLabelStream1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelStream1Dat.Click += new System.EventHandler(this.toolStripStatusLabelStream1Dat_Click);
            // 
            // toolStripStatusLabelDet1Dat
            // 
            this.toolStripStatusLabelDet1Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelDet1Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelDet1Dat.Location = new System.Drawing.Point(184, 31);
            this.toolStripStatusLabelDet1Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelDet1Dat.Name = "toolStripStatusLabelDet1Dat";
            this.toolStripStatusLabelDet1Dat.Size = new System.Drawing.Size(67, 28);
            this.toolStripStatusLabelDet1Dat.TabIndex = 9;
            this.toolStripStatusLabelDet1Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.BackColor = System.Drawing.Color.White;
            this.labelDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeviceName.Location = new System.Drawing.Point(4, 31);
            this.labelDeviceName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Size = new System.Drawing.Size(172, 28);
            this.labelDeviceName.TabIndex = 8;
            this.labelDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDeviceName.Click += new System.EventHandler(this.labelDeviceName_Click);
            // 
            // labelMode
            // 
            this.labelMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMode.ForeColor = System.Drawing.Color.White;
            this.labelMode.Location = new System.Drawing.Point(985, 0);
            this.labelMode.Margin = new System.Windows.Forms.Padding(0);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new System.Drawing.Size(152, 31);
            this.labelMode.TabIndex = 7;
            this.labelMode.Text = "Mode";
            // 
            // labelPurgingStream
            // 
            this.labelPurgingStream.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelPurgingStream.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPurgingStream.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPurgingStream.ForeColor = System.Drawing.Color.White;
            this.labelPurgingStream.Location = new System.Drawing.Point(480, 0);
            this.labelPurgingStream.Margin = new System.Windows.Forms.Padding(0);
            this.labelPurgingStream.Name = "labelPurgingStream";
            this.labelPurgingStream.Size = new System.Drawing.Size(225, 31);
            this.labelPurgingStream.TabIndex = 6;
            this.labelPurgingStream.Text = "Purging Stream";
            // 
            // labelCycleTime
            // 
            this.labelCycleTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelCycleTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCycleTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCycleTime.ForeColor = System.Drawing.Color.White;
            this.labelCycleTime.Location = new System.Drawing.Point(855, 0);
            this.labelCycleTime.Margin = new System.Windows.Forms.Padding(0);
            this.labelCycleTime.Name = "labelCycleTime";
            this.labelCycleTime.Size = new System.Drawing.Size(130, 31);
            this.labelCycleTime.TabIndex = 4;
            this.labelCycleTime.Text = "Cycle Time";
            // 
            // labelAnalysisTime
            // 
            this.labelAnalysisTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelAnalysisTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAnalysisTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAnalysisTime.ForeColor = System.Drawing.Color.White;
            this.labelAnalysisTime.Location = new System.Drawing.Point(705, 0);
            this.labelAnalysisTime.Margin = new System.Windows.Forms.Padding(0);
            this.labelAnalysisTime.Name = "labelAnalysisTime";
            this.labelAnalysisTime.Size = new System.Drawing.Size(150, 31);
            this.labelAnalysisTime.TabIndex = 3;
            this.labelAnalysisTime.Text = "Analysis Time (Seconds)";
            // 
            // labelOnlineStream
            // 
            this.labelOnlineStream.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelOnlineStream.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOnlineStream.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOnlineStream.ForeColor = System.Drawing.Color.White;
            this.labelOnlineStream.Location = new System.Drawing.Point(255, 0);
            this.labelOnlineStream.Margin = new System.Windows.Forms.Padding(0);
            this.labelOnlineStream.Name = "labelOnlineStream";
            this.labelOnlineStream.Size = new System.Drawing.Size(225, 31);
            this.labelOnlineStream.TabIndex = 2;
            this.labelOnlineStream.Text = "Online Stream";
            // 
            // labelDETStream
            // 
            this.labelDETStream.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelDETStream.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDETStream.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDETStream.ForeColor = System.Drawing.Color.White;
            this.labelDETStream.Location = new System.Drawing.Point(180, 0);
            this.labelDETStream.Margin = new System.Windows.Forms.Padding(0);
            this.labelDETStream.Name = "labelDETStream";
            this.labelDETStream.Size = new System.Drawing.Size(75, 31);
            this.labelDETStream.TabIndex = 1;
            this.labelDETStream.Text = "Det";
            // 
            // labelGCName
            // 
            this.labelGCName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelGCName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelGCName.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGCName.ForeColor = System.Drawing.Color.White;
            this.labelGCName.Location = new System.Drawing.Point(0, 0);
            this.labelGCName.Margin = new System.Windows.Forms.Padding(0);
            this.labelGCName.Name = "labelGCName";
            this.labelGCName.Size = new System.Drawing.Size(180, 31);
            this.labelGCName.TabIndex = 0;
            this.labelGCName.Text = "GC";
            // 
            // tableLayoutPanel_StatusBar
            // 
            this.tableLayoutPanel_StatusBar.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel_StatusBar.ColumnCount = 10;
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 152F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 218F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel_StatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolstripStatusLbl_AccessLvl, 9, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.label1, 9, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelDateTime1, 7, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelDateTime, 7, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelGCName, 0, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelDETStream, 1, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelOnlineStream, 2, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelAnalysisTime, 4, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelCycleTime, 5, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelRun, 8, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelPurgingStream, 3, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelMode, 6, 0);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelDeviceName, 0, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelDet1Dat, 1, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelStream1Dat, 2, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelAnalysisTm1Dat, 4, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelCycleTm1Dat, 5, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelNext1Dat, 3, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelMode1Dat, 6, 1);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.labelCommTime, 0, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelDet2Dat, 1, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelStream2Dat, 2, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelAnalysisTm2Dat, 4, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelCycleTm2Dat, 5, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelRunNum2Dat, 8, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelNext2Dat, 3, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.toolStripStatusLabelMode2Dat, 6, 2);
            this.tableLayoutPanel_StatusBar.Controls.Add(this.button_StatusBarAlarm, 8, 1);
            this.tableLayoutPanel_StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel_StatusBar.Location = new System.Drawing.Point(3, 940);
            this.tableLayoutPanel_StatusBar.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_StatusBar.Name = "tableLayoutPanel_StatusBar";
            this.tableLayoutPanel_StatusBar.RowCount = 3;
            this.tableLayoutPanel_StatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.94643F));
            this.tableLayoutPanel_StatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35.18518F));
            this.tableLayoutPanel_StatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27.77778F));
            this.tableLayoutPanel_StatusBar.Size = new System.Drawing.Size(1779, 83);
            this.tableLayoutPanel_StatusBar.TabIndex = 13;
            // 
            // toolstripStatusLbl_AccessLvl
            // 
            this.toolstripStatusLbl_AccessLvl.BackColor = System.Drawing.Color.White;
            this.toolstripStatusLbl_AccessLvl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolstripStatusLbl_AccessLvl.Location = new System.Drawing.Point(1489, 31);
            this.toolstripStatusLbl_AccessLvl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolstripStatusLbl_AccessLvl.Name = "toolstripStatusLbl_AccessLvl";
            this.toolstripStatusLbl_AccessLvl.Size = new System.Drawing.Size(286, 28);
            this.toolstripStatusLbl_AccessLvl.TabIndex = 28;
            this.toolstripStatusLbl_AccessLvl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolstripStatusLbl_AccessLvl.Click += new System.EventHandler(this.toolstripStatusLbl_AccessLvl_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(1485, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(294, 31);
            this.label1.TabIndex = 27;
            this.label1.Text = "Access Lvl";
            // 
            // toolStripStatusLabelDateTime1
            // 
            this.toolStripStatusLabelDateTime1.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelDateTime1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelDateTime1.Location = new System.Drawing.Point(1141, 31);
            this.toolStripStatusLabelDateTime1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelDateTime1.Name = "toolStripStatusLabelDateTime1";
            this.toolStripStatusLabelDateTime1.Size = new System.Drawing.Size(210, 28);
            this.toolStripStatusLabelDateTime1.TabIndex = 25;
            this.toolStripStatusLabelDateTime1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDateTime
            // 
            this.labelDateTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateTime.ForeColor = System.Drawing.Color.White;
            this.labelDateTime.Location = new System.Drawing.Point(1137, 0);
            this.labelDateTime.Margin = new System.Windows.Forms.Padding(0);
            this.labelDateTime.Name = "labelDateTime";
            this.labelDateTime.Size = new System.Drawing.Size(218, 31);
            this.labelDateTime.TabIndex = 24;
            this.labelDateTime.Text = "Date/Time";
            // 
            // labelRun
            // 
            this.labelRun.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(90)))), ((int)(((byte)(189)))));
            this.labelRun.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRun.ForeColor = System.Drawing.Color.White;
            this.labelRun.Location = new System.Drawing.Point(1355, 0);
            this.labelRun.Margin = new System.Windows.Forms.Padding(0);
            this.labelRun.Name = "labelRun";
            this.labelRun.Size = new System.Drawing.Size(130, 31);
            this.labelRun.TabIndex = 5;
            this.labelRun.Text = "Alarm Indication";
            // 
            // toolStripStatusLabelRunNum2Dat
            // 
            this.toolStripStatusLabelRunNum2Dat.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabelRunNum2Dat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripStatusLabelRunNum2Dat.Location = new System.Drawing.Point(1359, 59);
            this.toolStripStatusLabelRunNum2Dat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripStatusLabelRunNum2Dat.Name = "toolStripStatusLabelRunNum2Dat";
            this.toolStripStatusLabelRunNum2Dat.Size = new System.Drawing.Size(122, 24);
            this.toolStripStatusLabelRunNum2Dat.TabIndex = 21;
            this.toolStripStatusLabelRunNum2Dat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_StatusBarAlarm
            // 
            this.button_StatusBarAlarm.BackColor = System.Drawing.Color.Gray;
            this.button_StatusBarAlarm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_StatusBarAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button_StatusBarAlarm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_StatusBarAlarm.Location = new System.Drawing.Point(1359, 36);
            this.button_StatusBarAlarm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button_StatusBarAlarm.Name = "button_StatusBarAlarm";
            this.button_StatusBarAlarm.Size = new System.Drawing.Size(122, 18);
            this.button_StatusBarAlarm.TabIndex = 26;
            this.button_StatusBarAlarm.Text = "button1";
            this.button_StatusBarAlarm.UseVisualStyleBackColor = false;
            this.button_StatusBarAlarm.Visible = false;
            this.button_StatusBarAlarm.Click += new System.EventHandler(this.button_StatusBarAlarm_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainFormGC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.MibedorBackdrop2;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(1785, 1026);
            this.ControlBox = false;
            this.Controls.Add(this.panelOfUserControls);
            this.Controls.Add(this.panelProgress);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tableLayoutPanel_StatusBar);
            this.Controls.Add(this.panelTitleBar);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainFormGC";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Mibedor GC";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelTitleBar.ResumeLayout(false);
            this.panelTitleBar.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisconnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.tableLayoutPanel_StatusBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
