/*
 * Writes HybridX analysis-result records at a fixed size, and supplies picklist dictionaries that
 * turn stored codes, bitmasks and index arrays into named choices for display and editing.
 * TimedEventDepot keeps a static table of timed-event kinds. Its XRef fills each kind's channel
 * list from the I/O card setup and builds the master list of event names. The timed-event
 * dictionaries then read that table for each row through PrepareForDisplay and PrepareForFormat.
 * The other dictionaries rebuild their items in XRef from another setup section (pivot table,
 * analog outputs, monitored events, analyses). In SetValue and GetValue they convert between
 * checked items and a single key, a bitmask or an array.
 */
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Mibedor.Devices.Hardware.ClassF
{
    partial class HybridX
    {

        private partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            public partial class Record : DeviceObject, IHybridXAnalysisResult
            {
                /// <summary>
                /// Writes every child except the last one, then each item in use, then the padding.
                /// The bytes leave in this order, so changing the order changes the record layout.
                /// </summary>
                public override void Write(System.IO.Stream stream)
                {
                    for (int j = 0; j < children.Length-1; j++)
                        children[j].Write(stream);

                    // Declared outside the loop so the padding loop below starts where the written
                    // items stopped, at items.Count.
                    int i3;
                    for(i3=0;i3<items.Count;i3++)
                        items[i3].Write(stream);        //Write Items list

                    // Slots from items.Count up to the array's full length are filled with 0xFF
                    // bytes, SzCmpAndCal bytes per slot as Read skips an empty slot, so the record
                    // always has the same size. For example, with 3 of 8 slots used and a slot of
                    // 4 bytes, 20 bytes of 0xFF follow the items.
                    for (; i3 < items.Length; i3++) //Padd remaining array with 0xFF
                        for (int i = 0; i < SzCmpAndCal; ++i)
                            stream.WriteByte((byte)0xFF);
                }

            }
        }

         #region IO TIMED EVENTS
        /// <summary>
        /// Process-wide table of timed-event kinds, with their option names and, after XRef, the
        /// channels each kind can act on. Every lookup indexes the table by the event code's
        /// numeric value.
        /// </summary>
        private sealed class TimedEventDepot
        {
            #region Containment

            /// <summary>
            /// One row of the timed-event table: an event code, an option list built once from the
            /// option strings, and a channel list that XRef rebuilds from the current I/O card
            /// setup.
            /// </summary>
            class TimedEventInfoX
            {
                /// <summary>
                /// Read only when the code is Filter, where it decides which sensor classes
                /// _getChannels searches.
                /// </summary>
                private edbSensorClass[] sensors;
                private string[] tableData;
                public edbTimedEventsX Code;
                /// <summary>
                /// Each option's key is its position in the option strings, so a stored option
                /// value is that index. It is null when the row has no option strings.
                /// </summary>
                public ADeviceDictionary.DictionaryItem[] Options;
                /// <summary>
                /// Null until XRef runs, and null again whenever no channels are found, so it is
                /// never an empty array.
                /// </summary>
                public ADeviceDictionary.DictionaryItem[] Channels;
                /// <summary>
                /// Options are built once here. Channels stays null until XRef is called with the
                /// I/O cards.
                /// </summary>
                public TimedEventInfoX(edbTimedEventsX pCode, byte pFlag, string[] pOptions, edbSensorClass[] pSensors)
                {
                    Code = pCode;
                    tableData = pOptions;
                    sensors = pSensors;
                    Options = _createItems(pOptions);
                }
                /// <summary>
                /// Clears Channels first, so a kind that had channels under an earlier I/O setup
                /// loses them when none remain. Each channel item is keyed by the channel config's
                /// GetHashCode value, and DictionaryTimedEventChannel.GetValue hands back that key.
                /// </summary>
                public void XRef(IOCards ioCards)
                {
                    Channels = null;
                    List<IAcanthaIOChannelCfg> cfgChannels = _getChannels(ioCards, this);
                    if (cfgChannels != null && cfgChannels.Count > 0)
                    {
                        List<ADeviceDictionary.DictionaryItem> channels = new List<ADeviceDictionary.DictionaryItem>();
                        for (int i = 0; i < cfgChannels.Count; i++)
                            channels.Add(new ADeviceDictionary.DictionaryItem(null, cfgChannels[i].Name, cfgChannels[i].GetHashCode()));
                        Channels = channels.ToArray();
                    }
                }

                /// <summary>
                /// Chooses the channel source by event kind. Inhibit, SSO, Gain, Slope, Summation,
                /// ScreenGain and PeakWidth use the TCD sensors. DO uses discrete output channels.
                /// Filter uses its row's own sensor classes. PurgeNext, TapeRun, None and any other
                /// code get no channels.
                /// </summary>
                private static List<IAcanthaIOChannelCfg> _getChannels(IOCards ioCards, TimedEventInfoX evt)
                {
                    switch (evt.Code)
                    {
                        case edbTimedEventsX.PurgeNext:
                            return null;

                        case edbTimedEventsX.TapeRun:
                            return null;

                        case edbTimedEventsX.Inhibit:
                        case edbTimedEventsX.SSO:
                        case edbTimedEventsX.Gain:
                        case edbTimedEventsX.Slope:
                        case edbTimedEventsX.Summation:
                        case edbTimedEventsX.ScreenGain:
                        case edbTimedEventsX.PeakWidth:
                            return ioCards.GetSensors(null, edbSensorClass.TCD);

                        case edbTimedEventsX.DO:
                            return ioCards.GetChannels(null, edbChannelType.Discrete, edbDataDirection.Output, true);

                        case edbTimedEventsX.Filter:
                            // Filter searches every sensor class listed in its table row, which
                            // here covers all seven classes.
                            return ioCards.GetSensors(null, evt.sensors);

                        case edbTimedEventsX.None:
                        default:
                            return null;
                    }
                }

                /// <summary>
                /// Turns option strings into items keyed by position; for example, the Slope row
                /// gives keys 0 to 4 for "7" to "30". Null input returns null rather than an empty
                /// array.
                /// </summary>
                private static ADeviceDictionary.DictionaryItem[] _createItems(string[] tableData)
                {
                    if (tableData != null)
                    {
                        List<ADeviceDictionary.DictionaryItem> items = new List<ADeviceDictionary.DictionaryItem>();
                        for (int i = 0; i < tableData.Length; i++)
                            items.Add(new ADeviceDictionary.DictionaryItem(null, tableData[i], i));
                        return items.ToArray();
                    }
                    return null;
                }
            }

            #endregion Containment

            #region Initialization

            /// <summary>
            /// Row order must match the numeric values of edbTimedEventsX. GetChannels and
            /// GetOptions use the code as the array position, and the master list keys each event
            /// by its row index.
            /// </summary>
            static TimedEventInfoX[] _timedEventTable1 = new TimedEventInfoX[]
            {
                new TimedEventInfoX(edbTimedEventsX.None, 0x00, null, new  edbSensorClass [] {} ), 
                new TimedEventInfoX(edbTimedEventsX.Inhibit, 0x10, new string []    {"Off", "On" },  new  edbSensorClass [] {  edbSensorClass.TCD}),
                new TimedEventInfoX(edbTimedEventsX.TapeRun, 0x80, new string []    {"Std.","Long"}, new  edbSensorClass [] {  edbSensorClass.H2S} ),
                new TimedEventInfoX(edbTimedEventsX.PurgeNext, 0x01,   null,  new  edbSensorClass [] {  edbSensorClass.TCD}),
                new TimedEventInfoX(edbTimedEventsX.SSO, 0x02, new string [] {"Off", "On" },  new  edbSensorClass [] {  edbSensorClass.TCD}),
                new TimedEventInfoX(edbTimedEventsX.DO, 0xFF, new string []  {"Off", "On" },  new  edbSensorClass [] {  edbSensorClass.Application,edbSensorClass.CO2,edbSensorClass.H2O,edbSensorClass.H2S,edbSensorClass.O2,edbSensorClass.Standard,edbSensorClass.TCD}),
                new TimedEventInfoX(edbTimedEventsX.Filter, 0x00, new string []{  "None","Boxcar 8", "250 mSec.", "500 mSec.", "1 Sec.", "2 Sec.", "4 Sec.", "8.5 Sec.","17 Sec."}, new  edbSensorClass [] {  edbSensorClass.Application,edbSensorClass.CO2,edbSensorClass.H2O,edbSensorClass.H2S,edbSensorClass.O2,edbSensorClass.Standard,edbSensorClass.TCD}), 
                new TimedEventInfoX(edbTimedEventsX.Gain, 0x00, new string []{  "60 mSec.", "200 mSec.", "333 mSec.", "500 mSec.", "733 mSec.", "1 Sec.", "1.533 Sec.", "2 Sec.", "3 Sec.", "4 Sec.", "5 Sec.", "6 Sec.", "7 Sec.", "15 Sec.", "20 Sec."},  new  edbSensorClass [] {  edbSensorClass.TCD }), 
                new TimedEventInfoX(edbTimedEventsX.Slope, 0x00,new string [] {"7","10","15","22","30"},  new  edbSensorClass [] {  edbSensorClass.TCD }), 
                new TimedEventInfoX(edbTimedEventsX.Summation, 0x04, new string []{  "Off","On"},  new  edbSensorClass [] { edbSensorClass.Application,edbSensorClass.CO2,edbSensorClass.H2O,edbSensorClass.H2S,edbSensorClass.O2,edbSensorClass.Standard,edbSensorClass.TCD}), 
                new TimedEventInfoX(edbTimedEventsX.ScreenGain, 0x00, new string []{ "Value" },  new  edbSensorClass [] {  edbSensorClass.TCD }), 
                new TimedEventInfoX(edbTimedEventsX.PeakWidth, 0x00, new string [] {  "Value" },  new  edbSensorClass [] {  edbSensorClass.TCD }), 
            };
            #endregion Initialization

            #region Master list of item names

            /// <summary>
            /// Shared by all callers and rebuilt by XRef. It stays empty until XRef has run at
            /// least once.
            /// </summary>
            static List<ADeviceDictionary.DictionaryItem> allEvents = new List<ADeviceDictionary.DictionaryItem>();

            /// <summary>
            /// Must run before Events or GetChannels return anything useful, because it is what
            /// fills every row's Channels. Row 0, the None entry, is skipped, so None never appears
            /// in the master list.
            /// </summary>
            public static void XRef(IDeviceApplication iApp)
            {
                IOCards ioCards = iApp[SectionCode.Setup_IOChannels] as IOCards;
                // Clearing first keeps repeated calls from adding duplicate entries.
                allEvents.Clear();
                for(int trav=1;trav<_timedEventTable1.Length;++trav)
                {
                    TimedEventInfoX timedEvent = _timedEventTable1[trav];
                    timedEvent.XRef(ioCards);
                    // After TimedEventInfoX.XRef, Channels is either null or non-empty, so each
                    // row from index 1 up is added. The item's key is the row index, which is also
                    // the event code value, and its text is the localized enum name.
                    if (timedEvent.Channels == null || timedEvent.Channels.Length != 0)
                        allEvents.Add(new ADeviceDictionary.DictionaryItem(null, Language.EnumGetValue(typeof(edbTimedEventsX), timedEvent.Code, iApp), trav));
                }
            }

            /// <summary>
            /// Returns a new array on each call, so callers cannot change the shared list through
            /// it.
            /// </summary>
            public static ADeviceDictionary.DictionaryItem[] Events { get { return allEvents.ToArray(); } }

            #endregion Master list of item names

            #region Interface

            /// <summary>
            /// Has no range check, so a code past the end of the table throws
            /// IndexOutOfRangeException; the uint overload returns null instead.
            /// </summary>
            public static ADeviceDictionary.DictionaryItem[] GetChannels(edbTimedEventsX code)
            {
                return _timedEventTable1[(int)code].Channels;
            }

            /// <summary>
            /// Returns null both for a code past the end of the table (for example 0xFF) and for a
            /// row that has no channels.
            /// </summary>
            public static ADeviceDictionary.DictionaryItem[] GetChannels(uint code)
            {
                if (code < _timedEventTable1.Length)
                    return _timedEventTable1[code].Channels;
                return null;
            }

            /// <summary>
            /// Has no range check; a code outside the table throws, as in the GetChannels overload.
            /// </summary>
            public static ADeviceDictionary.DictionaryItem[] GetOptions(edbTimedEventsX code)
            {
                return _timedEventTable1[(int)code].Options;
            }

            /// <summary>
            /// Returns null for a code past the end of the table and for rows built without option
            /// strings, such as None and PurgeNext.
            /// </summary>
            public static ADeviceDictionary.DictionaryItem[] GetOptions(uint code)
            {
                if (code < _timedEventTable1.Length)
                    return _timedEventTable1[code].Options;
                return null;
            }

            #endregion Interface
        }
        /// <summary>
        /// Single-choice picklist of timed-event kinds whose keys are event codes. Its items come
        /// from TimedEventDepot.Events, so the list is empty until TimedEventDepot.XRef has run.
        /// </summary>
        private class DictionaryTimedEvent : ADeviceDictionary
        {
            public DictionaryTimedEvent(IDeviceApplication pIApp) : base(pIApp,false) { }

            public override bool IsTimedEvents { get { return true; } }
            public override bool IsAppDictionary { get { return true; } }
            public override void XRef(IDeviceObject pIObj)
            {
                // Refresh the table data only if this is a global refresh or this is the table data
                if (pIObj == null || pIObj is IOCardCfg)
                    SetItemsList(TimedEventDepot.Events);
            }

            /// <summary>
            /// Checks the item whose key equals the value and unchecks all others. A value with no
            /// matching key leaves nothing checked.
            /// </summary>
            public override void SetValue(object obj)
            {
                if (items != null)
                {
                    int nSearch = Convert.ToInt32(obj);
                    for (int i = 0; i < items.Length; ++i)
                        items[i].Checked = (items[i].Key == nSearch);
                }
            }
            /// <summary>
            /// Returns the first checked item's key as a byte, or the first item's key when nothing
            /// is checked. With no items it returns the int 0, so the boxed type differs in that
            /// case.
            /// </summary>
            public override object GetValue()
            {
                if (items == null)
                    return 0;

                int nIdx = items[0].Key;

                for (int i = 0; i < items.Length; ++i)
                {
                    if (items[i].Checked)
                    {
                        nIdx = items[i].Key;
                        break;
                    }
                }

                return Convert.ToByte(nIdx);
            }

            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }
        }
        /// <summary>
        /// Picklist of the options for one timed event. Its items are replaced for each row by the
        /// option list of that row's event code, and the keys are option positions.
        /// </summary>
        private class DictionaryTimedEventOption : ADeviceDictionary
        {
            public DictionaryTimedEventOption(IDeviceApplication pIApp) : base(pIApp, false) { }

            public override bool IsTimedEvents { get { return true; } }

            public override bool IsAppDictionary { get { return true; } }
            /// <summary>
            /// Has nothing to cross-reference: the list depends only on the row, and prepareLists
            /// sets it.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
            }

            public override void SetValue(object obj)
            {
                if (items != null)
                {
                    int nSearch = Convert.ToInt32(obj);
                    for (int i = 0; i < items.Length; ++i)
                        items[i].Checked = (items[i].Key == nSearch);
                }
            }

            public override object GetValue()
            {
                if (items == null)
                    return 0;

                int nIdx = items[0].Key;

                for (int i = 0; i < items.Length; ++i)
                {
                    if (items[i].Checked)
                    {
                        nIdx = items[i].Key;
                        break;
                    }
                }

                return Convert.ToByte(nIdx);
            }

            /// <summary>
            /// Returns an empty string when no list is loaded, which is also the case when the
            /// row's event has no option strings.
            /// </summary>
            public override string Format(object obj)
            {
                if (items != null)
                    return _formatSingleton(Convert.ToInt32(obj));
                return string.Empty;
            }

            /// <summary>
            /// Formatting reloads the list from the row first, so a value is always named from that
            /// row's own options.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                prepareLists(row);
            }

            /// <summary>
            /// Display also reloads the list from the row, so the choices offered match the row
            /// being edited.
            /// </summary>
            public override bool PrepareForDisplay(object row)
            {
                prepareLists(row);
                return true;
            }

            /// <summary>
            /// Expects a TimedEvents.Record. Its Code selects the option list through the
            /// range-checked uint lookup, so an out-of-range code gives a null list.
            /// </summary>
            private void prepareLists(object row)
            {
                TimedEvents.Record obj = row as TimedEvents.Record;
                this.SetItemsList(TimedEventDepot.GetOptions((uint)obj.Code));
            }


        }
        /// <summary>
        /// Picklist of the channels one timed event can act on, reloaded for each row from
        /// TimedEventDepot.GetChannels. Its keys are the channel hash values set in
        /// TimedEventInfoX.XRef.
        /// </summary>
        private class DictionaryTimedEventChannel : ADeviceDictionary
        {
            public DictionaryTimedEventChannel(IDeviceApplication pIApp): base(pIApp,false) { }
            public override bool IsTimedEvents { get { return true; } }
            public override bool IsAppDictionary { get { return true; } }
            
            /// <summary>
            /// Has nothing to cross-reference itself; the channel lists are filled by
            /// TimedEventDepot.XRef.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {

            }

            public override void SetValue(object obj)
            {
                SetItemsListCheck(Convert.ToInt32(obj));
            }

            /// <summary>
            /// Returns the key of the item at lastSelIndex, or 0 when the index is negative,
            /// meaning nothing is selected.
            /// </summary>
            public override object GetValue()
            {
                return lastSelIndex >= 0 ? items[lastSelIndex].Key : 0;
            }
            public override string Format(object obj)
            {
                return _formatSingleton(Convert.ToInt32(obj));
            }

            /// <summary>
            /// Loads the channel list for the row's event code before a value is formatted. A code
            /// with no channels leaves the list null.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                TimedEvents.Record obj = row as TimedEvents.Record;
                this.SetItemsList(TimedEventDepot.GetChannels((uint)obj.Code));
            }

            public override bool PrepareForDisplay(object row)
            {
                TimedEvents.Record obj = row as TimedEvents.Record;
                this.SetItemsList(TimedEventDepot.GetChannels((uint)obj.Code));
                return true;
            }

        }
        #endregion IO TIMED EVENTS
        /// <summary>
        /// Pairs a display color code with a caption. Name is the caption Serialization.ToCaption
        /// makes from the enum member's name, and Code is the member's numeric value as a byte.
        /// </summary>
        private struct colorSelect
        {
            public string Name;
            public byte Code;
            public colorSelect(displayColorCodes dCode)
            {
                Name = Serialization.ToCaption(dCode.ToString());
                Code = (byte)dCode;
            }
        };

        /// <summary>
        /// Fixed single-choice list of display colors, built once from ColoringBox and sorted by
        /// caption. The keys are the color codes, so sorting changes only the display order, not
        /// the stored values.
        /// </summary>
        private class DictionaryDisplayColors : ADeviceDictionary
        {
            public DictionaryDisplayColors(IDeviceApplication pIApp) : base(pIApp, false)
            {
                List<DictionaryItem> list = new List<DictionaryItem>();

                // Each item first gets its ColoringBox position. After sorting, SetOwner gives
                // every item its position in the sorted order.
                for (int i = 0; i < ColoringBox.Length; ++i)
                    list.Add(new DictionaryItem(this, i, ColoringBox[i].Name, ColoringBox[i].Code));

                // Sort the items
                list.Sort(new comparer());
                items = list.ToArray();

                for (int i = 0; i < items.Length; i++)
                    items[i].SetOwner(this, i);

                // Starts with the item keyed 7 selected and marks the list dirty so it is
                // refreshed.
                SetValue((byte)7);
                isDirty = true;
            }

            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }
            /// <summary>
            /// The color list never depends on other sections, so there is nothing to
            /// cross-reference.
            /// </summary>
            public override void XRef(IDeviceObject pIObj) { }

            public override void SetValue(object obj)
            {
                // Convert.ToByte throws an OverflowException for values outside 0 to 255, so only
                // byte-sized codes can be set.
                int idx = Convert.ToByte(obj);
                for (int i = 0; i < items.Length; ++i)
                    items[i].Check = idx;
            }

            /// <summary>
            /// Reads the key at lastSelIndex, so an item must have been selected before this is
            /// called.
            /// </summary>
            public override object GetValue()
            {
                return (byte)items[lastSelIndex].Key;
            }

            /// <summary>
            /// Looks up the name by color code. An unknown code shows the first name in sorted
            /// order rather than failing.
            /// </summary>
            public override string Format(object obj)
            {
                int nSearch = Convert.ToByte(obj);
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Key == nSearch)
                        return items[i].Name;
                return items[0].Name;
            }

            #endregion IDeviceDictionary interface

            #region CLASS: comparer

            /// <summary>
            /// Orders items by name with String.Compare under the current culture; a null name
            /// sorts before any other name.
            /// </summary>
            private class comparer : System.Collections.Generic.IComparer<DictionaryItem>
            {
                #region IComparer<DictionaryItem> Members

                public int Compare(DictionaryItem x, DictionaryItem y)
                {
                    return String.Compare(x.Name, y.Name);
                }

                #endregion
            }

            #endregion CLASS: comparer
        }
        /// <summary>
        /// Multi-choice list of the components named in the pivot table, stored as a bitmask in
        /// which bit n stands for the nth item in the list, not for the item's Ordinal.
        /// </summary>
        private class DictionaryStreamComponents : ADeviceDictionary
        {
            /// <summary>
            /// /// Initializes a new instance of the <see cref="DictionaryStreamComponents"/> class.
            /// </summary>
            /// <param name="pIApp">The application.</param>
            public DictionaryStreamComponents(IDeviceApplication pIApp) : base(pIApp, true) { }

            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }

            /// <summary>Tells the dictionary to utilize firmware flags and/or reference other sections.</summary>
            /// <param name="pIObj">The pindeviceobject.</param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilds on a global refresh or when the pivot table itself changed; changes in
                // other sections leave the list as it is.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
                {
                    List<DictionaryItem> items = new List<DictionaryItem>();

                    IPivotTable pt = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    if (pt != null)
                    {
                        TDeviceArray<IPivotItem> props = pt.Properties;
                        // Walks the first MAX_DEF_MOLE_COMPONENTS property slots and skips empty
                        // ones. The list can therefore be shorter than that count, and items after
                        // a gap take lower bit numbers.
                        for (int i = MAX_DEF_MOLE_COMPONENTS, n = 0; n < i; n++)
                        {
                            if (props[n] != null)
                            {
                                IPivotItem o = props[n];
                                items.Add(new DictionaryItem(this, o.Name, o.Ordinal));
                            }
                        }
                    }

                    // Without a pivot table the list becomes an empty array, not null.
                    this.items = items.ToArray();
                    isDirty = true;
                }
            }

            public override void SetValue(object obj)
            {
                // Fills in a missing first name from the pivot table's first property before the
                // mask is applied.
                if (items.Length > 0 && items[0].Name == null)
                {
                    IPivotTable pt = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    items[0].Name = pt.Properties[0].Name;
                }

                uint broken = 0U;
                // A value that cannot be converted counts as 0, which unchecks every item.
                try { broken = Convert.ToUInt32(obj); }
                catch { }

                // For example, with three items and a value of 5 (binary 101), items 0 and 2 are
                // checked and item 1 is not.
                for (int bit = 0; bit < items.Length; ++bit)
                    items[bit].Checked = Miscellaneous.GetBitState(broken, bit);
            }

            /// <summary>
            /// Builds the mask from the checked states, with current walking 1, 2, 4, and so on in
            /// step with the item index. Only the first 32 items can be stored, because from item
            /// 32 on current has shifted to 0.
            /// </summary>
            public override object GetValue()
            {
                uint broken = 0U, current = 1U;

                for (int bit = 0; bit < items.Length; ++bit)
                {
                    if (items[bit].Checked) broken |= current;
                    current <<= 1;
                }

                return broken;
            }

            public override string Format(object obj)
            {
                uint broken = 0U;
                try { broken = Convert.ToUInt32(obj); }
                catch { }

                // The zero can be a N/A entry
                return _formatMulti(broken);
            }

            /// <summary>
            /// Builds the list on first display if no XRef has filled it yet.
            /// </summary>
            public override bool PrepareForDisplay(object obj)
            {
                // Not sure when this happens, but rather be safe
                if (items == null)
                    XRef(null);

                return base.PrepareForDisplay(obj);
            }

            /// <summary>
            /// Marks the field as in error when no component is selected, which includes a value
            /// that cannot be converted.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                uint broken = 0U;
                try { broken = Convert.ToUInt32(value); }
                catch { }

                isInErrorState = (broken == 0U);
            }

            #endregion IDeviceDictionary interface
        }
        /// <summary>
        /// Multi-choice list of the analog outputs in Signal tracking mode, stored as a bitmask in
        /// which each output's Ordinal is its bit number.
        /// </summary>
        private class DictionaryAOControlSelect : ADeviceDictionary
        {
            public DictionaryAOControlSelect(IDeviceApplication pIApp) : base(pIApp, true) { }

            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }

            /// <summary>Tells the dictionary to utilize firmware flags and/or reference other sections.</summary>
            /// <param name="pIObj">The pindeviceobject.</param> 
            public override void XRef(IDeviceObject pIObj)
            {
                // Refreshes on a global refresh or on a change in the I/O channel section; the
                // outputs themselves are read from the analog output section.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    List<IAnalogOut> outList = new List<IAnalogOut>();
                    IAnalogOuts anOuts = App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
                    if (anOuts != null && anOuts.AnalogOutputs.Count > 0)
                    {
                        for (int i = 0; i < anOuts.AnalogOutputs.Count; i++)
                            if (anOuts.AnalogOutputs[i].Mode == edbAOTrackMode.Signal)
                                outList.Add(anOuts.AnalogOutputs[i]);
                    }

                    // The list is null, not empty, when no output is in Signal mode. SetValue and
                    // GetValue treat that as no selection.
                    this.items = null;
                    if (outList.Count > 0)
                    {
                        this.items = new DictionaryItem[outList.Count];
                        for (int i = 0; i < this.items.Length; i++)
                        {
                            this.items[i] = new DictionaryItem(this, outList[i].ObjectName, outList[i].Ordinal);
                        }
                    }
                }

            }

            /// <summary>Sets the value.</summary>
            /// <param name="obj">The object.</param>
            public override void SetValue(object obj)
            {
                // For example, a value of 9 (binary 1001) checks the outputs whose Ordinal is 0 or
                // 3 and unchecks all the others.
                uint bits = Convert.ToUInt32(obj);
                if (this.items != null)
                {
                    for (int n = 0; n < this.items.Length; ++n)
                        this.items[n].Checked = ((bits & (1 << items[n].Key)) != 0);
                }
            }

            /// <summary>Gets the selected value.</summary>
            /// <returns></returns>
            public override object GetValue()
            {
                // Builds the same mask back from the checked items, and returns 0 when there is no
                // list.
                uint bits = 0;
                if (this.items != null)
                {
                    for (int n = 0; n < this.items.Length; ++n)
                        if (this.items[n].Checked)
                            bits |= (uint)(1 << this.items[n].Key);
                }

                return bits;
            }

            /// <summary>Formats the specified object.</summary>
            /// <param name="obj">The object.</param>
            /// <returns></returns>
            public override string Format(object obj)
            {
                return _formatMulti(Convert.ToUInt32(obj));
            }

            /// <summary>
            /// Nothing here depends on the row, so the list is left as it is.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            { }
            #endregion IDeviceDictionary interface
        }
        /// <summary>
        /// Multi-choice list of monitored events, edited as a fixed-length DeviceEvents.TrapOnly
        /// array. Each checked event fills the next slot with its index, and unused slots hold 255.
        /// </summary>
        private class DictionaryEventsTrapOnly : ADeviceDictionary
        {
            /// <summary>
            /// List item that can carry extra data. The data's type is set per item, and
            /// HasExtraData is true only when a type was given.
            /// </summary>
            private class DictionaryEventItem : DictionaryItem
            {
                private Type typeOfExtra = null;

                public DictionaryEventItem(ADeviceDictionary owner, string txt, int key) : base(owner, txt, key) { }
                public DictionaryEventItem(ADeviceDictionary owner, string txt, int key, Type t)
                    : base(owner, txt, key)
                {
                    typeOfExtra = t;
                }

                /// <summary>
                /// Events that DeviceEvents.ConvertToGeneralType classes as Persistent get
                /// DeviceEvents.edbInterval as their extra data type; all other events get none.
                /// </summary>
                public DictionaryEventItem(ADeviceDictionary owner, ISystemEvent iObj, int key)
                    : base(owner, iObj.ToString(), key)
                {
                    if ((DeviceEvents.ConvertToGeneralType(iObj.Event) == DeviceEvents.edbGeneralType.Persistent))
                        typeOfExtra = typeof(DeviceEvents.edbInterval);
                }

                public override bool HasExtraData { get { return (typeOfExtra != null); } }

                public override Type ExtraDataType { get { return typeOfExtra; } }
            }

            #region Private Data

            /// <summary>
            /// The array last passed to SetValue. GetValue writes into this same array and returns
            /// it.
            /// </summary>
            DeviceEvents.TrapOnly[] myList;
            /// <summary>
            /// Number of monitored events at the last XRef. Format uses it to count only the slots
            /// that point at an existing event.
            /// </summary>
            int totalListCount;

            #endregion

            /// <summary>
            /// Calls XRef(null) so the event list exists as soon as the dictionary is created.
            /// </summary>
            public DictionaryEventsTrapOnly(IDeviceApplication pIApp): base(pIApp, true) { XRef(null); }
 
            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }

            /// <summary>Tells the dictionary to utilize firmware flags and/or reference other sections.</summary>
            /// <param name="pIObj">The pindeviceobject.</param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Item keys are positions in the monitored-event array, which are the EventIndex
                // values stored in the trap array.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();

                    IMonitoredEvents me = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    totalListCount = 0;
                    if (me != null)
                    {
                        totalListCount = me.Array.Count;
                        for (int n = 0; n < me.Array.Count; ++n)
                            list.Add(new DictionaryEventItem(this, me.Array[n].ToString(), n));
                    }
                    this.items = list.ToArray();
                    isDirty = true;
                }
            }

            public override void SetValue(object obj)
            {
                // Values other than a TrapOnly array are ignored, which leaves the previous array
                // and its checks in place.
                if (obj is DeviceEvents.TrapOnly[])
                {
                    myList = obj as DeviceEvents.TrapOnly[];
                    _updateFields();
                }
            }

            /// <summary>
            /// Rewrites the array in place, moving checked items to the front in list order and
            /// clearing Secondary on each. For example, a 4-slot array with items 2 and 5 checked
            /// becomes 2, 5, 255, 255. Checked items beyond the array length are dropped, and null
            /// is returned if no array was ever set.
            /// </summary>
            public override object GetValue()
            {
                // Construct a new DeviceEvents.TrapOnly array to be installed
                if (myList != null)
                {
                    int newIndex = 0;
                    // Copy all the checked items into the correct indexes
                    for (int i = 0; i < items.Length && newIndex < myList.Length; ++i)
                    {
                        if(items[i].Checked)
                        {
                            myList[newIndex].EventIndex = Convert.ToByte(items[i].Key);
                            myList[newIndex].Secondary = 0;
                            ++newIndex;
                        }
                    }
                    // Any left overs make sure it indicates they are unused.
                    for(; newIndex<myList.Length; ++newIndex)
                    {
                        myList[newIndex].EventIndex = 255;
                        myList[newIndex].Secondary = 0;
                    }
                }
                return myList
                ;
            }

            /// <summary>
            /// Counts the slots whose EventIndex is below totalListCount, so 255 and any index past
            /// the list are not counted. For example, 3, 255, 0, 255 with 10 events gives 2. Any
            /// other value goes to _formatMulti with no count.
            /// </summary>
            public override string Format(object obj)
            {
                if(obj is DeviceEvents.TrapOnly[])
                {
                    DeviceEvents.TrapOnly[] myList = obj as DeviceEvents.TrapOnly[];
                    int count = 0;
                    for (int x = 0; x < myList.Length; ++x)
                        if (myList[x].EventIndex < totalListCount)
                            ++count;
                    return _formatMulti(count);
                }
                return _formatMulti();
            }
            #endregion IDeviceDictionary interface
            #region Local Helpers

            /// <summary>Updates the fields.</summary> 
            private void _updateFields()
            {
                // Does nothing until XRef has built the list. Otherwise it clears every check and
                // checks the item for each slot's EventIndex, so 255 and other unmatched indexes
                // check nothing.
                if (this.items != null)
                {
                    // Reset items checking
                    this._clear();

                    // For each field in the field list, find it in my table and check it			
                    if (myList != null)
                    {
                        for (int i = 0; i < myList.Length; ++i)
                            _setCheckOnItem(myList[i].EventIndex);
                    }
                }
            }
            /// <summary>
            /// Checks the first item with that key and stops. Keys are distinct positions, so there
            /// is no second match.
            /// </summary>
            private void _setCheckOnItem(int key)
            {
                for (int n = 0; n < this.items.Length; ++n)
                {
                    if (this.items[n].Key == key)
                    {
                        this.items[n].Checked = true;
                        return;
                    }
                }
            }

            #endregion Local Helpers

        }
        /// <summary>
        /// Single-choice list of Modbus data types whose choices depend on the row.
        /// PrepareForFormat puts in the set allowed for the row's first register, and the value is
        /// an edbDataTypeCode.
        /// </summary>
        private class DictionaryMasterDataType : ADeviceDictionary
        {
            #region Private Data

            DictionaryItem[] optionBit1;
            DictionaryItem[] optionBit16;
            DictionaryItem[] optionBit32;
            DictionaryItem[] optionIEEE745;
            DictionaryItem[] optionM32;

            #endregion Private Data

            public DictionaryMasterDataType(IDeviceApplication pIApp): base(pIApp, false)
            {
                // Each register base type has its own set of allowed Modbus data types.
                // PrepareForFormat picks one set per row. The keys are the edbDataTypeCode numbers
                // stored for each type.
                optionBit1 = new DictionaryItem[1];
                optionBit16 = new DictionaryItem[2];
                optionBit32 = new DictionaryItem[2];
                optionIEEE745 = new DictionaryItem[1];
                optionM32 = new DictionaryItem[5];
                optionBit1[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Bit0, iApp), (int)edbDataTypeCode.Bit0);
                optionBit16[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp), (int)edbDataTypeCode.UInt16);
                optionBit16[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp), (int)edbDataTypeCode.Int16);
                optionBit32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp), (int)edbDataTypeCode.Int32);
                optionBit32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp), (int)edbDataTypeCode.UInt32);
                optionIEEE745[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp),   (int)edbDataTypeCode.Float);
                optionM32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt16, iApp), (int)edbDataTypeCode.UInt16);
                optionM32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int16, iApp), (int)edbDataTypeCode.Int16);
                optionM32[2] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.UInt32, iApp), (int)edbDataTypeCode.UInt32);
                optionM32[3] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Int32, iApp), (int)edbDataTypeCode.Int32);
                optionM32[4] = new DictionaryItem(this, Language.EnumGetValue(typeof(edbDataTypeCode), edbDataTypeCode.Float, iApp),   (int)edbDataTypeCode.Float);

                // XRef(null) reapplies the localized names and marks the list dirty. The bit list
                // is then the default until a row selects another set.
                XRef(null);
                this.items = optionBit1;
            }
            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }

            /// <summary>Tells the dictionary to utilize firmware flags and/or reference other sections.</summary>
            /// <param name="pIObj">The pindeviceobject.</param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Only a global refresh reads the names again from Language.EnumGetValue; a change
                // in any section leaves the lists untouched.
                if (pIObj == null)
                {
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

            /// <summary>Sets the value.</summary>
            /// <param name="obj">The object.</param>
            public override void SetValue(object obj)
            {
                // Falls back to the bit list when no set was chosen. A value that is not in the
                // current set leaves nothing checked.
                int search = Convert.ToInt32(obj);
                if (items == null)
                    items = optionBit1;

                for (int i = 0; i < items.Length; ++i)
                {
                    items[i].Checked = (search == items[i].Key);
                }
            }

            /// <summary>Gets the selected value.</summary>
            /// <returns></returns>
            public override object GetValue()
            {
                // Returns the checked type, or the first type of the current set when nothing is
                // checked. For example, the 16-bit set returns UInt16 by default.
                if (items == null)
                    items = optionBit1;
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].Checked)
                        return (edbDataTypeCode)items[i].Key;

                return (edbDataTypeCode)items[0].Key;
            }

            /// <summary>Formats the specified object.</summary>
            /// <param name="obj">The object.</param>
            /// <returns></returns>
            public override string Format(object obj)
            {
                int search = Convert.ToInt32(obj);
                return _formatSingleton(search);
            }


            /// <summary>
            /// Gives the list the bit set on first display and marks it dirty so it is drawn.
            /// </summary>
            public override bool PrepareForDisplay(object obj)
            {
                if (items == null)
                {
                    items = optionBit1;
                    isDirty = true;
                }
                return base.PrepareForDisplay(obj);
            }

            /// <summary>
            /// The row seen by the last PrepareForFormat, or null when that row was not an
            /// IModbusControl.
            /// </summary>
            IModbusControl localRow = null;
            public override void PrepareForFormat(object row, object value)
            {
                localRow = row as IModbusControl;
                if (localRow != null)
                {
                    DictionaryItem[] del = null;
                    // The set follows the base type of the row's first register. bool gives the
                    // bit list, float the single Float entry, and uint the 32-bit pair. ushort
                    // gives the five-entry list under Modicon32 and the 16-bit pair otherwise. Any
                    // other base type keeps the current list.
                    ProtocolCategories.Item pItem = ProtocolCategories.GetCategoryItem(localRow.Protocol, localRow.FirstRegister);
                    if (pItem.BaseType == typeof(bool))
                        del = optionBit1;
                    else if (pItem.BaseType == typeof(float))
                        del = optionIEEE745;
                    else if (pItem.BaseType == typeof(uint))
                        del = optionBit32;
                    else if (pItem.BaseType == typeof(ushort))
                    {
                        if (localRow.Protocol == edbProtocolType.Modicon32)
                            del = optionM32;
                        else
                            del = optionBit16;
                    }
                    if (del != null)
                    {
                        // Only tell it to refresh if the list is different, i.e. don't close if they try to submit
                        // a ushort into a field which already had an U32 format attached.
                        if (del != this.items)
                        {
                            this.items = del;
                            this.isDirty = true;
                        }
                    }
                }
            }
            #endregion
        }
        private partial class DictionaryCalEntrySelect : ADeviceDictionary
        {
            /// <summary>The group, sorted by analysis,
            /// Each analysis has component items listed in the same order as the peak tables
            /// Master LayLabel - each analysis
            ///		Cal Entry: Wizard
            ///		Cal Entry: S1
            ///		Cal Entry: S2
            /// </summary>
            List<analysisStreamGroup> groups = new List<analysisStreamGroup>();

            /// <summary>
            /// Starts with no items. XRef builds one group per analysis, and each row's
            /// PrepareForDisplay or PrepareForFormat calls _getList to choose that row's list.
            /// </summary>
            public DictionaryCalEntrySelect(IDeviceApplication pIApp) : base(pIApp, false) { }

            #region IDeviceDictionary interface

            public override bool IsAppDictionary { get { return true; } }

            /// <summary>Tells the dictionary to utilize firmware flags and/or reference other sections.</summary>
            /// <param name="pIObj">The pindeviceobject.</param> 
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilds on a global refresh, on a change to the analyses or calibration tables,
                // or on a DTUInt64 field change in the streams section.
                if (pIObj == null ||
                    pIObj.Section.SectionID == SectionCode.Setup_Analyses ||
                     pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables ||
                    (pIObj is DTUInt64 && pIObj.Section.SectionID == SectionCode.Setup_Streams))
                {
                    IHybridAnalyses anList = this.iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                    IProductStreams pStrms = this.iApp[SectionCode.Setup_Streams] as IProductStreams;
                    IHybridMoleComponentCalTables calTables = this.iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    // Clearing first keeps one group per analysis, in the order of the analysis
                    // list, across repeated refreshes.
                    groups.Clear();
                    for(int i=0;i<anList.Array.Count;++i)
                    {
                        analysisStreamGroup grp = new analysisStreamGroup(this, anList.Array[i], pStrms, calTables);
                        groups.Add(grp);
                    }
                        
                   isDirty = true;
                }
            }
            public override void SetValue(object obj)
            {
               SetItemsListCheck(Convert.ToInt32(obj));
            }

            /// <summary>
            /// Returns the first checked key as a byte, or 0xFF when nothing is checked or there is
            /// no list.
            /// </summary>
            public override object GetValue()
            {
                if (items != null)
                {
                    for (int i = 0; i < items.Length; ++i)
                        if (items[i].Checked)
                            return (byte)items[i].Key;
                }
                return (byte)0xFF;
            }

            /// <summary>
            /// A key with no match, or no list at all, shows the fixed text from Language.Name(622)
            /// instead of a name.
            /// </summary>
            public override string Format(object obj)
            {
                int nSearch = Convert.ToInt32(obj);
                if (items != null)
                {
                    for (int i = 0; i < items.Length; ++i)
                        if (items[i].Key == nSearch)
                            return items[i].Name;
                }
                return Language.Name(622);
            }

            #endregion IDeviceDictionary interface

            /// <summary>
            /// Loads the list for the row, as an IHybridCalTableIndex, before it is shown, so the
            /// choices match that row.
            /// </summary>
            public override bool PrepareForDisplay(object row)
            {
                _getList(row as IHybridCalTableIndex);
               return base.PrepareForDisplay(row);
            }
            /// <summary>
            /// Loads the same row-specific list before a value is formatted, so Format searches
            /// that row's entries.
            /// </summary>
            public override void PrepareForFormat(object row, object value)
            {
                _getList(row as IHybridCalTableIndex);
            }
        }
    }
}
