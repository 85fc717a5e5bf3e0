/*
 * Offers the values of an enum type as a single-choice dictionary. The constructor creates one
 * item per enum value, keyed by its integer value. XRef(null) then names the items from the
 * localized names that Language.EnumGetValues returns. SetValue and GetValue move the selection
 * between the items' Checked flags and a byte value.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Types.Classes
{
    internal class DictionaryEnumerator : ADeviceDictionary
    {
        #region Constructors (1) 

        private Type eType;
        public DictionaryEnumerator(Type enumType,IDeviceApplication pIApp)
            : base(pIApp,false)
        {
            this.eType = enumType;
            Array codes = Enum.GetValues(enumType);
            List<DictionaryItem> items=new List<DictionaryItem>();
            for (int n=0;n<codes.Length;++n)
                items.Add(new DictionaryItem(this,null, Convert.ToInt32(codes.GetValue(n))));
            this.items = items.ToArray();
            this.XRef(null);
        }

        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                string[] names = Language.EnumGetValues(this.eType, this.iApp);
                for (int n = 0; n < this.items.Length; ++n)
                {
                    // A spelled-out percent in a name is shown as a sign, checking the capitalized
                    // spelling first, so "Percent Open" becomes "% Open".
                    if (names[n].Contains("Percent"))
                       this.items[n].Name = names[n].Replace("Percent", "%");
                   else if (names[n].Contains("percent"))
                       this.items[n].Name = names[n].Replace("percent", "%");
                   else
                       this.items[n].Name = names[n];
                }
                // Only a null argument renames the items; any other object passed to XRef leaves
                // the names as they are.
                this.isDirty = true;
            }
        }

        #endregion Constructors 
        #region Methods (6) 

        // Public Methods (3) 

        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int n = 0; n < this.items.Length; ++n)
                this.items[n].Checked = this.items[n].Key == key;
        }

        public override object GetValue()
        {
            // Returns the first checked key, or the first item's key when none is checked;
            // Convert.ToByte throws for keys outside 0 to 255.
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
            return this._formatSingleton(Convert.ToInt32(obj));
        }

        #endregion Methods 
    }
}
