/*
 * Shows a calibration table's item array in a section grid and lets the user reorder it by
 * retention time. The normal-mode constructor keeps the table and passes its Array to the grid.
 * The Sort button sorts that array with tSort and repaints the grid. A control built with the
 * designer-mode constructor has no table, so its Sort button does nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    /// <summary>
    /// SAPHIRE MX table of compounds 
    /// </summary>
    /// <remarks>
    /// Modifiable GUI List of the TCD Section Data
    /// - Molecular Depiction
    /// - Absolute Retention Time (Seconds)
    /// - Relative Retention Time (Unitless)
    /// - Factor
    /// - Linear Coefficient
    /// - Quadratic Coefficient
    /// </remarks>
    internal class UserControlCalTableTCD : Desktop.DeskContent
    {
        #region Non-GUI Members
        /// <summary>
        /// Null when the parameterless constructor is used; buttonSort_Click checks it before
        /// sorting.
        /// </summary>
        IHybridSensorMoleComponentCalTable iTable;

        #endregion
        #region GUI Members

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonSort;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Constructor/Dispose

        /// <summary>
        /// Designer Mode
        /// </summary>
        public UserControlCalTableTCD()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normal Mode
        /// </summary>
        public UserControlCalTableTCD(IHybridSensorMoleComponentCalTable table)
        {
            InitializeComponent();
            iTable = table;

            sectionGrid1.OnContentLoad(table.Array);
        }

        #endregion
        #region GUI Event Handling

        /// <summary>
        /// Orders items by ascending RetentionTicks. Entries that are not IMoleComponentCalItemTCD,
        /// null included, compare equal to each other and sort after every real item; for example
        /// ticks 30, null, 10 become 10, 30, null.
        /// </summary>
        class tSort : IComparer
        {
            public int Compare(object x, object y)
            {
                IMoleComponentCalItemTCD A = x as IMoleComponentCalItemTCD;
                IMoleComponentCalItemTCD B = y as IMoleComponentCalItemTCD;
                if (A == null && B == null) return 0;

                if (A != null && B == null) return -1;
                if (A == null && B != null) return 1;
                if (A.RetentionTicks < B.RetentionTicks) return -1;
                if (A.RetentionTicks > B.RetentionTicks) return 1;
                return 0;
            }
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            if (iTable != null)
            {
                // Sorts the table's array with tSort and then only repaints the grid;
                // OnContentLoad is not called again.
                iTable.Array.Sort(new tSort());
                sectionGrid1.Refresh();
            }
        }

        #endregion
        #region Windows Form Designer generated code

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSort = new System.Windows.Forms.Button();
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonSort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(999, 22);
            this.panel1.TabIndex = 0;
            // 
            // buttonSort
            // 
            this.buttonSort.Location = new System.Drawing.Point(0, 0);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(100, 23);
            this.buttonSort.TabIndex = 0;
            this.buttonSort.Text = "Sort";
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 22);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(999, 560);
            this.sectionGrid1.TabIndex = 1;
            // 
            // UserControlTCDCalTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlTCDCalTable";
            this.Size = new System.Drawing.Size(999, 582);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
