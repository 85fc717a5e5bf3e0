/*
 * Builds selectable lists of monitored device events and converts between the user's selections
 * and the event records stored on the device. Create picks a list class from the event record type
 * and from whether the setting holds an array. Most lists build their items in XRef from the
 * monitored-events section, keyed by each event's position there, and rebuild them when XRef
 * receives an object from that section. The classification list is keyed by enum values instead.
 * SetValue loads device records and checks the matching items, GetValue writes the checked items
 * back into the records, and Format gives display text. Array lists pad unused record slots with
 * event index 0xFF and secondary 0.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Dictionaries
{
    #region DictionaryEvents
    sealed class DictionaryEvents
    {
        /// <summary>
        /// Returns null for any other type. TrapAndRuncount ignores isMulti and always gets the
        /// array list, while TrapOnly and TrapAndInterval get the array list when isMulti is true
        /// and the single-record list otherwise.
        /// </summary>
        public static ADeviceDictionary Create(Type eType, bool isMulti, IDeviceApplication pIApp)
        {
            if (eType.Equals(typeof(DeviceEvents.edbClassification)))
                return new DictionaryEventClassification(pIApp);
            else if (eType.Equals(typeof(DeviceEvents.TrapOnly)))
                if (isMulti)
                    return new DictionaryEventsTrapOnlyPersistent(pIApp);
                else
                    return new DictionaryEventTrapOnlyForPeriodicReset(pIApp);
            else if (eType.Equals(typeof(DeviceEvents.TrapAndInterval)))
                if (isMulti)
                    return new DictionaryEventsTrapAndInterval(pIApp);
                else
                    return new DictionaryEventTrapAndInterval(pIApp);
            else if (eType.Equals(typeof(DeviceEvents.TrapAndRuncount)))
                return new DictionaryEventsTrapAndRuncount(pIApp);

            return null;
        }
        /// <summary>
        /// List item whose optional extra-data type tells the base dictionary that it carries a
        /// secondary value; with no type, HasExtraData is false.
        /// </summary>
        class DictionaryEventItem : ADeviceDictionary.DictionaryItem
        {
            Type typeOfExtra = null;
            public DictionaryEventItem(ADeviceDictionary owner, string txt, int key) : base(owner, txt, key)
            { }
            public DictionaryEventItem(ADeviceDictionary owner, string txt, int key, Type t) : base(owner, txt, key)
            {
                this.typeOfExtra = t;
            }
            /// <summary>
            /// Only persistent events carry an interval as extra data; other events get no extra
            /// field.
            /// </summary>
            public DictionaryEventItem(ADeviceDictionary owner, ISystemEvent iObj, int key) : base(owner, iObj.ToString(), key)
            {
                if (DeviceEvents.ConvertToGeneralType(iObj.Event) == DeviceEvents.edbGeneralType.Persistent)
                    typeOfExtra = typeof(DeviceEvents.edbInterval);
            }
            public override bool HasExtraData
            {
                get { return typeOfExtra != null; }
            }
            public override Type ExtraDataType
            {
                get { return typeOfExtra; }
            }
        }
        /// <summary>
        /// List of DeviceEvents.TrapAndRuncount
        /// </summary>
        class DictionaryEventsTrapAndRuncount : ADeviceDictionary
        {
            /// <summary>
            /// Device records being edited; GetValue writes into this same array and returns it.
            /// </summary>
            DeviceEvents.TrapAndRuncount[] myItems;
            public DictionaryEventsTrapAndRuncount(IDeviceApplication pIApp) : base(pIApp, true)
            {
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            /// <summary>
            /// Lists every monitored event, invalid ones included, each with a byte extra for the
            /// run count. The item key is the event's position in the monitored list, and stored
            /// checks are re-applied to the new items.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents iMonitored = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    for (int i = 0; i < iMonitored.Array.Count; i++)
                        list.Add(new DictionaryEventItem(this, string.Format("{0}...", iMonitored.Array[i].ToString()), i, typeof(byte)));

                    this.items = list.ToArray();
                    this._updateFields();
                    isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
                myItems = obj as DeviceEvents.TrapAndRuncount[];
                _updateFields();
            }
            public override object GetValue()
            {
                if (myItems != null)
                {
                    int iMy = 0;
                    // Checked items fill record slots in item order, and checked items beyond the
                    // array length are dropped. Example: four slots with items 1 and 3 checked and
                    // extras 0 and 5 give (1,1), (3,5), (0xFF,0), (0xFF,0).
                    for (int i = 0; (i < items.Length) && (iMy < myItems.Length); i++)
                    {
                        if (items[i].Checked)
                        {
                            myItems[iMy].EventIndex = Convert.ToByte(items[i].Key);
                            // A run count below 1 is stored as 1.
                            myItems[iMy].Secondary = (byte)((items[i].ExtraData >= 1) ? items[i].ExtraData : 1);
                            iMy++;
                        }
                    }
                    // Remaining slots are padded with the empty marker, so no event is reported
                    // there.
                    for (; iMy < myItems.Length; iMy++)
                    {
                        myItems[iMy].EventIndex = 0xFF;
                        myItems[iMy].Secondary = 0;
                    }
                }
                return myItems;
            }
            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapAndRuncount[])
                {
                    DeviceEvents.TrapAndRuncount[] res = obj as DeviceEvents.TrapAndRuncount[];
                    int nonDefaults = 0;
                    // Padding slots (index 0xFF) and indices past the list are not counted, so
                    // only real selections are reported.
                    for (int i = 0; i < res.Length; i++)
                        if (res[i].EventIndex < items.Length)
                            nonDefaults++;

                    return _formatMulti(nonDefaults);
                }
                return _formatMulti();
            }
            /// <summary>
            /// Clears all checks, then checks the item for each record. A record whose index
            /// matches no item, such as 0xFF padding, checks nothing, and a repeated index keeps
            /// the last record's secondary.
            /// </summary>
            void _updateFields()
            {
                if (items != null)
                {
                    _clear();
                    if (myItems != null)
                    {
                        for (int i = 0; i < myItems.Length; i++)
                            _setCheckOnItem(myItems[i].EventIndex, myItems[i].Secondary);
                    }
                }
            }
            void _setCheckOnItem(int key, byte secondary)
            {
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Key == key)
                    {
                        items[i].Checked = true;
                        items[i].ExtraData = secondary;
                        return;
                    }
            }
        }
        /// <summary>
        /// List of DeviceEvents.TrapOnly
        /// </summary>
        class DictionaryEventsTrapOnlyPersistent : ADeviceDictionary
        {
            /// <summary>
            /// Records being edited; GetValue writes into this array and returns it.
            /// </summary>
            DeviceEvents.TrapOnly[] myList;
            /// <summary>
            /// Size of the whole monitored list, not of items. Keys are positions in the full list,
            /// so Format compares against this count.
            /// </summary>
            int totalListCount;
            public DictionaryEventsTrapOnlyPersistent(IDeviceApplication pIApp) : base(pIApp, true)
            {
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            public override void XRef(IDeviceObject pIObj)
            {
                // Only valid persistent events become items, so keys can skip positions. For
                // example, five monitored events with persistent ones at positions 0 and 3 give
                // items keyed 0 and 3 and a count of 5. With no monitored section the list is
                // empty and the count is 0.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents iMonitored = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    totalListCount = 0;
                    if (iMonitored != null)
                    {
                        totalListCount = iMonitored.Array.Count;
                        for (int i = 0; i < iMonitored.Array.Count; i++)
                            if (iMonitored.Array[i].Event != DeviceEvents.edbClassification.Invalid)
                                if (DeviceEvents.ConvertToGeneralType(iMonitored.Array[i].Event) == DeviceEvents.edbGeneralType.Persistent)
                                    list.Add(new DictionaryEventItem(this, iMonitored.Array[i].ToString(), i));
                    }
                    // Checks are re-applied to the rebuilt items, as in the other lists.
                    this.items = list.ToArray();
                    _updateFields();
                    isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapOnly[])
                {
                    myList = obj as DeviceEvents.TrapOnly[];
                    _updateFields();
                }
            }
            public override object GetValue()
            {
                if (myList != null)
                {
                    int iMy = 0;
                    for (int i = 0; (i < items.Length) && (iMy < myList.Length); i++)
                    {
                        if (items[i].Checked)
                        {
                            myList[iMy].EventIndex = Convert.ToByte(items[i].Key);
                            // Trap-only records carry no secondary value, so 0 is written.
                            myList[iMy].Secondary = 0;
                            iMy++;
                        }
                    }
                    for (; iMy < myList.Length; iMy++)
                    {
                        myList[iMy].EventIndex = 0xFF;
                        myList[iMy].Secondary = 0;
                    }
                }
                return myList;
            }
            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapOnly[])
                {
                    DeviceEvents.TrapOnly[] res = obj as DeviceEvents.TrapOnly[];
                    int nonDefaults = 0;
                    // Counts indices inside the full monitored list, so a selected event at
                    // position 3 still counts when only two items exist.
                    for (int i = 0; i < res.Length; i++)
                        if (res[i].EventIndex < totalListCount)
                            nonDefaults++;

                    return _formatMulti(nonDefaults);
                }
                return _formatMulti();
            }
            /// <summary>
            /// Clears all checks, then checks each record's event; the 0xFF padding matches no
            /// item.
            /// </summary>
            void _updateFields()
            {
                if (items != null)
                {
                    _clear();
                    if (myList != null)
                    {
                        for (int i = 0; i < myList.Length; i++)
                            _setCheckOnItem(myList[i].EventIndex);
                    }
                }
            }
            void _setCheckOnItem(int key)
            {
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Key == key)
                {
                    items[i].Checked = true;
                    return;
                }
            }
        }
        /// <summary>
        /// List of DeviceEvents.TrapAndInterval
        /// </summary>
        class DictionaryEventsTrapAndInterval : ADeviceDictionary
        {
            /// <summary>
            /// Records being edited; GetValue writes into this array and returns it.
            /// </summary>
            DeviceEvents.TrapAndInterval[] myList;
            public DictionaryEventsTrapAndInterval(IDeviceApplication pIApp) : base(pIApp, true)
            {
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            /// <summary>
            /// Lists every monitored event by position; persistent events get an interval extra
            /// field through the ISystemEvent item constructor.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents iMonitored = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    for (int i = 0; i < iMonitored.Array.Count; i++)
                        list.Add(new DictionaryEventItem(this, iMonitored.Array[i], i));

                    this.items = list.ToArray();
                    _updateFields();
                    isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval[])
                {
                    myList = obj as DeviceEvents.TrapAndInterval[];
                    _updateFields();
                }
            }
            public override object GetValue()
            {
                if (myList != null)
                {
                    int iMy = 0;
                    // Checked items fill slots in item order, with their extra data as the
                    // secondary value; unused slots get 0xFF and 0.
                    for (int i = 0; (i < items.Length) && (iMy < myList.Length); i++)
                    {
                        if (items[i].Checked)
                        {
                            myList[iMy].EventIndex = Convert.ToByte(items[i].Key);    
                            myList[iMy].Secondary = items[i].ExtraData;
                            iMy++;
                        }
                    }
                    for (; iMy < myList.Length; iMy++)
                    {
                        myList[iMy].EventIndex = 0xFF;
                        myList[iMy].Secondary = 0;
                    }
                }
                return myList;
            }
            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval[])
                {
                    DeviceEvents.TrapAndInterval[] res = obj as DeviceEvents.TrapAndInterval[];
                    int nonDefaults = 0;
                    // Every monitored event has an item here, so the index test excludes only
                    // padding and out-of-range indices.
                    for (int i = 0; i < res.Length; i++)
                        if (res[i].EventIndex < items.Length)
                            nonDefaults++;

                    return _formatMulti(nonDefaults);
                }
                return _formatMulti();
            }
            /// <summary>
            /// Clears checks, then checks each record's event and copies its secondary into the
            /// item; among duplicate records the last one wins.
            /// </summary>
            void _updateFields()
            {
                if (items != null)
                {
                    _clear();
                    if (myList != null)
                    {
                        for (int i = 0; i < myList.Length; i++)
                            _setCheckOnItem(myList[i].EventIndex, myList[i].Secondary);
                    }
                }
            }
            void _setCheckOnItem(int key, byte dat)
            {
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Key == key)
                    {
                        items[i].Checked = true;
                        items[i].ExtraData = dat;
                        return;
                    }
            }
        }
        /// <summary>
        /// EventIndex + Interval, not extensible
        /// </summary>
        class DictionaryEventTrapAndInterval : ADeviceDictionary
        {
            /// <summary>
            /// Single record being edited; GetValue copies the checked item into it.
            /// </summary>
            DeviceEvents.TrapAndInterval myItem;
            /// <summary>
            /// Row last passed to PrepareForFormat; IsValidForDisplay inspects it.
            /// </summary>
            object rowObject = null;
            public DictionaryEventTrapAndInterval(IDeviceApplication pIApp) : base(pIApp, false)
            {
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            public override void XRef(IDeviceObject pIObj)
            {
                // Invalid events are skipped, so keys stay monitored-list positions, with gaps
                // where invalid events sit.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents iMonitored = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    for (int i = 0; i < iMonitored.Array.Count; i++)
                        if (iMonitored.Array[i].Event != DeviceEvents.edbClassification.Invalid)
                            list.Add(new DictionaryEventItem(this, iMonitored.Array[i], i));

                    this.items = list.ToArray();
                    isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapAndInterval)
                {
                    myItem = (DeviceEvents.TrapAndInterval)obj;
                    _updateFields();
                }
            }
            /// <summary>
            /// The first checked item sets the record; with nothing checked the record is returned
            /// unchanged.
            /// </summary>
            public override object GetValue()
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].Checked)
                    {
                        myItem.EventIndex = Convert.ToByte(items[i].Key);
                        myItem.Secondary = items[i].ExtraData;
                        return myItem;
                    }
                }
                return myItem;
            }
            /// <summary>
            /// A record passed in overrides the stored index, so rows other than the edited one
            /// format by their own value; an index with no item falls back to Language.Name(244).
            /// </summary>
            public override string Format(object obj)
            {
                if ((myItem == null) && (obj is DeviceEvents.TrapAndInterval))
                    SetValue(obj);

                if (myItem != null)
                {
                    byte ctype = myItem.EventIndex;
                    if (obj is DeviceEvents.TrapAndInterval)
                        ctype = ((DeviceEvents.TrapAndInterval)obj).EventIndex;

                    int index = this.GetItemIndex(ctype);
                    return (index < 0) ? Language.Name(244) : items[index].Name;
                }
                return null;
            }
            /// <summary>
            /// Keeps the row for IsValidForDisplay and sets the error state when the record's event
            /// index has no item, for instance a position that now holds an invalid event.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                rowObject = row;
                if ((myItem == null) && (value is DeviceEvents.TrapAndInterval))
                    SetValue(value);

                if (myItem != null)
                {
                    byte ctype = myItem.EventIndex;
                    if (value is DeviceEvents.TrapAndInterval)
                        ctype = ((DeviceEvents.TrapAndInterval)value).EventIndex;

                    int index = this.GetItemIndex(ctype);
                    isInErrorState = index < 0;
                }
                else
                    isInErrorState = false;
            }
            /// <summary>
            /// Returns false only for period-sample rows on ClassE devices, or on ClassC devices at
            /// version 9.8 or later, whose variable has a bit, 8-bit or 16-bit type. Example: a
            /// ClassC device at 9.7 fails the version test, so true is returned.
            /// </summary>
            public override bool IsValidForDisplay
            {
                get
                {
                    if ((rowObject != null) && (rowObject is IPeriodSample))
                    {
                        bool valid = false;
                        // Version test: any major above 9, or major 9 with minor 8 or more. ClassE
                        // passes without a version test, and other classes never pass.
                        if (iApp.Link.Class == DeviceClass.ClassC)
                        {
                            if (iApp.DiscoveryInfo.Major > 9)
                                valid = true;
                            else if (iApp.DiscoveryInfo.Major == 9)
                                if (iApp.DiscoveryInfo.Minor >= 8)
                                    valid = true;
                        }
                        else if (iApp.Link.Class == DeviceClass.ClassE)
                            valid = true;

                        if (valid)
                        {
                            IVariableAttribute iVar = ((IPeriodSample)rowObject).Variable;
                            switch (iApp.GetDataType(iVar.Attribute))
                            {
                                // Data types for which the value is not valid for display; any
                                // other type falls through to true.
                                case edbDataTypeCode.Bit0:
                                case edbDataTypeCode.Bit1:
                                case edbDataTypeCode.Bit2:
                                case edbDataTypeCode.Bit3:
                                case edbDataTypeCode.Bit4:
                                case edbDataTypeCode.Bit5:
                                case edbDataTypeCode.Bit6:
                                case edbDataTypeCode.Bit7:
                                case edbDataTypeCode.SByte:
                                case edbDataTypeCode.Byte:
                                case edbDataTypeCode.Int16:
                                case edbDataTypeCode.UInt16:
                                    return false;
                            }
                        }
                    }
                    return true;
                }
            }
            /// <summary>
            /// All items are cleared first, then the item with a matching key is checked. With no
            /// match nothing stays checked.
            /// </summary>
            void _updateFields()
            {
                if (items != null)
                {
                    _clear();
                    for (int i = 0; i < items.Length; i++)
                        if (items[i].Key == myItem.EventIndex)
                        {
                            items[i].Checked = true;
                            items[i].ExtraData = myItem.Secondary;
                            return;
                        }
                    _clear();
                }
            }
        }
        /// <summary>
        /// EventIndex, not extensible
        /// </summary>
        class DictionaryEventTrapOnlyForPeriodicReset : ADeviceDictionary
        {
            /// <summary>
            /// Single record being edited; its Secondary is copied to and from the checked item's
            /// extra data.
            /// </summary>
            DeviceEvents.TrapOnly myItem;
            public DictionaryEventTrapOnlyForPeriodicReset(IDeviceApplication pIApp)
                : base(pIApp, false)
            {
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            public override void XRef(IDeviceObject pIObj)
            {
                // The NONE item added below has key 0xFF, the same value used for unused slots, so
                // a record with no event still checks an item.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents iMonitored = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    // Only end of analysis, end of calibration and interval events may trigger a periodic reset.
                    for (int i = 0; i < iMonitored.Array.Count; i++)
                        if (_isValidEvent(iMonitored.Array[i].Event))
                            list.Add(new DictionaryEventItem(this, iMonitored.Array[i].ToString(), i));

                    // add NONE
                    list.Add(new DictionaryItem(this, Language.Name(544), 0xFF));

                    this.items = list.ToArray();
                    isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
                if (obj is DeviceEvents.TrapOnly)
                {
                    myItem = (DeviceEvents.TrapOnly)obj;
                    _updateFields();
                }
            }
            /// <summary>
            /// Takes the first checked item, so NONE yields 0xFF; if nothing is checked the stored
            /// record comes back as it was.
            /// </summary>
            public override object GetValue()
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].Checked)
                    {
                        myItem.EventIndex = Convert.ToByte(items[i].Key);
                        myItem.Secondary = items[i].ExtraData;
                        return myItem;
                    }
                }
                return myItem;
            }
            /// <summary>
            /// Uses the index of the record passed in if there is one, otherwise the stored index;
            /// an index with no item gives Language.Name(244).
            /// </summary>
            public override string Format(object obj)
            {
                if ((myItem == null) && (obj is DeviceEvents.TrapOnly))
                    SetValue(obj);

                if (myItem != null)
                {
                    byte ctype = myItem.EventIndex;
                    if (obj is DeviceEvents.TrapOnly)
                        ctype = ((DeviceEvents.TrapOnly)obj).EventIndex;

                    int index = this.GetItemIndex(ctype);
                    return (index < 0) ? Language.Name(244) : items[index].Name;
                }
                return null;
            }
            /// <summary>
            /// Clears checks, then checks the item whose key matches the record's event; if none
            /// matches, nothing stays checked.
            /// </summary>
            void _updateFields()
            {
                if (items != null)
                {
                    _clear();
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (items[i].Key == myItem.EventIndex)
                        {
                            items[i].Checked = true;
                            items[i].ExtraData = myItem.Secondary;
                            return;
                        }
                    }
                    _clear();
                }
            }
            static bool _isValidEvent(DeviceEvents.edbClassification evt)
            {
                switch (evt)
                {
                    case DeviceEvents.edbClassification.EndOfAnalysis:
                    case DeviceEvents.edbClassification.EndOfCalibration:
                    case DeviceEvents.edbClassification.Interval:
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// EventIndex, not extensible
        /// </summary>
        class DictionaryEventClassification : ADeviceDictionary
        {
            Type eType; // this one is private scoped for now...
            /// <summary>
            /// Number of enum values offered; the values after this count are left off the list.
            /// </summary>
            int itemCount;
            public DictionaryEventClassification(IDeviceApplication pIApp) : base(pIApp, false)
            {
                eType = typeof(DeviceEvents.edbClassification);

                // Enum.GetValues sorts members by value, so trimming the count drops the
                // highest-valued members. ClassE loses one, ClassF keeps all and other classes
                // lose two: an enum of 10 values gives 9, 10 or 8 items.
                Array arr = Enum.GetValues(eType);
                itemCount = arr.Length;
                switch (pIApp.Link.Class)
                {
                    case DeviceClass.ClassE:
                        itemCount--;
                        break;
                    case DeviceClass.ClassF:
                        break;
                    default:
                        itemCount -= 2;
                        break;
                }

                // Items start unnamed and are keyed by the enum's integer value; XRef fills in the
                // names.
                List<DictionaryItem> list = new List<DictionaryItem>();
                for (int i = 0; i < itemCount; i++)
                    list.Add(new DictionaryItem(this, null, Convert.ToInt32(arr.GetValue(i))));

                this.items = list.ToArray();
                XRef(null);
            }
            public override bool IsAppDictionary { get { return false; } }
            /// <summary>
            /// Names are set only when called with null, so a change to any section leaves this
            /// list as it is. Names are matched by position, so Language.EnumGetValues must return
            /// them in Enum.GetValues order.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null)
                {
                    string[] names = Language.EnumGetValues(eType, iApp);
                    for (int i = 0; i < itemCount; i++)
                        items[i].Name = names[i];
                    isDirty = true;
                }
            }
            /// <summary>
            /// Checks only the item whose key equals the value; an unknown value leaves nothing
            /// checked.
            /// </summary>
            public override void SetValue(object obj)
            {
                int index = Convert.ToInt32(obj);
                for (int i = 0; i < items.Length; i++)
                    items[i].Checked = (items[i].Key == index);
            }
            /// <summary>
            /// Falls back to the first item's key when nothing is checked; Convert.ToByte throws
            /// OverflowException for keys above 255.
            /// </summary>
            public override object GetValue()
            {
                int res = items[0].Key;
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Checked)
                    {
                        res = items[i].Key;
                        break;
                    }
                return Convert.ToByte(res);
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
        }
    }
    #endregion
}
