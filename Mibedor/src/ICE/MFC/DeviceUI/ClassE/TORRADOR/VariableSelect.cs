/*
 * Binds trios of Windows Forms combo boxes (variable, stream and option) to an IVariableAttribute,
 * so that a user's choice is written into the attribute and an existing attribute is shown back as
 * selections. SetApplication must run first: it disposes any registered selectors, reads the
 * device application to build the shared gcVariable arrays, and finds the stream results array.
 * Register then creates a cbVarSelect for each trio, which loads its lists, parses the attribute
 * into selections, and hooks handlers that refill lists and call Translate or Invalidate on the
 * attribute. All selectors share the static arrays, the sharedVariablesArr reference and the
 * options mode, so the selector that set them last decides what later parsing sees. The rest of
 * the file holds small helpers: a display wrapper for attributes, a time-string converter driven
 * by a user preference, an enum display-name lookup and a holder for plot values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.ICE;
using Mibedor.Devices;
namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR

{
	internal sealed class VariableSelect
    { 
		/// <summary>
		/// Every selector created by Register; SetApplication disposes and clears all of them, and
		/// DeRegister removes the ones that match a combo box.
		/// </summary>
		private static List<cbVarSelect> list= new List<cbVarSelect>();

		/// <summary>
		/// One entry of the variable combo box: either a ready attribute carried in IVa (analog
		/// inputs) or a field that Offset and Size place inside each stream's results block, with
		/// OType choosing which option list goes with it.
		/// </summary>
		public class gcVariable
        {
            private OptionType oTyp;
            private int dbId;
            private string text;
            public uint Offset;
            public uint Size;

			public int DbID { get { return dbId; } }
			public OptionType OType { get { return oTyp; } }
			/// <summary>
			/// SetApplication gives the leading "nothing" entry the id 506, so this is false for
			/// that entry and for IVa-backed entries (id -1), and true for stream fields with a
			/// real object id.
			/// </summary>
			public bool HasStream { get { return dbId >= 0 && dbId != 506; } }
			/// <summary>
			/// Set only by the text-and-attribute constructor; when it is non-null, _updateIVar
			/// copies it into the bound attribute instead of building one from a stream.
			/// </summary>
			public IVariableAttribute IVa= null;

            /// <summary>
            /// Size stays 0, so IsBoundedBy is false for every offset, and the "nothing" entry
            /// built here can never be matched while an attribute is parsed.
            /// </summary>
            public gcVariable(int pDbId, uint pOffset, OptionType pOptType)
			{
				oTyp= pOptType;
				dbId= pDbId;
				Offset= pOffset;
				Size= 0;
                text = Language.Name(dbId, DeviceContext.GasChromatograph);
    		}

            public gcVariable(IDeviceObject pIObj, OptionType pOptType)
			{
				oTyp= pOptType;
				dbId= pIObj.ObjectID;
				Offset= pIObj.ByteOffset;
				// BitSize counts bits and the shift gives whole bytes: 32 bits give 4, and 12 bits
				// give 1 because the remainder is dropped.
				Size= (uint)(pIObj.BitSize >> 3);
                text = Language.Name(dbId, DeviceContext.GasChromatograph);
            }

            /// <summary>
            /// Same as the constructor above, but keeps the caller's display text instead of
            /// looking up the language name; SetApplication uses it for the "Comp Mole %" entries.
            /// </summary>
            public gcVariable(IDeviceObject pIObj, OptionType pOptType, string displayTxt)
            {
                oTyp = pOptType;
                dbId = pIObj.ObjectID;
                Offset = pIObj.ByteOffset;
                Size = (uint)(pIObj.BitSize >> 3);
                text = displayTxt;
            }

            /// <summary>
            /// Wraps an attribute that already exists. With id -1 and OptionType None, the stream
            /// and option boxes are hidden for it.
            /// </summary>
            public gcVariable(string pText, IVariableAttribute pIVa)
			{
				oTyp= OptionType.None;
				dbId= -1;
				IVa = pIVa;
				Offset= 0;
				Size= 0;
                text = pText;
            }

			/// <summary>
			/// Half-open range over offsets relative to the start of a stream block: with Offset 8
			/// and Size 4, offsets 8 to 11 match and 12 does not.
			/// </summary>
			public bool IsBoundedBy(uint offset)
			{
				return offset >= Offset && offset < (Offset + Size);
			}

            /// <summary>
            /// ComboBox shows items through ToString, so this text is what the user sees.
            /// </summary>
            public override string ToString()
            {
                return text;
            }
        };
        /// <summary>
        /// Ties one set of combo boxes to one attribute. Static event handlers find the instance
        /// through each box's Tag and keep the attribute in step with the selections.
        /// </summary>
        private class cbVarSelect
        {
        	IVariableAttribute hIVar;
            private ComboBox variableList;
            private ComboBox streamList;
            private ComboBox optionList;
            /// <summary>
            /// Static, so every new selector overwrites the mode for all of them.
            /// </summary>
            private static LocalEnums.LocalEnums.VariableOptionsMode mode;
            /// <summary>
            /// Option kind last loaded into optionList. _populateOptions compares it with the new
            /// kind to decide whether to keep the current option or start again at the first one.
            /// </summary>
            private OptionType oType = OptionType.None;
            /// <summary>
            /// True while code changes selections itself; the handlers return early then, so
            /// programmatic SelectedIndex changes don't write back into the attribute.
            /// </summary>
            bool isLoading = false;

            public cbVarSelect(ComboBox vList, ComboBox sList, ComboBox oList, IVariableAttribute iVar, LocalEnums.LocalEnums.VariableOptionsMode _mode)
            {
                isLoading = true;
                variableList = vList;
                variableList.SelectedIndexChanged += new EventHandler(cbVariableList_SelectedIndexChanged);
                // The handlers are static and shared by every selector, so Tag is how they find
                // the owning instance from the sender.
                variableList.Tag = this;

                mode = _mode;
                if(_mode == LocalEnums.LocalEnums.VariableOptionsMode.All)
                {
                    variableList.Items.AddRange(variableItems);
                    // _parseIVa searches sharedVariablesArr, so it has to point at the array just
                    // loaded into this box before the parse below runs.
                    sharedVariablesArr = variableItems;
                    
                }else if(_mode == LocalEnums.LocalEnums.VariableOptionsMode.Calc_Norm)
                {
                    variableList.Items.AddRange(pSampCalcAndCompVars);
                    sharedVariablesArr = pSampCalcAndCompVars;
                }
                else if(_mode == LocalEnums.LocalEnums.VariableOptionsMode.Calc_Nrm_VolWght)
                {
                    variableList.Items.AddRange(pSamp_CalcCompLiqWgt);
                    sharedVariablesArr = pSamp_CalcCompLiqWgt;
                }

                streamList = sList;
                streamList.SelectedIndexChanged += new EventHandler(cbStreamList_SelectedIndexChanged);
                streamList.DropDown += new EventHandler(cbStreamList_DropDown);
                streamList.Tag = this;
                // Streams are filled before the parse so that _parseIVa can select the stream that
                // holds the attribute's offset.
                _populateStreams(this);

                optionList = oList;
                optionList.SelectedIndexChanged += new EventHandler(cbOptionList_SelectedIndexChanged);
                optionList.DropDown += new EventHandler(cbOptionsList_DropDown);
                optionList.Tag = this;

                hIVar = iVar;
                // Parsing comes before _setVisibility because visibility is decided by the
                // selected variable, which the parse sets (index 0 at least).
                _parseIVa(this);

                _setVisibility(this);
                isLoading = false;
            }

            /// <summary>
            /// Selector without a variable box: variableList stays null, so _populateOptions and
            /// _updateIVar fall back to pSampAutoVariable, and parsing uses the pSample variant.
            /// </summary>
            public cbVarSelect(gcVariable vItem, ComboBox sList, ComboBox oList, IVariableAttribute iVar, LocalEnums.LocalEnums.VariableOptionsMode _mode)//for pSample 
            {
                isLoading = true;

                streamList = sList;
                streamList.SelectedIndexChanged += new EventHandler(cbStreamList_SelectedIndexChanged);
                streamList.DropDown += new EventHandler(cbStreamList_DropDown);
                streamList.Tag = this;
                _populateStreams(this);

                optionList = oList;
                optionList.SelectedIndexChanged += new EventHandler(cbOptionList_SelectedIndexChanged);
                optionList.DropDown += new EventHandler(cbOptionsList_DropDown);
                optionList.Tag = this;

                hIVar = iVar;

                _parseIVaForPSamp(this);
                _setVisibilityForPSamp(this);
                isLoading = false;
            }

            /// <summary>
            /// Called by SetApplication and DeRegister before a selector is dropped, so the combo
            /// boxes stop routing events to it. Removing with a new delegate works because
            /// delegates to the same static method compare equal.
            /// </summary>
            public void Dispose()
            {
                if (variableList != null)
                    variableList.SelectedIndexChanged -= new EventHandler(cbVariableList_SelectedIndexChanged);
                streamList.SelectedIndexChanged -= new EventHandler(cbStreamList_SelectedIndexChanged);
                streamList.DropDown -= new EventHandler(cbStreamList_DropDown);
                optionList.DropDown -= new EventHandler(cbOptionsList_DropDown);
            }

            private static void cbVariableList_SelectedIndexChanged(object sender, EventArgs e)
            {
                cbVarSelect hVs = (sender as ComboBox).Tag as cbVarSelect;
                if (hVs.isLoading)
                    return;

                // The counts map back to the arrays that SetApplication builds: with one MOL %
                // child and one C6PLUS child holding LV and WT, the calc list has 3 entries
                // (nothing, Comp Mole %, C6PLUS) and the weights list has 5 (adding LV and WT).
                // Any other count selects the full list.
                if (hVs.variableList != null && hVs.variableList.Items.Count == 3)
                {
                    sharedVariablesArr = pSampCalcAndCompVars;
                }
                else if(hVs.variableList != null && hVs.variableList.Items.Count == 5)
                {
                    sharedVariablesArr = pSamp_CalcCompLiqWgt;
                }
                else
                {
                    sharedVariablesArr = variableItems;
                }
                // Rewrites the attribute for the new entry, then shows or hides the stream and
                // option boxes for it.
                _updateIVar(hVs);
                _setVisibility(hVs);
            }

            private static void cbStreamList_SelectedIndexChanged(object sender, EventArgs e)
            {
                cbVarSelect hVs = (sender as ComboBox).Tag as cbVarSelect;
                if (hVs.isLoading)
                    return;

                // The option lists come from the selected stream, so they are reloaded before the
                // attribute is rebuilt from them.
                _populateOptions(hVs);
                _updateIVar(hVs);
            }


            private static void cbStreamList_DropDown(object sender, EventArgs e)
            {
                // Reloading on each drop-down picks up changed stream names; _populateStreams
                // keeps the previous index where it still exists.
                _populateStreams((sender as ComboBox).Tag as cbVarSelect);
            }

            private static void cbOptionList_SelectedIndexChanged(object sender, EventArgs e)
            {
                cbVarSelect hVs = (sender as ComboBox).Tag as cbVarSelect;
                if (hVs.isLoading)
                    return;
                _updateIVar(hVs);
            }

            private static void cbOptionsList_DropDown(object sender, EventArgs e)
            {
                // Reloads the option list from the current stream each time it opens;
                // _populateOptions keeps the current choice only when the previous option kind
                // passes its test.
                _populateOptions((sender as ComboBox).Tag as cbVarSelect);
            }

			/// <summary>
			/// True if the box is any one of the three this selector owns. For a selector built
			/// without a variable box, variableList is null, so passing null also matches it.
			/// </summary>
			public bool IsMatch(ComboBox cb)
			{
				return variableList == cb || streamList == cb || optionList == cb;
			}

            private static void _setVisibility(cbVarSelect hVs)
            {
                gcVariable gcV = hVs.variableList.SelectedItem as gcVariable;
                // Index 0 is the "nothing" entry. Like IVa-backed entries, it has no stream or
                // option, so both boxes are hidden.
                if (gcV.IVa != null || hVs.variableList.SelectedIndex == 0)   // not a GC object
                {
                    hVs.streamList.Visible = false;
                    hVs.optionList.Visible = false;
                }
                else
                {
                    // Loading is flagged so that defaulting the stream and refilling the options
                    // don't trigger attribute writes through the handlers.
                    hVs.isLoading = true;
                    hVs.streamList.Visible = true;
                    _defaultComboBox(hVs.streamList);
                    if (gcV.OType == OptionType.None)
                        hVs.optionList.Visible = false;
                    else
                    {
                        _populateOptions(hVs);
                        hVs.optionList.Visible = true;
                    }
                    hVs.isLoading = false;
                }
            }

            private static void _setVisibilityForPSamp(cbVarSelect hVs)
            {
                // Always judged by pSampAutoVariable, the Component entry that SetApplication
                // builds from the MOL % child, so the option list is shown whenever that entry
                // exists.
                gcVariable gcV = pSampAutoVariable;
                if (gcV.IVa != null )   // not a GC object
                {
                }
                else
                {
                    hVs.isLoading = true;
                    hVs.streamList.Visible = true;
                    _defaultComboBox(hVs.streamList);
                    if (gcV.OType == OptionType.None)
                        hVs.optionList.Visible = false;
                    else
                    {
                        _populateOptions(hVs);
                        hVs.optionList.Visible = true;
                    }
                    hVs.isLoading = false;
                }
            }

            private static void _populateStreams(cbVarSelect hVs)
            {
                hVs.isLoading = true;
                // Names come from the setup streams section, but the selected index is later used
                // directly as an index into iArrayResultsStreams, so both lists have to be in the
                // same order.
                IProductStreams pSt = iApp[SectionCode.Setup_Streams] as IProductStreams;               // [Sc602 - Stream Select]
                int wasIndex = hVs.streamList.SelectedIndex;
                hVs.streamList.BeginUpdate();
                hVs.streamList.Items.Clear();
                for (int i = 0; i < pSt.Array.Count; i++)
                    hVs.streamList.Items.Add(pSt.Array[i].Name);
                // Keeps the old position if it still fits: index 2 with four streams stays 2; if
                // only two streams remain, selection falls back to 0.
                _defaultComboBox(hVs.streamList, wasIndex);
                hVs.streamList.EndUpdate();
                hVs.isLoading = false;
           }

            /// <summary>
            /// Fills optionList for the selected variable's kind from the selected stream's active
            /// component, liquid-volume, weight or calculation objects, then rebuilds the
            /// attribute. A None kind leaves the box untouched.
            /// </summary>
            private static void _populateOptions(cbVarSelect hVs)
            {
                gcVariable gcV=null;
                if(hVs.variableList== null)
                {
                    gcV = pSampAutoVariable;
                }
                else
                    gcV = hVs.variableList.SelectedItem as gcVariable;

                if (gcV.OType != OptionType.None)
                {
                    // Saves the caller's flag and restores it afterwards, because this runs both
                    // from user-driven handlers and from loading paths that already hold the flag.
                    bool wasLoading = hVs.isLoading;
                    hVs.isLoading = true;
                    // With no valid stream selected the list is left as it was, but oType is still
                    // updated below.
                    if (hVs.streamList.SelectedIndex >= 0 && hVs.streamList.SelectedIndex < iArrayResultsStreams.Count)
                    {
                        IHybridStreamResults iHstr = iArrayResultsStreams.GetAbsObject(hVs.streamList.SelectedIndex) as IHybridStreamResults;
                        switch (gcV.OType)
                        {
                            case OptionType.Component:
                                // Coming from a kind at or above Component, the list is refilled
                                // and the attribute's reference object is looked up by ordinal;
                                // otherwise it is refilled and reset to the first entry.
                                if (hVs.oType >= OptionType.Component)
                                    _adjustListByOrdinal(hVs.optionList, iHstr.GetActiveComponents(), hVs.hIVar);
                                else
                                    _adjustListAndReset(hVs.optionList, iHstr.GetActiveComponents());
                                _updateIVar(hVs);
                                break;
                            case OptionType.LiquidVolume:
                                // For liquid volume, the current reference is kept by ordinal only
                                // when the previous kind was strictly above Component; otherwise
                                // the list restarts at its first entry.
                                if (hVs.oType > OptionType.Component)
                                    _adjustListByOrdinal(hVs.optionList, iHstr.GetActiveLVComponents(), hVs.hIVar);
                                else
                                    _adjustListAndReset(hVs.optionList, iHstr.GetActiveLVComponents());
                                _updateIVar(hVs);
                                break;
                            case OptionType.MoleWeight:
                                if (hVs.oType > OptionType.Component)
                                    _adjustListByOrdinal(hVs.optionList, iHstr.GetActiveWtComponents(), hVs.hIVar);
                                else
                                    _adjustListAndReset(hVs.optionList, iHstr.GetActiveWtComponents());
                                _updateIVar(hVs);
                                break;
                            case OptionType.Calculation:
                                // Calculations keep the selection only when the previous kind was
                                // also Calculation, and they match by ObjectID rather than
                                // ordinal.
                                if (hVs.oType == OptionType.Calculation)
                                    _adjustListById(hVs.optionList, iHstr.GetActiveCalculations(), hVs.hIVar);
                                else
                                    _adjustListAndReset(hVs.optionList, iHstr.GetActiveCalculations());
                                _updateIVar(hVs);
                                break;
                        }
                    }
                    // Recorded after the switch so the next call can compare the old kind with the
                    // new one.
                    hVs.oType = gcV.OType;
                    hVs.isLoading = wasLoading;
                }
            }

            /// <summary>
            /// Replaces the items and selects the first one if there is any; an empty list leaves
            /// the cleared box with no selection.
            /// </summary>
            private static void _adjustListAndReset(ComboBox cb, List<IDeviceObject> list)
            {
                cb.BeginUpdate();
                cb.Items.Clear();
                cb.Items.AddRange(list.ToArray());
                _setIndex(cb, 0);
                cb.EndUpdate();
            }

            /// <summary>
            /// Selects the item whose Ordinal equals that of the attribute's reference object, or
            /// the first item if none matches. iVar must not be null.
            /// </summary>
            private static void _adjustListByOrdinal(ComboBox cb, List<IDeviceObject> list, IVariableAttribute iVar)
            {
                cb.BeginUpdate();
                cb.Items.Clear();
                cb.Items.AddRange(list.ToArray());
                int index = -1;
                if (iVar.ReferenceObject != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Ordinal == iVar.ReferenceObject.Ordinal)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                _setIndex(cb, index);
                cb.EndUpdate();
            }

            /// <summary>
            /// Same as the ordinal version, but matches on ObjectID; used for calculation lists.
            /// </summary>
            private static void _adjustListById(ComboBox cb, List<IDeviceObject> list, IVariableAttribute iVar)
            {
                cb.BeginUpdate();
                cb.Items.Clear();
                cb.Items.AddRange(list.ToArray());
                int index = -1;
                if (iVar.ReferenceObject != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].ObjectID == iVar.ReferenceObject.ObjectID)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                _setIndex(cb, index);
                cb.EndUpdate();
            }

            /// <summary>
            /// Turns the bound attribute back into selections. Core-system attributes are matched
            /// by Equals against the IVa entries. Stream-area attributes are located by byte range,
            /// first to a stream and then to a field. Any other valid attribute is invalidated.
            /// </summary>
            private static void _parseIVa(cbVarSelect hVs)
            {
                hVs.isLoading = true;
                // Starts from "nothing" with no stream or option selected, which is what stays
                // shown when the attribute is null, invalid or has no reference object.
                hVs.variableList.SelectedIndex = 0;         // nothing
                hVs.streamList.SelectedIndex = -1;          // invalid
                hVs.optionList.SelectedIndex = -1;          // invalid
                if (hVs.hIVar != null && hVs.hIVar.IsValid && hVs.hIVar.ReferenceObject != null)
                {
                    // Analog-input values live in the core results section, so they can only be
                    // one of the IVa-backed entries.
                    if (hVs.hIVar.ReferenceObject.Section.SectionID == SectionCode.Results_Core_System)
                    {
                        for (int i = 0; i < sharedVariablesArr.Length; i++)
                        {
                            if (sharedVariablesArr[i].IVa != null && hVs.hIVar.Equals(sharedVariablesArr[i].IVa))
                            {
                                hVs.variableList.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else if (hVs.hIVar.AreaCode == iArrayResultsStreams.Section.NativeCode)    // which stream?
                    {
                        for (int i = 0; i < iArrayResultsStreams.Count; i++)
                        {
                            IHybridStreamResults iHstr = iArrayResultsStreams.GetAbsObject(i) as IHybridStreamResults;
                            uint ofsStr = iHstr.ByteOffset;
                            // A stream's byte span: ByteOffset 100 and BitSize 800 give 100 bytes,
                            // so offsets 100 to 199 belong to it.
                            uint ofsEnd = (uint)(ofsStr + ((uint)(iHstr.BitSize >> 3)));
                            if (ofsStr <= hVs.hIVar.AreaOffset && hVs.hIVar.AreaOffset < ofsEnd)
                            {
                                hVs.streamList.SelectedIndex = i;
                                // Converts to an offset inside the stream block, the form that
                                // gcVariable.Offset uses: AreaOffset 150 in the stream above gives
                                // 50.
                                uint off = hVs.hIVar.AreaOffset - ofsStr;
                                for (int j = 0; j < sharedVariablesArr.Length; j++)
                                {
                                    // IVa-backed entries are skipped because their Offset and Size
                                    // describe no stream field.
                                    if (sharedVariablesArr[j].IVa == null && sharedVariablesArr[j].IsBoundedBy(off))
                                    {
                                        hVs.variableList.SelectedIndex = j;
                                        hVs.oType = sharedVariablesArr[j].OType;
                                        if(hVs.oType != OptionType.None)
                                           _populateOptions(hVs);
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                        hVs.hIVar.Invalidate();
                }
                hVs.isLoading = false;
            }

            /// <summary>
            /// Same as _parseIVa, but it has no variable box to set. It always searches the full
            /// variableItems array and only restores the stream, oType and options.
            /// </summary>
            private static void _parseIVaForPSamp(cbVarSelect hVs)
            {
                hVs.isLoading = true;               
                hVs.streamList.SelectedIndex = -1;          // invalid
                hVs.optionList.SelectedIndex = -1;          // invalid
                if (hVs.hIVar != null && hVs.hIVar.IsValid && hVs.hIVar.ReferenceObject != null)
                {
                    if (hVs.hIVar.ReferenceObject.Section.SectionID == SectionCode.Results_Core_System)
                    {
                        for (int i = 0; i < variableItems.Length; i++)                              //sampleSpecial
                        {
                            if (variableItems[i].IVa != null && hVs.hIVar.Equals(variableItems[i].IVa))
                            {
                                if (hVs.variableList != null)
                                    hVs.variableList.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else if (hVs.hIVar.AreaCode == iArrayResultsStreams.Section.NativeCode)    // which stream?
                    {
                        for (int i = 0; i < iArrayResultsStreams.Count; i++)
                        {
                            IHybridStreamResults iHstr = iArrayResultsStreams.GetAbsObject(i) as IHybridStreamResults;
                            uint ofsStr = iHstr.ByteOffset;
                            uint ofsEnd = (uint)(ofsStr + ((uint)(iHstr.BitSize >> 3)));
                            if (ofsStr <= hVs.hIVar.AreaOffset && hVs.hIVar.AreaOffset < ofsEnd)
                            {
                                hVs.streamList.SelectedIndex = i;
                                uint off = hVs.hIVar.AreaOffset - ofsStr;
                                for (int j = 0; j < variableItems.Length; j++)          //sample Special
                                {
                                    if (variableItems[j].IVa == null && variableItems[j].IsBoundedBy(off))
                                    {
                                        hVs.oType = variableItems[j].OType;
                                        if (hVs.oType != OptionType.None)
                                            _populateOptions(hVs);
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                        hVs.hIVar.Invalidate();
                }
                hVs.isLoading = false;
            }

            /// <summary>
            /// Rebuilds the bound attribute from the current selections. An IVa entry is copied as
            /// it is. A None field becomes a float at the stream's offset plus the field offset. An
            /// option kind uses the selected option object, and an empty option list invalidates
            /// the attribute.
            /// </summary>
            private static void _updateIVar(cbVarSelect hVs)
            {
                int vIdx = -1;
                gcVariable gcV = null;
                if (hVs.variableList != null)
                {
                    vIdx = hVs.variableList.SelectedIndex;
                    if (vIdx >= 0 && vIdx < hVs.variableList.Items.Count)
                        gcV = hVs.variableList.Items[vIdx] as gcVariable;
                }
                else
                {
                    // With no variable list (the pSample case), the pSample variable is used.
                    gcV = pSampAutoVariable;
                }

                // Hidden boxes count as unselected, so the defaults below apply.
                int sIdx = hVs.streamList.Visible ? hVs.streamList.SelectedIndex : -1;
                int oIdx = hVs.optionList.Visible ? hVs.optionList.SelectedIndex : -1;
                if (gcV != null)
                {
                    if (gcV.IVa != null)
                        hVs.hIVar.Translate(gcV.IVa);
                    else
                    {
                        // With no stream chosen, the first stream in the results array is used.
                        if (sIdx < 0)
                            sIdx = 0;
                        IDeviceObject iHstr = iArrayResultsStreams.GetAbsObject(sIdx) as IDeviceObject;
                        if (gcV.OType == OptionType.None)
                        {
                            // Stream block at ByteOffset 100 and field Offset 24 give a float
                            // attribute at 124 in the stream's section.
                            hVs.hIVar.Translate(iApp.CreateVariableAttribute(iHstr.Section, iHstr.ByteOffset + gcV.Offset, edbDataTypeCode.Float));
                        }
                        else if (hVs.optionList.Items.Count > 0)
                        {
                            // With options present but none selected, the first option is used.
                            if (oIdx < 0)
                                oIdx = 0;
                            IDeviceObject iObj = hVs.optionList.Items[oIdx] as IDeviceObject;
                            
                            hVs.hIVar.Translate(iApp.CreateVariableAttribute(iHstr.Section, iObj));
                        }
                        else
                            hVs.hIVar.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Selects the first item only when nothing is selected and there is something to
            /// select.
            /// </summary>
            private static void _defaultComboBox(ComboBox cb)
            {
                if (cb.SelectedIndex < 0 && cb.Items.Count > 0)
                    cb.SelectedIndex = 0;
            }

            /// <summary>
            /// Restores a remembered index while it is still in range, else defaults as above.
            /// </summary>
            private static void _defaultComboBox(ComboBox cb, int lastKnownIndex)
            {
                if (lastKnownIndex >= 0 && lastKnownIndex < cb.Items.Count)
                    cb.SelectedIndex = lastKnownIndex;
                else
                    _defaultComboBox(cb);
            }

            /// <summary>
            /// An out-of-range index falls back to the first item; an empty box is left unchanged.
            /// </summary>
            private static void _setIndex(ComboBox cb, int index)
            {
                if (index >= 0 && index < cb.Items.Count)
                    cb.SelectedIndex = index;
                else if (cb.Items.Count > 0)
                    cb.SelectedIndex = 0;
            }
        };
        /// <summary>
        /// Source of every section and attribute used here; set by SetApplication.
        /// </summary>
        private static IDeviceApplication iApp;
        /// <summary>
        /// Per-stream results blocks; positions in it match positions in the stream combo box.
        /// </summary>
        private static IDeviceArray iArrayResultsStreams;
        /// <summary>
        /// Full variable list: "nothing", the analog inputs in use, then the stream fields in the
        /// order of their children.
        /// </summary>
        private static gcVariable[] variableItems;
        /// <summary>
        /// MOL % component entry, used by selectors that have no variable box.
        /// </summary>
        private static gcVariable pSampAutoVariable;
        private static List<cbVarSelect> pSampList;
        /// <summary>
        /// "nothing", Comp Mole % and the C6PLUS calculation.
        /// </summary>
        private static gcVariable[] pSampCalcAndCompVars;
        /// <summary>
        /// Like the array above, plus the C6PLUS liquid-volume and weight entries.
        /// </summary>
        private static gcVariable[] pSamp_CalcCompLiqWgt;

        /// <summary>
        /// The array last loaded into, or chosen for, a variable box; _parseIVa looks up indexes in
        /// it.
        /// </summary>
        private static gcVariable[] sharedVariablesArr;

        #region using GetVariableItemsList_All method to access the variable items(all stream and corresponding options)
        /// <summary>
        /// Returns the array built by SetApplication itself, not a copy; it is null until that has
        /// run.
        /// </summary>
        public static gcVariable[] GetVariableItemsList_All()
        {
            return variableItems;
        }
        #endregion

        #region using GetVariableItemsList_CalcAndConmp method to access the variable items(calc and all stream components)
        public static gcVariable[] GetVariableItemsList_CalcAndConmp()
        {
            return pSampCalcAndCompVars;
        }
        #endregion

        #region using GetVariableItemsList_CalcCompLiqWgt method to access the variable items(calc  and all components of liquid volume and mole weights)
        public static gcVariable[] GetVarItmList_CalcCompLiqWgt()
        {
            return pSamp_CalcCompLiqWgt;
        }

        #endregion
        /// <summary>
        /// Whichever array a selector last loaded or chose, so it changes with user actions.
        /// </summary>
        public static gcVariable[] GetVariableList_Shared()
        {
            return sharedVariablesArr;
        }

        /// <summary>
        /// Must run before any Register call, since the selectors read the arrays and iApp. It
        /// disposes the existing selectors, then rebuilds every array from the new application.
        /// </summary>
        public static void SetApplication(IDeviceApplication pIApp)
        {
            for (int i = 0; i < list.Count; i++)
                list[i].Dispose();
            list.Clear();

            iApp = pIApp;
           
            List<gcVariable> varItms= new List<gcVariable>();//all components+calc
            gcVariable sampleAuto_variable = null;
            List<gcVariable> varItms1 = new List<gcVariable>();//calc+comp
            List<gcVariable> varItms2 = new List<gcVariable>();//calc+comp+weights

            // Each list begins with the same "nothing" entry, so index 0 means no variable in
            // every mode.
            varItms.Add(new gcVariable(506, 0, OptionType.None)); // nothing...when analog inputs not used
            varItms1.Add(new gcVariable(506, 0, OptionType.None)); // nothing...when analog inputs not used
            varItms2.Add(new gcVariable(506, 0, OptionType.None)); // nothing...when analog inputs not used
            IAnalogIns aIns = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            ICoreResults rCore = iApp[SectionCode.Results_Core_System] as ICoreResults;
            for (int i = 0; i < aIns.AnalogInputs.Count; i++)
            {
                IAnalogIn aIn = aIns.AnalogInputs[i];
                // Only inputs in use get an entry, so list positions after the first don't match
                // input ordinals.
                if (aIn.SensorClass != edbSensorClass.Unused)
                {
                    IIOResult iRSO = rCore.AIs[aIn.Ordinal];
                    uint offs = iRSO.ByteOffset + 4; // to the measured value
                    IVariableAttribute iVar = iApp.CreateVariableAttribute(iRSO.Section, offs, edbDataTypeCode.Float);
                    // Ordinals 0 to 2 are renamed on the input object itself before it is wrapped,
                    // so the new names also show wherever else that object is used.
                    if(aIn.Ordinal==0 )
                    {
                        aIn.Name = "TCD #1";
                    }
                    if(aIn.Ordinal==1)
                    {
                        aIn.Name = "TCD #2";
                    }
                    if(aIn.Ordinal == 2)
                    {
                        aIn.Name = "GC Oven Temp";
                    }
                    varItms.Add(new gcVariable(aIn.Name, iVar)); // gcVariable has to own IVA, exposed as Variable
                }
            }

            // Takes the first array child of the stream results section as the per-stream table.
            IDeviceSection hRst= iApp[SectionCode.Results_Stream]; // find the Array tables
            for (int i=0; i < hRst.Children.Length; i++)
                if (hRst.Children[i] != null)
                    if (hRst.Children[i].IsArray)
                    {
                        iArrayResultsStreams= (hRst.Children[i]) as IDeviceArray;
                        break;
                    }
        
            IDeviceObject iConstituents = iArrayResultsStreams.GetAbsObject(0) as IDeviceObject; // choose any, their children are the same
            for (int i = 0; i < iConstituents.Children.Length; i++)
            {
                switch (iConstituents.Children[i].ObjectID)
                {
                    case 298: // ActFlow
                        varItms.Add(new gcVariable(iConstituents.Children[i], OptionType.None));
                        break;
                    case 560: // MOL %
                        // C6PLUS contributes its LV and WT children first and then itself as the
                        // calculation entry, and this order sets the list positions that the item
                        // counts rely on.
                        varItms.Add(new gcVariable(iConstituents.Children[i], OptionType.Component, "Comp Mole %"));
                        // Kept apart as the variable for selectors without a variable box; stays
                        // null if no MOL % child exists.
                        sampleAuto_variable = new gcVariable(iConstituents.Children[i], OptionType.Component, "Comp Mole %");
                        varItms1.Add(new gcVariable(iConstituents.Children[i], OptionType.Component, "Comp Mole %"));
                        varItms2.Add(new gcVariable(iConstituents.Children[i], OptionType.Component, "Comp Mole %"));
                        break;
                    case 643: // C6PLUS
                        // Get LV for MOL
                        // Get WT for MOL
                        // Get RESULTS
                        for (int j = 0; j < iConstituents.Children[i].Children.Length; j++)
                        {
                            switch (iConstituents.Children[i].Children[j].ObjectID)
                            {
                                case 644: // LV
                                    varItms.Add(new gcVariable(iConstituents.Children[i].Children[j], OptionType.LiquidVolume));
                                    varItms2.Add(new gcVariable(iConstituents.Children[i].Children[j], OptionType.LiquidVolume));
                                    break;
                                case 645: // WT
                                    varItms.Add(new gcVariable(iConstituents.Children[i].Children[j], OptionType.MoleWeight));
                                    varItms2.Add(new gcVariable(iConstituents.Children[i].Children[j], OptionType.MoleWeight));
                                    break;
                            }
                        }
                        // Get RESULTS
                        varItms.Add(new gcVariable(iConstituents.Children[i], OptionType.Calculation));
                        // The C6PLUS object itself goes into every list as the Calculation entry,
                        // after its LV and WT children in the full and weights lists.
                        varItms1.Add(new gcVariable(iConstituents.Children[i], OptionType.Calculation));
                        varItms2.Add(new gcVariable(iConstituents.Children[i], OptionType.Calculation));
                        break;
                }
            }
            // The arrays are published only after they are fully built.
            variableItems = varItms.ToArray();
            pSampAutoVariable = sampleAuto_variable;
            pSampCalcAndCompVars = varItms1.ToArray();
            pSamp_CalcCompLiqWgt = varItms2.ToArray();
        }

        /// <summary>
        /// Selector with a variable box; mode chooses which of the three arrays fills it.
        /// </summary>
        public static void Register(ComboBox cbVariables, ComboBox cbStreams, ComboBox cbOptions, IVariableAttribute hIVar, LocalEnums.LocalEnums.VariableOptionsMode mode)
		{
		    list.Add(new cbVarSelect(cbVariables, cbStreams, cbOptions, hIVar, mode));
		}

        /// <summary>
        /// Selector without a variable box, driven by pSampAutoVariable.
        /// </summary>
        public static void Register(ComboBox cbStreams, ComboBox cbOptions, IVariableAttribute hIVar, LocalEnums.LocalEnums.VariableOptionsMode mode)
        {
            list.Add(new cbVarSelect(pSampAutoVariable, cbStreams, cbOptions, hIVar, mode));
        }

        /// <summary>
        /// Removes and disposes each selector that owns the given variable box; matching looks only
        /// at that argument.
        /// </summary>
        public static void DeRegister(ComboBox cbVariables, ComboBox cbStreams, ComboBox cbOptions)
		{
			for (int i = 0; i < list.Count; i++)
			{
                if (list[i].IsMatch(cbVariables))
				{
                    list[i].Dispose();
					list.RemoveAt(i);
					// Steps back so the element that moved into slot i after RemoveAt is checked
					// too.
					i--;
				}
			}
		}
	}

    /// <summary>
    /// Shows an attribute in a list by its object name while keeping the attribute itself in Ivar.
    /// </summary>
    public class VariableWrapper {


        public object Ivar { get; set; }
        public string Name { get; set; }



        /// <summary>
        /// obj must be an IVariableAttribute; for anything else iVar is null and reading ObjectName
        /// throws.
        /// </summary>
        public VariableWrapper(Object obj) {

            IVariableAttribute iVar = obj as IVariableAttribute;
            this.Name = iVar.ObjectName;
            this.Ivar = obj as IVariableAttribute;
            
        }


        public override string ToString()
        {
            return this.Name;
        }



    }


    /// <summary>
    /// Turns a time string shown in the user's tick format into seconds text.
    /// </summary>
    internal static class TimeFormatConverter
    {
        static string IncomingTime_String;

        public static string ConvertToSeconds(string time)
        {
            // Plain-seconds formats pass through unchanged; every composite format is split and
            // converted by Populate.
            switch(BaseUserPreferences.TicksFormat)
            {
                case BaseUserPreferences.TicksDisplayFormat.ss_ss:
                    return time;
                case BaseUserPreferences.TicksDisplayFormat.mm_ss_ss:
                    string[] splittedTime1 = Populate.splitTimeFormat(time);
                    return Populate.convertToSeconds(splittedTime1);
                case BaseUserPreferences.TicksDisplayFormat.hh_mm_ss_ss:
                    string[] splittedTime2 = Populate.splitTimeFormat(time);
                    return Populate.convertToSeconds(splittedTime2);
                case BaseUserPreferences.TicksDisplayFormat.ss:
                    return time;
                case BaseUserPreferences.TicksDisplayFormat.mm_ss:
                    string[] splittedTime3 = Populate.splitTimeFormat(time);
                    return Populate.convertToSeconds(splittedTime3);
                case BaseUserPreferences.TicksDisplayFormat.hh_mm_ss:
                    string[] splittedTime4 = Populate.splitTimeFormat(time);
                    return Populate.convertToSeconds(splittedTime4);
                // An unknown format gives "0" instead of throwing.
                default:
                    return "0";

            }
           
        }

    }


    public static class EnumExtensions
    {
   

        /// <summary>
        /// Returns the name from the member's DisplayAttribute, or null if it has none. A value
        /// that is not a single named member (such as an undefined or combined value) makes First
        /// throw.
        /// </summary>
        public static string GetDisplayName(this Enum enumValue)
        {
            return enumValue.GetType()
                .GetMember(enumValue.ToString())
                .First()
                .GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>()
                ?.GetName();


        }
    }

    /// <summary>
    /// A named series of float values with x-axis labels, shown by its Name.
    /// </summary>
    public class PlotObject
    {
        public string Name { get; set; }

        public int Ordinal { get; set; }

        public List<float> plotValues { get; set; } = new List<float>();

        public List<String> xAxisNames { get; set; } = new List<string>();

        public void AddPlot(string value)
        {
            float target;

            // Parses with the current culture; text that doesn't parse throws instead of being
            // added.
            if (float.TryParse(value, out target))
            {
                plotValues.Add(target);
            }
            else
            {
                throw new System.NullReferenceException("Value is null");
            }
        }

        public void AddPlot(float value)
        {
            plotValues.Add(value);
        }

        public void AddXAxisName(string name)
        {
            xAxisNames.Add(name);
        }

        public override string ToString()
        {
            return Name;
        }
    }


    }
