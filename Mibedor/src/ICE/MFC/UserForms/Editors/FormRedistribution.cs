/*
 * Shows each fractional distribution group of the redistribution section on its own tab, numbered
 * from 1. Views are created on demand by the _getView handler registered in OnLoad. A null change
 * clears the tabs and reloads them, and an array change in this section reloads without clearing
 * first. Every other change, and each commit, goes to each tab's UserControlRedistribution.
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
    [Section(SectionCode.Setup_Redistributions)]
    class FormRedistribution : DeskContent
    {
        private SectionTab sectionTab1;
        private System.ComponentModel.IContainer components = null;

        public FormRedistribution()
        {
            InitializeComponent();
        }

        public FormRedistribution(IFractionalDistributions table)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            sectionTab1.RegisterHandler(_getView);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            if (pIObj == null || (pIObj.IsArray && pIObj.Section.SectionID == SectionCode.Setup_Redistributions))
            {
                // Only a general change wipes the existing pages before the reload; an array
                // change reloads over them.
                if (pIObj == null) sectionTab1.TabPages.Clear();
                // The cast is direct, so a missing or differently typed section throws.
                sectionTab1.OnContentLoad(((IFractionalDistributions)DeviceApp[SectionCode.Setup_Redistributions]).Array);
            }
            else
            {
                // Changes from any other section are sent to every redistribution view, which
                // decides what applies to it.
                foreach (TabPage iTab in sectionTab1.TabPages)
                    if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlRedistribution) ((UserControlRedistribution)iTab.Controls[0]).OnContentChanged(pIObj);
            }
        }

        public override void OnContentCommit()
        {
            // The base commit runs first, then each view commits its own group.
            base.OnContentCommit();
            foreach (TabPage iTab in sectionTab1.TabPages)
                if (iTab.Controls.Count > 0 && iTab.Controls[0] is UserControlRedistribution) ((UserControlRedistribution)iTab.Controls[0]).OnContentCommit();
        }

        /// <summary>
        /// Reads the group from the device's redistribution section, not from iArray. A missing
        /// section, an index outside the array, or a null group returns null. Page index 0 gets the
        /// tab text "# 1".
        /// </summary>
        private Control _getView(TabControl tCtrl, int pageIndex, IDeviceArray iArray)
        {
            IFractionalDistributions pTable = DeviceApp[SectionCode.Setup_Redistributions] as IFractionalDistributions;
            if (pTable != null && pageIndex >= 0 && pageIndex < pTable.Array.Count)
            {
                IFractionalDistributionGroup pIGroup = pTable.Array[pageIndex];
                if (pIGroup != null)
                {
                    UserControlRedistribution pView = new UserControlRedistribution(pIGroup);
                    MediaControl.AddTab(tCtrl, pView, string.Format("# {0}", pageIndex + 1));
                    // The view is loaded right after its tab is added, so the page shows the
                    // group's data as soon as it appears.
                    pView.OnContentChanged(pIGroup);
                    return pView;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return Language.Name(605);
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
            this.SuspendLayout();
            // 
            // sectionTab1
            // 
            this.sectionTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionTab1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.sectionTab1.Location = new System.Drawing.Point(0, 0);
            this.sectionTab1.Name = "sectionTab1";
            this.sectionTab1.Padding = new System.Drawing.Point(18, 0);
            this.sectionTab1.SelectedIndex = 0;
            this.sectionTab1.Size = new System.Drawing.Size(699, 479);
            this.sectionTab1.TabIndex = 0;
            // 
            // FormRedistribution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionTab1);
            this.Name = "FormRedistribution";
            this.Size = new System.Drawing.Size(699, 479);
            this.ResumeLayout(false);

        }
    }
}
