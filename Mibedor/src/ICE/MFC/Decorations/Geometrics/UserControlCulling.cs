using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	/// <summary>
	/// A caption from the language database beside a number box; hosted in tool strips by
	/// ToolStripNumericUpDown.
	/// </summary>
	internal class UserControlCulling : UserControl
	{
		private Label label;
		private NumericUpDown upDown;
		private int objectID = -1;

		public UserControlCulling()
		{
			this.label = new Label();
			this.label.AutoSize = true;
			this.label.Dock = DockStyle.Left;
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.upDown = new NumericUpDown();
			this.upDown.Dock = DockStyle.Fill;
			this.Controls.Add(this.upDown);
			this.Controls.Add(this.label);
			this.Size = new System.Drawing.Size(120, 22);
		}

		public NumericUpDown UpDownController
		{
			get { return this.upDown; }
		}

		/// <summary>
		/// Language entry of the caption; -1 shows none.
		/// </summary>
		public int ObjectID
		{
			get { return this.objectID; }
			set { this.objectID = value; }
		}

		public void OnLanguageChange(IDeviceApplication pIApp)
		{
			this.label.Text = this.objectID >= 0 ? Language.Name(this.objectID, pIApp) : string.Empty;
		}
	}
}
