/*
 * Provides the shared base for table-editing user controls and a static helper that builds and
 * caches selection lists from a device application. GCUserControl keeps a list of records in step
 * with the rows of a TableLayoutPanel, where row 0 holds the header labels and record i sits in
 * row i + 1. It adds, deletes, sorts and redraws rows, and it turns header-label clicks into a
 * choice of sort column. Populate must first be filled by InitializeVariableList; after that its
 * static arrays feed combo boxes. It converts combo selections to variable attributes in both
 * directions, using byte offsets inside the results stream array.
 */
namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
    using Mibedor.ICE.Desktop;
    using Mibedor.ICE.Types;
    using Mibedor.ICE.Types.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class GCUserControl : UserControl, IGCUserControl
    {
        /// <summary>
        /// Null when the parameterless constructor is used; OnLoad then skips DoUpdate, but
        /// updateTable calls ProgressUpdate on it and so needs a form.
        /// </summary>
        protected MainFormGC mainForm = null;

        public GCUserControl()
        {
            this.mainForm = null;
        }

        public GCUserControl(MainFormGC pForm)
        {
            this.mainForm = pForm;
        }

        /// <summary>
        /// The refresh runs only for instances built with a form, so a control created through the
        /// parameterless constructor loads with no data pulled in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.mainForm != null)
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// The default accepts the commit; subclasses return false to refuse it.
        /// </summary>
        public virtual bool DoCommit()
        {
            return true;
        }

        public virtual void DoUpdate()
        {
        }

        /// <summary>
        /// Returns the panel row of the first child control that contains focus, or -1 when none
        /// does; callers subtract 1 because row 0 is the header.
        /// </summary>
        protected int findSelectedLine(TableLayoutPanel tPanel)
        {
            for (int i = 0; i < tPanel.Controls.Count; i++)
            {
                if (tPanel.Controls[i].ContainsFocus)
                {
                    return tPanel.GetCellPosition(tPanel.Controls[i]).Row;
                }
            }
            return -1;
        }

        /// <summary>
        /// Toggles the highlight on the clicked header label and resets every other label. Clicking
        /// the label at currentIndex again un-highlights it and returns -1; clicking another label
        /// highlights it and returns its index. If sender is not in the list, every label is reset
        /// and -1 is returned.
        /// </summary>
        protected static int _getActiveColumn(object sender, List<Label> labels, int currentIndex)
        {
            int index = -1;
            Label item = sender as Label;
            for (int i = 0; i < labels.Count; i++)
            {
                if (labels[i] == item)
                {
                    if (i == currentIndex)
                    {
                        labels[i].BackColor = System.Drawing.Color.DarkGray;
                        labels[i].BorderStyle = BorderStyle.None;
                    }
                    else
                    {
                        labels[i].BackColor = System.Drawing.Color.LightGray;
                        labels[i].BorderStyle = BorderStyle.Fixed3D;
                        index = i;
                    }
                }
                else
                {
                    labels[i].BackColor = System.Drawing.Color.DarkGray;
                    labels[i].BorderStyle = BorderStyle.None;
                }
            }
            return index;
        }

        /// <summary>
        /// Collects the header labels from row 0, left to right, and attaches the click handler to
        /// each one. It stops at the first cell that is not a Label, so labels after a gap are
        /// skipped. Each call attaches the handler again, so a second call on the same panel makes
        /// one click raise it twice.
        /// </summary>
        protected static List<Label> _getLabels(TableLayoutPanel tPanel, MouseEventHandler handler)
        {
            List<Label> list = new List<Label>();
            for (int i = 0; i < tPanel.ColumnCount; i++)
            {
                Label item = tPanel.GetControlFromPosition(i, 0) as Label;
                if (item != null)
                {
                    item.MouseClick += handler;
                    list.Add(item);
                }
                else
                {
                    return list;
                }
            }
            return list;
        }

        /// <summary>
        /// The shorter overload sorts in descending order.
        /// </summary>
        protected void performSort(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, int columnIndex)
        {
            this.performSort(iList, tPanel, columnIndex, false);
        }

        /// <summary>
        /// Before sorting, a focused TextBox still holding an edit has that edit pushed into its
        /// record. The row minus 1 gives the record index, the Enter key is sent, and DoEvents
        /// processes it between BeginSort and EndSort. Only then does the list get sorted and the
        /// table rebuilt from the new order.
        /// </summary>
        protected void performSort(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, int columnIndex, bool ascending)
        {
            Control c = null;
            for (int i = 0; i < tPanel.Controls.Count; i++)
            {
                if (tPanel.Controls[i].ContainsFocus)
                {
                    c = tPanel.Controls[i];
                    break;
                }
            }
            if ((c != null) && (c is TextBox))
            {
                int index = tPanel.GetCellPosition(c).Row - 1;
                iList[index].BeginSort();
                // SendKeys only queues the keystroke; the DoEvents call after it is what makes the
                // TextBox handle it before EndSort.
                SendKeys.Send("{ENTER}");
                System.Windows.Forms.Application.DoEvents();
                iList[index].EndSort();
            }
            iList.Sort(new GCRecordSorter(columnIndex, ascending));
            this.refreshTable(iList, tPanel);
        }

        /// <summary>
        /// Takes every record out of the panel before placing any back, so no row is filled twice
        /// while records change places. Records are then added at rows 1..n in list order. The
        /// panel's layout is suspended for the whole pass, and an empty list leaves the panel
        /// unchanged. RowCount is not touched, since the number of records stays the same.
        /// </summary>
        protected void refreshTable(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
        {
            if (iList.Count > 0)
            {
                tPanel.SuspendLayout();
                for (int i = 0; i < iList.Count; i++)
                {
                    iList[i].RemoveRecord(tPanel);
                }
                for (int j = 0; j < iList.Count; j++)
                {
                    iList[j].AddRecordToTableRefresh(j + 1, tPanel);
                }
                tPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Places each record at row i + 1 and threads the progress value through
        /// mainForm.ProgressUpdate, returning the last value. An empty list returns val unchanged.
        /// </summary>
        protected float updateTable(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, float val)
        {
            if (iList.Count > 0)
            {
                for (int i = 0; i < iList.Count; i++)
                {
                    iList[i].AddRecordToTable(i + 1, tPanel);
                    val = this.mainForm.ProgressUpdate(val);
                }
                // n record rows plus the header row plus one more row.
                tPanel.RowCount = iList.Count + 2;
            }
            return val;
        }

        /// <summary>
        /// The record is appended first, so the new list count equals its row number, with the
        /// header at row 0.
        /// </summary>
        protected void addRecord(IGCPseudoRecord iRec, List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
        {
            iList.Add(iRec);
            iRec.AddRecordToTable(iList.Count, tPanel);
            tPanel.RowCount = iList.Count + 2;
            iRec.SetFocus();
        }

        /// <summary>
        /// Deletes the record on the focused row. It takes the row out of the panel, disposes the
        /// record and drops it from the list. It then removes the record's target from the parent
        /// device array, if there is one, matching by reference. Nothing happens when focus is on
        /// the header or outside the panel, since the index is then below 0.
        /// </summary>
        protected void delRecord(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel)
        {
            if ((iList != null) && (tPanel != null))
            {
                int index = this.findSelectedLine(tPanel) - 1;
                if (index >= 0)
                {
                    IGCPseudoRecord record = iList[index];
                    record.RemoveRecord(tPanel);
                    record.Dispose();
                    iList.Remove(record);
                    // The target object is cast straight to IDeviceObject; only the parent is
                    // checked for being a device array.
                    Mibedor.ICE.Types.IDeviceArray parent = ((IDeviceObject) record.TargetObject).Parent as Mibedor.ICE.Types.IDeviceArray;
                    if (parent != null)
                    {
                        for (int i = 0; i < parent.Count; i++)
                        {
                            if (record.TargetObject == parent.GetMappedObject(i))
                            {
                                parent.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    // Moves every later record up one row. For example, with 5 records and row 3
                    // deleted, index starts at 2, and the records formerly on rows 4 and 5 are
                    // placed on rows 3 and 4. RowCount becomes 4 + 2 = 6.
                    tPanel.SuspendLayout();
                    while (index < iList.Count)
                    {
                        iList[index].RemoveRecord(tPanel);
                        iList[index].AddRecordToTable(index + 1, tPanel);
                        index++;
                    }
                    tPanel.RowCount = iList.Count + 2;
                    tPanel.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// A hook for pushing live results into the control; the base does nothing.
        /// </summary>
        public virtual void UpdateLive(ICoreResultsE dat)
        {
        }
    }

    /// <summary>
    /// Static caches shared by every control that uses them. All are null until
    /// InitializeVariableList runs, and each later call replaces them.
    /// </summary>
    internal sealed class Populate
    {
        /// <summary>
        /// Index 0 is a fixed leading entry. Next come analog-input entries that carry a ready
        /// attribute, then stream fields whose Offset is measured inside the first stream element
        /// and whose IVa is null.
        /// </summary>
        private static GCVariable[] variableItems;
        private static string[] streamNames;
        private static string[] componentNames;
        private static string[] diNames;
        private static string[] doNames;

        public Populate()
        {
        }

        public static string[] ComponentNames
        {
            get
            {
                return componentNames;
            }
        }

        /// <summary>
        /// varIndex matches the discrete-input combo index, whose entry 0 is the leading item, so 0
        /// or below gives null and child 0 is never used.
        /// </summary>
        public static IVariableAttribute CreateDiscreteIVa(int varIndex, IDeviceApplication iApp)
        {
            if (varIndex > 0)
            {
                IDeviceObject discreteInputResults = _getDiscreteInputResults(iApp);
                IDeviceObject child = discreteInputResults.Children[varIndex];
                return iApp.CreateVariableAttribute(child.Section, child);
            }
            return null;
        }

        /// <summary>
        /// Analog entries return their cached attribute. Stream fields need a stream index and are
        /// placed as a float in that stream's element. With a field Offset of 312, element 0 at 300
        /// and stream 2 at 380, the shift is 80. Component 3 then lands at 312 + 80 + 3 * 4 = 404.
        /// A component field with cmpIndex below 0 gives null.
        /// </summary>
        public static IVariableAttribute CreateLimitIVa(int varIndex, int stream, int cmpIndex, IDeviceApplication iApp)
        {
            if ((varIndex >= 0) && (varIndex < variableItems.Length))
            {
                GCVariable variable = variableItems[varIndex];
                if (variable.IVa != null)
                {
                    return variableItems[varIndex].IVa;
                }
                if (stream >= 0)
                {
                    Mibedor.ICE.Types.IDeviceArray streamArray = _getResultsStreams(iApp);
                    IDeviceObject iObj = streamArray.GetAbsObject(stream) as IDeviceObject;
                    // Field offsets were taken from the first stream element, so they are moved by
                    // the distance from that element to the chosen one.
                    IDeviceObject firstObj = streamArray.GetAbsObject(0) as IDeviceObject;
                    uint streamShift = iObj.ByteOffset - firstObj.ByteOffset;
                    if (variable.HasComponent)
                    {
                        if (cmpIndex >= 0)
                        {
                            return iApp.CreateVariableAttribute(iObj.Section, variable.Offset + streamShift + (uint) (cmpIndex * 4), edbDataTypeCode.Float);
                        }
                    }
                    else
                    {
                        return iApp.CreateVariableAttribute(iObj.Section, variable.Offset + streamShift, edbDataTypeCode.Float);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches only entries that carry an attribute, meaning the analog inputs, using the
        /// attribute's Equals.
        /// </summary>
        private static int _findIndex(IVariableAttribute iVa)
        {
            for (int i = 0; i < variableItems.Length; i++)
            {
                if ((variableItems[i].IVa != null) && iVa.Equals(variableItems[i].IVa))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the first entry with this DbID; analog entries keep the default DbID of 0.
        /// </summary>
        private static int _findIndex(int dbID)
        {
            for (int i = 0; i < variableItems.Length; i++)
            {
                if (variableItems[i].DbID == dbID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the core-results child whose ObjectID is 0x42, or null when there is none.
        /// </summary>
        private static IDeviceObject _getDiscreteInputResults(IDeviceApplication iApp)
        {
            ICoreResults results = iApp[SectionCode.Results_Core_System] as ICoreResults;
            for (int i = 0; i < results.Children.Length; i++)
            {
                if (results.Children[i].ObjectID == 0x42)
                {
                    return results.Children[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the first non-null child of the stream results section that is an array; null if
        /// none is.
        /// </summary>
        private static Mibedor.ICE.Types.IDeviceArray _getResultsStreams(IDeviceApplication iApp)
        {
            IDeviceSection section = iApp[SectionCode.Results_Stream];
            for (int i = 0; i < section.Children.Length; i++)
            {
                if ((section.Children[i] != null) && section.Children[i].IsArray)
                {
                    return section.Children[i] as Mibedor.ICE.Types.IDeviceArray;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds every cache from the application's current sections. Call it before any list,
        /// selection or attribute helper here, since they all read the arrays it fills. Each
        /// section is cast with 'as' and used without a null check.
        /// </summary>
        public static void InitializeVariableList(IDeviceApplication iApp)
        {
            List<GCVariable> tmp = new List<GCVariable>();
            tmp.Add(new GCVariable(0x1fa, 0, false));
            IAnalogIns iao = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            ICoreResults results = iApp[SectionCode.Results_Core_System] as ICoreResults;
            for (int i = 0; i < iao.AnalogInputs.Count; i++)
            {
                IAnalogIn iin = iao.AnalogInputs[i];
                if (iin.SensorClass != edbSensorClass.Unused)
                {
                    IIOResult result = results.AIs[iin.Ordinal];
                    // The analog value is read as a float 4 bytes past the start of the input's
                    // result object.
                    uint offset = result.ByteOffset + 4;
                    IVariableAttribute ivariableAttribute = iApp.CreateVariableAttribute(result.Section, offset, edbDataTypeCode.Float);
                    tmp.Add(new GCVariable(iin.Name, ivariableAttribute));
                }
            }
            Mibedor.ICE.Types.IDeviceArray array = _getResultsStreams(iApp);
            // Fields are listed from stream element 0 only; other streams are reached by shifting
            // offsets, which assumes every element has the same layout.
            IDeviceObject parent = array.GetAbsObject(0) as IDeviceObject;
            _objBreakdown(parent, tmp);
            variableItems = tmp.ToArray();
            List<string> list = new List<string>();
            IProductStreams ps = iApp[SectionCode.Setup_Streams] as IProductStreams;
            for (int j = 0; j < ps.Array.Count; j++)
            {
                list.Add(ps.Array[j].Name);
            }
            streamNames = list.ToArray();
            list.Clear();
            IPivotTable table = iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            for (int k = 0; k < table.Properties.Count; k++)
            {
                list.Add(table.Properties[k].Description);
            }
            componentNames = list.ToArray();
            list.Clear();
            IDiscreteIns ins = iApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            for (int m = 0; m < ins.DiscreteInputs.Count; m++)
            {
                list.Add(ins.DiscreteInputs[m].ToString());
            }
            diNames = list.ToArray();
            list.Clear();
            IDiscreteOuts outs = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
            for (int n = 0; n < outs.DiscreteOutputs.Count; n++)
            {
                list.Add(outs.DiscreteOutputs[n].ToString());
            }
            doNames = list.ToArray();
        }

        /// <summary>
        /// Walks the element's children depth-first and appends float fields in order. Arrays of
        /// DTSingle become component fields, while arrays of other element types and non-float
        /// scalars are ignored. Complex children are walked recursively, and three ObjectIDs are
        /// skipped along with their subtrees.
        /// </summary>
        private static void _objBreakdown(IDeviceObject parent, List<GCVariable> tmp)
        {
            foreach (IDeviceObject child in parent.Children)
            {
                if (((child.ObjectID != 0x17f) && (child.ObjectID != 0x180)) && (child.ObjectID != 0x270))
                {
                    if (child.IsArray)
                    {
                        if (((Mibedor.ICE.Types.IDeviceArray) child).ElementType == typeof(Mibedor.ICE.Types.Classes.DTSingle))
                        {
                            tmp.Add(new GCVariable(child.ObjectID, child.ByteOffset, true));
                        }
                    }
                    else if (child.DataType == edbDataTypeCode.Float)
                    {
                        tmp.Add(new GCVariable(child.ObjectID, child.ByteOffset, false));
                    }
                    else if (child.DataType == edbDataTypeCode.Complex)
                    {
                        _objBreakdown(child, tmp);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the combo entry whose index equals the position of the referenced object among
        /// the discrete-input children, starting from 1. An invalid attribute selects entry 0. A
        /// valid one that matches no child leaves the selection unchanged.
        /// </summary>
        public static void SetDiscreteInputIndex(ComboBox cb, IVariableAttribute iVa)
        {
            if (!iVa.IsValid)
            {
                cb.SelectedIndex = 0;
            }
            else
            {
                IDeviceObject discreteInputResults = _getDiscreteInputResults(iVa.App);
                for (int i = 1; i < discreteInputResults.Children.Length; i++)
                {
                    if (discreteInputResults.Children[i] == iVa.ReferenceObject)
                    {
                        cb.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the lowest set bit among the low 32 bits, plus 1, so that entry 0 stays for no
        /// bit set. For example, ctrl = 8 (binary 1000) has bit 3 set and gives index 4, while ctrl
        /// = 0 gives 0.
        /// </summary>
        public static void SetDiscreteOutSelection(ComboBox cb, ulong ctrl)
        {
            cb.SelectedIndex = 0;
            for (int i = 0; i < 0x20; i++)
            {
                if ((ctrl & 1L) != 0L)
                {
                    cb.SelectedIndex = i + 1;
                    return;
                }
                ctrl = ctrl >> 1;
            }
        }

        /// <summary>
        /// Restores three combos from an attribute. The variable combo is set from the matching
        /// cache entry, defaulting to 0. For stream fields, the stream is found by which element's
        /// byte range holds the attribute offset, and the component index is found by reversing the
        /// offset arithmetic.
        /// </summary>
        public static void SetIndexes(ComboBox cbVar, ComboBox cbStream, ComboBox cbCmp, IVariableAttribute iVa)
        {
            cbVar.SelectedIndex = 0;
            cbStream.SelectedIndex = -1;
            cbCmp.SelectedIndex = -1;
            if (iVa.IsValid && (iVa.ReferenceObject != null))
            {
                int index = -1;
                switch (iVa.ReferenceObject.Section.SectionID)
                {
                    case SectionCode.Results_Core_System:
                        index = _findIndex(iVa);
                        break;

                    case SectionCode.Results_Stream:
                        index = _findIndex(iVa.ObjectID);
                        break;
                }
                if (index >= 0)
                {
                    GCVariable variable = variableItems[index];
                    cbVar.SelectedIndex = index;
                    if (variable.IVa == null)
                    {
                        Mibedor.ICE.Types.IDeviceArray array = _getResultsStreams(iVa.App);
                        IDeviceObject mappedObject = null;
                        if (iVa.AreaCode == array.Section.NativeCode)
                        {
                            for (int i = 0; i < array.Count; i++)
                            {
                                mappedObject = array.GetMappedObject(i) as IDeviceObject;
                                uint byteOffset = mappedObject.ByteOffset;
                                uint endOffset = byteOffset + (uint) (mappedObject.BitSize >> 3);
                                // An element spans [ByteOffset, ByteOffset + BitSize / 8), so an
                                // offset equal to the end belongs to the next element.
                                if ((byteOffset <= iVa.AreaOffset) && (iVa.AreaOffset < endOffset))
                                {
                                    cbStream.SelectedIndex = i;
                                    if (variable.HasComponent)
                                    {
                                        // This reverses CreateLimitIVa: the component index is the
                                        // distance from the field offset, moved to this stream,
                                        // divided by the 4-byte float size. It is only applied when
                                        // it falls inside the component list.
                                        uint delta = iVa.AreaOffset - variable.Offset - (byteOffset - (array.GetAbsObject(0) as IDeviceObject).ByteOffset);
                                        int cmpIndex = (int) (delta / 4);
                                        if (cmpIndex < cbCmp.Items.Count)
                                        {
                                            cbCmp.SelectedIndex = cmpIndex;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the stream whose element byte range contains the attribute offset, using the
        /// same half-open test as SetIndexes. It selects nothing (-1) when the attribute is in
        /// another area or in no element.
        /// </summary>
        public static void SetStreamSelection(ComboBox cb, GCVariable sv, IVariableAttribute iVa)
        {
            Mibedor.ICE.Types.IDeviceArray array = _getResultsStreams(iVa.App);
            if (iVa.AreaCode == array.Section.NativeCode)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    IDeviceObject mappedObject = array.GetMappedObject(i) as IDeviceObject;
                    uint byteOffset = mappedObject.ByteOffset;
                    uint endOffset = byteOffset + (uint) (mappedObject.BitSize >> 3);
                    if ((byteOffset <= iVa.AreaOffset) && (iVa.AreaOffset < endOffset))
                    {
                        cb.SelectedIndex = i;
                        return;
                    }
                }
            }
            cb.SelectedIndex = -1;
        }

        /// <summary>
        /// Unlike SetIndexes, this requires an index above 0. A match on the leading entry or no
        /// match both end at entry 0.
        /// </summary>
        public static void SetVariableSelection(ComboBox cb, IVariableAttribute iVa)
        {
            if (iVa.IsValid && (iVa.ReferenceObject != null))
            {
                switch (iVa.ReferenceObject.Section.SectionID)
                {
                    case SectionCode.Results_Core_System:
                    {
                        int index = _findIndex(iVa);
                        if (index > 0)
                        {
                            cb.SelectedIndex = index;
                            return;
                        }
                        break;
                    }
                    case SectionCode.Results_Stream:
                    {
                        int streamIndex = _findIndex(iVa.ObjectID);
                        if (streamIndex > 0)
                        {
                            cb.SelectedIndex = streamIndex;
                            return;
                        }
                        break;
                    }
                }
            }
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// The combo index then equals the component index that CreateLimitIVa and SetIndexes use.
        /// </summary>
        public static void UpdateComponentList(ComboBox cb)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.AddRange(componentNames);
            cb.EndUpdate();
        }

        /// <summary>
        /// The leading entry takes index 0, so input names start at 1, in line with
        /// CreateDiscreteIVa and SetDiscreteInputIndex.
        /// </summary>
        public static void UpdateDiscreteInputs(ComboBox cb)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add(Language.Name(0x1fa));
            cb.Items.AddRange(diNames);
            cb.EndUpdate();
        }

        /// <summary>
        /// Output names start at index 1, so index i + 1 matches bit i in SetDiscreteOutSelection.
        /// </summary>
        public static void UpdateDiscreteOutputs(ComboBox cb)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.Add(Language.Name(0x1fa));
            cb.Items.AddRange(doNames);
            cb.EndUpdate();
        }

        public static void UpdateStreamList(ComboBox cb)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.AddRange(streamNames);
            cb.EndUpdate();
        }

        /// <summary>
        /// The combo holds the GCVariable objects themselves and shows their ToString text, so the
        /// combo index equals the cache index.
        /// </summary>
        public static void UpdateVariableList(ComboBox cb)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.Items.AddRange(variableItems);
            cb.EndUpdate();
        }

        /// <summary>
        /// The sender must be a TextBox whose Tag holds the PropertyInfo to write on targetObj.
        /// Strings are set directly. The two device string types are translated in place on the
        /// object the property already holds, and floats are parsed with the current culture. It
        /// returns false when parsing fails or the property type is not handled, and the target is
        /// then left unchanged.
        /// </summary>
        public static bool UpdateFromTextBox(object targetObj, object sender)
        {
            TextBox box = sender as TextBox;
            System.Reflection.PropertyInfo tag = box.Tag as System.Reflection.PropertyInfo;
            bool flag = true;
            if (tag.PropertyType == typeof(string))
            {
                tag.SetValue(targetObj, box.Text, null);
                return flag;
            }
            if (tag.PropertyType == typeof(Mibedor.ICE.Types.Classes.DTANSIString))
            {
                Mibedor.ICE.Types.Classes.DTANSIString str = tag.GetValue(targetObj, null) as Mibedor.ICE.Types.Classes.DTANSIString;
                str.Translate(box.Text);
                return flag;
            }
            if (tag.PropertyType == typeof(Mibedor.ICE.Types.Classes.DTByteString))
            {
                Mibedor.ICE.Types.Classes.DTByteString byteStr = tag.GetValue(targetObj, null) as Mibedor.ICE.Types.Classes.DTByteString;
                byteStr.Translate(box.Text);
                return flag;
            }
            if (tag.PropertyType == typeof(float))
            {
                float result;
                if (float.TryParse(box.Text, out result))
                {
                    tag.SetValue(targetObj, result, null);
                    return flag;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Either a stream field, with a DbID, an offset in stream element 0 and a component flag,
        /// or a direct entry with display text and a ready attribute. The display text comes from
        /// the language table for the DbID, or is passed in.
        /// </summary>
        public class GCVariable
        {
            private int dbId;
            public IVariableAttribute IVa = null;
            public uint Offset;
            private bool hasComponent;
            private string text;

            public GCVariable(int pDbId, uint pOffset, bool pHasComponent)
            {
                this.hasComponent = pHasComponent;
                this.dbId = pDbId;
                this.Offset = pOffset;
                this.text = Language.Name(this.dbId, DeviceContext.GasChromatograph);
            }

            public GCVariable(string pText, IVariableAttribute pIVa)
            {
                this.IVa = pIVa;
                this.text = pText;
            }

            public override string ToString()
            {
                return this.text;
            }

            /// <summary>
            /// Searches depth-first for the first child with this ObjectID, recursing into Complex
            /// children. An array match needs a component index inside its children, and a scalar
            /// match returns an attribute on the child itself. An array match with a bad index
            /// returns null at once, without searching further.
            /// </summary>
            public static IVariableAttribute FindField(int dbId, IDeviceObject pIObj, int cmpIndex)
            {
                if (pIObj != null)
                {
                    foreach (IDeviceObject child in pIObj.Children)
                    {
                        if (dbId == child.ObjectID)
                        {
                            if (child.IsArray)
                            {
                                if ((cmpIndex >= 0) && (child.Children != null))
                                {
                                    return (cmpIndex < child.Children.Length) ? pIObj.App.CreateVariableAttribute(pIObj.Section, child.Children[cmpIndex]) : null;
                                }
                                return null;
                            }
                            return pIObj.App.CreateVariableAttribute(pIObj.Section, child);
                        }
                        if (child.DataType == edbDataTypeCode.Complex)
                        {
                            IVariableAttribute attribute = FindField(dbId, child, cmpIndex);
                            if (attribute != null)
                            {
                                return attribute;
                            }
                        }
                    }
                }
                return null;
            }

            public int DbID
            {
                get
                {
                    return this.dbId;
                }
            }

            public bool HasComponent
            {
                get
                {
                    return this.hasComponent;
                }
            }
        }
    }
}
