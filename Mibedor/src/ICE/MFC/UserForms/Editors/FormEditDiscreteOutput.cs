/*
 * Desktop content panel for discrete output setup, holding a single section grid docked to fill
 * it. Its title comes from a localized string tied to the device app.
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
	/// Grid panel for the discrete output section. It does not override OnContentLoad, so it adds
	/// no grid loading of its own.
	/// </summary>
	[Section(SectionCode.Setup_Discrete_Output)]
	class FormEditDiscreteOutput : DeskContent
	{
		private SectionGrid sectionGrid1;
		private System.ComponentModel.IContainer components = null;

		public FormEditDiscreteOutput()
		{
			InitializeComponent();
		}

		public override string ToString()
		{
			return Language.Name(Strings.ID.ContentName_FormDIOs_Output, this.DeviceApp);
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal, not on the finalizer path, and
			// this happens before the base control cleans up.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.sectionGrid1 = new SectionGrid();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
			this.sectionGrid1.Dock = DockStyle.Fill;
			this.sectionGrid1.Location = new Point(0, 0);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new Size(626, 348);
			this.sectionGrid1.TabIndex = 0;
			// 
			// FormEditDiscreteOutput
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.Controls.Add(this.sectionGrid1);
			this.Name = "FormEditDiscreteOutput";
			this.Size = new Size(626, 348);
			this.ResumeLayout(false);
		}
	}
}
