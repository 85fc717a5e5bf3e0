/*
 * Shows the user archive section as a pie chart of each archive's consumed area, with an editable
 * grid of the same archives below it. OnContentLoad rebuilds the chart items from the archive
 * array, while OnContentChanged rewrites the existing items in place by index. Double-clicking a
 * tree node adds its device object to the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
	[Section(SectionCode.Setup_Archives_User)]
	internal class FormArchiveEdit : Desktop.DeskContent
	{
		private SectionGrid sectionGrid1;
		private PieChart barGraph1;
		private System.ComponentModel.IContainer components = null;

		public FormArchiveEdit()
			: base()
		{
			InitializeComponent();
		}
		
		public override void OnContentLoad()
		{
			base.OnContentLoad ();
			
			// Cleared before the lookup, so if the archive section is absent the chart is left
			// empty rather than showing stale slices.
			barGraph1.Items.Clear ();
			
			if ((DeviceApp[SectionCode.Setup_Archives_User] as IUserArchives) is IUserArchives pxArchives) {
				sectionGrid1.OnContentLoad(pxArchives.Array);
				// The archive size replaces the designer default total of 100.
				barGraph1.TotalSize = pxArchives.App.ArchiveSize;
				
				for (int i = 0; i < pxArchives.Array.Count; i++)
					barGraph1.Items.Add (new PieChart.Item (pxArchives.Array[i].ObjectName, pxArchives.Array[i].ConsumedArea));
				
				barGraph1.Invalidate ();
			}
		}
		
		public override void OnPrepareShow()
		{
			SetVariableDatabaseVisible (Desktop.DatabaseDisplayStyle.Tree);
		}

		public override void OnContentChanged(IDeviceObject pIObj)
		{
			// True when pIObj is null, or its section is the user archives or monitored events; a
			// null pIObj short-circuits before Section is read.
			if (!(pIObj != null && pIObj.Section.SectionID != SectionCode.Setup_Archives_User) || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events) {
				if ((DeviceApp[SectionCode.Setup_Archives_User] as IUserArchives) is IUserArchives pxArchives) {
					sectionGrid1.OnContentChanged(pxArchives.Array);
					
					// Relies on the chart items built in OnContentLoad lining up by index with the
					// array.
					for (int i = 0; i < pxArchives.Array.Count; i++) {
						var aItem = pxArchives.Array[i];
						barGraph1.Items[i].Name = aItem.ObjectName;
						barGraph1.Items[i].Amount = aItem.ConsumedArea;
					}
					
					barGraph1.Invalidate ();
				}
			}
		}
		
		public override void AddOnDoubleClick(object node)
		{
			if (node is TreeNode && (node as TreeNode).Tag is IDeviceObject) {
				var pxDevObj = (node as TreeNode).Tag as IDeviceObject;
				var donor = new List<IVariableAttribute> ();
				
				// Objects that are already variable attributes are passed as they are; others are
				// wrapped by DeviceApp with their own section.
				if (pxDevObj is IVariableAttribute)
					donor.Add (pxDevObj as IVariableAttribute);
				else
					donor.Add (DeviceApp.CreateVariableAttribute (pxDevObj.Section, pxDevObj));
						
				sectionGrid1.AddKeys(donor);
			}
		}

		public override string ToString()
		{
			return Mibedor.Devices.Language.Name(227, DeviceApp);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.sectionGrid1 = new SectionGrid();
			this.barGraph1 = new PieChart();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
			this.sectionGrid1.Dock = DockStyle.Fill;
			this.sectionGrid1.Location = new Point(0, 297);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new Size(782, 339);
			this.sectionGrid1.TabIndex = 2;
			// 
			// barGraph1
			// 
			this.barGraph1.BackColor = Color.Black;
			this.barGraph1.Dock = DockStyle.Top;
			this.barGraph1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.barGraph1.ForeColor = Color.Gold;
			this.barGraph1.InitialAngle = 270F;
			this.barGraph1.LineColor = Color.Silver;
			this.barGraph1.Location = new Point(0, 0);
			this.barGraph1.Name = "barGraph1";
			this.barGraph1.ShowStatistics = true;
			this.barGraph1.Size = new Size(782, 297);
			this.barGraph1.TabIndex = 3;
			this.barGraph1.Text = "barGraph1";
			this.barGraph1.TotalSize = 100D;
			// 
			// FormArchiveEdit
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.sectionGrid1);
			this.Controls.Add(this.barGraph1);
			this.Name = "FormArchiveEdit";
			this.Size = new Size(782, 636);
			this.ResumeLayout(false);
		}
	}
}
