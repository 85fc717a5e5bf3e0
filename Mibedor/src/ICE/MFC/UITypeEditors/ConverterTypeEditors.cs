/*
 * Supplies property-grid converters that show stored numbers as names from a fixed list.
 * LanguageConverter holds the shared logic: a subclass supplies the list through _getList, the
 * grid offers it as an exclusive drop-down, and a value is the position of its name in that list.
 * The lists come either from language tables for an enum or from objects in the device
 * application, reached through the GeneratorWrapper being edited. DONameConverter and
 * DINameConverter instead map through each output's or input's Ordinal, so the stored value need
 * not equal the list position.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Mibedor.Devices;
using static Mibedor.Devices.DeviceEvents;

using Util = Mibedor.Devices.Language;

namespace Mibedor.ICE.MFC.UITypeEditors
{
	/// <summary>
	/// Example with list {"A","B","C"}: "B" converts to 1, 2 converts to "C", 5 converts to the
	/// invalid-event name, and an unknown string converts to 0, the same as "A".
	/// </summary>
	public class LanguageConverter : StringConverter
	{
		/// <summary>
		/// Returning null, as here, makes GetStandardValues fall back to the base StringConverter
		/// values and makes every conversion give 0 or the invalid-event name.
		/// </summary>
		public virtual string[] _getList(ITypeDescriptorContext context)
		{
			return null;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// True limits the grid to the listed names, so free text is not offered as an entry.
		/// </summary>
		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[] list = _getList(context);
			return (list != null) ?
				new TypeConverter.StandardValuesCollection(list) :
				base.GetStandardValues(context);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Any value type is accepted; one that Convert.ToInt32 cannot handle throws later in
			// ConvertFrom.
			return (sourceType.IsValueType || sourceType.Equals(typeof(string)));
		}


		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType.IsValueType || destinationType.Equals(typeof(string)));
		}


		/// <summary>
		/// A string becomes its byte index and any other value becomes its name, so ConvertFrom can
		/// return either a byte or a string.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return _toByte(value as string, context);
			else
				return _toString(Convert.ToInt32(value), context);
		}

		/// <summary>
		/// A string bound for a string type passes through untouched; otherwise the string's index,
		/// or the number's name, is converted with Convert.ChangeType into destinationType.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				else
					return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			else return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		/// <summary>
		/// Linear search by exact, case-sensitive text; the first match wins when names repeat, and
		/// a position above 255 wraps when cast to byte.
		/// </summary>
		private byte _toByte(string value, ITypeDescriptorContext context)
		{
			string[] list = _getList(context);
			if (list != null)
			{
				for (int i = 0; i < list.Length; i++)
					if (list[i] == value)
						return (byte)i;
			}
			return 0;
		}

		private string _toString(int value, ITypeDescriptorContext context)
		{
			string[] list = _getList(context);
			// Negative or out-of-range numbers, and a null list, give the localized invalid-event
			// name rather than throwing.
			if (list != null && value >= 0 && value < list.Length)
				return list[value];
			else
                return Util.Name((int)edbDeviceObject.InvalidEventGen, null, DeviceContext.Hybrid);
		}
	}

	/// <summary>
	/// This and the next four converters differ only in the enum whose names Util.EnumGetValues
	/// supplies; the stored number is a position in that returned list.
	/// </summary>
	public class DeviceScheduleConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			return Util.EnumGetValues(typeof(edbSchedule), null);
		}
	}

	public class DeviceDOWConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			return Util.EnumGetValues(typeof(edbDeviceDayOfWeek), null);
		}
	}

	public class DeviceDOMConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			return Util.EnumGetValues(typeof(edbDeviceDayOfMonth), null);
		}
	}

	public class DIOStateNameConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			return Util.EnumGetValues(typeof(edbAlarmSenseMode), null);
		}
	}

	public class AlarmEventTypeConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			return Util.EnumGetValues(typeof(edbAlarmEventMode), null);
		}
	}

	public class ProcessStreamConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			string[] strArray = null;
			// Outside a GeneratorWrapper the list stays null and the base fallback applies;
			// inside, it holds one stream name for each index from 0 to StreamCount-1.
			if(context != null && context.Instance is GeneratorWrapper)
			{
				GeneratorWrapper gWrap = (GeneratorWrapper)context.Instance;
				IDeviceApplication app = gWrap.evt.Section.App;

				strArray = new string[app.StreamCount];
				for (int i = 0; i < strArray.Length; i++)
				{
					IProductStream ps = app.GetStream(i);
					strArray[i] = ps.ObjectName;
				}
			}

			return strArray;
		}
	}

	public class AnalysisNameConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				if (context.Instance is GeneratorWrapper)
				{
					GeneratorWrapper gWrap = (GeneratorWrapper)context.Instance;
					IDeviceApplication app = gWrap.evt.Section.App;
					// A missing analyses section, or one of another type, makes the as-cast null,
					// and the method returns null.
					IHybridAnalyses anList = app[SectionCode.Setup_Analyses] as IHybridAnalyses;
					if (anList != null)
					{
						string[] strArray = new string[anList.Array.Count];
						for (int i = 0; i < strArray.Length; i++)
							strArray[i] = anList.Array[i].ObjectName;
						return strArray;
					}
				}
			}
			return null;
		}
	}

	public class DONameConverter : LanguageConverter
	{
		/// <summary>
		/// Unlike the base, every input is turned into text first, so a number arrives as its
		/// digits and is looked up as a name, usually giving 0.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return _toByte(value.ToString(), context);
		}

		/// <summary>
		/// Repeated from the base so the calls below reach this class's Ordinal-based _toByte and
		/// _toString; the base versions are private and map by list position instead.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				else
					return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			else return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		public override string[] _getList(ITypeDescriptorContext context)
		{
			if(context != null)
			{
				if(context.Instance is GeneratorWrapper)
				{
					GeneratorWrapper gWrap = (GeneratorWrapper)context.Instance;
					IDiscreteOuts dOuts = gWrap.evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
					// An empty output list also returns null, so the drop-down falls back to the
					// base values.
					if (dOuts != null && dOuts.DiscreteOutputs.Count > 0)
					{
						string[] strArray = new string[dOuts.DiscreteOutputs.Count];

						for (int i = 0; i < strArray.Length; i++)
							strArray[i] = dOuts.DiscreteOutputs[i].ObjectName;

						return strArray;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Requires context.Instance to be a GeneratorWrapper, or the cast throws. A missing
		/// discrete-output section or an unknown name gives 0.
		/// </summary>
		private static byte _toByte(string value, ITypeDescriptorContext context)
		{
			IDiscreteOuts dOuts = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
			for (int i = 0; dOuts != null && i < dOuts.DiscreteOutputs.Count; i++)
				if (dOuts.DiscreteOutputs[i].ObjectName == value)
					return (byte)(dOuts.DiscreteOutputs[i].Ordinal);

			return 0;
		}

		private string _toString(int value, ITypeDescriptorContext context)
		{
			// Same cast requirement as _toByte. The number is matched against Ordinal, not
			// position; with no match, or no discrete-output section, the invalid-event name is
			// returned.
			IDiscreteOuts dOuts = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
			for (int i = 0; dOuts != null && i < dOuts.DiscreteOutputs.Count; i++)
				if (dOuts.DiscreteOutputs[i].Ordinal == value)
					return dOuts.DiscreteOutputs[i].ObjectName;

            return Util.Name((int)edbDeviceObject.InvalidEventGen, null, DeviceContext.Hybrid);
		}
	}

	/// <summary>
	/// Does for discrete inputs what DONameConverter does for outputs, but derives from
	/// StringConverter directly and carries its own list and conversion logic.
	/// </summary>
	public class DINameConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[] strArray = null;
			
			if (context != null && context.Instance is GeneratorWrapper)
			{
				GeneratorWrapper gWrap = (GeneratorWrapper)context.Instance;
				IDiscreteIns dIns = gWrap.evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				if (dIns != null && dIns.DiscreteInputs.Count > 0)
				{
					strArray = new string[dIns.DiscreteInputs.Count];

					for (int i = 0; i < strArray.Length; i++)
						strArray[i] = dIns.DiscreteInputs[i].ObjectName;
				}
			}

			// With no GeneratorWrapper or no inputs, the base values are offered instead.
			return (strArray != null) ? new TypeConverter.StandardValuesCollection(strArray) : base.GetStandardValues(context);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (sourceType.IsValueType || sourceType.Equals(typeof(string)));
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType.IsValueType || destinationType.Equals(typeof(string)));
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return _toByte(value as string, context);
			else
				return _toString(Convert.ToInt32(value), context);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				else
					return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			else return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		private byte _toByte(string value, ITypeDescriptorContext context)
		{
			// Requires context.Instance to be a GeneratorWrapper, or the cast throws; a missing
			// input section or an unknown name gives 0.
			IDiscreteIns dIns = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
			if (dIns != null)
			{
				for (int i = 0; i < dIns.DiscreteInputs.Count; i++)
					if (dIns.DiscreteInputs[i].ObjectName == value)
						return (byte)(dIns.DiscreteInputs[i].Ordinal);
			}

			return 0;
		}

		private string _toString(int value, ITypeDescriptorContext context)
		{
			IDiscreteIns dIns = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
			if (dIns != null)
			{
				for (int i = 0; i < dIns.DiscreteInputs.Count; i++)
					if (dIns.DiscreteInputs[i].Ordinal == value)
						return dIns.DiscreteInputs[i].ObjectName;
			}

            return Util.Name((int)edbDeviceObject.InvalidEventGen, null, DeviceContext.Hybrid);
		}
	}

	public class AlarmNameConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				if (context.Instance is GeneratorWrapper)
				{
					GeneratorWrapper gWrap = (GeneratorWrapper) context.Instance;
					IAlarms aLst = gWrap.evt.Section.App[SectionCode.Setup_Alarms] as IAlarms;
					// Each name is the alarm setup's ToString text, and a value is its position in
					// AlarmSetups, not an ordinal.
					if(aLst != null && aLst.AlarmSetups.Length > 0)
					{
						string[] strArray = new string[aLst.AlarmSetups.Count];
						for (int i = 0; i < strArray.Length; i++)
							strArray[i] = aLst.AlarmSetups[i].ToString();

						return strArray;
					}
				}
			}

			return null;
		}
	}

	public class SensorNameConverter : LanguageConverter
	{
		public override string[] _getList(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				if (context.Instance is GeneratorWrapper)
				{
					GeneratorWrapper gWrap = (GeneratorWrapper)context.Instance;
					IAnalogIns aIns = gWrap.evt.Section.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
					// Same pattern for analog inputs: the ToString text of each input, its
					// position as the value, and null when the section is missing or empty.
					if (aIns != null && aIns.AnalogInputs.Length > 0)
					{
						string[] strArray = new string[aIns.AnalogInputs.Count];
						for (int i = 0; i < strArray.Length; i++)
							strArray[i] = aIns.AnalogInputs[i].ToString();

						return strArray;
					}
				}
			}

			return null;
		}
	}

}
