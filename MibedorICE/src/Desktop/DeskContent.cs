/*
 * A WinForms user control that serves as the base for content panels owned by a basket device and
 * nests them into a tree. When it loads, it walks its own control tree once and sorts what it
 * finds into splitters, section grids, child panels and database-aware controls. Load, change,
 * commit and language notifications then fan out to those lists and recurse into the child panels.
 * Splitter positions are restored after the scan and saved whenever a splitter moves, keyed by
 * this panel's runtime type name plus the splitter name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Desktop.Geometrics;
using System.Drawing.Printing;
using Mibedor.ICE.Desktop.DbControls;

namespace Mibedor.ICE.Desktop
{
    internal class DeskContent : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owning basket; null until set by the basket constructor, RegisterOwner, a parent's
        /// AddChild or a parent's OnContentLoad. While it is null, DeviceApp, Basket and GetSection
        /// return null and the basket-forwarding methods do nothing.
        /// </summary>
        private BasketDevice dbParent = null;

        public IDeviceApplication DeviceApp
        { 
            get { return dbParent != null ? dbParent.App : null; }
        }

        public BasketDevice Basket 
        {
            get { return dbParent; }
        }

        /// <summary>
        /// These four lists are filled by _scanControls during OnLoad, and notifications walk them
        /// in insertion order.
        /// </summary>
        private List<splitterTracker> splitters = new List<splitterTracker>();
        private List<SectionGrid> contentGrids = new List<SectionGrid>();
        private List<DeskContent> contentChildren = new List<DeskContent>();
        private List<IObjectDatabaseCompliant> dbObjects = new List<IObjectDatabaseCompliant>();
        protected bool hasVariables = false;

        public SectionCode SectionCode = SectionCode.Invalid;
        public ReportDocumentType ReportType = ReportDocumentType.Invalid;

    	public DeskContent() : base() { }
		public DeskContent(BasketDevice basket) : base() { dbParent = basket; }

		public void RegisterOwner(BasketDevice basket)
        {
            dbParent = basket;
        }

        public IDeviceSection GetSection()
        {
            // The section is found by indexing the app with SectionCode, which stays Invalid
            // unless a subclass or caller assigns it.
            return dbParent != null ? dbParent.App[SectionCode] : null;
        }
        internal void SetVariableDatabaseVisible(bool state)
        {
            if (dbParent != null)
                dbParent.SetVariableDatabaseVisible(this, state);
        }
        public void AddChild(DeskContent child)
        {
            if (child != null)
            {
                // The owner is pushed to the child even when it is already listed; IndexOf keeps a
                // repeated AddChild from adding a second entry.
                child.RegisterOwner(dbParent);

                if (contentChildren.IndexOf(child) < 0)
                    contentChildren.Add(child);
            }
        }
        public void RemoveChild(DeskContent child)
        {
            if (child != null)
                contentChildren.Remove(child);
        }

        public virtual string Parameters
        {
            get { return string.Empty; }
            set { }
        }
        public virtual PrintDocument GetPrintDocument() { return null; }
        /// <summary>
        /// Each child is first given this panel's current basket and then loaded, so the owner
        /// reaches every level of the subtree before that level's own load code runs.
        /// </summary>
        public virtual void OnContentLoad()
        {
            for (int a = 0; a < contentChildren.Count; a++)
            {
                contentChildren[a].dbParent = dbParent;
                contentChildren[a].OnContentLoad();
            }
        }
        /// <summary>
        /// Grids are notified before child panels, and each child repeats that order, giving a
        /// depth-first pass over the tree.
        /// </summary>
        public virtual void OnContentChanged(IDeviceObject pIObj)
        {
            for (int a = 0; a < contentGrids.Count; a++)
                contentGrids[a].OnContentChanged(pIObj);                

            for (int c = 0; c < contentChildren.Count; c++)
                contentChildren[c].OnContentChanged(pIObj);                

        }
        public virtual void OnContentCommit()
        {
            for (int a = 0; a < contentGrids.Count; a++)
                contentGrids[a].OnContentCommit();

            for (int c = 0; c < contentChildren.Count; c++)
                contentChildren[c].OnContentCommit();
        }
    	public virtual void SetPollingState(bool state) { }
		/// <summary>
		/// Database-aware controls receive DeviceApp, which is null when no basket is set; grids
		/// and then child panels are notified after them.
		/// </summary>
		public virtual void OnLanguageChange() 
        {
            for (int a = 0; a < dbObjects.Count; a++)
                dbObjects[a].OnLanguageChange(DeviceApp);
            
            for (int c = 0; c < contentGrids.Count; c++)
                contentGrids[c].OnLanguageChange();

            for (int e = 0; e < contentChildren.Count; e++)
                contentChildren[e].OnLanguageChange();
        }
		public virtual void OnUnitChange() { }
        public virtual void OnPrepareShow() { }
        public virtual void OnPrepareShutdown() { }
        public virtual void AddOnDoubleClick(object node) {}

        public void SetMarqueeText(string fName)
        {
            if (dbParent != null)
            {
                dbParent.SetMarqueeText(this, fName);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The type name is the prefix for splitter keys, so a subclass named FormA holding a
            // splitter named split1 saves under "FormA.split1".
            string name = GetType().Name;

            // The scan runs only here, so controls added after load are tracked only if
            // _scanControls is called for them separately.
            foreach (Control ctrl in Controls)
                _scanControls(ctrl, name);

            // Saved positions are applied only after the whole tree has been scanned, so every
            // splitter that was found gets its stored setting.
            for (int a = 0; a < splitters.Count; a++)
                DrawingServices.SplitterLoadSettings(splitters[a].splitter, splitters[a].name);
        }

        private void _setOwner(BasketDevice basket)
        {
        }

        protected void _scanControls(Control ctrl, string name)
        {
            // Branches are exclusive and checked in this order, so a control matching several
            // types is tracked only as the first one; inside a nested DeskContent panel only
            // splitters are collected, since the panel lists its own grids, children and controls.
            if (ctrl is Splitter)
                splitters.Add(new splitterTracker(name, ctrl as Splitter));
            else if (ctrl is SectionGrid)
                contentGrids.Add(ctrl as SectionGrid);
            else if (ctrl is DeskContent)
                contentChildren.Add(ctrl as DeskContent);
            else if (ctrl is IObjectDatabaseCompliant)
                dbObjects.Add(ctrl as IObjectDatabaseCompliant);

            foreach (Control child in ctrl.Controls)
            {
                if (ctrl is DeskContent)
                    _scanSplitters(child, name);
                else
                    _scanControls(child, name);
            }
        }

        /// <summary>
        /// Recurses through every nested control but records only splitters, keeping the outer
        /// panel's name as the key prefix.
        /// </summary>
        private void _scanSplitters(Control ctrl, string name)
        {
            if (ctrl is Splitter)
                splitters.Add(new splitterTracker(name, ctrl as Splitter));

            foreach (Control child in ctrl.Controls)
                _scanSplitters(child, name);
        }

        /// <summary>
        /// Pairs a splitter with its settings key and saves the position each time the splitter is
        /// moved.
        /// </summary>
        private class splitterTracker
        {
            public string name;
            public Splitter splitter;

            public splitterTracker(string pName, Splitter pSplitter)
            {
                name = pName + "." + pSplitter.Name;
                splitter = pSplitter;
                // The handler stays subscribed for the life of the splitter, so every move writes
                // the settings again under the same key.
                splitter.SplitterMoved += new SplitterEventHandler(splitter_SplitterMoved);
            }

            void splitter_SplitterMoved(object sender, SplitterEventArgs e)
            {
                DrawingServices.SplitterSaveSettings(splitter, name);
            }
            public override string ToString()
            {
                return name;
            }
        }
    }
}
