/*
 * Supplies property-grid converters that show a drop-down of names for a numeric property and
 * translate between a chosen name and its byte value. LanguageConverter holds the shared logic:
 * GetStandardValues, ConvertFrom and ConvertTo all call the virtual _getList, and a name's
 * position in that list is the stored number. Subclasses change only the list, taking it either
 * from localized enum values or from the device application reached through the GeneratorWrapper
 * being edited. DONameConverter and DINameConverter instead map each name to its output's or
 * input's Ordinal.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes.DeviceEvents;

namespace Mibedor.ICE.Desktop.UITypeEditors {
  public class LanguageConverter : StringConverter {
    /// <summary>
    /// Subclasses override this to supply the names. Null means no list is available:
    /// GetStandardValues then falls back to the base collection, every name converts to 0 and every
    /// number converts to the fallback name.
    /// </summary>
    public virtual string[] _getList(ITypeDescriptorContext context) {
      return null;
    }
    /// <summary>
    /// Returning true here and from GetStandardValuesExclusive makes the grid offer a closed
    /// drop-down limited to the listed names.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      string[] list = _getList(context);
      return (list != null ? new StandardValuesCollection(list) : base.GetStandardValues(context));
    }
    /// <summary>
    /// Any value type or a string is accepted, so both enum and integer properties reach
    /// Convert.ToInt32 in ConvertFrom and ConvertTo.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
      return (sourceType.IsValueType || sourceType.Equals(typeof(string)));
    }
    public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
      return (destinationType.IsValueType || destinationType.Equals(typeof(string)));
    }
    /// <summary>
    /// The direction depends on the value's type: a string becomes the byte index of that name, and
    /// anything else is read as an integer and becomes its name. With the list {"Off","On"}, "On"
    /// gives 1 and 0 gives "Off".
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value) {
      if (value is string) return _toByte((string)value,context);
      return _toString(Convert.ToInt32(value),context);
    }
    /// <summary>
    /// A string going to string is returned unchanged. A string going to a value type is first
    /// turned into its index, and a number is first turned into its name; Convert.ChangeType then
    /// converts the result to the destination type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
      if (value is string) {
        if (destinationType.Equals(typeof(string))) return value;
        return Convert.ChangeType(_toByte((string)value,context),destinationType);
      }
      return Convert.ChangeType(_toString(Convert.ToInt32(value),context),destinationType);
    }
    /// <summary>
    /// Linear search by exact, case-sensitive string equality, where the first match wins. A name
    /// that is not in the list returns 0, the same result as the first entry.
    /// </summary>
    private byte _toByte(string value,ITypeDescriptorContext context) {
      string[] list = _getList(context);
      if (list != null) {
        for (int n=0; n < list.Length; n++) 
          if (list[n] == value) return (byte)n;
      }
      return 0;
    }
    /// <summary>
    /// An index outside 0..Length-1, including a negative one, or a missing list yields the
    /// localized fallback text from Language.Name instead of throwing.
    /// </summary>
    private string _toString(int value,ITypeDescriptorContext context) {
      string[] list = _getList(context);
      if (list != null && value >= 0 && value < list.Length) return list[value];
      return Language.Name(244,null,DeviceContext.Generic);
    }
  };

  /// <summary>
  /// Enum-backed lists come from Language.EnumGetValues, so the stored byte is the position of the
  /// localized enum name in that array.
  /// </summary>
  public class DeviceScheduleConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      return Language.EnumGetValues(typeof(Mibedor.ICE.Types.Classes.DeviceEvents.edbSchedule),null);
    }
  };
  public class DeviceDOWConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      return Language.EnumGetValues(typeof(edbDeviceDayOfWeek),null);
    }
  };
  public class DeviceDOMConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      return Language.EnumGetValues(typeof(edbDeviceDayOfMonth),null);
    }
  };
  public class DIOStateNameConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      return Language.EnumGetValues(typeof(edbAlarmSenseMode),null);
    }
  };
  public class AlarmEventTypeConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      return Language.EnumGetValues(typeof(edbAlarmEventMode),null);
    }
  };
  public class ProcessStreamConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      // Without a context, or when the edited object is not a GeneratorWrapper, null is returned
      // and the base standard values are used. Names follow the application's stream order, so
      // stream n is stored as n.
      if (context == null) return null;
      if (context.Instance is GeneratorWrapper) {
        IDeviceApplication app = ((GeneratorWrapper)context.Instance).evt.Section.App;
        string[] names = new string[app.StreamCount];
        for (int n=0; n < names.Length; n++) {
          IProductStream stream = app.GetStream(n);
          names[n] = stream.ObjectName;
        }
        return names;
      }
      return null;
    }
  };
  public class AnalysisNameConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      if (context == null) return null;
      if (context.Instance is GeneratorWrapper) {
        IDeviceApplication app = ((GeneratorWrapper)context.Instance).evt.Section.App;
        // The analyses section is looked up by its SectionCode. If the application has none, or it
        // is not an IHybridAnalyses, no list is supplied.
        IHybridAnalyses analyses = app[SectionCode.Setup_Analyses] as IHybridAnalyses;
        if (analyses != null) {
          string[] names = new string[analyses.Array.Count];
          for (int n=0; n < names.Length; n++) names[n] = analyses.Array[n].ObjectName;
          return names;
        }
      }
      return null;
    }
  };
  /// <summary>
  /// ConvertTo is overridden with the same body as the base because the base method binds to
  /// LanguageConverter's private _toByte and _toString, which map by list position. Here the calls
  /// bind to this class's private methods, which map by Ordinal.
  /// </summary>
  public class DONameConverter : LanguageConverter {
    /// <summary>
    /// Unlike the base, every value is treated as a name through ToString, so a number passed here
    /// is looked up as text.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value) {
      return _toByte(value.ToString(),context);
    }
    public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
      if (value is string) {
        if (destinationType.Equals(typeof(string))) return value;
        return Convert.ChangeType(_toByte((string)value,context),destinationType);
      }
      return Convert.ChangeType(_toString(Convert.ToInt32(value),context),destinationType);
    }
    public override string[] _getList(ITypeDescriptorContext context) {
      if (context == null) return null;
      if (context.Instance is GeneratorWrapper) {
        IDiscreteOuts outs = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
        // An empty output collection gives null rather than an empty array, so the base standard
        // values are used.
        if (outs != null && outs.DiscreteOutputs.Count > 0) {
          string[] names = new string[outs.DiscreteOutputs.Count];
          for (int n=0; n < names.Length; n++) names[n] = outs.DiscreteOutputs[n].ObjectName;
          return names;
        }
      }
      return null;
    }
    /// <summary>
    /// Assumes the context instance is a GeneratorWrapper. A missing discrete-output section or an
    /// unknown name maps to 0.
    /// </summary>
    private static byte _toByte(string value,ITypeDescriptorContext context) {
      IDiscreteOuts outs = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
      for (int n=0; outs != null && n < outs.DiscreteOutputs.Count; n++)
        if (outs.DiscreteOutputs[n].ObjectName == value) return (byte)outs.DiscreteOutputs[n].Ordinal;
      return 0;
    }
    /// <summary>
    /// Example: outputs "Pump" with Ordinal 2 and "Fan" with Ordinal 5 map 5 to "Fan". An ordinal
    /// with no matching output gives the fallback name.
    /// </summary>
    private string _toString(int value,ITypeDescriptorContext context) {
      IDiscreteOuts outs = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
      for (int n=0; outs != null && n < outs.DiscreteOutputs.Count; n++)
        if (outs.DiscreteOutputs[n].Ordinal == value) return outs.DiscreteOutputs[n].ObjectName;
      return Language.Name(244,null,DeviceContext.Generic);
    }
  };
  /// <summary>
  /// Has the same shape as LanguageConverter but derives straight from StringConverter. The list is
  /// built inline in GetStandardValues from the discrete-input section, and the conversions match
  /// names against each input's Ordinal.
  /// </summary>
  public class DINameConverter : StringConverter {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return true;
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
      return true;
    }
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      string[] list = null;
      if (context != null && context.Instance is GeneratorWrapper) {
        IDiscreteIns ins = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
        if (ins != null && ins.DiscreteInputs.Count > 0) {
          list = new string[ins.DiscreteInputs.Count];
          for (int n=0; n < list.Length; n++) list[n] = ins.DiscreteInputs[n].ObjectName;
        }
      }
      return (list != null ? new StandardValuesCollection(list) : base.GetStandardValues(context));
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
      return (sourceType.IsValueType || sourceType.Equals(typeof(string)));
    }
    public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
      return (destinationType.IsValueType || destinationType.Equals(typeof(string)));
    }
    public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value) {
      if (value is string) return _toByte((string)value,context);
      return _toString(Convert.ToInt32(value),context);
    }
    public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
      if (value is string) {
        if (destinationType.Equals(typeof(string))) return value;
        return Convert.ChangeType(_toByte((string)value,context),destinationType);
      }
      return Convert.ChangeType(_toString(Convert.ToInt32(value),context),destinationType);
    }
    /// <summary>
    /// Requires context.Instance to be a GeneratorWrapper, because the cast is unguarded. An
    /// unknown name or a missing input section gives 0.
    /// </summary>
    private byte _toByte(string value,ITypeDescriptorContext context) {
      IDiscreteIns ins = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
      if (ins != null) {
        for (int n=0; n < ins.DiscreteInputs.Count; n++) 
          if (ins.DiscreteInputs[n].ObjectName == value) return (byte)ins.DiscreteInputs[n].Ordinal;
      }
      return 0;
    }
    private string _toString(int value,ITypeDescriptorContext context) {
      IDiscreteIns ins = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
      if (ins != null) {
        for (int n=0; n < ins.DiscreteInputs.Count; n++) 
          if (ins.DiscreteInputs[n].Ordinal == value) return ins.DiscreteInputs[n].ObjectName;
      }
      return Language.Name(244,null,DeviceContext.Generic);
    }
  };
  public class AlarmNameConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      if (context == null) return null;
      if (context.Instance is GeneratorWrapper) {
        IAlarms alarms = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Alarms] as IAlarms;
        // Display names come from each setup's ToString, so the stored value is the setup's
        // position in AlarmSetups.
        if (alarms != null && alarms.AlarmSetups.Length > 0) {
          string[] names = new string[alarms.AlarmSetups.Count];
          for (int n=0; n < names.Length; n++) names[n] = alarms.AlarmSetups[n].ToString();
          return names;
        }
      }
      return null;
    }
  };
  public class SensorNameConverter : LanguageConverter {
    public override string[] _getList(ITypeDescriptorContext context) {
      if (context == null) return null;
      if (context.Instance is GeneratorWrapper) {
        // Follows the same pattern as AlarmNameConverter for the analog-input section: the stored
        // byte is an input's position in AnalogInputs, and its text comes from ToString.
        IAnalogIns ins = ((GeneratorWrapper)context.Instance).evt.Section.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
        if (ins != null && ins.AnalogInputs.Length > 0) {
          string[] names = new string[ins.AnalogInputs.Count];
          for (int n=0; n < names.Length; n++) names[n] = ins.AnalogInputs[n].ToString();
          return names;
        }
      }
      return null;
    }
  };
}
