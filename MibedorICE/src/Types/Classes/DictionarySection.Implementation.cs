/*
 * Provides three dictionaries whose items come from device sections rather than from a fixed enum.
 * DictionarySectionSingleton lists the entries of a section's array property.
 * DictionarySectionProperties offers twelve pivot-table columns as a multi-select bitmask.
 * DictionarySectionCalTable lists the archived calibration tables. Each constructor ends with
 * XRef(null) to build or name its items; later XRef calls act only when the changed object belongs
 * to the section that dictionary reads, and they set isDirty afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Types.Classes
{
    internal class DictionarySectionSingleton : ADeviceDictionary
    {
        IDeviceSection iSec;

        public DictionarySectionSingleton(IDeviceSection pISec, bool pIsMulti)
            : base(pISec.App, pIsMulti)
        {
            this.iSec = pISec;
            this.XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            // Rebuilds when called with null or when the changed object lies in this dictionary's
            // own section.
            if (pIObj == null || pIObj.Section.SectionID == this.iSec.SectionID)
            {
                List<DictionaryItem> items = new List<DictionaryItem>();
                PropertyInfo[] props = this.iSec.GetType().GetProperties();
                // Only the first property whose type implements IDeviceArray is used. The break
                // ends the search even when that property's value is null, which leaves the list
                // empty.
                for (int n = 0; n < props.Length; ++n)
                    if (null != props[n].PropertyType.GetInterface(typeof(IDeviceArray).Name))
                    {
                        IDeviceArray iArray = props[n].GetValue(this.iSec, null) as IDeviceArray;
                        if (iArray != null)
                        {
                            // Each item is keyed by its array index and named by the text of the
                            // mapped object.
                            for (int i = 0; i < iArray.Count; i++)
                                items.Add(new DictionaryItem(this, iArray.GetMappedObject(i).ToString(), i));
                        }
                        break;
                    }

                this.items = items.ToArray();
                this.isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int n = 0; n < this.items.Length; ++n)
                this.items[n].Checked = this.items[n].Key == key;
        }

        public override object GetValue()
        {
            // Returns the first checked key, or the first item's key when none is checked, as a
            // byte.
            int key = this.items[0].Key;
            for (int n = 0; n < this.items.Length; ++n)
                if (this.items[n].Checked)
                {
                    key = this.items[n].Key;
                    break;
                }
            return Convert.ToByte(key);
        }

        public override string Format(object obj)
        {
            // A multi-select dictionary formats without using obj; a single-choice one formats the
            // item with that key.
            if (this.IsMultiSelect) return this._formatMulti();
            return this._formatSingleton(Convert.ToInt32(obj));
        }
    }

    internal class DictionarySectionProperties : ADeviceDictionary
    {
        #region Fields (1) 

        private Types.Interfaces.IMoleComponentDictionary iSec;

        #endregion Fields 

        #region Constructors (1) 

        public DictionarySectionProperties(IDeviceApplication pIApp)
            :base(pIApp,true)
        {
            // Supplies the names for keys 8 to 11 through GetColumnName in XRef.
            this.iSec = pIApp[SectionCode.Setup_Pivot_Table] as Types.Interfaces.IMoleComponentDictionary;

            // Keys 0 to 7 are built-in columns with localized names, and keys 8 to 11 are template
            // columns named later by XRef. Each key is also its bit position in the value mask.
            List<DictionaryItem> items = new List<DictionaryItem>();

            // Start with Built-In Columns
            items.Add(new DictionaryItem(this,Language.Name(488),0));
            items.Add(new DictionaryItem(this,Language.Name(289),1));
            items.Add(new DictionaryItem(this,Language.Name(290),2));
            items.Add(new DictionaryItem(this,Language.Name(286),3));
            items.Add(new DictionaryItem(this,Language.Name(296),4));
            items.Add(new DictionaryItem(this,Language.Name(489),5));
            items.Add(new DictionaryItem(this,Language.Name(490),6));
            items.Add(new DictionaryItem(this,Language.Name(287),7));

            // Then Add Template Dependent Columns
            items.Add(new DictionaryItem(this,null,8));
            items.Add(new DictionaryItem(this,null,9));
            items.Add(new DictionaryItem(this,null,10));
            items.Add(new DictionaryItem(this,null,11));

            this.items = items.ToArray();

            this.XRef(null);
        }

        #endregion Constructors 

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
            {
                // Re-reads all twelve names from Language and the pivot-table section; the keys
                // stay 0 to 11.
                this.items[0].Name = Language.Name(488);
                this.items[1].Name = Language.Name(289);
                this.items[2].Name = Language.Name(290);
                this.items[3].Name = Language.Name(286);
                this.items[4].Name = Language.Name(296);
                this.items[5].Name = Language.Name(489);
                this.items[6].Name = Language.Name(490);
                this.items[7].Name = Language.Name(287);

                this.items[8].Name = this.iSec.GetColumnName(0);
                this.items[9].Name = this.iSec.GetColumnName(1);
                this.items[10].Name = this.iSec.GetColumnName(2);
                this.items[11].Name = this.iSec.GetColumnName(3);

                this.isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            // The value is a bitmask where bit k selects the item with key k; 0x105 checks items
            // 0, 2 and 8.
            uint value = Convert.ToUInt32(obj);
            for (int n = 0; n < this.items.Length; ++n)
            {
                uint key = 1;
                key <<= this.items[n].Key;
                this.items[n].Checked = (key & value) != 0;
            }
        }

        public override object GetValue()
        {
            // Reverses SetValue by OR-ing 1 << key for each checked item, so items 0, 2 and 8 give
            // 0x105.
            uint value = 0;
            for (int n = 0; n < this.items.Length; ++n)
                if (this.items[n].Checked)
                {
                    uint key = 1;
                    key <<= this.items[n].Key;
                    value |= key;
                }
            return value;
         }

        public override string Format(object obj)
        {
            uint value = Convert.ToUInt32(obj);
            int count = 0;
            // Counts the set bits in all 32 positions; 0x105 gives 3, which _formatMulti receives.
            for (int n = 0; n < 32; ++n)
            {
                if ((value & 0x01) != 0)
                    count++;
                value >>= 1;
            }
            return this._formatMulti(count);
        }
    }

    internal class DictionarySectionCalTable : ADeviceDictionary
    {
        private ICE.Types.Interfaces.IMoleComponentCalTable iSec;

        public DictionarySectionCalTable(IDeviceApplication pIApp)
            : base(pIApp, false)
        {
            // The as cast yields null when the section does not implement IMoleComponentCalTable,
            // and XRef then builds an empty list.
            this.iSec = pIApp[SectionCode.Archive_Calibration_Tables] as ICE.Types.Interfaces.IMoleComponentCalTable;
            this.XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables)
            {
                List<DictionaryItem> items = new List<DictionaryItem>();
                if (this.iSec != null)
                {
                    // One item per table, keyed from 0 but labelled from 1: three tables give keys
                    // 0, 1 and 2 and labels ending in #1, #2 and #3.
                    for (int n = 0; n < this.iSec.Array.Count; ++n)
                        items.Add(new DictionaryItem(this, string.Format("{0} #{1}", Language.Name(180), n + 1), n));
                }
                this.items = items.ToArray();
                this.isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int n = 0; n < this.items.Length; ++n)
                this.items[n].Checked = this.items[n].Key == key;
        }

        public override object GetValue()
        {
            int key = this.items[0].Key;
            for (int n = 0; n < this.items.Length; ++n)
                if (this.items[n].Checked)
                {
                    key = this.items[n].Key;
                    break;
                }
            // The selected table index is returned as a byte, so it must lie in 0 to 255.
            return Convert.ToByte(key);
        }

        public override string Format(object obj)
        {
            if (this.IsMultiSelect) return this._formatMulti();
            return this._formatSingleton(Convert.ToInt32(obj));
        }
    }
}
