/*
 * Holds HybridX's pick-lists (dictionaries) for device sections, each built on ADeviceDictionary,
 * plus two enums. Each dictionary keeps an items array of DictionaryItem entries and rebuilds it
 * in XRef from the application's sections. XRef(null) always rebuilds, and a non-null object
 * rebuilds only when it belongs to the section the list depends on. SetValue turns a stored value
 * into checked items, GetValue turns the checked items back into a stored value, and Format turns
 * a value into display text. isDirty is raised when the list is rebuilt or swapped.
 */
using System;
using System.Collections.Generic;

using Mibedor.Devices.Calculations;

namespace Mibedor.Devices.Hardware.ClassF
{
    internal partial class HybridX
    {

        #region Acantha Specific Sections
        private partial class DictionaryCalEntrySelect : ADeviceDictionary
        {
            /// <summary>
            /// Holds the per-pivot option lists for one analysis, built from the analysis's target
            /// stream and the calibration tables.
            /// </summary>
            private class analysisStreamGroup
            {
                /// <summary>
                /// One array per component pivot of the target stream. It stays null when
                /// TargetStream is not a valid index into the stream array.
                /// </summary>
                public List<DictionaryItem[]> StreamPivotOptions;
                public analysisStreamGroup(DictionaryCalEntrySelect parent,IHybridAnalysis iAnalysis, IProductStreams iSecStreams, IHybridMoleComponentCalTables iSecCalTables)
                {
                    if (iAnalysis.TargetStream < iSecStreams.Array.Count)
                    {
                        IHybridProductStreamX iStreamX = iSecStreams.Array[iAnalysis.TargetStream] as IHybridProductStreamX;
                        // A negative virtual table index becomes 0xFF so it can be compared with
                        // the byte CalibrationTableIndex: -1 gives 0xFF and 3 gives 3.
                        byte vTableIndex = iAnalysis.VirtualCalibrationTableIndex < 0 ? (byte)0xFF : (byte)iAnalysis.VirtualCalibrationTableIndex;
                        byte[] r = iStreamX.CreateComponentPivots();
                        StreamPivotOptions = new List<DictionaryItem[]>();
                        for (int pivotLoop = 0; pivotLoop < r.Length; pivotLoop++)
                        {
                            IMoleComponentCalItem[] iItems = iSecCalTables.GetItems(r[pivotLoop]);
                            List<DictionaryItem> list = new List<DictionaryItem>();
                            for (int chanLoop = 0; chanLoop < iItems.Length; chanLoop++)
                            {
                                // An item is offered only if it belongs to this analysis's table
                                // and has a sensor, meaning its SensorIndex is not 0xFF.
                                if (iItems[chanLoop].CalibrationTableIndex == vTableIndex)
                                {
                                    if (iItems[chanLoop].SensorIndex != (byte)0xFF)
                                    {
                                        list.Add(new DictionaryItem(parent, iItems[chanLoop].ObjectName, iItems[chanLoop].Ordinal));
                                    }
                                }
                            }
                            // Each pivot's list ends with an entry keyed 0xFF named by language id
                            // 622, so every list has at least one entry.
                            list.Add(new DictionaryItem(parent, Language.Name(622), 0xFF));
                            StreamPivotOptions.Add(list.ToArray());
                        }
                    }
                }

            }

            /// <summary>
            /// Points items at the option list for the object's pivot. The analysis is the object's
            /// grandparent, its Ordinal picks the group, and the object's own Ordinal picks the
            /// pivot. items becomes null for a null object or a group without options.
            /// </summary>
            private void _getList(IHybridCalTableIndex iObj)
            {
                DictionaryItem[] temp = items;
                if (iObj != null)
                {
                    IHybridAnalysis iParent = iObj.Parent.Parent as IHybridAnalysis;
                    while (iParent.Ordinal >= groups.Count) XRef(null);
                    analysisStreamGroup iStreamGroup = groups[iParent.Ordinal];
                    if (iStreamGroup.StreamPivotOptions != null)
                        items = iStreamGroup.StreamPivotOptions[iObj.Ordinal];
                    else
                        items = null;
                }
                else
                    items = null;
                // A reference comparison: isDirty is raised only when a different array (or null)
                // is now shown.
                if (temp != items)
                    isDirty = true;
            }
        }
        /// <summary>
        /// Offers sensors filtered by sensor class, and the class shown follows the row being
        /// edited or formatted.
        /// </summary>
        private class DictionarySensorSelect : ADeviceDictionary
        {
            /// <summary>
            /// One array per edbSensorClass value, indexed by the class cast to byte.
            /// </summary>
            private List<DictionaryItem[]> sensorLists;
            private edbSensorClass lastSelectedSensorClass = edbSensorClass.Unused;

            public DictionarySensorSelect(IDeviceApplication pIApp)
                : base(pIApp, false)
            {
                string[] names = Enum.GetNames(typeof(edbSensorClass));
                // The capacity is set to the number of enum names, and XRef later uses Capacity as
                // the number of class buckets.
                sensorLists = new List<DictionaryItem[]>(names.Length);
            }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilds on a null object, an IOCards object, or any object in the IO channels
                // section.
                if (pIObj == null || (pIObj as IOCards) != null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    List<List<DictionaryItem>> list = new List<List<DictionaryItem>>(sensorLists.Capacity);
                    for (int loop = 0; loop < list.Capacity; loop++)
                        list.Add(new List<DictionaryItem>());
                    sensorLists.Clear();

                    IOCards iSec = App[SectionCode.Setup_IOChannels] as IOCards;
                    for (int sloop = 0; sloop < iSec.Sensors.Count; sloop++)
                    {
                        IAcanthaIOChannelCfg iSensor = iSec.Sensors[sloop];
                        // Each sensor goes into the bucket of its class, along with its position
                        // in that bucket and its index in the sensor list.
                        List<DictionaryItem> list1 = list[(byte)iSensor.SensorClass];
                        list1.Add(new DictionaryItem(this, list1.Count, iSensor.ObjectName, sloop));
                    }
                    for (int nLoop = 0; nLoop < list.Capacity; nLoop++)
                        sensorLists.Add(list[nLoop].ToArray());
                    isDirty = true;
                    // After a rebuild the visible list is again the one for the last selected
                    // class.
                    items = sensorLists[(byte)lastSelectedSensorClass];

                }
            }
            public override void SetValue(object obj)
            {
                SetItemsListCheck(Convert.ToInt32(obj));
            }
            public override Object GetValue()
            {
                // Returns the Key of the selected item as a byte, or 0 when the list is empty or
                // nothing is selected.
                return (byte)(((items.Length != 0) && (lastSelIndex >= 0)) ? items[lastSelIndex].Key : 0);
            }
            public override bool PrepareForDisplay(object row)
            {
                setList(row);
                return isDirty;
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
            public override void PrepareForFormat(object row, object value)
            {
                setList(row);

            }
            /// <summary>
            /// Only calibration items and timed-event records change the shown class. Any other
            /// row, or null, leaves the list as it was.
            /// </summary>
            private void setList(object row)
            {
                if (row != null)
                {
                    bool bChg = false;
                    if (row is IMoleComponentCalItem)
                    {
                        bChg = true;
                        lastSelectedSensorClass = (row as IMoleComponentCalItem).SensorClass;
                    }
                    else if (row is TimedEvents.Record)
                    {
                        bChg = true;
                        lastSelectedSensorClass = (row as TimedEvents.Record).SensorClass;
                    }
                    if (bChg)
                    {
                        isDirty = true;
                        items = sensorLists[(byte)lastSelectedSensorClass];
                    }
                }
            }
        }
        private class DictionaryFracMaps : ADeviceDictionary
        {

            public DictionaryFracMaps(IDeviceApplication pIApp)
                : base(pIApp, false)
            { }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                // Lists the fractional distribution groups by name and Ordinal, followed by a
                // trailing entry keyed 0xFF.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Redistributions)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();
                    IFractionalDistributions iSec = App[SectionCode.Setup_Redistributions] as IFractionalDistributions;
                    if (iSec != null)
                    {
                        DTArray<IFractionalDistributionGroup> iArray = iSec.Array;
                        for (int loop = 0; loop < iArray.Count; loop++)
                        {
                            IFractionalDistributionGroup iObj = iArray[loop];
                            list.Add(new DictionaryItem(this, iObj.ObjectName, iObj.Ordinal));
                        }
                        // The trailing entry is added only when the section exists. Without the
                        // section, items is empty and IsValidForDisplay is false.
                        list.Add(new DictionaryItem(this, Language.Name(454), 0xFF));
                    }
                    items = list.ToArray();
                    isDirty=true;
                }
            }
            public override void SetValue(object obj)
            {
                if (items != null)
                {
                    int pIndex = Convert.ToInt32(obj);
                    // Any value not below items.Length - 1 selects the 0xFF entry. For example,
                    // with 3 groups items.Length is 4, so 2 stays 2 while 3 or 7 becomes 0xFF.
                    if ((pIndex < (items.Length - 1)) == false)
                        pIndex = 0xFF;
                    for (int loop = 0; loop < items.Length; loop++)
                        items[loop].Checked = (items[loop].Key == pIndex);
                }
            }
            public override Object GetValue()
            {
                // Returns the first checked key as a byte, or 0xFF when nothing is checked.
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Checked == true)
                        return Convert.ToByte(items[loop].Key);
                return (byte)0xFF;
            }
            public override string Format(object obj)
            {
                int key = Convert.ToInt32(obj);
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Key == key)
                        return items[loop].Name;
                // A key matching no item is shown with the same language text as the trailing 0xFF
                // entry.
                return Language.Name(454);
            }
            public override bool IsValidForDisplay
            {
                get { return (items != null && items.Length != 0); }
            }
        }
        private class DictionaryPivotItems : ADeviceDictionary
        {
            public DictionaryPivotItems(IDeviceApplication pIApp)
                : base(pIApp, false)
            { }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
                {
                    IPivotTable iSecure = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    TDeviceArray<IPivotItem> iArray = iSecure.Properties;
                    // One entry per pivot table property, keyed by its position in the array.
                    items = new DictionaryItem[iArray.Count];
                    for (int loop = 0; loop < iArray.Count; loop++)
                        items[loop] = new DictionaryItem(this, iArray[loop].Name, loop);
                }
                // isDirty is raised on every call, even when the object is not from the pivot
                // table section and nothing was rebuilt.
                isDirty = true;
            }
            public override void SetValue(object obj)
            {
                SetItemsListCheck(Convert.ToInt32(obj));
            }
            public override Object GetValue()
            {
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Checked == true)
                        return Convert.ToInt32(items[loop].Key);
                // With nothing checked the value reads as 0, the first property's key.
                return 0;
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
        }
        private class DictionaryFlexComponents : ADeviceDictionary
        {
            public DictionaryFlexComponents(IDeviceApplication pIApp)
                : base(pIApp, false)
            { }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null)
                {
                    // The list is fixed: MonEmulation.MaxTableItems entries named from
                    // MonEmulation.Names, built only when XRef gets null.
                    items = new DictionaryItem[MonEmulation.MaxTableItems];
                    for (int loop = 0; loop < items.Length; loop++)
                        items[loop] = new DictionaryItem(this, loop, MonEmulation.Names[loop], loop);
                }
            }
            public override void SetValue(object obj)
            {
                int pIndex = Convert.ToInt32(obj);
                // Values outside 0 to items.Length - 1 are ignored.
                if (pIndex >= 0 && pIndex < items.Length)
                    items[pIndex].Checked = true;
            }
            public override Object GetValue()
            {
                // Returns the selected index, or 0 when nothing is selected.
                return ((lastSelIndex > -1) ? lastSelIndex : 0);
            }
            public override bool PrepareForDisplay(object row)
            {
                return base.PrepareForDisplay(row);
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
            public override void PrepareForFormat(object row, object value)
            { }
            public override bool IsValidForDisplay
            {
                get { return true; }
            }
        }
        /// <summary>
        /// A multi-select list stored as a bit mask: item i stands for bit i of a UInt32, and its
        /// name comes from the language id at position i.
        /// </summary>
        private class DictionaryStreamCalcsGPA : ADeviceDictionary
        {
            /// <summary>
            /// 22 ids, so the mask uses bits 0 to 21. Adding ids changes the bit of no earlier
            /// item, but more than 32 would not fit the UInt32 mask.
            /// </summary>
            static int[] languageIds =
            {
                488,
                    286,
                    720,
                    721,
                    722,
                    723,
                    724,
                    725,
                    726,
                    727,
                    728,
                    729,
                    730,
                    731,
                    732,
                    733,
                    291,
                    734,
                    735,
                    736,
                    644,
                    645,
            };
            public DictionaryStreamCalcsGPA(IDeviceApplication pIApp)
                : base(pIApp, true)
            {
                items = new DictionaryItem[languageIds.Length];
                for (int loop = 0; loop < languageIds.Length; loop++)
                    items[loop] = new DictionaryItem(this, Language.Name(languageIds[loop]), loop);
            }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            /// <summary>
            /// Empty because the list is fixed at construction and depends on no section.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
            }
            public override void SetValue(object obj)
            {
                UInt32 pIndex = Convert.ToUInt32(obj);
                for (int loop = 0; loop < items.Length; loop++)
                    items[loop].Checked = Devices.Utilities.Miscellaneous.GetBitState(pIndex, items[loop].Key);
            }

            public override Object GetValue()
            {
                UInt32 pIndex = 0;
                UInt32 pOff = 1;
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Checked == true)
                        pIndex |= pOff << items[loop].Key;
                return pIndex;
            }
            public override string Format(object obj)
            {
                return _formatMulti(Convert.ToUInt32(obj));
            }
        }
        /// <summary>
        /// Same bit-mask scheme as the GPA list, but with 44 entries in a UInt64, so bits 0 to 43
        /// are used.
        /// </summary>
        private class DictionaryStreamCalcsISO : ADeviceDictionary
        {
            static int[] languageIds =
            {
                800,
                    801,
                    802,
                    803,
                    804,
                    805,
                    806,
                    807,
                    808,
                    809,
                    810,
                    811,
                    812,
                    813,
                    814,
                    815,
                    816,
                    870,
                    871,
                    817,
                    818,
                    819,
                    820,
                    821,
                    822,
                    823,
                    824,
                    825,
                    826,
                    827,
                    828,
                    829,
                    830,
                    831,
                    832,
                    833,
                    834,
                    835,
                    836,
                    872,
                    873,
                    837,
                    838,
                    839
            };


            public DictionaryStreamCalcsISO(IDeviceApplication pIApp)
                : base(pIApp, true)
            {
                items = new DictionaryItem[languageIds.Length];
                for (int loop = 0; loop < languageIds.Length; loop++)
                    items[loop] = new DictionaryItem(this, Language.Name(languageIds[loop]), loop);
            }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
            }
            public override void SetValue(object obj)
            {
                UInt64 pIndex = Convert.ToUInt64(obj);
                for (int loop = 0; loop < items.Length; loop++)
                {
                    // The value is shifted one bit per item, so item i takes bit i, which matches
                    // its key. For example, 5 checks items 0 and 2, and bits above 43 are ignored.
                    items[loop].Checked = (pIndex & 0x01) != 0;
                    pIndex >>= 1;
                }
            }

            public override Object GetValue()
            {
                UInt64 pIndex = 0;
                UInt64 pOff = 1;
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Checked == true)
                        pIndex |= pOff << items[loop].Key;
                return pIndex;
            }
            public override string Format(object obj)
            {
                return _formatMulti(Convert.ToUInt64(obj));
            }
        }
        private class DictionaryMasterPortSelect : ADeviceDictionary
        {
            public DictionaryMasterPortSelect(IDeviceApplication pIApp)
                : base(pIApp, false)
            { }
            public override bool IsAppDictionary
            {
                get { return true; }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                // Lists only the serial ports whose usage is Application, so positions in items
                // need not match port positions.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Serial_Port)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();
                    IAcanthaIOSerialPorts iSecure = App[SectionCode.Setup_Serial_Port] as IAcanthaIOSerialPorts;
                    for (int loop = 0; loop < iSecure.Array.Count; loop++)
                    {
                        IAcanthaIOSerialPort iObj = iSecure.Array[loop] as IAcanthaIOSerialPort;
                        if (iObj.PortUsage == edbPortUsage.Application)
                            list.Add(new DictionaryItem(this, iObj.Ordinal, iObj.Name, loop));
                    }
                    items = list.ToArray();
                }
            }
            public override void SetValue(object obj)
            {
                int pIndex = Convert.ToInt32(obj);
                for (int loop = 0; loop < items.Length; loop++)
                    items[loop].Checked = (items[loop].Key == pIndex);
            }
            /// <summary>
            /// Returns the Key of the first checked port, or -1 when none is checked.
            /// </summary>
            public override Object GetValue()
            {
                for (int loop = 0; loop < items.Length; loop++)
                    if (items[loop].Checked == true)
                        return items[loop].Key;
                return -1;
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
        }
        #endregion Acantha Specific Sections

        #region Color Coding
        /// <summary>
        /// Members take values from 0 in declaration order (Black is 0, White is 8), so inserting
        /// or reordering members changes the number of each later one.
        /// </summary>
        private enum displayColorCodes
        {
            Black,
            DimGray,
            Gray,
            DarkGray,
            Silver,
            LightGrey,
            Gainsboro,
            WhiteSmoke,
            White,
            Snow,
            RosyBrown,
            BurlyWood,
            LightCoral,
            IndianRed,
            Brown,
            FireBrick,
            Maroon,
            DarkRed,
            Red,
            MistyRose,
            Salmon,
            Tomato,
            DarkSalmon,
            Coral,
            OrangeRed,
            LightSalmon,
            Sienna,
            Seashell,
            SaddleBrown,
            Chocolate,
            PeachPuff,
            SandyBrown,
            Linen,
            Peru,
            Bisque,
            DarkOrange,
            AntiqueWhite,
            Tan,
            BlanchedAlmond,
            NavajoWhite,
            PapayaWhip,
            Moccasin,
            OldLace,
            Wheat,
            Orange,
            FloralWhite,
            Goldenrod,
            DarkGoldenrod,
            Cornsilk,
            Gold,
            LemonChiffon,
            Khaki,
            PaleGoldenrod,
            DarkKhaki,
            Ivory,
            Beige,
            LightYellow,
            LightGoldenrodYellow,
            Olive,
            Yellow,
            OliveDrab,
            YellowGreen,
            DarkOliveGreen,
            GreenYellow,
            LawnGreen,
            Chartreuse,
            Honeydew,
            DarkSeaGreen,
            LightGreen,
            PaleGreen,
            ForestGreen,
            LimeGreen,
            DarkGreen,
            Green,
            Lime,
            SeaGreen,
            MediumSeaGreen,
            MintCream,
            SpringGreen,
            MediumSpringGreen,
            MediumAquamarine,
            Aquamarine,
            Turquoise,
            LightSeaGreen,
            MediumTurquoise,
            Azure,
            LightCyan,
            PaleTurquoise,
            DarkCyan,
            Aqua,
            Cyan,
            DarkSlateGray,
            Teal,
            DarkTurquoise,
            CadetBlue,
            PowderBlue,
            LightBlue,
            DeepSkyBlue,
            SkyBlue,
            LightSkyBlue,
            SteelBlue,
            AliceBlue,
            SlateGray,
            LightSlateGray,
            DodgerBlue,
            LightSteelBlue,
            CornflowerBlue,
            RoyalBlue,
            GhostWhite,
            Lavender,
            MidnightBlue,
            Navy,
            DarkBlue,
            MediumBlue,
            Blue,
            DarkSlateBlue,
            SlateBlue,
            MediumSlateBlue,
            MediumPurple,
            BlueViolet,
            Indigo,
            DarkOrchid,
            DarkViolet,
            MediumOrchid,
            Thistle,
            Plum,
            Violet,
            Purple,
            DarkMagenta,
            Magenta,
            Fuchsia,
            Orchid,
            MediumVioletRed,
            DeepPink,
            HotPink,
            LavenderBlush,
            PaleVioletRed,
            Crimson,
            Pink,
            LightPink,
            MibedorBlue,
            MibedorGray,
            MibedorLightBlue,
        }
        #endregion Color Coding

        #region Event Names
        /// <summary>
        /// Values run from None = 0 to Invalid = 14 in declaration order, so inserting or
        /// reordering members changes the number of every later event.
        /// </summary>
        public enum edbTimedEventsX
        {
            None,
            Inhibit,
            TapeRun,
            PurgeNext,
            SSO,
            DO,
            Filter,
            Gain,
            Slope,
            Summation,
            ScreenGain,
            PeakWidth,
            Noise,
            PeakNegative,
            Invalid
        }
        #endregion Event Names
    }
}
