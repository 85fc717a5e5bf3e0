/*
 * Keeps a registry of desk viewer types, keyed by section code or report type, and uses it to
 * build the navigation list and to open viewers for a device. Initialize scans Service.SystemTypes
 * for DeskContent subclasses and files them by their Section and Report attributes; Shutdown
 * empties the registry. For each key, a viewer whose full name lacks "Devices.Class" serves as the
 * generic fallback, and FindAssemblyMatch prefers a device-specific viewer whose namespace best
 * matches the application type. LoadMenu and CheckMenu fill a ListView whose item tags hold these
 * codes, and LoadViewer reuses or creates the matching DeskContent inside a BasketDevice.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.UserForms.Attributes;

namespace Mibedor.ICE.Desktop {
  internal sealed class ViewSystem {
    /// <summary>
    /// Holds one registered viewer type and the text ID from its ObjectIDAttribute, or -1 when it
    /// has none.
    /// </summary>
    private class UIView {
      public Type T;
      public int LanguageID;
      public UIView(Type t,int langID) {
        T = t;
        LanguageID = langID;
      }
      /// <summary>
      /// Scores each candidate by how many namespace segments, starting at the ClassX segment after
      /// Devices, match the application type. Example: an app type Mibedor.ICE.Devices.ClassE.A.B
      /// gives nLen 3 (ClassE). A view in X.Devices.ClassE.A.V reaches level 2, and one in
      /// X.Devices.ClassE.A.B.V is returned at once. At each level the first candidate in list
      /// order is kept; with no class match, generic is returned, and generic may be null.
      /// </summary>
      public static UIView FindAssemblyMatch(UIView generic,List<UIView> items,IDeviceApplication iApp) {
        if (items.Count > 0) {
          int level = 0;
          int index = -1;
          string[] Names = iApp.GetType().FullName.Split('.');
          int nLen = _indexOfClassID(Names);
          for (int n=0; n < items.Count; n++) {
            string[] cNames = items[n].T.FullName.Split('.');
            int cLen = _indexOfClassID(cNames);
            if (cLen >= 0 && nLen >= 0 && cNames[cLen] == Names[nLen]) {
              if (level < 1) {
                level = 1;
                index = n;
              }
              cLen++;
              if (cNames[cLen] == Names[nLen+1]) {
                if (level < 2) {
                  level = 2;
                  index = n;
                }
                cLen++;
                if (nLen+2 < Names.Length && cNames[cLen] == Names[nLen+2]) {
                  return items[n];
                }
              }
            }
          }
          if (index >= 0) return items[index];
        }
        return generic;
      }
      /// <summary>
      /// Returns the index of the segment directly after "Devices" when that segment starts with
      /// "Class", otherwise -1. The first such pair wins.
      /// </summary>
      private static int _indexOfClassID(string[] array) {
        for (int n=0; n < array.Length; n++) 
          if (array[n] == "Devices")
            if (n < (array.Length-1) && array[n+1].StartsWith("Class"))
              return n+1;
        return -1;
      }
    }
    private class SectionViewers {
      private class viewer {
        public SectionCode Code;
        public List<UIView> Items = new List<UIView>();
        public UIView Generic = null;
        public viewer(SectionCode code,Type type) {
          Code = code;
          Add(type);
        }
        /// <summary>
        /// A type whose full name lacks "Devices.Class" replaces any earlier generic viewer, so the
        /// last one added wins. Every other type is appended as a device-specific candidate.
        /// </summary>
        public void Add(Type type) {
          ObjectIDAttribute[] attrs = type.GetCustomAttributes(typeof(ObjectIDAttribute),true) as ObjectIDAttribute[];
          UIView uiv = new UIView(type,(attrs.Length > 0 ? attrs[0].DbID : -1));
          if (type.FullName.Contains("Devices.Class") == false) Generic = uiv;
          else Items.Add(uiv);
        }
      };
      private List<viewer> items = new List<viewer>();
      public void Clear() {
        items.Clear();
      }
      /// <summary>
      /// Groups types by code: the first type for a code creates its entry, and later types are
      /// added to that entry.
      /// </summary>
      public void Add(SectionCode sCode,Type type) {
        viewer uiv = _findViewer(sCode);
        if (uiv != null) uiv.Add(type);
        else items.Add(new viewer(sCode,type));
      }
      /// <summary>
      /// Returns null only when nothing was registered for the code; otherwise it returns the best
      /// assembly match or the generic viewer.
      /// </summary>
      public UIView GetView(SectionCode sCode,IDeviceApplication pIApp) {
        viewer uiv = _findViewer(sCode);
        return (uiv != null ? UIView.FindAssemblyMatch(uiv.Generic,uiv.Items,pIApp) : null);
      }
      private viewer _findViewer(SectionCode sCode) {
        for (int n=0; n < items.Count; n++) 
          if (items[n].Code == sCode) return items[n];
        return null;
      }
    };
    /// <summary>
    /// Has the same structure as SectionViewers, but is keyed by ReportDocumentType.
    /// </summary>
    private class ReportViewers {
      private class viewer {
        public ReportDocumentType Code;
        public List<UIView> Items = new List<UIView>();
        public UIView Generic = null;
        public viewer(ReportDocumentType code,Type type) {
          Code = code;
          Add(type);
        }
        public void Add(Type type) {
          ObjectIDAttribute[] attrs = type.GetCustomAttributes(typeof(ObjectIDAttribute),true) as ObjectIDAttribute[];
          UIView uiv = new UIView(type,(attrs.Length > 0 ? attrs[0].DbID : -1));
          if (type.FullName.Contains("Devices.Class") == false) Generic = uiv;
          else Items.Add(uiv);
        }
      };
      private List<viewer> items = new List<viewer>();
      public void Clear() {
        items.Clear();
      }
      public void Add(ReportDocumentType rCode,Type type) {
        viewer uiv = _findViewer(rCode);
        if (uiv != null) uiv.Add(type);
        else items.Add(new viewer(rCode,type));
      }
      public UIView GetView(ReportDocumentType rCode,IDeviceApplication pIApp) {
        viewer uiv = _findViewer(rCode);
        return (uiv != null ? UIView.FindAssemblyMatch(uiv.Generic,uiv.Items,pIApp) : null);
      }
      private viewer _findViewer(ReportDocumentType rCode) {
        for (int n=0; n < items.Count; n++) 
          if (items[n].Code == rCode) return items[n];
        return null;
      }
    };
    /// <summary>
    /// Static registry shared by all calls. It stays empty until Initialize runs, so lookups made
    /// before then return null.
    /// </summary>
    private static SectionViewers sectionViewers = new SectionViewers();
    private static ReportViewers reportViewers = new ReportViewers();
    private static UIView _findViewerType(object code,IDeviceApplication iApp) {
      if (code is SectionCode) return sectionViewers.GetView((SectionCode)code,iApp);
      if (code is ReportDocumentType) return reportViewers.GetView((ReportDocumentType)code,iApp);
      return null;
    }
    /// <summary>
    /// Clears first so that repeated calls do not stack duplicate entries.
    /// </summary>
    public static void Initialize() {
      sectionViewers.Clear();
      reportViewers.Clear();
      Assembly asm = Assembly.GetEntryAssembly();
      string deskName = typeof(DeskContent).FullName;
      foreach (Type t in Service.SystemTypes) {
        Type pt = t;
        // Walks up the base-type chain until DeskContent is found by full name, stopping at Object
        // or a null base. Types that do not derive from DeskContent are skipped.
        do {
          if (pt.FullName == deskName) {
            SectionAttribute[] attrs = t.GetCustomAttributes(typeof(SectionAttribute),true) as SectionAttribute[];
            // Only the first code of each Section attribute is registered, whereas every code of
            // each Report attribute is registered.
            for (int i=0; i < attrs.Length; i++) sectionViewers.Add(attrs[i].Codes[0],t);
            ReportAttribute[] rAttrs = t.GetCustomAttributes(typeof(ReportAttribute),true) as ReportAttribute[];
            for (int j=0; j < rAttrs.Length; j++) 
              for (int k=0; k < rAttrs[j].Codes.Length; k++)
                reportViewers.Add(rAttrs[j].Codes[k],t);
            break;
          }
          pt = pt.BaseType;
        }
        while (pt != typeof(Object) && pt != null);
      }
    }
    public static void Shutdown() {
      sectionViewers.Clear();
      reportViewers.Clear();
    }
    /// <summary>
    /// Rebuilds the items between BeginUpdate and EndUpdate and sorts them into three groups. A
    /// group is attached to the control only if it received items, so a null application adds no
    /// groups.
    /// </summary>
    public static void LoadMenu(ListView ctrl,IDeviceApplication iApp) {
      ctrl.BeginUpdate();
      ctrl.Items.Clear();
      ListViewGroup svGroup = _createParentGroup(Language.Name(313,iApp));
      ListViewGroup ruGroup = _createParentGroup(Language.Name(314,iApp));
      ListViewGroup mlGroup = _createParentGroup(Language.Name(315,iApp));
      if (iApp != null) {
        List<IDeviceSection> sections = Utilities.LogicalLayout.GetTopDownSortedList(iApp);
        foreach (IDeviceSection section in sections) {
          bool bAdd = true;
          // Configuration sections are hidden when the user's permission for them is read-only.
          if (section.Classification == SectionClass.Configuration)
            bAdd = (Services.UserOptions.GetPermission(iApp,section.SectionID) != UserAccess.ReadOnly);
          if (bAdd) {
            // An InhibitEditorPage attribute always hides a section. An OptionalEditorPage
            // attribute defers to CanShowEditor, which CheckMenu re-evaluates later.
            if (section.GetType().GetCustomAttributes(typeof(InhibitEditorPageAttribute),false).Length != 0)
              bAdd = false;
            else if (section.GetType().GetCustomAttributes(typeof(OptionalEditorPageAttribute),false).Length != 0)
              bAdd = iApp.CanShowEditor(section.SectionID);
            if (bAdd) {
              UIView uiv = _findViewerType(section.SectionID,iApp);
              if (uiv != null) {
                // Support and configuration sections go to the first group and user reports to the
                // second. Of the result sections only Result_Analysis is shown, and other
                // classifications get no item.
                switch (section.Classification) {
                  case SectionClass.Support: _createChildItem(ctrl,svGroup,section,uiv); break;
                  case SectionClass.Configuration: _createChildItem(ctrl,svGroup,section,uiv); break;
                  case SectionClass.UserReport: _createChildItem(ctrl,ruGroup,section,uiv); break;
                  case SectionClass.Results:
                    if (section.SectionID == SectionCode.Result_Analysis) _createChildItem(ctrl,ruGroup,section,uiv); 
                    break;
                }
              }
            }
          }
        }
        // Fixed entries follow, each tagged with its code and labelled from the numeric text ID
        // given. The report entries depend on HasReportFormat and on other application state.
        _createChildItem(ctrl,mlGroup,SectionCode.Results_Core_System,316,iApp);
        _createChildItem(ctrl,mlGroup,SectionCode.OS_Sample_Data,317,iApp);
        _createChildItem(ctrl,mlGroup,SectionCode.OS_Diagnostics,318,iApp);
        if (iApp.HasReportFormat(ReportDocumentType.Calibration)) _createChildItem(ctrl,ruGroup,ReportDocumentType.Calibration,319,iApp);
        if (iApp.HasReportFormat(ReportDocumentType.Analysis)) _createChildItem(ctrl,ruGroup,ReportDocumentType.Analysis,320,iApp);
        if (iApp.Context != DeviceContext.InConcert0Stream 
          && iApp.HasReportFormat(ReportDocumentType.RawAnalysis)) _createChildItem(ctrl,ruGroup,ReportDocumentType.RawAnalysis,321,iApp);
        if (iApp[SectionCode.Setup_Archives_User] != null) 
          _createChildItem(ctrl,ruGroup,SectionCode.Result_UserArchive,322,iApp);
        _createChildItem(ctrl,ruGroup,ReportDocumentType.ChangeLog,541,iApp);
        if (iApp.Link.Class == DeviceClass.ClassE)
          _createChildItem(ctrl,ruGroup,ReportDocumentType.MaintenanceLog,708,iApp);
      }
      if (svGroup.Items.Count > 0) ctrl.Groups.Add(svGroup);
      if (ruGroup.Items.Count > 0) ctrl.Groups.Add(ruGroup);
      if (mlGroup.Items.Count > 0) ctrl.Groups.Add(mlGroup);
      ctrl.EndUpdate();      
    }
    /// <summary>
    /// Re-checks only sections that carry OptionalEditorPage: an item is added when the editor can
    /// now be shown and none exists, and removed when the editor can no longer be shown. This
    /// expects Groups[0] and Groups[1] to be the section and report groups in the order LoadMenu
    /// adds them.
    /// </summary>
    public static void CheckMenu(ListView ctrl,BasketDevice parent) {
      List<IDeviceSection> oSections = new List<IDeviceSection>();
      List<IDeviceSection> sections = Utilities.LogicalLayout.GetTopDownSortedList(parent.App);
      foreach (IDeviceSection section in sections) 
        if (section.GetType().GetCustomAttributes(typeof(OptionalEditorPageAttribute),false).Length != 0)
          oSections.Add(section);
      foreach (IDeviceSection section in oSections) {
        bool bShow = parent.App.CanShowEditor(section.SectionID);
        ListViewItem lvi = _findChildItem(ctrl,section.SectionID);
        if (bShow) {
          if (lvi == null) {
            UIView uiv = _findViewerType(section.SectionID,parent.App);
            if (uiv != null) {
              switch (section.Classification) {
                case SectionClass.Support: _createChildItem(ctrl,ctrl.Groups[0],section,uiv); break;
                case SectionClass.Configuration: _createChildItem(ctrl,ctrl.Groups[0],section,uiv); break;
                case SectionClass.UserReport: _createChildItem(ctrl,ctrl.Groups[1],section,uiv); break;
              }
            }
          }
        }
        else if (lvi != null) lvi.Remove();
      }
    }
    /// <summary>
    /// If a viewer for the code is already open among parent's child controls, it is shown instead
    /// of creating a second one. Diagnostics come from the application. Other viewers are created
    /// from the registered type, first with a constructor taking the parent and, if that throws,
    /// with a parameterless one followed by RegisterOwner. A failure there is posted through
    /// Program.PostException and null is returned.
    /// </summary>
    public static DeskContent LoadViewer(BasketDevice parent,object code) {
      DeskContent viewer = null;
      if (parent != null) {
        bool isSection = (code is SectionCode);
        if (isSection) viewer = _findLoadedViewer(parent,(SectionCode)code);
        else if (code is ReportDocumentType) viewer = _findLoadedViewer(parent,(ReportDocumentType)code);
        if (viewer != null) parent.ShowWindow(viewer);
        else {
          if (isSection && ((SectionCode)code) == SectionCode.OS_Diagnostics) {
            viewer = parent.App.GetDeviceDiagnostics();
            if (viewer != null) viewer.RegisterOwner(parent);
          }
          else {
            UIView uiv = _findViewerType(code,parent.App);
            if (uiv != null) {
              try { viewer = Activator.CreateInstance(uiv.T,new object[]{parent}) as DeskContent; }
              catch {
                try {
                  viewer = Activator.CreateInstance(uiv.T,null) as DeskContent;
                  viewer.RegisterOwner(parent);
                }
                catch (Exception exc) {
                  Program.PostException(exc,true);
                  return null;
                }
              }
            }
          }
          // The code is set on the viewer so that _findLoadedViewer finds it on the next call, and
          // a section viewer also gets the section object as its Tag. The viewer is then added,
          // docked to fill, run through the load, content-changed and language callbacks, and
          // shown.
          if (viewer != null) {
            if (isSection) {
              viewer.SectionCode = (SectionCode)code;
              viewer.Tag = parent.App[(SectionCode)code];
            }
            else viewer.ReportType = (ReportDocumentType)code;
            viewer.Visible = true;
            parent.Controls.Add(viewer);
            viewer.Dock = DockStyle.Fill;
            viewer.OnContentLoad();
            viewer.OnContentChanged(null);
            viewer.OnLanguageChange();
            parent.ShowWindow(viewer);
          }
        }
      }
      return viewer;
    }
    /// <summary>
    /// Returns the first DeskContent child whose SectionCode equals the code; the overload below
    /// does the same by ReportType.
    /// </summary>
    private static DeskContent _findLoadedViewer(Control parent,SectionCode code) {
      if (parent != null) {
        foreach (Control child in parent.Controls)
          if (child is DeskContent) 
            if (((DeskContent)child).SectionCode == code)
              return child as DeskContent;
      }
      return null;
    }
    private static DeskContent _findLoadedViewer(Control parent,ReportDocumentType code) {
      if (parent != null) {
        foreach (Control child in parent.Controls)
          if (child is DeskContent)
            if (((DeskContent)child).ReportType == code)
              return child as DeskContent;
      }
      return null;
    }

    /// <summary>
    /// Name is the title with trailing spaces removed.
    /// </summary>
    private static ListViewGroup _createParentGroup(string title) {
      ListViewGroup group = new ListViewGroup(title);
      group.Header = title;
      group.Name = title.TrimEnd(' ');
      return group;
    }
    private static void _createChildItem(ListView lv,ListViewGroup parent,object id,int dbId,IDeviceApplication iApp) {
      ListViewItem lvi = new ListViewItem(Language.Name(dbId,iApp));
      lvi.ToolTipText = Language.Desc(dbId,iApp);
      lvi.Tag = id;
      lvi.Group = parent;
      lv.Items.Add(lvi);
    }
    /// <summary>
    /// Text starts as section.ToString(). When the view's text ID is -1, the section type's own
    /// ObjectIDAttribute is used instead, and once an ID is found the localized name and
    /// description replace the text.
    /// </summary>
    private static void _createChildItem(ListView lv,ListViewGroup parent,IDeviceSection section,UIView view) {
      string name = section.ToString();
      ListViewItem lvi = new ListViewItem(name);
      lvi.Tag = section.SectionID;
      lvi.Group = parent;
      lv.Items.Add(lvi);
      int langID = view.LanguageID;
      if (langID < 0) {
        object[] attrs = section.GetType().GetCustomAttributes(typeof(ObjectIDAttribute),true);
        if (attrs.Length > 0) langID = ((ObjectIDAttribute)attrs[0]).DbID;
      }
      if (langID >= 0) {
        lvi.Text = Language.Name(langID,section.App);
        lvi.ToolTipText = Language.Desc(langID,section.App);
      }
    }
    /// <summary>
    /// Searches every group, casting each tag to SectionCode, and returns the first item whose tag
    /// matches, or null.
    /// </summary>
    private static ListViewItem _findChildItem(ListView lv,SectionCode sCode) {
      foreach (ListViewGroup group in lv.Groups) {
        for (int n=0; n < group.Items.Count; n++) {
          SectionCode check = (SectionCode)group.Items[n].Tag;
          if (check == sCode) return group.Items[n];
        }
      }
      return null;
    }
  }
}
