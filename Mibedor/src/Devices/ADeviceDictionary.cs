using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Pick list behind a grid column: a set of named, keyed items that are checked from a device
    /// value (SetValue), edited by the user and packed back into a value (GetValue). A singleton
    /// dictionary holds one checked item, a multi-select dictionary any number.
    /// </summary>
    public abstract class ADeviceDictionary
    {
        /// <summary>
        /// One entry of a dictionary. Key is the value stored in the device; Index, when given, is
        /// the entry's position in its list.
        /// </summary>
        public class DictionaryItem
        {
            ADeviceDictionary owner;
            string name;
            int key;
            int index = -1;
            internal bool isChecked;
            byte extraData;

            public DictionaryItem(ADeviceDictionary owner, string name, int key)
            {
                this.owner = owner;
                this.name = name;
                this.key = key;
            }
            public DictionaryItem(ADeviceDictionary owner, int index, string name, int key) : this(owner, name, key)
            {
                this.index = index;
            }

            public ADeviceDictionary Dictionary { get { return owner; } }
            public string Name { get { return name; } set { name = value; } }
            public int Key { get { return key; } }
            public byte ExtraData { get { return extraData; } set { extraData = value; } }
            public virtual bool HasExtraData { get { return false; } }
            public virtual Type ExtraDataType { get { return null; } }

            /// <summary>
            /// Checking an item of a singleton dictionary unchecks the others, and the owner
            /// remembers the position of the last checked item.
            /// </summary>
            public bool Checked
            {
                get { return isChecked; }
                set
                {
                    isChecked = value;
                    if (owner == null) return;
                    int pos = index >= 0 ? index : (owner.items != null ? Array.IndexOf(owner.items, this) : -1);
                    if (value)
                    {
                        if (!owner.IsMultiSelect && owner.items != null)
                            for (int i = 0; i < owner.items.Length; i++)
                                if (owner.items[i] != null && owner.items[i] != this) owner.items[i].isChecked = false;
                        owner.lastSelIndex = pos;
                    }
                    else if (pos >= 0 && owner.lastSelIndex == pos)
                        owner.lastSelIndex = -1;
                }
            }
            /// <summary>
            /// Checks the item when its key equals the value, unchecks it otherwise.
            /// </summary>
            public int Check { set { Checked = (key == value); } }

            /// <summary>
            /// Flips the check and returns the new state.
            /// </summary>
            public bool Toggle()
            {
                Checked = !isChecked;
                return isChecked;
            }
            public void SetOwner(ADeviceDictionary owner, int index)
            {
                this.owner = owner;
                this.index = index;
            }
            public override string ToString() { return name; }
        }

        protected DictionaryItem[] items = null;
        protected IDeviceApplication iApp;
        protected bool isDirty = false;
        protected bool isInErrorState = false;
        /// <summary>
        /// Position of the last checked item, -1 when none.
        /// </summary>
        protected int lastSelIndex = -1;
        readonly bool isMulti;

        protected ADeviceDictionary(IDeviceApplication pIApp, bool isMulti)
        {
            this.iApp = pIApp;
            this.isMulti = isMulti;
        }

        public abstract bool IsAppDictionary { get; }
        public abstract void XRef(IDeviceObject pIObj);
        public abstract void SetValue(object obj);
        public abstract object GetValue();
        public abstract string Format(object obj);

        /// <summary>
        /// Called with the row and its value before Format.
        /// </summary>
        public virtual void PrepareForFormat(object row, object value) { }
        /// <summary>
        /// Called before the list is shown for a row; true when the list changed since it was last
        /// shown, so the editor must be rebuilt.
        /// </summary>
        public virtual bool PrepareForDisplay(object row)
        {
            bool dirty = isDirty;
            isDirty = false;
            return dirty;
        }
        public virtual bool IsValidForDisplay { get { return true; } }
        public virtual bool IsTimedEvents { get { return false; } }

        public IDeviceApplication App { get { return iApp; } }
        public bool IsMultiSelect { get { return isMulti; } }
        public bool IsInErrorState { get { return isInErrorState; } }
        public int Length { get { return items == null ? 0 : items.Length; } }
        public DictionaryItem this[int index] { get { return items[index]; } }

        /// <summary>
        /// Name of the item at a position.
        /// </summary>
        public string Text(int index) { return items[index].Name; }

        /// <summary>
        /// Position of the item with the key, or -1.
        /// </summary>
        public int GetItemIndex(int key)
        {
            if (items != null)
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Key == key) return i;
            return -1;
        }

        /// <summary>
        /// Replaces the list (null gives an empty one); the items are taken over by this dictionary.
        /// </summary>
        protected void SetItemsList(DictionaryItem[] list)
        {
            if (list == null) list = new DictionaryItem[0];
            if (list != items)
            {
                items = list;
                for (int i = 0; i < items.Length; i++) items[i].SetOwner(this, i);
                isDirty = true;
            }
            lastSelIndex = -1;
            for (int i = 0; i < items.Length; i++)
                if (items[i].Checked) lastSelIndex = i;
        }

        /// <summary>
        /// Checks exactly the item with the key, or none.
        /// </summary>
        protected void SetItemsListCheck(int key)
        {
            lastSelIndex = -1;
            if (items == null) return;
            for (int i = 0; i < items.Length; i++)
            {
                items[i].isChecked = items[i].Key == key;
                if (items[i].isChecked && lastSelIndex < 0) lastSelIndex = i;
            }
        }

        protected void _clear()
        {
            if (items != null)
                for (int i = 0; i < items.Length; i++) items[i].isChecked = false;
            lastSelIndex = -1;
        }

        /// <summary>
        /// Name of the item with the key, or the "Invalid" text.
        /// </summary>
        protected string _formatSingleton(int key)
        {
            int index = GetItemIndex(key);
            return index < 0 ? Language.Name(244) : items[index].Name;
        }

        /// <summary>
        /// Summary of the checked items.
        /// </summary>
        protected string _formatMulti()
        {
            int count = 0;
            if (items != null)
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Checked) count++;
            return _formatMulti(count);
        }
        /// <summary>
        /// Summary for a number of selections.
        /// </summary>
        protected string _formatMulti(int count)
        {
            return count < 1 ? Language.Name(454) : string.Format("{0} Selected", count);
        }
        /// <summary>
        /// Summary for a bit mask of selections.
        /// </summary>
        protected string _formatMulti(uint mask) { return _formatMulti((ulong)mask); }
        protected string _formatMulti(ulong mask)
        {
            int count = 0;
            for (; mask != 0; mask >>= 1)
                if ((mask & 1) != 0) count++;
            return _formatMulti(count);
        }
    }
}
