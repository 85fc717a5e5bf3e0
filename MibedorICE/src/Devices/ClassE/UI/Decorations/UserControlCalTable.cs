/*
 * Shows the array of one calibration table in a grid that fills the control. The table is either
 * passed to the constructor and loaded at once, or fetched by sensor class from the device's
 * calibration-tables section on each OnContentLoad, which replaces the grid's content whenever a
 * table is found.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Desktop.Geometrics;

using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Devices.ClassE;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal class UserControlCalTable : Mibedor.ICE.Desktop.DeskContent
	{
		private SectionGrid sectionGrid1;

		IHybridMoleComponentCalTable table = null;
		/// <summary>
		/// Stays Standard with the parameterless constructor, so OnContentLoad then takes the
		/// Standard table.
		/// </summary>
		edbSensorClass sCls = edbSensorClass.Standard;

		private System.ComponentModel.IContainer components = null;

        public UserControlCalTable()
        {
            this.InitializeComponent();
        }
		
		public UserControlCalTable(IHybridMoleComponentCalTable pTable)
		{
			table = pTable;
			// Keeping the class lets a later OnContentLoad fetch the device's table of the same
			// class in place of the passed one.
			sCls = table.SensorClass;

			this.InitializeComponent();
			// The grid only exists after InitializeComponent, so loading the array must follow it.
			sectionGrid1.OnContentLoad(table.Array);
		}

		public override void OnContentLoad()
		{
			base.OnContentLoad ();

			// If this section is absent or another type, table keeps its current value.
			IHybridMoleComponentCalTables tables = DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
			if (tables != null)
			{
				table = tables.GetTable (sCls);
				// A null result leaves the grid showing its previous content.
				if (table != null)
					sectionGrid1.OnContentLoad(table.Array);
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
        /// Docking to Fill makes the grid follow the control's size, so the fixed sizes only set
        /// the starting layout.
        /// </summary>
        private void InitializeComponent()
        {
			this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new System.Drawing.Size(819, 450);
			this.sectionGrid1.TabIndex = 1;
			// 
			// UserControlCalTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sectionGrid1);
			this.Name = "UserControlCalTable";
			this.Size = new System.Drawing.Size(819, 450);
			this.ResumeLayout(false);

        }
    }
}
