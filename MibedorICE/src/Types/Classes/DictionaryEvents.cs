/*
 * Builds the selectable lists that the device editor uses to choose system events, and reads the
 * chosen events back out. Each list dictionary creates its items in XRef from the monitored events
 * of the system events setup section. An item's key is the event's position in that monitored
 * list. SetValue keeps the caller's array or object, and _updateFields checks the matching items.
 * GetValue then writes the checked items back into that same stored object. Format produces the
 * display text: a count for multi-select lists, or the item name for single-select lists. XRef
 * runs again when that section changes, and the multi-select lists then check their items again
 * from the stored value.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types;

namespace Mibedor.ICE.Types.Classes
{
    /// <summary>
    /// Create picks the list type from the element type and whether several events may be selected.
    /// </summary>
    internal sealed class DictionaryEvents
    {
        /// <summary>
        /// List item that can carry a secondary byte value. ExtraDataType tells the editor what
        /// that value is.
        /// </summary>
        private class DictionaryEventItem : ADeviceDictionary.DictionaryItem
        {
            #region Constructors (3) 

            /// <summary>
            /// A null value means the item has no extra data. HasExtraData and ExtraDataType both
            /// read this field, so the item's extra type is fixed once it is constructed.
            /// </summary>
            private Type typeOfExtra = null;

            /// <summary>
            /// With no type given, typeOfExtra stays null, so HasExtraData reports false.
            /// </summary>
            public DictionaryEventItem(ADeviceDictionary owner, string txt,int key)
                :base(owner,txt,key)
            {
            }

            /// <summary>
            /// The type given here is returned by ExtraDataType. Passing null gives the same result
            /// as the constructor without a type.
            /// </summary>
            public DictionaryEventItem(ADeviceDictionary owner,string txt, int key,Type t)
                : base(owner,txt, key)
            {
                this.typeOfExtra = t;
            }

            /// <summary>
            /// The item text comes from iObj.ToString(), so iObj must not be null. Non-persistent
            /// events get no extra data.
            /// </summary>
            public DictionaryEventItem(ADeviceDictionary owner,ISystemEvent iObj,int key)
                : base(owner,iObj.ToString(), key)
            {
                // Only persistent events get an interval as their extra value.
                if (DeviceEvents.ConvertToGeneralType(iObj.Event) == DeviceEvents.edbGeneralType.Persistent)
                    this.typeOfExtra = typeof(DeviceEvents.edbInterval);
            }

            #endregion Constructors 
            #region Properties (2) 

            public override bool HasExtraData
            {
                get { return this.typeOfExtra!=null; }
            }

            public override Type ExtraDataType
            {
                get { return this.typeOfExtra; }
            }

            #endregion Properties 

        }

        /// <summary>
        /// Multi-select list with one item per monitored event, each carrying a byte count. The key
        /// is the event's position in the monitored list.
        /// </summary>
        private class DictionaryEventsTrapAndRuncount : ADeviceDictionary
        {
            #region Fields (2) 

            /// <summary>
            /// Holds the array last passed to SetValue. GetValue writes into this same array
            /// instead of building a new one. SetValue uses an 'as' cast, so passing anything other
            /// than a TrapAndRuncount array resets this field to null.
            /// </summary>
            private DeviceEvents.TrapAndRuncount[] myItems;

            #endregion Fields 

        
            #region Constructors (1) 

            public DictionaryEventsTrapAndRuncount(IDeviceApplication pIApp)
                : base(pIApp,true)
            {
                // Builds the item list at once. myItems is still null at this point, so
                // _updateFields only clears the checks.
                this.XRef(null);
            }

            #endregion Constructors 

            public override bool IsAppDictionary { get { return false; } }

            /// <summary>
            /// Rebuilds only for a null argument or an object from the system events setup section.
            /// A change in any other section leaves the items as they are.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();
                    IMonitoredEvents iSec = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
                    // Every monitored event becomes an item whose extra type is byte. The item
                    // text is the event name followed by "...". For example, three monitored
                    // events give keys 0, 1 and 2.
                    for (int n = 0; n < iSec.MonitoredEvents.Count; ++n)
                        items.Add(new DictionaryEvents.DictionaryEventItem(this, string.Format("{0}...", iSec.MonitoredEvents[n].ToString()), n, typeof(byte)));
                    this.items = items.ToArray();
                    // The current selection is applied again after a rebuild, so checks survive
                    // the refresh.
                    this._updateFields();
                    // Marks the rebuilt list as changed through the inherited isDirty flag.
                    this.isDirty = true;
                }
            }

            #region Methods (5) 

            // Public Methods (3) 

            public override void SetValue(object obj)
            {
                // A null or wrongly typed argument becomes null here, and _updateFields then
                // leaves every item unchecked.
                this.myItems = obj as DeviceEvents.TrapAndRuncount[];
                this._updateFields();
            }

            public override object GetValue()
            {
                // The array passed to SetValue is filled in place. Checked items go into the slots
                // in list order, and checks beyond the array length are dropped.
                if (this.myItems != null)
                {
                    int index = 0;
                    // The loop ends when the items run out or the array is full. Example: five
                    // items with keys 1 and 3 checked, and an array of length 4. Slot 0 becomes
                    // (1, extra), slot 1 becomes (3, extra), and the tail loop marks slots 2 and 3
                    // as unused.
                    for (int n = 0; n < this.items.Length && index < this.myItems.Length; ++n)
                    {
                        if (this.items[n].Checked)
                        {
                            // Convert.ToByte throws OverflowException for a key above 255. That
                            // happens only when the monitored list has more than 256 entries.
                            this.myItems[index].EventIndex = Convert.ToByte(this.items[n].Key);
                            // The secondary value is never written below 1.
                            this.myItems[index].Secondary = (byte)(this.items[n].ExtraData < 1 ? 1 : this.items[n].ExtraData);
                            index++;
                        }
                    }
                    // Unused slots are marked with index 255 and secondary 0. Format skips them
                    // because 255 is not below the item count.
                    for (; index < this.myItems.Length; ++index)
                    {
                        this.myItems[index].EventIndex = 255;
                        this.myItems[index].Secondary = 0;
                    }
                }
                // Returns null if SetValue never received an array. In that case nothing is
                // written.
                return this.myItems;
            }

            public override string Format(object obj)
            {
                // Only array arguments are counted. Any other argument is formatted without a
                // count.
                if (obj is DeviceEvents.TrapAndRuncount[])
                {
                    DeviceEvents.TrapAndRuncount[] list = obj as DeviceEvents.TrapAndRuncount[];
                    int c = 0;
                    // Counts the slots whose index points inside the list. Example: indexes [2,
                    // 255, 0] with four items give a count of 2, because the empty-slot marker 255
                    // is not below 4.
                    for (int n = 0; n < list.Length; ++n)
                        if (list[n].EventIndex < this.items.Length)
                            c++;
                    return this._formatMulti(c);
                }
                return this._formatMulti();
            }

            // Private Methods (2) 

            private void _updateFields()
            {
                // items can be null only if _updateFields runs before XRef has built the list.
                if (this.items != null)
                {
                    // Clearing before rechecking stops checks from a previous value from staying
                    // set.
                    this._clear();
                    if (this.myItems != null)
                    {
                        // Each slot checks the item with the same key and copies its byte value
                        // into that item. A slot marked 255 matches no key here, so it checks
                        // nothing. A duplicated index checks the same item again and overwrites
                        // its extra data with the later slot's value.
                        for (int n = 0; n < this.myItems.Length; ++n)
                            this._setCheckOnItem(this.myItems[n].EventIndex, this.myItems[n].Secondary);
                    }
                }
            }

            /// <summary>
            /// A linear search that stops at the first item with a matching key. A key with no
            /// matching item changes nothing.
            /// </summary>
            private void _setCheckOnItem(int key,byte secondary)
            {
                for (int n = 0; n < this.items.Length; ++n)
                    if (this.items[n].Key == key)
                    {
                        this.items[n].Checked = true;
                        this.items[n].ExtraData = secondary;
                        break;
                    }
            }
            #endregion Methods 
        }

        /// <summary>
        /// Lists only persistent events with a non-zero event code. Keys stay at their position in
        /// the full monitored list, so a key can exceed the item count.
        /// </summary>
        private class DictionaryEventsTrapOnlyPersistent : ADeviceDictionary
        {
            #region Fields (3) 

            /// <summary>
            /// The array last given to SetValue. GetValue fills it in place.
            /// </summary>
            private DeviceEvents.TrapOnly[] myList;
            /// <summary>
            /// Set in XRef to the number of monitored events before filtering. It stays 0 when the
            /// system events section is not an IMonitoredEvents.
            /// </summary>
            private int totalListCount;

            #endregion Fields 
            #region Constructors (1) 

            public DictionaryEventsTrapOnlyPersistent(IDeviceApplication pIApp)
                : base(pIApp,true)
            {
                this.XRef(null);
            }

            #endregion Constructors 
            #region Methods (9) 

            public override bool IsAppDictionary { get { return false; } }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();
                    IMonitoredEvents iSec = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;

                    // The full list size is kept so Format can count slots against the monitored
                    // list rather than this filtered one.
                    this.totalListCount = 0;
                    // When the section lookup gives no IMonitoredEvents, the list is left empty
                    // instead of failing.
                    if (iSec != null)
                    {
                        this.totalListCount = iSec.MonitoredEvents.Count;
                        // An event is kept only if its code, cast to byte, is non-zero and it is
                        // persistent. Example: events [A persistent, B with code 0, C not
                        // persistent, D persistent] give items with keys 0 and 3, and
                        // totalListCount becomes 4.
                        for (int n = 0; n < iSec.MonitoredEvents.Count; ++n)
                            if ((byte)iSec.MonitoredEvents[n].Event != 0)
                                if (DeviceEvents.ConvertToGeneralType(iSec.MonitoredEvents[n].Event) == DeviceEvents.edbGeneralType.Persistent)
                                    items.Add(new DictionaryEvents.DictionaryEventItem(this, iSec.MonitoredEvents[n].ToString(), n));
                    }
                    this.items = items.ToArray();
                    this._updateFields();
                    this.isDirty = true;
                }
            }

            // Public Methods (3) 

            public override void SetValue(object obj)
            {
                // Any other argument type is ignored, and the previously stored array stays in
                // place.
                if (obj is DeviceEvents.TrapOnly[])
                {
                    this.myList = obj as DeviceEvents.TrapOnly[];
                    this._updateFields();
                }
            }

            public override object GetValue()
            {
                if (this.myList != null)
                {
                    int index = 0;
                    // Slots are filled in the order of the filtered items. A stored index whose
                    // event was filtered out matches no item in _updateFields. It is therefore
                    // dropped when GetValue rewrites the array.
                    for (int n = 0; n < this.items.Length && index < this.myList.Length; ++n)
                    {
                        if (this.items[n].Checked)
                        {
                            this.myList[index].EventIndex = Convert.ToByte(this.items[n].Key);
                            // Trap-only slots carry no secondary value.
                            this.myList[index].Secondary = 0;
                            index++;
                        }
                    }
                    // Unused slots are marked with index 255 and secondary 0.
                    for (; index < this.myList.Length; ++index)
                    {
                        this.myList[index].EventIndex = 255;
                        this.myList[index].Secondary = 0;
                    }
                }
                return this.myList;
            }

            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapOnly[])
                {
                    DeviceEvents.TrapOnly[] list = obj as DeviceEvents.TrapOnly[];
                    int c = 0;
                    // Following the example in XRef, indexes [3, 255] count 1. Index 3 counts
                    // because it is below the full list size of 4, even though the filtered list
                    // has only two items.
                    for (int n = 0; n < list.Length; ++n)
                        if (list[n].EventIndex < this.totalListCount)
                            c++;
                    return this._formatMulti(c);
                }
                return this._formatMulti();
            }

            // Private Methods (2) 

            private void _updateFields()
            {
                if (this.items != null)
                {
                    this._clear();
                    if (this.myList != null)
                    {
                        for (int n = 0; n < this.myList.Length; ++n)
                            this._setCheckOnItem(this.myList[n].EventIndex);
                    }
                }
            }

            /// <summary>
            /// Only the check is set. Trap-only entries have no secondary value to restore.
            /// </summary>
            private void _setCheckOnItem(int key)
            {
                for (int n = 0; n < this.items.Length; ++n)
                    if (this.items[n].Key == key)
                    {
                        this.items[n].Checked = true;
                        break;
                    }
            }
            #endregion Methods 
        }

        /// <summary>
        /// Lists every monitored event; persistent ones carry an interval as extra data.
        /// </summary>
        private class DictionaryEventsTrapAndInterval : ADeviceDictionary
        {
            #region Fields (2) 

            /// <summary>
            /// The array last given to SetValue. GetValue fills it in place.
            /// </summary>
            private DeviceEvents.TrapAndInterval[] myList;

            #endregion Fields 

            #region Constructors (1) 
            public DictionaryEventsTrapAndInterval(IDeviceApplication pIApp)
                : base(pIApp,true)
            {
                this.XRef(null);
            }

            #endregion Constructors 
            #region Methods (9) 

            public override bool IsAppDictionary { get { return false; } }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();
                    IMonitoredEvents iSec = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
                    // No event is filtered out. The ISystemEvent constructor gives persistent
                    // events an interval extra type and leaves the others without one.
                    for (int n = 0; n < iSec.MonitoredEvents.Count; ++n)
                        items.Add(new DictionaryEvents.DictionaryEventItem(this, iSec.MonitoredEvents[n], n));
                    this.items = items.ToArray();
                    this._updateFields();
                    this.isDirty = true;
                }
            }

            // Public Methods (3) 

            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval[])
                {
                    this.myList = obj as DeviceEvents.TrapAndInterval[];
                    this._updateFields();
                }
            }

            public override object GetValue()
            {
                if (this.myList != null)
                {
                    int index = 0;
                    for (int n = 0; n < this.items.Length && index < this.myList.Length; ++n)
                    {
                        if (this.items[n].Checked)
                        {
                            this.myList[index].EventIndex = Convert.ToByte(this.items[n].Key);
                            // The secondary value is copied unchanged, so 0 stays 0. The run-count
                            // list raises it to at least 1.
                            this.myList[index].Secondary = this.items[n].ExtraData;
                            index++;
                        }
                    }
                    // Unused slots are marked with index 255 and secondary 0.
                    for (; index < this.myList.Length; ++index)
                    {
                        this.myList[index].EventIndex = 255;
                        this.myList[index].Secondary = 0;
                    }
                }
                return this.myList;
            }

            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval[])
                {
                    DeviceEvents.TrapAndInterval[] list = obj as DeviceEvents.TrapAndInterval[];
                    int c = 0;
                    // items.Length equals the monitored event count here because nothing is
                    // filtered. That makes this the same test as in the run-count list.
                    for (int n = 0; n < list.Length; ++n)
                        if (list[n].EventIndex < this.items.Length)
                            c++;
                    return this._formatMulti(c);
                }
                return this._formatMulti();
            }

            // Private Methods (2) 

            private void _updateFields()
            {
                if (this.items != null)
                {
                    this._clear();
                    if (this.myList != null)
                    {
                        for (int n = 0; n < this.myList.Length; ++n)
                            this._setCheckOnItem(this.myList[n].EventIndex,this.myList[n].Secondary);
                    }
                }
            }

            /// <summary>
            /// ExtraData is set even on items that report no extra data, so the stored secondary
            /// value comes back out of GetValue unchanged.
            /// </summary>
            private void _setCheckOnItem(int key,byte dat)
            {
                for (int n = 0; n < this.items.Length; ++n)
                    if (this.items[n].Key == key)
                    {
                        this.items[n].Checked = true;
                        this.items[n].ExtraData = dat;
                        break;
                    }
            }
            #endregion Methods 
        }

        /// <summary>
        /// Single-select event picker for one trap-and-interval value. The row set in
        /// PrepareForFormat decides whether it can be displayed.
        /// </summary>
        private class DictionaryEventTrapAndInterval : ADeviceDictionary
        {
            #region Fields (1) 

            /// <summary>
            /// Compared with null in several places. It stays null until SetValue, Format or
            /// PrepareForFormat receives a TrapAndInterval.
            /// </summary>
            private DeviceEvents.TrapAndInterval myItem;

            #endregion Fields 
            #region Constructors (1) 

            /// <summary>
            /// The last row given to PrepareForFormat. IsValidForDisplay reads it.
            /// </summary>
            private object rowObject = null;

            public DictionaryEventTrapAndInterval(IDeviceApplication pIApp)
                : base(pIApp,false)
            {
                // XRef here does not call _updateFields, so a rebuilt list does not get the stored
                // value applied again. The check returns only after the next SetValue.
                this.XRef(null);
            }

            #endregion Constructors 
            #region Methods (10) 

            public override bool IsAppDictionary { get { return false; } }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();
                    IMonitoredEvents iSec = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
                    for (int n = 0; n < iSec.MonitoredEvents.Count; ++n)
                    {
                        // Events with code 0 are left out, but both persistent and non-persistent
                        // events are kept. Keys still follow the full monitored list, so keys can
                        // skip numbers.
                        if ((byte)iSec.MonitoredEvents[n].Event != 0)
                            items.Add(new DictionaryEvents.DictionaryEventItem(this, iSec.MonitoredEvents[n], n));
                    }
                    this.items = items.ToArray();
                    this.isDirty = true;
                }
            }

            // Public Methods (4) 

            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval)
                {
                    this.myItem = (DeviceEvents.TrapAndInterval)obj;
                    this._updateFields();
                }
            }

            public override object GetValue()
            {
                // Only the first checked item in list order is used. If no item is checked, the
                // stored value is returned as it was.
                for (int n = 0; n < this.items.Length; ++n)
                {
                    if (this.items[n].Checked)
                    {
                        this.myItem.EventIndex = Convert.ToByte(this.items[n].Key);
                        this.myItem.Secondary = this.items[n].ExtraData;
                        break;
                    }
                }
                return this.myItem;
            }

            public override string Format(object obj)
            {
                // Format can be called before SetValue, so the first value seen is stored.
                if (this.myItem == null)
                    if (obj is DeviceEvents.TrapAndInterval)
                        this.SetValue(obj);

                if (this.myItem != null)
                {
                    // An index passed in takes precedence over the stored one.
                    byte key = this.myItem.EventIndex;
                    // The stored item is used when the argument is not a TrapAndInterval. In that
                    // case the text follows the last stored selection.
                    if (obj is DeviceEvents.TrapAndInterval)
                        key = ((DeviceEvents.TrapAndInterval)obj).EventIndex;
                    int n = this.GetItemIndex(key);
                    // An index not found in the list shows text 244 instead of an item name.
                    return n < 0 ? Language.Name(244) : this.items[n].Name;
                }
                else
                    return null;
            }

            /// <summary>
            /// The error state is set when the index of the given or stored value has no item in
            /// the list.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                // The row is stored before any other check, so IsValidForDisplay always reads the
                // most recent row, even when the value cannot be used.
                this.rowObject = row;

                // Like Format, this stores the first TrapAndInterval it sees when nothing has been
                // set yet.
                if (this.myItem == null)
                    if (value is DeviceEvents.TrapAndInterval)
                        this.SetValue(value);

                if (this.myItem != null)
                {
                    byte key = this.myItem.EventIndex;
                    if (value is DeviceEvents.TrapAndInterval)
                        key = ((DeviceEvents.TrapAndInterval)value).EventIndex;
                    int n = this.GetItemIndex(key);
                    // Example: a value whose index points at an event with code 0 has no item
                    // here, because XRef filtered it out, so the error state is set.
                    this.isInErrorState = n < 0;
                }
                else
                    this.isInErrorState = false;
             }

            public override bool IsValidForDisplay
            {
                get
                {
                    // Rows that are not period samples, and a null row, are always valid for
                    // display.
                    if (this.rowObject != null && this.rowObject is IPeriodSample)
                    {
                        bool isNewOS = false;
                        if (this.iApp.Link.Class == DeviceClass.ClassC)
                        {
                            // Newer firmware here means Class E, or Class C with major version 9
                            // or higher and minor version 8 or higher.
                            if (this.iApp.DiscoveryInfo.Major >= 9)
                                if (this.iApp.DiscoveryInfo.Minor >= 8)
                                    isNewOS = true;
                        }
                        else if (this.iApp.Link.Class == DeviceClass.ClassE)
                            isNewOS = true;
                        if (isNewOS)
                        {
                            IVariableAttribute iVA = ((IPeriodSample)this.rowObject).Variable;
                            // The data type is looked up from the attribute of the row's variable.
                            // Any type not listed below makes the row invalid for display.
                            edbDataTypeCode dataType = this.iApp.GetDataType(iVA.Attribute);
                            // On newer firmware, only integer attribute types can be shown for a
                            // period sample.
                            switch (dataType)
                            {
                                case edbDataTypeCode.edbInteger:
                                case edbDataTypeCode.edbInt8:
                                case edbDataTypeCode.edbUint8:
                                case edbDataTypeCode.edbUINT:
                                case edbDataTypeCode.edbUINT16:
                                case edbDataTypeCode.edbLong:
                                case edbDataTypeCode.edbULong:
                                case edbDataTypeCode.edbUint32:
                                case edbDataTypeCode.edbInt16:
                                case edbDataTypeCode.edbInt32:
                                    break;
                                default:
                                    return false;
                            }
                        }
                    }
                    return true;
                }
            }

            // Private Methods (2) 

            private void _updateFields()
            {
                // Called only from SetValue, after myItem has been assigned, so myItem is not null
                // when the loop reads it.
                if (this.items != null)
                {
                    // The list is cleared first; on a match the item is checked and the method
                    // returns.
                    this._clear();
                    for (int n = 0; n < this.items.Length; ++n)
                        if (this.items[n].Key == this.myItem.EventIndex)
                        {
                            this.items[n].Checked = true;
                            this.items[n].ExtraData = this.myItem.Secondary;
                            return;
                        }
                    // Reached only when no key matches the stored index. No item is left checked.
                    this._clear();
                }
            }

            #endregion Methods 
        }

        /// <summary>
        /// Lists only power outage, peak alarm and status change events, plus one extra item keyed
        /// 255.
        /// </summary>
        private class DictionaryEventTrapOnlyForPeriodicReset : ADeviceDictionary
        {
            #region Fields (1) 

            /// <summary>
            /// The single value last given to SetValue or Format. GetValue updates it and returns
            /// it.
            /// </summary>
            private DeviceEvents.TrapOnly myItem;
            #endregion Fields 
            #region Constructors (1) 

            public DictionaryEventTrapOnlyForPeriodicReset(IDeviceApplication pIApp)
                : base(pIApp,false)
            {
                this.XRef(null);
            }

            #endregion Constructors 
            #region Methods (9) 

            public override bool IsAppDictionary { get { return false; } }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();
                    IMonitoredEvents iSec = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
                    // Only the three classifications accepted by the static filter become items,
                    // and their keys keep their positions in the full list.
                    for (int n = 0; n < iSec.MonitoredEvents.Count; ++n)
                        if (DictionaryEventTrapOnlyForPeriodicReset_IsValidEvent(iSec.MonitoredEvents[n].Event))
                            items.Add(new DictionaryEvents.DictionaryEventItem(this, iSec.MonitoredEvents[n].ToString(), n));
                    // Key 255 equals the empty-slot marker, so an unset trap selects this item.
                    items.Add(new DictionaryItem(this, Language.Name(544), 255));
                    // The key-255 item always comes last. It is the one chosen only when no event
                    // item is checked.
                    this.items = items.ToArray();
                    this.isDirty = true;
                }
            }

            // Public Methods (3) 

            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapOnly)
                {
                    this.myItem = (DeviceEvents.TrapOnly)obj;
                    this._updateFields();
                }
            }

            /// <summary>
            /// If nothing is checked, the stored value is returned unchanged. When the key-255 item
            /// is checked, the index 255 converts to a byte without overflow.
            /// </summary>
            public override object GetValue()
            {
                for (int n = 0; n < this.items.Length; ++n)
                {
                    if (this.items[n].Checked)
                    {
                        this.myItem.EventIndex = Convert.ToByte(this.items[n].Key);
                        this.myItem.Secondary = this.items[n].ExtraData;
                        break;
                    }
                }
                return this.myItem;
            }

            /// <summary>
            /// Works like the single interval picker: it stores the first TrapOnly value it sees,
            /// and a value passed in overrides the stored index.
            /// </summary>
            public override string Format(object obj)
            {
                if (this.myItem == null)
                    if (obj is DeviceEvents.TrapOnly)
                        this.SetValue(obj);

                if (this.myItem != null)
                {
                    byte key = this.myItem.EventIndex;
                    if (obj is DeviceEvents.TrapOnly)
                        key = ((DeviceEvents.TrapOnly)obj).EventIndex;
                    int n = this.GetItemIndex(key);
                    return n < 0 ? Language.Name(244) : this.items[n].Name;
                }
                else
                    return null;
            }

            // Private Methods (2) 

            private void _updateFields()
            {
                if (this.items != null)
                {
                    // The list is cleared first, and only the item whose key matches the stored
                    // index is checked. A stored index of 255 checks the extra item.
                    this._clear();
                    for (int n = 0; n < this.items.Length; ++n)
                    {
                        if (this.items[n].Key == this.myItem.EventIndex)
                        {
                            this.items[n].Checked = true;
                            this.items[n].ExtraData = this.myItem.Secondary;
                            return;
                        }
                    }
                    this._clear();
                }
            }

            #endregion Methods 
            #region Methods - Static (1) 

            /// <summary>
            /// Accepts exactly three classifications. Every other value, including any added to the
            /// enum later, returns false.
            /// </summary>
            private static bool DictionaryEventTrapOnlyForPeriodicReset_IsValidEvent(DeviceEvents.edbClassification evt)
            {
                switch (evt)
                {
                    case DeviceEvents.edbClassification.Power_Outage_Event:
                    case DeviceEvents.edbClassification.Peak_Alarm:
                    case DeviceEvents.edbClassification.STATUS_CHANGE:
                        return true;
                }
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Single-select list of event classification codes. The keys are the enum values, and the
        /// names come from the language tables for this device. The items are built once in the
        /// constructor, and XRef only renames them.
        /// </summary>
        private class DictionaryEventClassification : ADeviceDictionary
        {
            #region Fields (2) 

            private Type eType;
            /// <summary>
            /// True only for Class E. This differs from IsValidForDisplay in the interval picker,
            /// which also treats newer Class C firmware as new.
            /// </summary>
            private bool isNewOS;

            #endregion Fields 
            #region Constructors (1) 

            public DictionaryEventClassification(IDeviceApplication pIApp)
                : base(pIApp,false)
            {
                this.eType = typeof(DeviceEvents.edbClassification);
                // Class E devices get every enum value; all other classes drop the last one.
                this.isNewOS = pIApp.Link.Class == DeviceClass.ClassE;
                // Enum.GetValues returns the values sorted by their numeric value, so "last" here
                // means the highest code.
                Array codes = Enum.GetValues(this.eType);
                List<DictionaryItem> items = new List<DictionaryItem>();
                // Example: an enum with 10 values gives 10 items on Class E and 9 items on any
                // other class, which drops the highest code.
                int num = this.isNewOS ? codes.Length : (codes.Length - 1);
                for (int n = 0; n < num; ++n)
                    items.Add(new DictionaryItem(this, null, Convert.ToInt32(codes.GetValue(n))));
                this.items = items.ToArray();
                // Must run after items is assigned, because XRef indexes into items.
                this.XRef(null);
            }

            #endregion Constructors 

            public override bool IsAppDictionary { get { return false; } }

            public override void XRef(IDeviceObject pIObj)
            {
                // Only a null argument renames the items. Any device object, whatever its section,
                // leaves them as they are.
                if (pIObj == null)
                {
                    // The names are taken to line up with the enum values by position.
                    string[] names = Language.EnumGetValues(this.eType, this.iApp);
                    if (this.isNewOS)
                    {
                        for (int n = 0; n < this.items.Length; ++n)
                            this.items[n].Name = names[n];
                    }
                    else
                    {
                        for (int n = 0; n < (this.items.Length - 1); ++n)
                            this.items[n].Name = names[n];
                        // On older firmware the last item kept takes the final enum name rather
                        // than the name at its own position.
                        this.items[this.items.Length - 1].Name = names[names.Length - 1];
                    }
                    this.isDirty = true;
                }
            }

            #region Methods (6) 

            // Public Methods (3) 

            public override void SetValue(object obj)
            {
                // Convert.ToInt32 returns 0 for null. A key that has no item leaves every item
                // unchecked.
                int key = Convert.ToInt32(obj);
                for (int n = 0; n < this.items.Length; ++n)
                    this.items[n].Checked = this.items[n].Key == key;
            }

            public override object GetValue()
            {
                // When nothing is checked, the key of the first item is returned as the default.
                int key = this.items[0].Key;
                for (int n = 0; n < this.items.Length; ++n)
                    if (this.items[n].Checked)
                    {
                        key = this.items[n].Key;
                        break;
                    }
                // A key above 255 makes Convert.ToByte throw.
                return Convert.ToByte(key);
            }

            public override string Format(object obj)
            {
                // The object is converted to an int key before formatting, so the same value types
                // work here as in SetValue.
                return this._formatSingleton(Convert.ToInt32(obj));
            }

            #endregion Methods 
        }

        #region Methods (1) 

        // Public Methods (1) 

        public static ADeviceDictionary Create(Type eType,bool isMulti,IDeviceApplication pIApp)
        {
            // Any other type gives null.
            if (eType.Equals(typeof(DeviceEvents.edbClassification)))
                return new DictionaryEvents.DictionaryEventClassification(pIApp);
            else if(eType.Equals(typeof(DeviceEvents.TrapOnly)))
            {
                // For TrapOnly, multi-select gives the filtered persistent list and single-select
                // gives the periodic-reset picker. The classification and run-count lists are
                // created the same way whatever isMulti is.
                if (isMulti)
                    return new DictionaryEvents.DictionaryEventsTrapOnlyPersistent(pIApp);
                else
                    return new DictionaryEvents.DictionaryEventTrapOnlyForPeriodicReset(pIApp);
            }
            else if (eType.Equals(typeof(DeviceEvents.TrapAndInterval)))
            {
                if (isMulti)
                    return new DictionaryEvents.DictionaryEventsTrapAndInterval(pIApp);
                else
                    return new DictionaryEvents.DictionaryEventTrapAndInterval(pIApp);
            }
            else if (eType.Equals(typeof(DeviceEvents.TrapAndRuncount)))
            {
                // This list is multi-select even when isMulti is false.
                return new DictionaryEvents.DictionaryEventsTrapAndRuncount(pIApp);
            }
            return null;
        }

        #endregion Methods 
    }
}
