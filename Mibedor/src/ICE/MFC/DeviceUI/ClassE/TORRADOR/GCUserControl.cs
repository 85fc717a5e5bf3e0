/*
 * A base user control for device pages that hold lists of record rows in TableLayoutPanels.
 * Validation, showing, updating and committing are passed down to nested controls. Shared helpers
 * add, delete, sort and re-lay records by row. Row 0 of each panel is the header, so record i sits
 * in panel row i+1 and panel rows are converted back to list indexes by subtracting one. Header
 * labels can be wired for click sorting, and the page can be detached into a popup window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	class GCUserControl : UserControl, IGCUserControl
	{
		/// <summary>
		/// Owning main form, used for progress updates, event table lookup and popout registration;
		/// it is null when the parameterless constructor is used.
		/// </summary>
		protected MainFormGC dg = null;

		public GCUserControl()
		{
			dg = null;
		}

		public GCUserControl(MainFormGC pForm)
		{
			dg = pForm;
		}

		public GCUserControl(MainFormGC pForm, string pName)
		{
			dg = pForm;
			this.Name = pName;
		}

		//---------------------------------------------------------------------

		public virtual Boolean ValidateBeforeLeaving()
		{
			// Checks only direct child controls that are GCUserControls, and stops at the first
			// one that refuses.
			Boolean retVal = true;

			foreach (Control ctrl in Controls) {
				if (ctrl is GCUserControl)
					if (!((GCUserControl)ctrl).ValidateBeforeLeaving()) {
						retVal = false;
						break;
					}
			}
			return retVal;
		}

		public virtual Boolean OnShowing()
		{
			Boolean retVal = true;

			foreach (Control ctrl in Controls) {
				if (ctrl is GCUserControl)
					if (!((GCUserControl)ctrl).OnShowing()) {
						retVal = false;
						break;
					}
			}
			return retVal;
		}

		public virtual void DoUpdate(IDeviceObject iObj)
		{
			// Walks every descendant control, calling DoUpdate on each one that implements
			// IGCUserControl.
			doUpdate(this, iObj);
		}

		void doUpdate(Control parent, IDeviceObject iObj)
		{
			foreach (Control c in parent.Controls) {
				if (c is IGCUserControl)
					((IGCUserControl)c).DoUpdate(iObj);

				doUpdate(c, iObj);
			}
		}

		public virtual Boolean DoCommit()
		{
			// Commits every IGCUserControl descendant and always reports success; child results
			// are ignored.
			doCommit(this);
			return true;
		}

		void doCommit(Control parent)
		{
			foreach (Control c in parent.Controls) {
				if (c is IGCUserControl)
					((IGCUserControl)c).DoCommit();

				doCommit(c);
			}
		}

		public virtual void UpdateLive(ICoreResultsE dat)
		{ }

		//---------------------------------------------------------------------

		protected void performSort(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, int columnIndex)
		{
			performSort(iList, tPanel, columnIndex, false);
		}

		protected void performSort(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, int columnIndex, Boolean ascending)
		{
			//-----------------------------------------------------------
			// If sorting while on a record textbox, do a commit on the record that has focus, so
			// it takes effect when the record moves....
			//-----------------------------------------------------------

			Control selCtrl = null;

			// Finds the panel cell holding the focused control, if any.
			for (int ix = 0; ix < tPanel.Controls.Count; ix++) {
				if (tPanel.Controls[ix].ContainsFocus) {
					selCtrl = tPanel.Controls[ix];
					break;
				}
			}

			if (selCtrl != null && selCtrl is TextBox) {
				// Subtracts one for the header row to get the list index of the focused record.
				int row = tPanel.GetCellPosition(selCtrl).Row - 1;
				iList[row].BeginSort();
				// A Return is sent to the focused text box and pumped at once through DoEvents, so
				// its KeyDown handler commits the typed value before the records move. BeginSort
				// keeps that Return from advancing a line.
				SendKeys.Send("{ENTER}");
				Application.DoEvents();
				iList[row].EndSort();
			}

			//-----------------------------------------------------------

			iList.Sort(new GCRecordSorter(columnIndex, ascending));
			// The list is sorted in place first, then the panel is rebuilt to match it.
			refreshTable(iList, tPanel);
		}

		//---------------------------------------------------------------------

		protected void refreshTable(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
		{
			// Removes every record before re-adding any, so no cell is still taken by a record's
			// old position. Layout is suspended so the panel reflows only once.
			if (iList.Count > 0) {
				tPanel.SuspendLayout();

				//first remove all of the visuals from the current display
				for (int ix = 0; ix < iList.Count; ix++)
					iList[ix].RemoveRecord(tPanel);

				//then add back in the visuals in the new sorted order
				for (int ix = 0; ix < iList.Count; ix++)
					iList[ix].AddRecordToTableRefresh(ix + 1, tPanel);

				tPanel.ResumeLayout();
			}
		}

		protected float updateTable(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, float val)
		{
			// Places each record in row index+1 and reports progress once per record, threading
			// the running progress value through and returning it.
			if (iList.Count > 0) {
				for (int ix = 0; ix < iList.Count; ix++) {
					iList[ix].AddRecordToTable(ix + 1, tPanel);
					val = dg.ProgressUpdate(val);
				}

				// One row for the header and one spare, so 5 records give RowCount 7.
				tPanel.RowCount = iList.Count + 2;
			}
			return val;
		}

		protected int findSelectedLine(TableLayoutPanel tPanel)
		{
			for (int ix = 0; ix < tPanel.Controls.Count; ix++) {
				if (tPanel.Controls[ix].ContainsFocus) {
					// Returns the panel row, header included, or -1 when nothing in the panel has
					// focus.
					return tPanel.GetCellPosition(tPanel.Controls[ix]).Row;
				}
			}
			return -1;
		}

		protected IGCPseudoRecord addRecord(IGCPseudoRecord iRec, List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
		{
			iList.Add(iRec);
			// The new record is last, so its panel row equals the new list count; for example, the
			// 4th record goes to row 4.
			iRec.AddRecordToTable(iList.Count, tPanel);
			tPanel.RowCount = iList.Count + 2;

			iRec.SetFocus();
			return iRec;
		}

		protected void delRecord(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
		{
			if (iList != null && tPanel != null) {
				// If nothing in the table has focus, the last record gets focus, so a delete with
				// no selection removes the last row.
				DefaultSelectToLastRow(tPanel, iList);
				// Converts the panel row to a list index; no focus gives -2 and an empty list
				// gives no focus, so nothing is deleted in either case.
				int index = findSelectedLine(tPanel) - 1;
				if (index >= 0) {
					IGCPseudoRecord_CalcAvgs rec_calcAvg = iList[index] as IGCPseudoRecord_CalcAvgs;
					if (rec_calcAvg != null) {
						rec_calcAvg.ResetRecordChecks();
					}
					IGCPseudoRecord iRec = iList[index];
					iRec.RemoveRecord(tPanel);
					iRec.Dispose();
					iList.Remove(iRec);

					// The target object is also removed from its parent device array, matched by
					// reference, so the data and the display stay in step.
					IDeviceArray iObjList = (iRec.TargetObject as IDeviceObject).Parent as IDeviceArray;

					if (iObjList != null) {
						for (int ixSrc = 0; ixSrc < iObjList.Count; ixSrc++) {
							if (iRec.TargetObject == iObjList.GetMappedObject(ixSrc)) {
								iObjList.RemoveAt(ixSrc);
								break;
							}
						}
					}

					tPanel.SuspendLayout();
					// Every later record is moved up one row. Deleting index 2 of 5 re-places the
					// old index 3 and 4 records at rows 3 and 4.
					while (index < iList.Count) {
						iList[index].RemoveRecord(tPanel);
						iList[index].AddRecordToTable(index + 1, tPanel);

						index++;
					}
					tPanel.RowCount = iList.Count + 2;
					tPanel.ResumeLayout();
				}
			}
		}

		protected void DefaultSelectToLastRow(TableLayoutPanel table, List<IGCPseudoRecord> pageRecs)
		{
			int curRow = -1;
			bool foundCurRow = false;
			for (int ix = 0; ix < table.Controls.Count; ix++)
			{
				if (table.Controls[ix].ContainsFocus) {
					foundCurRow = true;
					curRow = table.GetCellPosition(table.Controls[ix]).Row - 1;
				}
			}
			// Only changes focus when no control in the table has it.
			if (!foundCurRow && pageRecs.Count > 0) {
				pageRecs[pageRecs.Count - 1].SetFocus();
			}
		}

		protected void delRecordOnly(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, int iListIndex)
		{
			if (iList != null && tPanel != null) {
				// Like delRecord, but the caller gives the list index and the target object stays
				// in its parent device array.
				if (iListIndex >= 0)
				{
					IGCPseudoRecord_CalcAvgs rec_calcAvg = iList[iListIndex] as IGCPseudoRecord_CalcAvgs;
					if (rec_calcAvg != null) {
						rec_calcAvg.ResetRecordChecks();
					}
					IGCPseudoRecord iRec = iList[iListIndex];
					iRec.RemoveRecord(tPanel);
					iRec.Dispose();
					iList.Remove(iRec);

					IDeviceArray iObjList = (iRec.TargetObject as IDeviceObject).Parent as IDeviceArray;

					tPanel.SuspendLayout();
					while (iListIndex < iList.Count)
					{
						iList[iListIndex].RemoveRecord(tPanel);
						iList[iListIndex].AddRecordToTable(iListIndex + 1, tPanel);

						iListIndex++;
					}
					tPanel.RowCount = iList.Count + 2;
					tPanel.ResumeLayout();
				}
			}
		}
		
		protected void delRecordOnDisplay_SpecRow(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, IGCPseudoRecord rec, int listIndex)
		{
			if (iList != null && tPanel != null) {
				ITimedEventTables iObj = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
				ITimedEventTable iTable = iObj.Tables[0];
				int tableIndex = listIndex;

				// Removes only this record's controls and list entry; it does not dispose the
				// record or move the records after it.
				if (rec != null) {
					IGCPseudoRecord selRec = rec;
					selRec.RemoveRecord(tPanel);
					iList.Remove(selRec);
				}
			}
		}

		//---------------------------------------------------------------------

		protected static List<Label> _getLabels(TableLayoutPanel tPanel, MouseEventHandler handler)
		{
			List<Label> labels = new List<Label>();

			// Scans header row 0 from the left and stops at the first cell that is not a Label;
			// each label found is hooked to the click handler.
			for (int i = 0; i < tPanel.ColumnCount; i++) {
				Label lbl = tPanel.GetControlFromPosition(i, 0) as Label;
				if (lbl != null) {
					lbl.Dock = DockStyle.Top;
					lbl.MouseClick += handler;
					labels.Add(lbl);
				}
				else {
					break;
				}
			}
			return labels;
		}

		protected static List<Panel> _getPanels(TableLayoutPanel tPanel, MouseEventHandler handler)
		{
			List<Panel> Panels = new List<Panel>();

			for (int i = 0; i < tPanel.ColumnCount; i++) {
				Panel lbl = tPanel.GetControlFromPosition(i, 0) as Panel;
				if (lbl != null) {
					lbl.Dock = DockStyle.Top;
					lbl.MouseClick += handler;
					Panels.Add(lbl);
				}
				else {
					break;
				}
			}
			return Panels;
		}

		protected static int _getActiveColumn(object sender, List<Label> labels, int currentIndex)
		{
			// Returns the clicked column index to switch to it, or -1 when the clicked label is
			// already the current column.
			int retVal = -1;			// no change
			Label lbl = sender as Label;

			for (int ix = 0; ix < labels.Count; ix++) {
				if (labels[ix] == lbl) {
					// Clicking the current column resets its look to the default header style; any
					// other click highlights the clicked label.
					if (ix == currentIndex) {
						labels[ix].BackColor = ColorTranslator.FromHtml("#4472c4");
						labels[ix].BorderStyle = BorderStyle.None;
					}
					else {
						labels[ix].BackColor = System.Drawing.Color.Blue;
						labels[ix].BorderStyle = BorderStyle.Fixed3D;
						retVal = ix;
					}
				}
				else {
					labels[ix].BackColor = ColorTranslator.FromHtml("#4472c4");
					labels[ix].BorderStyle = BorderStyle.None;
				}
			}
			return retVal;
		}

		//---------------------------------------------------------------------

		protected void Button_PopPageOut_Click(object sender, EventArgs e)
		{
			window_popout();
		}

		protected void window_popout()
		{
			// Registers the page with the main form, detaches it from its parent and hosts it in a
			// modeless BasePopup.
			if (dg != null) {
				dg.addPopout(this);
			}
			this.Parent.Controls.Remove(this);
			BasePopup bp = new BasePopup(this, dg);
			bp.Show();
		}

		public virtual void AddOnDoubleClick(object node)
		{

		}

	}
}
