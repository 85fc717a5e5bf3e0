/*
 * Shows the periodic sampling section of the current device in one grid. OnContentLoad reads
 * Setup_Periodic_Sampling from DeviceApp and passes its Array to the grid, and preparing the page
 * to show switches the variable database to its tree style.
 */
using System;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using static Mibedor.ICE.MFC.Services.DrawingTools;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// Editor for periodic sampling. It lists the samples in a single grid.
    /// </summary>
    [Section(SectionCode.Setup_Periodic_Sampling)]
    internal class FormPeriodicSampling : Desktop.DeskContent
    {
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        public FormPeriodicSampling()
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            IPeriodSamples pBase = DeviceApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
            // If the section does not implement IPeriodSamples, the grid stays empty.
            if (pBase != null)
                sectionGrid1.OnContentLoad(pBase.Array);
        }

        public override void OnPrepareShow()
        {
            SetVariableDatabaseVisible(Desktop.DatabaseDisplayStyle.Tree);
        }

        public override string ToString()
        {
            // Returns the text that Language.Name gives for a fixed index and the current
            // DeviceApp.
            return Language.Name(226, DeviceApp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is docked Fill, so it takes the whole page whatever its designer size.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionGrid1 = new MFC.Decorations.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(562, 239);
            this.sectionGrid1.TabIndex = 0;
            // 
            // FormPeriodicSampling
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormStatistics";
            this.Size = new System.Drawing.Size(562, 239);
            this.ResumeLayout(false);
        }
    }
}
