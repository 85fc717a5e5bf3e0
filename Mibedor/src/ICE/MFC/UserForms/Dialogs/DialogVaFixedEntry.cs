using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Small entry box that turns a variable attribute into a fixed value: the number typed is
	/// stored in the locator as an IEEE float and the attribute marks it a fixed float. Enter
	/// accepts, Escape or leaving the box cancels.
	/// </summary>
	internal class DialogVaFixedEntry : Form
	{
		public delegate void OnFixedValueSet(IVariableAttribute va);

		/// <summary>
		/// Called with the variable attribute once a fixed value has been set.
		/// </summary>
		public OnFixedValueSet CallbackIfFixedValueSet = null;

		private IVariableAttribute iVar;
		private TextBox textValue;

		public DialogVaFixedEntry(Control owner, IVariableAttribute pIVar)
		{
			this.iVar = pIVar;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.Text = "Fixed Value";
			this.ClientSize = new Size(140, 24);
			this.textValue = new TextBox();
			this.textValue.Dock = DockStyle.Fill;
			if (pIVar != null && pIVar.FType == VaFetchType.FixedFloat)
				this.textValue.Text = pIVar.Text;
			this.textValue.KeyDown += new KeyEventHandler(this.textValue_KeyDown);
			this.Controls.Add(this.textValue);
			this.Deactivate += new EventHandler(this.dialog_Deactivate);
		}

		/// <summary>
		/// Sets the fixed value; false when the text is not a number.
		/// </summary>
		public bool SetFixedValue(string text)
		{
			float value;
			if (this.iVar == null || !float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
				return false;
			this.iVar.Attribute = this.iVar.App.GetAttributes(edbDataTypeCode.FixedFloat);
			this.iVar.Locator = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
			if (this.CallbackIfFixedValueSet != null)
				this.CallbackIfFixedValueSet(this.iVar);
			return true;
		}

		private void textValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (this.SetFixedValue(this.textValue.Text))
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		private void dialog_Deactivate(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
