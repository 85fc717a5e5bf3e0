/*
 * Hosts one device application's editing workspace as a WinForms panel: a left menu, a right
 * variables panel holding a tree and an archive key list, a title marquee, and DeskContent child
 * windows placed directly in the panel. The constructor registers _callbackFieldChanged with the
 * device application, so each reported change fans out to the tree, the menu, the key list and
 * every DeskContent child. ContentsLoad and ContentsCommit broadcast load and commit across those
 * children, with commit bracketed by BeginAppUpdate and EndAppUpdate. ShowWindow records the front
 * window in zTop, which then drives the marquee text, the variables panel's visibility and where
 * added keys go. ResetOwner swaps in a new device application after syncing it from the old one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using Mibedor.ICE.Types;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop.Tools;
using Mibedor.ICE.Printing;

namespace Mibedor.ICE.Desktop
{
	class BasketDevice : Panel, IBasketDevice
	{
		public bool								HasFileName		{ get { return _hasFileName;							} }
		/// <summary>
		/// Saving needs both a non-empty file name and a bound device application.
		/// </summary>
		public bool								CanSave			{ get { return _hasFileName && iApp != null;		} }

		public IDeviceApplication				App				{ get { return iApp;								} }
		public string							FileName		{ get { return fileName;							} set { fileName = value;							} }
		/// <summary>
		/// Reads the splitter's X location, while the constructor takes the saved value as
		/// splitterM and applies it through SplitPosition.
		/// </summary>
		public int								SplitterMenu	{ get { return splitterMenu.Location.X;				} }
		/// <summary>
		/// Width of the variables panel; the constructor's splitterV argument restores it.
		/// </summary>
		public int								SplitterVariables { get { return panelVariables.Width;				} }

		/// <summary>
		/// Last DeskContent passed to ShowWindow, null until the first one is shown;
		/// SetMarqueeText, SetVariableDatabaseVisible and AddKeysToTopWindow all read it.
		/// </summary>
		private DeskContent						zTop = null;

		#region User Methods
		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Creates a new instance of a BasketDevice object.	</summary>
		///
		/// <param name="pIApp">	The device application.	</param>
		/// <param name="fName">	Name of the file.		</param>
		/// <param name="splitterM">	The menu splitter position.	</param>
		/// <param name="splitterV">	The variables panel width.	</param>
		///////////////////////////////////////////////////////////////////////////
		public BasketDevice(IDeviceApplication pIApp, string fName, int splitterM, int splitterV)
		{
			// pIApp is dereferenced at once, so it must not be null.
			iApp = pIApp;
			iApp.CancelUpdates();
			fileName = fName;

			// InitializeComponent must run before _initTabs, because _initTabs adds the views to
			// panelMenu and panelVariables, which are created there.
			InitializeComponent();
			_initTabs();

			splitterMenu.SplitPosition = splitterM;
			// Only the width is replaced; the current height is kept.
			int iHeight = panelVariables.Height;
			panelVariables.Size = new Size(splitterV, iHeight);

			// Registered only after _initTabs, because the callback touches viewDb, viewMenu and
			// viewKeys.
			iApp.SetListener(_callbackFieldChanged);

			SetToolTipState(UserOptions.InfoEnabled);


			// Initial Archive Key List
			viewKeys.OnContentChanged(null);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Publishes this object.	</summary>
		///
		/// <returns>	A PrintDocument.	</returns>
		///////////////////////////////////////////////////////////////////////////
		public PrintDocument Publish()
		{
			// Each call builds a new print document over the current device application.
			return new PrintApplication(iApp);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Resets the owner.	</summary>
		///
		/// <param name="pIApp">	The device application.	</param>
		/// <param name="fName">	Name of the file.		</param>
		///////////////////////////////////////////////////////////////////////////
		public void ResetOwner(IDeviceApplication pIApp, string fName)
		{
			fileName = fName;
			// Passing the same instance skips the sync and the listener rebinding, but the reload
			// and refresh below still run.
			if(pIApp != iApp)
			{
				// Sync runs before iApp is replaced, while the old application is still reachable.
				pIApp.Sync(iApp);
				iApp = pIApp;
				iApp.SetListener(_callbackFieldChanged);
			}
			ContentsLoad();

			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnLanguageChange();

			// A null object refreshes every view after the reload, the same way the constructor
			// primes the key list.
			_callbackFieldChanged(null);
			SetMarqueeText();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Sets the tool tip state.	</summary>
		///
		/// <param name="state">	true to state.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void SetToolTipState(bool state)
		{
			viewDb.SetToolTipState(state);
			viewMenu.SetToolTipState(state);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Contents load.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void ContentsLoad()
		{
			// The tree, the menu and the key list reload first, then each DeskContent child, and
			// pending application updates are cancelled last.
			viewDb.OnContentLoad();
			viewMenu.OnContentLoad();
			viewKeys.OnContentChanged(null);

			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnContentLoad();

			iApp.CancelAppUpdate();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Contents commit.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void ContentsCommit()
		{
			// Every DeskContent commits inside one Begin/End update bracket on the device
			// application.
			iApp.BeginAppUpdate();

			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnContentCommit();

			iApp.EndAppUpdate();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Adds a key to 'node'.	</summary>
		///
		/// <param name="node">	The node.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void AddKey(TreeNode node)
		{
			// Only the first DeskContent in Controls gets the node. BringToFront moves a control
			// to index 0, so this is usually the window ShowWindow last brought forward.
			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
				{
					(Controls[i] as DeskContent).AddOnDoubleClick(node);
					break;
				}
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Shows the window.	</summary>
		///
		/// <param name="form">	The form.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void ShowWindow(DeskContent form)
		{
			// A null form is ignored, and zTop, the panel and the marquee stay as they were.
			if(form != null)
			{
				IDeviceSection section = form.GetSection();
				bool show = false;

				// A form with no section leaves show false, so the variables panel is hidden.
				if(section != null)
					switch(section.SectionID)
				{
						// These setup sections always show the variables panel.
						case SectionCode.Setup_Analog_Output:
						case SectionCode.Setup_Frequency_Output:
						case SectionCode.Setup_Calculator_Blocks:
						case SectionCode.Setup_Alarms:
						case SectionCode.Setup_Periodic_Sampling:
						case SectionCode.Setup_Communications:
						case SectionCode.Setup_Display:
						case SectionCode.Setup_Archives_User:
						case SectionCode.Setup_Coincidence:
						case SectionCode.Setup_Redistributions:
				{
							show = true;
						}
						break;

						case SectionCode.Setup_Streams:
				{
							// Streams show the panel only when the application also has a stream
							// lockout section.
							show = form.DeviceApp[SectionCode.Setup_Stream_Lockout] != null;
						}
						break;
				}

				panelVariables.Visible = show;
				// zTop is set before SetMarqueeText, which reads it to build the title.
				zTop = form;

				// OnPrepareShow runs before the form becomes visible, so it can prepare contents
				// ahead of display.
				form.OnPrepareShow();
				if(!form.Visible)
					form.Show();

				form.BringToFront();
				SetMarqueeText();
			}
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Sets the marquee text.	</summary>
		///
		/// <param name="form">	The form.	</param>
		/// <param name="fName">	Name of the file.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void SetMarqueeText(DeskContent form, string fName)
		{
			// form must not be null. Example: form "Alarms" with fName "plant.cfg" gives "Alarms -
			// [plant]"; an empty fName gives "Alarms".
			if(!String.IsNullOrEmpty(fName))
				labelPageMarquee.Text = String.Format("{0} - [{1}]", form.ToString(), Path.GetFileNameWithoutExtension(fName));
			else
				labelPageMarquee.Text = form.ToString();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Sets the marquee text.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void SetMarqueeText()
		{
			if(zTop != null && zTop != null)
			{
				IDeviceSection section = zTop.GetSection();
				// The file name is appended only for Configuration sections, or when the window
				// has no section. Example: a non-Configuration section shows only its title.
				bool showFile = section != null ? section.Classification == SectionClass.Configuration : true;
				string title = zTop.ToString();

				if(showFile && _hasFileName)
					labelPageMarquee.Text = String.Format("{0} - [{1}]", title, Path.GetFileNameWithoutExtension(fileName));
				else
					labelPageMarquee.Text = title;
			}
			else
				if(_hasFileName)
					labelPageMarquee.Text =  Path.GetFileNameWithoutExtension(fileName);
				else
					labelPageMarquee.Text = null;
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Sets the variable database visible.	</summary>
		///
		/// <param name="form">	 	The form.	</param>
		/// <param name="state">	true to state.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void SetVariableDatabaseVisible(DeskContent form, bool state)
		{
			// With no front window, found starts true and state is applied directly. Otherwise the
			// loop climbs form's DeskContent parents looking for zTop. Example: a child whose
			// parent is zTop matches on the second pass, while an unrelated form leaves the panel
			// unchanged.
			bool found = zTop == null;
			while(!found)
			{
				if(zTop == form)
				{
					found = true;
					break;
				}
				if(form.Parent as DeskContent != null)
					form = form.Parent as DeskContent;
				else
					break;
			}

			if(found)
				panelVariables.Visible = state;
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Executes the 'language change' action.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void OnLanguageChange()
		{
			// The tree and the menu relabel first, then each DeskContent child.
			viewDb.OnLanguageChange();
			viewMenu.OnLanguageChange();

			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnLanguageChange();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Executes the 'unit change' action.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void OnUnitChange()
		{
			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnUnitChange();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Executes the 'shutdown' action.	</summary>
		///////////////////////////////////////////////////////////////////////////
		public void OnShutdown()
		{
			// Children prepare for shutdown before the data listener is removed.
			for (int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnPrepareShutdown();

			iApp.RemoveCoreDataListener(null);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Adds the keys to window described by keys.	</summary>
		///
		/// <param name="keys">	The keys.	</param>
		///////////////////////////////////////////////////////////////////////////
		public void AddKeysToTopWindow(List<IVariableAttribute> keys)
		{
			// Nothing happens until a window has been shown.
			if(zTop != null)
				zTop.AddOnDoubleClick(keys);
		}
		#endregion

		#region Internal Methods
		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Initializes the tabs.	</summary>
		///////////////////////////////////////////////////////////////////////////
		private void _initTabs()
		{
			// Menu
			viewMenu = new BasketDeviceMenu(this);
			// The menu fills panelMenu, created by InitializeComponent.
			panelMenu.Controls 	.Add(viewMenu);

			// Variable DB
			viewDb = new BasketDeviceTree(this);
			viewDb.Dock			= DockStyle.Top;

			// Archives
			viewKeys = new BasketDeviceArchiveKeys(this);
			viewKeys.Dock		= DockStyle.Fill;

			Splitter splitter = new Splitter();
			splitter.BackColor		= SystemColors.ControlDarkDark;
			splitter.Dock			= DockStyle.Top;
			splitter.Location		= new Point(128, 0);
			splitter.Name			= "splitter1";
			splitter.Size			= new Size(5, 5);
			splitter.TabIndex		= 1;
			splitter.TabStop		= false;

			// The fill control is added first and the two top-docked ones after it, because
			// WinForms docks the last-added control first. The result is the tree at the top, the
			// splitter under it, and the key list filling the rest.
			panelVariables.Controls	.Add(viewKeys);
			panelVariables.Controls	.Add(splitter);
			panelVariables.Controls	.Add(viewDb);

			// The panel starts hidden; ShowWindow decides per section whether it appears.
			panelVariables			.Hide();
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Gets a value indicating whether this object has file name.	</summary>
		///
		/// <value>	true if this object has file name, false if not.	</value>
		///////////////////////////////////////////////////////////////////////////
		private bool _hasFileName	{ get { return !String.IsNullOrEmpty(fileName);	} }

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Executes the 'field changed' action.	</summary>
		///
		/// <param name="pIObj">	The changed object.	</param>
		///////////////////////////////////////////////////////////////////////////
		private void _callbackFieldChanged(IDeviceObject pIObj)
		{
			// The tree and the menu refresh without the object. The key list and each DeskContent
			// receive pIObj, which is null when called from the constructor or ResetOwner.
			viewDb.OnContentChanged();
			viewMenu.OnContentChanged();
			viewKeys.OnContentChanged(pIObj);

			for(int i = 0; i < Controls.Count; i++)
				if(Controls[i] as DeskContent != null)
					(Controls[i] as DeskContent).OnContentChanged(pIObj);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Executes the 'handle created' action.	</summary>
		///
		/// <param name="e">	Event information.	</param>
		///////////////////////////////////////////////////////////////////////////
		protected override void OnHandleCreated(EventArgs e)
		{
			// Tree and menu contents reload once the window handle exists, and the panel text
			// comes from the device's discovery info.
			base.OnHandleCreated(e);
			viewDb.OnContentLoad();
			viewMenu.OnContentLoad();

			Text = iApp.DiscoveryInfo.ToStringRev();
			if(!String.IsNullOrEmpty(fileName))
				labelPageMarquee.Text = Path.GetFileNameWithoutExtension(fileName);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Releases the unmanaged resources used by the panel and its child controls and optionally releases the managed resources.	</summary>
		///
		/// <param name="disposing">	true to release both managed and unmanaged resources; false to release only unmanaged resources.	</param>
		///////////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			// Only designer components are released here; base.Dispose disposes the child
			// controls.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		///////////////////////////////////////////////////////////////////////////
		/// <summary>	Initializes the component.	</summary>
		///////////////////////////////////////////////////////////////////////////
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
			// DeskBasket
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

		#region Class Data
		/// <summary>
		/// Replaced by ResetOwner; the listener is rebound whenever it changes.
		/// </summary>
		private IDeviceApplication				iApp;

		/// <summary>
		/// Null or empty means no file, which turns off CanSave and the file part of the marquee.
		/// </summary>
		private string							fileName;
		// Menu
		private BasketDeviceTree				viewDb;
		/// <summary>
		/// Created in _initTabs, not by the designer code.
		/// </summary>
		private BasketDeviceMenu				viewMenu;

		// Variables
		private BasketDeviceArchiveKeys			viewKeys;

		/// <summary>
		/// Disposed only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Docked left with an initial width of 200.
		/// </summary>
		private System.Windows.Forms.Panel panelMenu;
		private System.Windows.Forms.Splitter splitterMenu;
		/// <summary>
		/// Title bar docked at the top; SetMarqueeText overloads and OnHandleCreated write its
		/// text.
		/// </summary>
		private System.Windows.Forms.Label labelPageMarquee;
		/// <summary>
		/// Docked right, with its width exposed as SplitterVariables.
		/// </summary>
		private System.Windows.Forms.Panel panelVariables;
		private System.Windows.Forms.Splitter splitterVariables;
		#endregion
	}
}
