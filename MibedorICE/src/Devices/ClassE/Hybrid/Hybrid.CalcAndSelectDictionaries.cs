/*
 * Supplies the Hybrid device's pick lists, each an ADeviceDictionary subclass that keeps its
 * choices in an items array of DictionaryItem entries. XRef rebuilds a list from application
 * sections when it is called with null or with an object from a section the list depends on.
 * SetValue marks the checked entries from a stored value, GetValue turns the checked entries back
 * into a value, and Format turns a stored value into display text. PrepareForDisplay and
 * PrepareForFormat receive the grid row first, so the row-dependent dictionaries can switch lists
 * before showing or formatting a cell. Most lists allow one choice keyed by ordinal;
 * DictionaryStreamCalcs stores a bit mask.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

using System.Windows.Forms.Design;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

using Mibedor;
using Mibedor.ICE;
using Mibedor.ICE.UI;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
    internal partial class Hybrid
    {
        /// <summary>
        /// Consecutive byte codes starting at 0xf0; the byte underlying type keeps each code within
        /// one byte.
        /// </summary>
        public enum AnalysisEventCode : byte
        {
            START_CODE = 0xf0,
            MID_CODE = 0xf1,
            END_CODE = 0xf2
        };

        private partial class DictionaryMasterDataType : ADeviceDictionary
        {
            /// <summary>
            /// Only a null call relabels the preset option arrays, taking each name from
            /// edbDataTypeCode through Language; optionM32 holds five choices that combine the
            /// 16-bit, 32-bit and float names.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null)
                {
                    optionBit1[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Bit0, iApp);
                    optionBit16[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp);
                    optionBit16[1].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp);
                    optionBit32[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp);
                    optionBit32[1].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp);
                    optionIEEE745[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp);
                    optionM32[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp);
                    optionM32[1].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp);
                    optionM32[2].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp);
                    optionM32[3].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp);
                    optionM32[4].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp);
                    isDirty = true;
                }
            }

            /// <summary>
            /// Falls back to optionBit1 when no list has been chosen yet; only the entry whose key
            /// equals the value is checked, and a value matching no key leaves every entry
            /// unchecked.
            /// </summary>
            public override void SetValue(object obj)
            {
                int value = Convert.ToInt32(obj);
                if (items == null) items = optionBit1;
                for (int index = 0; index < items.Length; index++) items[index].Checked = (value == items[index].Key);
            }

            /// <summary>
            /// Returns the first checked key as edbDataTypeCode, or the first entry's key when
            /// nothing is checked, so a caller always gets a code back as long as the list is not
            /// empty.
            /// </summary>
            public override object GetValue()
            {
                if (items == null) items = optionBit1;
                for (int index = 0; index < items.Length; index++) if (items[index].Checked) return (edbDataTypeCode)items[index].Key;
                return (edbDataTypeCode)items[0].Key;
            }

            public override string Format(object obj)
            {
                int value = Convert.ToInt32(obj);
                return _formatSingleton(value);
            }

            /// <summary>
            /// Picks optionBit1 as the default list before the first display and flags the change,
            /// then defers to the base class.
            /// </summary>
            public override bool PrepareForDisplay(object obj)
            {
                if (items == null)
                {
                    items = optionBit1;
                    isDirty = true;
                }
                return base.PrepareForDisplay(obj);
            }
            /// <summary>
            /// Chooses the option set from the base type of the protocol category at the row's
            /// first register: bool gives optionBit1, float gives optionIEEE745, uint gives
            /// optionBit32, and ushort gives optionM32 on Modicon32 or optionBit16 otherwise. For
            /// example, a ushort register on a Modicon32 row offers five choices. Rows that are not
            /// IModbusControl, and other base types, keep the current list.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                localRow = (row as IModbusControl);
                if (localRow != null)
                {
                    DictionaryItem[] nItems = null;
                    ProtocolCategories.Item nCategoryItem = ProtocolCategories.GetCategoryItem(localRow.Protocol, localRow.FirstRegister);
                    if (nCategoryItem.BaseType == typeof(bool)) nItems = optionBit1;
                    else if (nCategoryItem.BaseType == typeof(float)) nItems = optionIEEE745;
                    else if (nCategoryItem.BaseType == typeof(uint)) nItems = optionBit32;
                    else if (nCategoryItem.BaseType == typeof(ushort))
                    {
                        if (localRow.Protocol == edbProtocolType.Modicon32) nItems = optionM32;
                        else nItems = optionBit16;
                    }
                    if (nItems != null)
                    {
                        // isDirty is set only when the chosen array differs from the current one,
                        // so formatting many rows of the same type does not keep flagging a
                        // change.
                        if (nItems != items)
                        {
                            items = nItems;
                            isDirty = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Multi-choice list whose value is a bit mask: each item's key is the bit position it
        /// controls.
        /// </summary>
        private class DictionaryStreamCalcs : ADeviceDictionary
        {
            public DictionaryStreamCalcs(IDeviceApplication pIApp)
                : base(pIApp, true) { }


            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// Item keys equal their index in languageIds, so with 21 ids the keys run 0 to 19 and
            /// the conditional last entry gets key 20.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
                {
                    // create our list of items
                    List<DictionaryItem> itemsList = new List<DictionaryItem>();
                    for (int i = 0; i < (languageIds.Length - 1); ++i)
                        itemsList.Add(new DictionaryItem(this, Language.Name(languageIds[i]), i));
                    // only add this if HVP as the item is encrypted
                    if (!String.IsNullOrEmpty(iApp.DiscoveryInfo.ApplicationOptionCode) && iApp.DiscoveryInfo.ApplicationOptionCode.Contains("H"))
                        itemsList.Add(new DictionaryItem(this, Language.Name(languageIds[languageIds.Length - 1]), (languageIds.Length - 1)));

                    IMoleComponentsHybrid iSec = iApp[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;

                    items = itemsList.ToArray();
                }
            }

            public override void SetValue(object obj)
            {
                // Each entry is checked when the bit at its key position is set in the value, as
                // read by Misc.GetBitState.
                uint value = Convert.ToUInt32(obj);
                for (int i = 0; i < items.Length; ++i)
                    items[i].Checked = Misc.GetBitState(value, items[i].Key);
            }

            /// <summary>
            /// Rebuilds the mask by ORing 1 shifted by each checked key; for example, with keys 0
            /// and 3 checked the result is 0x01 | 0x08 = 0x09. The highest key, 20, stays within a
            /// uint.
            /// </summary>
            public override object GetValue()
            {
                uint result = 0x00;
                uint value = 0x01;
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Checked)
                        result |= (value << items[i].Key);
                return result;
            }

            public override string Format(object obj)
            {
                return _formatMulti(Convert.ToUInt32(obj));
            }

            /// <summary>
            /// Text ids passed to Language.Name; an id's position in this array becomes its item
            /// key and bit position, and the last entry is the one added only under the option-code
            /// check.
            /// </summary>
            private static int[] languageIds = new int[] {
                606,
                607,
                608,
                609,
                286,
                610,
                611,
                612,
                613,
                614,
                615,
                616,
                617,
                618,
                619,
                620,
                621,
                296,
                644,
                645,
                297
            };
        }

        /// <summary>
        /// Calibration entry list that depends on the row: each row's pivot index selects one of
        /// the cached groups.
        /// </summary>
        private class DictionaryCalEntrySelect : ADeviceDictionary
        {
            /// <summary>
            /// Caches the choices for one pivot index so switching rows does not query the
            /// calibration tables again.
            /// </summary>
            private class ItemGroup
            {
                public Byte PivotIndex;
                public DictionaryItem[] Items;

                public ItemGroup(Byte index)
                {
                    PivotIndex = index;
                    Items = new DictionaryItem[0];
                }

                /// <summary>
                /// Rebuilds the group from the calibration items for this pivot, each keyed by its
                /// ordinal, and always appends a trailing entry with key 255 that uses text 622, so
                /// an updated group is never empty.
                /// </summary>
                public void Update(DictionaryCalEntrySelect parent, IHybridMoleComponentCalTables iSec)
                {
                    IMoleComponentCalItem[] mcArray = iSec.GetItems(PivotIndex);
                    List<DictionaryItem> diArray = new List<DictionaryItem>();
                    for (int i = 0; i < mcArray.Length; ++i)
                        diArray.Add(new DictionaryItem(parent, mcArray[i].ObjectName, mcArray[i].Ordinal));
                    diArray.Add(new DictionaryItem(parent, Language.Name(622), 255));
                    Items = diArray.ToArray();
                }
            }

            /// <summary>
            /// Fixed at 30 groups, and a group's array index equals its pivot index.
            /// </summary>
            private ItemGroup[] groups = new ItemGroup[30];// don't import enumerations from the c++ env so use '30'
            /// <summary>
            /// Returned for rows without a usable pivot; because it is one shared instance,
            /// PrepareForDisplay can detect a list change by comparing references.
            /// </summary>
            private DictionaryItem[] emptyList = new DictionaryItem[0];
            /// <summary>
            /// Holds the list chosen by the last PrepareForFormat call; Format reads only this
            /// list, not items.
            /// </summary>
            private DictionaryItem[] fmtList = new DictionaryItem[0];

            public DictionaryCalEntrySelect(IDeviceApplication pIApp)
                : base(pIApp, false)
            {
                // Every group exists from construction with an empty list, so _getList can return
                // a group before XRef has run.
                for (int i = 0; i < groups.Length; ++i) groups[i] = new ItemGroup((Byte)i);
                items = emptyList;
            }

            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// Refreshes all 30 groups from the calibration tables section when the trigger is null
            /// or comes from the pivot table, calibration tables or analyses sections.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table
                    || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables || pIObj.Section.SectionID == SectionCode.Setup_Analyses)
                {
                    IHybridMoleComponentCalTables iSec = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

                    for (int i = 0; i < groups.Length; ++i) groups[i].Update(this, iSec);
                }
            }

            public override void SetValue(object obj)
            {
                Byte value = Convert.ToByte(obj);
                for (int i = 0; i < items.Length; ++i)
                    items[i].Checked = (items[i].Key == value);
            }

            public override object GetValue()
            {
                // Returns 255 when nothing is checked, the same key as each group's trailing
                // entry.
                for (int i = 0; i < items.Length; ++i) if (items[i].Checked) return Convert.ToByte(items[i].Key);
                return (Byte)255;
            }

            /// <summary>
            /// Unknown values fall back to text 622, the same text as the 255 entry, so they
            /// display the same way that entry does.
            /// </summary>
            public override string Format(object obj)
            {
                Int32 value = Convert.ToInt32(obj);
                for (int i = 0; i < fmtList.Length; ++i)
                    if (fmtList[i].Key == value) return fmtList[i].Name;
                return Language.Name(622);
            }
            /// <summary>
            /// Reports a change only when the row maps to a different list: moving from a pivot 2
            /// row to a pivot 5 row returns true, while a second pivot 2 row returns false.
            /// </summary>
            public override bool PrepareForDisplay(object row)
            {
                DictionaryItem[] nitems = _getList(row as IHybridCalTableIndex);
                bool result = (items != nitems);
                items = nitems;
                return result;
            }

            public override void PrepareForFormat(object row, object value) { fmtList = _getList(row as IHybridCalTableIndex); }

            /// <summary>
            /// Accepts pivot indexes 0 to 29; a null row, a row that is not IHybridCalTableIndex,
            /// or an index outside that range gets emptyList.
            /// </summary>
            private DictionaryItem[] _getList(IHybridCalTableIndex iObj)
            {
                if (iObj != null)
                {

                    if (iObj.PivotIndex >= 0 && iObj.PivotIndex < groups.Length) return groups[iObj.PivotIndex].Items;
                }
                return emptyList;
            }
        }

        /// <summary>
        /// Lists the analog inputs; it is shown and formatted only for timed-event rows or
        /// calibration item rows.
        /// </summary>
        private class DictionaryADCSelect : ADeviceDictionary
        {
            /// <summary>
            /// Remembers the kind of the last prepared row; _convertObject leaves at most one of
            /// these two fields non-null.
            /// </summary>
            private ITimedEvent timedEventItem = null;
            private IMoleComponentCalItem calItem = null;

            public DictionaryADCSelect(IDeviceApplication pIApp)
                : base(pIApp, false) { }

            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// Rebuilds from the analog input section when the trigger is null or comes from the IO
            /// channel or analog input sections; null inputs are skipped and each key is the
            /// input's ordinal, with no trailing 255 entry.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input)
                {
                    List<DictionaryItem> dlist = new List<DictionaryItem>();
                    //add all of the ADC's
                    IAnalogIns iSec = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    for (int i = 0; i < iSec.AnalogInputs.Count; ++i) {
                        IAnalogIn iIO = iSec.AnalogInputs[i];
                        if (iIO != null) dlist.Add(new DictionaryItem(this, iIO.ObjectName, iIO.Ordinal));
                    }

                    isDirty = true;
                    items = dlist.ToArray();
                    }
                }

            public override void SetValue(object obj)
            {
                int val = Convert.ToInt32(obj);
                for (int i = 0; i < items.Length; ++i)
                    items[i].Checked = (items[i].Key == val);
            }

            public override object GetValue()
            {
                // Returns 0 when nothing is checked, since this list has no dedicated empty
                // choice.
                for (int i = 0; i < items.Length; ++i) if (items[i].Checked) return Convert.ToInt32(items[i].Key);
                return 0;
            }

            public override bool PrepareForDisplay(object row)
            {
                _convertObject(row);
                return base.PrepareForDisplay(row);
            }

            public override string Format(object obj)
            {
                // Rows of any other kind format as empty text.
                if (timedEventItem != null || calItem != null) return _formatSingleton(Convert.ToInt32(obj));
                return string.Empty;
            }

            public override void PrepareForFormat(object row, object value)
            {
                _convertObject(row);
            }

            /// <summary>
            /// Depends on the row passed to the last PrepareForDisplay or PrepareForFormat call, so
            /// it should be read after one of them.
            /// </summary>
            public override bool IsValidForDisplay
            {
                get
                {
                    if (timedEventItem != null || calItem != null) return true;
                    return false;
                }
            }

            /// <summary>
            /// ITimedEvent is tested first, so a row implementing both interfaces is handled as a
            /// timed event.
            /// </summary>
            private void _convertObject(object row)
            {
                if (row is ITimedEvent)
                {
                    timedEventItem = row as ITimedEvent;
                    calItem = null;
                }
                else if (row is IMoleComponentCalItem)
                {
                    timedEventItem = null;
                    calItem = row as IMoleComponentCalItem;
                }
                else
                {
                    timedEventItem = null;
                    calItem = null;
                }
            }
        }

        /// <summary>
        /// Lists the fractional distribution groups followed by a trailing entry with key 255 that
        /// uses text 454.
        /// </summary>
        private class DictionaryFracMaps : ADeviceDictionary
        {
            public DictionaryFracMaps(IDeviceApplication pIApp)
                : base(pIApp, false) { }

            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// When the redistributions section is not found, items becomes an empty array without
            /// the 255 entry, which makes IsValidForDisplay false.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Redistributions)
                {
                    List<DictionaryItem> tdlist = new List<DictionaryItem>();
                    IFractionalDistributions iSec = App[SectionCode.Setup_Redistributions] as IFractionalDistributions;
                    if (iSec != null)
                    {
                        DTArray<IFractionalDistributionGroup> tarray = iSec.Array;
                        for (int i = 0; i < tarray.Count; ++i)
                        {
                            IFractionalDistributionGroup iIO = tarray[i];
                            tdlist.Add(new DictionaryItem(this, iIO.ObjectName, iIO.Ordinal));
                        }
                        tdlist.Add(new DictionaryItem(this, Language.Name(454), 255));
                    }
                    items = tdlist.ToArray();
                    isDirty = true;
                }
            }

            public override void SetValue(object obj)
            {
                // Skipped entirely while items is null, leaving nothing checked.
                if (items != null)
                {
                    int val = Convert.ToInt32(obj);
                    // Any value not below items.Length - 1 becomes 255; for example, with three
                    // groups plus the trailing entry the length is 4, so values 3 or 7 check the
                    // 255 entry while 1 checks the entry keyed 1.
                    if (!(val < (items.Length - 1))) val = 255;
                    for (int i = 0; i < items.Length; ++i)
                        items[i].Checked = (items[i].Key == val);
                }
            }

            public override object GetValue()
            {
                // Returns 255 when nothing is checked, matching the trailing entry's key.
                for (int i = 0; i < items.Length; ++i) if (items[i].Checked) return Convert.ToByte(items[i].Key);
                return (Byte)255;
            }

            /// <summary>
            /// Values that match no key fall back to text 454, the same text as the trailing entry.
            /// </summary>
            public override string Format(object obj)
            {
                Int32 value = Convert.ToInt32(obj);
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Key == value) return items[i].Name;
                return Language.Name(454);
            }

            public override bool IsValidForDisplay
            {
                // True only when items exists and holds at least one entry.
                get { return (items == null) ? false : (items.Length > 0) ? true : false; }
            }
        }
    }
}
