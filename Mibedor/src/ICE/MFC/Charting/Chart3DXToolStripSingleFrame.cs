/*
 * Displays four navigation labels and a source-name label, and moves the owner's selected cycle
 * when a navigation label is clicked. The toolbar keeps no selection or cycle count of its own.
 * Every click handler and refresh reads Recorder, SelectedAnalysisIndex and Analyses from the
 * owning container at the moment it runs. The owner drives it through the Chart3DXIToolStrip
 * methods: each one recomputes the move labels, and only selection and text changes rewrite the
 * source label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Toolbar for stepping through the recorder's cycles. Its four move labels enable only when
    /// the move leads to a different cycle, and a fifth label shows the selected analysis's source.
    /// </summary>
    class Chart3DXToolStripSingleFrame : ToolStrip, Chart3DXIToolStrip
    {
        #region Variables
        /// <summary>
        /// Set once in the constructor, before any label exists, and read by every click handler
        /// and update method for the current cycle state.
        /// </summary>
        private Chart3DXToolStripContainer owner = null;
        private ToolStripLabel toolStripLabelChartBeginning;
        private ToolStripLabel toolStripLabelChartPrev;
        private ToolStripLabel toolStripLabelChartNext;
        private ToolStripLabel toolStripLabelChartEnding;
        private ToolStripLabel toolStripLabelFileName;
        #endregion

        public Chart3DXToolStripSingleFrame(Chart3DXToolStripContainer pOwner)
            : base()
        {
            owner = pOwner;
            // The labels only exist after InitializeComponent, so handlers can be attached only
            // after this call.
            InitializeComponent();

            toolStripLabelChartBeginning.Click += new EventHandler(toolStripActionChartBeginning_Click);
            toolStripLabelChartPrev.Click += new EventHandler(toolStripActionChartPrev_Click);
            toolStripLabelChartNext.Click += new EventHandler(toolStripActionChartNext_Click);
            toolStripLabelChartEnding.Click += new EventHandler(toolStripActionChartEnding_Click);

            // All moves start disabled. They stay that way until the owner reports a change
            // through the interface methods.
            toolStripLabelChartBeginning.Enabled = false;
            toolStripLabelChartPrev.Enabled = false;
            toolStripLabelChartNext.Enabled = false;
            toolStripLabelChartEnding.Enabled = false;
        }

        #region InitializeComponent Designer

        /// <summary>
        /// Builds the five labels with AutoSize off, so each keeps its fixed width and height, and
        /// adds them in display order. It then attaches the container's static hover and press
        /// handlers to every label except the file-name label, which gets none of them.
        /// </summary>
        private void InitializeComponent()
        {
            toolStripLabelChartBeginning = new System.Windows.Forms.ToolStripLabel();
            toolStripLabelChartPrev = new System.Windows.Forms.ToolStripLabel();
            toolStripLabelChartNext = new System.Windows.Forms.ToolStripLabel();
            toolStripLabelChartEnding = new System.Windows.Forms.ToolStripLabel();
            toolStripLabelFileName = new System.Windows.Forms.ToolStripLabel();
            SuspendLayout();

            // toolStripLabelChartBeginning
            toolStripLabelChartBeginning.AutoSize = false;
            toolStripLabelChartBeginning.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            toolStripLabelChartBeginning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            toolStripLabelChartBeginning.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolStripLabelChartBeginning.Image = global::Mibedor.ICE.MFC.Properties.Resources.begining;
            toolStripLabelChartBeginning.ImageTransparentColor = System.Drawing.Color.White;
            toolStripLabelChartBeginning.Name = "toolStripLabelChartBeginning";
            toolStripLabelChartBeginning.Size = new System.Drawing.Size(40, 54);
            toolStripLabelChartBeginning.Text = "Start";
            // toolStripLabelChartPrev
            toolStripLabelChartPrev.AutoSize = false;
            toolStripLabelChartPrev.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            toolStripLabelChartPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            toolStripLabelChartPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolStripLabelChartPrev.Image = global::Mibedor.ICE.MFC.Properties.Resources.prev;
            toolStripLabelChartPrev.ImageTransparentColor = System.Drawing.Color.White;
            toolStripLabelChartPrev.Name = "toolStripLabelChartPrev";
            toolStripLabelChartPrev.Size = new System.Drawing.Size(40, 54);
            toolStripLabelChartPrev.Text = "Prev";
            // toolStripLabelChartNext
            toolStripLabelChartNext.AutoSize = false;
            toolStripLabelChartNext.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            toolStripLabelChartNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            toolStripLabelChartNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolStripLabelChartNext.Image = global::Mibedor.ICE.MFC.Properties.Resources.next;
            toolStripLabelChartNext.ImageTransparentColor = System.Drawing.Color.White;
            toolStripLabelChartNext.Name = "toolStripLabelChartNext";
            toolStripLabelChartNext.Size = new System.Drawing.Size(40, 54);
            toolStripLabelChartNext.Text = "Next";
            // toolStripLabelChartEnding
            toolStripLabelChartEnding.AutoSize = false;
            toolStripLabelChartEnding.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            toolStripLabelChartEnding.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            toolStripLabelChartEnding.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolStripLabelChartEnding.Image = global::Mibedor.ICE.MFC.Properties.Resources.endoffile;
            toolStripLabelChartEnding.ImageTransparentColor = System.Drawing.Color.White;
            toolStripLabelChartEnding.Name = "toolStripLabelChartEnding";
            toolStripLabelChartEnding.Size = new System.Drawing.Size(40, 54);
            toolStripLabelChartEnding.Text = "End";
            // toolStripLabelFileName
            toolStripLabelFileName.AutoSize = false;
            toolStripLabelFileName.BackColor = System.Drawing.Color.DimGray;
            toolStripLabelFileName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripLabelFileName.ForeColor = System.Drawing.Color.Cyan;
            toolStripLabelFileName.Name = "toolStripLabelFileName";
            toolStripLabelFileName.Size = new System.Drawing.Size(100, 54);
            toolStripLabelFileName.TextImageRelation = TextImageRelation.Overlay;

            // Chart3DXToolStripSingleFrame
            BackColor = System.Drawing.Color.Transparent;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Dock = System.Windows.Forms.DockStyle.None;
            GripStyle = ToolStripGripStyle.Hidden;
            ImageScalingSize = new System.Drawing.Size(32, 32);
            Location = new System.Drawing.Point(3, 22);
            Name = "toolStripInline";
            Padding = new System.Windows.Forms.Padding(0);
            RenderMode = ToolStripRenderMode.Professional;
            Size = new System.Drawing.Size(300, 57);
            Items.AddRange(new ToolStripItem[] {
            this.toolStripLabelChartBeginning,
            this.toolStripLabelChartPrev,
            this.toolStripLabelChartNext,
            this.toolStripLabelChartEnding,
            this.toolStripLabelFileName});

            ResumeLayout();
            PerformLayout();

            for (int i = 0; i < Items.Count; i++)
                if (Items[i] is ToolStripLabel)
                    if (Items[i] != toolStripLabelFileName)
                    {
                        ((ToolStripLabel)Items[i]).MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
                        ((ToolStripLabel)Items[i]).MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
                        ((ToolStripLabel)Items[i]).MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
                        ((ToolStripLabel)Items[i]).MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
                    }
        }
        #endregion

        #region Chart3DXIToolStrip Members

        public void OnChartClosed()
        {
            // Only the move labels are refreshed here; the source label keeps the text it last
            // showed.
            updateButtons();
        }

        public void OnSelectedAnalysisChanged(Chart3DXAnalysis analysis)
        {
            // The buttons are refreshed before the text. A null analysis reaches updateInfo and
            // empties the label.
            updateButtons();
            updateInfo(analysis);
        }

        public void OnAnalysisAdded(Chart3DXAnalysis analysis)
        {
            // A new cycle can make Next and End possible. With 3 cycles at index 2 both are off;
            // at 4 cycles, 2 < 3 turns them on.
            updateButtons();
        }

        public void OnAnalysisRemoved(Chart3DXAnalysis analysis)
        {
            updateButtons();
        }

        public void OnAnalysisTextChanged(Chart3DXAnalysis analysis)
        {
            // Text changes for analyses other than the selected one are ignored. The index is
            // range-checked before it is used in Analyses.
            if (analysis != null)
                if (owner.SelectedAnalysisIndex >= 0 && owner.SelectedAnalysisIndex < owner.Analyses.Count)
                    if (analysis == owner.Analyses[owner.SelectedAnalysisIndex])
                        updateInfo(analysis);
        }
        #endregion

        #region Event Handle

        void toolStripActionChartBeginning_Click(object sender, EventArgs e)
        {
            // Passes Recorder[0] to the owner. The click itself refreshes no labels; that waits
            // until the owner calls one of the interface methods.
            if (owner.Recorder != null)
                owner.SetSelectedAnalysis(owner.Recorder[0]);
        }

        void toolStripActionChartPrev_Click(object sender, EventArgs e)
        {
            // Moving back needs a cycle before the current one, so index 0 does nothing.
            if (owner.Recorder != null)
                if (owner.SelectedAnalysisIndex > 0)
                    owner.SetSelectedAnalysis(owner.Recorder[owner.SelectedAnalysisIndex - 1]);
        }

        /// <summary>
        /// Recorder is indexed with SelectedAnalysisIndex here, while OnAnalysisTextChanged checks
        /// the same index against Analyses.Count instead.
        /// </summary>
        void toolStripActionChartNext_Click(object sender, EventArgs e)
        {
            // Moving forward needs a cycle after the current one. With 5 cycles, index 3 moves to
            // 4, and index 4 does nothing.
            if (owner.Recorder != null)
                if (owner.SelectedAnalysisIndex < (owner.Recorder.CycleCount - 1))
                    owner.SetSelectedAnalysis(owner.Recorder[owner.SelectedAnalysisIndex + 1]);
        }

        void toolStripActionChartEnding_Click(object sender, EventArgs e)
        {
            // The CycleCount > 0 test keeps CycleCount - 1 from becoming -1 on an empty recorder.
            // With 5 cycles it selects index 4.
            if (owner.Recorder != null)
                if (owner.Recorder.CycleCount > 0)
                    owner.SetSelectedAnalysis(owner.Recorder[owner.Recorder.CycleCount - 1]);
        }
        #endregion

        #region Private Methods

        private void updateButtons()
        {
            SuspendLayout();

            // With no recorder or zero cycles, no move is possible, whatever the selected index
            // is.
            if (owner.Recorder == null || owner.Recorder.CycleCount == 0)
            {
                toolStripLabelChartBeginning.Enabled = false;
                toolStripLabelChartPrev.Enabled = false;
                toolStripLabelChartNext.Enabled = false;
                toolStripLabelChartEnding.Enabled = false;
            }
            else
            {
                // Start and Prev share one condition, as do Next and End. Each pair is live only
                // when the selection is not already at that end.
                toolStripLabelChartBeginning.Enabled = (owner.SelectedAnalysisIndex > 0);
                toolStripLabelChartPrev.Enabled = (owner.SelectedAnalysisIndex > 0);
                // An index of -1 turns Start and Prev off but Next and End on, since -1 <
                // CycleCount - 1. With 1 cycle at index 0, all four stay off because 0 < 0 is
                // false.
                toolStripLabelChartNext.Enabled = (owner.SelectedAnalysisIndex < (owner.Recorder.CycleCount - 1));
                toolStripLabelChartEnding.Enabled = (owner.SelectedAnalysisIndex < (owner.Recorder.CycleCount - 1));
            }

            ResumeLayout();
        }

        private void updateInfo(Chart3DXAnalysis analysis)
        {
            if(analysis != null)
            {
                // A source of 8 characters or fewer is shown as it is.
                String sz = analysis.Source.ToString();
                if (sz.Length > 8)
                {
                    // Splitting on single spaces turns a run of spaces into empty tokens, and each
                    // empty token still adds a space to the output.
                    String[] tokens = sz.Split(' ');
                    if (tokens.Length > 1)
                    {
                        // The first word always opens the first line, whatever its length. A word
                        // longer than 14 characters is never cut in this branch.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(tokens[0]);
                        int line_len = tokens[0].Length;
                        for (int i = 1; i < tokens.Length; i++)
                        {
                            // This packs words into lines of at most 14 characters; spaces are not
                            // counted. For "Cycle 12 Sensor Left", the lengths run 5, 7 and 13, so
                            // "Left" would reach 17 and starts a new line. The result is "Cycle 12
                            // Sensor\rLeft". The line_len > 0 test keeps an empty first token from
                            // pushing the next word onto a new line.
                            if (line_len > 0 && line_len + tokens[i].Length > 14)
                            {
                                // A carriage return breaks the line inside the fixed-size label,
                                // and the new line's count restarts at this word's length.
                                sb.AppendFormat("\r{0}", tokens[i]);
                                line_len = tokens[i].Length;
                            }
                            else
                            {
                                sb.AppendFormat(" {0}", tokens[i]);
                                line_len += tokens[i].Length;
                            }
                                
                        }
                        toolStripLabelFileName.Text = sb.ToString();
                    }
                    else if (sz.Length > 16)
                    {
                        // A single word longer than 16 characters is split after the 16th
                        // character. A 20-character name becomes 16 + 4.
                        String sz1 = sz.Substring(0, 16);
                        // The second part is everything from index 16 on, so a 40-character word
                        // becomes lines of 16 and 24 with no further split.
                        String sz2 = sz.Substring(16, sz.Length - 16);
                        toolStripLabelFileName.Text = string.Format("{0}\r{1}", sz1, sz2);
                    }
                    else
                        toolStripLabelFileName.Text = sz;
                }
                else
                    toolStripLabelFileName.Text = sz;
            }
            else
                toolStripLabelFileName.Text = null;
        }
        #endregion

    }
}
