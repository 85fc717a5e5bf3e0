/*
 * A single-choice dictionary of analysis-event codes. The constructor keeps only the enum values
 * listed in vMap, names them through Language, and checks the one equal to defaultCode. SetValue
 * checks only the matching key. GetValue returns the first checked key as a byte, or the first
 * item's key when none is checked. XRef with null refreshes the localized names.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Hardware.ClassD
{
	class DictionaryAnalysisEvents : ADeviceDictionary
	{
		public override bool IsAppDictionary { get { return false; } }

		public override void XRef(IDeviceObject pIObj)
		{
			if (pIObj == null)
			{
				for (int i = 0; i < items.Length; i += 1)
				{
					// Only the low 8 bits of the key select the enum value: a key of 0x105 becomes
					// 5.
					edbAnalysisEventCode code = (edbAnalysisEventCode)(byte)items[i].Key;
					items[i].Name = Language.EnumGetValue(typeof(edbAnalysisEventCode), code, iApp);
				}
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
			int key = items[0].Key;
			for (int i = 0; i < items.Length; i += 1) if (items[i].Checked)
				{
					key = items[i].Key;
					break;
				}
			// Convert.ToByte throws OverflowException for keys outside 0 to 255.
			return Convert.ToByte(key);
		}

		public override string Format(object obj) { return _formatSingleton(Convert.ToInt32(obj)); }

		public DictionaryAnalysisEvents(IDeviceApplication pIApp, int[] vMap, int defaultCode)
			: base(pIApp, false)
		{
			// names[i] is paired with codes[i], so EnumGetValues must list names in the same order
			// as Enum.GetValues.
			string[] names = Language.EnumGetValues(typeof(edbAnalysisEventCode), pIApp);
			Array codes = Enum.GetValues(typeof(edbAnalysisEventCode));
			List<DictionaryItem> list = new List<DictionaryItem>();

			for (int i = 0; i < names.Length; i += 1)
			{
				int code = Convert.ToInt32(codes.GetValue(i));
				bool found = false;
				for (int j = 0; j < vMap.Length; j += 1) if (vMap[j] == code)
					{
						found = true;
						break;
					}
				if (found)
				{
					list.Add(new DictionaryItem(this, names[i], code));
					list[list.Count - 1].Checked = code == defaultCode;
				}
			}
			items = list.ToArray();
			isDirty = true;
		}
	}
}
