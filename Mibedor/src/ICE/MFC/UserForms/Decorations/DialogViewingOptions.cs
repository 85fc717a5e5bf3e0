using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using static Mibedor.Devices.DeviceDataTable;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// The viewing options of every grid the program has shown: a list of the grids by title and,
	/// for the chosen one, its column editor. A grid whose options change is marked dirty, so its
	/// view configuration is saved when the program shuts down.
	/// </summary>
	internal class DialogViewingOptions : Form
	{
		private ListBox listGrids;
		private Panel panelOptions;
		private Button buttonClose;

		public DialogViewingOptions()
		{
			this.Text = "Viewing Options";
			this.ClientSize = new Size(720, 480);
			this.listGrids = new ListBox();
			this.listGrids.Dock = DockStyle.Left;
			this.listGrids.Width = 200;
			this.listGrids.SelectedIndexChanged += new EventHandler(this.listGrids_SelectedIndexChanged);
			this.panelOptions = new Panel();
			this.panelOptions.Dock = DockStyle.Fill;
			this.buttonClose = new Button();
			this.buttonClose.Text = "Close";
			this.buttonClose.Dock = DockStyle.Bottom;
			this.buttonClose.DialogResult = DialogResult.OK;
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.listGrids);
			this.Controls.Add(this.buttonClose);
			this.CancelButton = this.buttonClose;
			if (DeviceDataTable.ViewConfiguration != null)
				foreach (SerializationInfo si in DeviceDataTable.ViewConfiguration)
					this.listGrids.Items.Add(new Entry(si));
			if (this.listGrids.Items.Count > 0)
				this.listGrids.SelectedIndex = 0;
		}

		/// <summary>
		/// Called by the column editor when the user renamed a grid.
		/// </summary>
		public void OnTitleChanged(SerializationInfo si)
		{
			DeviceDataTable.SetDirty(si);
			for (int i = 0; i < this.listGrids.Items.Count; i++)
				if (((Entry)this.listGrids.Items[i]).Info == si)
					this.listGrids.Items[i] = this.listGrids.Items[i];
		}

		private void listGrids_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.panelOptions.Controls.Clear();
			Entry entry = this.listGrids.SelectedItem as Entry;
			if (entry != null)
			{
				UserControlViewingOptions options = new UserControlViewingOptions(this, entry.Info);
				options.Dock = DockStyle.Fill;
				this.panelOptions.Controls.Add(options);
			}
		}

		private class Entry
		{
			public SerializationInfo Info;
			public Entry(SerializationInfo si) { Info = si; }
			public override string ToString() { return Info.Title; }
		}
	}
}
