/*
 * Shows a sensor calibration table in a grid that fills the control. The constructor that takes a
 * table stores it, remembers its sensor class, builds the grid and loads the table's array into
 * it. On content load, the held table is replaced with table 0 of that sensor class from the
 * device's archive calibration tables section.
 */
using System;
using System.Drawing;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    class UserControlCalTable : Desktop.DeskContent
    {

        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGrid1;

        Devices.IHybridSensorMoleComponentCalTable table = null;
        /// <summary>
        /// With the parameterless constructor this stays Standard, so OnContentLoad then asks for
        /// the Standard table.
        /// </summary>
        Devices.edbSensorClass sCls = Devices.edbSensorClass.Standard;
        private System.ComponentModel.IContainer components = null;
        public UserControlCalTable()
        {
            InitializeComponent();
        }
        public UserControlCalTable(Devices.IHybridSensorMoleComponentCalTable pTable)
        {
            table = pTable;
            // pTable must not be null, because its sensor class is read at once.
            sCls = table.SensorClass;
            InitializeComponent();
            // Runs after InitializeComponent, because sectionGrid1 only exists once that call has
            // created it.
            sectionGrid1.OnContentLoad(table.Array);
        }
        public override void OnContentLoad()
        {
            base.OnContentLoad();
            Devices.IHybridMoleComponentCalTables tables = DeviceApp[Devices.SectionCode.Archive_Calibration_Tables] as Devices.IHybridMoleComponentCalTables;
            // If the section is missing or not of this interface, table keeps its previous value.
            if (tables != null)
            {
                table = tables.GetTable(0, sCls);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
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
