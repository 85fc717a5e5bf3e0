/*
 * Hosts one device application in a WinForms panel: a menu on the left, a variables panel on the
 * right with a tree above an archive-keys view, a marquee label across the top, and DeskContent
 * windows. It registers two listeners on the IDeviceApplication and passes field-change and
 * field-update notifications to the tree, menu and keys views and to every DeskContent among its
 * own direct Controls; language, unit, charting, comm-link, shutdown and layout events are passed
 * to those DeskContent windows in the same way. The zTop field holds the window last raised by
 * ShowWindow; it drives the marquee text, receives added keys, and decides whether
 * SetVariableDatabaseVisible requests are honoured. Order matters: InitializeComponent creates the
 * panels, _initTabs fills them, and only then are the listeners set, because the callbacks use
 * viewDb, viewMenu and viewKeys.
 */
namespace Mibedor.ICE.MFC.Desktop
{
  using System;
  using System.IO;
  using System.ComponentModel;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Drawing;

  using Mibedor.Devices;
  using Mibedor.ICE.MFC.Printing;

  internal class BasketDevice : Panel, IBasketDevice
  {
    /// <summary>
    /// The device application all views read from; ResetOwner can replace it.
    /// </summary>
    private IDeviceApplication iApp;
    private string             fileName;
    
    private BasketDeviceTree      viewDb;
    private BasketDeviceMenu      viewMenu;
    private BasketDeviceArchiveKeys viewKeys;
    
    private Panel panelMenu;
    private Splitter splitterMenu;
    private Label labelPageMarquee;
    private Panel panelVariables;
    private Splitter splitterVariables;

    public bool                  HasFileName { get { return _hasFileName; } }
    /// <summary>
    /// Saving needs both a non-empty file name and an application.
    /// </summary>
    public bool                  CanSave     { get { return _hasFileName && iApp != null; } }
    public IDeviceApplication    App         { get { return this.iApp; } }

    public string                FileName    
    { 
      get { return fileName; }
      set { fileName = value; }
    }
    /// <summary>
    /// The menu and cal widths are read back from the menu view, and the variables width from
    /// panelVariables; the constructor takes them as splitterM, splitterC and splitterV.
    /// </summary>
    public int                   SplitterMenu { get { return viewMenu.MenuWindowWidth; } }
    public int                   SplitterCal  { get { return viewMenu.CalWindowWidth; } }
    public int                   SplitterVariables    { get { return panelVariables.Width; } }
    
    #region Constructors
    // Constructor
    public BasketDevice(IDeviceApplication pIApp, string fName, int splitterM, int splitterV, int splitterC)
    {
      this.iApp      = pIApp;
      this.iApp.CancelUpdates();
      this.fileName = fName;
      
      InitializeComponent();
      
      _initTabs();
      splitterMenu.SplitPosition = splitterM;
      // panelVariables is docked right, so only its width is taken from splitterV; the designer
      // height is kept.
      int h = this.panelVariables.Height;
      this.panelVariables.Size   = new Size(splitterV,h);
      
      // Registered after _initTabs, since both callbacks use the views it creates.
      this.iApp.SetListener(new OnFieldValueChanged(this._callbackFieldChanged));
      this.iApp.SetListener(new OnFieldUpdate(this._callBackFieldUpdate));
      SetToolTipState(BaseUserOptions.InfoEnabled);
      // Primes the keys view with a null object before the menu splitter is set up.
      viewKeys.OnContentChanged(null);
      viewMenu.SetSplitter(splitterMenu, splitterC);
      
    }
    #endregion
    
    #region Methods (Public)
    public System.Drawing.Printing.PrintDocument  Publish      ()        { return new ApplicationPrint(this.iApp); }
    /// <summary>
    /// When a different application is passed, the new one is synced from the current one before
    /// the swap, and both listeners are registered on it. Contents are then reloaded, windows get a
    /// language refresh, a field change with a null object is sent to every view, and the marquee
    /// is rebuilt.
    /// </summary>
    public void ResetOwner(IDeviceApplication pIApp, string fName)
    {
      this.fileName = fName;
      if (pIApp != this.iApp)
      {
        pIApp.Sync(this.iApp);
        this.iApp = pIApp;
        this.iApp.SetListener(new OnFieldValueChanged(this._callbackFieldChanged));
        this.iApp.SetListener(new OnFieldUpdate(this._callBackFieldUpdate));
      }
      this.ContentsLoad();
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnLanguageChange();
      this._callbackFieldChanged(null);
      this.SetMarqueeText ();
      
    }
    public void            ContentsLoad()
    {
      this.viewDb.OnContentLoad          ();
      this.viewMenu.OnContentLoad        ();
      this.viewKeys.OnContentChanged     (null);
      
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnContentLoad();
      // Loading ends by cancelling any pending application update.
      this.iApp.CancelAppUpdate();
    }
    public void            ContentsCommit()
    {
      // Every window commits inside one BeginAppUpdate/EndAppUpdate bracket.
      this.iApp.BeginAppUpdate();
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnContentCommit();
      this.iApp.EndAppUpdate ();
    }
    public void            OnCommLinkStatusChanged(bool newState)
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnCommLinkStatusChanged(newState);
    }
    
    /// <summary>
    /// Only the first DeskContent in Controls order receives the node; if there is none, nothing
    /// happens.
    /// </summary>
    public void AddKey (System.Windows.Forms.TreeNode node)
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) 
        {
          ((DeskContent)this.Controls[i]).AddOnDoubleClick(node);
          return;
        }
    }
    
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      viewDb.OnContentLoad();
      viewMenu.OnContentLoad();
      // Text comes from the discovery info, and the marquee shows the file name without its
      // extension, so "site.cfg" shows as "site".
      this.Text = iApp.DiscoveryInfo.ToStringRev();
      if (!String.IsNullOrEmpty(fileName)) labelPageMarquee.Text = Path.GetFileNameWithoutExtension(fileName);
    }

    public void ShowWindow(DeskContent form)
    {
      // Does nothing for null or for the window already on top; the previous top window is told to
      // prepare to hide first.
      if (form != null && this.zTop != form)
      {
        if (this.zTop != null) this.zTop.OnPrepareHide();
        
        IDeviceSection section = form.GetSection();
        bool hasKeys           = false;
        // The variables panel is shown only for the listed setup sections. Setup_Streams shows it
        // only when the form's application has a Setup_Stream_Lockout section. A null section or
        // any other code hides it.
        if (section != null)
        {
          switch(section.SectionID)
          {
            case SectionCode.Setup_Analog_Output:
            case SectionCode.Setup_Frequency_Output:
            case SectionCode.Setup_Calculator_Blocks:
            case SectionCode.Setup_Alarms:
            case SectionCode.Setup_Periodic_Sampling:     
            case SectionCode.Setup_Communications:        
            case SectionCode.Setup_Display:               
            case SectionCode.Setup_Archives_User:         
            case SectionCode.Setup_Comms_Modbus_User:
            case SectionCode.Setup_Comms_DNP_User:
            case SectionCode.Setup_Redistributions:
              hasKeys = true;
              break;
            case SectionCode.Setup_Streams:
              hasKeys = (form.DeviceApp[SectionCode.Setup_Stream_Lockout] != null);
              break;
          }
        }
        this.panelVariables.Visible = hasKeys;
        this.zTop = form;
        form.OnPrepareShow();
        if (!form.Visible) form.Show();
        form.BringToFront();
        this.SetMarqueeText();
      }
    }
    /// <summary>
    /// Takes the window and file name explicitly rather than using zTop; form must not be null.
    /// </summary>
    public void SetMarqueeText (DeskContent form, string fName)
    {
      if (!String.IsNullOrEmpty(fName)) labelPageMarquee.Text = string.Format("{0} - [{1}]",form.ToString(),Path.GetFileNameWithoutExtension(fName));
      else                          labelPageMarquee.Text = form.ToString ();
    }
    
    public void SetMarqueeText()
    {
      if (this.zTop != null && this.zTop != null)
      {
        IDeviceSection section = this.zTop.GetSection();
        // A window with no section counts as configuration. Only configuration pages get the file
        // name appended, so page "Display" with "unit7.cfg" gives "Display - [unit7]".
        bool isConfiguration   = (section != null) ? section.Classification == SectionClass.Configuration : true;
          
        string pageName        = this.zTop.ToString();
        if (isConfiguration && this._hasFileName) labelPageMarquee.Text = String.Format("{0} - [{1}]",pageName, Path.GetFileNameWithoutExtension(fileName));
        else                                      labelPageMarquee.Text = pageName;
      }
      else
      {
        // With no window on top, the marquee shows the bare file name or is cleared.
        if (_hasFileName) labelPageMarquee.Text = Path.GetFileNameWithoutExtension(fileName);
        else              labelPageMarquee.Text = null;
      }
    }
    
    /// <summary>
    /// Climbs from form through DeskContent parents to check that it is zTop or lies inside it.
    /// Requests from unrelated windows are ignored, and when no window is on top every request is
    /// accepted. Tree shows the panel without the keys view; All shows both.
    /// </summary>
    public void SetVariableDatabaseVisible(DeskContent form, DatabaseDisplayStyle style)
    {
      bool hasFound = (zTop == null) ? true : false;
      while (!hasFound)
      {
        if (zTop == form)
        {
          hasFound = true;
          break;
        }
        if (form.Parent is DeskContent) form = (form.Parent as DeskContent);
        else                            break;
      }
      if (hasFound)
      {
        switch(style)
        {
          case DatabaseDisplayStyle.None:
            panelVariables.Visible = false;
            break;
          case DatabaseDisplayStyle.Tree:
            viewKeys.Visible       = false;
            panelVariables.Visible = true;
            break;
          case DatabaseDisplayStyle.All:
            viewKeys.Visible       = true;
            panelVariables.Visible = true;
            break;
        }
      }
    }
    
    public void SetToolTipState(bool state)
    {
      this.viewDb.SetToolTipState(state);
      this.viewMenu.SetToolTipState(state);
    }

    public void OnChartingChanged(DeskContent.ChartChangeType cType)
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnChartingChanged(cType);
    }
    public void OnLanguageChange()
    {
      this.viewDb.OnLanguageChange();
      this.viewMenu.OnLanguageChange();
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnLanguageChange();
    }
    public void OnUnitChange()
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnUnitChange();
    }
    
    public void OnShutdown()
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnPrepareShutdown();
      // Windows prepare to shut down before the core data listener is removed.
      this.iApp.RemoveCoreDataListener(null);
    }
    
    public void OnDatatableLayoutChanged(DeviceDataTable.SerializationInfo sInfo)
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnDatatableLayoutChanged(sInfo);
    }
    
    public void AddKeysToTopWindow(List<IVariableAttribute> keys)
    {
      // Nothing happens when no window has been shown.
      if (this.zTop != null) this.zTop.AddOnDoubleClick(keys);
    }
    public Control ShowWindow(SectionCode code)
    {
      return viewMenu.ShowWindow(code);
    }

    #endregion
    
    #region Methods (Private)
    /// <summary>
    /// The menu view goes into panelMenu. WinForms docks the last-added control first, so viewKeys
    /// takes the bottom, the splitter sits just above it, and viewDb fills what is left. The
    /// variables panel starts hidden until ShowWindow or SetVariableDatabaseVisible shows it.
    /// </summary>
    private void    _initTabs()
    {
      this.viewMenu = new BasketDeviceMenu         (this);
      this.panelMenu.Controls.Add(viewMenu);
      
      this.viewDb = new BasketDeviceTree(this) {Dock = DockStyle.Fill};
      this.viewKeys = new BasketDeviceArchiveKeys(this) {Dock = DockStyle.Bottom };
      System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter
        {
            BackColor = System.Drawing.SystemColors.ControlDarkDark,
            Dock = System.Windows.Forms.DockStyle.Bottom,
            Location = new System.Drawing.Point(128, 0),
            Name = "splitter1",
            Size = new System.Drawing.Size(5, 5),
            TabIndex = 1,
            TabStop = false
        };

        this.panelVariables.Controls.Add(this.viewDb);
        this.panelVariables.Controls.Add(splitter);
        this.panelVariables.Controls.Add(this.viewKeys);
      this.panelVariables.Hide();
      
    }

    private bool _hasFileName              { get { return !String.IsNullOrEmpty(fileName); } }
    
    /// <summary>
    /// pIObj may be null, as the constructor and ResetOwner pass. The tree view is refreshed
    /// without the object, while the menu, keys and DeskContent windows receive it.
    /// </summary>
    private void _callbackFieldChanged  (IDeviceObject pIObj)
    {
      viewDb.OnContentChanged       ();
      viewMenu.OnContentChanged     (pIObj);
      viewKeys.OnContentChanged     (pIObj);
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnContentChanged(pIObj);
    }
    /// <summary>
    /// Update notifications go only to DeskContent windows, with the original sender kept.
    /// </summary>
    private void _callBackFieldUpdate   (object sender, IDeviceObject pIObj)
    {
      for (int i = 0; i < this.Controls.Count; i++)
        if (this.Controls[i] is DeskContent) ((DeskContent)this.Controls[i]).OnContentUpdate(sender,pIObj);
    }
    
    #endregion
    
    #region Fields
    /// <summary>
    /// The DeskContent last raised by ShowWindow, or null before any window is shown.
    /// </summary>
    private DeskContent           zTop         = null;
    private System.ComponentModel.IContainer components = null;

    #endregion

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Child controls, including the views added in _initTabs, are disposed by the base
      // Control.Dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
            this.panelMenu = new System.Windows.Forms.Panel();
            this.splitterMenu = new System.Windows.Forms.Splitter();
            this.labelPageMarquee = new System.Windows.Forms.Label();
            this.panelVariables = new System.Windows.Forms.Panel();
            this.splitterVariables = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(200, 413);
            this.panelMenu.TabIndex = 0;
            // 
            // splitterMenu
            // 
            this.splitterMenu.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitterMenu.Location = new System.Drawing.Point(200, 0);
            this.splitterMenu.Name = "splitterMenu";
            this.splitterMenu.Size = new System.Drawing.Size(5, 413);
            this.splitterMenu.TabIndex = 1;
            this.splitterMenu.TabStop = false;
            // 
            // labelPageMarquee
            // 
            this.labelPageMarquee.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelPageMarquee.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPageMarquee.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPageMarquee.ForeColor = System.Drawing.Color.White;
            this.labelPageMarquee.Location = new System.Drawing.Point(205, 0);
            this.labelPageMarquee.Name = "labelPageMarquee";
            this.labelPageMarquee.Size = new System.Drawing.Size(382, 24);
            this.labelPageMarquee.TabIndex = 4;
            this.labelPageMarquee.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelVariables
            // 
            this.panelVariables.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVariables.Location = new System.Drawing.Point(592, 0);
            this.panelVariables.Name = "panelVariables";
            this.panelVariables.Size = new System.Drawing.Size(200, 413);
            this.panelVariables.TabIndex = 2;
            // 
            // splitterVariables
            // 
            this.splitterVariables.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitterVariables.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterVariables.Location = new System.Drawing.Point(587, 0);
            this.splitterVariables.Name = "splitterVariables";
            this.splitterVariables.Size = new System.Drawing.Size(5, 413);
            this.splitterVariables.TabIndex = 3;
            this.splitterVariables.TabStop = false;
            // 
            // BasketDevice
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.labelPageMarquee);
            this.Controls.Add(this.splitterVariables);
            this.Controls.Add(this.panelVariables);
            this.Controls.Add(this.splitterMenu);
            this.Controls.Add(this.panelMenu);
            this.Name = "DeskBasket";
            this.Size = new System.Drawing.Size(796, 417);
            this.ResumeLayout(false);

        }
        #endregion

  }
}
