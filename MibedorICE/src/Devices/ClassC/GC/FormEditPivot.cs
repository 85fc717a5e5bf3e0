/*
 * Edits the pivot table setup section with three parts: a grid of the pivot table's items, a group
 * of five C6+ split boxes bound to the application parameters' ComponentSplits, and a simulation
 * control bound to the basic setup. OnContentLoad fills the grid and hides the simulation control
 * when the basic setup is not an ISystemBasics2251. OnContentChanged with a null object refreshes
 * all three parts from the device. OnContentCommit writes the splits and stream masks back and
 * then commits the grid. Pressing Return or Escape in a split box commits or reverts the splits on
 * their own.
 */
namespace Mibedor.ICE.Devices.ClassC.GC
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using Mibedor.ICE;
	using Mibedor.ICE.Types;
	using Mibedor.ICE.Desktop;
	using Mibedor.ICE.Desktop.Geometrics;
	using Mibedor.ICE.Desktop.DbControls;
	using Mibedor.ICE.Types.Classes;
	using Mibedor.ICE.Enumerations;
	using Mibedor.ICE.Types.Interfaces;

	using Mibedor.ICE.UserForms.Attributes;
	using Mibedor.ICE.UserForms.Decorations;


	/// <summary>
	/// The section attribute ties this panel to the same section code that OnContentLoad uses to
	/// look up the pivot table.
	/// </summary>
	[Section(SectionCode.Setup_Pivot_Table)]
	internal class FormEditPivot : DeskContent
	{
		private Mibedor.ICE.Desktop.Geometrics.SectionGrid sectionGrid1;
		/// <summary> Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Splitter splitter1;
		private Mibedor.ICE.Desktop.DbControls.DbGroupBox groupBoxSplits;
		private Mibedor.ICE.Desktop.DbControls.DbTextBox textBox8;
		private Mibedor.ICE.Desktop.DbControls.DbLabel label9;
		private Mibedor.ICE.Desktop.DbControls.DbTextBox textBox7;
		private Mibedor.ICE.Desktop.DbControls.DbLabel label8;
		private Mibedor.ICE.Desktop.DbControls.DbTextBox textBox6;
		private Mibedor.ICE.Desktop.DbControls.DbLabel label7;
		private Mibedor.ICE.Desktop.DbControls.DbTextBox textBox5;
		private Mibedor.ICE.Desktop.DbControls.DbLabel label6;
		private Mibedor.ICE.Desktop.DbControls.DbTextBox textBox4;
		private Mibedor.ICE.Desktop.DbControls.DbLabel label5;
		private System.Windows.Forms.Splitter splitter2;
		private Mibedor.ICE.UserForms.Decorations.UserControlSim2251 userControlSim22511;
		private System.Windows.Forms.Label label1;

		public FormEditPivot()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Labels label5 to label9 get RealComponent6 to RealComponent10 in order, matching
			// textBox4 to textBox8, which hold split indices 0 to 4.
			label5.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.RealComponent6);
			label6.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.RealComponent7);
			label7.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.RealComponent8);
			label8.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.RealComponent9);
			label9.SetEnumID(typeof(edbGlobalComponentID), (int)edbGlobalComponentID.RealComponent10);
		}

		//------------------------------------------------------------------
		#region OnContentLoad

		/// <remarks>Extends <see cref="DeskContent.OnContentLoad"/></remarks>
		public override void OnContentLoad()
		{
			IPivotTable table;
			table = DeviceApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
			sectionGrid1.OnContentLoad(table.PivotItems);

			ISystemBasics2251 basic;
			basic = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
			// The control and its splitter are hidden together. The grid is docked to fill, so it
			// takes the space they free.
			if(basic == null)
			{
				userControlSim22511.Visible = false;
				splitter2.Visible = false;
			}
		
			base.OnContentLoad();
		}
		#endregion

		//------------------------------------------------------------------
		#region OnContentChanged

		/// <remarks>Extends <see cref="IDeviceContent.OnContentChanged"/></remarks>
		public override void OnContentChanged(IDeviceObject pIObj)
		{
			// Only a null argument triggers a refresh; a non-null object is ignored by this panel.
			if(pIObj == null)
			{
				updateSplits();
				sectionGrid1.OnContentChanged(pIObj);

				ISystemBasics2251 basic;
				basic = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
				if(basic != null)
				{
					// The calibration tables are only pushed into the control; OnContentCommit
					// reads back just the two stream masks.
					userControlSim22511.SetTable1(basic.CalTable1);
					userControlSim22511.SetTable2(basic.CalTable2);
					userControlSim22511.Stream1Mask = basic.StreamMask1;
					userControlSim22511.Stream2Mask = basic.StreamMask2;
				}
			}
		}
		#endregion

		//------------------------------------------------------------------
		#region OnContentCommit

		public override void OnContentCommit()
		{
			// The splits and masks are written before the grid commits, so the grid's commit runs
			// last.
			commitSplits();

			ISystemBasics2251 basic;
			basic = DeviceApp[SectionCode.Setup_Basic] as ISystemBasics2251;
			if(basic != null)
			{
				basic.StreamMask1 = userControlSim22511.Stream1Mask;
				basic.StreamMask2 = userControlSim22511.Stream2Mask;
			}

			sectionGrid1.OnContentCommit();
		}
		#endregion

		//------------------------------------------------------------------
		#region private component splits

		private void commitSplits()
		{
			float fTemp;
			DTSingles splits;
			IParametersAGA5 app;

			app = DeviceApp[SectionCode.Setup_Application] as IParametersAGA5;
			if(app != null)
			{
				splits = app.ComponentSplits;
				if(splits != null)
				{
					// Each box is parsed on its own with the current culture. For example, if
					// textBox6 holds "abc", splits[2] keeps its stored value while the other four
					// are still written.
					if(float.TryParse(textBox4.Text, out fTemp) == true)
						splits[0] = fTemp;
					if(float.TryParse(textBox5.Text, out fTemp) == true)
						splits[1] = fTemp;
					if(float.TryParse(textBox6.Text, out fTemp) == true)
						splits[2] = fTemp;
					if(float.TryParse(textBox7.Text, out fTemp) == true)
						splits[3] = fTemp;
					if(float.TryParse(textBox8.Text, out fTemp) == true)
						splits[4] = fTemp;
				}
			}
		}
		private void updateSplits()
		{
			DTSingles splits;
			IParametersAGA5 app;

			app = DeviceApp[SectionCode.Setup_Application] as IParametersAGA5;
			if(app != null)
			{
				splits = app.ComponentSplits;
				if(splits != null)
				{
					// The values are shown with default float formatting, so a commit reparses the
					// same text.
					textBox4.Text = splits[0].ToString();
					textBox5.Text = splits[1].ToString();
					textBox6.Text = splits[2].ToString();
					textBox7.Text = splits[3].ToString();
					textBox8.Text = splits[4].ToString();
					groupBoxSplits.Visible = true;
				}
				else
					groupBoxSplits.Visible = false;
			}
			else
				groupBoxSplits.Visible = false;
		}

		/// <summary>
		/// Shared by all five split boxes. Return writes every box and then reloads them, so any
		/// box with unparsable text reverts to the stored value. Escape reloads without writing,
		/// discarding unsaved edits.
		/// </summary>
		private void textBoxSplit_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Return)
			{
				commitSplits();
				updateSplits();
			}
			else if(e.KeyData == Keys.Escape)
				updateSplits();
		}
		#endregion

		/// <remarks>Overrides <see cref="Object.ToString"/></remarks>
		public override string ToString()
		{
			// The display name comes from the Language lookup for this section's component ID,
			// resolved against the current DeviceApp.
			return Language.Name((int)edbSectionComponentID.Setup_Pivot_Table, DeviceApp);
		}

		#region Windows Form Designer generated code
		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer-created components are disposed here; child controls are disposed
			// through the base class.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBoxSplits = new Mibedor.ICE.Desktop.DbControls.DbGroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox8 = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
			this.label9 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
			this.textBox7 = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
			this.label8 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
			this.textBox6 = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
			this.label7 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
			this.textBox5 = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
			this.label6 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
			this.textBox4 = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
			this.label5 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.userControlSim22511 = new Mibedor.ICE.UserForms.Decorations.UserControlSim2251();
			this.groupBoxSplits.SuspendLayout();
			this.SuspendLayout();
			// 
			// sectionGrid1
			// 
			this.sectionGrid1.AllowDrop = true;
			this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.sectionGrid1.Dock = DockStyle.Fill;
			this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
			this.sectionGrid1.Name = "sectionGrid1";
			this.sectionGrid1.Size = new System.Drawing.Size(715, 288);
			this.sectionGrid1.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(715, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 549);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// groupBoxSplits
			// 
			this.groupBoxSplits.Controls.Add(this.label1);
			this.groupBoxSplits.Controls.Add(this.textBox8);
			this.groupBoxSplits.Controls.Add(this.label9);
			this.groupBoxSplits.Controls.Add(this.textBox7);
			this.groupBoxSplits.Controls.Add(this.label8);
			this.groupBoxSplits.Controls.Add(this.textBox6);
			this.groupBoxSplits.Controls.Add(this.label7);
			this.groupBoxSplits.Controls.Add(this.textBox5);
			this.groupBoxSplits.Controls.Add(this.label6);
			this.groupBoxSplits.Controls.Add(this.textBox4);
			this.groupBoxSplits.Controls.Add(this.label5);
			this.groupBoxSplits.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBoxSplits.Location = new System.Drawing.Point(718, 0);
			this.groupBoxSplits.Name = "groupBoxSplits";
			this.groupBoxSplits.ObjectID = 274;
			this.groupBoxSplits.Size = new System.Drawing.Size(221, 549);
			this.groupBoxSplits.TabIndex = 15;
			this.groupBoxSplits.TabStop = false;
			this.groupBoxSplits.Text = "C6+ Split (Anchor to Hexane)";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 147);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(146, 57);
			this.label1.TabIndex = 16;
			this.label1.Text = "Note  :  Changes to split values requires an \'Update\' on the properties table";
			// 
			// textBox8
			// 
			this.textBox8.Location = new System.Drawing.Point(6, 124);
			this.textBox8.Name = "textBox8";
			this.textBox8.ObjectID = -1;
			this.textBox8.Size = new System.Drawing.Size(100, 20);
			this.textBox8.TabIndex = 15;
			this.textBox8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(126, 128);
			this.label9.Name = "label9";
			this.label9.ObjectID = -1;
			this.label9.Size = new System.Drawing.Size(26, 13);
			this.label9.TabIndex = 14;
			this.label9.Text = "C10";
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(6, 98);
			this.textBox7.Name = "textBox7";
			this.textBox7.ObjectID = -1;
			this.textBox7.Size = new System.Drawing.Size(100, 20);
			this.textBox7.TabIndex = 13;
			this.textBox7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(126, 102);
			this.label8.Name = "label8";
			this.label8.ObjectID = -1;
			this.label8.Size = new System.Drawing.Size(20, 13);
			this.label8.TabIndex = 12;
			this.label8.Text = "C9";
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(6, 72);
			this.textBox6.Name = "textBox6";
			this.textBox6.ObjectID = -1;
			this.textBox6.Size = new System.Drawing.Size(100, 20);
			this.textBox6.TabIndex = 11;
			this.textBox6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(126, 76);
			this.label7.Name = "label7";
			this.label7.ObjectID = -1;
			this.label7.Size = new System.Drawing.Size(20, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "C8";
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(6, 46);
			this.textBox5.Name = "textBox5";
			this.textBox5.ObjectID = -1;
			this.textBox5.Size = new System.Drawing.Size(100, 20);
			this.textBox5.TabIndex = 9;
			this.textBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(126, 50);
			this.label6.Name = "label6";
			this.label6.ObjectID = -1;
			this.label6.Size = new System.Drawing.Size(20, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "C7";
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(6, 20);
			this.textBox4.Name = "textBox4";
			this.textBox4.ObjectID = -1;
			this.textBox4.Size = new System.Drawing.Size(100, 20);
			this.textBox4.TabIndex = 7;
			this.textBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(126, 24);
			this.label5.Name = "label5";
			this.label5.ObjectID = -1;
			this.label5.Size = new System.Drawing.Size(20, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "C6";
			// 
			// splitter2
			// 
			this.splitter2.Dock = DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 288);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(715, 3);
			this.splitter2.TabIndex = 16;
			this.splitter2.TabStop = false;
			// 
			// userControlSim22511
			// 
			this.userControlSim22511.Dock = DockStyle.Bottom;
			this.userControlSim22511.Location = new System.Drawing.Point(0, 291);
			this.userControlSim22511.Name = "userControlSim22511";
			this.userControlSim22511.Size = new System.Drawing.Size(715, 258);
			this.userControlSim22511.Stream1Mask = 0;
			this.userControlSim22511.Stream2Mask = 0;
			this.userControlSim22511.TabIndex = 17;
			// 
			// FormEditPivot
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sectionGrid1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.userControlSim22511);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.groupBoxSplits);
			this.Name = "FormEditPivot";
			this.Size = new System.Drawing.Size(939, 549);
			this.groupBoxSplits.ResumeLayout(false);
			this.groupBoxSplits.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
