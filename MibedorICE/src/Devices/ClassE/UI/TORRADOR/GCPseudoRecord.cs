/*
 * Binds one target object to a row of WinForms controls in a TableLayoutPanel and writes edited
 * text back into that object's properties. Subclasses add controls through addControl or
 * addTextBox, which set their column order. _recToTable places the controls in a given row with
 * row-based tab indices, and RemoveRecord takes them out again. Text boxes commit on Enter or when
 * focus leaves, using the PropertyInfo stored in each box's Tag. GCRecordSorter orders records
 * through their own Compare method for a chosen column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.Controls;
using Mibedor.ICE.Services;

namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
	internal class GCPseudoRecord : IGCPseudoRecord, IDisposable
	{
		protected object targetObj;
		/// <summary>
		/// While isLoading is set, the key and leave handlers write nothing back; while isSorting
		/// is set, Enter in the last column does not call NextLine.
		/// </summary>
		protected bool isLoading = false;
		protected bool isSorting = false;
		protected List<Control> ctrls = new List<Control>();

		public GCPseudoRecord(object pItem) { targetObj = pItem; }

		public void BeginSort() { isSorting = true; }
		public void EndSort() { isSorting = false; }
		public object TargetObject { get { return targetObj; } }

		public virtual void AddRecordToTableRefresh(int rowNum, TableLayoutPanel tPanel) { _recToTable(this, rowNum, tPanel); }	// this is an optimized addrecord that delays the urgent Update call - call it in a tight loop, then call tPanel.PerformLayout
		public virtual void AddRecordToTable(int rowNum, TableLayoutPanel tPanel) { _recToTable(this, rowNum, tPanel); Update(); }	// if you use this call instead, you may consider turning off tPanel's autoscroll property first
		public virtual void RemoveRecord(TableLayoutPanel tPanel) { _recFromTable(this, tPanel); }
		public virtual void Update() { }
		public virtual void NextLine() { }
		public virtual void Commit() { }
    public virtual void UpdateLive(ICoreResultsE dat) { }
    /// <summary>
    /// Focuses the first control, in the order added, that can take focus; does nothing if none
    /// can.
    /// </summary>
    public virtual void SetFocus() { for (int i = 0; i < ctrls.Count; i++) if (ctrls[i].CanFocus) { ctrls[i].Focus(); return; } }
    public virtual int Compare(IGCPseudoRecord iRec, int fieldIndex) { return 0; }
    public virtual void Dispose() { for (int i = 0; i < ctrls.Count; i++) ctrls[i].Dispose(); }
		

    protected void textbox_KeyDown(object sender, KeyEventArgs e)
		{
			if (!isLoading)
			{
				if (e.KeyCode == Keys.Return)
				{
					// When the text fails to parse, the key press is left in the box, but Enter is
					// still marked handled.
					if (_updateFromTextBox(targetObj, sender))
					{
						int i = ctrls.IndexOf(sender as Control);
						// Enter in the last column moves on through NextLine unless a sort is in
						// progress.
						if (i == ctrls.Count - 1 && !isSorting) NextLine();		// no authorizations for multi-edit (although interesting) since sorting also calls keypress
						e.SuppressKeyPress = true;
					}
					e.Handled = true;
				}
			}
		}

		protected void textbox_Leave(object sender, EventArgs e)
		{
			if (!isLoading) _updateFromTextBox(targetObj, sender);
		}

		protected void addTextBox(TextBox ctrl)
		{
			ctrl.KeyDown += new KeyEventHandler(textbox_KeyDown);
			ctrl.Leave += new EventHandler(textbox_Leave);
			addControl(ctrl);
		}
		
		protected void addControl(Control ctrl)
		{
			ctrl.Dock = DockStyle.Fill;
			// Provisional tab index based on the order added; _recToTable overwrites it with a
			// row-based value.
			ctrl.TabIndex = ctrls.Count;
			ctrls.Add(ctrl);
		}

		protected static void _recToTable(GCPseudoRecord rec, int rowNum, TableLayoutPanel tPanel)
		{
			// Tab indices run row by row, starting at 1 for row 0: with 4 controls, row 2 gets 9
			// to 12.
			int ti = (rec.ctrls.Count * rowNum) + 1;
			for (int i = 0; i < rec.ctrls.Count; i++)
			{
				rec.ctrls[i].TabIndex = ti++;
				tPanel.Controls.Add(rec.ctrls[i], i, rowNum);
			}
		}

		protected static void _recFromTable(GCPseudoRecord rec, TableLayoutPanel tPanel)
		{
			if (rec.ctrls != null && rec.ctrls.Count > 0)
			{
				for (int i = 0; i < rec.ctrls.Count; i++) tPanel.Controls.Remove(rec.ctrls[i]); 
			}
		}

		/// <summary>
		/// Requires the sender to be a TextBox whose Tag holds the PropertyInfo to set. Strings are
		/// assigned directly, and the DT wrapper types parse the text into their existing instance
		/// through Translate. Float and ushort values must parse, or the method returns false. Any
		/// other property type also returns false.
		/// </summary>
		protected static bool _updateFromTextBox(object targetObj, object sender)
		{
			TextBox tb = sender as TextBox;
			PropertyInfo pi = tb.Tag as PropertyInfo;
			bool retVal = true;
			if (pi.PropertyType == typeof(string)) pi.SetValue(targetObj, tb.Text, null);
			else if (pi.PropertyType == typeof(DTANSIString))
			{
				DTANSIString ds = pi.GetValue(targetObj, null) as DTANSIString;
				ds.Translate(tb.Text);
			}
			else if (pi.PropertyType == typeof(DTByteString))
			{
				DTByteString ds = pi.GetValue(targetObj, null) as DTByteString;
				ds.Translate(tb.Text);
			}
			else if (pi.PropertyType == typeof(DTSingle))
			{
				DTSingle ds = pi.GetValue(targetObj, null) as DTSingle;
				ds.Translate(tb.Text);
			}
			else if (pi.PropertyType == typeof(float))
			{
				float f;
				if (float.TryParse(tb.Text, out f)) pi.SetValue(targetObj, f, null);
				else retVal = false;
			}
			else if (pi.PropertyType == typeof(ushort))
			{
				ushort f;
				string cand = tb.Text;
				int i = cand.IndexOf(' ');
				// Only the text before the first space is parsed, so "502 s" stores 502.
				if (i > 0) cand = cand.Substring(0, i);
				if (ushort.TryParse(cand, out f)) pi.SetValue(targetObj, f, null);
				else retVal = false;
			}
			else retVal = false;
			return retVal;
		}

		/// <summary>
		/// This overload passes false for isAscending.
		/// </summary>
		public static void Sort(List<IGCPseudoRecord> list, int fieldIndex) { list.Sort(new GCRecordSorter(fieldIndex, false)); }
		public static void Sort(List<IGCPseudoRecord> list, int fieldIndex, bool isAscending)
		{
			list.Sort(new GCRecordSorter(fieldIndex, isAscending));
		}
	}

	internal class GCRecordSorter : IComparer<IGCPseudoRecord>
	{
		private int columnIndex;
		private bool isAscending;

		public GCRecordSorter(int colIndex, bool ascending)
		{
			columnIndex = colIndex;
			isAscending = ascending;
		}

		/// <summary>
		/// Calls the first record's Compare for the column and negates the result when isAscending
		/// is set.
		/// </summary>
		public int Compare(IGCPseudoRecord x, IGCPseudoRecord y)
		{
			int diff = x.Compare(y, columnIndex);
			if (isAscending) diff *= -1;
			return diff;
		}
	}
}
