/*
 * Shows a flowing strip of text labels and an owner-drawn combo box for choosing among the owner's
 * analyses. The owner calls the Chart3DXIToolStrip methods when analyses are added, removed,
 * change text or become selected, and the strip updates its list to match. User actions go the
 * other way through SetSelectedAnalysis, DeleteAnalysis, Render and two owner click handlers. The
 * isLoading flag is raised around programmatic changes to the list or selection, so
 * SelectedIndexChanged and Remove ignore them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Analysis selector strip. The combo box mirrors owner.Analyses, and isLoading stops
    /// programmatic changes from being sent back to the owner as user selections.
    /// </summary>
    internal class Chart3DXToolStripMultiFrame : ToolStrip, Chart3DXIToolStrip
    {
        /// <summary>
        /// Initial strip width in pixels, public so code outside this class can read it.
        /// </summary>
        public const int MinWidth = 600;

        private Chart3DXToolStripContainer owner;
        private ToolStripLabel labelSaveCmp;
        private ToolStripLabel labelCur_All;
        private ToolStripLabel labelEdit;
        private ToolStripLabel labelResults;
        private ToolStripLabel labelRemove;
        private ToolStripLabel labelDesc;
        private ToolStripLabel labelSave;
        private ToolStripComboBox comboBox1;
        /// <summary>
        /// True only while this class itself changes the combo box contents or selection, and the
        /// handlers check it before calling the owner.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Starts true and is flipped by the Cur/All label, and this class reads it only through
        /// DisplayAll.
        /// </summary>
        private bool displayAll = true;

        public Chart3DXToolStripMultiFrame(Chart3DXToolStripContainer pOwner)
        {
            owner = pOwner;
            InitializeComponent();
        }

        /// <summary>
        /// Edit?, Save? and Save Cmp? are created hidden and without click handlers, so only
        /// Results, Desc, Remove and Cur/All act on a click. The shared mouse handlers are attached
        /// after layout by a loop over every ToolStripLabel in Items, so a label added to the
        /// AddRange list gets them too.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSaveCmp = new ToolStripLabel();
            this.labelCur_All = new ToolStripLabel();
            this.labelEdit = new ToolStripLabel();
            this.labelResults = new ToolStripLabel();
            this.labelRemove = new ToolStripLabel();
            this.labelDesc = new ToolStripLabel();
            this.labelSave = new ToolStripLabel();
            this.comboBox1 = new ToolStripComboBox();
            this.SuspendLayout();
            this.labelEdit.Name = "labelEdit";
            this.labelEdit.AutoSize = false;
            this.labelEdit.Size = new System.Drawing.Size(70, 23);
            this.labelEdit.Text = "Edit?";
            this.labelEdit.Visible = false;
            this.labelResults.Name = "labelResults";
            this.labelResults.AutoSize = false;
            this.labelResults.Size = new System.Drawing.Size(70, 23);
            this.labelResults.Text = "Results";
            this.labelResults.Click += new EventHandler(labelResults_Click);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.AutoSize = false;
            this.labelDesc.Size = new System.Drawing.Size(70, 23);
            this.labelDesc.Text = "Desc";
            this.labelDesc.Click += new EventHandler(labelDesc_Click);
            this.labelSave.Name = "labelSave";
            this.labelSave.AutoSize = false;
            this.labelSave.Size = new System.Drawing.Size(70, 23);
            this.labelSave.Text = "Save?";
            this.labelSave.Visible = false;
            this.labelRemove.Name = "labelRemove";
            this.labelRemove.AutoSize = false;
            this.labelRemove.Size = new System.Drawing.Size(70, 23);
            this.labelRemove.Text = "Remove";
            this.labelRemove.Click += new EventHandler(labelRemove_Click);
            this.labelCur_All.Name = "labelCur_All";
            this.labelCur_All.AutoSize = false;
            this.labelCur_All.Size = new System.Drawing.Size(70, 23);
            this.labelCur_All.Text = "Cur/All";
            this.labelCur_All.Click += new EventHandler(labelCur_All_Click);
            this.labelSaveCmp.Name = "labelSaveCmp";
            this.labelSaveCmp.AutoSize = false;
            this.labelSaveCmp.Size = new System.Drawing.Size(70, 23);
            this.labelSaveCmp.Text = "Save Cmp?";
            this.labelSaveCmp.Visible = false;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(560, 21);
            this.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            this.comboBox1.BackColor = Color.LightGray;
            this.comboBox1.ComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBox1.ComboBox.DrawItem += new DrawItemEventHandler(comboBox1_DrawItem);
            this.comboBox1.ComboBox.MeasureItem += new MeasureItemEventHandler(comboBox1_MeasureItem);
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Dock = DockStyle.None;
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.AutoSize = false;
            this.ShowItemToolTips = false;
            this.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.Name = "toolStripStacked";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.RenderMode = ToolStripRenderMode.Professional;
            this.Size = new Size(MinWidth, 57);
            Items.AddRange(new ToolStripItem[] {this.labelEdit,
                                                this.labelResults,
                                                this.labelDesc,
                                                this.labelSave,
                                                this.labelRemove,
                                                this.labelCur_All,
                                                this.labelSaveCmp,
                                                this.comboBox1});
            this.Location = new Point(3, 22);
            this.ResumeLayout();
            this.PerformLayout();

            for (int c = 0; c < Items.Count; c++)
            {
                if (Items[c] is ToolStripLabel)
                {
                    ((ToolStripLabel)Items[c]).MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
                    ((ToolStripLabel)Items[c]).MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
                    ((ToolStripLabel)Items[c]).MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
                    ((ToolStripLabel)Items[c]).MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
                }
            }
        }
        /// <summary>
        /// Index is -1 when the box is empty. Only Chart3DXAnalysis items are painted, and anything
        /// else draws nothing.
        /// </summary>
        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                Chart3DXAnalysis analysis = comboBox1.Items[e.Index] as Chart3DXAnalysis;
                if (analysis != null)
                {
                    Rectangle rect = e.Bounds;
                    // With the 15 px item height this gives a 13 px swatch at X+1, so the text at
                    // X+18 starts 4 px after it.
                    int size = e.Bounds.Height - 2;
                    // This handler calls neither DrawBackground nor DrawFocusRectangle, so it
                    // paints no highlight for the selected row.
                    e.Graphics.FillRectangle(analysis.Brush, rect.X + 1, rect.Y + 1, size, size);
                    e.Graphics.DrawString(analysis.ToString(), comboBox1.Font, Brushes.Black, rect.X + 18, rect.Y + 1);
                }
            }
        }

        private void comboBox1_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Fixed item size. The swatch and text offsets assume this height.
            e.ItemHeight = 15;
            // With OwnerDrawVariable these values are requested per item, but every item gets the
            // same 480 by 15 size inside the 560 px box.
            e.ItemWidth = 480;
        }

        public bool DisplayAll
        {
            get { return displayAll; }
        }
        void labelDesc_Click(object sender, EventArgs e)
        {
            // The owner handlers are called with null sender and args, so they must not rely on
            // either.
            owner.ToolStripButtonInfo_Click(null, null);
        }
        void labelResults_Click(object sender, EventArgs e)
        {
            owner.ToolStripMenuItemAnalysisToReport_Click(null, null);
        }
        void labelRemove_Click(object sender, EventArgs e)
        {
            // This is ignored while the list is being rebuilt or when nothing is selected.
            if (!isLoading && comboBox1.SelectedIndex >= 0)
                owner.DeleteAnalysis(comboBox1.SelectedItem as Chart3DXAnalysis);
        }
        void labelCur_All_Click(object sender, EventArgs e)
        {
            // Only the flag flips here. Render reads it back through DisplayAll.
            displayAll = !displayAll;
            owner.Render();
        }
        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, from clearing the list or from an unmatched selection, is never
            // forwarded.
            if (!isLoading && comboBox1.SelectedIndex >= 0)
                owner.SetSelectedAnalysis(comboBox1.SelectedIndex);
        }

        #region IChart3DXToolStrip
        public void OnChartClosed()
        {
            refreshCycleList();
        }

        public void OnSelectedAnalysisChanged(Chart3DXAnalysis analysis)
        {
            if (!isLoading)
            {
                // The flag stops SelectedIndexChanged from echoing the selection back to the
                // owner. An analysis not in the list gives -1, which clears the selection.
                isLoading = true;
                comboBox1.SelectedIndex = _findIndex(comboBox1, analysis);
                isLoading = false;
            }
        }

        public void OnAnalysisRemoved(Chart3DXAnalysis analysis)
        {
            refreshCycleList();
        }

        public void OnAnalysisAdded(Chart3DXAnalysis analysis)
        {
            if (analysis != null)
            {
                bool found = false;
                // Matching is by reference, so adding the same instance twice is ignored.
                foreach (object item in comboBox1.Items)
                    if (item == analysis) { found = true; break; }

                if (!found)
                {
                    // The analysis is appended at the end rather than at its position in
                    // owner.Analyses, and a later rebuild restores owner order.
                    isLoading = true;
                    comboBox1.Items.Add(analysis);
                    isLoading = false;
                }
            }
        }

        public void OnAnalysisTextChanged(Chart3DXAnalysis analysis)
        {
            refreshCycleList();
        }

        #endregion

        /// <summary>
        /// Rebuilds the list from owner.Analyses and restores the previous selection by reference.
        /// If that analysis is gone, the box is left with no selection and the owner is not told.
        /// </summary>
        private void refreshCycleList()
        {
            // Captured before Clear, because clearing drops the selection.
            Chart3DXAnalysis selectedAnalysis = comboBox1.SelectedItem as Chart3DXAnalysis;
            int selectedIndex = -1;
            isLoading = true;
            // BeginUpdate/EndUpdate avoid a redraw for each added item.
            comboBox1.BeginUpdate();
            comboBox1.Items.Clear();
            for (int c = 0; c < owner.Analyses.Count; c++)
            {
                Chart3DXAnalysis analysis = owner.Analyses[c];
                comboBox1.Items.Add(analysis);
                // If the same instance appears more than once, selectedIndex ends at its last
                // position.
                if (selectedAnalysis != null && selectedAnalysis == analysis)
                    selectedIndex = comboBox1.Items.Count - 1;
            }
            comboBox1.EndUpdate();
            // The index is set while isLoading is still true, so the restored selection is not
            // sent back to the owner.
            if (selectedIndex >= 0) comboBox1.SelectedIndex = selectedIndex;
            isLoading = false;
        }

        /// <summary>
        /// Searches by reference and returns the first matching index, or -1 for a null or absent
        /// analysis.
        /// </summary>
        private static int _findIndex(ToolStripComboBox cb, Chart3DXAnalysis analysis)
        {
            if (analysis != null)
            {
                for (int c = 0; c < cb.Items.Count; c++)
                    if (cb.Items[c] == analysis) return c;
            }
            return -1;
        }

    }
}
