/*
 * Shows each archive calibration table as its own tab above an analyses editor, followed by a
 * redistribution tab and, while more tables are allowed, a "+" tab. OnContentChanged rebuilds all
 * tabs from the device application's calibration-table section when it gets null or a
 * calibration-tables object, and otherwise forwards the change to every calibration-table tab.
 * Clicks on the owner-drawn tab strip create a table through a tab with no child controls, or
 * delete one through a square at the right end of its tab. enumerateTabPages then renumbers the
 * tabs and adds or drops the "+" tab. The isLoading flag is set during rebuilds and click
 * handling, and tabControl1_MouseDown ignores clicks while it is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Editors;
namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// The same section code is used throughout the class to look up the tables object in
    /// DeviceApp.
    /// </summary>
    [Section(SectionCode.Archive_Calibration_Tables)]
    internal class FormCalibrationTables : Desktop.DeskContent
    {
        #region Members
        /// <summary>
        /// Stays true until the first OnContentChanged finishes, so the first rebuild selects tab 0
        /// instead of keeping a SelectedIndex from tabs that do not exist yet.
        /// </summary>
        bool                            isInitialLoad = true;
        /// <summary>
        /// Set while tabs are rebuilt or a click is handled; tabControl1_MouseDown does nothing
        /// while it is true.
        /// </summary>
        bool                            isLoading = false;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Splitter splitter1;
        private FormAnalyses formAnalyses1;
        /// <summary>
        /// Holds the redistribution form that sits in its own tab, so the next rebuild can pass it
        /// to RemoveChild before _addPage registers a new one with AddChild.
        /// </summary>
        FormRedistribution              rDist = null;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        public FormCalibrationTables()
        {
            InitializeComponent();

            // redistribution
            tabControl1.TabPages.Clear();
        }
        #endregion
        #region Form overrides
        /// <summary>
        /// Null or a calibration-tables object rebuilds every tab; any other object goes only to
        /// the calibration-table pages. The base implementation runs last in both cases.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            isLoading = true;

            // remember selected index
            int lastIndex = isInitialLoad ? 0 : tabControl1.SelectedIndex;

            if (pIObj == null || pIObj is IHybridMoleComponentCalTables)
            {
                // re populate
                tabControl1.TabPages.Clear();

                // Pairs with AddChild in _addPage, so each rebuild takes the previous
                // redistribution form out before its replacement is added.
                if (rDist != null) RemoveChild(rDist);

                // create a tab page for each archive cal table
                IHybridMoleComponentCalTables
                    iTables = DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

                // The collection was just cleared, so when _addPage runs for index i it holds
                // exactly i pages, and each table page is appended in order.
                for (int i = 0; i < iTables.TablesCount; i++ )
                    _addPage(i);

                // redistribution?
                rDist = _addPage(DeviceApp[SectionCode.Setup_Redistributions] as IFractionalDistributions);

                // Appends the "+" page unless the table count has already reached its maximum.
                enumerateTabPages();

                // restore selected index
                try
                {
                    // The remembered index may not fit the rebuilt page set; any exception from
                    // setting it is ignored.
                    tabControl1.SelectedIndex = lastIndex;
                }
                catch
                {
                    // swallow for now
                }
            }
            else
            {
                // forward to tabs
                foreach (TabPage tab in tabControl1.TabPages)
                    if(tab is TabPageCalibrationTables)
                        (tab as TabPageCalibrationTables).OnContentChanged(pIObj);
            }

            isInitialLoad = false;
            isLoading = false;

            base.OnContentChanged(pIObj);
        }

        /// <summary>
        /// Acts only when the selected index is between 0 and the second-to-last tab. A
        /// calibration-table page is called directly; any other page is called through its first
        /// child control, if that control is a FormRedistribution. With pages [Table #1, Table #2,
        /// redistribution, +], indexes 0 to 2 qualify and index 3 does not.
        /// </summary>
        public override void OnPrepareShow()
        {
            if (tabControl1.SelectedIndex >= 0 && tabControl1.SelectedIndex < tabControl1.TabPages.Count - 1)
            {
                if (tabControl1.SelectedTab is TabPageCalibrationTables)
                    (tabControl1.SelectedTab as TabPageCalibrationTables).OnPrepareShow();
                else if (tabControl1.SelectedTab.Controls.Count > 0)
                {
                    FormRedistribution form = tabControl1.SelectedTab.Controls[0] as FormRedistribution;
                    if (form != null) form.OnPrepareShow();
                }
            }
        }
        #endregion
        #region Public Interface
        /// <summary>
        /// Reads the setting straight from the embedded analyses editor.
        /// </summary>
        public bool ShouldShowVariableDatabase
        {
            get { return formAnalyses1.ShouldShowVariableDatabase; }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// The label is one-based, so index 0 shows "Table #1". If pages already exist past that
        /// position, the page is inserted there, ahead of the redistribution and "+" pages. For
        /// example, with pages [T1, T2, redistribution, +] and tableIndex 2, the count 4 exceeds 2,
        /// so the result is [T1, T2, T3, redistribution, +].
        /// </summary>
        private void _addPage               (int tableIndex)
        {
            TabPageCalibrationTables
            page = new TabPageCalibrationTables(this, tableIndex);

            page.Text = MediaControl.GetTabText(string.Format("Table #{0}", tableIndex + 1));
            if (tabControl1.TabPages.Count > tableIndex)
                tabControl1.TabPages.Insert(tableIndex, page);
            else
                tabControl1.TabPages.Add(page);

            page.OnContentChanged(null);
        }
        /// <summary>
        /// Wraps the redistribution editor in a fill-docked page appended after the table pages,
        /// registers it with AddChild, and returns it so OnContentChanged can keep it in rDist.
        /// </summary>
        private FormRedistribution _addPage (IFractionalDistributions table)
        {
            FormRedistribution form = new FormRedistribution(table);
            AddChild(form);

            form.Location = new Point(0, 0);
            form.Size = new Size(100, 100);
            form.Dock = DockStyle.Fill;
            form.Visible = true;

            // The page's Tag is later set to the distributions object, which lets
            // tabControl1_DrawItem pick the redistribution style for this page.
            TabPage page = new TabPage(MediaControl.GetTabText(Language.Name(605)));
            page.Controls.Add(form);
            tabControl1.TabPages.Add(page);

            // for custom draw
            page.Tag = table;

            return form;
        }
        #endregion
        #region Form Events
        /// <summary>
        /// The caption comes from the localized name lookup, using the device application.
        /// </summary>
        public override string ToString()
        {
            return Language.Name(369, DeviceApp);
        }

        /// <summary>
        /// Raised for every tab because the control is owner-drawn. Pages with no child controls
        /// are drawn with the first flag set. Pages whose Tag is the distributions object get the
        /// extra flag. All other pages are drawn as plain table tabs, and indexes past the page
        /// count are skipped.
        /// </summary>
        private void tabControl1_DrawItem   (object sender, DrawItemEventArgs e)
        {
            if (e.Index < tabControl1.TabPages.Count)
            {
                if (tabControl1.TabPages[e.Index].Controls.Count == 0)
                    MediaControl.OnDrawTabItem(e, tabControl1, true);
                else
                    // redistribution
                    if(tabControl1.TabPages[e.Index].Tag is IFractionalDistributions)
                        MediaControl.OnDrawTabItem(e, tabControl1, false, true);
                    else
                        MediaControl.OnDrawTabItem(e, tabControl1, false, false);
            }
        }
        /// <summary>
        /// On a left click, handles only the first tab whose rectangle contains the pointer, then
        /// renumbers the tabs, refreshes the selected page and stops searching.
        /// </summary>
        private void tabControl1_MouseDown  (object sender, MouseEventArgs e)
        {
            if (!isLoading && e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < tabControl1.TabCount; i++)
                {
                    if (tabControl1.GetTabRect(i).Contains(e.Location))
                    {
                        isLoading = true;

                        // A page with no child controls, which is how the "+" page is built,
                        // creates a table on the device object. Its tab is then inserted at the
                        // new last table index.
                        if (tabControl1.TabPages[i].Controls.Count == 0)
                        {
                            // create a new cal table
                            IHybridMoleComponentCalTables
                            iTables = DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                            iTables.CreateNewCalTable(false);

                            // add it as a tab
                            int newPageID = iTables.TablesCount - 1;
                            _addPage(newPageID);

                            // The new table index is also its tab position, because table pages
                            // come before every other page.
                            tabControl1.SelectedIndex = newPageID;

                            // default calibration ID 
                            iTables.App.Update(this, iTables);
                        }
                        else if(tabControl1.TabPages[i] is TabPageCalibrationTables)
                        {
                            // delete on right
                            Rectangle
                            rect = tabControl1.GetTabRect(i);
                            // The delete zone is a square at the right end of the tab, as wide as
                            // the tab is tall. For a tab spanning X 100 to 180 with height 20,
                            // clicks at X 160 or more delete.
                            int left = rect.Right - rect.Height;

                            if (e.X >= left)
                            {
                                IHybridMoleComponentCalTables
                                iTables = DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                                // The last remaining table is never deleted. The tab index i is
                                // used as the table index because table pages come first.
                                if (iTables.TablesCount > 1)
                                {
                                    iTables.DeleteCalTable(i);
                                    tabControl1.TabPages.RemoveAt(i);

                                    enumerateTabPages();
                                }
                            }
                        }
                        
                        isLoading = false;
                        // Runs after either branch, so the "+" page is added or dropped to match
                        // the new table count.
                        enumerateTabPages();
                        OnPrepareShow();
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Names every calibration-table page by its position and counts the plain pages with no
        /// controls as the "+" page. At TablesCountMax, if such a page exists, the last page is
        /// removed, since the "+" page is appended with Add after the others. Below the maximum, a
        /// "+" page is appended only if none exists.
        /// </summary>
        private void enumerateTabPages()
        {
            IHybridMoleComponentCalTables
            iTables = DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

            bool maxTables = iTables.TablesCount >= iTables.TablesCountMax;
            bool hasPlus = false;

            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TabPage
                page = tabControl1.TabPages[i];

                if (page is TabPageCalibrationTables)
                {
                    // enumerate normal pages
                    page.Text = MediaControl.GetTabText(string.Format("Table #{0}", i + 1));
                }
                else if (page.Controls.Count == 0)
                    hasPlus = true;
            }

            if (maxTables)
            {
                if (hasPlus)
                    tabControl1.TabPages.RemoveAt(tabControl1.TabPages.Count - 1);
            }
            else
            {
                if (!hasPlus)
                    tabControl1.TabPages.Add(MediaControl.GetTabText("+"));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs in reverse add order: tabControl1, added last, takes the top, the splitter
        /// sits below it and formAnalyses1 fills the rest. OwnerDrawFixed makes the control raise
        /// DrawItem for each tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.formAnalyses1 = new Mibedor.ICE.MFC.UserForms.Editors.FormAnalyses();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(945, 353);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            this.tabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseDown);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 353);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(945, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // formAnalyses1
            // 
            this.formAnalyses1.BackColor = System.Drawing.Color.Silver;
            this.formAnalyses1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formAnalyses1.Location = new System.Drawing.Point(0, 356);
            this.formAnalyses1.Name = "formAnalyses1";
            this.formAnalyses1.Parameters = "";
            this.formAnalyses1.Size = new System.Drawing.Size(945, 343);
            this.formAnalyses1.TabIndex = 2;
            // 
            // FormCalibrationTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.formAnalyses1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormCalibrationTables";
            this.Size = new System.Drawing.Size(945, 699);
            this.ResumeLayout(false);
        }

    }
}
