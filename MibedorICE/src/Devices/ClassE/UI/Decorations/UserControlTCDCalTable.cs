/*
 * Shows a hybrid calibration table's Array in a section grid and lets the user reorder it by
 * retention ticks. The constructor that takes a table keeps it and loads its Array into the grid.
 * The Sort button sorts that Array with tSort and then refreshes the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Devices.ClassE.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    class UserControlTCDCalTable : Mibedor.ICE.Desktop.DeskContent
    {
        public UserControlTCDCalTable()
        {
            InitializeComponent();
        }
        public UserControlTCDCalTable(IHybridMoleComponentCalTable table)
        {
            InitializeComponent();
            iTable = table;
            sectionGrid1.OnContentLoad(table.Array);
        }

        /// <summary>
        /// Sorts ascending by RetentionTicks. Any entry that is not an IMoleComponentCalItemTCD,
        /// including null, goes after those that are: ticks 50, null, 20 sort to 20, 50, null.
        /// </summary>
        class tSort : System.Collections.IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                IMoleComponentCalItemTCD yX = x as IMoleComponentCalItemTCD;
                IMoleComponentCalItemTCD yY = y as IMoleComponentCalItemTCD;

                if (yX == null && yY == null) return 0;
                else if (yX != null && yY == null) return -1;
                else if (yX == null && yY != null) return 1;
                else if (yX.RetentionTicks < yY.RetentionTicks) return -1;
                else if (yX.RetentionTicks > yY.RetentionTicks) return 1;
                else return 0;
            }

            #endregion
        }

        #region Controls
        private IHybridMoleComponentCalTable iTable;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonSort;
        private Mibedor.ICE.Desktop.Geometrics.SectionGrid sectionGrid1;

        private System.ComponentModel.IContainer components = null;

        private void buttonSort_Click(object sender, EventArgs e)
        {
            // The parameterless constructor leaves iTable null, so Sort then does nothing.
            if (iTable != null)
            {
                iTable.Array.Sort(new tSort());
                // Redraws the grid after the reorder; the grid is not reloaded.
                sectionGrid1.Refresh();
            }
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSort = new System.Windows.Forms.Button();
            this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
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
