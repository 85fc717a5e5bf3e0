/*
 * Exposes the entries of one array property of a device section as a selectable dictionary whose
 * keys are array indices. The constructor and XRef rebuild the items from the section, and
 * SetValue and GetValue convert between a numeric value and the checked item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibedor.Devices.Dictionaries
{
    class DictionarySectionSingleton : ADeviceDictionary
    {
        IDeviceSection iSec;

        public DictionarySectionSingleton(IDeviceSection pISec, bool pIsMulti) : base(pISec.App, pIsMulti)
        {
            iSec = pISec;
            XRef(null);
        }

        public override bool IsAppDictionary => false;

        public override void XRef(IDeviceObject pIObj)
        {
            // A null object forces a rebuild; otherwise only objects from this same section
            // trigger one.
            if (pIObj == null || pIObj.Section.SectionID == iSec.SectionID)
            {
                List<DictionaryItem> lisItems = new List<DictionaryItem>();
                System.Reflection.PropertyInfo[] apInfo = this.iSec.GetType().GetProperties();

                for (int x = 0; x < apInfo.Length; x++)
                {
                    // Only the first property whose type implements an interface named
                    // IDeviceArray is read. The break ends the scan even when that property's
                    // value is null, which leaves items empty.
                    if (apInfo[x].PropertyType.GetInterface(typeof(IDeviceArray).Name) != null)
                    {
                        IDeviceArray iAry = apInfo[x].GetValue(this.iSec, null) as IDeviceArray;
                        if (iAry != null)
                        {
                            // Keys are array indices, so index 2 becomes key 2, with the mapped
                            // object's text as its label.
                            for (int y = 0; y < iAry.Count; y++)
                                lisItems.Add(new DictionaryItem(this, iAry.GetMappedObject(y).ToString(), y));
                        }

                        break;
                    }
                }

                this.items = lisItems.ToArray();
                this.isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            // Checks only the item whose key equals the value; a value that matches no key leaves
            // every item unchecked.
            int number = Convert.ToInt32(obj);
            for (int x = 0; x < items.Length; x++)
                items[x].Checked = items[x].Key == number;
        }

        public override object GetValue()
        {
            // If nothing is checked, the first item is returned, or 0 when items is empty.
            // Convert.ToByte throws for keys above 255.
            int number = items.Length > 0 ? items[0].Key : 0;
            for (int x = 0; x < items.Length; x++)
                if (items[x].Checked) { number = items[x].Key; break; }

            return Convert.ToByte(number);
        }

        public override string Format(object obj)
        {
            if (this.IsMultiSelect) return this._formatMulti();
            return _formatSingleton(Convert.ToInt32(obj));
        }
    }
}
