/*
 * Builds the option lists behind several setup values: timed analysis events, stream components,
 * analog-output control sources, trap-only events and master data types. Each is an
 * ADeviceDictionary subclass that fills its items array in XRef, then converts between those items
 * and a stored value in SetValue, GetValue and Format. XRef pulls names and flags from other
 * sections of the same IDeviceApplication: discrete outputs, the pivot table and system events. It
 * rebuilds only when given null or an object from the section it reads. The stored value differs
 * by dictionary: a single key, a 32-bit mask, or a trap array rewritten in place. An archived
 * analysis record constructor also splits a tick count into a timestamp and a sub-index.
 */
using System;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.MultiChannelChartRecorder;
using Mibedor.ICE.Utilities;

#pragma warning disable 67
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
  internal partial class Hybrid
  {

    #region ArchivedAnalysisData

    public partial class ArchivedAnalysisData : DeviceSection
    {
      #region Class Nested Classes
      private partial class adcRec : IADCRecord
      {
        /// <summary>
        /// Splits ticks into whole groups of 15, which are added to baseTime, and a remainder kept
        /// as the sub-index. For ticks 47 this gives timestamp baseTime + 3 and adcIndex 2, so
        /// adcIndex is always 0 to 14 and fits the byte cast.
        /// </summary>
        public adcRec (uint baseTime, uint ticks, int v1, int v2)
        {
          // In the default unchecked context, the uint addition wraps rather than throws when
          // baseTime is near uint.MaxValue.
          timestamp = baseTime + (ticks / 15u);
          adcIndex = (byte) (ticks % 15u);
          adc32_1 = v1;
          adc32_2 = v2;
        }
      }
      #endregion Class Nested Classes
    }
    #endregion ArchivedAnalysisData

    #region DictionaryTimedEvents

    /// <summary>
    /// Single-choice list of timed analysis events built from the static _timedEventCodes table.
    /// Entries tied to a discrete output appear only when that output is in use, and the stored
    /// value is the event code as a byte.
    /// </summary>
    private class DictionaryTimedEvents : ADeviceDictionary
    {
      #region Class Getters and Setters
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Properties</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.IsAppDictionary"/>
      public override bool IsAppDictionary { get { return true; } }
      #endregion Class Getters and Setters

      #region Class Constructors and Destructor
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Constructors and Destructor</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.ADeviceDictionary(IDeviceApplication, bool)"/>
      public DictionaryTimedEvents(IDeviceApplication pIApp, int defaultCode) : base (pIApp, false) { }
      #endregion Class Constructors and Destructor

      #region Class Methods
      //---------------------------------------------------------------------------------------------
      /// <summary>Class Methods</summary>
      //---------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.XRef(IDeviceObject)"/>
      public override void XRef(IDeviceObject pIObj)
      {
        // Rebuilds only for a null argument or an object from the discrete-output or analog-input
        // setup section, because output names and in-use flags come from there. Objects from any
        // other section leave items unchanged.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Discrete_Output || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input)
        {
          // Looked up once per rebuild; it is used only for table entries with a doIndex of zero
          // or more.
          IDiscreteOuts iOutDevice = this.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
          System.Collections.Generic.List<DictionaryItem> lis = new System.Collections.Generic.List<DictionaryItem>();
          // Walks the table in its declared order, so items keep that order and hold only the
          // entries that pass the filters below.
          for (int j = 0; j < _timedEventCodes.Length; j++)
          {
            // The dictionary key is the enum value cast to byte, which is also the form GetValue
            // returns.
            byte key = (byte)_timedEventCodes[j].code;
            // A negative doIndex marks an event not tied to a discrete output, and its text is the
            // localized enum caption.
            if (_timedEventCodes[j].doIndex < 0)
              lis.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbAnalysisEventCode), key, this.App), key));
            else
            {
              // An output-tied event whose output is not in use is left out entirely. The OFF and
              // ON entries for one output share a doIndex, so they appear or vanish together.
              bool used = iOutDevice.DiscreteOutputs.IsUsed(_timedEventCodes[j].doIndex);
              if (used)
              {
                // The enum name, not the localized text, decides the suffix: names ending in OFF
                // get " OFF" and all others get " ON". For RELAY_1_ON with doIndex 9, an output 9
                // named Pump gives the text "Pump ON".
                string name = Enum.GetName(typeof(edbAnalysisEventCode), _timedEventCodes[j].code);
                IDiscreteOut pObj = (IDiscreteOut)(iOutDevice.DiscreteOutputs.GetAbsItem(_timedEventCodes[j].doIndex));
                if (name.EndsWith("OFF"))
                  lis.Add(new DictionaryItem(this, pObj.Name + " OFF", key));
                else
                  lis.Add(new DictionaryItem(this, pObj.Name + " ON", key));
              }
            }
          }
          // Replaces the whole array, so any earlier checked state is gone until SetValue runs
          // again.
          items = lis.ToArray();
          isDirty = true;
        }
      }

      //// <seealso cref="ADeviceDictionary.SetValue(object)"/>
      public override void SetValue(object obj)
      {
        // Checks every item whose key equals the value and unchecks the rest. A value absent from
        // items, such as an event whose output is unused, leaves nothing checked.
        int intData = Convert.ToInt32(obj);
        for (int i = 0; i < items.Length; i++)
          items[i].Checked = (items[i].Key == intData);
      }

      //// <seealso cref="ADeviceDictionary.GetValue"/>
      public override object GetValue()
      {
        // Starts from the first item's key, so that value is returned when nothing is checked.
        // NONE is the first table entry and has no output, so after XRef it is always items[0].
        int key = items[0].Key;
        for (int i = 0; i < items.Length; i++)
          if (items[i].Checked)
          {
            key = items[i].Key;
            break;
          }
        // Keys came from byte casts in XRef, so converting back to byte stays in range.
        return Convert.ToByte(key);
      }

      //// <seealso cref="ADeviceDictionary.Format(object)"/>
      public override string Format(object obj)
      {
        return _formatSingleton(Convert.ToInt32(obj));
      }

      /// <summary>
      /// Returns the distinct first words of each code's caption, in table order, independent of
      /// any instance or output state. For example, if the captions for RELAY_1_OFF and RELAY_4_ON
      /// both start with "Relay", that word appears once, at the position where it first occurs.
      /// </summary>
      public static string[] GetEventOptions()
      {
        System.Collections.Generic.List<string> lis = new System.Collections.Generic.List<string>();
        for (int j = 0; j < _timedEventCodes.Length; j++)
        {
          // The caption comes from the enum member name, not from the localized text used in XRef.
          string validName = Serialization.ToCaption(_timedEventCodes[j].code.ToString());
          string[] terms = validName.Split(' ');
          string value = terms[0];
          bool exists = false;
          for (int g = 0; g < lis.Count; g++)
            if (lis[g] == value)
            {
              exists = true;
              break;
            }
          if (!exists)
            lis.Add(value);
        }
        return lis.ToArray();
      }
      #endregion Class Methods

      #region Class Fields
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Fields</summary>
      //-------------------------------------------------------------------------------------------
      private static timedEventCode[] _timedEventCodes = new timedEventCode[] {
        new timedEventCode(edbAnalysisEventCode.NONE                       , -1),
        new timedEventCode(edbAnalysisEventCode.END_ANALYSIS               , -1),
        new timedEventCode(edbAnalysisEventCode.TAPE_RUN                   , -1),
        new timedEventCode(edbAnalysisEventCode.INHIBIT_OFF                , -1),
        new timedEventCode(edbAnalysisEventCode.INHIBIT_ON                 , -1),
        new timedEventCode(edbAnalysisEventCode.RELAY_1_OFF                , 9),
        new timedEventCode(edbAnalysisEventCode.RELAY_1_ON                 , 9),
        new timedEventCode(edbAnalysisEventCode.RELAY_2_OFF                , 10),
        new timedEventCode(edbAnalysisEventCode.RELAY_2_ON                 , 10),
        new timedEventCode(edbAnalysisEventCode.RELAY_3_OFF                , 11),
        new timedEventCode(edbAnalysisEventCode.RELAY_3_ON                 , 11),
        new timedEventCode(edbAnalysisEventCode.RELAY_4_OFF                , 12),
        new timedEventCode(edbAnalysisEventCode.RELAY_4_ON                 , 12),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_1_OFF             , 4),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_1_ON              , 4),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_2_OFF             , 5),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_2_ON              , 5),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_3_OFF             , 6),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_3_ON              , 6),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_4_OFF             , 7),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_4_ON              , 7),
        new timedEventCode(edbAnalysisEventCode.VALVE_1_OFF                , 0),
        new timedEventCode(edbAnalysisEventCode.VALVE_1_ON                 , 0),
        new timedEventCode(edbAnalysisEventCode.VALVE_2_OFF                , 1),
        new timedEventCode(edbAnalysisEventCode.VALVE_2_ON                 , 1),
        new timedEventCode(edbAnalysisEventCode.VALVE_3_OFF                , 2),
        new timedEventCode(edbAnalysisEventCode.VALVE_3_ON                 , 2),
        new timedEventCode(edbAnalysisEventCode.VALVE_4_OFF                , 3),
        new timedEventCode(edbAnalysisEventCode.VALVE_4_ON                 , 3),
        new timedEventCode(edbAnalysisEventCode.SUMATION_OFF               , -1),
        new timedEventCode(edbAnalysisEventCode.SUMATION_ON                , -1),
        new timedEventCode(edbAnalysisEventCode.DETECT_POSITIVE_PEAK       , -1),
        new timedEventCode(edbAnalysisEventCode.DETECT_NEGATIVE_PEAK       , -1),
        new timedEventCode(edbAnalysisEventCode.WIDTH_DETECT_OFF           , -1),
        new timedEventCode(edbAnalysisEventCode.WIDTH_DETECT_ON            , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC17000           , -1),
        new timedEventCode(edbAnalysisEventCode.PURGE_NEXT                 , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_RAW                 , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_AVE8                , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC250             , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC500             , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC1000            , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC2000            , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC4000            , -1),
        new timedEventCode(edbAnalysisEventCode.FILTER_SYNC8500            , -1),
        new timedEventCode(edbAnalysisEventCode.SAMPLE_SHUTOFF             , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_60            , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_200           , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_333           , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_500           , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_733           , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_1000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_1533          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_2000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_3000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_4000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_5000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_6000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_7000          , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_15000         , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_20000         , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_28000         , -1),
        new timedEventCode(edbAnalysisEventCode.PEAK_WIDTH_x_37000         , -1),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_5_OFF             , 8),
        new timedEventCode(edbAnalysisEventCode.SOLENOID_5_ON              , 8),
        new timedEventCode(edbAnalysisEventCode.SAMPLE_TURNON              , -1),
        new timedEventCode(edbAnalysisEventCode.LED_1_OFF                  , 13),
        new timedEventCode(edbAnalysisEventCode.LED_1_ON                   , 13),
        new timedEventCode(edbAnalysisEventCode.LED_2_OFF                  , 14),
        new timedEventCode(edbAnalysisEventCode.LED_2_ON                   , 14),
        new timedEventCode(edbAnalysisEventCode.LED_3_OFF                  , 15),
        new timedEventCode(edbAnalysisEventCode.LED_3_ON                   , 15),
        new timedEventCode(edbAnalysisEventCode.LED_4_OFF                  , 16),
        new timedEventCode(edbAnalysisEventCode.LED_4_ON                   , 16),
        new timedEventCode(edbAnalysisEventCode.LED_5_OFF                  , 17),
        new timedEventCode(edbAnalysisEventCode.LED_5_ON                   , 17),
        new timedEventCode(edbAnalysisEventCode.LED_6_OFF                  , 18),
        new timedEventCode(edbAnalysisEventCode.LED_6_ON                   , 18),
        new timedEventCode(edbAnalysisEventCode.LED_7_OFF                  , 19),
        new timedEventCode(edbAnalysisEventCode.LED_7_ON                   , 19),
        new timedEventCode(edbAnalysisEventCode.LED_8_OFF                  , 20),
        new timedEventCode(edbAnalysisEventCode.LED_8_ON                   , 20),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_1_OFF               , 21),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_1_ON                , 21),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_2_OFF               , 22),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_2_ON                , 22),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_3_OFF               , 23),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_3_ON                , 23),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_4_OFF               , 24),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_4_ON                , 24),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_5_OFF               , 25),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_5_ON                , 25),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_6_OFF               , 26),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_6_ON                , 26),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_7_OFF               , 27),
        new timedEventCode(edbAnalysisEventCode.PSEUDO_7_ON                , 27),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_1            , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_2            , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_5            , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_10           , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_20           , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_30           , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_40           , -1),
        new timedEventCode(edbAnalysisEventCode.SCREEN_GAIN_x_50           , -1),
        new timedEventCode(edbAnalysisEventCode.SLOPE_DET_7                , -1),
        new timedEventCode(edbAnalysisEventCode.SLOPE_DET_10               , -1),
        new timedEventCode(edbAnalysisEventCode.SLOPE_DET_15               , -1),
        new timedEventCode(edbAnalysisEventCode.SLOPE_DET_22               , -1),
        new timedEventCode(edbAnalysisEventCode.SLOPE_DET_30               , -1),
        new timedEventCode(edbAnalysisEventCode.INVALID                    , -1)
      };
      /// <summary>
      /// Pairs an event code with the absolute discrete-output index it drives, or -1 when it
      /// drives none. XRef passes doIndex to IsUsed and GetAbsItem, and each OFF/ON pair shares one
      /// index, so both take the same output's name and in-use flag.
      /// </summary>
      private struct timedEventCode
      {
        public edbAnalysisEventCode code;
        public int doIndex;

        public timedEventCode(edbAnalysisEventCode pCode, int pIndex)
        {
          code = pCode;
          doIndex = pIndex;
        }
      }
      #endregion Class Fields
    }

    #endregion DictionaryTimedEvents

    #region DictionaryStreamComponents

    /// <summary>
    /// Multi-choice list of components from the pivot-table section. The stored value is a 32-bit
    /// mask in which bit i stands for the item at array position i.
    /// </summary>
    private class DictionaryStreamComponents : ADeviceDictionary
    {
      #region Class Getters and Setters
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Properties</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.IsAppDictionary"/>
      public override bool IsAppDictionary { get { return true; } }
      #endregion Class Getters and Setters

      #region Class Constructors and Destructor
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Constructors and Destructor</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.ADeviceDictionary(IDeviceApplication, bool)"/>
      public DictionaryStreamComponents(IDeviceApplication pIApp) : base (pIApp, true) { }
      #endregion Class Constructors and Destructor

      //-------------------------------------------------------------------------------------------
      #region Class Methods
      /// <summary>Class Methods</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.XRef(IDeviceObject)"/>
      public override void XRef(IDeviceObject pIObj)
      {
        // Rebuilds for null or for an object from the pivot-table section. If that section is
        // missing or not an IMoleComponentsHybrid, items becomes an empty array rather than null.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
        {
          System.Collections.Generic.List<DictionaryItem> lis = new System.Collections.Generic.List<DictionaryItem>();
          IMoleComponentsHybrid pObj = this.App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
          if (pObj != null)
          {
            TDeviceArray<IMoleComponentAGA5> list = pObj.Properties;
			      for (int g = 0; g < list.Count; g++)
			      {
				      IPivotItem comp = list[g];
				      // The item key is the component's Ordinal, but SetValue and GetValue use the
				      // item's array position as the bit number. The two agree only when ordinals
				      // follow list order.
				      lis.Add(new DictionaryItem(this, comp.Name, comp.Ordinal));
			      }      
          }
          items = lis.ToArray();
          isDirty = true;
        }
      }

      //// <seealso cref="ADeviceDictionary.SetValue(object)"/>
      public override void SetValue(object obj)
      {
        // Bit i of the value checks item i. For 5 (binary 101), items 0 and 2 are checked and item
        // 1 is not; bits beyond the item count are ignored.
        uint u = Convert.ToUInt32(obj);
        for (int i = 0; i < items.Length; i++)
          items[i].Checked = Misc.GetBitState(u, i);
      }

      //// <seealso cref="ADeviceDictionary.GetValue"/>
      public override object GetValue()
      {
        // Rebuilds the mask from positions: item i sets bit i, so checked items 0 and 2 give 5.
        // The mask shifts one place per item, so after 32 items it has shifted out to zero and
        // later items add nothing.
        uint value32 = 0;
        uint mask = 1;
        for (int i = 0; i < items.Length; i++)
        {
          if (items[i].Checked)
            value32 |= mask;
          mask <<= 1;
        }
        return value32;
      }

      //// <seealso cref="ADeviceDictionary.Format(object)"/>
      public override string Format(object obj)
      {
        return _formatMulti(Convert.ToUInt32(obj));
      }

      //// <seealso cref="ADeviceDictionary.PrepareForDisplay"/>
      public override bool PrepareForDisplay(object obj)
      {
        // Display may come before any XRef call, so the list is built on demand when items has
        // never been set. An empty array left by an earlier XRef is not rebuilt here.
        if (this.items == null)
          this.XRef(null);
        return base.PrepareForDisplay (obj);
      }

      //// <seealso cref="ADeviceDictionary.PrepareForFormat"/>
      public override void PrepareForFormat(object row, object value)
      {
        uint binaryValue = Convert.ToUInt32(value);
        // A zero mask, meaning no component is selected, puts the dictionary in its error state
        // for formatting; any nonzero mask clears it.
        this.isInErrorState = (binaryValue == 0);
      }
      #endregion Class Methods
    }

    #endregion DictionaryStreamComponents

    #region DictionaryAOControlSelect

    /// <summary>
    /// Single-choice list of three fixed entries keyed 0, 1 and 2, whose text comes from
    /// Language.Name.
    /// </summary>
    private class DictionaryAOControlSelect : ADeviceDictionary
    {
      private int channelIndex;

      #region Class Getters and Setters
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Properties</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.IsAppDictionary"/>
      public override bool IsAppDictionary { get { return true; } }
      #endregion Class Getters and Setters

      #region Class Constructors and Destructor
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Constructors and Destructor</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.ADeviceDictionary(IDeviceApplication, bool)"/>
      public DictionaryAOControlSelect(IDeviceApplication pIApp, int pChannelIndex) : base (pIApp, false) 
      {
        channelIndex = pChannelIndex;
      }
      #endregion Class Constructors and Destructor

      #region Class Methods
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Methods</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.XRef(IDeviceObject)"/>
      public override void XRef(IDeviceObject pIObj)
      {
        // The entries depend on no other section, so only a null argument builds them. XRef with a
        // section object leaves items as they are, so items stays null until XRef(null) has been
        // called.
        if (pIObj == null)
        {
          System.Collections.Generic.List<DictionaryItem> lis = new System.Collections.Generic.List<DictionaryItem>();
          lis.Add(new DictionaryItem(this, Language.Name(Language.ID.NONE), 0));
          lis.Add(new DictionaryItem(this, Language.Name(Language.ID.SAMPLE_FLOW), 1));
          lis.Add(new DictionaryItem(this, Language.Name(Language.ID.CYLINDER_PRESSURE), 2));
          items = lis.ToArray();
          isDirty = true;
        }
      }

      //// <seealso cref="ADeviceDictionary.SetValue(object)"/>
      public override void SetValue(object obj)
      {
        // Tolerates a null items array, so a value can be set before the list exists; the value is
        // then dropped, not kept for later.
        int intData = Convert.ToInt32(obj);
        if (items != null)
        {
          for (int i = 0; i < items.Length; i++)
            items[i].Checked = intData == items[i].Key;
        }
      }

      //// <seealso cref="ADeviceDictionary.GetValue"/>
      public override object GetValue()
      {
        // Returns the first checked key as a boxed int. It returns 0 when nothing is checked or
        // items is null, which matches the key of the first fixed entry.
        if (items != null)
        {
          for (int j = 0; j < items.Length; j++)
            if (items[j].Checked)
              return items[j].Key;
        }
        return 0;
      }

      //// <seealso cref="ADeviceDictionary.Format(object)"/>
      public override string Format(object obj)
      {
        int intData = Convert.ToInt32(obj);
        return _formatSingleton(intData);
      }
      #endregion Class Methods
    }
    #endregion DictionaryAOControlSelect

    #region DictionaryEventsTrapOnly
    /// <summary>
    /// Multi-choice list over the system events section whose stored value is a
    /// DeviceEvents.TrapOnly array. The selection is written back into that same array instead of a
    /// new one.
    /// </summary>
    private class DictionaryEventsTrapOnly : ADeviceDictionary
    {
      /// <summary>
      /// The array last passed to SetValue. GetValue rewrites its elements in place and returns the
      /// same reference, so the caller's array reflects the selection too.
      /// </summary>
      private DeviceEvents.TrapOnly[] myList;
      /// <summary>
      /// Number of monitored events at the last XRef; Format counts only trap indices below it as
      /// selections.
      /// </summary>
      private int totalListCount;

      #region Class Getters and Setters
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Properties</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.IsAppDictionary"/>
      public override bool IsAppDictionary { get { return true; } }
      #endregion Class Getters and Setters

      #region Class Constructors and Destructor
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Constructors and Destructor</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.ADeviceDictionary(IDeviceApplication, bool)"/>
      public DictionaryEventsTrapOnly(IDeviceApplication pIApp) : base (pIApp, true) { XRef(null); }
      #endregion Class Constructors and Destructor

      #region Class Methods
      //---------------------------------------------------------------------------------------------
      /// <summary>Class Methods</summary>
      //---------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.XRef(IDeviceObject)"/>
      public override void XRef(IDeviceObject pIObj)
      {
        // Rebuilds for null or for an object from the system events section. The key is the
        // event's position g in MonitoredEvents, and GetValue's byte conversion accepts it only
        // while there are at most 256 events.
        if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Events_System)
        {
          System.Collections.Generic.List<DictionaryItem> lis = new System.Collections.Generic.List<DictionaryItem>();
          IMonitoredEvents pObj = this.iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
          totalListCount = 0;
          if (pObj != null)
          {
            totalListCount = pObj.MonitoredEvents.Count;
            for (int g = 0; g < pObj.MonitoredEvents.Count; g++)
              lis.Add(new DictionaryEventItem(this, pObj.MonitoredEvents[g].ToString(), g));
          }
          items = lis.ToArray();
          isDirty = true;
        }
      }

      //// <seealso cref="ADeviceDictionary.SetValue(object)"/>
      public override void SetValue(object obj)
      {
        // Any other argument is ignored, leaving the previous array and checks in place.
        if (obj is DeviceEvents.TrapOnly[])
        {
          myList = obj as DeviceEvents.TrapOnly[];
          _updateFields();
        }
      }

      /// <summary>
      /// An item that can report a type of extra data. XRef uses the three-argument constructor,
      /// which leaves typeOfExtra null, so HasExtraData is false for those items.
      /// </summary>
      private class DictionaryEventItem : DictionaryItem
      {
        private Type typeOfExtra = null;

        #region Class Getters/Setters
        //-----------------------------------------------------------------------------------------
        /// <summary>Class Properties</summary>
        //-----------------------------------------------------------------------------------------
        //// <seealso cref="DictionaryItem.HasExtraData"/>
        public override bool HasExtraData { get { return (typeOfExtra != null); } }

        //// <seealso cref="DictionaryItem.ExtraDataType"/>
        public override Type ExtraDataType { get { return typeOfExtra; } }
        #endregion Class Getters/Setters

        #region Class Constructors/Destructors
        //-----------------------------------------------------------------------------------------
        /// <summary>Class Constructors</summary>
        //-----------------------------------------------------------------------------------------
        public DictionaryEventItem(ADeviceDictionary owner, string txt, int key) : base (owner, txt, key)
        {
        }
        //-----------------------------------------------------------------------------------------
        public DictionaryEventItem(ADeviceDictionary owner, string txt, int key, Type t) : base (owner, txt, key)
        {
          typeOfExtra = t;
        }
        //-----------------------------------------------------------------------------------------
        public DictionaryEventItem(ADeviceDictionary owner, Types.Interfaces.ISystemEvent iObj, int key) : base (owner, iObj.ToString(), key)
        {
          // Only events whose general type is Persistent get DeviceEvents.edbInterval as their
          // extra data type; all others carry none.
          if (DeviceEvents.ConvertToGeneralType(iObj.Event) == DeviceEvents.edbGeneralType.Persistent)
            typeOfExtra = typeof(DeviceEvents.edbInterval);
        }
        #endregion Class Constructors/Destructors
      }

      //// <seealso cref="ADeviceDictionary.GetValue"/>
      public override object GetValue()
      {
        // With no array from SetValue there is nothing to fill, and null is returned.
        if (myList != null)
        {
          int writeIndex = 0;
          // Copies checked keys into the array front to back, in item order, and stops when the
          // array is full. With 3 slots and 5 checked items, only the first 3 keys are stored.
          for (int i = 0; i < items.Length && writeIndex < myList.Length; i++)
          {
            if (items[i].Checked)
            {
              myList[writeIndex].EventIndex = Convert.ToByte(items[i].Key);
              myList[writeIndex].Secondary = 0;
              writeIndex++;
            }
          }
          // Remaining slots get EventIndex 255 and Secondary 0. With 2 checked items and 4 slots,
          // slots 2 and 3 become 255.
          for (; writeIndex < myList.Length; writeIndex++)
          {
            myList[writeIndex].EventIndex = 255;
            myList[writeIndex].Secondary = 0;
          }
        }
        return myList;
      }

      //// <seealso cref="ADeviceDictionary.Format(object)"/>
      public override string Format(object obj)
      {
        // Counts only entries whose EventIndex is below the current event count, so 255 filler
        // written by GetValue is not counted while there are fewer than 256 events. For indices 3,
        // 0 and 255 with 10 events, the count is 2.
        if (obj is DeviceEvents.TrapOnly[])
        {
          DeviceEvents.TrapOnly[] traps = obj as DeviceEvents.TrapOnly[];
          int count = 0;
          for (int i = 0; i < traps.Length; i++)
            if (traps[i].EventIndex < this.totalListCount)
              count++;
          return _formatMulti(count);
        }
        else return _formatMulti();
      }

      /// <summary>
      /// Re-applies myList to the items: after _clear, each EventIndex checks the first item with
      /// that key. Nothing happens while items is null, and an index with no matching item, such as
      /// 255 filler, checks nothing.
      /// </summary>
      private void _updateFields()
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

      /// <summary>
      /// Stops at the first matching key, so only the first of any duplicate keys is ever checked;
      /// repeated indices in myList check that one item again.
      /// </summary>
      private void _setCheckOnItem (int key)
      {
        for (int i = 0; i < items.Length; i++)
          if (items[i].Key == key)
          {
            items[i].Checked = true;
            return;
          }
      }
      #endregion Class Methods
    }
    #endregion DictionaryEventsTrapOnly

    #region DictionaryMasterDataType
    private partial class DictionaryMasterDataType : ADeviceDictionary
    {
      /// <summary>
      /// Data-type choices grouped by width. items is pointed at one of these arrays, not copied,
      /// so checking an item also marks it in the array it came from.
      /// </summary>
      private DictionaryItem[] optionBit1;
      private DictionaryItem[] optionBit16;
      private DictionaryItem[] optionBit32;
      private DictionaryItem[] optionIEEE745;
      private DictionaryItem[] optionM32;
      private IModbusControl localRow = null;

      #region Class Getters and Setters
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Properties</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.IsAppDictionary"/>
      public override bool IsAppDictionary { get { return true; } }
      #endregion Class Getters and Setters

      #region Class Constructors and Destructor
      //-------------------------------------------------------------------------------------------
      /// <summary>Class Constructors and Destructor</summary>
      //-------------------------------------------------------------------------------------------
      //// <seealso cref="ADeviceDictionary.ADeviceDictionary(IDeviceApplication, bool)"/>
      public DictionaryMasterDataType(IDeviceApplication pIApp) : base (pIApp, false) 
      {
        // Sizes match the entries filled below: one for Bit0, two each for the 16-bit and 32-bit
        // pairs, one for Float and five for the mixed list.
        optionBit1     = new DictionaryItem[1];
        optionBit16    = new DictionaryItem[2];
        optionBit32    = new DictionaryItem[2];
        optionIEEE745  = new DictionaryItem[1];
        optionM32      = new DictionaryItem[5];

        // Each item's text is the localized enum caption and its key is the enum value as int.
        optionBit1[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Bit0, iApp), (int)Types.edbDataTypeCode.Bit0);
        
        optionBit16[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.UInt16, iApp), (int)Types.edbDataTypeCode.UInt16);
        optionBit16[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Int16, iApp), (int)Types.edbDataTypeCode.Int16);

        optionBit32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Int32, iApp), (int)Types.edbDataTypeCode.Int32);
        optionBit32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.UInt32, iApp), (int)Types.edbDataTypeCode.UInt32);
        
        optionIEEE745[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Float, iApp), (int)Types.edbDataTypeCode.Float);

        // optionM32 repeats the UInt16, Int16, UInt32, Int32 and Float choices as separate
        // DictionaryItem objects, so their checked state is independent of the same codes in the
        // other arrays.
        optionM32[0] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.UInt16, iApp), (int)Types.edbDataTypeCode.UInt16);
        optionM32[1] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Int16, iApp), (int)Types.edbDataTypeCode.Int16);
        optionM32[2] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.UInt32, iApp), (int)Types.edbDataTypeCode.UInt32);
        optionM32[3] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Int32, iApp), (int)Types.edbDataTypeCode.Int32);
        optionM32[4] = new DictionaryItem(this, Language.EnumGetValue(typeof(Types.edbDataTypeCode), Types.edbDataTypeCode.Float, iApp), (int)Types.edbDataTypeCode.Float);

        this.XRef(null);        //refresh combo box
        // This assignment follows XRef(null), so items refers to optionBit1 when construction
        // finishes and the single Bit0 choice is the starting list.
        items = optionBit1;     //set first-level list box
      }
      #endregion Class Constructors and Destructor
    }
    #endregion DictionaryMasterDataType
  }
}
