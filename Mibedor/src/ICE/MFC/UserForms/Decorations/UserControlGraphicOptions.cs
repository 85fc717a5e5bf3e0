using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// The options of a graphic display (timeouts, layout, buttons, LED timers) in a property
	/// grid. Edits go to the display object, which the page commits.
	/// </summary>
	internal class UserControlGraphicOptions : UserControl
	{
		private PropertyGrid propertyGrid;
		private UserControlExtendedASCIIKeypad keypad = null;

		public UserControlGraphicOptions()
		{
			this.propertyGrid = new PropertyGrid();
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.HelpVisible = false;
			this.propertyGrid.Enter += new EventHandler(this.propertyGrid_Enter);
			this.propertyGrid.Leave += new EventHandler(this.propertyGrid_Leave);
			this.Controls.Add(this.propertyGrid);
		}

		public void RegisterExtendedKeypad(UserControlExtendedASCIIKeypad ctrl)
		{
			this.keypad = ctrl;
		}

		public void OnContentLoad(IGraphicDisplay display)
		{
			this.propertyGrid.SelectedObject = display;
		}

		public void OnContentChanged(IGraphicDisplay display)
		{
			if (this.propertyGrid.SelectedObject != display)
				this.propertyGrid.SelectedObject = display;
			else
				this.propertyGrid.Refresh();
		}

		/// <summary>
		/// The grid writes into the display as each value is entered; this only ends an edit
		/// still in progress.
		/// </summary>
		public void OnContentCommit(IGraphicDisplay display)
		{
			this.Validate();
		}

		private void propertyGrid_Enter(object sender, EventArgs e)
		{
			if (this.keypad != null) this.keypad.SetFocusControl(this.propertyGrid.ActiveControl);
		}

		private void propertyGrid_Leave(object sender, EventArgs e)
		{
			if (this.keypad != null) this.keypad.SetFocusControl(null);
		}
	}
}
