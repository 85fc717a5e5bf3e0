/*
 * Holds the analysis-event codes a device supports as a single-choice list of localized items. The
 * constructor builds the list. SetValue and GetValue move the choice between the items' Checked
 * flags and a byte value, and XRef refreshes the item names.
 */
using System;
using System.Collections.Generic;

using Mibedor.ICE;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassD
{
    internal class DictionaryAnalysisEvents : ADeviceDictionary
    {
        public override bool IsAppDictionary {
            get { return false; }
        }
        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                // Called with null, each item's name is re-read from the language tables by
                // casting its key to the enum.
                for (int key = 0; key < items.Length; key++)
                {
                    edbAnalysisEventCode code = (edbAnalysisEventCode)(byte)items[key].Key;
                    items[key].Name = Language.EnumGetValue(typeof(edbAnalysisEventCode), code, iApp);
                }
                isDirty = true;
            }
        }
        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int ix = 0; ix < items.Length; ix++)
                items[ix].Checked = (items[ix].Key == key);
        }
        public override object GetValue()
        {
            // Falls back to the first item when none is checked; an empty list throws here, and
            // Convert.ToByte throws for keys above 255.
            int key = items[0].Key;
            for (int ix = 0; ix < items.Length; ix++)
                if (items[ix].Checked)
                {
                    key = items[ix].Key;
                    break;
                }
            return Convert.ToByte(key);  
        }
        public override string Format(object obj)
        {
            return _formatSingleton(Convert.ToInt32(obj));
        }
        public DictionaryAnalysisEvents(IDeviceApplication pIApp, int[] vMap, int defaultCode) : 
            base(pIApp, false)
        {
            string[] names = Language.EnumGetValues(typeof(edbAnalysisEventCode), pIApp);
            Array values = Enum.GetValues(typeof(edbAnalysisEventCode));
            List<DictionaryItem> tempItems = new List<DictionaryItem>();
            // Names and enum values are paired by index, and a code is kept only if vMap lists it;
            // vMap {2, 5} with defaultCode 5 yields two items with 5 checked.
            for (int ix = 0; ix < names.Length; ix++)
            {
                int code = Convert.ToInt32(values.GetValue(ix));
                bool supported = false;
                for (int iy = 0; iy < vMap.Length; iy++)
                    if (vMap[iy] == code)
                    {
                        supported = true;
                        break;
                    }
                if (supported)
                {
                    tempItems.Add(new DictionaryItem(this, names[ix], code));
                    tempItems[tempItems.Count - 1].Checked = (code == defaultCode);
                }
            }
            items = tempItems.ToArray();
            isDirty = true;
        }
    }
}
