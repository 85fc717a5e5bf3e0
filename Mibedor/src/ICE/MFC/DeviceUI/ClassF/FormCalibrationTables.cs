/*
 * Shows one tab per calibration table, then a redistribution tab, then an empty '+' tab while the
 * table limit is not reached. A splitter separates the tabs from an analyses pane below them.
 * OnContentChanged rebuilds the tab set from the calibration-table section and restores the
 * previous selection; other content changes go only to the existing table pages. Clicking the '+'
 * tab creates a table, and clicking the right end of a table tab deletes one; the tabs are then
 * renumbered. A page with no child controls is treated as the '+' tab when drawing and when
 * handling clicks.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Editors;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
    [Section(SectionCode.Archive_Calibration_Tables)]
    class FormCalibrationTables : Mibedor.ICE.MFC.Desktop.DeskContent
    {
        #region  V A R S

        /// <summary>
        /// Set until the first OnContentChanged finishes, so the first build selects index 0
        /// instead of reading a selection from the empty tab control.
        /// </summary>
        private bool isInitialLoad = true;
        /// <summary>
        /// Set while the tabs are rebuilt or a click is being handled; tabControl1_MouseDown
        /// ignores clicks while it is set.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Redistribution form hosted in the tab that follows the table tabs; it is kept so the
        /// next rebuild can call RemoveChild on it before creating a new one.
        /// </summary>
        private FormRedistribution rDist = null;

        #endregion

        #region Visuals

        private TabControl tabControl1;
        private Splitter splitter1;
        private FormAnalyses formAnalyses1;

        #endregion

        #region <<  Construction  >>

        public FormCalibrationTables()
        {
            InitializeComponent();
            tabControl1.TabPages.Clear();
        }

        #endregion

        #region Interface

        public override void OnContentChanged(Mibedor.Devices.IDeviceObject pIObj)
        {
            isLoading = true;
            // Later rebuilds remember the current position so the same tab index can be selected
            // again after every page is recreated.
            int sel = isInitialLoad ? 0 : tabControl1.SelectedIndex;

            // A null object or a calibration-table change rebuilds every tab; any other change is
            // only passed on to the existing table pages.
            if (pIObj == null || pIObj is Mibedor.Devices.IHybridMoleComponentCalTables)
            {
                tabControl1.TabPages.Clear();
                if (rDist != null) { RemoveChild(rDist); }
                Mibedor.Devices.IHybridMoleComponentCalTables cal = DeviceApp[SectionCode.Archive_Calibration_Tables] as Mibedor.Devices.IHybridMoleComponentCalTables;
                // The pages were just cleared, so each table page is appended at its own index,
                // giving tabs 0 to TablesCount-1 before the redistribution tab.
                for (int i = 0; i < cal.TablesCount; i++) _addPage(i);
                rDist = _addPage(DeviceApp[SectionCode.Setup_Redistributions] as Mibedor.Devices.IFractionalDistributions);
                enumerateTabPages();
                // If the remembered index cannot be applied, the exception is swallowed and the
                // selection produced by the rebuild is kept.
                try { tabControl1.SelectedIndex = sel; } catch { }
            }
            else foreach (TabPage tabPage in tabControl1.TabPages) if (tabPage is TabPageCalibrationTables) ((TabPageCalibrationTables)tabPage).OnContentChanged(pIObj);

            isInitialLoad = false;
            isLoading = false;
            base.OnContentChanged(pIObj);
        }

        public override void OnPrepareShow()
        {
            // The last tab is excluded; below TablesCountMax that is the '+' tab, which holds no
            // controls.
            if (tabControl1.SelectedIndex >= 0 && tabControl1.SelectedIndex < tabControl1.TabPages.Count - 1)
            {
                if (tabControl1.SelectedTab is TabPageCalibrationTables)
                    ((TabPageCalibrationTables)tabControl1.SelectedTab).OnPrepareShow();
                else if (tabControl1.SelectedTab.Controls.Count > 0)
                {
                    // The redistribution tab is a plain TabPage whose first control is the
                    // FormRedistribution added by the second _addPage overload.
                    FormRedistribution redistForm = tabControl1.SelectedTab.Controls[0] as FormRedistribution;
                    if (redistForm != null)
                        redistForm.OnPrepareShow();
                }
            }
        }

        public bool ShouldShowVariableDatabase
        {
            get { return formAnalyses1.ShouldShowVariableDatabase; }
        }

        /// <summary>
        /// Titles are 1-based, so table index 0 becomes "Table #1".
        /// </summary>
        private void _addPage(int tableIndex)
        {
            TabPageCalibrationTables tabPage = new TabPageCalibrationTables(this, tableIndex);
            tabPage.Text = MediaControl.GetTabText(String.Format("Table #{0}", tableIndex + 1));

            // Inserting at the table index keeps table tabs ahead of the redistribution and '+'
            // tabs: with pages [Table #1, Table #2, redistribution, +], new index 2 goes to
            // position 2, before the redistribution tab.
            if (tabControl1.TabPages.Count > tableIndex)
                tabControl1.TabPages.Insert(tableIndex, tabPage);
            else tabControl1.TabPages.Add(tabPage);
            tabPage.OnContentChanged(null);
        }

        private FormRedistribution _addPage(IFractionalDistributions table)
        {
            FormRedistribution child = new FormRedistribution(table);
            // Registered as a child so the next rebuild can detach it with RemoveChild.
            AddChild(child);
            child.Location = new System.Drawing.Point(0, 0);
            child.Size = new System.Drawing.Size(100, 100);
            child.Dock = DockStyle.Fill;
            child.Visible = true;

            TabPage pg = new TabPage(MediaControl.GetTabText(Language.Name(605)));
            pg.Controls.Add(child);
            tabControl1.TabPages.Add(pg);
            // The tag lets tabControl1_DrawItem draw this page in the redistribution style.
            pg.Tag = table;

            return child;
        }

        #endregion

        /// <summary>
        /// Localized to client.
        /// </summary>
        public override string ToString()
        {
            // localize section name
            return Language.Name(369, DeviceApp);
        }

        #region  E V E N T S

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < tabControl1.TabPages.Count)
            {
                // A page without controls is drawn as the '+' tab; other pages pass a last
                // argument telling whether the page holds the redistribution table.
                if (tabControl1.TabPages[e.Index].Controls.Count == 0)
                    MediaControl.OnDrawTabItem(e, tabControl1, true);
                else
                {
                    if (tabControl1.TabPages[e.Index].Tag is IFractionalDistributions)
                        MediaControl.OnDrawTabItem(e, tabControl1, false, true);
                    else
                        MediaControl.OnDrawTabItem(e, tabControl1, false, false);
                }
            }
        }

        private void tabControl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!isLoading && e.Button == MouseButtons.Left)
            {
                // Hit-tests each tab rectangle against the click point; only the first match is
                // handled because of the break.
                for (int i = 0; i < tabControl1.TabCount; i++)
                {
                    if (tabControl1.GetTabRect(i).Contains(e.Location))
                    {
                        isLoading = true;
                        // Clicking the '+' tab creates a table, inserts its tab before the
                        // redistribution tab, selects it and reports the change through
                        // App.Update.
                        if (tabControl1.TabPages[i].Controls.Count == 0)
                        {
                            Mibedor.Devices.IHybridMoleComponentCalTables range0 = DeviceApp[SectionCode.Archive_Calibration_Tables] as Mibedor.Devices.IHybridMoleComponentCalTables;
                            range0.CreateNewCalTable(false);
                            int r = range0.TablesCount - 1;
                            _addPage(r);
                            tabControl1.SelectedIndex = r;
                            range0.App.Update(this, range0);
                        }
                        else if (tabControl1.TabPages[i] is TabPageCalibrationTables)
                        {
                            // are we clicking the close button?
                            System.Drawing.Rectangle rc = tabControl1.GetTabRect(i);
                            // The close area is a square at the right end of the tab, as wide as
                            // the tab is tall: a tab with Right 200 and Height 20 closes on clicks
                            // where X is 180 or more.
                            int x_Close = rc.Right - rc.Height;
                            if (e.X >= x_Close)
                            {
                                Mibedor.Devices.IHybridMoleComponentCalTables range0 = DeviceApp[SectionCode.Archive_Calibration_Tables] as Mibedor.Devices.IHybridMoleComponentCalTables;
                                // The last remaining table cannot be deleted; the tab index is
                                // used as the table index because table tabs come first.
                                if (range0.TablesCount > 1)
                                {
                                    range0.DeleteCalTable(i);
                                    tabControl1.TabPages.RemoveAt(i);
                                    enumerateTabPages();
                                }
                            }
                        }
                        isLoading = false;
                        // Renumbers the tabs and adds or removes the '+' tab to match the new
                        // table count, then prepares the selected page.
                        enumerateTabPages();
                        OnPrepareShow();
                        break;
                    }
                }
            }
        }

        #endregion

        private void enumerateTabPages()
        {
            // statement is true if there is an emtpy tab page at the end
            Mibedor.Devices.IHybridMoleComponentCalTables range = DeviceApp[SectionCode.Archive_Calibration_Tables] as Mibedor.Devices.IHybridMoleComponentCalTables;
            // At the maximum the '+' tab must go; below it a '+' tab must exist. With
            // TablesCountMax 4, creating the fourth table drops the '+' tab, and deleting one adds
            // it back.
            bool isMax = range.TablesCount >= range.TablesCountMax;
            bool isEmpty = false;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TabPage tab = tabControl1.TabPages[i];
                // Table tabs are titled by position, so deleting a table renumbers every later
                // table tab.
                if (tab is TabPageCalibrationTables)
                    tab.Text = MediaControl.GetTabText(String.Format("Table #{0}", i + 1));
                else if (tab.Controls.Count == 0) isEmpty = true;
            }
            if (isMax)
            {
                // Removes the last page, which is where the '+' tab is appended.
                if (isEmpty) tabControl1.TabPages.RemoveAt(tabControl1.TabPages.Count - 1);
            }
            else if (!isEmpty) tabControl1.TabPages.Add(MediaControl.GetTabText("+"));
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl1 = new System.Windows.Forms.TabControl();
            splitter1 = new System.Windows.Forms.Splitter();
            formAnalyses1 = new FormAnalyses();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(945, 353);
            tabControl1.TabIndex = 0;
            tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(tabControl1_DrawItem);
            tabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(tabControl1_MouseDown);
            // 
            // splitter1
            // 
            splitter1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            splitter1.Location = new System.Drawing.Point(0, 353);
            splitter1.Name = "splitter1";
            splitter1.Size = new System.Drawing.Size(945, 3);
            splitter1.TabIndex = 1;
            splitter1.TabStop = false;
            // 
            // formAnalyses1
            // 
            formAnalyses1.BackColor = System.Drawing.Color.Silver;
            formAnalyses1.Dock = System.Windows.Forms.DockStyle.Fill;
            formAnalyses1.Location = new System.Drawing.Point(0, 356);
            formAnalyses1.Name = "formAnalyses1";
            formAnalyses1.Parameters = "";
            formAnalyses1.Size = new System.Drawing.Size(945, 343);
            formAnalyses1.TabIndex = 2;
            // 
            // FormCalibrationTables
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(formAnalyses1);
            Controls.Add(splitter1);
            Controls.Add(tabControl1);
            Name = "FormCalibrationTables";
            Size = new System.Drawing.Size(945, 699);
            ResumeLayout(false);
        }

        #endregion

    }
}
