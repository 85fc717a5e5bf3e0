using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Editors;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// One analysis of the analyses page: its settings in a property grid, and a switch that
	/// shows its lockout, during which the page's variable database lists lockout entries.
	/// </summary>
	internal class UserControlAnalysis : UserControl
	{
		private FormAnalyses owner;
		private IHybridAnalysis analysis = null;
		private PropertyGrid propertyGrid;
		private CheckBox checkLockout;

		public UserControlAnalysis(FormAnalyses pOwner)
		{
			this.owner = pOwner;
			this.propertyGrid = new PropertyGrid();
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.ToolbarVisible = false;
			this.checkLockout = new CheckBox();
			this.checkLockout.Dock = DockStyle.Top;
			this.checkLockout.Text = "Lockout";
			this.checkLockout.CheckedChanged += new EventHandler(this.checkLockout_CheckedChanged);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.checkLockout);
			this.Dock = DockStyle.Fill;
		}

		public bool IsLockoutShowing
		{
			get { return this.checkLockout.Checked; }
		}

		public void OnContentLoad(IHybridAnalysis pAnalysis)
		{
			this.analysis = pAnalysis;
			this.OnLanguageChange();
			this.propertyGrid.SelectedObject = pAnalysis;
		}

		public void OnContentChanged(IDeviceObject pIObj)
		{
			this.propertyGrid.Refresh();
		}

		public void OnContentUpdate(object sender, IDeviceObject pIObj)
		{
			if (sender != this) this.propertyGrid.Refresh();
		}

		/// <summary>
		/// The grid writes into the analysis as each value is entered; this only ends an edit
		/// still in progress.
		/// </summary>
		public void OnContentCommit()
		{
			this.Validate();
		}

		public void OnLanguageChange()
		{
			// Entry 428 is the analysis' lockout value.
			if (this.analysis != null) this.checkLockout.Text = Language.Name(428, this.analysis.App);
			this.propertyGrid.Refresh();
		}

		private void checkLockout_CheckedChanged(object sender, EventArgs e)
		{
			this.owner.OnPrepareShow();
		}
	}
}
