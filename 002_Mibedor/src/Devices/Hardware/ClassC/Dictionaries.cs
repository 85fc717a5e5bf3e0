using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// Single-choice list of analysis event codes (dictionary 0 of the ClassC applications). Only
    /// the codes in the map are offered; exactly one item is checked.
    /// </summary>
    class DictionaryAnalysisEvents : ADeviceDictionary
    {
        public override bool IsAppDictionary { get { return false; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                for (int i = 0; i < items.Length; i += 1)
                    items[i].Name = Language.EnumGetValue(typeof(edbAnalysisEventCode), (edbAnalysisEventCode)(byte)items[i].Key, iApp);
                isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int i = 0; i < items.Length; i += 1)
                items[i].Checked = items[i].Key == key;
        }

        public override object GetValue()
        {
            // With nothing checked the first item's code is returned.
            int key = items[0].Key;
            for (int i = 0; i < items.Length; i += 1)
                if (items[i].Checked)
                {
                    key = items[i].Key;
                    break;
                }
            return Convert.ToByte(key);
        }

        public override string Format(object obj) { return _formatSingleton(Convert.ToInt32(obj)); }

        /// <summary>
        /// Every analysis event code below INVALID.
        /// </summary>
        public DictionaryAnalysisEvents(IDeviceApplication pIApp)
            : this(pIApp, 0)
        {
        }

        public DictionaryAnalysisEvents(IDeviceApplication pIApp, int defaultCode)
            : this(pIApp, _codesBelow(edbAnalysisEventCode.INVALID), defaultCode)
        {
        }

        protected DictionaryAnalysisEvents(IDeviceApplication pIApp, int[] vMap, int defaultCode)
            : base(pIApp, false)
        {
            string[] names = Language.EnumGetValues(typeof(edbAnalysisEventCode), pIApp);
            Array codes = Enum.GetValues(typeof(edbAnalysisEventCode));
            List<DictionaryItem> list = new List<DictionaryItem>();
            for (int i = 0; i < names.Length; i += 1)
            {
                int code = Convert.ToInt32(codes.GetValue(i));
                if (Array.IndexOf(vMap, code) >= 0)
                {
                    list.Add(new DictionaryItem(this, names[i], code));
                    list[list.Count - 1].Checked = code == defaultCode;
                }
            }
            items = list.ToArray();
            isDirty = true;
        }

        protected static int[] _codesBelow(edbAnalysisEventCode limit)
        {
            List<int> codes = new List<int>();
            foreach (edbAnalysisEventCode code in Enum.GetValues(typeof(edbAnalysisEventCode)))
                if (code < limit)
                    codes.Add((int)code);
            return codes.ToArray();
        }
    }

    /// <summary>
    /// Analysis events of the GC firmware 8.2.3: the codes up to the slope detectors.
    /// </summary>
    class DictionaryAnalysisEventsV1 : DictionaryAnalysisEvents
    {
        public DictionaryAnalysisEventsV1(IDeviceApplication pIApp, int defaultCode)
            : base(pIApp, _codesBelow(edbAnalysisEventCode.Slope_Det_7), defaultCode)
        {
        }
    }

    /// <summary>
    /// Analysis events of the later GC firmware: V1 plus the slope detectors.
    /// </summary>
    class DictionaryAnalysisEventsV2 : DictionaryAnalysisEvents
    {
        public DictionaryAnalysisEventsV2(IDeviceApplication pIApp, int defaultCode)
            : base(pIApp, _codesBelow(edbAnalysisEventCode.INVALID), defaultCode)
        {
        }
    }

    /// <summary>
    /// Single-choice list of the analog output modes (dictionary 1).
    /// </summary>
    class DictionaryAnalogOutputOptions : ADeviceDictionary
    {
        public override bool IsAppDictionary { get { return false; } }

        public DictionaryAnalogOutputOptions(IDeviceApplication pIApp)
            : base(pIApp, false)
        {
            XRef(null);
        }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                string[] names = Language.EnumGetValues(typeof(edbAOTrackMode), iApp);
                Array codes = Enum.GetValues(typeof(edbAOTrackMode));
                List<DictionaryItem> list = new List<DictionaryItem>();
                for (int i = 0; i < names.Length; i += 1)
                    list.Add(new DictionaryItem(this, names[i], Convert.ToInt32(codes.GetValue(i))));
                items = list.ToArray();
                isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            int key = Convert.ToInt32(obj);
            for (int i = 0; i < items.Length; i += 1)
                items[i].Checked = items[i].Key == key;
        }

        public override object GetValue()
        {
            for (int i = 0; i < items.Length; i += 1)
                if (items[i].Checked)
                    return (edbAOTrackMode)items[i].Key;
            return edbAOTrackMode.Disabled;
        }

        public override string Format(object obj) { return _formatSingleton(Convert.ToInt32(obj)); }
    }

    /// <summary>
    /// Multiple-choice list of the monitored events (dictionary 2), set and read as an array of
    /// TrapOnly entries.
    /// </summary>
    class DictionaryEventsTrapOnly : ADeviceDictionary
    {
        private DeviceEvents.TrapOnly[] myList;
        private int totalListCount;

        public DictionaryEventsTrapOnly(IDeviceApplication pIApp)
            : base(pIApp, true)
        {
            XRef(null);
        }

        public override bool IsAppDictionary { get { return true; } }

        public override void XRef(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
            {
                List<DictionaryItem> list = new List<DictionaryItem>();
                IMonitoredEvents iME = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                totalListCount = 0;
                if (iME != null)
                {
                    totalListCount = iME.Array.Count;
                    // The key is the event's position in the monitored-event array.
                    for (int i = 0; i < iME.Array.Count; ++i)
                        list.Add(new DictionaryItem(this, iME.Array[i].ToString(), i));
                }
                items = list.ToArray();
                isDirty = true;
            }
        }

        public override void SetValue(object obj)
        {
            if (obj is DeviceEvents.TrapOnly[])
            {
                myList = obj as DeviceEvents.TrapOnly[];
                if (items != null)
                {
                    _clear();
                    for (int i = 0; i < myList.Length; ++i)
                        for (int j = 0; j < items.Length; ++j)
                            if (items[j].Key == myList[i].EventIndex)
                            {
                                items[j].Checked = true;
                                break;
                            }
                }
            }
        }

        public override object GetValue()
        {
            if (myList != null)
            {
                int n = 0;
                for (int i = 0; i < items.Length && n < myList.Length; ++i)
                {
                    if (items[i].Checked)
                    {
                        myList[n].EventIndex = Convert.ToByte(items[i].Key);
                        myList[n].Secondary = 0;
                        ++n;
                    }
                }
                // Unused slots carry the firmware's unused-event marker 0xFF.
                for (; n < myList.Length; ++n)
                {
                    myList[n].EventIndex = 0xFF;
                    myList[n].Secondary = 0;
                }
            }
            return myList;
        }

        public override string Format(object obj)
        {
            if (obj is DeviceEvents.TrapOnly[])
            {
                DeviceEvents.TrapOnly[] oX = obj as DeviceEvents.TrapOnly[];
                int count = 0;
                for (int i = 0; i < oX.Length; ++i)
                    if (oX[i].EventIndex < totalListCount)
                        ++count;
                return _formatMulti(count);
            }
            return _formatMulti();
        }
    }
}
