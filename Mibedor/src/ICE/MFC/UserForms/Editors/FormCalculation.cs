/*
 * Lists the calculator blocks section in a grid and shows the selected block's properties in a
 * panel on the right, under a title. OnContentLoad fills the grid from whichever of the two block
 * collection types the section exposes. Selecting a cell then raises SelectedCellChanged, which
 * calls populatePropertyGrid with the row. That method reads the section again and checks the two
 * types in the same order, so a grid row indexes the same array the grid was loaded from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
	/// <summary>
	/// Grid of calculation blocks, with a panel on the right holding the selected block's
	/// properties.
	/// </summary>
	[Section(SectionCode.Setup_Calculator_Blocks)]
	internal class FormCalculation : DeskContent
	{
		private SectionGrid sectionGrid1;
		private Splitter splitter1;
		private Label label1;
		private PropertyGrid propertyGrid1;
		private Panel panel1;
		private System.ComponentModel.IContainer components = null;

		public FormCalculation()
			: base()
		{
			InitializeComponent();
			
			// Without this handler, selecting a row would never fill the property panel.
			sectionGrid1.SelectedCellChanged += sectionGrid1_SelectedCellChanged;
			
			// Clears the designer placeholder so no title shows before a row is selected.
			label1.Text = null;
		}
		
		public override void OnContentLoad ()
		{
			base.OnContentLoad ();
			
            IDeviceSection dxSection = DeviceApp[SectionCode.Setup_Calculator_Blocks];
            
			// The section may expose either block collection type; if it is neither, the grid is
			// not loaded.
			if (dxSection is ICalculationModules)
				sectionGrid1.OnContentLoad (((ICalculationModules)dxSection).Array);
			else
            if (dxSection is ICalculationModulesC)
				sectionGrid1.OnContentLoad (((ICalculationModulesC)dxSection).Array);
            
		}
		
        private void sectionGrid1_SelectedCellChanged(object sender, int row, int col)
        {
			populatePropertyGrid(row);
		}

        private void populatePropertyGrid(int row)
        {
            // A negative row leaves the title, property grid and panel as they were.
            if (!(row < 0))
            {
                IDeviceSection dxSection = DeviceApp[SectionCode.Setup_Calculator_Blocks];

                if (dxSection is ICalculationModules)
                {
                    ICalculationModules pxMods = (dxSection as ICalculationModules);

                    // A row past the end of the array keeps the previous block on display.
                    if (row < pxMods.Array.Count)
                    {
                        label1.Text = pxMods.Array[row].ToString();
                        // The property grid edits the block's MorphedObject, while the title shows
                        // the block's own ToString.
                        propertyGrid1.SelectedObject = pxMods.Array[row].MorphedObject;
                    }
                }
                else
                    if (dxSection is ICalculationModulesC)
                    {
                        var pxMods = (dxSection as ICalculationModulesC);
                        if (row < pxMods.Array.Count)
                        {
                            label1.Text = pxMods.Array[row].ToString();
                            propertyGrid1.SelectedObject = pxMods.Array[row].MorphedObject;
                        }
                    }
                    else
                        propertyGrid1.SelectedObject = null;

                // The panel is shown only while there is an object to edit; the title is not
                // cleared when it hides.
                if (propertyGrid1.SelectedObject != null)
                    panel1.Show();
                else
                    panel1.Hide();
            }
        }

        public override string ToString()
		{
			return Mibedor.Devices.Language.Name(228, DeviceApp);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid fills what is left after the two right-docked controls. The panel is added last
		/// so it docks at the far right edge, with the 3-pixel splitter between it and the grid for
		/// resizing.
		/// </summary>
		private void InitializeComponent()
		{
			this.sectionGrid1 = new SectionGrid();
			this.splitter1 = new Splitter();
			this.label1 = new Label();
			this.propertyGrid1 = new PropertyGrid();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
			this.sectionGrid1.Dock = DockStyle.Fill;
			this.sectionGrid1.Location = new Point(0, 0);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new Size(503, 472);
			this.sectionGrid1.TabIndex = 6;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = SystemColors.ControlDarkDark;
			this.splitter1.Dock = DockStyle.Right;
			this.splitter1.Location = new Point(503, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new Size(3, 472);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// label1
			// 
			this.label1.BackColor = Color.Black;
			this.label1.Dock = DockStyle.Top;
			this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(207, 24);
			this.label1.TabIndex = 8;
			this.label1.Text = "label1";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.BackColor = Color.Silver;
			this.propertyGrid1.Dock = DockStyle.Fill;
			this.propertyGrid1.Location = new Point(0, 24);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = PropertySort.NoSort;
			this.propertyGrid1.Size = new Size(207, 444);
			this.propertyGrid1.TabIndex = 9;
			this.propertyGrid1.ToolbarVisible = false;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.propertyGrid1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = DockStyle.Right;
			this.panel1.Location = new Point(506, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(211, 472);
			this.panel1.TabIndex = 10;
			// 
			// FormCalculation
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.Controls.Add(this.sectionGrid1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "FormCalculation";
			this.Size = new Size(717, 472);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
