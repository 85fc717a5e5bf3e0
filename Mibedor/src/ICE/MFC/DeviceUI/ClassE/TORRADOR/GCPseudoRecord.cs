/*
 * Binds one data object to a row of WinForms controls in a TableLayoutPanel, so users can edit the
 * object's properties in that row. Each text box carries a PropertyInfo in its Tag. Key and focus
 * handlers use it to convert the typed text and write it back into the target object. A change
 * then triggers the registered callback and, after Return in the row's last control, a move to the
 * next line. Records are placed in the panel, removed from it and re-placed by row number, and
 * GCRecordSorter orders them through each record's Compare. GCTimedEventDiscrete maps an on/off
 * state onto a pair of analysis event codes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR {
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------

	class GCPseudoRecord : IGCPseudoRecord, IDisposable
	{
		/// <summary>
		/// Imidiate writes the value back on every key release; OnEnter writes it back only on
		/// Return or when the text box loses focus.
		/// </summary>
		public enum dataEntryType
		{
			Imidiate,
			OnEnter
		}

		protected object targetObj;
		/// <summary>
		/// There is one callback per record, so each addTextBox overload that takes a callback
		/// replaces it, and the last one registered serves every text box in the row.
		/// </summary>
		protected OnValueChanged callbackOnValueChanged;

		/// <summary>
		/// While df is true, both text box handlers return without writing anything back.
		/// </summary>
		protected bool df = false;
		protected bool isSorting = false;
		/// <summary>
		/// The row's controls in column order: the list index is the panel column, and the last
		/// entry is the one whose Return triggers NextLine.
		/// </summary>
		protected List<System.Windows.Forms.Control> ctrls = new List<System.Windows.Forms.Control>();

		//-------------------------------------------------------------------------

		public delegate void OnValueChanged(TextBox textBox);

		public GCPseudoRecord(object pItem)
		{
			targetObj = pItem;
		}
		
		/// <summary>
		/// Set around a sort so that a Return sent to commit the focused text box does not also
		/// advance to the next line.
		/// </summary>
		public void BeginSort()
		{
			isSorting = true;
		}

		public void EndSort()
		{
			isSorting = false;
		}

		public object TargetObject { get { return targetObj; } }

		//-------------------------------------------------------------------------

		public virtual void AddRecordToTableRefresh(int rowNum, TableLayoutPanel tPanel)
		{
			_recToTable(this, rowNum, tPanel);
		}

		/// <summary>
		/// Unlike AddRecordToTableRefresh, this also calls Update so subclasses can load current
		/// values into the controls.
		/// </summary>
		public virtual void AddRecordToTable(int rowNum, TableLayoutPanel tPanel)
		{
			_recToTable(this, rowNum, tPanel);
			Update();
		}

		public virtual void RemoveRecord(TableLayoutPanel tPanel)
		{
			_recFromTable(this, tPanel);
		}

		public virtual void Update() { }

		public virtual void NextLine() { }

		public virtual void Commit() { }

		public virtual void UpdateLive(ICoreResultsE dat) { }

		/// <summary>
		/// Focuses the first control in column order that can take focus; a row with no focusable
		/// control is left as is.
		/// </summary>
		public virtual void SetFocus() {
			for (int ix = 0; ix < ctrls.Count; ix++)
			{
				if (ctrls[ix].CanFocus)
				{
					ctrls[ix].Focus();
					break;
				}
			}
		}

		/// <summary>
		/// The base record treats every pair as equal, so sorting does nothing useful until a
		/// subclass overrides this.
		/// </summary>
		public virtual int Compare(IGCPseudoRecord iRec, int fieldIndex)
		{
			return 0;
		}

		
		/// <summary>
		/// Disposes the row's controls but leaves them in the list, so the record should already
		/// have been removed from the panel.
		/// </summary>
		public virtual void Dispose() {
			for (int ix = 0; ix < ctrls.Count; ix++)
				ctrls[ix].Dispose();
		}

		//-------------------------------------------------------------------------

		protected void textbox_KeyDown(object sender, KeyEventArgs e)
		{
			// On Return, the handler writes the text back. On success it may advance a line,
			// swallows the key and notifies the callback. A failed parse leaves the text in place
			// and raises no callback.
			if (!df) {
				if (e.KeyCode == Keys.Return) {
					if (_updateFromTextBox(targetObj, sender)) {
						int index = ctrls.IndexOf(sender as Control);

						// A Return in the last column of the row moves on, unless a sort is in
						// progress.
						if (index == ctrls.Count - 1 && !this.isSorting)
							NextLine();

						e.SuppressKeyPress = true;

						if (callbackOnValueChanged != null)
							callbackOnValueChanged(sender as TextBox);
					}

					// Return is marked handled even when the text could not be converted.
					e.Handled = true;
				}
			}
		}

		protected void textbox_KeyUpOrLeave(object sender, EventArgs e)
		{
			if (!df) {
				if (_updateFromTextBox(targetObj, sender)) {
					if (callbackOnValueChanged != null)
						callbackOnValueChanged(sender as TextBox);
				}
			}
		}

		/// <summary>
		/// The data entry type picks which events commit the text: KeyDown plus Leave for OnEnter,
		/// KeyUp for Imidiate.
		/// </summary>
		protected void addTextBox(TextBox ctrl, OnValueChanged callback, dataEntryType dataEntryType)
		{
			callbackOnValueChanged = callback;

			if (dataEntryType == dataEntryType.OnEnter) {
				ctrl.KeyDown += new KeyEventHandler(textbox_KeyDown);
				ctrl.Leave += new EventHandler(textbox_KeyUpOrLeave);
			}
			else {
				ctrl.KeyUp += new KeyEventHandler(textbox_KeyUpOrLeave);
			}
			addControl(ctrl);
		}

		protected void addTextBox(CustomTextBox ctrl, OnValueChanged callback)
		{
			callbackOnValueChanged = callback;

			ctrl.KeyDown += new KeyEventHandler(textbox_KeyDown);
			ctrl.Leave += new EventHandler(textbox_KeyUpOrLeave);
			addControl(ctrl);
		}

		protected void addTextBox(TextBox ctrl)
		{
			ctrl.KeyUp += new KeyEventHandler(textbox_KeyUpOrLeave);
			addControl(ctrl);
		}

		protected void addTextBox(CustomTextBox ctrl)
		{
			ctrl.KeyUp += new KeyEventHandler(textbox_KeyUpOrLeave);
			addControl(ctrl);
		}

		protected void addControl(Control ctrl)
		{
			ctrl.Dock = DockStyle.Fill;
			// This provisional tab order is the position within the row, and _recToTable replaces
			// it once the row number is known.
			ctrl.TabIndex = ctrls.Count;
			ctrls.Add(ctrl);
		}

		protected void addControl(Control ctrl, DockStyle dockStyle)
		{
			ctrl.Dock = dockStyle;
			ctrl.TabIndex = ctrls.Count;
			ctrls.Add(ctrl);
		}

		//-------------------------------------------------------------------------

		protected static void _recToTable(GCPseudoRecord rec, int rowNum, TableLayoutPanel tPanel)
		{
			// Tab order runs row by row. With 3 controls in row 2, tabInd starts at 3*2+1 = 7 and
			// the controls get 7, 8 and 9.
			int tabInd = rec.ctrls.Count * rowNum + 1;

			for (int ix = 0; ix < rec.ctrls.Count; ix++) {
				rec.ctrls[ix].TabIndex = tabInd++;

				tPanel.Controls.Add(rec.ctrls[ix], ix, rowNum);
			}
		}

		protected static void _recFromTable(GCPseudoRecord rec, TableLayoutPanel tPanel)
		{
			if (rec.ctrls != null && rec.ctrls.Count > 0) {
				for (int ix = 0; ix < rec.ctrls.Count; ix++)
					tPanel.Controls.Remove(rec.ctrls[ix]);
			}
		}

		protected static bool _updateFromTextBox(object targetObj, object sender)
		{
			TextBox tBox = sender as TextBox;
			// The text box Tag must hold the PropertyInfo of the target property to set.
			PropertyInfo PInfo = tBox.Tag as PropertyInfo;

			bool retVal = true;

			if (PInfo.PropertyType == typeof(System.String)) {
				PInfo.SetValue(targetObj, tBox.Text, null);
			}
			else if (PInfo.PropertyType == typeof(DTANSIString)) {
				// For DT wrapper types, the existing property object is updated in place through
				// Translate, and the result is reported as success.
				DTANSIString dtSrc = PInfo.GetValue(targetObj, null) as DTANSIString;
				dtSrc.Translate(tBox.Text);
			}
			else if (PInfo.PropertyType == typeof(DTByteString)) {
				DTByteString dtSrc = PInfo.GetValue(targetObj, null) as DTByteString;
				dtSrc.Translate(tBox.Text);
			}
			else if (PInfo.PropertyType == typeof(DTSingle)) {
				DTSingle dtSrc = PInfo.GetValue(targetObj, null) as DTSingle;
				dtSrc.Translate(tBox.Text);
			}
			else if (PInfo.PropertyType == typeof(float)) {
				float fVal;
				if (float.TryParse(tBox.Text, out fVal))
					PInfo.SetValue(targetObj, fVal, null);
				else retVal = false;
			}
			else if (PInfo.PropertyType == typeof(ushort)) {
				ushort uSVal;
				string val = tBox.Text;
				// Only the text before the first space is parsed, so "120 ms" is read as "120". A
				// leading space (index 0) leaves the text uncut.
				int index = val.IndexOf(' ');
				if (index > 0) val = val.Substring(0, index);

				if (ushort.TryParse(val, out uSVal))
					PInfo.SetValue(targetObj, uSVal, null);
				else retVal = false;
			}
			else if (PInfo.PropertyType == typeof(double)) {
				double dVal;
				if (double.TryParse(tBox.Text, out dVal))
					PInfo.SetValue(targetObj, dVal, null);
				else retVal = false;
			}
			else if (PInfo.PropertyType == typeof(int)) {
				int iVal;
				string val = tBox.Text;
				if (int.TryParse(val, out iVal))
					PInfo.SetValue(targetObj, iVal, null);
				else retVal = false;
			}
			else
				retVal = false;

			// False means either a parse failure or a property type not handled above; in both
			// cases the target is unchanged.
			return retVal;
		}

		public static void Sort(List<IGCPseudoRecord> list, int fieldIndex)
		{
			// Passes false for isAscending, so GCRecordSorter uses each record's Compare result
			// without negating it.
			list.Sort(new GCRecordSorter(fieldIndex, false));
		}

		public static void Sort(List<IGCPseudoRecord> list, int fieldIndex, bool isAscending)
		{
			list.Sort(new GCRecordSorter(fieldIndex, isAscending));
		}
	}

	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------

	class GCRecordSorter : IComparer<IGCPseudoRecord>
	{
		int columnIndex;
		bool isAscending;

		public GCRecordSorter(int colIndex, bool ascending)
		{
			columnIndex = colIndex;
			isAscending = ascending;
		}

		public int Compare(IGCPseudoRecord x, IGCPseudoRecord y)
		{
			int retVal = x.Compare(y, columnIndex);
			// When isAscending is true the record's result is negated, which reverses the order
			// Compare would give.
			if (isAscending) retVal *= -1;
			return retVal;
		}
	}

	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------

	class GCTimedEventDiscrete
	{
		/// <summary>
		/// Stored as bytes so they can be compared directly with raw event codes and
		/// ITimedEvent.Code.
		/// </summary>
		byte codeOff;
		byte codeOn;

		public IDeviceObject NameSource;
		public string Text;
		public bool State;

		public GCTimedEventDiscrete(string text, edbAnalysisEventCode cOff, edbAnalysisEventCode cOn)
		{
			NameSource = null;

			Text = text;
			codeOff = (byte)cOff;
			codeOn = (byte)cOn;
		}

		public GCTimedEventDiscrete(IDeviceObject iObj, edbAnalysisEventCode cOff, edbAnalysisEventCode cOn)
		{
			NameSource = iObj;

			Text = iObj.ToString();
			codeOff = (byte)cOff;
			codeOn = (byte)cOn;
		}

		/// <summary>
		/// Returns the display word for the on or off code, not for the current State.
		/// </summary>
		public string GetCodeText(bool state)
		{
			return (state ? _getText(codeOn) : _getText(codeOff));
		}

		public bool IsMatch(byte eventCode)
		{
			return (eventCode == codeOff || eventCode == codeOn);
		}

		public byte Code
		{
			get { return (State ? codeOn : codeOff); }
		}

		public void MapFromTimedEvent(ITimedEvent tev)
		{
			// A code matching neither off nor on leaves State unchanged.
			if (tev.Code == codeOff)
				State = false;
			else if (tev.Code == codeOn)
				State = true;
		}

		public void MapToTimedEvent(ITimedEvent tev)
		{
			tev.Code = (State ? codeOn : codeOff);
		}

		public override string ToString()
		{
			// A live NameSource wins over the stored Text, so later renames of the device object
			// show up here.
			return (NameSource != null ? NameSource.ToString() : Text);
		}

		public object Clone()
		{
			// A shallow copy: the clone shares the same NameSource object.
			return MemberwiseClone();
		}

		//-------------------------------------------------

		static string _getText(byte bCode)
		{
			// The two shutoff codes have fixed words. Any other code reads "Off" if its enum name
			// ends in "OFF" in any case, or ends in "Low", and "On" otherwise.
			edbAnalysisEventCode analysisCode = (edbAnalysisEventCode)bCode;

			if (analysisCode == edbAnalysisEventCode.Sample_Shutoff_Disable)
				return ( "Disable" );
			else if (analysisCode == edbAnalysisEventCode.Sample_Shutoff_Enable)
				return ("Enable");
			// An off code may be named by its timed event name, which ends in "Low".
			else if (Enum.GetName(typeof(edbAnalysisEventCode), analysisCode).ToUpper().EndsWith("OFF")
				|| Enum.GetName(typeof(edbAnalysisEventCode), analysisCode).EndsWith("Low"))
				return ("Off");
			else
				return ("On");
		}
	}

	class GCPseudoRecord_CalcAvgs : GCPseudoRecord, IGCPseudoRecord_CalcAvgs
	{
		public GCPseudoRecord_CalcAvgs(object pItem)
			: base(pItem)
		{
			targetObj = pItem;
		}

		/// <summary>
		/// Hook that is called on a record just before the delete routines remove it; the base
		/// version does nothing.
		/// </summary>
		public virtual void ResetRecordChecks()
		{
		}
	}

}
