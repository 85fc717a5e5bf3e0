/*
 * Shows each hybrid analysis of the device on its own tab. Each view is a UserControlAnalysis
 * built by the _getView handler, which is registered with sectionTab1 in OnLoad. A general (null)
 * change, or a change to the analyses array, reloads the whole tab set. Other relevant changes,
 * updates, language switches and commits are passed down to every tab holding an analysis view.
 * Whether the variable database is shown follows the selected tab's lockout state, unless a parent
 * DeskContent decides.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Analyses)]
    internal class FormAnalyses : DeskContent
    {
        private SectionTab sectionTab1;

        private System.ComponentModel.IContainer components = null;

        public FormAnalyses()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // From this point sectionTab1 uses _getView to build the control for a page.
            sectionTab1.RegisterHandler(_getView);
        }

        /// <summary>
        /// True only when the selected tab's first control is a UserControlAnalysis with
        /// IsLockoutShowing set. No selection, an empty tab or any other control gives false.
        /// </summary>
        public bool ShouldShowVariableDatabase
        {
            get
            {
                TabPage iTab = sectionTab1.SelectedTab;
                if (iTab != null && iTab.Controls.Count > 0)
                {
                    UserControlAnalysis pIView = iTab == null ? null : iTab.Controls[0] as UserControlAnalysis;
                    return pIView == null ? false : pIView.IsLockoutShowing;
                }
                return false;
            }
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object means a general change, and both that case and an array in this
            // section reload every tab from the analyses array. The cast is direct, so a missing
            // or differently typed section throws here.
            if (pIObj == null || (pIObj.IsArray && pIObj.Section.SectionID == SectionCode.Setup_Analyses))
                sectionTab1.OnContentLoad(((IHybridAnalyses)DeviceApp[SectionCode.Setup_Analyses]).Array);
            else
            {
                // Only objects from the listed sections reach the tab views; changes from other
                // sections are dropped. Setup_Analyses is listed for its non-array objects.
                switch (pIObj.Section.SectionID)
                {
                    case SectionCode.Setup_Pivot_Table:
                    case SectionCode.Setup_Discrete_Output:
                    case SectionCode.Setup_Streams:
                    case SectionCode.Setup_Monitored_Events:
                    case SectionCode.Setup_Events_Analysis:
                    case SectionCode.Archive_Calibration_Tables:
                    case SectionCode.Setup_Analyses:
                        foreach (TabPage iTab in sectionTab1.TabPages)
                            if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlAnalysis) ((UserControlAnalysis)iTab.Controls[0]).OnContentChanged(pIObj);
                        break;
                }
            }
        }

        public override void OnContentUpdate(object sender, IDeviceObject pIObj)
        {
            // Updates raised by this form itself are skipped so they are not fed back into its own
            // tabs.
            if (this != sender)
            {
                foreach (TabPage iTab in sectionTab1.TabPages)
                    if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlAnalysis) ((UserControlAnalysis)iTab.Controls[0]).OnContentUpdate(sender, pIObj);
            }
        }

        public override void OnLanguageChange()
        {
            foreach (TabPage iTab in sectionTab1.TabPages)
                if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlAnalysis)
                    ((UserControlAnalysis)iTab.Controls[0]).OnLanguageChange();
        }

        public override void OnContentCommit()
        {
            // The base commit runs first, then each tab's analysis view commits its own edits.
            base.OnContentCommit();
            foreach (TabPage iTab in sectionTab1.TabPages)
                if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlAnalysis) ((UserControlAnalysis)iTab.Controls[0]).OnContentCommit();
        }

        public override void OnPrepareShow()
        {
            // When nested in another DeskContent, the parent decides what is shown, so the
            // selected tab here is not consulted.
            if (Parent is DeskContent)
                ((DeskContent)Parent).OnPrepareShow();
            else
            {
                TabPage iTab = sectionTab1.SelectedTab;
                UserControlAnalysis pIView = (iTab == null || iTab.Controls.Count == 0) ? null : iTab.Controls[0] as UserControlAnalysis;
                // A lockout view shows only lockout variables; any other analysis view hides the
                // database. A tab with no analysis view leaves the setting unchanged.
                if (pIView != null) SetVariableDatabaseVisible(pIView.IsLockoutShowing ? DatabaseDisplayStyle.LockoutOnly : DatabaseDisplayStyle.None);
            }
        }

        public override string ToString()
        {
            return Language.Name(504, DeviceApp);
        }

        /// <summary>
        /// Returns null when pageIndex is outside 0..Count-1 or the mapped object is not an
        /// IHybridAnalysis. For a name "3", the tab text is "#3" followed by two spaces. The
        /// control is placed on its tab before it is loaded.
        /// </summary>
        private Control _getView(TabControl tCtrl, int pageIndex, IDeviceArray pIArray)
        {
            if (pageIndex >= 0 && pageIndex < pIArray.Count)
            {
                IHybridAnalysis pIHybrid = pIArray.GetMappedObject(pageIndex) as IHybridAnalysis;
                if (pIHybrid != null)
                {
                    UserControlAnalysis pControl = new UserControlAnalysis(this);
                    MediaControl.AddTab(tCtrl, pControl, string.Format("#{0}  ", pIHybrid.Name));
                    pControl.OnContentLoad(pIHybrid);
                    return pControl;
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sectionTab1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionTab();
            this.sectionTab1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sectionTab1
            // 
            this.sectionTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionTab1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.sectionTab1.Location = new System.Drawing.Point(0, 0);
            this.sectionTab1.Name = "sectionTab1";
            this.sectionTab1.SelectedIndex = 0;
            this.sectionTab1.Size = new System.Drawing.Size(771, 770);
            this.sectionTab1.TabIndex = 0;
            // 
            // FormProcedures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.sectionTab1);
            this.Name = "FormProcedures";
            this.Size = new System.Drawing.Size(771, 770);
            this.sectionTab1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
