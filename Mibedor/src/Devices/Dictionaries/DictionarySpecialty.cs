/*
 * Provides device dictionaries whose values are not a plain section enumeration: bit masks over
 * fixed or section-derived items, a calibration table number, and the values of a .NET enum. Each
 * class builds its DictionaryItem array in the constructor and calls XRef(null) to fill or rebuild
 * names. XRef runs again when it is given an object from the section it depends on, and it sets
 * isDirty after rebuilding. SetValue spreads a stored value onto the items' Checked flags,
 * GetValue folds the flags back into a value, and Format turns a stored value into display text
 * through base helpers.
 */
using System;
using System.Collections.Generic;


/*
 * Dictionaries here break the standard.  They lookup data that has multi-type or combined section enumeration.
 */

namespace Mibedor.Devices.Dictionaries
{
    /// <summary>
    /// Twelve-item bit mask dictionary whose keys 0 to 11 are bit positions. The first eight names
    /// are fixed language strings and the last four are column names taken from the pivot table
    /// section.
    /// </summary>
    internal class DictionarySectionProperties : ADeviceDictionary
    {
        /// <summary>
        /// Pivot table section, read by XRef for the names of items 8 to 11. It is cast with as, so
        /// it holds null if the section has another type.
        /// </summary>
        private IMoleComponentDictionary iSec;

        public DictionarySectionProperties(IDeviceApplication pIApp)
            : base(pIApp, true)
        {
            iSec = pIApp[SectionCode.Setup_Pivot_Table] as IMoleComponentDictionary;
            List<DictionaryItem> aItems = new List<DictionaryItem>();
            aItems.Add(new DictionaryItem(this, Language.Name(488), 0));
            aItems.Add(new DictionaryItem(this, Language.Name(289), 1));
            aItems.Add(new DictionaryItem(this, Language.Name(290), 2));
            aItems.Add(new DictionaryItem(this, Language.Name(286), 3));
            aItems.Add(new DictionaryItem(this, Language.Name(296), 4));
            aItems.Add(new DictionaryItem(this, Language.Name(489), 5));
            aItems.Add(new DictionaryItem(this, Language.Name(490), 6));
            aItems.Add(new DictionaryItem(this, Language.Name(287), 7));
            // Items 8 to 11 start without names; XRef fills them from the section's column names.
            aItems.Add(new DictionaryItem(this, null, 8));
            aItems.Add(new DictionaryItem(this, null, 9));
            aItems.Add(new DictionaryItem(this, null, 10));
            aItems.Add(new DictionaryItem(this, null, 11));
            items = aItems.ToArray();
            XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            // Runs on a full refresh (null) or when the changed object belongs to the pivot table
            // section, whose column names feed items 8 to 11. Changes from any other section are
            // ignored.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
            {
                items[0].Name = Language.Name(488);
                items[1].Name = Language.Name(289);
                items[2].Name = Language.Name(290);
                items[3].Name = Language.Name(286);
                items[4].Name = Language.Name(296);
                items[5].Name = Language.Name(489);
                items[6].Name = Language.Name(490);
                items[7].Name = Language.Name(287);
                items[8].Name = iSec.GetColumnName(0);
                items[9].Name = iSec.GetColumnName(1);
                items[10].Name = iSec.GetColumnName(2);
                items[11].Name = iSec.GetColumnName(3);
                isDirty = true;
            }
        }
        // bit mask methods
        public override void SetValue(object obj)
        {
            // Each item's Key is its bit position. For example, 0x105 (bits 0, 2 and 8) checks
            // items 0, 2 and 8 and unchecks the rest; bits above 11 match no item.
            uint aBits = Convert.ToUInt32(obj);
            for (int i = 0; i < items.Length; ++i)
            {
                uint b = 1;
                b <<= items[i].Key;
                items[i].Checked = ((b & aBits) != 0);
            }
        }
        // bit mask methods
        public override object GetValue()
        {
            // Inverse of SetValue: if items 1 and 3 are checked, the result is 2 | 8 = 10.
            uint aBits = 0;
            for (int i = 0; i < items.Length; ++i)
                if (items[i].Checked)
                {
                    uint b = 1;
                    b <<= items[i].Key;
                    aBits = aBits | b;
                }
            return aBits;
        }

        public override String Format(Object obj)
        {
            // Counts set bits over all 32 positions, not just the twelve keys, and passes the
            // count to _formatMulti. For example, 0x13 gives 3.
            uint aBits = Convert.ToUInt32(obj);
            int iCnt = 0;
            for (int i = 0; i < 32; ++i)
            {
                if ((aBits & 1) != 0) iCnt++;
                aBits >>= 1;
            }
            return _formatMulti(iCnt);
        }

    } // end class

    /// <summary>
    /// Single-choice dictionary with one item per calibration table entry. Each key is the table's
    /// zero-based index.
    /// </summary>
    internal class DictionarySectionCalTable : ADeviceDictionary
    {
        private IMoleComponentCalTable iSec;

        public DictionarySectionCalTable(IDeviceApplication pIApp)
            : base(pIApp, false)
        {
            iSec = pIApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTable;
            XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables)
            {
                List<DictionaryItem> aItems = new List<DictionaryItem>();
                // If the section is missing or has another type, items becomes an empty array.
                if (iSec != null)
                {
                    // With three tables, the labels end in #1, #2 and #3 while the keys are 0, 1
                    // and 2, so the display number is key + 1.
                    for (int i = 0; i < iSec.Array.Count; i++)
                        aItems.Add(new DictionaryItem(this, String.Format("{0} #{1}", Language.Name(180), i + 1), i));
                }
                items = aItems.ToArray();
                isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            // Checks only the item whose key equals the number, so a number outside the table
            // range leaves every item unchecked.
            int aCT_Num = Convert.ToInt32(obj);
            for (int i = 0; i < items.Length; ++i)
                items[i].Checked = (items[i].Key == aCT_Num);
        }
        public override object GetValue()
        {
            // Falls back to the first key when nothing is checked, and to 0 when there are no
            // tables. Convert.ToByte throws OverflowException for a key above 255.
            int aCT_Num = items.Length > 0 ? items[0].Key : 0;
            for (int i = 0; i < items.Length; ++i)
                if (items[i].Checked)
                {
                    aCT_Num = items[i].Key;
                    break;
                }
            return Convert.ToByte(aCT_Num);
        }
        public override String Format(Object obj)
        {
            // Chooses multi or single formatting by the base class's IsMultiSelect.
            if (IsMultiSelect) return _formatMulti();
            else return _formatSingleton(Convert.ToInt32(obj));
        }
    } // end class

    /// <summary>
    /// Bit mask dictionary over the discrete outputs. Item i is named after output i, but its bit
    /// comes from that output's Ordinal, not from its list position. The value is a uint or a
    /// UInt64 depending on how many outputs exist.
    /// </summary>
    internal class DictionaryDiscreteOutputs : ADeviceDictionary
    {
        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output)
            {
                // Both arrays are reset together so they stay parallel. With no outputs both stay
                // null, which SetValue and GetValue check for.
                myItems =null;
                items = null;
                IDiscreteOuts aDO = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                if (aDO != null && aDO.DiscreteOutputs.Count > 0)
                {
                    myItems = new myItem[aDO.DiscreteOutputs.Count];
                    items = new DictionaryItem[aDO.DiscreteOutputs.Count];
                    IDiscreteOut aOut;
                    for (int i = 0; i < aDO.DiscreteOutputs.Count; ++i)
                    {
                        aOut = aDO.DiscreteOutputs[i];
                        // myItems[i] holds the mask for items[i]; the item key is the list index
                        // i.
                        myItems[i] = new myItem(aOut.Ordinal);
                        items[i] = new DictionaryItem(this, aOut.ObjectName, i);
                    }
                }
                isDirty = true;
            }
        }

        // bit mask methods
        public override void SetValue(object obj)
        {
           if (items == null) return;
           // The width is chosen by output count: more than 32 outputs use a UInt64 value,
           // otherwise a uint. GetValue returns the type chosen by the same rule.
           if (items.Length > 32)
           {
                // 64-bit methods
                UInt64 aBits;
                // A value that cannot convert (negative, non-numeric or too large) is treated as
                // 0, which unchecks every item.
                try { aBits = Convert.ToUInt64(obj); } catch { aBits = 0; }
                for (int i = 0; i < items.Length; ++i)
                    items[i].Checked = ((aBits & myItems[i].MaskBit64) != 0); 
           }
           else
           {
                // 32-bit methods
                uint aBits = Convert.ToUInt32(obj);
                for (int i = 0; i < items.Length; ++i)
                    items[i].Checked = ((aBits & myItems[i].MaskBit32) != 0);
           }
        }

        // bit mask methods
        public override object GetValue()
        {
            // With no outputs, returns a uint zero, the same type as the 32-bit path.
            if (items == null) return (uint)0;
            if (items.Length > 32)
            {
                UInt64 aBits = 0;
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Checked)
                        aBits = aBits | myItems[i].MaskBit64;
                return aBits;
            }
            else
            {
                uint aBits = 0;
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Checked)
                        aBits = aBits | myItems[i].MaskBit32;
                return aBits;
            }
        }

        public override String Format(Object obj)
        {
            // A null value formats without a mask. Otherwise the value is widened to UInt64, so
            // both widths share one formatter.
            if (obj == null) return _formatMulti();
            else return _formatMulti(Convert.ToUInt64(obj));
        }

        private myItem[] myItems = null;

        /// <summary>
        /// Single-bit mask for one output ordinal, offered as a uint for 32-bit values and as a
        /// UInt64 for 64-bit values.
        /// </summary>
        private class myItem
        {
            private UInt64 mask;
            //
            internal UInt32 MaskBit32 { get { return (UInt32)(mask & UInt32.MaxValue); } }
            internal UInt64 MaskBit64 { get { return mask; } }
            //
            public myItem(int aIndex)
            {
                // Shift mask to begin in lower 32 bits
                mask = (UInt64)(1u << aIndex);
                // C# masks a uint shift count to its low five bits. For ordinal 40, 1u << 40
                // yields 1 << 8, and the extra 32-bit shift moves it to bit 40. Ordinals 0 to 31
                // stay in the low word.
                if (aIndex > 31) mask <<= 32; // shift up to be in upper 32 bits
            }
        }

        public DictionaryDiscreteOutputs(IDeviceApplication pIApp)
            : base(pIApp, true)
        { XRef(null); }
        public DictionaryDiscreteOutputs(IDeviceApplication pIApp, int[] vMap)
            : base(pIApp, true)
        { XRef(null); }
    }

    /// <summary>
    /// Same output list and ordinal-based bits as DictionaryDiscreteOutputs, but values and masks
    /// are always UInt64, whatever the output count.
    /// </summary>
    internal class DictionaryDiscreteOutputsE : ADeviceDictionary
    {
        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output)
            {
                myItems = null;
                items = null;
                IDiscreteOuts aDO = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                if (aDO != null && aDO.DiscreteOutputs.Count > 0)
                {
                    myItems = new myItem[aDO.DiscreteOutputs.Count];
                    items = new DictionaryItem[aDO.DiscreteOutputs.Count];
                    IDiscreteOut aOut;
                    for (int i = 0; i < aDO.DiscreteOutputs.Count; ++i)
                    {
                        aOut = aDO.DiscreteOutputs[i];
                        myItems[i] = new myItem(aOut.Ordinal);
                        items[i] = new DictionaryItem(this, aOut.ObjectName, i);
                    }
                }
                isDirty = true;
            }
        }

        // bit mask methods
        public override void SetValue(object obj)
        {
            // 64-bit methods
            UInt64 aBits;
            // A value that cannot convert is treated as 0, which unchecks every item.
            try { aBits = Convert.ToUInt64(obj); } catch { aBits = 0; }
            for (int i = 0; i < items.Length; ++i)
                items[i].Checked = ((aBits & myItems[i].MaskBit64) != 0);
        }

        // bit mask methods
        public override object GetValue()
        {
            // Always returns a UInt64, even when there are few outputs.
            UInt64 aBits = 0;
            for (int i = 0; i < items.Length; ++i)
                if (items[i].Checked)
                    aBits = aBits | myItems[i].MaskBit64;
            return aBits;
        }

        public override String Format(Object obj)
        {
            if (obj == null) return _formatMulti();
            else return _formatMulti(Convert.ToUInt64(obj));
        }

        private myItem[] myItems = null;

        private class myItem
        {
            private UInt64 mask;
            //
            internal UInt64 MaskBit32 { get { return mask & UInt64.MaxValue; } }
            internal UInt64 MaskBit64 { get { return mask; } }
            //
            public myItem(int aIndex)
            {
                // C# masks a ulong shift count to six bits, so ordinals 0 to 63 map straight to
                // bits 0 to 63.
                mask = (UInt64)1 << aIndex;
                if (aIndex > 63) mask <<= 63;
            }
        }
        public DictionaryDiscreteOutputsE(IDeviceApplication pIApp)
            : base(pIApp, true)
        { XRef(null); }
        public DictionaryDiscreteOutputsE(IDeviceApplication pIApp, int[] vMap)
            : base(pIApp, true)
        { XRef(null); }
    }

    /// <summary>
    /// Bit mask dictionary over the discrete outputs where the bit is the item's list position
    /// rather than the output Ordinal, so no mask table is kept.
    /// </summary>
    internal class DictionaryDiscreteOutputsX : ADeviceDictionary
    {
        public override bool IsAppDictionary { get { return false; } }
        //
        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output)
            {
                items = null;
                IDiscreteOuts aDO = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                if (aDO != null && aDO.DiscreteOutputs.Count > 0)
                {
                    items = new DictionaryItem[aDO.DiscreteOutputs.Count];
                    for (int i = 0; i < aDO.DiscreteOutputs.Count; ++i)
                    {
                        IDiscreteOut aOut = aDO.DiscreteOutputs[i];
                        items[i] = new DictionaryItem(this, aOut.ObjectName, i);
                    }
                }
                isDirty = true;
            }
        }

        // bit mask methods
        public override void SetValue(object obj)
        {
            // 64-bit methods
            UInt64 aBits;
            // A value that cannot convert is treated as 0, which unchecks every item.
            try { aBits = Convert.ToUInt64(obj); } catch { aBits = 0; }
            // aBit walks up one bit per item, so item i reads bit i; for example, 5 checks items 0
            // and 2. After 64 items aBit shifts out to zero, so any later items stay unchecked.
            UInt64 aBit = 1;
            //
            for (int i = 0; i < items.Length; ++i)
            {
                items[i].Checked = ((aBits & aBit) != 0);
                aBit <<= 1;
            }
        }

        // bit mask methods
        public override object GetValue()
        {
            // Inverse of SetValue: with items 0 and 2 checked, the result is 1 | 4 = 5.
            UInt64 aBits = 0, aBit = 1;
            for (int i = 0; i < items.Length; ++i)
            {
                if (items[i].Checked) aBits |= aBit;
                aBit <<= 1;
            }
            return aBits;
        }

        public override String Format(Object obj)
        {
            if (obj == null) return _formatMulti();
            else return _formatMulti(Convert.ToUInt64(obj));
        }

        public DictionaryDiscreteOutputsX(IDeviceApplication pIApp)
            : base(pIApp, true)
        { XRef(null); }
        public DictionaryDiscreteOutputsX(IDeviceApplication pIApp, int[] vMap)
            : base(pIApp, true)
        { XRef(null); }
    }

    /// <summary>
    /// Single-choice dictionary over a .NET enum. The keys are the enum's numeric values and the
    /// names are localized text.
    /// </summary>
    internal class DictionaryEnumerator : ADeviceDictionary
    {
        private Type eType;

        public DictionaryEnumerator(Type enumType, IDeviceApplication pIApp)
            : base(pIApp, false)
        {
            eType = enumType;
            // This local array shadows the base items field; it holds the enum values in the order
            // Enum.GetValues returns them, sorted by their binary value.
            Array items = System.Enum.GetValues(enumType);
            List<DictionaryItem> aItems = new List<DictionaryItem>();
            for (int i = 0; i < items.Length; ++i)
                aItems.Add(new DictionaryItem(this, null, Convert.ToInt32(items.GetValue(i))));
            // this. is required here because the local named items hides the field.
            this.items = aItems.ToArray();
            XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            // Only a full refresh renames items, since the enum names do not depend on any section
            // object.
            if (pIObj == null)
            {
                // Names are paired with items by position, so they must come in the same order and
                // number as Enum.GetValues.
                String[] aNames = Language.EnumGetValues(eType, iApp);
                for (int i = 0; i < items.Length; ++i)
                {
                    // The capitalized form is tested first and only one form is replaced per name.
                    // For example, "Flow Percent" becomes "Flow %".
                    if (aNames[i].Contains("Percent"))
                        items[i].Name = aNames[i].Replace("Percent", "%");
                    else if (aNames[i].Contains("percent"))
                        items[i].Name = aNames[i].Replace("percent", "%");
                    else
                        items[i].Name = aNames[i];
                }
                isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            int aIndex = Convert.ToInt32(obj);
            for (int i = 0; i < items.Length; ++i)
                items[i].Checked = (items[i].Key == aIndex);
        }

        public override object GetValue()
        {
            // Falls back to the first enum value when nothing is checked. Convert.ToByte throws
            // for a value below 0 or above 255.
            int aIndex = items[0].Key;
            for (int i = 0; i < items.Length; ++i)
                if (items[i].Checked)
                {
                    aIndex = items[i].Key;
                    break;
                }
            return Convert.ToByte(aIndex);
        }

        public override String Format(Object obj)
        {
            // Formats the single item whose key equals the stored value.
            return _formatSingleton(Convert.ToInt32(obj));
        }
    } // end class
} // end namespace
