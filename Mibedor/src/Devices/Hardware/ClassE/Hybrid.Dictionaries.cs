/*
 * Nested dictionary types of Hybrid that map raw device values to lists of DictionaryItem entries,
 * each with a display name, an integer Key and a Checked flag. XRef builds or rebuilds items when
 * called with null or when a section it depends on has changed. SetValue marks items checked from
 * a device value, and GetValue turns the checked items back into a device value. Format renders a
 * value as text. PrepareForDisplay and PrepareForFormat let row-dependent dictionaries choose
 * which list applies before a value is shown. The bit-mask dictionaries treat each Key as a bit
 * number and pass true to the base constructor. The single-choice dictionaries compare Key to the
 * value and pass false.
 */
#region Imports
using System;
using System.Collections.Generic;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
#endregion

namespace Mibedor.Devices.Hardware.ClassE {
  internal partial class Hybrid {

    #region Collections
    // dictionary for master data types
    private partial class DictionaryMasterDataType : ADeviceDictionary {

      /// <summary>
      /// Builds one item array per register kind. The same data type appears in several arrays as
      /// separate item objects, and items starts as the single Bit0 choice.
      /// </summary>
      public DictionaryMasterDataType(IDeviceApplication pIApp)
        : base(pIApp, false) {
        optionBit1 = new DictionaryItem[1];
        optionBit16 = new DictionaryItem[2];
        optionBit32 = new DictionaryItem[2];
        optionIEEE745 = new DictionaryItem[1];
        optionM32 = new DictionaryItem[5];

        optionBit1[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Bit0, iApp),
                                           (int)edbDataTypeCode.Bit0);
        optionBit16[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp),
                                            (int)edbDataTypeCode.UInt16);
        optionBit16[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp),
                                            (int)edbDataTypeCode.Int16);
        optionBit32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp),
                                            (int)edbDataTypeCode.Int32);
        optionBit32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp),
                                            (int)edbDataTypeCode.UInt32);
        optionIEEE745[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp),
                                              (int)edbDataTypeCode.Float);
        optionM32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp),
                                          (int)edbDataTypeCode.UInt16);
        optionM32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp),
                                          (int)edbDataTypeCode.Int16);
        optionM32[2] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp),
                                          (int)edbDataTypeCode.UInt32);
        optionM32[3] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp),
                                          (int)edbDataTypeCode.Int32);
        optionM32[4] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp),
                                          (int)edbDataTypeCode.Float);
        XRef(null);
        items = optionBit1;
      }

      public override bool IsAppDictionary { get { return true; } }

      /// <summary>
      /// The mechanism that invokes deferred cross referencing of dictionary values with
      /// the defining value in the device.
      /// </summary>
      /// <param name="pIObj"> Object whose value was recently read by the device </param>
      public override void XRef(IDeviceObject pIObj) {
        // Only a null argument acts. It re-reads every item's display name and marks the
        // dictionary dirty. The lists themselves are fixed and never rebuilt here.
        if (pIObj == null) {
          optionBit1[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Bit0, iApp);
          optionBit16[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp);
          optionBit16[1].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp);
          optionBit32[0].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp);
          optionBit32[1].Name = Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp);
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
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        int code = Convert.ToInt32(obj);

        // Falls back to optionBit1 so SetValue has a list even when items was cleared.
        if (items == null) items = optionBit1;

        // Single choice: only items whose Key equals the code are checked. A code absent from the
        // current list leaves nothing checked.
        for (int index = 0; index < items.Length; index++)
          items[index].Checked = (code == items[index].Key);
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        if (items == null) items = optionBit1;

        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) return (edbDataTypeCode)items[index].Key;

        // With nothing checked, the first item of the current list is returned, e.g. UInt16 for
        // the Modicon32 list or Int32 for the 32-bit list.
        return (edbDataTypeCode)items[0].Key;
      }

      public override string Format(object obj) {
        int code = Convert.ToInt32(obj);
        return _formatSingleton(code);
      }

      public override bool PrepareForDisplay(object obj) {
        // When no list has been chosen yet, optionBit1 is used and marked dirty before the base
        // preparation runs.
        if (items == null) {
          items = optionBit1;
          isDirty = true;
        }
        return base.PrepareForDisplay(obj);
      }

      public override void PrepareForFormat(object row, object value) {
        localRow = row as IModbusControl;
        if (localRow != null) {
          DictionaryItem[] list = null;
          // The list depends on the base type of the category that the row's protocol and first
          // register map to.
          ProtocolCategories.Item catItem = ProtocolCategories.GetCategoryItem(localRow.Protocol, localRow.FirstRegister);

          // bool, float and uint map to fixed lists. ushort offers the five-entry optionM32 under
          // Modicon32 and the two 16-bit types otherwise. Any other base type keeps the current
          // list.
          if (catItem.BaseType == typeof(bool)) list = optionBit1;
          else if (catItem.BaseType == typeof(float)) list = optionIEEE745;
          else if (catItem.BaseType == typeof(uint)) list = optionBit32;
          else if (catItem.BaseType == typeof(ushort)) {
            if (localRow.Protocol == edbProtocolType.Modicon32) list = optionM32;
            else list = optionBit16;
          }
          if (list != null) {
            // Dirty is raised only when the chosen list differs by reference from the current one.
            if (list != items) {
              items = list;
              isDirty = true;
            }
          }
        }
      }

      /// <summary>
      /// Last row given to PrepareForFormat, or null when that row was not an IModbusControl.
      /// </summary>
      IModbusControl localRow = null;
    }

    // Stream calculation selections, held as a bit mask.
    private class DictionaryStreamCalcsAGA5 : ADeviceDictionary {
      /// <summary>
      /// Display text ids. Each position is the bit number of that calculation in the mask, and the
      /// last entry is offered only conditionally.
      /// </summary>
      static int[] languageIds = new int[] {
        606, 607, 608,
        609, 286, 610,
        611, 612, 613,
        614, 615, 616,
        617, 618, 619,
        620, 621, 296,
        644, 645, 714,
        715, 297
      };

      public DictionaryStreamCalcsAGA5(IDeviceApplication pIApp)
        : base(pIApp, true) { }

      public override bool IsAppDictionary { get { return true; } }

      /// <summary>
      /// The mechanism that invokes deferred cross referencing of dictionary values with
      /// the defining value in the device.
      /// </summary>
      /// <param name="pIObj"> Object whose value was recently read by the device </param>
      public override void XRef(IDeviceObject pIObj) {
        // The list is rebuilt on a null call or after a pivot table change.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table) {
          List<DictionaryItem> itemList = new List<DictionaryItem>();

          // The first 22 entries always appear, with Key equal to their index, which is also their
          // bit number.
          for (int index = 0; index < (languageIds.Length - 1); index++)
            itemList.Add(new DictionaryItem(this, Language.Name(languageIds[index]), index));

          var optionStr = iApp.DiscoveryInfo.ApplicationOptionCode;
          // The last entry, bit 22, is added only when the application option code contains H.
          if (!String.IsNullOrEmpty(optionStr) && optionStr.Contains("H"))
            itemList.Add(new DictionaryItem(this, Language.Name(languageIds[languageIds.Length - 1]), languageIds.Length - 1));

          items = itemList.ToArray();
        }
      }

      /// <summary>
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        uint value = Convert.ToUInt32(obj);
        // Each item is checked when the bit named by its Key is set in the device value.
        for (int index = 0; index < items.Length; index++)
          items[index].Checked = Miscellaneous.GetBitState(value, items[index].Key);
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        // The mask is rebuilt from the checked items, e.g. items 0 and 2 checked give 1 | 4 = 5. A
        // set bit with no item, such as bit 22 without the H option, is not carried back.
        uint value = 0, mask = 1;
        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) value |= (mask << items[index].Key);
        return value;
      }

      public override string Format(object obj) {
        return _formatMulti(Convert.ToUInt32(obj));
      }
    }

    // Stream calculation selections, held as a bit mask.
    private class DictionaryStreamCalcsGPA : ADeviceDictionary {
      /// <summary>
      /// Same layout and bit rules as the AGA5 dictionary, with its own text ids: 22 fixed entries
      /// plus bit 22 when the H option is present.
      /// </summary>
      static int[] languageIds = new int[] {
        488, 286, 720,
        721, 722, 723,
        724, 725, 726,
        727, 728, 729,
        730, 731, 732,
        733, 291, 734,
        735, 736, 644,
        645, 297
      };

      public DictionaryStreamCalcsGPA(IDeviceApplication pIApp)
        : base(pIApp, true) { }

      public override bool IsAppDictionary { get { return true; } }

      /// <summary>
      /// The mechanism that invokes deferred cross referencing of dictionary values with
      /// the defining value in the device.
      /// </summary>
      /// <param name="pIObj"> Object whose value was recently read by the device </param>
      public override void XRef(IDeviceObject pIObj) {
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table) {
          List<DictionaryItem> itemList = new List<DictionaryItem>();

          for (int index = 0; index < (languageIds.Length - 1); index++)
            itemList.Add(new DictionaryItem(this, Language.Name(languageIds[index]), index));

          var optionStr = iApp.DiscoveryInfo.ApplicationOptionCode;
          if (!String.IsNullOrEmpty(optionStr) && optionStr.Contains("H"))
            itemList.Add(new DictionaryItem(this, Language.Name(languageIds[languageIds.Length - 1]), languageIds.Length - 1));

          items = itemList.ToArray();
        }
      }

      /// <summary>
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        uint value = Convert.ToUInt32(obj);
        for (int index = 0; index < items.Length; index++)
          items[index].Checked = Miscellaneous.GetBitState(value, items[index].Key);
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        // Checked items become bits, e.g. keys 1 and 3 give 2 | 8 = 10.
        uint value = 0, mask = 1;
        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) value |= (mask << items[index].Key);
        return value;
      }

      public override string Format(object obj) {
        return _formatMulti(Convert.ToUInt32(obj));
      }
    }

    // Hold a value associated with a pivot item, may be only one
    private class DictionaryCalEntrySelect : ADeviceDictionary {
      /// <summary>
      /// One group per pivot table entry, indexed by pivot position. The number of groups is fixed
      /// when the dictionary is constructed.
      /// </summary>
      List<ItemGroup> groups = new List<ItemGroup>();

      /// <summary>
      /// Shared empty list for rows without a valid pivot.
      /// </summary>
      ADeviceDictionary.DictionaryItem[] emptyList = new DictionaryItem[0];
      /// <summary>
      /// List chosen by PrepareForFormat and searched by Format. It is kept separate from items,
      /// which serves display.
      /// </summary>
      ADeviceDictionary.DictionaryItem[] fmtList = new DictionaryItem[0];

      public DictionaryCalEntrySelect(IDeviceApplication pIApp)
        : base(pIApp, false) {
        IPivotTable itsPivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
        TDeviceArray<IPivotItem> lst = itsPivotTable.Properties;

        for (int i = 0, l = lst.Length; i < l; i++)
          groups.Add(new ItemGroup((byte)i));
        items = emptyList;
      }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        // Groups are rebuilt on a null call or when the pivot table or calibration tables change,
        // since both feed them.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table ||
            pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables) {
          IHybridMoleComponentCalTables itsCalEntries = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

          for (int i = 0; i < groups.Count; i++)
            groups[i].Update(this, itsCalEntries);
        }
      }

      /// <summary>
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        // Convert.ToByte throws OverflowException for values outside 0 to 255.
        byte value = Convert.ToByte(obj);
        for (int i = 0; i < items.Length; i++)
          items[i].Checked = (items[i].Key == value);
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        for (int i = 0; i < items.Length; i++)
          if (items[i].Checked) return Convert.ToByte(items[i].Key);
        // 255 is the key of the trailing entry that every group appends, so an empty selection
        // writes that entry's key.
        return (byte)255;
      }

      public override string Format(object obj) {
        int code = Convert.ToInt32(obj);

        for (int index = 0; index < fmtList.Length; index++) {
          if (fmtList[index].Key == code) return fmtList[index].Name;
        }
        // Unknown codes, and any code while fmtList is empty, format as text 622, the same text as
        // the trailing entry.
        return Language.Name(622);
      }

      /// <summary>
      /// Returns true only when the row selects a list that differs by reference from the one
      /// currently shown.
      /// </summary>
      public override bool PrepareForDisplay(object row) {
        DictionaryItem[] list = _getList(row as IHybridCalTableIndex);
        bool isTimeToStorm = (items != list);
        items = list;
        return isTimeToStorm;
      }

      public override void PrepareForFormat(object row, object value) {
        fmtList = _getList(row as IHybridCalTableIndex);
      }

      ADeviceDictionary.DictionaryItem[] _getList(IHybridCalTableIndex iObj) {
        // A null row or a PivotID outside 0 to groups.Count-1 yields the empty list. For example,
        // PivotID 2 with four groups selects groups[2].
        if ((iObj != null) && (iObj.PivotID >= 0) && (iObj.PivotID < groups.Count)) return groups[iObj.PivotID].Items;
        return emptyList;
      }

      /// <summary>
      /// Entries for one pivot position. Items is replaced as a whole on each Update.
      /// </summary>
      class ItemGroup {
        public byte PivotIndex;
        public ADeviceDictionary.DictionaryItem[] Items;

        public ItemGroup(byte index) {
          PivotIndex = index;
          Items = new ADeviceDictionary.DictionaryItem[0];
        }

        public void Update(DictionaryCalEntrySelect parent, IHybridMoleComponentCalTables iSec) {
          // Each calibration item for this pivot becomes an entry keyed by its Ordinal, followed
          // by a fixed entry keyed 255.
          IMoleComponentCalItem[] itmArray = iSec.GetItems(PivotIndex);
          List<ADeviceDictionary.DictionaryItem> list = new List<ADeviceDictionary.DictionaryItem>();

          for (int i = 0; i < itmArray.Length; i++)
            list.Add(new ADeviceDictionary.DictionaryItem(parent, itmArray[i].ObjectName, itmArray[i].Ordinal));

          list.Add(new DictionaryItem(parent, Language.Name(622), 255));
          Items = list.ToArray();
        }
      }
    }

    // Hold a value associated with an AnalogInputItem, may be only one
    private class DictionaryADCSelect : ADeviceDictionary {
      /// <summary>
      /// Set by _convertObject from the current row. At most one of these two fields is non-null at
      /// a time.
      /// </summary>
      ITimedEvent timedEventItem = null;
      IMoleComponentCalItem calItem = null;

      public DictionaryADCSelect(IDeviceApplication pIApp)
        : base(pIApp, false) { }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        // Rebuilt when IO channels or analog inputs change. Null slots in the analog input list
        // are skipped, and keys are the inputs' Ordinal values, not their positions.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels ||
            pIObj.Section.SectionID == SectionCode.Setup_Analog_Input) {
          List<DictionaryItem> itemLst = new List<DictionaryItem>();
          IAnalogIns itsAnalogInputs = App[SectionCode.Setup_Analog_Input] as IAnalogIns;

          for (int i = 0; i < itsAnalogInputs.AnalogInputs.Count; i++) {
            IAnalogIn itsAnalogInputItem = itsAnalogInputs.AnalogInputs[i];
            if (itsAnalogInputItem != null)
              itemLst.Add(new DictionaryItem(this, itsAnalogInputItem.ObjectName, itsAnalogInputItem.Ordinal));
          }
          isDirty = true;
          items = itemLst.ToArray();
        }
      }

      /// <summary>
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        int value = Convert.ToInt32(obj);
        for (int i = 0; i < items.Length; i++)
          items[i].Checked = (items[i].Key == value);
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        for (int i = 0; i < items.Length; i++)
          if (items[i].Checked) return Convert.ToInt32(items[i].Key);
        // Returns 0 when nothing is checked.
        return 0;
      }

      public override bool PrepareForDisplay(object row) {
        _convertObject(row);
        return base.PrepareForDisplay(row);
      }

      public override string Format(object obj) {
        // Rows that are neither timed events nor calibration items format as an empty string.
        if ((timedEventItem != null) || (calItem != null))
          return _formatSingleton(Convert.ToInt32(obj));
        return String.Empty;
      }

      public override void PrepareForFormat(object row, object value) {
        _convertObject(row);
      }

      public override bool IsValidForDisplay {
        get {
          // Display is allowed only while the last prepared row was a timed event or a calibration
          // item.
          if ((timedEventItem != null) || (calItem != null))
            return true;
          return false;
        }
      }

      /// <summary>
      /// Every call resets both fields, so a row of another type clears the previous row.
      /// </summary>
      void _convertObject(object row) {
        if (row is ITimedEvent) {
          timedEventItem = row as ITimedEvent;
          calItem = null;
        } else if (row is IMoleComponentCalItem) {
          timedEventItem = null;
          calItem = row as IMoleComponentCalItem;
        } else {
          timedEventItem = null;
          calItem = null;
        }
      }
    }

    // The normalized composition dictionary
    private class DictionaryFracMaps : ADeviceDictionary {
      public DictionaryFracMaps(IDeviceApplication pIApp)
        : base(pIApp, false) { }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        // Rebuilt on a null call or after a redistribution section change.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Redistributions) {
          List<DictionaryItem> itemLst = new List<DictionaryItem>();
          IFractionalDistributions itsFracctionalMaps = App[SectionCode.Setup_Redistributions] as IFractionalDistributions;

          // When the redistribution section is absent, items becomes empty with no trailing entry,
          // and IsValidForDisplay turns false.
          if (itsFracctionalMaps != null) {
            DTArray<IFractionalDistributionGroup> grp = itsFracctionalMaps.Array;

            for (int i = 0; i < grp.Count; i++) {
              IFractionalDistributionGroup itm = grp[i];
              itemLst.Add(new DictionaryItem(this, itm.ObjectName, itm.Ordinal));
            }
            // Trailing entry keyed 255 with text 454.
            itemLst.Add(new DictionaryItem(this, Language.Name(454), 255));
          }
          items = itemLst.ToArray();
          isDirty = true;
        }
      }

      /// <summary>
      /// The mechanism to apply a device value inetrnally to this object
      /// </summary>
      /// <param name="obj"> Value read from device </param>
      public override void SetValue(object obj) {
        if (items != null) {
          int test = Convert.ToInt32(obj);
          // Values at or above the number of group entries map to 255. For example, three groups
          // give four items, so a value of 3 or 200 selects the 255 entry.
          if (test >= (items.Length - 1)) test = 255;

          for (int i = 0; i < items.Length; i++)
            items[i].Checked = (items[i].Key == test);
        }
      }

      /// <summary>
      /// The mechanism to retrieve internally held dictionary values for writing back to the device
      /// </summary>
      /// <returns> The selected index </returns>
      public override object GetValue() {
        for (int i = 0; i < items.Length; i++)
          if (items[i].Checked) return Convert.ToByte(items[i].Key);
        // Writes 255 when nothing is checked.
        return (byte)255;
      }

      public override string Format(object obj) {
        int test = Convert.ToInt32(obj);

        for (int i = 0; i < items.Length; i++)
          if (items[i].Key == test) return items[i].Name;
        // Keys not found in the list format as text 454, the same text as the 255 entry.
        return Language.Name(454);
      }

      public override bool IsValidForDisplay {
        get { return ((items != null) && (items.Length > 0)); }
      }
    }

    // Dictionary for pivot stream items
    private class DictionaryPivotItems : ADeviceDictionary {
      public DictionaryPivotItems(IDeviceApplication pIApp)
        : base(pIApp, false) { }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table) {
          IPivotTable itsPivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
          TDeviceArray<IPivotItem> lst = itsPivotTable.Properties;

          // Keys are positions in the pivot table, from 0 to Count-1.
          items = new DictionaryItem[lst.Count];
          for (int index = 0; index < lst.Count; index++)
            items[index] = new DictionaryItem(this, lst[index].Name, index);
        }
        // Dirty is raised on every XRef call, including calls for unrelated sections that leave
        // the list unchanged.
        isDirty = true;
      }

      public override void SetValue(object obj) {
        int code = Convert.ToInt32(obj);
        for (int index = 0; index < items.Length; index++)
          items[index].Checked = (items[index].Key == code);
      }

      public override object GetValue() {
        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) return Convert.ToInt32(items[index].Key);
        // Returns 0, the first pivot position, when nothing is checked.
        return 0;
      }

      public override string Format(object obj) {
        int code = Convert.ToInt32(obj);
        return _formatSingleton(code);
      }
    }

    // Dictionary for emulated component table entries
    private class DictionaryFlexComponents : ADeviceDictionary {
      public DictionaryFlexComponents(IDeviceApplication pIApp)
        : base(pIApp, false) { }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        if (pIObj == null) {
          // Built only on a null call, from the emulation table names. Each Key is the table
          // position.
          items = new DictionaryItem[Mibedor.Devices.Calculations.MonEmulation.MaxTableItems];
          for (int index = 0; index < items.Length; index++)
            items[index] = new DictionaryItem(this, Mibedor.Devices.Calculations.MonEmulation.Names[index], index);
        }
      }

      public override void SetValue(object obj) {
        int code = Convert.ToInt32(obj);
        for (int index = 0; index < items.Length; index++) {
          if (items[index].Key == code) items[index].Checked = true;
          else items[index].Checked = false;
        }
      }

      public override object GetValue() {
        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) return Convert.ToInt32(items[index].Key);
        return 0;
      }

      public override bool PrepareForDisplay(object row) {
        return base.PrepareForDisplay(row);
      }

      public override string Format(object obj) {
        int code = Convert.ToInt32(obj);
        return _formatSingleton(code);
      }

      /// <summary>
      /// The list does not depend on the row, so nothing is prepared here.
      /// </summary>
      public override void PrepareForFormat(object row, object value) {
      }

      public override bool IsValidForDisplay {
        get {
          return true;
        }
      }
    }

    // Stream calculation selections, held as a bit mask.
    private class DictionaryStreamCalcsISO : ADeviceDictionary {
      /// <summary>
      /// 44 text ids. Each position is the bit number of that calculation in a 64-bit mask.
      /// </summary>
      static int[] languageIds = new int[] {
        800, 801, 802, 803, 804,
        805, 806, 807, 808, 809,
        810, 811, 812, 813, 814,
        815, 816, 870, 871, 817,
        818, 819, 820, 821, 822,
        823, 824, 825, 826, 827,
        828, 829, 830, 831, 832,
        833, 834, 835, 836, 872,
        873, 837, 838, 839
      };

      public DictionaryStreamCalcsISO(IDeviceApplication pIApp)
        : base(pIApp, true) { }

      public override bool IsAppDictionary { get { return true; } }

      public override void XRef(IDeviceObject pIObj) {
        if (pIObj == null) {
          // Built only on a null call. Keys 0 to 43 equal the array positions.
          items = new DictionaryItem[languageIds.Length];
          for (int index = 0; index < languageIds.Length; index++)
            items[index] = new DictionaryItem(this, Language.Name(languageIds[index]), index);
        }
      }

      public override void SetValue(object obj) {
        // Walks the value from bit 0 and shifts right once per item, so item i takes bit i. For
        // example, 0b1010 checks items 1 and 3. Bits above the last item are ignored.
        ulong value = Convert.ToUInt64(obj);
        for (int i = 0; i < items.Length; i++) {
          items[i].Checked = ((value & 0x0000000000000001) != 0);
          value >>= 1;
        }
      }

      public override object GetValue() {
        // mask is a ulong, so shifts up to bit 43 stay within range.
        ulong value = 0, mask = 1;
        for (int index = 0; index < items.Length; index++)
          if (items[index].Checked) value |= (mask << items[index].Key);
        return value;
      }

      public override string Format(object obj) {
        return _formatMulti(Convert.ToUInt64(obj));
      }
    }

    #endregion

    #region Local Enums
    private
    enum Sim2251SplitCode : int {
      c6p_4_3_1 = 8,
      c6p_5_5_0 = 9,
      c6p_5_2_2 = 10,
      c6p_5_2_1 = 11
    }
    #endregion
  }
}
