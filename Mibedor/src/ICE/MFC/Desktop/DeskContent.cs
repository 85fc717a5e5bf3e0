/*
 * Base control for a desktop content section, attached to a BasketDevice that supplies the device
 * application and section lookup. On load it walks its own control tree and sorts what it finds
 * into lists of splitters, section grids, nested content and database-aware controls. The
 * lifecycle notifications (load, change, update, commit, language) then fan out through those
 * lists, so each nested content passes them on to its own subtree. Splitter positions are saved on
 * every move and restored on load under keys prefixed with the content's type name. Subclasses
 * override the empty virtual hooks for printing, polling, charting, units, show or hide and
 * shutdown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.Desktop {
	/// <summary>
	/// Abstraction to a content section of the desktop
	/// </summary>
	internal class DeskContent : UserControl {
        /// <summary>
        /// Null for instances made with the parameterless constructor until RegisterOwner, a
        /// parent's AddChild or a parent's OnContentLoad sets it.
        /// </summary>
        BasketDevice dbParent;
        public IDeviceApplication DeviceApp {
            get {
                return dbParent != null ? dbParent.App : null;
            }
        }// DeviceApp

        public BasketDevice Basket {
            get {
                return dbParent;
            }
        }// Basket

        /// <summary>
        /// Filled by OnLoad's scan; contentChildren can also be filled through AddChild.
        /// </summary>
        private List<splitterTracker>              splitters           = new List<splitterTracker>();
        private List<SectionGrid>                  contentGrids        = new List<SectionGrid>();
        private List<DeskContent>                  contentChildren     = new List<DeskContent>();
        private List<IObjectDatabaseCompliant>     dbObjects           = new List<IObjectDatabaseCompliant>();

        protected bool                             hasVariables        = false;
        /// <summary>
        /// Used as the index into the owner's application by GetSection; Invalid until a subclass
        /// or creator sets it.
        /// </summary>
        public   SectionCode                       SectionCode         = SectionCode.Invalid;
        public   Devices.ReportDocumentType        ReportType          = Devices.ReportDocumentType.Invalid;
        
        public DeskContent() {
            BackColor = DrawingTools.IndexAreaBrush.Color;
        } //DeskContent

        public DeskContent(BasketDevice basket) {
            dbParent = basket;
            BackColor = DrawingTools.IndexAreaBrush.Color;
        } //DeskContent

        public void RegisterOwner(BasketDevice basket) {
            dbParent = basket;
        }

        /// <summary>
        /// The base ignores any value that is set and always returns an empty string.
        /// </summary>
        public virtual string Parameters   { // Override to implement
            get { return string.Empty;  }
            set { }
        }//Parameters

        /// <summary>
        /// If defined, returns the parent section of this content;
        /// </summary>
        /// <returns>the section object assoicated with this content.</returns>
        public IDeviceSection GetSection() {
            return dbParent != null ? dbParent.App[SectionCode] : null;
        }

        internal void SetVariableDatabaseVisible(DatabaseDisplayStyle style) {
            if (dbParent != null) dbParent.SetVariableDatabaseVisible(this, style);
        }

        /// <summary>
        /// The child gets this content's owner, even if that is null, and is listed only once
        /// however often it is added.
        /// </summary>
        public void AddChild(DeskContent child) {
            if (child != null) {
                child.RegisterOwner(dbParent);
                if (contentChildren.IndexOf(child ) < 0) contentChildren.Add(child);
            }            
        }

        /// <summary>
        /// The child keeps its owner reference after removal.
        /// </summary>
        public void RemoveChild(DeskContent child) {
            if(child != null)contentChildren.Remove(child);
        }
        
        public virtual System.Drawing.Printing.PrintDocument GetPrintDocument() {
            return null; // Override to implement
        }//GetPrintDocument

        /// <summary>
        /// The owner is copied into each child again before loading, so children that were
        /// registered before this content had an owner still get one.
        /// </summary>
        public virtual void OnContentLoad() {
            for (int i = 0; i < contentChildren.Count; i++)
            {
                //Need to add dbParent i.e: BasketDevice to Child here before calling OnContentLoad()
                contentChildren[i].dbParent = dbParent;
                contentChildren[i].OnContentLoad();
            }
        }// OnContentLoad

        /// <summary>
        /// Grids are notified before nested content, and both receive the same object.
        /// </summary>
        public virtual void OnContentChanged(IDeviceObject pIObj) {
            for (int i = 0; i < contentGrids.Count; i++) contentGrids[i].OnContentChanged(pIObj);
            for (int i = 0; i < contentChildren.Count; i++) contentChildren[i].OnContentChanged(pIObj);
        }//OnContentChanged

        /// <summary>
        /// Only nested content is forwarded; grids do not get update notifications here.
        /// </summary>
        public virtual void OnContentUpdate(object sender, IDeviceObject pIObj) {
            for (int i = 0; i < contentChildren.Count; i++) contentChildren[i].OnContentUpdate(sender, pIObj);
        }//OnContentUpdate

        public virtual void OnContentCommit() {
            for (int i = 0; i < contentGrids.Count; i++) contentGrids[i].OnContentCommit();
            for (int i = 0; i < contentChildren.Count; i++) contentChildren[i].OnContentCommit();
        }//OnContentCommit

        public virtual void SetPollingState(bool state) {
        }//SetPollingState

        public enum ChartChangeType {General, BkColor, GridColor, AxisTicks, YScaling,Layout, TraceSpacing }
        
        public virtual void OnChartingChanged(ChartChangeType cType) {
        } //OnChartingChanged
        
        /// <summary>
        /// Database-aware controls receive DeviceApp, which is null when there is no owner.
        /// </summary>
        public virtual void OnLanguageChange() {
            for (int i = 0; i < dbObjects.Count; i++) dbObjects[i].OnLanguageChange(DeviceApp);
            for (int i = 0; i < contentGrids.Count; i++) contentGrids[i].OnLanguageChange();
            for (int i = 0; i < contentChildren.Count; i++) contentChildren[i].OnLanguageChange();
        }//OnLanguageChange

        /// <summary>
        /// Unlike the other notifications, this walks the live Controls collection, so it also
        /// reaches controls added after load.
        /// </summary>
        public virtual void OnDatatableLayoutChanged(DeviceDataTable.SerializationInfo sInfo) {
            foreach (Control cc in Controls) _onDatabaseLayoutChanged(cc, sInfo);
        }//OnDatatableLayoutChanged

        /// <summary>
        /// Recursion stops at nested content and grids, which handle the change themselves; tab
        /// pages are walked explicitly, and any other container is descended into.
        /// </summary>
        private static void _onDatabaseLayoutChanged(Control parent, DeviceDataTable.SerializationInfo sInfo) {
            if (parent != null) {
                if (parent is DeskContent ) ((DeskContent)parent).OnDatatableLayoutChanged(sInfo);
                else if (parent is SectionGrid  ) ((SectionGrid)parent).OnDatatableLayoutChanged(sInfo);
                else if (parent is TabControl) {
                    foreach (TabPage tPage in ((TabControl ) parent).TabPages) {
                        foreach (Control cc in tPage.Controls) _onDatabaseLayoutChanged(cc, sInfo);
                    }
                }
                else {
                    foreach (Control cc in parent.Controls) _onDatabaseLayoutChanged(cc, sInfo);
                }
            }
        }//_onDatabaseLayoutChanged

        private class splitterTracker {
            public string name;
            public Splitter splitter;

            public splitterTracker(string pName, Splitter pSplitter) {
                // The key combines the content's type name and the splitter's name, so the same
                // splitter name in different content types stores separate settings.
                name = pName + "." + pSplitter.Name;
                splitter = pSplitter;
                splitter.SplitterMoved += new SplitterEventHandler(splitter_SplitterMoved);
            }//splitterTracker 

            void splitter_SplitterMoved(object sender, SplitterEventArgs e) {
                DrawingTools.SplitterSaveSettings(splitter, name);
            }//splitter_SplitterMoved

            public override string ToString() {
                return name;
            }//ToString
        } //splitterTracker

        public virtual void OnUnitChange() {
        } //OnUnitChange
        
		/// <summary>
		/// The base hides the variable database through the owner, and does nothing when there is
		/// no owner.
		/// </summary>
		public virtual void OnPrepareShow() { // Override for section specific stuff
            SetVariableDatabaseVisible(DatabaseDisplayStyle.None);
        }// PrepareShow

        public virtual void OnPrepareHide() { // Override for section specific stuff
        }// PrepareHide

        public virtual void OnPrepareShutdown() { // Override for stuff that needs to be cleaned up
        }// PrepareShutdown

        public virtual void OnCommLinkStatusChanged(bool newState) {
        }//OnCommLinkStatusChanged

        public virtual void AddOnDoubleClick(object node) { // Override to enable
        }//AddOnDoubleClick

        public void SetMarqueeText(string fName) {
            if (dbParent != null) {
                dbParent.SetMarqueeText(this, fName);
            }//if dbParent
        }//SetMarqueeText

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            string name = GetType().Name;
            foreach (Control c in Controls) _scanControls(c, name);
            // Saved positions are applied only after the whole control tree has been scanned and
            // every tracker created.
            for (int i = 0; i < splitters.Count; i++) DrawingTools.SplitterLoadSettings(splitters[i].splitter, splitters[i].name);
        }//OnLoad

        /// <summary>
        /// Controls inside a matched control are scanned too; inside a nested DeskContent only
        /// splitters are collected, since the child lists its own grids, children and controls.
        /// </summary>
        protected void _scanControls(Control ctrl, string name) {
            // Checks run in this order, so a control that matches more than one type is listed
            // only under the first match.
            if      (ctrl is Splitter         ) splitters.Add      (new splitterTracker(name, ctrl as Splitter));
            else if (ctrl is SectionGrid       ) contentGrids.Add   (ctrl as SectionGrid);
            else if (ctrl is DeskContent      ) contentChildren.Add(ctrl as DeskContent);
            else if (ctrl is IObjectDatabaseCompliant) dbObjects.Add(ctrl as IObjectDatabaseCompliant);
            foreach (Control cc in ctrl.Controls) {
                // Splitters inside a nested content are still tracked here under this content's
                // type name, which keys their saved settings to the outer type.
                if (ctrl is DeskContent) _scanSplitters(cc, name);
                else _scanControls(cc, name);
            }
        }//_scanControls

        private void _scanSplitters(Control ctrl, string name) {
            if (ctrl is Splitter) splitters.Add(new splitterTracker(name, ctrl as Splitter));
            foreach (Control cc in ctrl.Controls) _scanSplitters(cc, name);
        }//_scanSplitters
    } // DeskContent   : UserControl
}//namespace
