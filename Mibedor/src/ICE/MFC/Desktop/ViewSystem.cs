/*
 * Maps section codes and report types to DeskContent view types found by reflection, builds a
 * device application's ListView navigation menu, and creates or re-shows the matching view inside
 * a BasketDevice. Initialize has to run before any lookup: it scans Service.SystemTypes for
 * DeskContent types and files each one, under the codes from its SectionAttribute and
 * ReportAttribute, into two static registries. LoadMenu and CheckMenu consult those registries to
 * decide which sections get a menu item, and they store the section code or report type in each
 * item's Tag. LoadViewer takes such a code, reuses a DeskContent already loaded on the parent or
 * instantiates one, then docks, initializes and shows it.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Desktop
{
    /// <summary>
    /// All state is in static fields, so Initialize, Shutdown and every lookup share the same pair
    /// of registries.
    /// </summary>
    internal sealed class ViewSystem
    {
        #region Temporary Field and Sub-classes
        // In addition to the connection between an instrument section and this group of forms
        // Sometimes the hardware will have no specific form design associated. In this case, the
        // system provides generic and possibly unsaved composition.
        // This is why we use the notion of a group with members designed for specific devices
        private class UIView
        {
            //pseudo-structure for indexing purposes
            // this will be maintained in a list
            public UIView(Type t, int langID) { T = t; LanguageID = langID; }
            /// <summary>
            /// The view type that LoadViewer instantiates.
            /// </summary>
            public Type T = null;
            /// <summary>
            /// Database ID from the type's ObjectIDAttribute, or -1 when the type has none; in that
            /// case the menu uses the section type's own attribute instead.
            /// </summary>
            public int LanguageID = -1;

            // match the IApp's class to the 
            public static UIView FindAssemblyMatch(UIView generic, List<UIView> items, IDeviceApplication iApp)
            {
                // Scores each class-specific view against the application's type name. Matching
                // the class segment (the one after "Hardware" or "DeviceUI" that starts with
                // "Class") scores 1, and also matching the segment after it scores 2. The first
                // item to reach each score is kept, unless an item passes the further check and is
                // returned at once. For example, an application type ...Hardware.ClassC.GC.App
                // against a view ...DeviceUI.ClassC.GC.Dashboard matches ClassC and then GC, so it
                // scores 2. With no items, or no item matching the class segment, the generic view
                // is returned, which is null if the code only has class-specific types.
                if (items.Count > 0)
                {
                    int idx = 0;
                    int iIdx = -1;
                    string[] classStrings = iApp.GetType().FullName.Split('.');
                    // A name without a class segment (-1) matches no item, so the generic view is
                    // returned.
                    int iClass = _indexOfClassID(classStrings);
                    // Views whose names lack a class segment get a cClass of -1 and are never
                    // scored.
                    for (int i = 0; i < items.Count; i++)
                    {
                        string[] compare = items[i].T.FullName.Split('.');
                        int cClass = _indexOfClassID(compare);
                        if (cClass >= 0 && iClass >= 0)
                        {
                            if (compare[cClass] == classStrings[iClass])
                            {
                                if (idx < 1)
                                {
                                    idx = 1;
                                    iIdx = i;
                                }
                                cClass++;
                                if (compare[cClass] == classStrings[iClass + 1])
                                {
                                    if (idx < 2)
                                    {
                                        idx = 2;
                                        iIdx = i;
                                    }
                                    cClass++;
                                    if (compare[cClass] == classStrings[iClass + 1])
                                    {
                                        // should only happen under very unique
                                        // circumstances!
                                        return items[i];
                                    }
                                }
                            }
                        }
                    }
                    if (iIdx >= 0) return items[iIdx];
                }
                return generic;
            }
            /// <summary>
            /// Returns the index of the segment that follows the first "Hardware" or "DeviceUI"
            /// segment and starts with "Class"; for example, A.DeviceUI.ClassE.Form gives 2. The
            /// length check keeps a trailing Hardware or DeviceUI segment from reading past the end
            /// of the array.
            /// </summary>
            private static int _indexOfClassID(string[] array)
            {
                for (int i = 0; i < array.Length; i++)
                    if (array[i] == "Hardware" || array[i] == "DeviceUI")
                        if (i < array.Length - 1)
                            if (array[i + 1].StartsWith("Class"))
                                return i + 1;
                // class was not found
                return -1;
            }
        }
        /// <summary>
        /// Registry from SectionCode to the views declared for it, holding one viewer per code in a
        /// list that is searched linearly.
        /// </summary>
        private class SectionViewers
        {
            // data
            private class viewer
            {
                public SectionCode Code;
                public List<UIView> Items = new List<UIView>();
                public UIView Generic = null;
                public viewer(SectionCode code, Type type) { Code = code; Add(type); }
                public void Add(Type type)
                {
                    // Inherited ObjectIDAttribute instances count as well, and only the first one
                    // found supplies the language ID.
                    ObjectIDAttribute[] iOAtt = (type.GetCustomAttributes(typeof(ObjectIDAttribute), true) as ObjectIDAttribute[]);
                    UIView uiv = new UIView(type, iOAtt.Length > 0 ? iOAtt[0].DbID : -1);
                    // A type outside any DeviceUI.Class namespace becomes the single generic
                    // fallback, and a later such type replaces an earlier one. Class-specific
                    // types are collected for FindAssemblyMatch.
                    if (!type.FullName.Contains("DeviceUI.Class")) Generic = uiv;
                    else Items.Add(uiv);
                }
            }
            private List<viewer> items = new List<viewer>();
            // methods
            public void Clear()
            {
                items.Clear();
            }
            public void Add(SectionCode sCode, Type type)
            {
                viewer v = _findViewer(sCode);
                // section has a view in the assembly
                if (v != null) v.Add(type);
                // new section
                else items.Add(new viewer(sCode, type));
            }
            public UIView GetView(SectionCode sCode, IDeviceApplication pIApp)
            {
                viewer dV = _findViewer(sCode);
                return (dV != null) ? UIView.FindAssemblyMatch(dV.Generic, dV.Items, pIApp) : null;
            }
            private viewer _findViewer(SectionCode sCode)
            {
                for (int i = 0; i < items.Count; i++)
                    if (items[i].Code == sCode)
                        return items[i];
                return null;
            }
        }
        /// <summary>
        /// Same layout as SectionViewers, keyed by ReportDocumentType.
        /// </summary>
        private class ReportViewers
        {
            // data
            private class viewer
            {
                public ReportDocumentType Code;
                public List<UIView> Items = new List<UIView>();
                public UIView Generic = null;
                public viewer(ReportDocumentType code, Type type) { Code = code; Add(type); }
                public void Add(Type type)
                {
                    ObjectIDAttribute[] iOAtt = (type.GetCustomAttributes(typeof(ObjectIDAttribute), true) as ObjectIDAttribute[]);
                    UIView uiv = new UIView(type, iOAtt.Length > 0 ? iOAtt[0].DbID : -1);
                    // Every report type goes into Items and also becomes Generic, so the type
                    // registered last is the fallback when no item matches the application's class
                    // segment.
                    Generic = uiv;
                    Items.Add(uiv);
                }
            }
            private List<viewer> items = new List<viewer>();
            // methods
            public void Clear()
            {
                items.Clear();
            }
            public void Add(ReportDocumentType rCode, Type type)
            {
                viewer v = _findViewer(rCode);
                // section has a report in the assembly
                if (v != null) v.Add(type);
                // new report
                else items.Add(new viewer(rCode, type));
            }
            public UIView GetView(ReportDocumentType rCode, IDeviceApplication pIApp)
            {
                viewer dV = _findViewer(rCode);
                return (dV != null) ? UIView.FindAssemblyMatch(dV.Generic, dV.Items, pIApp) : null;
            }
            private viewer _findViewer(ReportDocumentType rCode)
            {
                for (int i = 0; i < items.Count; i++)
                    if (items[i].Code == rCode)
                        return items[i];
                return null;
            }
        }
        /// <summary>
        /// Dispatches on the runtime type of the boxed code; any other type, null included, gives
        /// null.
        /// </summary>
        private static UIView _findViewerType(object code, IDeviceApplication iApp)
        {
            if (code is SectionCode) return sectionViewers.GetView((SectionCode)code, iApp);
            if (code is ReportDocumentType) return reportViewers.GetView((ReportDocumentType)code, iApp);
            return null;
        }
        #endregion
        #region Instance Items and Services
        private static SectionViewers sectionViewers = new SectionViewers();
        private static ReportViewers reportViewers = new ReportViewers();
        /// <summary>
        /// Clears both registries first, so calling it again rebuilds them rather than adding
        /// duplicate entries.
        /// </summary>
        public static void Initialize()
        {
            sectionViewers.Clear();
            reportViewers.Clear();
            // search the application for all DeskContent
            Assembly asm = Assembly.GetEntryAssembly();
            // Types are compared by full name while walking each scanned type's base chain.
            string ID = typeof(DeskContent).FullName;
            foreach (Type type in Service.SystemTypes)
            {
                Type t = type;
                // The walk starts at the type itself and goes up to, but not including, object, so
                // DeskContent itself qualifies if it appears in SystemTypes.
                do
                {
                    if (t.FullName == ID)
                    {
                        // Attributes are read from the scanned type with inherit set to true, so a
                        // subclass is also registered under codes declared on its base classes.
                        SectionAttribute[] attributes = type.GetCustomAttributes(typeof(SectionAttribute), true) as SectionAttribute[];
                        for (int j = 0; j < attributes.Length; j++)
                            for (int k = 0; k < attributes[j].Codes.Length; k++)
                                sectionViewers.Add(attributes[j].Codes[k], type);
                        ReportAttribute[] attributes2 = type.GetCustomAttributes(typeof(ReportAttribute), true) as ReportAttribute[];
                        for (int j = 0; j < attributes2.Length; j++)
                            for (int k = 0; k < attributes2[j].Codes.Length; k++)
                                reportViewers.Add(attributes2[j].Codes[k], type);
                        // Stops the base walk once DeskContent is found, so each type is
                        // registered only once.
                        break;
                    }
                    t = t.BaseType;
                } while (t != typeof(object) && t != null);
            }
        }
        public static void Shutdown()
        {
            sectionViewers.Clear();
            reportViewers.Clear();
        }
        // methods to manage the section access tree
        public static void LoadMenu(ListView ctrl, IDeviceApplication iApp)
        {
            // The rebuild is wrapped in BeginUpdate and EndUpdate so the list is not redrawn for
            // each item.
            ctrl.BeginUpdate();
            ctrl.Items.Clear();
            // grouping
            ListViewGroup lvCfgGrp = _createParentGroup(Language.Name(313, iApp));
            ListViewGroup lvRptGrp = _createParentGroup(Language.Name(314, iApp));
            ListViewGroup lvOthGrp = _createParentGroup(Language.Name(315, iApp));
            // With a null application, no items are added to any group.
            if (iApp != null)
            {
                // fill out any sections
                List<IDeviceSection> sects = LogicalLayout.GetTopDownSortedList(iApp);
                foreach (IDeviceSection s in sects)
                {
                    // privledge check
                    bool canParse = true;
                    // Only configuration sections are checked against user permissions; any result
                    // other than NotAllowed lets them through.
                    if (s.Classification == SectionClass.Configuration) canParse = BaseUserOptions.GetPermission(iApp, s.SectionID) != Permission.NotAllowed;
                    // InhibitEditorPageAttribute hides a section outright, while
                    // OptionalEditorPageAttribute lets the application decide per section through
                    // CanShowEditor, the same test CheckMenu repeats later.
                    if (canParse)
                    {
                        // visible check
                        if (s.GetType().GetCustomAttributes(typeof(InhibitEditorPageAttribute), false).Length > 0)
                            canParse = false;
                        else if (s.GetType().GetCustomAttributes(typeof(OptionalEditorPageAttribute), false).Length > 0)
                            canParse = iApp.CanShowEditor(s.SectionID);
                        if (canParse)
                        {
                            // instantiate a control for each known section and then position it
                            UIView uiv = _findViewerType(s.SectionID, iApp);
                            // A section with no registered view gets no item. Support and
                            // Configuration sections share the first group, UserReport sections go
                            // to the report group, and any other classification is skipped.
                            if (uiv != null)
                            {
                                switch (s.Classification)
                                {
                                    case SectionClass.Support: _createChildItem(ctrl, lvCfgGrp, s, uiv); break;
                                    case SectionClass.Configuration: _createChildItem(ctrl, lvCfgGrp, s, uiv); break;
                                    case SectionClass.UserReport: _createChildItem(ctrl, lvRptGrp, s, uiv); break;
                                }
                            }
                        }
                    }
                }
                // Fixed entries whose Tag holds a SectionCode and whose text comes from the given
                // language ID; the diagnostics entry depends on a user preference.
                _createChildItem(ctrl, lvOthGrp, SectionCode.Results_Core_System, 236, iApp);
                _createChildItem(ctrl, lvOthGrp, SectionCode.OS_Sample_Data, 317, iApp);
                if (BaseUserPreferences.ShowDiagnostics)
                    _createChildItem(ctrl, lvOthGrp, SectionCode.OS_Diagnostics, 318, iApp);

                // fill out any reports
                if (iApp.HasReportFormat(ReportDocumentType.Calibration))
                    _createChildItem(ctrl, lvRptGrp, ReportDocumentType.Calibration, 319, iApp);
                if (iApp.HasReportFormat(ReportDocumentType.Analysis))
                    _createChildItem(ctrl, lvRptGrp, ReportDocumentType.Analysis, 320, iApp);
                // The raw analysis report is offered only when the device class is neither ClassE
                // nor ClassF, the context is not None, and the application has that report format.
                if (iApp.Link.Class != DeviceClass.ClassE && iApp.Link.Class != DeviceClass.ClassF)
                    if (iApp.Context != DeviceContext.None && iApp.HasReportFormat(ReportDocumentType.RawAnalysis))
                        _createChildItem(ctrl, lvRptGrp, ReportDocumentType.RawAnalysis, 321, iApp);
                if (iApp[SectionCode.Setup_Archives_User] != null)
                    _createChildItem(ctrl, lvRptGrp, SectionCode.Result_UserArchive, 322, iApp);
                _createChildItem(ctrl, lvRptGrp, ReportDocumentType.ChangeLog, 541, iApp);
                if (iApp.Link.Class == DeviceClass.ClassE)
                    _createChildItem(ctrl, lvRptGrp, ReportDocumentType.MaintenanceLog, 708, iApp);
            }
            // Empty groups are left off the control.
            if (lvCfgGrp.Items.Count > 0) ctrl.Groups.Add(lvCfgGrp);
            if (lvRptGrp.Items.Count > 0) ctrl.Groups.Add(lvRptGrp);
            if (lvOthGrp.Items.Count > 0) ctrl.Groups.Add(lvOthGrp);
            ctrl.EndUpdate();
        }
        /// <summary>
        /// Brings an already loaded menu up to date, but only for sections marked
        /// OptionalEditorPage. It adds an item when CanShowEditor now allows the section and no
        /// item exists, and removes the item when it is no longer allowed. New items go into
        /// ctrl.Groups[0], or ctrl.Groups[1] for user reports, and only when the control has that
        /// many groups.
        /// </summary>
        public static void CheckMenu(ListView ctrl, BasketDevice parent)
        {
            // first gather list of displayable / UI sections
            List<IDeviceSection> sects = new List<IDeviceSection>();
            List<IDeviceSection> tmpSects = LogicalLayout.GetTopDownSortedList(parent.App);
            foreach (IDeviceSection s in tmpSects)
                if (s.GetType().GetCustomAttributes(typeof(OptionalEditorPageAttribute), false).Length > 0) sects.Add(s);
            // second iterate that list
            foreach (IDeviceSection s in sects)
            {
                // find if existing UI
                bool showUI = parent.App.CanShowEditor(s.SectionID);
                // _findChildItem matches only items whose Tag is a SectionCode, so items for
                // report types never collide with section codes here.
                ListViewItem lvi = _findChildItem(ctrl, s.SectionID);
                if (showUI)
                {
                    if (lvi == null)
                    {
                        // instantiate a control for each known section and then position it
                        UIView uiv = _findViewerType(s.SectionID, parent.App);
                        if (uiv != null)
                        {
                            switch (s.Classification)
                            {
                                case SectionClass.Support: if (ctrl.Groups.Count > 0) _createChildItem(ctrl, ctrl.Groups[0], s, uiv); break;
                                case SectionClass.Configuration: if (ctrl.Groups.Count > 0) _createChildItem(ctrl, ctrl.Groups[0], s, uiv); break;
                                case SectionClass.UserReport: if (ctrl.Groups.Count > 1) _createChildItem(ctrl, ctrl.Groups[1], s, uiv); break;
                            }
                        }
                    }
                }
                else if (lvi != null) lvi.Remove();
            }
        }
        /// <summary>
        /// Returns the view that was shown, or null when parent is null, no view is found, or
        /// construction fails.
        /// </summary>
        public static DeskContent LoadViewer(BasketDevice parent, object code)
        {
            DeskContent dsk = null;
            if (parent != null)
            {
                //- Case a.1 the parent exists and the event is to show a BasketDevice UserControl or DeskContent object
                bool isSectionCode = code is SectionCode;
                // A DeskContent child of the parent with the same code is reused and brought
                // forward rather than created again.
                if (isSectionCode) dsk = _findLoadedViewer(parent, (SectionCode)code);
                else if (code is ReportDocumentType) dsk = _findLoadedViewer(parent, (ReportDocumentType)code);
                if (dsk != null)
                {
                    // found the internal Windows that provides the desired view already instantiated on the BasketDevice parent
                    dsk.BackColor = MFC.Services.DrawingTools.IndexAreaBrush.Color;
                    parent.ShowWindow(dsk);
                }
                else
                {
                    // else case a.2, create the internal view ourselves
                    // case a.2.1 diagnostics and dashboard UserControls are supplied by the device class
                    if (isSectionCode && ((SectionCode)code == SectionCode.OS_Diagnostics || (SectionCode)code == SectionCode.Results_Core_System))
                    {
                        // Diagnostics and the dashboard come from GetDiagnostics and GetDashboard and
                        // not from the registry, so they are created here even when no viewer type is registered.
                        dsk = (SectionCode)code == SectionCode.OS_Diagnostics ? GetDiagnostics(parent.App) : GetDashboard(parent.App);
                        // We need to register the stock content that will be displayed by the BasketDevice as MFC's internal window
                        if (dsk != null)
                            dsk.RegisterOwner(parent);
                    }
                    else
                    {
                        // case a.2.2 yet to find the UI
                        UIView uiv = _findViewerType(code, parent.App);
                        // First tries a constructor that takes the BasketDevice. If that throws,
                        // it uses the parameterless constructor and registers the owner
                        // afterwards. If that fails too, the exception is posted through
                        // Program.PostException and the method returns null without showing
                        // anything.
                        if (uiv != null)
                        {
                            // instaniate object of UIView.for 
                            try { dsk = Activator.CreateInstance(uiv.T, new object[] { parent }) as DeskContent; }
                            catch
                            {
                                // fall back to the parameterless constructor and register the owner afterwards
                                try { dsk = Activator.CreateInstance(uiv.T) as DeskContent; dsk.RegisterOwner(parent); }
                                catch(Exception ex) { Program.PostException(ex, true); return null; }
                            }

                        }
                    }
                    // Freshly created views, from the diagnostics and dashboard case as well as
                    // the registry case, all go through this setup.
                    if (dsk != null)
                    {
                        // case a.2.2 supply BasketDevice with the viewer instance
                        dsk.BackColor = MFC.Services.DrawingTools.IndexAreaBrush.Color;
                        // get the section to show
                        if (isSectionCode)
                        {
                            dsk.SectionCode = (SectionCode)code;
                            // Tag carries whatever the application's indexer returns for the
                            // section code.
                            dsk.Tag = parent.App[(SectionCode)code];
                        }
                        else dsk.ReportType = (ReportDocumentType)code;
                        dsk.Visible = true;
                        // The view is added to the parent before it is docked. The load,
                        // content-changed (with null) and language-change callbacks then run in
                        // that order, before the parent shows it.
                        parent.Controls.Add(dsk);
                        dsk.Dock = DockStyle.Fill;
                        dsk.OnContentLoad();
                        dsk.OnContentChanged(null);
                        dsk.OnLanguageChange();
                        parent.ShowWindow(dsk);
                    }
                }
            }
            return dsk;
        }
        #endregion
        #region Case by case Serivces
        /// <summary>
        /// Picks the diagnostics view from the device class, and for ClassC from the context as
        /// well. ClassD, unlisted classes and unlisted ClassC contexts give null, and LoadViewer
        /// then shows nothing.
        /// </summary>
        public static DeskContent GetDiagnostics(IDeviceApplication iApp)
        {
            switch (iApp.Link.Class)
            {
                case DeviceClass.ClassF: return new MFC.DeviceUI.ClassF.FormDiagnostics();
                case DeviceClass.ClassE: return new MFC.DeviceUI.ClassE.FormDiagnostics();
                case DeviceClass.ClassD: return null;
                case DeviceClass.ClassC:
                    switch (iApp.Context)
                    {
                        case DeviceContext.AnalogExpander: return new MFC.DeviceUI.ClassC.AnalogEx.AExBaseDiagnostics();
                        case DeviceContext.GasChromatograph: return new MFC.DeviceUI.ClassC.FormBaseDiagnostics();
                        case DeviceContext.H2S: return new MFC.DeviceUI.ClassC.FormBaseDiagnostics();
                        default: return null;
                    }
            }
            return null;
        }
        /// <summary>
        /// Picks the dashboard view the same way as GetDiagnostics. ClassD, unlisted classes and
        /// unlisted ClassC contexts give null.
        /// </summary>
        public static DeskContent GetDashboard(IDeviceApplication iApp)
        {
            switch (iApp.Link.Class)
            {
                case DeviceClass.ClassE: return new MFC.DeviceUI.ClassE.FormDashboard();
                case DeviceClass.ClassF: return new MFC.DeviceUI.ClassF.FormDashboard();
                case DeviceClass.ClassC:
                    switch (iApp.Context)
                    {
                        case DeviceContext.AnalogExpander: return new MFC.DeviceUI.ClassC.AnalogEx.AExControlView();
                        case DeviceContext.GasChromatograph: return new MFC.DeviceUI.ClassC.GC.Dashboard();
                        case DeviceContext.H2S: return new MFC.DeviceUI.ClassC.H2S.Dashboard();
                        default: return null;
                    }
            }
            return null;
        }
        #endregion
        #region Common tools off menu manipulation
        /// <summary>
        /// Searches only the parent's direct children and returns the first DeskContent with the
        /// matching section code.
        /// </summary>
        private static DeskContent _findLoadedViewer(Control parent, SectionCode code)
        {
            if (parent != null)
            {
                foreach (Control ctrl in parent.Controls)
                    if (ctrl is DeskContent)
                        if (((DeskContent)ctrl).SectionCode == code)
                            return ctrl as DeskContent;
            }
            return null;
        }
        /// <summary>
        /// Report counterpart of the overload above, matching on ReportType instead.
        /// </summary>
        private static DeskContent _findLoadedViewer(Control parent, ReportDocumentType code)
        {
            if (parent != null)
            {
                foreach (Control ctrl in parent.Controls)
                    if (ctrl is DeskContent)
                        if (((DeskContent)ctrl).ReportType == code)
                            return ctrl as DeskContent;
            }
            return null;
        }
        /// <summary>
        /// The title serves as both the constructor text and the header, and the group name is the
        /// title with trailing spaces trimmed.
        /// </summary>
        private static ListViewGroup _createParentGroup(string title)
        {
            ListViewGroup group = new ListViewGroup(title);
            group.Header = title;
            group.Name = title.TrimEnd(' ');
            return group;
        }
        /// <summary>
        /// Builds a fixed menu entry whose text and tooltip come from the language database; Tag
        /// keeps the boxed code, either a SectionCode or a ReportDocumentType.
        /// </summary>
        private static void _createChildItem(ListView lv, ListViewGroup parent, object id, int dbId, IDeviceApplication iApp)
        {
            ListViewItem lvi = new ListViewItem(Language.Name(dbId, iApp));
            lvi.ToolTipText = Language.Desc(dbId, iApp);
            lvi.Tag = id;
            lvi.Group = parent;
            lv.Items.Add(lvi);
        }
        /// <summary>
        /// The text starts as section.ToString(). It is replaced by the database name and
        /// description when the view's LanguageID, or failing that the section type's own
        /// ObjectIDAttribute, gives an ID of 0 or more. For example, a view with LanguageID -1 and
        /// a section whose attribute has DbID 40 shows Language.Name(40, section.App).
        /// </summary>
        private static void _createChildItem(ListView lv, ListViewGroup parent, IDeviceSection section, UIView view)
        {
            string name = section.ToString();
            ListViewItem lvi = new ListViewItem(name);
            lvi.Tag = section.SectionID;
            lvi.Group = parent;
            lv.Items.Add(lvi);
            int dbId = view.LanguageID;
            if (dbId < 0)
            {
                object[] atts = section.GetType().GetCustomAttributes(typeof(ObjectIDAttribute), true);
                if (atts.Length > 0) dbId = (atts[0] as ObjectIDAttribute).DbID;
            }
            if (dbId >= 0)
            {
                lvi.Text = Language.Name(dbId, section.App);
                lvi.ToolTipText = Language.Desc(dbId, section.App);
            }
        }
        /// <summary>
        /// Looks only at items that belong to a group, so an item with no group is never found.
        /// </summary>
        private static ListViewItem _findChildItem(ListView lv, SectionCode sCode)
        {
            foreach (ListViewGroup lvg in lv.Groups)
            {
                for (int j = 0; j < lvg.Items.Count; j++)
                {
                    // Only items whose Tag is exactly a SectionCode are compared; report items
                    // are skipped.
                    object tag = lvg.Items[j].Tag;
                    if (tag != null && tag.GetType() == typeof(SectionCode) && (SectionCode)tag == sCode)
                        return lvg.Items[j];
                }
            }
            return null;
        }
        #endregion
    }
}
