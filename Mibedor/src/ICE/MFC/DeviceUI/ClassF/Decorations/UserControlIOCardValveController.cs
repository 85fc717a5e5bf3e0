/*
 * Shows the discrete output channels of a valve-controller I/O card in one section grid, docked at
 * the top of the control. Loading hands the driver's discrete output channels to the grid, and
 * committing asks the grid to commit its edits. Both steps do nothing unless the card held by the
 * base class implements IAcanthaIOCardValveDriver. The parameterless constructor builds the layout
 * with no card, as the designer needs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
	internal class UserControlIOCardValveController : UserControlIOCard
	{
		private SectionGrid sectionGridDiscreteOuts;

		private System.ComponentModel.IContainer components = null;

		public UserControlIOCardValveController()
		{
			InitializeComponent();
		}
		
		public UserControlIOCardValveController(IAcanthaIOCardValveDriver pICard)
			: base(pICard)
		{
			InitializeComponent();
		}

		public override void OnContentLoad()
		{
			if (iCard is IAcanthaIOCardValveDriver)
			{
				IAcanthaIOCardValveDriver driver = (iCard as IAcanthaIOCardValveDriver);

				// The grid receives only channels matching both filters, discrete type and output
				// direction, so inputs and other channel types never show here.
				sectionGridDiscreteOuts.OnContentLoad(driver.GetChannels(edbChannelType.Discrete, edbDataDirection.Output));
			}
		}
		public override void OnContentCommit()
		{
			if (iCard is IAcanthaIOCardValveDriver)
			{
				IAcanthaIOCardValveDriver driver = (iCard as IAcanthaIOCardValveDriver);

				sectionGridDiscreteOuts.OnContentCommit();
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sectionGridDiscreteOuts = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
			this.SuspendLayout();
			// 
			// sectionGridDiscreteOuts
			// 
			this.sectionGridDiscreteOuts.AllowDrop = true;
			this.sectionGridDiscreteOuts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGridDiscreteOuts.Dock = System.Windows.Forms.DockStyle.Top;
			this.sectionGridDiscreteOuts.Location = new System.Drawing.Point(0, 0);
			this.sectionGridDiscreteOuts.Name = "sectionGridDiscreteOuts";
			this.sectionGridDiscreteOuts.Size = new System.Drawing.Size(553, 180);
			this.sectionGridDiscreteOuts.TabIndex = 5;
			// 
			// UserControlIOCardValveController
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sectionGridDiscreteOuts);
			this.Name = "UserControlIOCardValveController";
			this.Size = new System.Drawing.Size(553, 217);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
