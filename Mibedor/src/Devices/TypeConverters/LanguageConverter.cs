using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Globalization;

namespace Mibedor.Devices.TypeConverters
{
	/// <summary>
	/// This is the base for drop-down converters. A stored byte is the position of its text in the
	/// list that _getList returns, and subclasses supply that list.
	/// </summary>
	public class LanguageConverter : StringConverter 
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public virtual string[] _getList(ITypeDescriptorContext context)
		{
			// Null makes GetStandardValues fall back to the base, so no choices are offered.
			return null;
		}

		/// <summary>
		/// Return true if we use drop down box.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Limit drop down box for type to string value list.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			// The user can only pick from the listed choices.
			return true;
		}

		/// <summary>
		/// Return list of string values. If none, use default.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[] sa = _getList(context);
			if (sa != null)
				return new StandardValuesCollection(sa);
			return base.GetStandardValues(context);
		}
			
		/// <summary>
		/// Return true if convert from value or string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Any value type is accepted and later read through Convert.ToInt32.
			return sourceType.IsValueType || sourceType.Equals(typeof(string));
		}

		/// <summary>
		/// Return true if convert to value or string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType.IsValueType || destinationType.Equals(typeof(string));
		}

		/// <summary>
		/// Convert from string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object	ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Text is converted to its list position, and a number to its text. With a list of
			// {"Off","On"}, "On" gives 1 and 0 gives "Off".
			return value is string ? (object)_toByte(value as string, context) : _toString(Convert.ToInt32(value), context);
		}

		/// <summary>
		/// Convert to string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object	ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		/// <summary>
		/// Convert user input to value.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private byte		_toByte(string value, ITypeDescriptorContext context)
		{ 
			// The first matching entry wins. No match or no list gives 0, which cannot be told
			// apart from the first entry.
			string[] list = _getList(context);
			if (list != null)
				for (int i = 0; i < list.Length; i++)
					if (list[i] == value)
						return (byte)i;
			return 0;
		}

		/// <summary>
		/// Convert value to string.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private string		_toString(int value, ITypeDescriptorContext context)
		{
			string[] list = _getList(context);
			// A value outside the list, or no list at all, gives the shared placeholder text.
			if (list != null && value >= 0 && value < list.Length)
				return list[value];
			return Language.Name(244, null, DeviceContext.Hybrid);
		}
	}

	public class DeviceScheduleConverter : LanguageConverter
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			// A choice's position in this list is the byte that gets stored, so the order must
			// match the stored values.
			return Language.EnumGetValues(typeof(DeviceEvents.edbSchedule), null);
		}
	}

	public class DeviceDOWConverter : LanguageConverter
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			return Language.EnumGetValues(typeof(edbDeviceDayOfWeek), null);
		}
	}

	public class DeviceDOMConverter : LanguageConverter
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			return Language.EnumGetValues(typeof(edbDeviceDayOfMonth), null);
		}
	}

	public class DIOStateNameConverter : LanguageConverter
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			return Language.EnumGetValues(typeof(edbDiscreteState), null);
		}
	}

	public class AlarmEventTypeConverter : LanguageConverter
	{
		/// <summary>
		/// Build language based on type of context.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			return Language.EnumGetValues(typeof(edbAlarmEventMode), null);
		}
	}

	public class ProcessStreamConverter : LanguageConverter 
	{
		/// <summary>
		/// List production streams.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			string[]	names = null;
			// Outside a GeneratorWrapper the list is null. No choices are shown, and conversions
			// fall back to 0 or the placeholder.
			if (context != null && context.Instance is DeviceEvents.GeneratorWrapper)
			{
				// The stream's index is the stored value.
				IDeviceApplication app = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App;
				names = new string[app.StreamCount];
				for (int i = 0; i < names.Length; i++)
				{
					IProductStream stream = app.GetStream(i);
					names[i] = stream.ObjectName;
				}
			}
			return names;
		}
	}

	public class AnalysisNameConverter : LanguageConverter 
	{
		/// <summary>
		/// List analysis channels.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			string[]	names = null;

			if (context != null)
			{
				if (context.Instance is DeviceEvents.GeneratorWrapper)
				{
					IDeviceApplication app = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App;
					// Without an analyses section the list stays null.
					IHybridAnalyses	ha = app[SectionCode.Setup_Analyses] as IHybridAnalyses;
					if (ha != null)
					{
						names = new string[ha.Array.Count];
						for (int i = 0; i < names.Length; i++)
							names[i] = ha.Array[i].ObjectName;
					}
				}
			}
			return names;
		}
	}

	/// <summary>
	/// This converter stores each output's Ordinal, not its list position. Its helpers are private
	/// and cannot override the base ones, so ConvertFrom and ConvertTo are redefined here to reach
	/// them.
	/// </summary>
	public class DONameConverter : LanguageConverter 
	{
		/// <summary>
		/// Convert from string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object		ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Every value is matched by its text against output names. A raw number such as 3
			// becomes "3" and gives 0 unless an output has that name.
			return _toByte(value.ToString(), context);
		}

		/// <summary>
		/// Convert to string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object	ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		/// <summary>
		/// List discrete outputs.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override string[]	_getList(ITypeDescriptorContext context)
		{
			string[]	names = null;

			if (context != null)
			{
				if (context.Instance is DeviceEvents.GeneratorWrapper)
				{
					IDiscreteOuts	ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
					// An empty output collection gives a null list rather than an empty one.
					if (ha != null && ha.DiscreteOutputs.Count > 0)
					{
						names = new string[ha.DiscreteOutputs.Count];
						for (int i = 0; i < names.Length; i++)
							names[i] = ha.DiscreteOutputs[i].ObjectName;
					}
				}
			}
			return names;
		}

		/// <summary>
		/// Convert string to value.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private static byte		_toByte(string value, ITypeDescriptorContext context)
		{
			// There are no checks here, so context must carry a GeneratorWrapper whose application
			// has a discrete-output section.
			IDiscreteOuts	ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

			for (int i = 0; i < ha.DiscreteOutputs.Count; i++)
				if (ha.DiscreteOutputs[i].ObjectName == value)
					return (byte)ha.DiscreteOutputs[i].Ordinal;
			return 0;
		}

		/// <summary>
		/// Convert value to string.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private string		_toString(int value, ITypeDescriptorContext context)
		{
			IDiscreteOuts	ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

			for (int i = 0; i < ha.DiscreteOutputs.Count; i++)
				if (ha.DiscreteOutputs[i].Ordinal == value)
					return ha.DiscreteOutputs[i].ObjectName;
			return Language.Name(244, null, DeviceContext.Hybrid);
		}
	}

	/// <summary>
	/// This works like DONameConverter for discrete inputs: the stored value is the input's Ordinal
	/// and the list shows input names.
	/// </summary>
	public class DINameConverter : StringConverter 
	{
		/// <summary>
		/// Return true if we use drop down box.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Limit drop down box for type to string value list.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
		{
			return true;
		}

		/// <summary>
		/// Return list of string values. If none, use default.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[]	sa = null;

			if (context != null && context.Instance is DeviceEvents.GeneratorWrapper)
			{
				IDiscreteIns ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				if (ha != null && ha.DiscreteInputs.Count > 0)
				{
					sa = new string[ha.DiscreteInputs.Count];
					for (int i = 0; i < sa.Length; i++)
						sa[i] = ha.DiscreteInputs[i].ObjectName;
				}
			}

			// With no inputs, this falls back to the base StringConverter values.
			if (sa != null)
				return new StandardValuesCollection(sa);
			return base.GetStandardValues(context);
		}
			
		/// <summary>
		/// Return true if convert from value or string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType.IsValueType || sourceType.Equals(typeof(string));
		}

		/// <summary>
		/// Return true if convert to value or string.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType.IsValueType || destinationType.Equals(typeof(string));
		}

		/// <summary>
		/// Convert from string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object	ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return value is string ? (object)_toByte(value as string, context) : _toString(Convert.ToInt32(value), context);
		}

		/// <summary>
		/// Convert to string or value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object	ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string)
			{
				if (destinationType.Equals(typeof(string)))
					return value;
				return Convert.ChangeType(_toByte(value as string, context), destinationType);
			}
			return Convert.ChangeType(_toString(Convert.ToInt32(value), context), destinationType);
		}

		/// <summary>
		/// Convert user input to value.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private byte		_toByte(string value, ITypeDescriptorContext context)
		{ 
			if (context != null)
			{
				// Instance is cast without a type check, so a non-null context must carry a
				// GeneratorWrapper.
				IDiscreteIns ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				if (ha != null)
				{
					for (int i = 0; i < ha.DiscreteInputs.Count; i++)
						if (ha.DiscreteInputs[i].ObjectName == value)
							return (byte)ha.DiscreteInputs[i].Ordinal;
				}
			}
			return 0;
		}

		/// <summary>
		/// Convert value to string.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		private string		_toString(int value, ITypeDescriptorContext context)
		{
			if (context != null)
			{
				IDiscreteIns ha = ((DeviceEvents.GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
				if (ha != null)
				{
					for (int i = 0; i < ha.DiscreteInputs.Count; i++)
						if (ha.DiscreteInputs[i].Ordinal == value)
							return ha.DiscreteInputs[i].ObjectName;
				}
			}
			return Language.Name(244, null, DeviceContext.Hybrid);
		}
	}
}
