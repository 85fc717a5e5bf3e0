using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// Single-choice list of analysis event codes (dictionary 0 of the ClassC applications): the
    /// ClassD list, offered with the code sets of the ClassC firmware.
    /// </summary>
    class DictionaryAnalysisEvents : ClassD.DictionaryAnalysisEvents
    {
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
            : base(pIApp, vMap, defaultCode)
        {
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
}
