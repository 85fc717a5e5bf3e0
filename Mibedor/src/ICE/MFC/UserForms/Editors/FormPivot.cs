/*
 * Desktop panel for pivot table setup. On each content load it fetches the pivot section from the
 * device app and hands that section's Properties to an anchored grid.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
	using Desktop;
	using Attributes;

	/// <summary>
	/// Grid panel for the pivot table section. On every content load, the grid is filled from that
	/// section's Properties.
	/// </summary>
	[Section(SectionCode.Setup_Pivot_Table)]
	class FormPivot : DeskContent
	{
		private SectionGrid sectionGrid1;
		private System.ComponentModel.IContainer components = null;

		public FormPivot()
		{
			InitializeComponent();
		}

		public override void OnContentLoad()
		{
			// The section object must implement IPivotTable, because the grid is fed its
			// Properties directly on the next line.
			var app = this.DeviceApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
			this.sectionGrid1.OnContentLoad(app.Properties);
		}

		public override string ToString()
		{
			return Language.Name(Strings.ID.FormTitle_Pivot, this.DeviceApp);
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
		/// The grid is anchored at (3, 30) rather than docked, so it leaves a 30-pixel strip above
		/// it while still stretching with the panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.sectionGrid1 = new SectionGrid();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
			this.sectionGrid1.Location = new Point(3, 30);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new Size(554, 490);
			this.sectionGrid1.TabIndex = 2;
			// 
			// FormPivot
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.sectionGrid1);
			this.Name = "FormPivot";
			this.Size = new Size(562, 526);
			this.ResumeLayout(false);
		}
	}
}
