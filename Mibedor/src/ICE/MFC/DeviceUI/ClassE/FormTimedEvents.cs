/*
 * Shows the timed event tables of the events analysis section as tabs, with one grid page for each
 * table. When device content changes, OnContentChanged reloads the tab control from the section's
 * table list. After an edit to analysis ticks, it also re-sorts the table that owns the edited
 * object. The tab control asks _getView for each page's grid, and _getView builds it from the
 * table at that page index.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// The Section attribute ties this screen to the same SectionCode it reads its tables from.
    /// </summary>
    [Section(SectionCode.Setup_Events_Analysis)]
    class FormTimedEvents : Mibedor.ICE.MFC.Desktop.DeskContent
    {
        Mibedor.ICE.MFC.Decorations.Geometrics.SectionTab sectionTab1;
        System.Windows.Forms.TabPage tabPage1;

        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormTimedEvents()
        {
            // This must run before RegisterHandler, because sectionTab1 is only created inside
            // InitializeComponent.
            InitializeComponent();
            // SectionTab calls _getView to build each tab's content on demand.
            sectionTab1.RegisterHandler(new SectionTab.OnGetViewer(_getView));
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            ITimedEventTables iTables = DeviceApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            sectionTab1.OnContentLoad(iTables.Tables);

            // A ticks edit can change row order, so walk up to the owning table and re-sort it by
            // time.
            if (pIObj is DTAnalysisTicks15 && pIObj.Section.SectionID == SectionCode.Setup_Events_Analysis)
            {
                IDeviceObject iObj = pIObj.Parent;
                // The walk stops at the first ITimedEventTable ancestor; if the parent chain ends
                // without one, nothing is sorted.
                while (iObj != null && !(iObj is ITimedEventTable)) { iObj = iObj.Parent; }
                if(iObj != null)((ITimedEventTable)iObj).SortByTime();
            }
            // Base handling runs only after the reload and any re-sort.
            base.OnContentChanged(pIObj);
        }

        private Control _getView(TabControl tCtrl, int pageIndex, IDeviceArray iArray)
        {
            // The tables are looked up again on every call, so each page is built from the current
            // list.
            ITimedEventTables iTables = DeviceApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;

            // An out-of-range page or a missing table yields null instead of a grid.
            if (iTables != null && pageIndex >= 0 && pageIndex < iTables.Tables.Count)
            {
                ITimedEventTable iTable = iTables.Tables[pageIndex];
                if (iTable != null)
                {
                    SectionGrid sectionGrid = new SectionGrid();
                    // Tab captions are 1-based, so page 0 shows "# 1".
                    MediaControl.AddTab(tCtrl, sectionGrid, string.Format("# {0}", pageIndex + 1));
                    // The grid is attached to tCtrl before its rows are loaded from the table's
                    // Events.
                    sectionGrid.OnContentLoad(iTable.Events);
                    return sectionGrid;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return Language.Name(SectionCode.Setup_Events_Analysis, DeviceApp);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single placeholder tabPage1 and pauses layout until all controls are
        /// configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionTab1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionTab();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.sectionTab1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sectionTab1
            // 
            this.sectionTab1.Controls.Add(this.tabPage1);
            this.sectionTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionTab1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.sectionTab1.Location = new System.Drawing.Point(0, 0);
            this.sectionTab1.Name = "sectionTab1";
            this.sectionTab1.Padding = new System.Drawing.Point(18, 0);
            this.sectionTab1.SelectedIndex = 0;
            this.sectionTab1.Size = new System.Drawing.Size(573, 499);
            this.sectionTab1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 20);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(565, 475);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // FormTimedEvents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionTab1);
            this.Name = "FormTimedEvents";
            this.Size = new System.Drawing.Size(573, 499);
            this.sectionTab1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
