using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// The section permissions of one device context: one row per section with a choice of no
	/// access, read only or read and write. Choices go straight into the group's options;
	/// Parse shows the options again after they were changed elsewhere.
	/// </summary>
	internal class UserControlContextOptions : UserControl
	{
		private ContextPermissionGroup group;
		private DataGridView grid;

		public UserControlContextOptions(ContextPermissionGroup pGroup)
		{
			this.group = pGroup;
			this.grid = new DataGridView();
			this.grid.Dock = DockStyle.Fill;
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.RowHeadersVisible = false;
			this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Section", ReadOnly = true });
			DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn() { HeaderText = "Permission" };
			col.Items.AddRange(Enum.GetNames(typeof(Permission)));
			this.grid.Columns.Add(col);
			this.grid.CellValueChanged += new DataGridViewCellEventHandler(this.grid_CellValueChanged);
			this.Controls.Add(this.grid);
			this.Parse();
		}

		public void Parse()
		{
			this.grid.Rows.Clear();
			for (int i = 0; i < this.group.Options.Length; i++)
				this.grid.Rows.Add(this.group.Options[i].Section.ToString(), this.group.Options[i].Permit.ToString());
		}

		private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex == 1)
				this.group.Options[e.RowIndex].Permit = (Permission)Enum.Parse(typeof(Permission), (string)this.grid.Rows[e.RowIndex].Cells[1].Value);
		}
	}
}
