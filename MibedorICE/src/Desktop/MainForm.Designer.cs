namespace Mibedor.ICE.Desktop
{
  partial class MainForm
  {
    private System.ComponentModel.IContainer components = null;
    
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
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
      this.fileMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
      this.fileMenuItemSeparatorSave = new System.Windows.Forms.ToolStripSeparator();
      this.fileMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
      this.fileMenuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
      this.fileMenuItemSeparatorDevice = new System.Windows.Forms.ToolStripSeparator();
      this.fileMenuItemExportComms = new System.Windows.Forms.ToolStripMenuItem();
      this.fileMenuItemImportComms = new System.Windows.Forms.ToolStripMenuItem();
      this.fileMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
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
      this.contextMenuStripNetworkItems = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.tabControlApps = new Mibedor.ICE.Desktop.Geometrics.CustomTabControl();
      this.statusStrip1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.contextMenuStripNetworkItems.SuspendLayout();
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
      this.toolStripStatusLabelSpeech.Image = Mibedor.ICE.Properties.Resources.Microphone;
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
      this.lableCommImage.Image = Mibedor.ICE.Properties.Resources.commIdle;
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
      this.toolStripButtonCommOptions.Image = global::Mibedor.ICE.Properties.Resources.about_kde;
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
      this.toolStripButtonConnect.BackgroundImage = Mibedor.ICE.Properties.Resources.connected;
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
      this.toolStripButtonDeviceRead.BackgroundImage = global::Mibedor.ICE.Properties.Resources.gotopage;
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
      this.toolStripButtonDeviceWrite.BackgroundImage = global::Mibedor.ICE.Properties.Resources.gotopage2;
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
      this.toolStripButtonClockSync.BackgroundImage = global::Mibedor.ICE.Properties.Resources.kalarm;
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
      this.toolStripButtonSystemInfo.BackgroundImage = global::Mibedor.ICE.Properties.Resources.info;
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
            this.fileMenuItemClose,
            this.fileMenuItemSeparatorSave,
            this.fileMenuItemSave,
            this.fileMenuItemSaveAs,
            this.fileMenuItemSeparatorDevice,
            this.fileMenuItemExportComms,
            this.fileMenuItemImportComms,
            this.fileMenuItemImport,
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
      this.fileMenuItemNew.Image = global::Mibedor.ICE.Properties.Resources.filenew;
      this.fileMenuItemNew.Name = "fileMenuItemNew";
      this.fileMenuItemNew.ShortcutKeyDisplayString = "(n)";
      this.fileMenuItemNew.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemNew.Text = "&New...";
      this.fileMenuItemNew.Click += new System.EventHandler(this.fileMenuItemNew_Click);
      // 
      // fileMenuItemOpen
      // 
      this.fileMenuItemOpen.Image = global::Mibedor.ICE.Properties.Resources.fileopen1;
      this.fileMenuItemOpen.Name = "fileMenuItemOpen";
      this.fileMenuItemOpen.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemOpen.Text = "&Open...";
      this.fileMenuItemOpen.Click += new System.EventHandler(this.fileMenuItemOpen_Click);
      // 
      // fileMenuItemClose
      // 
      this.fileMenuItemClose.Image = global::Mibedor.ICE.Properties.Resources.fileclose;
      this.fileMenuItemClose.Name = "fileMenuItemClose";
      this.fileMenuItemClose.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemClose.Text = "&Close";
      this.fileMenuItemClose.Click += new System.EventHandler(this.fileMenuItemClose_Click);
      // 
      // fileMenuItemSeparatorSave
      // 
      this.fileMenuItemSeparatorSave.Name = "fileMenuItemSeparatorSave";
      this.fileMenuItemSeparatorSave.Size = new System.Drawing.Size(185, 6);
      // 
      // fileMenuItemSave
      // 
      this.fileMenuItemSave.Image = ((System.Drawing.Image)(resources.GetObject("fileMenuItemSave.Image")));
      this.fileMenuItemSave.Name = "fileMenuItemSave";
      this.fileMenuItemSave.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemSave.Text = "&Save";
      this.fileMenuItemSave.Click += new System.EventHandler(this.fileMenuItemSave_Click);
      // 
      // fileMenuItemSaveAs
      // 
      this.fileMenuItemSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("fileMenuItemSaveAs.Image")));
      this.fileMenuItemSaveAs.Name = "fileMenuItemSaveAs";
      this.fileMenuItemSaveAs.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemSaveAs.Text = "S&ave As...";
      this.fileMenuItemSaveAs.Click += new System.EventHandler(this.fileMenuItemSaveAs_Click);
      // 
      // fileMenuItemSeparatorDevice
      // 
      this.fileMenuItemSeparatorDevice.Name = "fileMenuItemSeparatorDevice";
      this.fileMenuItemSeparatorDevice.Size = new System.Drawing.Size(185, 6);
      // 
      // fileMenuItemExportComms
      // 
      this.fileMenuItemExportComms.Name = "fileMenuItemExportComms";
      this.fileMenuItemExportComms.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemExportComms.Text = "Export Comms...";
      this.fileMenuItemExportComms.Click += new System.EventHandler(this.fileMenuItemExportComms_Click);
      // 
      // fileMenuItemImportComms
      // 
      this.fileMenuItemImportComms.Name = "fileMenuItemImportComms";
      this.fileMenuItemImportComms.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemImportComms.Text = "Import Comms...";
      this.fileMenuItemImportComms.Click += new System.EventHandler(this.fileMenuItemImportComms_Click);
      // 
      // fileMenuItemImport
      // 
      this.fileMenuItemImport.Name = "fileMenuItemImport";
      this.fileMenuItemImport.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemImport.Text = "Import...";
      this.fileMenuItemImport.ToolTipText = "Import Configuration from a different device";
      this.fileMenuItemImport.Click += new System.EventHandler(this.fileMenuItemImport_Click);
      // 
      // fileMenuItemProgrammer
      // 
      this.fileMenuItemProgrammer.Name = "fileMenuItemProgrammer";
      this.fileMenuItemProgrammer.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemProgrammer.Text = "Device Programmer...";
      this.fileMenuItemProgrammer.Click += new System.EventHandler(this.fileMenuItemProgrammer_Click);
      // 
      // fileMenuItemSeparatorPrint
      // 
      this.fileMenuItemSeparatorPrint.Name = "fileMenuItemSeparatorPrint";
      this.fileMenuItemSeparatorPrint.Size = new System.Drawing.Size(185, 6);
      // 
      // fileMenuItemPrintSetup
      // 
      this.fileMenuItemPrintSetup.Image = global::Mibedor.ICE.Properties.Resources.device_printer;
      this.fileMenuItemPrintSetup.ImageTransparentColor = System.Drawing.Color.Silver;
      this.fileMenuItemPrintSetup.Name = "fileMenuItemPrintSetup";
      this.fileMenuItemPrintSetup.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemPrintSetup.Text = "Printer Setup...";
      this.fileMenuItemPrintSetup.Click += new System.EventHandler(this.fileMenuItemPrinterSetup_Click);
      // 
      // fileMenuItemPageSetup
      // 
      this.fileMenuItemPageSetup.Name = "fileMenuItemPageSetup";
      this.fileMenuItemPageSetup.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemPageSetup.Text = "Page Setup...";
      this.fileMenuItemPageSetup.Click += new System.EventHandler(this.fileMenuItemPageSetup_Click);
      // 
      // toolStripMenuItemLanguage
      // 
      this.toolStripMenuItemLanguage.Name = "toolStripMenuItemLanguage";
      this.toolStripMenuItemLanguage.Size = new System.Drawing.Size(188, 22);
      this.toolStripMenuItemLanguage.Text = "Language";
      this.toolStripMenuItemLanguage.ToolTipText = "Select language from list";
      // 
      // separatorMenuFilePrint
      // 
      this.separatorMenuFilePrint.Name = "separatorMenuFilePrint";
      this.separatorMenuFilePrint.Size = new System.Drawing.Size(185, 6);
      // 
      // fileMenuItemExit
      // 
      this.fileMenuItemExit.Image = global::Mibedor.ICE.Properties.Resources.exit;
      this.fileMenuItemExit.Name = "fileMenuItemExit";
      this.fileMenuItemExit.Size = new System.Drawing.Size(188, 22);
      this.fileMenuItemExit.Text = "E&xit";
      this.fileMenuItemExit.Click += new System.EventHandler(this.fileMenuItemExit_Click);
      // 
      // menuItemView
      // 
      this.menuItemView.BackColor = System.Drawing.Color.White;
      this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.serialPortSetupToolStripMenuItem});
      this.menuItemView.ForeColor = System.Drawing.Color.Black;
      this.menuItemView.Name = "menuItemView";
      this.menuItemView.Size = new System.Drawing.Size(44, 20);
      this.menuItemView.Text = "View";
      // 
      // preferencesToolStripMenuItem
      // 
      this.preferencesToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.userpref;
      this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
      this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
      this.preferencesToolStripMenuItem.Text = "Preferences";
      this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
      // 
      // serialPortSetupToolStripMenuItem
      // 
      this.serialPortSetupToolStripMenuItem.Name = "serialPortSetupToolStripMenuItem";
      this.serialPortSetupToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
      this.serialPortSetupToolStripMenuItem.Text = "Serial Port Setup";
      this.serialPortSetupToolStripMenuItem.Click += new System.EventHandler(this.serialPortSetupToolStripMenuItem_Click);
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
      this.helpMenuItemAbout.Image = global::Mibedor.ICE.Properties.Resources.info;
      this.helpMenuItemAbout.Name = "helpMenuItemAbout";
      this.helpMenuItemAbout.Size = new System.Drawing.Size(116, 22);
      this.helpMenuItemAbout.Text = "About...";
      this.helpMenuItemAbout.Click += new System.EventHandler(this.helpMenuItemAbout_Click);
      // 
      // contextMenuStripNetworkItems
      // 
      this.contextMenuStripNetworkItems.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.contextMenuStripNetworkItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
      this.contextMenuStripNetworkItems.Name = "contextMenuStripNetworkItems";
      this.contextMenuStripNetworkItems.Size = new System.Drawing.Size(112, 56);
      // 
      // editToolStripMenuItem
      // 
      this.editToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.edit;
      this.editToolStripMenuItem.Name = "editToolStripMenuItem";
      this.editToolStripMenuItem.Size = new System.Drawing.Size(111, 26);
      this.editToolStripMenuItem.Text = "Edit...";
      this.editToolStripMenuItem.Click += new System.EventHandler(this.menuItemNetDeviceEdit_Click);
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.button_cancel;
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      this.deleteToolStripMenuItem.Size = new System.Drawing.Size(111, 26);
      this.deleteToolStripMenuItem.Text = "Delete";
      this.deleteToolStripMenuItem.Click += new System.EventHandler(this.menuItemNetDeviceDelete_Click);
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
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Black;
      this.BackgroundImage = global::Mibedor.ICE.Properties.Resources.Mibedor_ICE__small_;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(694, 482);
      this.Controls.Add(this.tabControlApps);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.panel1);
      this.DoubleBuffered = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "MainForm";
      this.Text = "Mibedor ICE";
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.contextMenuStripNetworkItems.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
      }

    #endregion

    #region ...
    System.Windows.Forms.StatusStrip statusStrip1;
    System.Windows.Forms.ToolStripStatusLabel labelCommPort;
    System.Windows.Forms.ToolStripProgressBar progressbarComm;
    System.Windows.Forms.ToolStripStatusLabel lableCommImage;
    System.Windows.Forms.ToolStripStatusLabel lableCommStatus;
    System.Windows.Forms.ToolStripStatusLabel labelStatusGeneral;
    System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSpeech;
    System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelOnlineDevice;
    System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDevice;
    System.Windows.Forms.Panel panel1;
    System.Windows.Forms.ToolStrip toolStrip1;
    System.Windows.Forms.ToolStripDropDownButton toolStripButtonCommOptions;
    System.Windows.Forms.ToolStripButton toolStripButtonConnect;
    System.Windows.Forms.ToolStripButton toolStripButtonDeviceRead;
    System.Windows.Forms.ToolStripButton toolStripButtonDeviceWrite;
    System.Windows.Forms.ToolStripButton toolStripButtonClockSync;
    System.Windows.Forms.ToolStripTextBox toolStripTextboxGlobalAddress;
    System.Windows.Forms.MenuStrip menuStrip1;
    System.Windows.Forms.ToolStripMenuItem menuItemFile;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemNew;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemOpen;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemClose;
    System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorSave;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemSave;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemSaveAs;
    System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorDevice;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemImport;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemProgrammer;
    System.Windows.Forms.ToolStripSeparator fileMenuItemSeparatorPrint;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemPrintSetup;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemPageSetup;
    System.Windows.Forms.ToolStripSeparator separatorMenuFilePrint;
    System.Windows.Forms.ToolStripMenuItem fileMenuItemExit;
    System.Windows.Forms.ToolStripMenuItem menuItemView;
    System.Windows.Forms.ToolStripMenuItem menuItemDevice;
    System.Windows.Forms.ToolStripMenuItem deviceMenuItemCustomer;
    System.Windows.Forms.ToolStripMenuItem deviceMenuItemCalCode;
    System.Windows.Forms.ToolStripMenuItem menuItemNetwork;
    System.Windows.Forms.ToolStripMenuItem networkMenuItemScan;
    System.Windows.Forms.ToolStripMenuItem networkMenuItemClearList;
    System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    System.Windows.Forms.ToolStripMenuItem menuItemHelp;
    System.Windows.Forms.ToolStripMenuItem helpMenuItemAbout;
    System.Windows.Forms.Label labelOnlineName;
    System.Windows.Forms.ToolStripButton toolStripButtonSystemInfo;
    private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLanguage;
    private System.Windows.Forms.ToolStripMenuItem serialPortSetupToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddNetworkDevice;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripNetworkItems;
    private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.HelpProvider helpProvider1;
    private System.Windows.Forms.ToolStripMenuItem fileMenuItemExportComms;
    private System.Windows.Forms.ToolStripMenuItem fileMenuItemImportComms;


    private Desktop.Geometrics.CustomTabControl tabControlApps;
    #endregion ...
  }
} 
